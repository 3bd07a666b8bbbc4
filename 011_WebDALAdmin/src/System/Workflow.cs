/*
 * Stores workflow definitions in the Sys_WorkFlow table: a title, content, an audit level, an
 * audit type and an IsOpen switch. Insert returns the model with the new database ID filled in.
 * Update and SetIsOpen return the affected row count, Delete returns the helper's success flag,
 * and Read fills a model from a single row. Two listings are provided: a paged JSON listing of all
 * workflows, and a cached model list of only the open ones. Each call opens and disposes its own
 * helper, so the methods share no state.
 */
using System;
using System.Data;
using System.Data.Common;
using Base.Page;
using Base.Error;
using Base.Conn;
using Base.DataBase;
using Base.Cache;

using System.Collections.Generic;
using Base.Fun;
using Web.Model.Admin.System;

namespace Web.DAL.Admin.System
{
    /// <summary>
    /// 工作流
    /// </summary>
    public class Workflow
    {
        #region 新增
        /// <summary>
        /// 新增
        /// </summary>
        /// <param name="WFModel">System.Workflow的实体类</param>
        /// <returns>System.Workflow的实体类</returns>
        public Web.Model.Admin.System.Workflow Insert(Web.Model.Admin.System.Workflow WFModel)
        {
            Database sqlhelper = new Database();
            DbParameter[] prams = {
					sqlhelper.CreateParameter("@Title",WFModel.Title,DbType.String),
					sqlhelper.CreateParameter("@Content",WFModel.Content,DbType.String),
					sqlhelper.CreateParameter("@AuditLevel",WFModel.AuditLevel,DbType.Int32),
					sqlhelper.CreateParameter("@AuditType",WFModel.AuditType,DbType.Int32),
					sqlhelper.CreateParameter("@IsOpen",WFModel.IsOpen,DbType.Int32), };
             // GetNewID runs the insert and returns the new key. Appending an empty string turns
             // that key into the string ID the model carries, and the same model object is then
             // returned to the caller.
             WFModel.ID = sqlhelper.GetNewID("INSERT INTO [" + TablePrefix.GetTableName("Sys_WorkFlow") + "] ([Title],[Content],[AuditLevel],[AuditType],[IsOpen])VALUES"
                + " (@Title,@Content,@AuditLevel,@AuditType,@IsOpen)", prams)+"";
            sqlhelper.Dispose();
            return WFModel;
        }
        #endregion

        #region 更新
        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="WFModel">System.Workflow的实体类</param>
        /// <returns>影响的行数</returns>
        public int Update(Web.Model.Admin.System.Workflow WFModel)
        {
            // Overwrites all five columns from the model. The method returns 0 when no row has the
            // given ID.
            Database sqlhelper = new Database();
            DbParameter[] prams = {
					sqlhelper.CreateParameter("@Title",WFModel.Title,DbType.String),
					sqlhelper.CreateParameter("@Content",WFModel.Content,DbType.String),
					sqlhelper.CreateParameter("@AuditLevel",WFModel.AuditLevel,DbType.Int32),
					sqlhelper.CreateParameter("@AuditType",WFModel.AuditType,DbType.Int32),
					sqlhelper.CreateParameter("@IsOpen",WFModel.IsOpen,DbType.Int32),
					sqlhelper.CreateParameter("@ID",WFModel.ID,DbType.Int32),};
            int EffectRow = sqlhelper.GetRowCount("UPDATE [" + TablePrefix.GetTableName("Sys_WorkFlow") + "] SET [Title] = @Title,[Content] = @Content,[AuditLevel] = @AuditLevel,[AuditType] = @AuditType,[IsOpen] = @IsOpen WHERE [ID]=@ID", prams);
            sqlhelper.Dispose();
            return EffectRow;
        }
        #endregion

        #region 读取实体
        /// <summary>
        /// 读取实体
        /// </summary>
        /// <param name="ID">编号</param>
        /// <returns>System.Workflow的实体类</returns>
        public Web.Model.Admin.System.Workflow Read(string ID)
        {
            // A new model is returned even when no row matches, with its fields left at their
            // defaults, so absence never shows up as null. The ID is not copied onto the model
            // either way.
            Web.Model.Admin.System.Workflow WFModel = new Web.Model.Admin.System.Workflow();
            Database sqlhelper = new Database();
            DataTable dt = sqlhelper.GetData("SELECT [Title],[Content],[AuditLevel],[AuditType],[IsOpen]"
               + " FROM [" + TablePrefix.GetTableName("Sys_WorkFlow") + "] Where [ID]=@ID", sqlhelper.CreateParameter("@ID", ID, DbType.Int32));
            sqlhelper.Dispose();
            if (dt.Rows.Count > 0)
            {
                WFModel.Title = dt.Rows[0]["Title"].ToString();
                WFModel.Content = dt.Rows[0]["Content"].ToString();
                WFModel.AuditLevel = dt.Rows[0]["AuditLevel"].ToString();
                WFModel.AuditType = dt.Rows[0]["AuditType"].ToString();
                WFModel.IsOpen = dt.Rows[0]["IsOpen"].ToString();
            }
            dt.Dispose();
            return WFModel;
        }
        #endregion

        #region 设置使用
        /// <summary>
        /// 设置使用
        /// </summary>
        /// <param name="ID">编号</param>
        /// <param name="IsOpen">状态</param>
        /// <returns>影响的行数</returns>
        public int SetIsOpen(string ID, string IsOpen)
        {
            // Changes only the IsOpen column. The cached ReadList picks up only rows where IsOpen
            // is 1.
            Database sqlhelper = new Database();
            DbParameter[] prams={
				sqlhelper.CreateParameter("@IsOpen",IsOpen,DbType.Int32),
				sqlhelper.CreateParameter("@ID",ID,DbType.Int32)};
            int EffectRow = sqlhelper.GetRowCount("UPDATE [" + TablePrefix.GetTableName("Sys_WorkFlow") + "] SET [IsOpen] = @IsOpen WHERE [ID]=@ID",prams);
            sqlhelper.Dispose();
            return EffectRow;
        }


        #endregion

        #region 删除数据
        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="ID">工作流编号</param>
        /// <returns>是否成功</returns>
        public Boolean Delete(string ID)
        {
            Database sqlhelper = new Database();
            // Returns ExeSql's Boolean result unchanged. Rows in Sys_WorkFlow_User that share this
            // workflow's ID are not touched here.
            Boolean IsRow = sqlhelper.ExeSql("DELETE FROM [" + TablePrefix.GetTableName("Sys_WorkFlow") + "] WHERE [ID]=@ID", sqlhelper.CreateParameter("@ID", ID, DbType.Int32));
            sqlhelper.Dispose();
            return IsRow;
        }


        #endregion

        #region 读取列表
        /// <summary>
        /// 读取列表
        /// </summary>
        /// <param name="PageSize">每页读取条数</param>
        /// <returns></returns>
        public string ReadList(int PageSize)
        {
            string JsonStr = "";
            DataTable dt = new DataTable();
            Dividepage page = new Dividepage();
            try
            {
                // A PageSize of zero or less falls back to 15. For example, ReadList(0) pages
                // fifteen rows at a time.
                if (PageSize <= 0)
                {
                    PageSize = 15;
                }
                page.PageSize = PageSize;
                page.TableName = "[" + TablePrefix.GetTableName("Sys_WorkFlow") 
                    + "]";
                // Dividepage pages over [id] with the newest rows first. Content is left out of
                // the listed fields.
                page.OrderBy = "order by [id] desc";
                page.Index = "[id]";
                page.Field = "[Id],[Title],[AuditLevel],[AuditType],[IsOpen]";
                dt = page.getrows();
                // page.Page and page.TotalRow are passed along with the rows, so the JSON carries
                // the paging data as well as the records.
                JsonStr = Json.DataTable2Json(page.Page, page.TotalRow, dt, null);
            }
            catch (Exception ex)
            {
                // Any failure is logged through Error.WriteError, and the method then returns an
                // empty string instead of throwing.
                Error.WriteError(ex);
            }
            finally
            {
                // dt starts out as an empty DataTable, so this Dispose still has an object to work
                // on when getrows throws before dt is reassigned.
                dt.Dispose();
                page.Dispose();
            }
            return JsonStr;
        }
        #endregion

        #region 读取工作流
        /// <summary>
        /// 读取工作流
        /// </summary>
        public List<Web.Model.Admin.System.Workflow> ReadList(string CacheName, int CacheTime)
        {
            Cache cache = new Cache();
            // Only workflows with IsOpen equal to 1 are read, ordered newest first. The result is
            // kept in the cache under CacheName for CacheTime.
            DataTable dt = cache.getrows(CacheName, "Select [ID],[Title],[AuditLevel],[AuditType] From " + TablePrefix.GetTableName("Sys_WorkFlow") + " Where [IsOpen]=1 Order by [ID] desc", CacheTime);
            cache.Dispose();
            List<Web.Model.Admin.System.Workflow> modelList = new List<Web.Model.Admin.System.Workflow>();
            Web.Model.Admin.System.Workflow model;
            foreach (DataRow row in dt.Rows)
            {
                model = new Web.Model.Admin.System.Workflow();
                // Content and IsOpen are not selected, so those two fields stay unset on every
                // model in the list.
                model.ID = row["ID"].ToString();
                model.Title = row["Title"].ToString();
                model.AuditLevel = row["AuditLevel"].ToString();
                model.AuditType = row["AuditType"].ToString();
                modelList.Add(model);
            }
            dt.Dispose();
            return modelList;
        }
        #endregion

    }
}
