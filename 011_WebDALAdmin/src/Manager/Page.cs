/*
 * Data access for the page records kept in the table that TablePrefix.GetTableName("Manager_Page")
 * names. Each database method creates its own Base.Conn.Database, runs one parameterized or inline
 * SQL statement, disposes the connection object and maps the result back into
 * Web.Model.Admin.Manager.Page objects. View(int) hands paging to Base.Page.Dividepage and returns
 * JSON, while ReadTableFileNameToModel builds the same models from an XML schema and data file
 * instead of the database. No state is kept between calls, so the methods can be called in any
 * order.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Web.DAL.Admin.Manager
{
    /// <summary>
    /// 网站页面
    /// </summary>
    public class Page
    {
        /// <summary>
        /// 写入记录
        /// </summary>
        /// <param name="PageModel">网站页面</param>
        public Web.Model.Admin.Manager.Page Insert(Web.Model.Admin.Manager.Page PageModel)
        {
            // Only Title and Content are written; the ID comes back from GetNewID and is stored as
            // a string on the same model, which is then returned to the caller.
            Base.Conn.Database Db = new Base.Conn.Database();
            DbParameter[] parms = new DbParameter[] {
                Db.CreateParameter("@Title",PageModel.Title,DbType.String),
                Db.CreateParameter("@Content",PageModel.Content,DbType.String)
            };
            PageModel.ID = Db.GetNewID("INSERT INTO [" + TablePrefix.GetTableName("Manager_Page") + "]([Title],[Content]) VALUES (@Title,@Content)", parms).ToString();
            Db.Dispose();
            return PageModel;
        }
        /// <summary>
        /// 更新记录
        /// </summary>
        /// <param name="PageModel">网站页面</param>
        public int Update(Web.Model.Admin.Manager.Page PageModel)
        {
            Base.Conn.Database Db = new Base.Conn.Database();
            DbParameter[] parms = new DbParameter[] {
                Db.CreateParameter("@Title",PageModel.Title,DbType.String),
                Db.CreateParameter("@Content",PageModel.Content,DbType.String),
                Db.CreateParameter("@ID",PageModel.ID,DbType.Int32)
            };
            // The returned count tells the caller whether a row with that ID existed: 0 means
            // nothing matched, 1 means the page was updated.
            int ret = Db.GetRowCount("UPDATE [" + TablePrefix.GetTableName("Manager_Page") + "] SET [Title] = @Title,[Content] = @Content WHERE [ID]=@ID", parms);
            Db.Dispose();
            return ret;
        }
        /// <summary>
        /// 删除记录
        /// </summary>
        /// <param name="id">网站页面ID</param>
        public int Delete(string id)
        {
            Base.Conn.Database Db = new Base.Conn.Database();
            DbParameter[] parms = new DbParameter[] {
                Db.CreateParameter("@ID",id,DbType.Int32)
            };
            // Returns the number of rows removed, so 0 means the id matched no page.
            int ret = Db.GetRowCount("DELETE FROM [" + TablePrefix.GetTableName("Manager_Page") + "] WHERE [ID]=@ID", parms);
            Db.Dispose();
            return ret;
        }
        /// <summary>
        /// 更新Css时间
        /// </summary>
        /// <param name="id">网站页面文件id</param>
        public void UpdateCssTime(string id)
        {
            Base.Conn.Database Db = new Base.Conn.Database();
            // The current local time is sent as a string formatted down to whole seconds, so
            // fractions of a second are dropped before the value reaches the DateTime column.
            Db.ExeSql("UPDATE [" + TablePrefix.GetTableName("Manager_Page") + "] SET [ModiCssTime]=@ModiCssTime Where [ID]=@ID",
                new DbParameter[] {
                    Db.CreateParameter("@ModiCssTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), DbType.DateTime),
                    Db.CreateParameter("@ID", id, DbType.Int32)
                });
            Db.Dispose();
        }
        /// <summary>
        ///  组合Json
        /// </summary>
        /// <param name="PageSize">页面大小</param>
        public string View(int PageSize)
        {
            StringBuilder jsonStr = new StringBuilder();
            DataTable data = new DataTable();
            Base.Page.Dividepage dp = new Base.Page.Dividepage();
            try
            {
                // A zero or negative size, such as 0 or -3, falls back to 15 rows per page.
                if (PageSize <= 0)
                {
                    PageSize = 15;
                }
                dp.IsMaxPage = true;
                dp.PageSize = PageSize;
                dp.TableName = "[" + TablePrefix.GetTableName("Manager_Page") + "]";
                dp.OrderBy = "order by [ID]";
                dp.Index = "[ID]";
                // Only ID and Title are selected, so the JSON list never carries the page Content.
                dp.Field = "[ID],[Title]";
                dp.Filter = "";
                data = dp.getrows();
                // The current page number and total row count from the pager are written into the
                // JSON together with the rows.
                jsonStr.Append(Base.Conn.Json.DataTable2Json(dp.Page, dp.TotalRow, data, null));

            }
            catch (Exception ex)
            {
                // Errors are logged instead of thrown, so the caller gets an empty string if the
                // failure happened before the JSON was appended.
                Base.Error.Error.WriteError(ex);
            }
            finally
            {
                data.Dispose();
                dp.Dispose();
            }
            return jsonStr.ToString();
        }
        /// <summary>
        /// 得到基本分类列表
        /// </summary>
        /// <returns>了类型集合</returns> 
        public List<Web.Model.Admin.Manager.Page> ReadList()
        {
            Base.Conn.Database Db = new Base.Conn.Database();
            // Db is disposed before the rows are read, which works because the returned DataTable
            // already holds all rows in memory.
            DataTable dt = Db.GetData("SELECT [ID],[Title] FROM [" + TablePrefix.GetTableName("Manager_Page") + "] Order by [Id]");
            Db.Dispose();
            List<Web.Model.Admin.Manager.Page> mv = new List<Model.Admin.Manager.Page>();
            foreach (DataRow row in dt.Rows)
            {
                Web.Model.Admin.Manager.Page tm = new Web.Model.Admin.Manager.Page();
                tm.ID = row["ID"].ToString();
                tm.Title = row["Title"].ToString();
                mv.Add(tm);
            }
            dt.Dispose();
            return mv;
        }
        /// <summary>
        /// 从Xml文件中生成Page实体
        /// </summary>
        /// <param name="FileNameSchema">Page文件Schema</param>
        /// <param name="FileName">Page文件名</param>
        /// <returns>返回List页面内容</returns>
        public List<Web.Model.Admin.Manager.Page> ReadTableFileNameToModel(string FileNameSchema, string FileName)
        {
            List<Web.Model.Admin.Manager.Page> mv = new List<Model.Admin.Manager.Page>();
            DataTable dt = new DataTable();
            // The schema is loaded first so the columns and their types exist before ReadXml fills
            // in the rows.
            dt.ReadXmlSchema(FileNameSchema);
            dt.ReadXml(FileName);
            if (dt != null && dt.Rows.Count > 0)
            {
                Dictionary<string, string> dic = new Dictionary<string, string>();
                foreach (DataColumn col in dt.Columns)
                {
                    // Column names are keyed in lower case so that id, Id or ID in the file are
                    // all recognized; two columns whose names differ only by case make Add throw.
                    dic.Add(col.ColumnName.ToLower(), col.ColumnName);
                }
                foreach (DataRow row in dt.Rows)
                {
                    Web.Model.Admin.Manager.Page tm = new Web.Model.Admin.Manager.Page();
                    // The row indexer with "ID" finds the column even when its case differs,
                    // because DataTable column lookup falls back to a case-insensitive match; a
                    // column missing from the file leaves that property at its default.
                    if (dic.ContainsKey("id"))
                    {
                        tm.ID = row["ID"].ToString();
                    }
                    if (dic.ContainsKey("title"))
                    {
                        tm.Title = row["Title"].ToString();
                    }
                    if (dic.ContainsKey("content"))
                    {
                        tm.Content = row["Content"].ToString();
                    }
                    mv.Add(tm);
                }
            }
            dt.Dispose();
            return mv;
        }
        /// <summary>
        ///  读取记录
        /// </summary>
        /// <param name="id">页面ID</param>
        public Web.Model.Admin.Manager.Page View(string id)
        {
            Web.Model.Admin.Manager.Page tm = new Web.Model.Admin.Manager.Page();
            Base.Conn.Database Db = new Base.Conn.Database();
            DataTable dt = new DataTable();
            try
            {
                // Convert.ToInt32 makes sure only a number is put into the SQL text; a non-numeric
                // id throws here, the error is logged, and an empty model is returned.
                dt = Db.GetData("SELECT [ID],[Title],[Content] FROM [" + TablePrefix.GetTableName("Manager_Page") + "] Where [ID]=" + Convert.ToInt32(id));
                // When no row matches, the model is returned with its default values instead of
                // null, so callers must check ID to tell a miss from a hit.
                if (dt.Rows.Count > 0)
                {
                    tm.ID = dt.Rows[0]["ID"].ToString();
                    tm.Title = dt.Rows[0]["Title"].ToString();
                    tm.Content = dt.Rows[0]["Content"].ToString();
                }
            }
            catch (Exception ex)
            {
                Base.Error.Error.WriteError(ex);
            }
            finally
            {
                dt.Dispose();
                Db.Dispose();
            }
            return tm;
        }
    }
}
