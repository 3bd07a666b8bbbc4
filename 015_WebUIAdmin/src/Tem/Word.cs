/*
 * Keeps the per-table field records that describe each column of a data table (an Mdb record), and
 * builds the admin form used to edit them. The static methods serve other code: CreateWordFile
 * writes a table's field list to two XML files and clears the "Word_"+MdbId cache entry, while
 * SysAutoAdd and SysAutoDel keep a field record in step with a model field and then call
 * Mdb.Create for that table. A form save runs as Add1, then AddValue for each posted row, then
 * Add2, all for one MdbId, and Add2 clears the same cache key. List and ShowWordList build the
 * form through WordForm, and the field names it uses (Title_0, Type_0, RowsCount and so on) are
 * what the save side reads back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Web;
using Base.Fun;
using Base.Log;
using Web.BLL;
using Web.Language;

namespace Web.UI.Admin.Tem
{
    /// <summary>
    /// 数据表字段管理：字段属性的保存、字段文件的生成及系统表字段的自动映射
    /// </summary>
    public class Word
    {
        #region // 属性
        /// <summary>
        /// Shared by the instance methods only; each static method creates its own BLL object.
        /// </summary>
        Web.BLL.Admin.Tem.Word WordBLL = new Web.BLL.Admin.Tem.Word();
        #endregion

        #region // 方法
        /// <summary>
        /// 获取字段ID
        /// </summary>
        public static string GetID(string MdbId, string FieldName)
        {
            return new Web.BLL.Admin.Tem.Word().Read_ID(MdbId, FieldName);
        }
        /// <summary>
        /// 创建字段XML文件（Word_{MdbId}.yq 与其架构文件）
        /// </summary>
        public static void CreateWordFile(string path, string MdbId)
        {
            DataTable dt = new Web.BLL.Admin.Tem.Word().ReadListALL_DataTable(MdbId);
            // WriteXml and WriteXmlSchema throw on a DataTable with no name, and the name also
            // becomes the element name of every row in the file.
            dt.TableName = "Tem_Mdb_Word";
            // The folder is checked before either file is written; the schema file comes first,
            // then the data file.
            Base.IO.Dir.CheckDir(Base.IO.Dir.Combine(path, "Template/System/DataBase/"));
            dt.WriteXmlSchema(Base.IO.Dir.Combine(path, "Template/System/DataBase/Word_" + MdbId + "_Schema.yq"));
            dt.WriteXml(Base.IO.Dir.Combine(path, "Template/System/DataBase/Word_" + MdbId + ".yq"));
            dt.Dispose();
            // Takes paths relative to the site root, while the writes above use the path under the
            // given root.
            Web.UI.File.createfile("/Template/System/DataBase/Word_" + MdbId + "_Schema.yq");
            Web.UI.File.createfile("/Template/System/DataBase/Word_" + MdbId + ".yq");
            Base.Cache.Cache cache = new Base.Cache.Cache();
            // Removes the entry under the same "Word_"+MdbId key that Add2 clears, so the next
            // read follows the new files.
            cache.clear("Word_" + MdbId);
            cache.Dispose();
        }
        /// <summary>
        /// 添加或修改系统表字段映射（内容模型字段建立、修改时调用）
        /// </summary>
        /// <param name="FieldType">模型字段类型</param>
        /// <param name="TableName">表名</param>
        /// <param name="FieldName_Old">原字段名</param>
        /// <param name="FieldName">字段名</param>
        /// <param name="Description">字段说明</param>
        public static bool SysAutoAdd(string FieldType, string TableName, string FieldName_Old, string FieldName, string Description)
        {
            bool result = false;
            // When the table has no Mdb record that passes fun.pnumeric, nothing is saved and the
            // method returns false.
            string MdbId = Mdb.GetMdbID(TableName);
            if (fun.pnumeric(MdbId))
            {
                Web.BLL.Admin.Tem.Word bll = new Web.BLL.Admin.Tem.Word();
                Web.Model.Admin.Tem.Mdb MdbModel = new Web.BLL.Admin.Tem.Mdb().Read(MdbId);
                // The existing record is found by the old name, so a rename updates it. For
                // example, FieldName_Old "Title" and FieldName "Caption" find the "Title" record,
                // and it is saved under "Caption".
                string WordId = bll.Read_ID(MdbId, FieldName_Old);
                Web.Model.Admin.Tem.Word WordModel = fun.pnumeric(WordId) ? bll.Read(WordId) : null;
                // The real column is looked up by the new name, which may not exist yet, and then
                // ColumnModel is null.
                Web.Model.Admin.Tem.Word ColumnModel = ColumnWord(MdbModel, FieldName);
                if (WordModel == null)
                {
                    // With no saved record, the column's own type is used. Without a column,
                    // FieldType "id" gives type 0 (auto number in WordForm's list) with Iscolstat
                    // "1", and any other type gives 2 (string).
                    WordModel = ColumnModel ?? NewWord(MdbId, FieldName, FieldType.Equals("id") ? 0 : 2, FieldType.Equals("id"));
                }
                else if (ColumnModel != null)
                {
                    // An existing record keeps its Show, Search, Sort and other flags; only Type
                    // and Iscolstat are refreshed from the column.
                    WordModel.Type = ColumnModel.Type;
                    WordModel.Iscolstat = ColumnModel.Iscolstat;
                }
                // The title is overwritten with Description every time, even when it is empty.
                WordModel.Title = Description;
                WordModel.Wordname = FieldName;
                // Records built by ColumnWord or NewWord have no Id set, so they go to Insert;
                // only a record read from the BLL is updated.
                if (fun.pnumeric(WordModel.Id))
                {
                    result = bll.Update(WordModel) > 0;
                }
                else
                {
                    result = fun.pnumeric(bll.Insert(WordModel).Id);
                }
                // Runs whether the save succeeded or not.
                Mdb.Create(MdbId);
            }
            return result;
        }
        /// <summary>
        /// 删除系统表字段映射及以此字段建立的关联
        /// </summary>
        public static bool SysAutoDel(string TableName, string FieldName)
        {
            bool result = false;
            string MdbId = Mdb.GetMdbID(TableName);
            if (fun.pnumeric(MdbId))
            {
                string WordId = GetID(MdbId, FieldName);
                if (fun.pnumeric(WordId))
                {
                    // The relations that use this field are removed before the field record
                    // itself.
                    new Web.BLL.Admin.Tem.Relation().Delete_MdbID_FieldID(MdbId, WordId);
                    result = new Web.BLL.Admin.Tem.Word().Delete(WordId) > 0;
                    // Runs only when a field record was found, unlike SysAutoAdd.
                    Mdb.Create(MdbId);
                }
            }
            return result;
        }
        /// <summary>
        /// 字段名
        /// </summary>
        public string ViewName(string id)
        {
            // A non-numeric id or a missing record gives an empty string rather than null.
            Web.Model.Admin.Tem.Word m = fun.pnumeric(id) ? WordBLL.Read(id) : null;
            return m == null ? "" : m.Wordname;
        }
        /// <summary>
        /// 字段标题
        /// </summary>
        public string ViewTitle(string id)
        {
            Web.Model.Admin.Tem.Word m = fun.pnumeric(id) ? WordBLL.Read(id) : null;
            return m == null ? "" : m.Title;
        }
        /// <summary>
        /// 第一步：标记表下所有字段为正在处理
        /// </summary>
        public bool Add1(string MdbId)
        {
            // Must run before the AddValue calls, because Add2 deletes by the state this sets.
            WordBLL.SetIsBeing(MdbId);
            return true;
        }
        /// <summary>
        /// 第二步：保存一个字段，已有同名的处理中字段则修改，否则添加
        /// </summary>
        public bool AddValue(Web.Model.Admin.Tem.Word WordModel)
        {
            bool result = true;
            // Any Id the caller set is replaced by the Id of the record that WordBLL.Read finds
            // for this model, so that lookup alone decides update or insert.
            WordModel.Id = WordBLL.Read(WordModel).Id;
            if (fun.pnumeric(WordModel.Id))
            {
                // When Update reports 0 rows, the method returns false and writes no log entry.
                if (WordBLL.Update(WordModel) == 0)
                {
                    result = false;
                }
                else
                {
                    Log.Add(LogType.Modify, TablePrefix.GetTableName("Tem_Mdb_Word"));
                }
            }
            else
            {
                // The model returned by Insert replaces the local one, and its Id shows whether
                // the insert worked.
                WordModel = WordBLL.Insert(WordModel);
                if (!fun.pnumeric(WordModel.Id))
                {
                    result = false;
                }
                else
                {
                    Log.Add(LogType.Add, TablePrefix.GetTableName("Tem_Mdb_Word"));
                }
            }
            return result;
        }
        /// <summary>
        /// 第三步：删除未保存的处理中字段
        /// </summary>
        public bool Add2(string MdbId)
        {
            // Must come after all AddValue calls for this MdbId. After the delete, the cache entry
            // is cleared.
            WordBLL.Delete_IsBeing(MdbId);
            Base.Cache.Cache cache = new Base.Cache.Cache();
            cache.clear("Word_" + MdbId);
            cache.Dispose();
            return true;
        }
        /// <summary>
        /// 已保存字段的属性表单（没有字段时读取数据表结构）
        /// </summary>
        public string List(string MdbId)
        {
            List<Web.Model.Admin.Tem.Word> list = WordBLL.ReadList(MdbId);
            // With no saved fields, the form is filled from the live table structure instead.
            if (list.Count == 0)
            {
                return ShowWordList(MdbId);
            }
            return WordForm(list);
        }
        /// <summary>
        /// 按数据表结构读取字段属性表单，已保存的字段沿用原属性
        /// </summary>
        public string ShowWordList(string MdbId)
        {
            List<Web.Model.Admin.Tem.Word> list = new List<Web.Model.Admin.Tem.Word>();
            Web.Model.Admin.Tem.Mdb MdbModel = new Web.BLL.Admin.Tem.Mdb().Read(MdbId);
            if (MdbModel != null)
            {
                // Saved records are read once and matched to each column by name without regard to
                // case, so a saved field keeps all its properties.
                List<Web.Model.Admin.Tem.Word> saved = WordBLL.ReadList(MdbId);
                Base.DataBase.DataWordType dot = new Base.DataBase.DataWordType(MdbModel.SqlLink);
                Base.DataBase.DataBase db = new Base.DataBase.DataBase(MdbModel.SqlLink);
                foreach (Base.DataBase.Model.Word col in db.ReadDataBase(MdbModel.Mdbname))
                {
                    Web.Model.Admin.Tem.Word m = saved.Find(w => w.Wordname.Equals(col.ColName, StringComparison.OrdinalIgnoreCase));
                    if (m == null)
                    {
                        // For a column with no saved record, the type comes from SqlType on the
                        // column type and scale, and Iscolstat comes from the column.
                        m = NewWord(MdbId, col.ColName, (int)dot.SqlType(col.TypeName, col.Xscale), col.ColStat);
                        // Uses the column description as the title, and the column name when the
                        // description is empty.
                        m.Title = db.ReadDataDescription(MdbModel.Mdbname, col.ColName);
                        if (m.Title.Length == 0) m.Title = col.ColName;
                    }
                    list.Add(m);
                }
                // When MdbModel is null, no columns are read, and the form has only the header row
                // and RowsCount 0.
                db.Dispose();
            }
            return WordForm(list);
        }

        // 数据表中某列对应的字段实体
        private static Web.Model.Admin.Tem.Word ColumnWord(Web.Model.Admin.Tem.Mdb MdbModel, string FieldName)
        {
            // Returns null when there is no table record or no column matching FieldName without
            // regard to case. The record it builds takes the column's own casing as its name.
            if (MdbModel == null) return null;
            Base.DataBase.DataBase db = new Base.DataBase.DataBase(MdbModel.SqlLink);
            Base.DataBase.Model.Word col = db.ReadDataBase(MdbModel.Mdbname).Find(c => c.ColName.Equals(FieldName, StringComparison.OrdinalIgnoreCase));
            db.Dispose();
            if (col == null) return null;
            return NewWord(MdbModel.Id, col.ColName, (int)new Base.DataBase.DataWordType(MdbModel.SqlLink).SqlType(col.TypeName, col.Xscale), col.ColStat);
        }
        // 新字段的默认属性：可显示、可查询，长文本不可排序
        private static Web.Model.Admin.Tem.Word NewWord(string MdbId, string WordName, int Type, bool ColStat)
        {
            Web.Model.Admin.Tem.Word m = new Web.Model.Admin.Tem.Word();
            m.Mdbid = MdbId;
            m.Wordname = WordName;
            m.Title = WordName;
            m.Type = Type.ToString();
            m.Show = "1";
            m.Search = "1";
            // Type 4 is long text in WordForm's type list and is the only type made not sortable;
            // every other type sorts by default.
            m.Sort = Type == 4 ? "0" : "1";
            m.Get = "0";
            m.Iscolstat = ColStat ? "1" : "0";
            m.IsProperty = "0";
            m.IsFullSearch = "0";
            m.IsDefault = "0";
            return m;
        }
        // 字段属性表单，表单名与 Modiy_Word 读取的一致
        private static string WordForm(List<Web.Model.Admin.Tem.Word> list)
        {
            // The index of each name is the option value, so the order must match the Type numbers
            // stored on the records.
            string[] TypeName = { "自动编号", "数值", "字符串", "时间", "长文本", "小数", "布尔", "图片" };
            StringBuilder sb = new StringBuilder();
            sb.Append("<table class=\"table\" width=\"100%\"><tr><th>" + Web.Language.Language.getKeyValue("标题") + "</th><th>" + Web.Language.Language.getKeyValue("字段") + "</th><th>" + Web.Language.Language.getKeyValue("类型") + "</th><th>" + Web.Language.Language.getKeyValue("显示") + "</th><th>" + Web.Language.Language.getKeyValue("查询") + "</th><th>" + Web.Language.Language.getKeyValue("排序") + "</th><th>" + Web.Language.Language.getKeyValue("获取") + "</th><th>" + Web.Language.Language.getKeyValue("自动编号") + "</th><th>" + Web.Language.Language.getKeyValue("属性") + "</th><th>" + Web.Language.Language.getKeyValue("全文检索") + "</th><th>" + Web.Language.Language.getKeyValue("默认条件") + "</th><th>" + Web.Language.Language.getKeyValue("默认值") + "</th></tr>");
            for (int i = 0; i < list.Count; i++)
            {
                Web.Model.Admin.Tem.Word m = list[i];
                // The row index is the suffix of every input name, and the hidden RowsCount field
                // tells the reader how many suffixes exist.
                string n = i.ToString();
                sb.Append("<tr><td><input type=\"text\" name=\"Title_" + n + "\" value=\"" + HttpUtility.HtmlEncode(m.Title) + "\" /></td>");
                // The field name is sent in a hidden input and shown as plain text, so it can't be
                // changed in the form.
                sb.Append("<td><input type=\"hidden\" name=\"Wordname_" + n + "\" value=\"" + HttpUtility.HtmlEncode(m.Wordname) + "\" />" + HttpUtility.HtmlEncode(m.Wordname) + "</td>");
                sb.Append("<td><select name=\"Type_" + n + "\">");
                for (int t = 0; t < TypeName.Length; t++)
                {
                    // An option is selected by comparing its index string with m.Type. A stored
                    // type outside 0 to 7 selects none, and the browser then shows the first
                    // option.
                    sb.Append("<option value=\"" + t + "\"" + (m.Type.Equals(t.ToString()) ? " selected=\"selected\"" : "") + ">" + Web.Language.Language.getKeyValue(TypeName[t]) + "</option>");
                }
                sb.Append("</select></td>");
                // The order of these checkbox cells must match the order of the header cells
                // above.
                sb.Append(Check("Show_" + n, m.Show) + Check("Search_" + n, m.Search) + Check("Sort_" + n, m.Sort) + Check("Get_" + n, m.Get) + Check("colstat_" + n, m.Iscolstat) + Check("Property_" + n, m.IsProperty) + Check("IsFullSearch_" + n, m.IsFullSearch));
                sb.Append("<td><select name=\"IsDefault_" + n + "\">");
                // Stored IsDefault values are 0, 1 or 2, matching the index of each option.
                string[] DefaultName = { "否", "默认条件", "预览默认条件" };
                for (int d = 0; d < DefaultName.Length; d++)
                {
                    sb.Append("<option value=\"" + d + "\"" + (m.IsDefault.Equals(d.ToString()) ? " selected=\"selected\"" : "") + ">" + Web.Language.Language.getKeyValue(DefaultName[d]) + "</option>");
                }
                sb.Append("</select></td><td><input type=\"text\" name=\"DefaultValue_" + n + "\" value=\"" + HttpUtility.HtmlEncode(m.DefaultValue) + "\" /></td></tr>");
            }
            sb.Append("</table><input type=\"hidden\" name=\"RowsCount\" value=\"" + list.Count + "\" />");
            return sb.ToString();
        }
        private static string Check(string Name, string Value)
        {
            // A browser posts an unchecked box not at all and a checked one as "1", so a missing
            // name means "0".
            return "<td><input type=\"checkbox\" name=\"" + Name + "\" value=\"1\"" + (Value.Equals("1") ? " checked=\"checked\"" : "") + " /></td>";
        }
        #endregion
    }
}
