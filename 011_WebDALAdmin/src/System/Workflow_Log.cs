/*
 * Records the audit history of one item, identified by Type, ClassID and ArtiID, in the
 * Sys_WorkFlow_Log table. Insert adds one entry per action and stamps it with the server's current
 * time. ReadList returns all entries for the item with the highest ID first, and Delete clears the
 * item's whole history. In all three methods, the three keys are bound as Int32 and must match
 * together.
 */
using System;
using System.Data;
using System.Data.Common;
using Base.Conn;
using Base.DataBase;

using System.Collections.Generic;
using Base.Fun;
using Web.Model.Admin.System;


namespace Web.DAL.Admin.System
{
    /// <summary>
    /// 工作流记录
    /// </summary>
    public class Workflow_Log
    {

        #region 新增
        /// <summary>
        /// 新增
        /// </summary>
        /// <param name="WFLModel">实体类</param>
        public void Insert(Web.Model.Admin.System.Workflow_Log WFLModel)
        {
            // AddTime is never taken from the model. The current local time is formatted as text
            // and bound as DateTime.
            Database sqlhelper = new Database();
            DbParameter[] prams = {
					sqlhelper.CreateParameter("@Type",WFLModel.Type,DbType.Int32),
					sqlhelper.CreateParameter("@ClassID",WFLModel.ClassID,DbType.Int32),
					sqlhelper.CreateParameter("@ArtiID",WFLModel.ArtiID,DbType.Int32),
					sqlhelper.CreateParameter("@UserName",WFLModel.UserName,DbType.String),
					sqlhelper.CreateParameter("@Status",WFLModel.Status,DbType.Int32),
					sqlhelper.CreateParameter("@Step",WFLModel.Step,DbType.Int32),
					sqlhelper.CreateParameter("@Content",WFLModel.Content,DbType.String),
					sqlhelper.CreateParameter("@AddTime",DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),DbType.DateTime)

			};
            sqlhelper.ExeSql("INSERT INTO [" + TablePrefix.GetTableName("Sys_WorkFlow_Log") + "] ([Type],[ClassID],[ArtiID],[UserName],[Status],[Step],[Content],[AddTime])VALUES"
               + " (@Type,@ClassID,@ArtiID,@UserName,@Status,@Step,@Content,@AddTime)", prams);
            sqlhelper.Dispose();
        }

        #endregion

        #region 读取列表
        /// <summary>
        /// 读取列表
        /// </summary>
        /// <param name="Type">类型</param>
        /// <param name="ClassID">栏目编号</param>
        /// <param name="ArtiID">编号</param>
        public List<Web.Model.Admin.System.Workflow_Log> ReadList(string Type, string ClassID, string ArtiID)
        {
            Database sqlhelper = new Database();
            DbParameter[] prams = {
					sqlhelper.CreateParameter("@Type",Type,DbType.Int32),
					sqlhelper.CreateParameter("@ClassID",ClassID,DbType.Int32),
					sqlhelper.CreateParameter("@ArtiID",ArtiID,DbType.Int32)
			};
            // Only rows matching all three keys are read, ordered by ID descending.
            DataTable dt = sqlhelper.GetData("SELECT [ID],[UserName],[Status],[Step],[Content],[AddTime] FROM [" + TablePrefix.GetTableName("Sys_WorkFlow_Log")
                + "] where [Type]=@Type and [ClassID]=@ClassID and [ArtiID]=@ArtiID order by [ID] desc", prams);
            sqlhelper.Dispose();
            List<Web.Model.Admin.System.Workflow_Log> modelList = new List<Web.Model.Admin.System.Workflow_Log>();
            Web.Model.Admin.System.Workflow_Log model;
            foreach (DataRow row in dt.Rows)
            {
                // Only the selected columns are copied, so Type, ClassID and ArtiID stay unset on
                // each model. AddTime stays as the ToString of the stored value, so its format
                // follows the current culture.
                model = new Web.Model.Admin.System.Workflow_Log();
                model.ID = row["ID"].ToString();
                model.UserName = row["UserName"].ToString();
                model.Status = row["Status"].ToString();
                model.Step = row["Step"].ToString();
                model.Content = row["Content"].ToString();
                model.AddTime = row["AddTime"].ToString();
                modelList.Add(model);
            }
            dt.Dispose();
            return modelList;
        }

        #endregion

        #region 删除
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="Type">类型</param>
        /// <param name="ClassID">栏目编号</param>
        /// <param name="ArtiID">编号</param>
        public void Delete(string Type, string ClassID, string ArtiID)
        {
            Database sqlhelper = new Database();
            DbParameter[] prams = {
					sqlhelper.CreateParameter("@Type",Type,DbType.Int32),
					sqlhelper.CreateParameter("@ClassID",ClassID,DbType.Int32),
					sqlhelper.CreateParameter("@ArtiID",ArtiID,DbType.Int32)
			};
             // The delete statement runs through GetData and the returned table is not used. Every
             // log row for the item is removed.
             sqlhelper.GetData("Delete FROM [" + TablePrefix.GetTableName("Sys_WorkFlow_Log")
                + "] where [Type]=@Type and [ClassID]=@ClassID and [ArtiID]=@ArtiID", prams);
            sqlhelper.Dispose();
        }

        #endregion
    }
}
