/*
 * Reads and writes the rows of the scheduled-task table that TablePrefix resolves from
 * System_AutoTak. Each row holds a Type, ClassID, Content, AutoTime, Run flag and RunTime. Every
 * method opens its own Database, runs its statements and disposes it, so calls share no connection
 * or state. Update, UpdateRunTime and Read find a row by a numeric ID, or by Type plus ClassID
 * when the ID is not numeric. Types 0, 1, 4, 5, 99 and 100 are treated apart from the other Types,
 * which need a numeric ClassID. DataRowToModel turns query rows back into string-valued models.
 */
using System;
using System.Data.Common;
using System.Data;
using Base.Conn;
using Base.Page;
using Base.Fun;

namespace Web.DAL.Admin.System
{
    /// <summary>
    /// 计划任务数据访问层
    /// </summary>
    public class AutoTask
    {
        /// <summary>
        /// 新增一条计划任务数据
        /// </summary>
        public string Insert(Web.Model.Admin.System.AutoTask ATModel)
        {
            // A new task is always stored with Run 0 and a null RunTime. ClassID passes through
            // fun.IsZero before it is bound as an Int32.
            Database conn = new Database();
            DbParameter[] parameters = {
					conn.CreateParameter("@Type",ATModel.Type,DbType.Int32),
					conn.CreateParameter("@ClassID",fun.IsZero(ATModel.ClassID),DbType.Int32),
					conn.CreateParameter("@Content",ATModel.Content,DbType.String),
					conn.CreateParameter("@AutoTime",ATModel.AutoTime,DbType.String),
					conn.CreateParameter("@Run",0,DbType.Int32),
					conn.CreateParameter("@RunTime",null,DbType.DateTime)};
            // Types 0, 1, 4, 5, 99 and 100 are accepted with any ClassID. For any other Type, a
            // ClassID that fun.pnumeric rejects makes the method return an empty string, and
            // nothing is inserted.
            switch (ATModel.Type)
            {
                case "0":
                case "1":
                case "4":
                case "5":
                case "99":
                case "100":
                    break;
                default:
                    if (!Base.Fun.fun.pnumeric(ATModel.ClassID)) { return ""; }
                    break;
            }
            string strSql = "INSERT INTO [" + TablePrefix.GetTableName("System_AutoTak") + "] ([Type],[ClassID],[Content],[AutoTime],[Run],[RunTime])VALUES (@Type,@ClassID,@Content,@AutoTime,@Run,@RunTime)";
            // The value from GetNewID is converted to a string and returned to the caller.
            string ReturnValue = conn.GetNewID(strSql, parameters).ToString();
            conn.Dispose();
            return ReturnValue;
        }
        /// <summary>
        /// 更新计划任务数据
        /// </summary>
        public int Update(Web.Model.Admin.System.AutoTask ATModel)
        {
            Database conn = new Database();
            int rowcount = 0;
            // A numeric ID updates that row only; otherwise the row is matched by Type and
            // ClassID. Both branches reset RunTime to null, so an edited task loses its stored run
            // time.
            if (fun.pnumeric(ATModel.ID))
            {
                DbParameter[] parameters ={
					conn.CreateParameter("@Content",ATModel.Content,DbType.String),
					conn.CreateParameter("@AutoTime",ATModel.AutoTime,DbType.String),
                    conn.CreateParameter("@RunTime",null,DbType.DateTime),
                    conn.CreateParameter("@ID",ATModel.ID,DbType.Int32)
                };
                string strSql = "UPDATE [" + TablePrefix.GetTableName("System_AutoTak") + "] SET [Content] = @Content,[AutoTime] = @AutoTime,[RunTime]=@RunTime WHERE [ID]=@ID";
                rowcount = conn.GetRowCount(strSql, parameters);
            }
            else
            {
                // ClassID goes through fun.IsZero here just as it does in Insert, so the Type and
                // ClassID pair written there is matched the same way here.
                DbParameter[] parameters = {
					conn.CreateParameter("@Content",ATModel.Content,DbType.String),
					conn.CreateParameter("@AutoTime",ATModel.AutoTime,DbType.String),
					conn.CreateParameter("@RunTime",null,DbType.DateTime),
					conn.CreateParameter("@Type",ATModel.Type,DbType.Int32),
					conn.CreateParameter("@ClassID",fun.IsZero(ATModel.ClassID),DbType.Int32)};
                // This is the same Type rule as in Insert: any Type outside the fixed list needs a
                // numeric ClassID, or the method returns 0 and runs no update.
                switch (ATModel.Type)
                {
                    case "0":
                    case "1":
                    case "4":
                    case "5":
                    case "99":
                    case "100":
                        break;
                    default:
                        if (!Base.Fun.fun.pnumeric(ATModel.ClassID)) { return 0; }
                        break;
                }
                string strSql = "UPDATE [" + TablePrefix.GetTableName("System_AutoTak") + "] SET [Content] = @Content,[AutoTime] = @AutoTime,[RunTime]=@RunTime WHERE [Type]=@Type and [ClassID]=@ClassID";
                // The result is the affected row count, which can exceed one if several rows share
                // the same Type and ClassID.
                rowcount = conn.GetRowCount(strSql, parameters);
            }
            conn.Dispose();
            return rowcount;
        }
        /// <summary>
        /// 更新计划任务最后运行时间
        /// </summary>
        public void UpdateRunTime(Web.Model.Admin.System.AutoTask ATModel, string saved)
        {
            string Where = "";
            // Once fun.pnumeric accepts ID, it is placed directly into the WHERE text.
            if (fun.pnumeric(ATModel.ID))
            { Where = "where id=" + ATModel.ID; }
            else
            {
                switch (ATModel.Type)
                {
                    case "0":
                    case "1":
                    case "4":
                    case "5":
                    case "99":
                    case "100":
                        // For these Types this method always matches ClassID 0, whatever ClassID
                        // the model holds.
                        Where = "Where [Type]=" + ATModel.Type + " and [ClassID]=0";
                        break;
                    default:
                        // The clause is built first, and the method returns with no update if
                        // ClassID or Type is not numeric. For example, Type 2 with ClassID 7 gives
                        // Where [Type]=2 and [ClassID]=7.
                        Where = "Where [Type]=" + ATModel.Type + " and [ClassID]=" + ATModel.ClassID;
                        if (!Base.Fun.fun.pnumeric(ATModel.ClassID) || !Base.Fun.fun.pnumeric(ATModel.Type)) { return; }
                        break;

                }
            }
            if (!string.IsNullOrEmpty(Where))
            {
                Database conn = new Database();
                // RunTime takes the value of saved only when saved is non-empty and passes
                // fun.IsDate; any other input clears RunTime to null.
                if (!string.IsNullOrEmpty(saved) && fun.IsDate(saved))
                {
                    conn.ExeSql("UPDATE [" + TablePrefix.GetTableName("System_AutoTak") + "] SET [RunTime] = @RunTime " + Where, conn.CreateParameter("@RunTime", saved, DbType.DateTime));
                }
                else
                {
                    conn.ExeSql("UPDATE [" + TablePrefix.GetTableName("System_AutoTak") + "] SET [RunTime] = @RunTime " + Where, conn.CreateParameter("@RunTime", null, DbType.DateTime));
                }
                conn.Dispose();
            }
        }
        /// <summary>
        /// 按请求参数查询一条计划任务数据
        /// </summary>
        public Web.Model.Admin.System.AutoTask Read(Web.Model.Admin.System.AutoTask ATModel)
        {
            Database conn = new Database();
            string Where = "";
            // The lookup order matches UpdateRunTime: a numeric ID first, then Type and ClassID.
            // When the key is rejected or no row matches, the model passed in is returned as
            // given.
            if (fun.pnumeric(ATModel.ID))
            { Where = "where id=" + ATModel.ID; }
            else
            {
                switch (ATModel.Type)
                {
                    case "0":
                    case "1":
                    case "4":
                    case "5":
                    case "99":
                    case "100":
                        Where = "Where [Type]=" + ATModel.Type + " and [ClassID]=0";
                        break;
                    default:
                        Where = "Where [Type]=" + ATModel.Type + " and [ClassID]=" + ATModel.ClassID;
                        // A non-numeric ClassID or Type returns the caller's model with no query
                        // run.
                        if (!Base.Fun.fun.pnumeric(ATModel.ClassID) || !Base.Fun.fun.pnumeric(ATModel.Type)) { return ATModel; }
                        break;

                }
            }
            if (!string.IsNullOrEmpty(Where))
            {
                DataTable dtFile = conn.GetData("SELECT [ID],[Type],[ClassID],[Content],[AutoTime],[Run],[RunTime] FROM [" + TablePrefix.GetTableName("System_AutoTak") + "] " + Where);
                if (dtFile.Rows.Count > 0)
                {
                    // Only the first row returned is used, so with several rows for one Type and
                    // ClassID the result depends on query order.
                    ATModel = DataRowToModel(dtFile.Rows[0]);
                }
                dtFile.Dispose();
            }
            conn.Dispose();
            return ATModel;
        }
        /// <summary>
        /// 按栏目查询动态内容数据
        /// </summary>
        public Web.Model.Admin.System.AutoTask ReadOnDllContent(string ClassID)
        {
            Web.Model.Admin.System.AutoTask ATModel = new Web.Model.Admin.System.AutoTask();
            Database conn = new Database();
            // Only rows of Type 100 with the given ClassID are read. When none exists, a new empty
            // model is returned, never null.
            DataTable dtFile = conn.GetData("SELECT [ID],[Type],[ClassID],[Content],[AutoTime],[Run],[RunTime] FROM [" + TablePrefix.GetTableName("System_AutoTak") + "] Where [Type]=100 and [ClassID]=@ClassID", conn.CreateParameter("@ClassID", ClassID, DbType.Int32));
            // The connection can be closed before the rows are read because the returned DataTable
            // holds its data on its own.
            conn.Dispose();
            if (dtFile.Rows.Count > 0)
            {
                ATModel = DataRowToModel(dtFile.Rows[0]);
            }
            dtFile.Dispose();
            return ATModel;
        }
        /// <summary>
        /// 按运行状态查询计划任务数据
        /// </summary>
        public global::System.Collections.Generic.List<Web.Model.Admin.System.AutoTask> ReadRun()
        {
            Database conn = new Database();
            // Every row whose Run is not 2 is returned, in query order; the list is empty when
            // none match.
            DataTable dtFile = conn.GetData("SELECT [ID],[Type],[ClassID],[Content],[AutoTime],[Run],[RunTime] FROM [" + TablePrefix.GetTableName("System_AutoTak") + "] where [Run]!=2");
            conn.Dispose();
            global::System.Collections.Generic.List<Web.Model.Admin.System.AutoTask> models = new global::System.Collections.Generic.List<Web.Model.Admin.System.AutoTask>();
            foreach (DataRow dr in dtFile.Rows)
            {
                models.Add(DataRowToModel(dr));
            }
            dtFile.Dispose();
            return models;
        }
        /// <summary>
        /// 设置计划任务运行状态
        /// </summary>
        public int SetRun(string ID, int Run, string RunTime)
        {
            Database conn = new Database();
            // Run is an int, so it goes into the SQL text directly, while RunTime and ID are bound
            // as parameters.
            int rowcount = conn.GetRowCount("UPDATE [" + TablePrefix.GetTableName("System_AutoTak") + "] SET [Run] = " + Run + ",[RunTime]=@RunTime WHERE [ID]=@ID",
                conn.CreateParameter("@RunTime", RunTime, DbType.DateTime),
                conn.CreateParameter("@ID", ID, DbType.Int32));
            conn.Dispose();
            return rowcount;
        }
        /// <summary>
        /// 设置计划任务停止状态
        /// </summary>
        public int SetRun(string ID, int Run)
        {
            Database conn = new Database();
            // This overload changes Run alone and leaves the stored RunTime as it is.
            DbParameter[] parameters = {
					conn.CreateParameter("@Run",Run,DbType.Int32),
					conn.CreateParameter("@ID",ID,DbType.Int32) };
            int rowcount = conn.GetRowCount("UPDATE [" + TablePrefix.GetTableName("System_AutoTak") + "] SET [Run] = @Run WHERE [ID]=@ID", parameters);
            conn.Dispose();
            return rowcount;
        }
        /// <summary>
        /// 按请求参数删除计划任务
        /// </summary>
        public int Delete(int Type, string ClassID)
        {
            Database conn = new Database();
            // The stored Type is Type + 2, so a call with Type 1 removes the Type 3 rows for that
            // ClassID. CopyCategorySpecialAutoTask uses the same offset.
            int rowcount = conn.GetRowCount("Delete From [" + TablePrefix.GetTableName("System_AutoTak") + "] Where [Type]=" + (Type + 2) + " and [ClassID]=@ClassID",
                conn.CreateParameter("@ClassID", ClassID, DbType.Int32));
            conn.Dispose();
            return rowcount;
        }
        /// <summary>
        /// 删除一个计划任务
        /// </summary>
        public int Delete(string ID)
        {
            Database conn = new Database();
            // The result is the number of rows removed, 0 when no row has that ID.
            int rowcount = conn.GetRowCount("Delete From [" + TablePrefix.GetTableName("System_AutoTak") + "] Where [ID]=@ID",
                conn.CreateParameter("@ID", ID, DbType.Int32));
            conn.Dispose();
            return rowcount;
        }
        /// <summary>
        /// 批量复制栏目内容页的一个计划任务到多个栏目
        /// </summary>
        public void CopyCategorySpecialAutoTask(int Type, string ClassID, string ToClassID)
        {
            Database conn = new Database();
            // One INSERT…SELECT copies every Type + 2 row of ClassID to ToClassID, keeping
            // Content, AutoTime, Run and RunTime. For example, Type 1, ClassID 5 and ToClassID 9
            // copy the Type 3 rows of class 5 into class 9. Nothing checks for an existing copy,
            // so repeated calls add duplicate rows.
            conn.ExeSql("INSERT INTO [" + TablePrefix.GetTableName("System_AutoTak") + "]([Type],[ClassID],[Content],[AutoTime],[Run],[RunTime]) SELECT [Type],@ToClassID,[Content],[AutoTime],[Run],[RunTime] FROM [" + TablePrefix.GetTableName("System_AutoTak") + "] Where [Type]="+(Type + 2)+" and [ClassID]=@ClassID",
                conn.CreateParameter("@ToClassID", ToClassID, DbType.Int32),
                conn.CreateParameter("@ClassID", ClassID, DbType.Int32));
            conn.Dispose();
        }
        /// <summary>
        /// 按请求参数查询多条计划任务数据
        /// </summary>
        public string View(int PageSize, int pageIndex, Json.ColumnsType ShowPageListsColumns)
        {
            String returnResult = "";
            DataTable dtInfo =new DataTable();
            Dividepage dp = new Dividepage();
            try
            {
                // A PageSize of 0 or less falls back to 15 rows per page.
                if (PageSize <= 0) { PageSize = 15; }
                dp.Page = pageIndex;
                dp.PageSize = PageSize;
                dp.TableName     ="["+TablePrefix.GetTableName("System_AutoTak")+"]";
                // Rows are ordered by Type, then by id with the highest first.
                dp.OrderBy       ="order by [Type],[id] desc";
                dp.Index         ="[id]";
                dp.Field         ="[Id],[Type],[ClassID],[Content],[Run],[RunTime]";
                dtInfo           = dp.getrows();
                // Any exception while paging or building the JSON is logged and an empty string is
                // returned. The finally block disposes the table and the pager either way.
                returnResult     = Json.DataTable2Json(dp.Page, dp.TotalRow, dtInfo, ShowPageListsColumns);
            }
            catch (Exception err)
            { Base.Error.Error.WriteError(err); }
            finally
            {
                dtInfo.Dispose();
                dp.Dispose();
            }
            return returnResult;
        }
        /// <summary>
        /// 载入一行计划任务数据到模型
        /// </summary>
        private Web.Model.Admin.System.AutoTask DataRowToModel(DataRow dr)
        {
            Web.Model.Admin.System.AutoTask ATModel = new Web.Model.Admin.System.AutoTask();
            // Every column is copied as its ToString text, so a null RunTime (DBNull) becomes an
            // empty string.
            ATModel.ID = dr["ID"].ToString();
            ATModel.Type = dr["Type"].ToString();
            ATModel.ClassID = dr["ClassID"].ToString();
            ATModel.Content = dr["Content"].ToString();
            ATModel.AutoTime = dr["AutoTime"].ToString();
            ATModel.Run = dr["Run"].ToString();
            ATModel.RunTime = dr["RunTime"].ToString();
            return ATModel;
        }
    }
}
