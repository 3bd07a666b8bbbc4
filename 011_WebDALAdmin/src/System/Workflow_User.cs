/*
 * Stores the users and roles assigned to the audit steps of a workflow in the Sys_WorkFlow_User
 * table. A row's Type column decides what its UserID column holds. Type 0 means a manager user ID,
 * which ReadList_User joins to Manager_Users. Type 1 means a role ID, which ReadList_Role joins to
 * Manager_Roles. Rows are added one at a time, removed together for a workflow by WFID, and read
 * back as two separate lists ordered by Step.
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
    /// 工作流用户
    /// </summary>
    public class Workflow_User
    {
        #region 新增
        /// <summary>
        /// 插入
        /// </summary>
        /// <param name="WFUModel">实体类</param>
        /// <returns></returns>
        public Web.Model.Admin.System.Workflow_User Insert(Web.Model.Admin.System.Workflow_User WFUModel)
        {
            // UserID is bound as a string while the other keys are bound as Int32.
            Database sqlhelper = new Database();
            DbParameter[] prams = {
					sqlhelper.CreateParameter("@WFID",WFUModel.WFID,DbType.Int32),
					sqlhelper.CreateParameter("@Type",WFUModel.Type,DbType.Int32),
					sqlhelper.CreateParameter("@UserID",WFUModel.UserID,DbType.String),
					sqlhelper.CreateParameter("@Step",WFUModel.Step,DbType.Int32),
					sqlhelper.CreateParameter("@IsAudit",WFUModel.IsAudit,DbType.Int32)
			};
            sqlhelper.ExeSql("INSERT INTO [" + TablePrefix.GetTableName("Sys_WorkFlow_User") + "] ([WFID],[Type],[UserID],[Step],[IsAudit])VALUES"
                + " (@WFID,@Type,@UserID,@Step,@IsAudit)", prams);
            // No generated key is read back, so the model is returned exactly as it was passed in.
            sqlhelper.Dispose();
            return WFUModel;
        }


        #endregion

        #region 删除
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="WFID">工作流编号</param>
        /// <returns></returns>
        public Boolean Delete(string WFID)
        {
            Database sqlhelper = new Database();
            // Removes every user row and role row of the workflow in one statement and returns
            // ExeSql's flag.
            Boolean IsRow = sqlhelper.ExeSql("Delete From [" + TablePrefix.GetTableName("Sys_WorkFlow_User") + "] Where [WFID]=@WFID", sqlhelper.CreateParameter("@WFID", WFID, DbType.Int32));
            sqlhelper.Dispose();
            return IsRow;
        }


        #endregion

        #region 根据工会编号查询会员列表
        /// <summary>
        /// 根据工会编号查询会员列表
        /// </summary>
        /// <param name="WFID">编号</param>
        /// <returns></returns>
        public List<Web.Model.Admin.System.Workflow_User> ReadList_User(string WFID)
        {
            List<Web.Model.Admin.System.Workflow_User> modelList = new List<Web.Model.Admin.System.Workflow_User>();
            Database sqlhelper = new Database();
            // The inner join drops any assignment whose UserID has no matching row in
            // Manager_Users. Ordering by Step ascending gives the audit order, for example step 1
            // before step 2.
            DataTable dt = sqlhelper.GetData("SELECT a.[UserID],b.[UserName],a.[Step],a.[IsAudit] FROM [" + TablePrefix.GetTableName("Sys_WorkFlow_User")
                   + "] as a inner join [" + TablePrefix.GetTableName("Manager_Users") + "] as b on a.[UserID]=b.[UserID] Where a.[Type]=0 and a.[WFID]=@WFID order by a.[Step] asc", sqlhelper.CreateParameter("@WFID", WFID, DbType.Int32));//0用户
            sqlhelper.Dispose();
            if (dt.Rows.Count > 0)
            {
                Web.Model.Admin.System.Workflow_User model;
                foreach (DataRow row in dt.Rows)
                {
                    model = new Web.Model.Admin.System.Workflow_User();
                    // WFID and Type come from the call rather than from the row. Name takes the
                    // user name, so both readers produce the same model shape.
                    model.WFID = WFID;
                    model.Type = "0";
                    model.UserID = row["UserID"].ToString();
                    model.Name = row["UserName"].ToString();             
                    model.Step = row["Step"].ToString();
                    model.IsAudit = row["IsAudit"].ToString();
                    modelList.Add(model);
                }
            }
            dt.Dispose();
            return modelList;
        }


        #endregion

        #region 根据工会编号查询角色列表
        /// <summary>
        /// 根据工会编号查询角色列表
        /// </summary>
        /// <param name="WFID">编号</param>
        /// <returns></returns>
        public List<Web.Model.Admin.System.Workflow_User> ReadList_Role(string WFID)
        {
            List<Web.Model.Admin.System.Workflow_User> modelList = new List<Web.Model.Admin.System.Workflow_User>();
            Database sqlhelper = new Database();
            // For Type 1 rows, the UserID column holds a role ID, which is joined to
            // Manager_Roles.ID. Roles without a matching row are dropped by the inner join.
            DataTable dt = sqlhelper.GetData("SELECT a.[UserID],b.[RoleName],a.[Step],a.[IsAudit] FROM [" + TablePrefix.GetTableName("Sys_WorkFlow_User") 
                + "] as a inner join [" + TablePrefix.GetTableName("Manager_Roles") + "] as b on a.[UserID]=b.[ID] Where a.[Type]=1 and a.[WFID]=@WFID order by a.[Step] asc", sqlhelper.CreateParameter("@WFID", WFID, DbType.Int32));//1角色
            sqlhelper.Dispose();
            if (dt.Rows.Count > 0)
            {
                Web.Model.Admin.System.Workflow_User model;
                foreach (DataRow row in dt.Rows)
                {
                    model = new Web.Model.Admin.System.Workflow_User();
                    // Name carries RoleName here, so callers rely on Type, set to "1", to tell a
                    // role entry from a user entry.
                    model.WFID = WFID;
                    model.Type = "1";
                    model.UserID = row["UserID"].ToString();
                    model.Name = row["RoleName"].ToString();
                    model.Step = row["Step"].ToString();
                    model.IsAudit = row["IsAudit"].ToString();
                    modelList.Add(model);
                }
            }
            dt.Dispose();
            return modelList;
        }
        #endregion
    }
}
