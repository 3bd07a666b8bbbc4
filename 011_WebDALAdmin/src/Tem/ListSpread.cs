/*
 * Reads and writes rows of the ListSpread table, whose physical name comes from
 * TablePrefix.GetTableName, and optionally joins the StyleModule table for titles. Most methods
 * open their own Database, run one statement and dispose it, so no connection or state is shared
 * between calls. Text values go in as DbParameters, while id lists are first reduced by SafeIdList
 * to integer tokens and then formatted into the SQL. Rows come back as model objects whose fields
 * are strings, or as paged JSON from View.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Base.Conn;
using Base.Fun;
using Base.Page;
using Web.Model.Admin.Tem;
using ListSpreadModel = Web.Model.Admin.Tem.ListSpread;

namespace Web.DAL.Admin.Tem
{
    /// <summary>
    /// Stateless data-access class; every public method can be called on its own in any order.
    /// </summary>
    public class ListSpread
    {
        /// <summary>
        /// 是否存在重复
        /// </summary>
        /// <param name="LSModel"></param>
        /// <returns></returns>
        public int ExistID(ListSpreadModel LSModel)
        {
            // Id goes through IsZero before binding, so the row being edited is excluded from its
            // own duplicate check.
            Database dtb = new Database();
            DbParameter[] parameters ={
                                      dtb.CreateParameter("@CssName", LSModel.CssName, DbType.String),
                                      dtb.CreateParameter("@listid", LSModel.ListId, DbType.Int32),
                                      dtb.CreateParameter("@id", LSModel.Id.IsZero(), DbType.Int32)
                                  };
            // COUNT returns exactly one row, so the scalar can be parsed directly; a nonzero
            // result means another row in the same list already uses this CssName.
            int count =int.Parse(dtb.GetValue("select Count([Id]) From [" + TablePrefix.GetTableName("Tem_Tem_ListSpread") + "] where ([CssName]=@CssName and [listid]=@listid and [id]<>@id)",parameters).ToString());
            dtb.Dispose();
            return count;
        }

        /// <summary>
        /// Same duplicate test as ExistID but without excluding any id, for use before a row
        /// exists.
        /// </summary>
        public int Exist(ListSpreadModel LSModel)
        {
            Database dtb = new Database();
            DbParameter[] parameters ={
                                      dtb.CreateParameter("@CssName", LSModel.CssName, DbType.String),
                                      dtb.CreateParameter("@listid", LSModel.ListId, DbType.Int32)
                                  };
            int count = int.Parse(dtb.GetValue("select Count([Id]) From [" + TablePrefix.GetTableName("Tem_Tem_ListSpread") + "] where ([CssName]=@CssName and [listid]=@listid)", parameters).ToString());
            dtb.Dispose();
            return count;
        }
        public ListSpreadModel Insert(ListSpreadModel SPModel)
        {
            // Listid goes through IsZero before binding; the other values are bound as given.
            Database dtb = new Database();
            DbParameter[] parameters ={
                                      dtb.CreateParameter("@CssName", SPModel.CssName, DbType.String),
                                      dtb.CreateParameter("@Css", SPModel.Css, DbType.String),
                                      dtb.CreateParameter("@StyleModuleId", SPModel.StyleModuleId, DbType.Int32),
                                      dtb.CreateParameter("@Listid", SPModel.ListId.IsZero(), DbType.Int32)
                                  };
            string insertstring = "INSERT INTO [" + TablePrefix.GetTableName("Tem_Tem_ListSpread") + "]([CssName],[Css],[StyleModuleId],[Listid])VALUES(@CssName,@Css,@StyleModuleId,@Listid)";
            // The generated key is written back onto the passed-in model, and that same instance
            // is returned.
            SPModel.Id = dtb.GetNewID(insertstring, parameters).ToString(); ;
            dtb.Dispose();
            return SPModel;
        }
        /// <summary>
        /// Changes only CssName, Css and StyleModuleId; Listid and CssModiTime are left as they
        /// are, and the result is the affected row count, 0 when no row has that Id.
        /// </summary>
        public int Update(ListSpreadModel LSModel)
        {
            Database dtb = new Database();
            DbParameter[] parameters ={
                                      dtb.CreateParameter("@CssName", LSModel.CssName, DbType.String),
                                      dtb.CreateParameter("@Css", LSModel.Css, DbType.String),
                                      dtb.CreateParameter("@StyleModuleId", LSModel.StyleModuleId, DbType.Int32),
                                      dtb.CreateParameter("@ID", LSModel.Id, DbType.Int32),
                                  };
            string updatestring = "UPDATE [" + TablePrefix.GetTableName("Tem_Tem_ListSpread") + "] SET [CssName] = @CssName,[Css]=@Css,[StyleModuleId]=@StyleModuleId WHERE [ID]=@ID";
            int count = dtb.GetRowCount(updatestring, parameters);
            dtb.Dispose();
            return count;
        }
        public int Delete(string ids)
        {
            Database dtb = new Database();
            // ids is a comma-separated list; for example "3, 7,x" becomes "3,7" before it is
            // placed inside IN().
            int count = dtb.GetRowCount(string.Format("DELETE FROM [" + TablePrefix.GetTableName("Tem_Tem_ListSpread") + "] WHERE [ID] in({0})", SafeIdList(ids)));
            dtb.Dispose();
            return count;
        }

        public int DeleteOnStyleModel(string stylemodelid)
        {
            Database dtb = new Database();
            // Removes every spread row tied to any of the given style module ids, using the same
            // comma-list filtering as Delete.
            int count = dtb.GetRowCount(string.Format("DELETE FROM [" + TablePrefix.GetTableName("Tem_Tem_ListSpread") + "] WHERE [StyleModuleID] in({0})", SafeIdList(stylemodelid)));
            dtb.Dispose();
            return count;
        }

        public int DeleteOnList(string listid)
        {
            Database dtb = new Database();
            // Removes every spread row belonging to any of the given list ids.
            string sql = string.Format("DELETE FROM [" + TablePrefix.GetTableName("Tem_Tem_ListSpread") + "] WHERE [listid] in({0})", SafeIdList(listid));
            int count = dtb.GetRowCount(sql);
            dtb.Dispose();
            return count;

        }

        public void SetCssModiTime(string SpID)
        {
            Database dtb = new Database();
            // The current local time is sent as a formatted string with DbType.DateTime, so the
            // provider does the conversion; SpID is reduced to its integer tokens first.
            dtb.ExeSql("Update [" + TablePrefix.GetTableName("Tem_Tem_ListSpread") + "] SET [CssModiTime]=@CssModiTime Where [ID]=" + SafeIdList(SpID),
                dtb.CreateParameter("@CssModiTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), DbType.DateTime)
                );
            dtb.Dispose();
        }

        public List<ListSpreadModel> ReadStyleModelList(string stylemoduleid)
        {
            Database dtb = new Database();
            // Only Id is selected, so the returned models carry nothing but Id.
            DataTable dt = dtb.GetData(string.Format("Select [Id] From [" + TablePrefix.GetTableName("Tem_Tem_ListSpread") + "] WHERE [StyleModuleID] in({0})", SafeIdList(stylemoduleid)));
            dtb.Dispose();
            List<ListSpreadModel> sts = new List<ListSpreadModel>();
            ListSpreadModel st;
            foreach (DataRow dr in dt.Rows)
            {
                st = new ListSpreadModel();
                // The column is selected as "Id" but read as "ID"; DataRow lookup falls back to a
                // case-insensitive match, so this still resolves.
                st.Id = dr["ID"].ToString();
                sts.Add(st);
            }
            return sts;
        }

        public List<ListSpreadOnStyleModel> ReadList_StyleModelMessList(string ListID)
        {
            Database dtb = new Database();
            // The left join keeps spread rows without a matching style module; for those, Title is
            // DBNull and ToString turns it into an empty string.
            DataTable dt = dtb.GetData(string.Format("SELECT a.[Id],a.[CssName],a.[Css],b.[Title] From [" + TablePrefix.GetTableName("Tem_Tem_ListSpread") + "] as a left join [" + TablePrefix.GetTableName("Tem_Tem_StyleModule") + "] as b on (a.[StyleModuleId]=b.[id]) Where a.[Listid]={0}",SafeIdList(ListID)));
            dtb.Dispose();
            List<ListSpreadOnStyleModel> sts = new List<ListSpreadOnStyleModel>();
            ListSpreadOnStyleModel st;
            foreach (DataRow dr in dt.Rows)
            {
                st = new ListSpreadOnStyleModel();
                st.Id = dr["ID"].ToString();
                st.CssName = dr["CssName"].ToString();
                st.Css = dr["Css"].ToString();
                st.Title = dr["Title"].ToString();
                sts.Add(st);
            }
            dt.Dispose();
            return sts;
        }
        public List<ListSpreadModel> ReadListIDList(string listid)
        {
            Database dtb = new Database();
            // Same shape as ReadStyleModelList, filtering on listid instead of StyleModuleID.
            DataTable dt = dtb.GetData(string.Format("Select [Id] From [" + TablePrefix.GetTableName("Tem_Tem_ListSpread") + "] WHERE [listid] in({0})", SafeIdList(listid)));
            dtb.Dispose();
            List<ListSpreadModel> sts = new List<ListSpreadModel>();
            ListSpreadModel st;
            foreach (DataRow dr in dt.Rows)
            {
                st = new ListSpreadModel();
                st.Id = dr["ID"].ToString();
                sts.Add(st);
            }
            return sts;
        }

        /// <summary>
        /// 例目前ID栏目是否存在
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string ReadIDIsExist(string id)
        {
            Database dtb = new Database();
            // Reads back the Id of the row with that key; id goes through IsZero before being
            // concatenated into the SQL.
            id = dtb.GetValue("SELECT [Id] FROM [" + TablePrefix.GetTableName("Tem_Tem_ListSpread") + "] where [id]=" + id.IsZero()).ToString();
            dtb.Dispose();
            return id;
        }
        /// <summary>
        /// 根据ID读取
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public ListSpreadModel Read(string id)
        {
            // Stays null when no row matches or when the query throws, so callers must check for
            // null.
            ListSpreadModel SpM = null;
            Database dtb = new Database();
            // Created up front so the finally block can dispose it even if GetData throws before
            // assigning.
            DataTable dt = new DataTable();
            try
            {
                dt = dtb.GetData(string.Format("SELECT [Id],[CssName],[Css],[StyleModuleId],[Listid] FROM [" + TablePrefix.GetTableName("Tem_Tem_ListSpread") + "] where [id]={0}", id.IsZero()));
                if (dt.Rows.Count > 0)
                {
                    SpM = new ListSpreadModel();
                    SpM.Id = dt.Rows[0]["Id"].ToString();
                    SpM.CssName = dt.Rows[0]["CssName"].ToString();
                    SpM.Css =  dt.Rows[0]["Css"].ToString();
                    SpM.StyleModuleId = dt.Rows[0]["StyleModuleId"].ToString();
                    SpM.ListId = dt.Rows[0]["Listid"].ToString();
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed rather than rethrown.
                Base.Error.Error.WriteError(ex);
            }
            finally
            {
                dt.Dispose();
                dtb.Dispose();
            }
            return SpM;
        }

        /// <summary>
        /// 根据XML架构及文件名返回模型列表
        /// </summary>
        /// <param name="FileNameSchema">xml架构路径</param>
        /// <param name="FileName">xml文件路径</param>
        public List<ListSpreadModel> ReadTableFileNameToModel(string FileNameSchema, string FileName)
        {
            List<ListSpreadModel> SpML = new List<ListSpreadModel>();
            DataTable dt = new DataTable();
            // The schema is loaded before the data so the columns and their types come from the
            // schema file.
            dt.ReadXmlSchema(FileNameSchema);
            dt.ReadXml(FileName);
            if (dt != null && dt.Rows.Count > 0)
            {
                // Maps lowercased column names to their real names, so the presence checks below
                // ignore case.
                Dictionary<string, string> dl = new Dictionary<string, string>();
                foreach (DataColumn dc in dt.Columns)
                {
                    dl.Add(dc.ColumnName.ToLower(), dc.ColumnName);
                }
                ListSpreadModel S;
                foreach (DataRow dr in dt.Rows)
                {
                    S = new ListSpreadModel();
                    // Each field is copied only if its column exists in the file; fields for
                    // absent columns stay at their defaults.
                    if (dl.ContainsKey("id"))
                    {
                        S.Id = dr["Id"].ToString();
                    }
                    if (dl.ContainsKey("cssname"))
                    {
                        S.CssName = dr["CssName"].ToString();
                    }
                    if (dl.ContainsKey("css"))
                    {
                        S.Css = dr["Css"].ToString();
                    }
                    if (dl.ContainsKey("stylemoduleid"))
                    {
                        S.StyleModuleId = dr["StyleModuleId"].ToString();
                    }
                    if (dl.ContainsKey("listid"))
                    {
                        S.ListId = dr["Listid"].ToString();
                    }
                    SpML.Add(S);
                }
            }
            dt.Dispose();
            return SpML;
        }
        #region List模块
        /// <summary>
        /// Builds one page of this list's spread rows, newest id first, and returns it as JSON from
        /// Json.DataTable2Json.
        /// </summary>
        public string View(int PageSize, string ListID, string NumSql)
        {
            global::System.Text.StringBuilder json = new global::System.Text.StringBuilder();
            DataTable dt = new DataTable();
            Dividepage page = new Dividepage();
            try
            {
                page.PageSize = PageSize;
                // Left join so rows without a style module still appear, with an empty title.
                page.TableName = "[" + TablePrefix.GetTableName("Tem_Tem_ListSpread") + "] as a left join [" + TablePrefix.GetTableName("Tem_Tem_StyleModule") + "] as b on (a.[StyleModuleId]=b.[id])";
                page.OrderBy = "order by a.[id] desc";
                page.Index = "a.[id]";
                // NumSql is placed verbatim as a subquery whose value appears under the column
                // name count.
                page.Field = "a.[Id],a.[CssName],b.[title],(" + NumSql + ") as count";
                // ListID is filtered through SafeIdList before it is added to the paging filter.
                page.Filter = "[Listid]=" + SafeIdList(ListID);
                dt = page.getrows();
                json.Append(Json.DataTable2Json(page.Page, page.TotalRow, dt, null));
            }
            catch (Exception ex)
            {
                // On failure the error is logged and the builder is still empty, so the method
                // returns an empty string.
                Base.Error.Error.WriteError(ex);
            }
            finally
            {
                dt.Dispose();
                page.Dispose();
            }
            return json.ToString();
        }
        #endregion
        /// <summary>
        /// 读取指定栏目下的ID
        /// </summary>
        /// <returns></returns>
        public string ReadID(string ListID, string id)
        {
            // Yields the id only when that row belongs to the given list; both values are reduced
            // to integer tokens first.
            Database dtb = new Database();
            id = dtb.GetValue("SELECT [id] FROM [" + TablePrefix.GetTableName("Tem_Tem_ListSpread") + "] Where [ListID]=" + SafeIdList(ListID) + " and [id]=" + SafeIdList(id)).ToString();
            dtb.Dispose();
            return id;
        }

        /// <summary>
        /// Splits on commas, trims each part, keeps only parts int.TryParse accepts and rejoins
        /// them in canonical form; for example "12, 007,0x5,-3" gives "12,7,-3", and null or ""
        /// gives "".
        /// </summary>
        private static string SafeIdList(string ids)
        {
            List<string> safe = new List<string>();
            foreach (string part in (ids ?? string.Empty).Split(','))
            {
                int value;
                if (int.TryParse(part.Trim(), out value))
                {
                    safe.Add(value.ToString());
                }
            }
            return string.Join(",", safe.ToArray());
        }
    }
}
