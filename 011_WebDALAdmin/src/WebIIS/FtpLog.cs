/*
 * Keeps a log of FTP operations in the Sys_WebIIS_FtpLog table. Insert adds an entry and returns
 * its new id, Update later overwrites that entry's error text, content and time, and Read,
 * ReadList, Delete and View fetch or remove entries. Each method opens and disposes its own
 * Database or Dividepage, so calls share no state. Most queries name the table literally, while
 * View resolves it through TablePrefix.GetTableName.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using Base.Conn;
using Base.DataBase;
using Base.Fun;
using Base.Error;
using Base.Page;
namespace Web.DAL.Admin.WebIIS
{
    /// <summary>
    /// Ftp操作记录
    /// </summary>
    public class FtpLog
    {
        /// <summary>
        /// 增加记录
        /// </summary>
        public string Insert(Web.Model.Admin.WebIIS.FtpLog flModel)
        {
            // Returns the new row's id as text. Update locates its row by that same ID column.
            Database db = new Database();

            global::System.Data.Common.DbParameter[] parms ={
                                     db.CreateParameter("@IsDir", flModel.IsDir, DbType.Int32),
                                     db.CreateParameter("@IsCreate", flModel.IsCreate, DbType.Int32),
                                     db.CreateParameter("@Name", flModel.Name, DbType.String),
                                     db.CreateParameter("@ErrorMess", flModel.ErrorMess, DbType.String),
                                     db.CreateParameter("@FtpContent", flModel.FtpContent, DbType.String),
                     db.CreateParameter("@addTime", flModel.addTime, DbType.DateTime)
                                                        };
            string chsql = "INSERT INTO [Sys_WebIIS_FtpLog] ([IsDir],[IsCreate],[Name],[ErrorMess],[FtpContent],[addTime])VALUES (@IsDir,@IsCreate,@Name,@ErrorMess,@FtpContent,@addTime)";
            string id = db.GetNewID(chsql, parms).ToString();
            db.Dispose();
            return id;

        }

        /// <summary>
        /// 更新记录
        /// </summary>
        /// <param name="flModel"></param>
        public void Update(Web.Model.Admin.WebIIS.FtpLog flModel)
        {
            // Only ErrorMess, FtpContent and addTime change, so IsDir, IsCreate and Name keep the
            // values written by Insert. The affected count is not read, so an unknown id passes
            // silently.
            Database db = new Database();

            global::System.Data.Common.DbParameter[] parms ={
                                     db.CreateParameter("@ErrorMess", flModel.ErrorMess, DbType.String),
                                     db.CreateParameter("@FtpContent", flModel.FtpContent, DbType.String),
                                                       db.CreateParameter("@addTime", flModel.addTime, DbType.DateTime),
                                                       db.CreateParameter("@ID", flModel.id, DbType.Int32)
                                     };
            db.ExeSql("Update [Sys_WebIIS_FtpLog] set [ErrorMess]=@ErrorMess,[FtpContent]=@FtpContent,[addTime]=@addTime Where [ID]=@ID", parms).ToString();

            db.Dispose();

        }
        /// <summary>
        /// 操作日志
        /// </summary>
        /// <returns>Ftp操作日志</returns>
        public Web.Model.Admin.WebIIS.FtpLog Read(string ID)
        {
            // Unlike DoMain.Read, this returns a model instead of null. With no matching row, or
            // an id that fails SafeIds and becomes 0, every field stays at its default. The ID
            // column is not selected, so model.id is not filled here.
            Database db = new Database();
            DataTable dt = db.GetData("Select [IsDir],[IsCreate],[Name],[ErrorMess],[FtpContent],[addTime] From [Sys_WebIIS_FtpLog] Where [ID]=" + SafeIds(ID));
            db.Dispose();
            Web.Model.Admin.WebIIS.FtpLog model = new Web.Model.Admin.WebIIS.FtpLog();
            if (dt.Rows.Count > 0)
            {
                model.IsDir = dt.Rows[0]["IsDir"].ToString();
                model.IsCreate = dt.Rows[0]["IsCreate"].ToString();
                model.Name = dt.Rows[0]["Name"].ToString();
                model.ErrorMess = dt.Rows[0]["ErrorMess"].ToString();
                model.FtpContent = dt.Rows[0]["FtpContent"].ToString();
                model.addTime = dt.Rows[0]["addTime"].ToString();
            }
            dt.Dispose();
            return model;
        }
        /// <summary>
        /// Ftp操作日志
        /// </summary>
        /// <returns>返回Ftp操作日志</returns>
        public List<Web.Model.Admin.WebIIS.FtpLog> ReadList()
        {
            // Returns every entry, without ids and in whatever order the database gives. An empty
            // table yields an empty list.
            Database db = new Database();
            DataTable dt = db.GetData("Select [IsDir],[IsCreate],[Name],[ErrorMess],[FtpContent],[addTime] From [Sys_WebIIS_FtpLog]");
            db.Dispose();
            List<Web.Model.Admin.WebIIS.FtpLog> list = new List<Model.Admin.WebIIS.FtpLog>();
            foreach (DataRow dr in dt.Rows)
            {
                Web.Model.Admin.WebIIS.FtpLog model = new Web.Model.Admin.WebIIS.FtpLog();
                model.IsDir = dr["IsDir"].ToString();
                model.IsCreate = dr["IsCreate"].ToString();
                model.Name = dr["Name"].ToString();
                model.ErrorMess = dr["ErrorMess"].ToString();
                model.FtpContent = dr["FtpContent"].ToString();
                model.addTime = dr["addTime"].ToString();
                list.Add(model);
            }
            dt.Dispose();
            return list;
        }
        /// <summary>
        /// 删除信息
        /// </summary>
        /// <param name="ID">要删除的ID，,分隔</param>
        /// <returns>删除是否成功</returns>
        public bool Delete(string ID)
        {
            // A value that fun.pnumeric accepts is placed as is in an equality test. Anything else
            // goes through SafeIds into an IN list, so "4,8" deletes both and "4,a" targets id 0.
            // Returns true when at least one row was removed.
            Database db = new Database();
            int rc = 0;
            if (fun.pnumeric(ID))
            {
                rc = db.GetRowCount("DELETE FROM [Sys_WebIIS_FtpLog] WHERE [ID]=" + ID);
            }
            else
            {
                rc = db.GetRowCount("DELETE FROM [Sys_WebIIS_FtpLog] WHERE [ID] in(" + SafeIds(ID) + ")");
            }
            db.Dispose();
            return rc > 0;
        }
        /// <summary>
        /// 获取日志记录
        /// </summary>
        /// <returns>返回日志记录</returns>
        public string View(int PageSize, string Name)
        {
            // Pages the log newest first and returns JSON. The single name filter is set through
            // Filter rather than FilterList. Errors are logged and yield an empty string.
            StringBuilder strTemp = new StringBuilder();
            DataTable dt = new DataTable();
            Dividepage dp = new Dividepage();
            try
            {
                dp.PageSize = PageSize;
                dp.TableName = "[" + TablePrefix.GetTableName("Sys_WebIIS_FtpLog") + "]";
                dp.OrderBy = "order by [id] desc";
                dp.Index = "[id]";
                dp.Field = "[Id],[IsDir],[IsCreate],[Name],[AddTime]";
                if (Name.Length > 0)
                {
                    dp.CreateParameter("@Name", Name, DbType.String);
                    dp.Filter = "[Name] like " + Difference.SplitJointString("", "'%'", "@Name", "'%'");
                }
                dt = dp.getrows();
                strTemp.Append(Json.DataTable2Json(dp.Page, dp.TotalRow, dt, null));
            }
            catch (Exception exp)
            {
                Error.WriteError(exp);
            }
            finally
            {
                dt.Dispose();
                dp.Dispose();
            }
            return strTemp.ToString();
        }
        /// <summary>
        /// 校验ID串，只允许逗号分隔的整数
        /// </summary>
        /// <param name="ids">ID串</param>
        private static string SafeIds(string ids)
        {
            // Same rule as DoMain.SafeIds: the list is returned as given only if each
            // comma-separated piece trims to an int. Null, an empty piece or any text returns "0".
            if (ids == null)
            {
                return "0";
            }
            foreach (string part in ids.Split(','))
            {
                int n;
                if (!int.TryParse(part.Trim(), out n))
                {
                    return "0";
                }
            }
            return ids;
        }
    }
}
