/*
 * Reads and writes template records in the table whose name TablePrefix.GetTableName resolves from
 * "Tem_Tem_Tem". Each database method creates its own Database, builds parameters or an SQL
 * string, runs one statement and disposes the Database object, so no state is kept between calls.
 * Model values go in as bound parameters. Comma-separated id lists, and the single id in Read, are
 * first reduced to integers by ToIdList and then written into the SQL text. Reads copy columns
 * into new model objects as strings. View returns one page of rows as JSON, and
 * ReadTableFileNameToModel builds models from an XML schema file and data file instead of the
 * database.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Text;
using Web.Model.Admin.Tem;
using System.Data.Common;
using Base.Conn;
using Base.DataBase;
using Base.Error;
using Base.Page;
using Base.Fun;
namespace Web.DAL.Admin.Tem
{
    public class Tem
    {

        /// <summary>
        /// 判断数据表中是否存在相同的记录（排除自身ID）
        /// </summary>
        public int ExistID(Model.Admin.Tem.Tem TemModel)
        {
            Database DB = new Database();
            DbParameter[] parameters = new DbParameter[]{
                DB.CreateParameter("@title",TemModel.Title, DbType.String),
                DB.CreateParameter("@listid",TemModel.Listid, DbType.Int32),
                DB.CreateParameter("@id",fun.IsZero(TemModel.Id), DbType.Int32)
            };
            // Counts rows with the same title in the same list, leaving out the row with the given
            // id, so a result above 0 means another record already uses that title there. The
            // scalar comes back as an object and is parsed through its string form.
            int I = Int32.Parse(
                DB.GetValue("select Count([Id]) From [" + TablePrefix.GetTableName("Tem_Tem_Tem") + "] where ([title]=@title and [listid]=@listid) and [id]<>@id", parameters).ToString());
            DB.Dispose();
            return I;
        }

        /// <summary>
        /// 判断数据表中是否存在相同的记录
        /// </summary>
        public int Exist(Model.Admin.Tem.Tem TemModel)
        {
            Database DB = new Database();
            DbParameter[] parameters = new DbParameter[]{
                DB.CreateParameter("@title",TemModel.Title, DbType.String),
                DB.CreateParameter("@listid",TemModel.Listid, DbType.Int32)
            };
            // Same count as ExistID but with no id excluded, so any existing row with this title
            // and list counts.
            int I = Int32.Parse(
                DB.GetValue("select Count([Id]) From [" + TablePrefix.GetTableName("Tem_Tem_Tem") + "] where ([title]=@title and [listid]=@listid)", parameters).ToString());
            DB.Dispose();
            return I;
        }

        /// <summary>
        /// 插入模板数据
        /// </summary>
        /// <param name="TemModel">Model.Admin_Tem数据实体</param>
        /// <returns>返回已设置新ID的数据实体</returns>
        public Model.Admin.Tem.Tem Insert(Model.Admin.Tem.Tem TemModel)
        {
            Database DB = new Database();
            // CssModiTime is bound to null, so a new row starts with no CSS change time; only
            // SetCssModiTime writes it afterwards.
            DbParameter[] parameters = new DbParameter[]{
                DB.CreateParameter("@Title", TemModel.Title, DbType.String),
                DB.CreateParameter("@ListId", TemModel.Listid, DbType.Int32),
                DB.CreateParameter("@Html", TemModel.Html, DbType.String),
                DB.CreateParameter("@Css", TemModel.Css, DbType.String),
                DB.CreateParameter("@Label", TemModel.Label, DbType.String),
                DB.CreateParameter("@ISJS", TemModel.IsJs, DbType.Int32),
                DB.CreateParameter("@TemMessage", TemModel.TemMessage, DbType.String),
                DB.CreateParameter("@CssModiTime", null, DbType.DateTime)
            };
            string sql = "INSERT INTO [" + TablePrefix.GetTableName("Tem_Tem_Tem") + "]([Title],[ListId],[Html],[Css],[Label],[ISJS],[TemMessage],[CssModiTime])VALUES(@Title,@ListId,@Html,@Css,@Label,@ISJS,@TemMessage,@CssModiTime)";
            // GetNewID runs the insert and its result is stored as a string on the same model
            // object that is returned, so the caller's instance is changed too.
            TemModel.Id = DB.GetNewID(sql, parameters).ToString();
            DB.Dispose();
            return TemModel;
        }

        /// <summary>
        /// 设置标签
        /// </summary>
        public void SetLabel(string Label, string ID)
        {
            Database DB = new Database();
            DbParameter[] parameters = new DbParameter[]{
                DB.CreateParameter("@Label", Label, DbType.String),
                DB.CreateParameter("@id", ID, DbType.Int32),
            };
            // Only the Label column of the row with this id changes; all other columns keep their
            // values.
            DB.ExeSql("Update [" + TablePrefix.GetTableName("Tem_Tem_Tem") + "] set [Label]=@Label Where [id]=@id", parameters);
            DB.Dispose();
        }
        /// <summary>
        /// 设置自定义代码
        /// </summary>
        public void SetTemMessage(string TemMessage, string ID)
        {
            Database DB = new Database();
            DbParameter[] parameters = new DbParameter[]{
                DB.CreateParameter("@TemMessage", TemMessage, DbType.String),
                DB.CreateParameter("@id", ID, DbType.Int32),
            };
            // Only TemMessage changes; Label and Html are left as they are.
            DB.ExeSql("Update [" + TablePrefix.GetTableName("Tem_Tem_Tem") + "] set [TemMessage]=@TemMessage Where [id]=@id", parameters);
            DB.Dispose();
        }

        /// <summary>
        /// 设置标签和Html
        /// </summary>
        public void SetLabelandHtml(string Label, string Html, string ID)
        {
            Database DB = new Database();
            DbParameter[] parameters = new DbParameter[]{
                DB.CreateParameter("@Label", Label, DbType.String),
                DB.CreateParameter("@Html", Html, DbType.String),
                DB.CreateParameter("@id", ID, DbType.Int32),
            };
            // Label and Html are written in one statement, so both change together or neither
            // does.
            DB.ExeSql("Update [" + TablePrefix.GetTableName("Tem_Tem_Tem") + "] set [Label]=@Label,[Html]=@Html Where [id]=@id", parameters);
            DB.Dispose();
        }

        /// <summary>
        /// Overwrites title, HTML, CSS, label, JS flag and custom message of the row with
        /// TemModel.Id, and returns the affected row count from GetRowCount. ListId and CssModiTime
        /// are not in the SET list, so they keep their stored values.
        /// </summary>
        public int Update(Model.Admin.Tem.Tem TemModel)
        {
            Database DB = new Database();
            DbParameter[] parameters = new DbParameter[]{
                DB.CreateParameter("@Title", TemModel.Title, DbType.String),
                DB.CreateParameter("@Html", TemModel.Html, DbType.String),
                DB.CreateParameter("@Css", TemModel.Css, DbType.String),
                DB.CreateParameter("@Label", TemModel.Label, DbType.String),
                DB.CreateParameter("@IsJs", TemModel.IsJs, DbType.Int32),
                DB.CreateParameter("@TemMessage", TemModel.TemMessage, DbType.String),
                DB.CreateParameter("@ID", TemModel.Id, DbType.Int32)
            };
            string sql = "UPDATE [" + TablePrefix.GetTableName("Tem_Tem_Tem") + "] SET [Title] = @Title,[Html]=@Html,[Css]=@Css,[Label]=@Label,[IsJs]=@IsJs,[TemMessage]=@TemMessage WHERE [ID]=@ID";
            int I = DB.GetRowCount(sql, parameters);
            DB.Dispose();
            return I;
        }

        /// <summary>
        /// 删除指定ID的数据
        /// </summary>
        public int Delete(string id)
        {
            Database DB = new Database();
            // The id text is not bound as a parameter but passed through ToIdList, so only integer
            // parts reach the IN list. For example "4, 7,abc" becomes IN(4,7), and input with no
            // integer at all becomes IN(0).
            string sql = string.Format("DELETE FROM [" + TablePrefix.GetTableName("Tem_Tem_Tem") + "] WHERE [ID] in({0})", ToIdList(id));
            int I = DB.GetRowCount(sql);
            DB.Dispose();
            return I;
        }
        /// <summary>
        /// 删除指定栏目ID下所有内容
        /// </summary>
        public int Delete_List(string ListID)
        {
            Database DB = new Database();
            // Removes every template whose list id appears in ListID, filtered by ToIdList in the
            // same way as Delete.
            string sql = string.Format("DELETE FROM [" + TablePrefix.GetTableName("Tem_Tem_Tem") + "] WHERE [ListID] in({0})", ToIdList(ListID));
            int I = DB.GetRowCount(sql);
            DB.Dispose();
            return I;
        }

        /// <summary>
        /// 设置Css修改时间
        /// </summary>
        public void SetCssModiTime(string ID)
        {
            Database DB = new Database();
            // The current local time is sent as text in yyyy-MM-dd HH:mm:ss form with
            // DbType.DateTime, so seconds are kept and fractions of a second are dropped.
            DbParameter[] parameters = new DbParameter[]{
                DB.CreateParameter("@CssModiTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), DbType.DateTime),
                DB.CreateParameter("@id", ID, DbType.Int32)
            };
            DB.ExeSql("Update [" + TablePrefix.GetTableName("Tem_Tem_Tem") + "] set [CssModiTime]=@CssModiTime Where [id]=@id", parameters);
            DB.Dispose();
        }

        /// <summary>
        /// 根据栏目id读取标题列表
        /// </summary>
        public List<Model.Admin.Tem.Tem> ReadList_IDTitle(string listid)
        {
            Database DB = new Database();
            // Only ID and Title are selected, so the other fields of the returned models stay at
            // their defaults.
            DataTable dt = DB.GetData(
                string.Format("Select [ID],[Title] From [" + TablePrefix.GetTableName("Tem_Tem_Tem") + "] WHERE [ListID] in({0})", ToIdList(listid)));
            // Disposing here is possible because the DataTable already holds all rows in memory.
            DB.Dispose();
            List<Model.Admin.Tem.Tem> List = new List<Model.Admin.Tem.Tem>();
            Model.Admin.Tem.Tem ModelItem = null;
            foreach (DataRow dr in dt.Rows)
            {
                ModelItem = new Model.Admin.Tem.Tem();
                ModelItem.Id = dr["ID"].ToString();
                ModelItem.Title = dr["Title"].ToString();
                List.Add(ModelItem);
            }
            dt.Dispose();
            return List;
        }

        /// <summary>
        /// 根据id读取Title
        /// </summary>
        public string ReadTitle(string id)
        {
            Database DB = new Database();
            DbParameter[] parameters = new DbParameter[]{
                DB.CreateParameter("@id", id, DbType.Int32)
            };
            // The scalar result is turned into a string for the caller.
            string I = DB.GetValue(
                "select [Title] From [" + TablePrefix.GetTableName("Tem_Tem_Tem") + "] where [id]=@id", parameters).ToString();
            DB.Dispose();
            return I;
        }

        /// <summary>
        /// 读取指定ID的数据
        /// </summary>
        public Model.Admin.Tem.Tem Read(string id)
        {
            Model.Admin.Tem.Tem ModelItem = null;
            Database DB = new Database();
            DataTable dt = new DataTable();
            // The id is written into the SQL after ToIdList filtering rather than bound, so a
            // blank or non-numeric id becomes 0.
            string sql = string.Format("select [id],[Title],[Html],[Listid],[Css],[Label],[Isjs],[TemMessage],[CssModiTime] From [" + TablePrefix.GetTableName("Tem_Tem_Tem") + "] where [id]={0}", ToIdList(id));
            dt = DB.GetData(sql);
            DB.Dispose();
            // When no row matches, ModelItem stays null and null is returned, so callers must
            // check for it.
            if (dt.Rows.Count > 0)
            {
                ModelItem = new Model.Admin.Tem.Tem();
                // DataRow lookups by column name fall back to a case-insensitive match, so "ID"
                // and "ListID" find the [id] and [Listid] columns selected above.
                ModelItem.Id = dt.Rows[0]["ID"].ToString();
                ModelItem.Title = dt.Rows[0]["Title"].ToString();
                ModelItem.Html = dt.Rows[0]["Html"].ToString();
                ModelItem.Listid = dt.Rows[0]["ListID"].ToString();
                ModelItem.Css = dt.Rows[0]["Css"].ToString();
                ModelItem.Label = dt.Rows[0]["Label"].ToString();
                ModelItem.IsJs = dt.Rows[0]["IsJs"].ToString();
                ModelItem.TemMessage = dt.Rows[0]["TemMessage"].ToString();
                ModelItem.CssModiTime = dt.Rows[0]["CssModiTime"].ToString();
            }
            dt.Dispose();
            return ModelItem;
        }


        /// <summary>
        /// 读取架构，和数据，将数据转换到LIST
        /// </summary>
        /// <param name="FileNameSchema">架构文件</param>
        /// <param name="FileName">数据文件</param>
        public List<Model.Admin.Tem.Tem> ReadTableFileNameToModel(string FileNameSchema, string FileName)
        {
            List<Model.Admin.Tem.Tem> List = new List<Model.Admin.Tem.Tem>();
            DataTable dt = new DataTable();
            // The schema must be read first so the table has its columns and types before ReadXml
            // loads rows into them.
            dt.ReadXmlSchema(FileNameSchema);
            dt.ReadXml(FileName);
            if (dt != null && dt.Rows.Count > 0)
            {
                //记录列名（小写列名->列名）
                Dictionary<string, string> DicColumn = new Dictionary<string, string>();
                // Column names are keyed in lower case so the checks below ignore case. Two
                // columns whose names differ only by case would make Add throw.
                foreach (DataColumn dc in dt.Columns)
                {
                    DicColumn.Add(dc.ColumnName.ToLower(), dc.ColumnName);
                }
                Model.Admin.Tem.Tem ModelItem = null;
                foreach (DataRow dr in dt.Rows)
                {
                    ModelItem = new Model.Admin.Tem.Tem();
                    // A field is copied only when its column exists in the file, so missing
                    // columns leave model defaults. CssModiTime is never read here.
                    if (DicColumn.ContainsKey("id"))
                        ModelItem.Id = dr["ID"].ToString();
                    if (DicColumn.ContainsKey("title"))
                        ModelItem.Title = dr["Title"].ToString();
                    if (DicColumn.ContainsKey("html"))
                        ModelItem.Html = dr["Html"].ToString();
                    if (DicColumn.ContainsKey("listid"))
                        ModelItem.Listid = dr["ListID"].ToString();
                    if (DicColumn.ContainsKey("css"))
                        ModelItem.Css = dr["Css"].ToString();
                    if (DicColumn.ContainsKey("label"))
                        ModelItem.Label = dr["Label"].ToString();
                    if (DicColumn.ContainsKey("isjs"))
                        ModelItem.IsJs = dr["IsJs"].ToString();
                    if (DicColumn.ContainsKey("temmessage"))
                        ModelItem.TemMessage = dr["TemMessage"].ToString();
                    List.Add(ModelItem);
                }
            }
            dt.Dispose();
            return List;
        }

        /// <summary>
        /// 查看数据列表
        /// </summary>
        /// <param name="PageSize">每页条数</param>
        /// <param name="listid">栏目id</param>
        /// <param name="UserNumSql">统计数量的子查询</param>
        public string View(int PageSize, string listid, string UserNumSql)
        {
            StringBuilder sb = new StringBuilder();
            DataTable dt = new DataTable();
            Dividepage Div = new Dividepage();
            try
            {
                // A page size of zero or less falls back to 15 rows per page.
                if (PageSize <= 0)
                {
                    PageSize = 15;
                }
                Div.PageSize = PageSize;
                Div.TableName = "[" + TablePrefix.GetTableName("Tem_Tem_Tem") + "]";
                Div.OrderBy = "order by [id] desc";
                Div.Index = "[id]";
                // UserNumSql is inserted as raw SQL inside parentheses and returned as column
                // countNum, so it must yield a single value per row. 'loadjs' adds a constant text
                // column to every row.
                Div.Field = "[Id],[Title],[IsJs],[Label],(" + UserNumSql + ") as countNum,'loadjs'";
                // Only rows of one list are paged; listid goes through fun.IsZero and is then
                // appended to the filter text.
                Div.Filter = " [Listid]=" + fun.IsZero(listid);
                dt = Div.getrows();
                // Dividepage's current page and total row count are written into the JSON along
                // with the rows.
                sb.Append(Json.DataTable2Json(Div.Page, Div.TotalRow, dt, null));
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown; since nothing has been appended yet, the
                // method then returns an empty string.
                Error.WriteError(ex);
            }
            finally
            {
                // Both objects are disposed whether paging succeeded or not.
                dt.Dispose();
                Div.Dispose();
            }
            return sb.ToString();
        }

        /// <summary>
        /// 查询对应栏目id是否存在id
        /// </summary>
        public string ReadID(string listID, string id)
        {
            Database DB = new Database();
            DbParameter[] parameters = new DbParameter[]{
                DB.CreateParameter("@listid", listID, DbType.Int32),
                DB.CreateParameter("@id", id, DbType.Int32)
            };
            // Looks up the id only within the given list, so a match confirms the template belongs
            // to that list. The id parameter is overwritten with the query result.
            id = DB.GetValue("SELECT [Id] FROM [" + TablePrefix.GetTableName("Tem_Tem_Tem") + "] Where [Listid]=@listid and [Id]=@id", parameters).ToString();
            DB.Dispose();
            return id;
        }

        /// <summary>
        /// 将逗号分隔的ID转换为只含整数的列表
        /// </summary>
        private static string ToIdList(string ids)
        {
            // Each comma-separated part is trimmed and kept only if int.TryParse accepts it, then
            // rewritten from the parsed value, so " 07" becomes "7". Null, empty or fully
            // non-numeric input yields "0", so the IN lists and the equality built from the result
            // are never empty.
            List<string> parts = new List<string>();
            foreach (string part in (ids ?? "").Split(','))
            {
                int value;
                if (int.TryParse(part.Trim(), out value))
                    parts.Add(value.ToString());
            }
            return parts.Count > 0 ? string.Join(",", parts.ToArray()) : "0";
        }
    }
}
