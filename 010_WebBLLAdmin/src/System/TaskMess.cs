/*
 * Reads, creates, updates and clears the back end's task-bar messages. Each method creates its own
 * data-layer object, so calls share no state. ReadList takes a cache name and a cache lifetime:
 * the two-argument form throws away the flag that says whether the result came from the cache, and
 * the ref form returns that flag to the caller. Delete has three forms, which clear messages by
 * ID, by type and class ID, or by type, class ID and article ID.
 */
using System;
using Web.Model.Admin.System;
using System.Data.SqlClient;
using System.Collections.Generic;

namespace Web.BLL.Admin.System
{
    /// <summary>
    /// TaskMess 的摘要说明。
    /// </summary>
    public class TaskMess
    {
        /// <summary>
        /// 读取后台任务栏缓存
        /// </summary>
        /// <param name="CacheName">名称</param>
        /// <param name="CacheTime">缓存时间</param>
        /// <returns>结果集</returns>
        public List<Web.Model.Admin.System.TaskMess> ReadList(string CacheName, int CacheTime)
        {
            Web.DAL.Admin.System.TaskMess DAL = new Web.DAL.Admin.System.TaskMess();
            // A local flag that the data layer may set; its value is lost once this method
            // returns.
            bool isCache=false;
            return DAL.ReadList(CacheName, CacheTime,ref isCache);
        }

        /// <summary>
        /// 读取后台任务栏缓存
        /// </summary>
        /// <param name="CacheName">缓存名称</param>
        /// <param name="CacheTime">缓存时间</param>
        /// <param name="isCache">是否了缓存</param>
        /// <returns>结果集</returns>
        public List<Web.Model.Admin.System.TaskMess> ReadList(string CacheName, int CacheTime, ref bool isCache)
        {
            Web.DAL.Admin.System.TaskMess DAL = new Web.DAL.Admin.System.TaskMess();
            // isCache is ref, so the caller's variable gets whatever the data layer writes to it.
            return DAL.ReadList(CacheName, CacheTime, ref isCache);
        }

        /// <summary>
        /// 清空一条任务消息
        /// </summary>
        /// <param name="ID">消息ID</param>
        public void Delete(string ID)
        {
            Web.DAL.Admin.System.TaskMess DAL = new Web.DAL.Admin.System.TaskMess();
            // Clears a single message by its ID.
            DAL.Delete(ID);
        }

        /// <summary>
        /// 清空任务消息
        /// </summary>
        /// <param name="Type">类型</param>
        /// <param name="ClassID">栏目ID</param>
        /// <param name="ArtiID">文章ID</param>
        public void Delete(string Type, string ClassID, string ArtiID)
        {
            Web.DAL.Admin.System.TaskMess DAL = new Web.DAL.Admin.System.TaskMess();
            // Narrows the clear to one article within the type and class.
            DAL.Delete(Type, ClassID, ArtiID);
        }

        /// <summary>
        /// 清空任务消息
        /// </summary>
        /// <param name="Type">类型</param>
        /// <param name="ClassID">栏目ID</param>
        public void Delete(string Type, string ClassID)
        {
            Web.DAL.Admin.System.TaskMess DAL = new Web.DAL.Admin.System.TaskMess();
            // Passes only type and class ID, without an article ID; the data layer decides which
            // messages match.
            DAL.Delete(Type, ClassID);
        }



        /// <summary>
        /// 生成任务消息
        /// </summary>
        /// <param name="tmModel">实体</param>
        public void Insert(Web.Model.Admin.System.TaskMess tmModel)
        {
            Web.DAL.Admin.System.TaskMess DAL = new Web.DAL.Admin.System.TaskMess();
            // Sends the whole model to the data layer for a new message; nothing is returned.
            DAL.Insert(tmModel);
        }

        /// <summary>
        /// 更新任务消息
        /// </summary>
        /// <param name="tmModel">实体</param>
        public void Update(Web.Model.Admin.System.TaskMess tmModel)
        {
            Web.DAL.Admin.System.TaskMess DAL = new Web.DAL.Admin.System.TaskMess();
            // Writes the model's values back through a new data-layer object; there is no
            // affected-row count to check.
            DAL.Update(tmModel);
        }


    }
}
