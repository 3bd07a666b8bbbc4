/*
 * Business-layer front for name records keyed by class ID and type. Copying from one class to
 * another, deleting, inserting and reading a cached list all pass straight to one data-access
 * object created with this instance.
 */
using System;
using System.Collections.Generic;
namespace Web.BLL.Admin.Content
{
    public class Model_Name
    {
        Web.DAL.Admin.Content.Model_Name NameDAL=new Web.DAL.Admin.Content.Model_Name();
        /// <summary>
        /// 复制别名
        /// </summary>
        /// <param name="SourceClassID"></param>
        /// <param name="TargetClassID"></param>
        /// <param name="Type"></param>
        /// <returns></returns>
        public int Copy(string SourceClassID,string TargetClassID,string Type)
        {
            return NameDAL.Copy(SourceClassID, TargetClassID, Type);
        }
        public int Delete(string Type, string ClassID)
        {
            // Type comes before ClassID here, while ReadList takes ClassID first. Both are
            // strings, so the compiler cannot catch a swap.
            return NameDAL.Delete(Type, ClassID);
        }
        public int Insert(Web.Model.Admin.Content.Model_Name  NameModel)
        {
            return NameDAL.Insert(NameModel);
        }
        public List<Web.Model.Admin.Content.Model_Name> ReadList(string ClassID, string Type, int CacheTime)
        {
            return NameDAL.ReadList(ClassID, Type, CacheTime);
        }
    }
}
