/*
 * Runs UserFun once on the item at ID_index of IDList, then reports ThreadKey, the index and the
 * result to MainFun.
 */
using System.Collections.Generic;
using Base;

namespace Base.Threads
{
    public class ThreadsRunFunction
    {

        public int ThreadKey;
        public List<object> IDList;
        public int ID_index;
        public ThreadsFunction UserFun;
        public Dictionary<string, object> OtherMessage = new Dictionary<string, object>();
        public Threads.MainRunThread MainFun;


        public void Main()
        {
            if (UserFun != null)
            {
                bool Run = false;
                try
                {
                    // Any exception here, including a bad index, is swallowed and reported as
                    // false.
                    Run = UserFun(IDList[ID_index], this.OtherMessage);
                }
                catch
                {
                }
                if (MainFun != null)
                {
                    MainFun(ThreadKey,ID_index, Run);
                }
            }
        }
    }
}
