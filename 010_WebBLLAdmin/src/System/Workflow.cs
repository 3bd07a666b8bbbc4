using System.Data.SqlClient;
using System.Collections.Generic;
using Web.Model.Admin.System;

namespace Web.BLL.Admin.System
{
    /// <summary>
    /// Workflow 的摘要说明。
    /// </summary>
    public class Workflow
    {
        /// <summary>
        /// Workflow operations forward to this data-layer instance.
        /// </summary>
        private Web.DAL.Admin.System.Workflow WFDAL = new Web.DAL.Admin.System.Workflow();








        /// <summary>
        ///添加流程信息
        /// </summary>
        /// <param name="WFModel">流程信息实体</param>
        /// <returns>信息实体</returns>
        public Web.Model.Admin.System.Workflow Insert(Web.Model.Admin.System.Workflow WFModel)
        {
            return WFDAL.Insert(WFModel);
        }


        /// <summary>
        ///更新流程信息
        /// </summary>
        /// <param name="WFModel">流程信息实体</param>
        /// <returns>影响行数</returns>
        public bool Update(Web.Model.Admin.System.Workflow WFModel)
        {
            // True only when at least one row was updated.
            return WFDAL.Update(WFModel)>0;
        }


        /// <summary>
        ///读取一条流程信息
        /// </summary>
        /// <param name="ID">ID</param>
        /// <returns>信息实体</returns>
        public Web.Model.Admin.System.Workflow Read(string ID)
        {
            return WFDAL.Read(ID);
        }


        /// <summary>
        ///设置流程开启状态（后台流转用到此项）
        /// </summary>
        /// <param name="ID">ID</param>
        /// <param name="IsOpen">开启状态</param>
        /// <returns>影响行数</returns>
        public bool SetIsOpen(string ID, string IsOpen)
        {
            // True when the open state of at least one row changed.
            return WFDAL.SetIsOpen(ID, IsOpen) > 0;
        }


        /// <summary>
        /// 删除流程
        /// </summary>
        /// <param name="ID">ID</param>
        /// <returns>成功、失败</returns>
        public bool Delete(string ID)
        {
            // The data layer itself returns success or failure as a bool.
            return WFDAL.Delete(ID);
        }


        /// <summary>
        ///读取列表
        /// </summary>
        /// <returns>Json格式的列表</returns>
        public string ReadList(int PageSize)
        {
            return WFDAL.ReadList(PageSize);
        }

        /// <summary>
        ///读取列表
        /// </summary>
        /// <param name="CacheName">缓存名称</param>
        /// <param name="CacheTime">缓存时间</param>
        /// <returns>实体结果集</returns>
        public List<Web.Model.Admin.System.Workflow> ReadList(string CacheName, int CacheTime)
        {
            // CacheName and CacheTime let the workflow list come from cache.
            return WFDAL.ReadList(CacheName, CacheTime);
        }

    }
}
