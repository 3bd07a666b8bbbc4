/*
 * Maintains the keyword replacement list in the prefixed Sys_Acquisition_KeyWords table, where
 * each row pairs an OldTitle with a NewTitle and carries a sort value OrderID. Insert and Update
 * also store Num, computed from OldTitle by Fetch.FontSize, and both ReadList and the paged View
 * sort on Num first. IsExist checks for an identical old/new pair, View builds an optional LIKE
 * filter on either title and returns a JSON page, and ReadList returns every row in a fixed order.
 * Each call opens and disposes its own Database object.
 */
namespace Web.DAL.Admin.System
{
    using Base.Conn;
    using Base.DataBase;
    using Base.Error;
    using Base.Fun;
    using Base.Page;
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Data;
    using global::System.Data.Common;
    using global::System.Text;

    public class Acquisition_KeyWord
    {
        public Web.Model.Admin.System.Acquisition_KeyWord Insert(Web.Model.Admin.System.Acquisition_KeyWord KeyWordModel)
        {
            Database database = new Database();
            // OrderID is passed through fun.IsZero before binding as Int32, and Num is derived
            // from OldTitle rather than taken from the model.
            DbParameter[] parameterArray = new DbParameter[] { database.CreateParameter("@NewTitle", KeyWordModel.NewTitle, DbType.String), database.CreateParameter("@OldTitle", KeyWordModel.OldTitle, DbType.String), database.CreateParameter("@OrderID", fun.IsZero(KeyWordModel.OrderID), DbType.Int32), database.CreateParameter("@Num", Fetch.FontSize(KeyWordModel.OldTitle), DbType.Int32) };
            // The value from GetNewID is written back into the model's ID as a string, and the
            // model is returned.
            KeyWordModel.ID = database.GetNewID("INSERT INTO [" + TablePrefix.GetTableName("Sys_Acquisition_KeyWords") + "] ([NewTitle],[OldTitle],[OrderID],[Num])VALUES (@NewTitle,@OldTitle,@OrderID,@Num)", parameterArray).ToString();
            database.Dispose();
            return KeyWordModel;
        }

        public int Update(Web.Model.Admin.System.Acquisition_KeyWord KeyWordModel)
        {
            Database database = new Database();
            // Num is recomputed from the new OldTitle on every update, so it stays in step with
            // the stored text.
            DbParameter[] parameterArray = new DbParameter[] { database.CreateParameter("@NewTitle", KeyWordModel.NewTitle, DbType.String), database.CreateParameter("@OldTitle", KeyWordModel.OldTitle, DbType.String), database.CreateParameter("@OrderID", fun.IsZero(KeyWordModel.OrderID), DbType.Int32), database.CreateParameter("@Num", Fetch.FontSize(KeyWordModel.OldTitle), DbType.Int32), database.CreateParameter("@ID", KeyWordModel.ID, DbType.Int32) };
            int rowCount = database.GetRowCount("Update [" + TablePrefix.GetTableName("Sys_Acquisition_KeyWords") + "] set [NewTitle]=@NewTitle,[OldTitle]=@OldTitle,[OrderID]=@OrderID,[Num]=@Num Where [ID]=@ID", parameterArray);
            database.Dispose();
            return rowCount;
        }

        /// <summary>
        /// A match needs both NewTitle and OldTitle to be equal; the same OldTitle with a different
        /// NewTitle counts as a separate entry.
        /// </summary>
        public string IsExist(Web.Model.Admin.System.Acquisition_KeyWord KeyWordModel)
        {
            Database database = new Database();
            string str = database.GetValue("Select [ID] From [" + TablePrefix.GetTableName("Sys_Acquisition_KeyWords") + "] Where [NewTitle]=@NewTitle and [OldTitle]=@OldTitle", new DbParameter[] { database.CreateParameter("@NewTitle", KeyWordModel.NewTitle, DbType.String), database.CreateParameter("@OldTitle", KeyWordModel.OldTitle, DbType.String) }).ToString();
            database.Dispose();
            return str;
        }

        public int Delete(string Ids)
        {
            Database database = new Database();
            // Ids is a comma list such as "2,5"; CleanIDs keeps only integer tokens before they
            // are placed inside IN(...), and the number of deleted rows is returned.
            int rowCount = database.GetRowCount("Delete From [" + TablePrefix.GetTableName("Sys_Acquisition_KeyWords") + "] Where [ID] in(" + CleanIDs(Ids) + ")");
            database.Dispose();
            return rowCount;
        }

        public string View(int PageSize, string oldtitle, string newtitle)
        {
            StringBuilder builder = new StringBuilder();
            DataTable rows = new DataTable();
            Dividepage page = new Dividepage();
            try
            {
                if (PageSize <= 0)
                {
                    PageSize = 15;
                }
                page.PageSize = PageSize;
                page.TableName = "[" + TablePrefix.GetTableName("Sys_Acquisition_KeyWords") + "]";
                // This paged list sorts Num ascending, while ReadList sorts Num descending;
                // OrderID and id are descending in both.
                page.OrderBy = "order by [Num], [OrderID] desc,[id] desc";
                page.Index = "[id]";
                page.Field = "[Id],[OldTitle],[NewTitle],[OrderID]";
                // A null title argument throws here; the catch below logs it and the method
                // returns an empty string.
                if (oldtitle.Length > 0)
                {
                    // Single quotes in the search text are doubled before it is embedded in the
                    // LIKE pattern, e.g. a'b becomes '%a''b%'.
                    page.Filter = " [OldTitle] Like " + Difference.BigN("") + "'%" + oldtitle.Replace("'", "''") + "%'";
                }
                if (newtitle.Length > 0)
                {
                    // The " and " joiner is added only when page.Filter already has text, so
                    // either filter can be used alone or both together.
                    page.Filter = page.Filter + (page.Filter.Length > 0 ? " and " : "") + " [NewTitle] Like " + Difference.BigN("") + "'%" + newtitle.Replace("'", "''") + "%'";
                }
                rows = page.getrows();
                builder.Append(Json.DataTable2Json(page.Page, page.TotalRow, rows, null));
            }
            catch (Exception exception)
            {
                // Any failure is logged and swallowed; the builder is then empty and the method
                // returns an empty string.
                Base.Error.Error.WriteError(exception);
            }
            finally
            {
                rows.Dispose();
                page.Dispose();
            }
            return builder.ToString();
        }

        public Web.Model.Admin.System.Acquisition_KeyWord ReadOne(string ID)
        {
            Database database = new Database();
            DataTable data = database.GetData("SELECT [ID],[OldTitle],[NewTitle],[OrderID] FROM [" + TablePrefix.GetTableName("Sys_Acquisition_KeyWords") + "] Where ID=@ID", new DbParameter[] { database.CreateParameter("@ID", ID, DbType.Int32) });
            database.Dispose();
            Web.Model.Admin.System.Acquisition_KeyWord word = null;
            if (data.Rows.Count > 0)
            {
                word = new Web.Model.Admin.System.Acquisition_KeyWord {
                    ID = data.Rows[0]["ID"].ToString(),
                    OldTitle = data.Rows[0]["OldTitle"].ToString(),
                    NewTitle = data.Rows[0]["NewTitle"].ToString(),
                    OrderID = data.Rows[0]["OrderID"].ToString()
                };
            }
            data.Dispose();
            return word;
        }

        /// <summary>
        /// Returns every keyword row, highest Num first, then by OrderID and ID descending; Num
        /// itself is not among the selected columns.
        /// </summary>
        public List<Web.Model.Admin.System.Acquisition_KeyWord> ReadList()
        {
            Database database = new Database();
            DataTable data = database.GetData("SELECT [ID],[OldTitle],[NewTitle],[OrderID] FROM [" + TablePrefix.GetTableName("Sys_Acquisition_KeyWords") + "] Order by [Num] desc,[OrderID] desc,[ID] desc");
            database.Dispose();
            List<Web.Model.Admin.System.Acquisition_KeyWord> list = new List<Web.Model.Admin.System.Acquisition_KeyWord>();
            foreach (DataRow row in data.Rows)
            {
                Web.Model.Admin.System.Acquisition_KeyWord item = new Web.Model.Admin.System.Acquisition_KeyWord {
                    ID = row["ID"].ToString(),
                    OldTitle = row["OldTitle"].ToString(),
                    NewTitle = row["NewTitle"].ToString(),
                    OrderID = row["OrderID"].ToString()
                };
                list.Add(item);
            }
            data.Dispose();
            return list;
        }

        /// <summary>
        /// Same ID-list cleaner as in the content class: comma parts that int.TryParse accepts are
        /// kept as parsed numbers, so "1, 2,abc,03" becomes "1,2,3", and null or non-numeric input
        /// gives an empty string.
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
