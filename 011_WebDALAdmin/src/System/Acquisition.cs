/*
 * Stores and reads acquisition jobs (title, domain code, URL, direct-link flag, link URL, content,
 * sort order, export setting and last-run time) in the prefixed Sys_Acquisition table. Each method
 * opens its own Database object, runs one parameterised statement and disposes the object before
 * returning, so no connection or state is shared between calls. Export and LastTime are never
 * written by Insert or Update; they are maintained separately through SetExport and SetLastTime.
 * View returns a JSON page of jobs joined with their scheduled task run times.
 */
namespace Web.DAL.Admin.System
{
    using Base.Conn;
    using Base.Error;
    using Base.Fun;
    using Base.Page;
    using global::System;
    using global::System.Data;
    using global::System.Data.Common;
    using global::System.Text;
    using Web.Model.Admin.System;

    public class Acquisition
    {
        public Web.Model.Admin.System.Acquisition Insert(Web.Model.Admin.System.Acquisition AcModel)
        {
            Database database = new Database();
            // LastTime is inserted as null here, so a new job starts with no last-run time until
            // SetLastTime stamps it.
            DbParameter[] parameterArray = new DbParameter[] { database.CreateParameter("@Title", AcModel.Title, DbType.String), database.CreateParameter("@DoMainCode", AcModel.DoMainCode, DbType.String), database.CreateParameter("@Url", AcModel.Url, DbType.String), database.CreateParameter("@IsDirectLink", AcModel.IsDirectLink, DbType.Int32), database.CreateParameter("@LinkUrl", AcModel.LinkUrl, DbType.String), database.CreateParameter("@Content", AcModel.Content, DbType.String), database.CreateParameter("@OrderBy", AcModel.OrderBy, DbType.Int32), database.CreateParameter("@LastTime", null, DbType.DateTime) };
            // Whatever GetNewID returns for the insert is written back, as a string, into the
            // model's ID, and the same model instance is returned to the caller.
            AcModel.ID = database.GetNewID("INSERT INTO [" + TablePrefix.GetTableName("Sys_Acquisition") + "]([Title],[DoMainCode],[Url],[IsDirectLink],[LinkUrl],[Content],[OrderBy],[LastTime])VALUES (@Title,@DoMainCode,@Url,@IsDirectLink,@LinkUrl,@Content,@OrderBy,@LastTime)", parameterArray).ToString();
            database.Dispose();
            return AcModel;
        }

        public int Update(Web.Model.Admin.System.Acquisition AcModel)
        {
            Database database = new Database();
            // The parameter list leaves out Export and LastTime, so an update keeps whatever
            // SetExport and SetLastTime last stored.
            DbParameter[] parameterArray = new DbParameter[] { database.CreateParameter("@Title", AcModel.Title, DbType.String), database.CreateParameter("@DoMainCode", AcModel.DoMainCode, DbType.String), database.CreateParameter("@Url", AcModel.Url, DbType.String), database.CreateParameter("@IsDirectLink", AcModel.IsDirectLink, DbType.Int32), database.CreateParameter("@LinkUrl", AcModel.LinkUrl, DbType.String), database.CreateParameter("@Content", AcModel.Content, DbType.String), database.CreateParameter("@OrderBy", AcModel.OrderBy, DbType.Int32), database.CreateParameter("@ID", AcModel.ID, DbType.Int32) };
            // The row count lets callers tell a missing ID (0 rows) from a successful update.
            int rowCount = database.GetRowCount("UPDATE [" + TablePrefix.GetTableName("Sys_Acquisition") + "] SET [Title] = @Title,[DoMainCode] = @DoMainCode,[Url] = @Url,[IsDirectLink] = @IsDirectLink,[LinkUrl] = @LinkUrl,[Content] = @Content,[OrderBy]=@OrderBy WHERE [ID]=@ID", parameterArray);
            database.Dispose();
            return rowCount;
        }

        public Web.Model.Admin.System.Acquisition ReadOne(string ID)
        {
            Web.Model.Admin.System.Acquisition acquisition = null;
            Database database = new Database();
            DataTable data = database.GetData("SELECT [ID],[Title],[DoMainCode],[Url],[IsDirectLink],[LinkUrl],[Content],[Export],[OrderBy],[LastTime] FROM [" + TablePrefix.GetTableName("Sys_Acquisition") + "] Where [ID]=@ID", new DbParameter[] { database.CreateParameter("@ID", ID, DbType.Int32) });
            // When no row matches, acquisition stays null and the method returns null, so callers
            // must check before using the result.
            if (data.Rows.Count > 0)
            {
                acquisition = new Web.Model.Admin.System.Acquisition {
                    ID = data.Rows[0]["ID"].ToString(),
                    Title = data.Rows[0]["Title"].ToString(),
                    DoMainCode = data.Rows[0]["DoMainCode"].ToString(),
                    Url = data.Rows[0]["Url"].ToString(),
                    IsDirectLink = fun.IsZero(data.Rows[0]["IsDirectLink"].ToString()),
                    LinkUrl = data.Rows[0]["LinkUrl"].ToString(),
                    Content = data.Rows[0]["Content"].ToString(),
                    Export = data.Rows[0]["Export"].ToString(),
                    OrderBy = fun.IsZero(data.Rows[0]["OrderBy"].ToString()),
                    LastTime = data.Rows[0]["LastTime"].ToString()
                };
            }
            database.Dispose();
            return acquisition;
        }

        /// <summary>
        /// Stores the export setting for one job; it is the only method in this class that writes
        /// the Export column, and GetExport reads it back.
        /// </summary>
        public void SetExport(string ID, string Export)
        {
            Database database = new Database();
            database.ExeSql("Update [" + TablePrefix.GetTableName("Sys_Acquisition") + "] Set [Export]=@Export Where [ID]=@ID", new DbParameter[] { database.CreateParameter("@Export", Export, DbType.String), database.CreateParameter("@ID", ID, DbType.Int32) });
            database.Dispose();
        }

        public string GetExport(string ID)
        {
            Database database = new Database();
            string str = database.GetValue("Select [Export] From [" + TablePrefix.GetTableName("Sys_Acquisition") + "] Where [ID]=@ID", new DbParameter[] { database.CreateParameter("@ID", ID, DbType.Int32) }).ToString();
            database.Dispose();
            return str;
        }

        public int Delete(string id)
        {
            Database database = new Database();
            int rowCount = database.GetRowCount("DELETE FROM [" + TablePrefix.GetTableName("Sys_Acquisition") + "] WHERE [ID]=@ID", new DbParameter[] { database.CreateParameter("@ID", id, DbType.Int32) });
            database.Dispose();
            return rowCount;
        }

        public void SetLastTime(string ID)
        {
            Database database = new Database();
            // The timestamp comes from the local clock, formatted to the second as a string and
            // sent with DbType.DateTime.
            database.ExeSql("Update [" + TablePrefix.GetTableName("Sys_Acquisition") + "] Set [LastTime]=@LastTime Where [ID]=@ID", new DbParameter[] { database.CreateParameter("@LastTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), DbType.DateTime), database.CreateParameter("@ID", ID, DbType.Int32) });
            database.Dispose();
        }

        public string View(int PageSize)
        {
            string str = "";
            DataTable rows = new DataTable();
            Dividepage page = new Dividepage();
            try
            {
                // A zero or negative page size falls back to 15, so View(0) returns pages of 15
                // rows.
                if (PageSize <= 0)
                {
                    PageSize = 15;
                }
                page.IsMaxPage = true;
                page.PageSize = PageSize;
                // The Type=10 test sits in the ON clause of a left join, so jobs with no matching
                // task row are still listed, with RunTime left empty.
                page.TableName = string.Concat(new object[] { "[", TablePrefix.GetTableName("Sys_Acquisition"), "] as a Left join [", TablePrefix.GetTableName("System_AutoTak"), "] as b on (b.[Type]=10 and a.[ID]=b.[ClassID])" });
                page.OrderBy = "order by a.[id] desc";
                page.Index = "a.[id]";
                page.Field = "a.[Id],a.[Title],a.[Url],a.[OrderBy],a.[DoMainCode],a.[LastTime],b.[RunTime],a.[Content]";
                rows = page.getrows();
                // The current page number and total row count from the pager go into the JSON
                // together with the rows.
                str = Json.DataTable2Json(page.Page, page.TotalRow, rows, null);
            }
            catch (Exception exception)
            {
                // Any failure is logged and swallowed, so the method then returns the empty string
                // set at its start.
                Base.Error.Error.WriteError(exception);
            }
            finally
            {
                // Both objects are disposed whether or not paging succeeded; rows starts as an
                // empty table so this call always has an object to dispose.
                rows.Dispose();
                page.Dispose();
            }
            return str;
        }
    }
}
