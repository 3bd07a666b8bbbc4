/*
 * Tracks the individual pages found by an acquisition job in the prefixed Sys_Acquisition_Content
 * table, one row per source URL per job. Each row carries two 0/1 flags: IsDown marks a page as
 * downloaded and IsExport marks it as exported. ReadNoDown picks up rows with IsDown=0, SetIsDown
 * and SetIsDownZero move rows between the two states, and ReadNoExport then lists rows that are
 * downloaded but not yet exported until SetIsExport marks them. Every method opens and disposes
 * its own Database object, and comma-separated ID lists are filtered through CleanIDs before being
 * placed in SQL.
 */
namespace Web.DAL.Admin.System
{
    using Base.Conn;
    using Base.Error;
    using Base.Fun;
    using Base.Page;
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Data;
    using global::System.Data.Common;
    using global::System.Text;

    public class Acquisition_Content
    {
        public Web.Model.Admin.System.Acquisition_Content Insert(Web.Model.Admin.System.Acquisition_Content ACModel)
        {
            Database database = new Database();
            // AddTime is always the current local time to the second; any AddTime already set on
            // the model is ignored.
            DbParameter[] parameterArray = new DbParameter[] { database.CreateParameter("@AcqID", ACModel.AcqID, DbType.Int32), database.CreateParameter("@AddTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), DbType.DateTime), database.CreateParameter("@IsDown", ACModel.IsDown, DbType.Int32), database.CreateParameter("@IsExport", ACModel.IsExport, DbType.Int32), database.CreateParameter("@SourceUrl", ACModel.SourceUrl, DbType.String) };
            // The value returned by GetNewID becomes the model's ID as a string, and the same
            // model is handed back.
            ACModel.ID = database.GetNewID("INSERT INTO [" + TablePrefix.GetTableName("Sys_Acquisition_Content") + "] ([AcqID],[AddTime],[IsDown],[IsExport],[SourceUrl])VALUES (@AcqID,@AddTime,@IsDown,@IsExport,@SourceUrl)", parameterArray).ToString();
            database.Dispose();
            return ACModel;
        }

        /// <summary>
        /// Looks up by the pair of AcqID and SourceUrl, so the same URL may exist once per job;
        /// callers can use this before Insert to avoid adding a page twice for one job.
        /// </summary>
        public string IsExist(Web.Model.Admin.System.Acquisition_Content ACModel)
        {
            Database database = new Database();
            string str = database.GetValue("SELECT [ID] FROM [" + TablePrefix.GetTableName("Sys_Acquisition_Content") + "] Where [AcqID]=@AcqID and [SourceUrl]=@SourceUrl", new DbParameter[] { database.CreateParameter("@AcqID", ACModel.AcqID, DbType.Int32), database.CreateParameter("@SourceUrl", ACModel.SourceUrl, DbType.String) }).ToString();
            database.Dispose();
            return str;
        }

        public Web.Model.Admin.System.Acquisition_Content ReadOne(string ID)
        {
            Database database = new Database();
            DataTable data = database.GetData("SELECT [ID],[AcqID],[AddTime],[IsDown],[IsExport],[SourceUrl] FROM [" + TablePrefix.GetTableName("Sys_Acquisition_Content") + "] Where ID=@ID", new DbParameter[] { database.CreateParameter("@ID", ID, DbType.Int32) });
            // The database object is disposed as soon as the table is returned; the row values are
            // read from the DataTable afterwards.
            database.Dispose();
            Web.Model.Admin.System.Acquisition_Content content = null;
            // Returns null when no row has this ID.
            if (data.Rows.Count > 0)
            {
                content = new Web.Model.Admin.System.Acquisition_Content {
                    ID = data.Rows[0]["ID"].ToString(),
                    AcqID = data.Rows[0]["AcqID"].ToString(),
                    AddTime = data.Rows[0]["AddTime"].ToString(),
                    IsDown = data.Rows[0]["IsDown"].ToString(),
                    IsExport = data.Rows[0]["IsExport"].ToString(),
                    SourceUrl = data.Rows[0]["SourceUrl"].ToString()
                };
            }
            data.Dispose();
            return content;
        }

        public void SetIsDown(string ID, string Value)
        {
            Database database = new Database();
            database.ExeSql("Update [" + TablePrefix.GetTableName("Sys_Acquisition_Content") + "] set [IsDown]=@Value where [ID]=@ID", new DbParameter[] { database.CreateParameter("@Value", Value, DbType.Int32), database.CreateParameter("@ID", ID, DbType.Int32) });
            database.Dispose();
        }

        /// <summary>
        /// Resets the downloaded flag for several rows at once, which makes them show up again in
        /// ReadNoDown; IDs is a comma list such as "4,9,12".
        /// </summary>
        public void SetIsDownZero(string IDs)
        {
            Database database = new Database();
            // The ID list is inlined rather than parameterised, so it must pass through CleanIDs,
            // which keeps only integer tokens.
            database.ExeSql("Update [" + TablePrefix.GetTableName("Sys_Acquisition_Content") + "] set [IsDown]=0 where [ID] in(" + CleanIDs(IDs) + ")", new DbParameter[0]);
            database.Dispose();
        }

        public void SetIsExport(string ID, string Value)
        {
            Database database = new Database();
            database.ExeSql("Update [" + TablePrefix.GetTableName("Sys_Acquisition_Content") + "] set [IsExport]=@Value where [ID]=@ID", new DbParameter[] { database.CreateParameter("@Value", Value, DbType.Int32), database.CreateParameter("@ID", ID, DbType.Int32) });
            database.Dispose();
        }

        /// <summary>
        /// Each list entry is a two-element string array, ID at index 0 and SourceUrl at index 1,
        /// typed as object, so callers must cast it back to string[].
        /// </summary>
        public List<object> ReadNoDown(string AcqID)
        {
            Database database = new Database();
            DataTable data = database.GetData("SELECT [ID],[SourceUrl] FROM [" + TablePrefix.GetTableName("Sys_Acquisition_Content") + "] Where [AcqID]=@AcqID and [IsDown]=0", new DbParameter[] { database.CreateParameter("@AcqID", AcqID, DbType.Int32) });
            database.Dispose();
            List<object> list = new List<object>();
            foreach (DataRow row in data.Rows)
            {
                list.Add(new string[] { row["ID"].ToString(), row["SourceUrl"].ToString() });
            }
            data.Dispose();
            return list;
        }

        /// <summary>
        /// Removes every page row belonging to one job; the statement is run through GetData and
        /// its result is discarded.
        /// </summary>
        public void DeleteOnAcqID(string AcqID)
        {
            Database database = new Database();
            database.GetData("DELETE FROM [" + TablePrefix.GetTableName("Sys_Acquisition_Content") + "] Where [AcqID]=@AcqID", new DbParameter[] { database.CreateParameter("@AcqID", AcqID, DbType.Int32) });
            database.Dispose();
        }

        /// <summary>
        /// Deletes the rows whose IDs appear in the comma list, after CleanIDs has reduced it to
        /// integers.
        /// </summary>
        public void Delete(string IDs)
        {
            Database database = new Database();
            database.GetData("DELETE FROM [" + TablePrefix.GetTableName("Sys_Acquisition_Content") + "] Where [ID] in (" + CleanIDs(IDs) + ")");
            database.Dispose();
        }

        public List<string> ReadDown(string AcqID)
        {
            Database database = new Database();
            // Only rows already marked downloaded (IsDown=1) are returned, in ascending ID order.
            DataTable data = database.GetData("SELECT [ID] FROM [" + TablePrefix.GetTableName("Sys_Acquisition_Content") + "] Where [AcqID]=@AcqID and [IsDown]=1 order by [id]", new DbParameter[] { database.CreateParameter("@AcqID", AcqID, DbType.Int32) });
            database.Dispose();
            List<string> list = new List<string>();
            foreach (DataRow row in data.Rows)
            {
                list.Add(row["ID"].ToString());
            }
            data.Dispose();
            return list;
        }

        public List<Web.Model.Admin.System.Acquisition_Content> ReadNoExport(string AcqID)
        {
            Database database = new Database();
            // Rows must be both downloaded and not yet exported; results come in ascending ID
            // order so pages are exported in the order they were added.
            DataTable data = database.GetData("SELECT [ID],[SourceUrl] FROM [" + TablePrefix.GetTableName("Sys_Acquisition_Content") + "] Where [AcqID]=@AcqID and [IsDown]=1 and [IsExport]=0 order by [id]", new DbParameter[] { database.CreateParameter("@AcqID", AcqID, DbType.Int32) });
            database.Dispose();
            List<Web.Model.Admin.System.Acquisition_Content> list = new List<Web.Model.Admin.System.Acquisition_Content>();
            foreach (DataRow row in data.Rows)
            {
                // Only ID and SourceUrl are filled in on these models; the other properties stay
                // at their defaults.
                Web.Model.Admin.System.Acquisition_Content item = new Web.Model.Admin.System.Acquisition_Content {
                    ID = row["ID"].ToString(),
                    SourceUrl = row["SourceUrl"].ToString()
                };
                list.Add(item);
            }
            data.Dispose();
            return list;
        }

        public string View(int PageSize, string AcqID)
        {
            StringBuilder builder = new StringBuilder();
            DataTable rows = new DataTable();
            Dividepage page = new Dividepage();
            try
            {
                // A page size of zero or less becomes 15.
                if (PageSize <= 0)
                {
                    PageSize = 15;
                }
                page.PageSize = PageSize;
                // The left join brings in the owning job's Title; rows whose job no longer exists
                // still appear with an empty title.
                page.TableName = string.Concat(new object[] { "[", TablePrefix.GetTableName("Sys_Acquisition_Content"), "] as a Left join [", TablePrefix.GetTableName("Sys_Acquisition"), "] as b on a.[AcqID]=b.[ID]" });
                page.OrderBy = "order by a.[id] desc";
                page.Index = "a.[id]";
                page.Field = "a.[Id],[SourceUrl],b.[Title],a.[IsDown],a.[IsExport],[AddTime]";
                // The AcqID filter is appended to the SQL text directly, so it is applied only
                // when fun.pnumeric accepts the value; otherwise all jobs' pages are listed.
                if (fun.pnumeric(AcqID))
                {
                    page.Filter = " a.[AcqID]=" + AcqID;
                }
                rows = page.getrows();
                builder.Append(Json.DataTable2Json(page.Page, page.TotalRow, rows, null));
            }
            catch (Exception exception)
            {
                // Errors are logged and the method returns whatever the builder holds, an empty
                // string if the failure came before the Append.
                Base.Error.Error.WriteError(exception);
            }
            finally
            {
                rows.Dispose();
                page.Dispose();
            }
            return builder.ToString();
        }

        /// <summary>
        /// Splits on commas, trims each part and keeps only parts that int.TryParse accepts,
        /// re-emitting the parsed number. For example " 3, x,07,,5" becomes "3,7,5". A null input,
        /// or one with no numeric parts, yields an empty string.
        /// </summary>
        private static string CleanIDs(string IDs)
        {
            List<string> list = new List<string>();
            foreach (string part in (IDs ?? "").Split(','))
            {
                int value;
                if (int.TryParse(part.Trim(), out value))
                {
                    list.Add(value.ToString());
                }
            }
            return string.Join(",", list.ToArray());
        }
    }
}
