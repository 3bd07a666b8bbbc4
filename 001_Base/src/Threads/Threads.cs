/*
 * Runs a user callback over a list of IDs using at most Max threads. Run stores the inputs in
 * fields, queues every list index in OldIDIndex, and starts up to Max background threads. Each
 * thread runs a ThreadsRunFunction that carries a slot key, one index, and a MainRunThread
 * pointing at MainFun. When MainFun is called with a key, an index and a result, it picks the next
 * queued index on success or retries the same index on failure. It then starts a fresh thread
 * under the same key, so each key runs one chain of threads until the queue is empty. OldIDIndex
 * and ErrorNum are shared by these threads and are only touched under locks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Base;
using Base.IO;
namespace Base.Threads
{
    /// <summary>
    /// 多线程操作类
    /// </summary>
    public class Threads
    {
        /// <summary>
        /// 一个包含线程集合
        /// </summary>
        private Dictionary<int, Thread> ThreadList = new Dictionary<int, Thread>();
        /// <summary>
        /// 线程处理的ID列表
        /// </summary>
        private List<object> IDList = new List<object>();
        /// <summary>
        /// 还未线程执行的ID的下标集合
        /// </summary>
        private List<int> OldIDIndex = new List<int>();
        /// <summary>
        /// 保存用户处理ID失败的次数集合
        /// </summary>
        private Dictionary<int, int> ErrorNum = new Dictionary<int, int>();
        /// <summary>
        /// 用户处理ID的失败处理次数
        /// </summary>
        private int ErrorCount = 3;
        /// <summary>
        /// 用户自定义参数
        /// </summary>
        private Dictionary<string, object> OtherMessage = new Dictionary<string, object>();

        ThreadsFunction UserFun;

        /// <summary>
        /// Report signature: the key of the slot that ran, the list index it processed, and whether
        /// it succeeded.
        /// </summary>
        public delegate void MainRunThread(int ThreadKey, int ID_index, bool Run);

        /// <summary>
        /// Does nothing when Max is not positive or UserFun is null. Max is capped at the list
        /// size, so Max 8 with 3 IDs starts 3 threads keyed 0 to 2, and an empty list starts none.
        /// </summary>
        public void Run(int Max, List<object> IDList, Dictionary<string, object> OtherMessage, ThreadsFunction UserFun)
        {
            if (Max > 0 && UserFun != null)
            {
                this.UserFun = UserFun;
                this.IDList = IDList;
                this.OtherMessage = OtherMessage;
                if (this.IDList.Count < Max)
                {
                    Max = this.IDList.Count;
                }
                // Indices are queued rather than the IDs themselves, so duplicate IDs in the list
                // are each processed.
                for (int i = 0; i < this.IDList.Count; i++)
                {
                    OldIDIndex.Add(i);
                }
                for (int i = 0; i < Max; i++)
                {
                    ThreadsRunFunction ClassObj = new ThreadsRunFunction();
                    ClassObj.ThreadKey=i;
                    ClassObj.IDList = this.IDList;
                    ClassObj.UserFun = this.UserFun;
                    ClassObj.MainFun = new MainRunThread(MainFun);
                    ClassObj.OtherMessage = this.OtherMessage;
                    ClassObj.ID_index = TakeIndex();//删除掉获取的值；
                    // Stops starting threads if the queue is empty. Because Max is capped at the
                    // list count above, each of the Max slots normally receives an index.
                    if (ClassObj.ID_index == -1) break;
                    ThreadList.Add(i, new Thread(new ThreadStart(ClassObj.Main)));
                    ThreadList[i].IsBackground = true;
                    ThreadList[i].Start();
                }
            }
        }
        /// <summary>
        /// 取出下一个待处理的ID序号，没有时返回-1
        /// </summary>
        private int TakeIndex()
        {
            // Locked because MainFun calls this from many worker threads at once. Removal is
            // always from the front, so indices are handed out in list order.
            lock (OldIDIndex)
            {
                if (OldIDIndex.Count == 0) return -1;
                int id = OldIDIndex[0];
                OldIDIndex.RemoveAt(0);
                return id;
            }
        }
        /// <summary>
        /// 线程返回入口函数
        /// </summary>
        /// <param name="ThreadKey">线程KEY值</param>
        /// <param name="ID_index">执行ID</param>
        /// <param name="Run">执行结果</param>
        private void MainFun(int ThreadKey, int ID_index, bool Run)
        {
            // Stays -1 when nothing is left. This key's chain then ends and no new thread is
            // started.
            int id = -1;
            if (Run)//成功则从需要处理的ID从获取；
            {
                id = TakeIndex();
            }
            else //失败则判断处理此ID数据是否超次数。
            {
                // The first failure stores 1. Each later failure adds one while the count is at
                // most ErrorCount (3). When the count is already 4, the next failure drops the
                // index and takes a new one, so a failing index runs 1 + 4 = 5 times in total.
                lock (ErrorNum)
                {
                    if (ErrorNum.ContainsKey(ID_index))
                    {
                        if (ErrorNum[ID_index] > ErrorCount)
                        {
                            ErrorNum.Remove(ID_index);
                            id = TakeIndex();
                        }
                        else
                        {
                            ErrorNum[ID_index] = ErrorNum[ID_index] + 1;
                            id = ID_index;
                        }
                    }
                    else
                    {
                        ErrorNum.Add(ID_index, 1);
                        id = ID_index;
                    }
                }
            }
            if (id != -1)
            {
                ThreadsRunFunction ClassObj = new ThreadsRunFunction();
                ClassObj.ThreadKey=ThreadKey;
                ClassObj.ID_index = id;
                ClassObj.IDList = IDList;
                ClassObj.UserFun = UserFun;
                ClassObj.MainFun = new MainRunThread(MainFun);
                ClassObj.OtherMessage = OtherMessage;
                // Reuses the slot key, so ThreadList holds one entry per chain: the latest thread
                // started for that key.
                ThreadList[ThreadKey] = new Thread(new ThreadStart(ClassObj.Main));
                ThreadList[ThreadKey].IsBackground=true;
                ThreadList[ThreadKey].Start();
            }

        }
    }
}
