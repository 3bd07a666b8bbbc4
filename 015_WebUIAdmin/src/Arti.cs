/*
 * Stores and maintains content rows for the admin side. Each operation first resolves the model
 * that applies to a category (Type "0"), a special topic (Type "1") or an embedded-model field,
 * then derives that model's table and field list, and finds system columns by their field type
 * rather than by fixed names. Saving reads every posted field through ReadForm into parallel
 * column and DbParameter lists, runs Insert or Update, and then runs AfterSave for URLs,
 * attachments, embedded models, pictures and videos. ArtiCreateUrl reads the saved row back to
 * decide whether a static page is due. Flag toggles, ownership checks and lookups reuse the same
 * resolution helpers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Text.RegularExpressions;
using Base.Conn;
using Base.Fun;
using Base.Log;
using Web.Language;
using Web.Model.Admin;
using MF = Web.Model.Admin.Content.Model_Field;
using TypeLayout = Web.Model.Admin.Content.Model_Layout.TypeLayout;
using ModelType = Web.Model.Admin.Content.Model.TypeEnum;
using ArtiInfo = Web.Model.Admin.Arti;

namespace Web.UI.Admin
{
    /// <summary>
    /// 信息（内容）管理：信息存放在所属模型的数据表中（专题信息存放在“表名_Special”中），
    /// 列名为字段名，系统字段按字段类型（catid、title、url、template、isdel、status、isaudit ...）识别
    /// </summary>
    public partial class Arti
    {
        #region 模型与数据表
        /// <summary>
        /// 栏目(Type=0)或专题(Type=1)使用的模型；FieldID 为嵌入模型字段时返回被嵌入的模型
        /// </summary>
        public static string GetModelID(string Type, string ClassID, string FieldID)
        {
            // If ClassID fails fun.pnumeric, the method returns "" at once, and TableName and
            // every caller treat that as "no model".
            if (!fun.pnumeric(ClassID)) return "";
            // Type "1" selects the special-topic lookup; any other Type string falls through to
            // the category lookup.
            string modelID = Type.Equals("1") ? Special.GetModelId(ClassID) : Category.GetModelId(ClassID);
            // With an embedded field, the container's model is replaced by the model that field
            // embeds.
            if (fun.pnumeric(FieldID) && fun.pnumeric(modelID))
            {
                MF f = Content.Model_Field.GetModelInfo(modelID, FieldID);
                // The embedded model ID is the first '|' segment of the openmodel field's
                // Parameters, e.g. "12|..." gives "12"; a missing field or one of another type
                // yields "".
                modelID = (f != null && f.FieldType == "openmodel") ? f.Parameters.Split('|')[0] : "";
            }
            // This final check also turns a non-numeric Parameters segment into "".
            return fun.pnumeric(modelID) ? modelID : "";
        }

        /// <summary>
        /// 信息所用的内容模型（运行模型扩展程序时使用）
        /// </summary>
        public static string ContentModelID(string Type, string ClassID, string FieldID)
        {
            // Returns exactly what GetModelID returns for the same arguments.
            return GetModelID(Type, ClassID, FieldID);
        }

        /// <summary>
        /// 模型数据表名，专题为“表名_Special”
        /// </summary>
        static string TableName(string ModelID, string Type)
        {
            // An unresolvable model gives "", and callers use the empty name as their signal to
            // stop.
            string t = fun.pnumeric(ModelID) ? Content.Model.GetModelTableName(ModelID) : "";
            // Example: table "News" with Type "1" gives "News_Special". An empty name stays empty,
            // so "_Special" is never returned on its own.
            return t.Length > 0 && Type.Equals("1") ? t + "_Special" : t;
        }

        static List<MF> Fields(string ModelID)
        {
            // An invalid ModelID yields an empty list, so Col then returns "" and callers skip
            // their column work.
            return fun.pnumeric(ModelID) ? Content.Model_Field.GetModel_Field(ModelID, "") : new List<MF>();
        }

        /// <summary>
        /// 指定类型字段的列名，没有时为空
        /// </summary>
        static string Col(List<MF> list, string FieldType)
        {
            // Only the first field of the given type counts when a model has several.
            MF f = list.Find(m => m.FieldType == FieldType);
            return f == null ? "" : f.FieldName;
        }

        /// <summary>
        /// 只保留整数的编号列表
        /// </summary>
        static string Ids(string ids)
        {
            List<string> l = new List<string>();
            // Splits on commas and keeps only entries that long.TryParse accepts. Example: "3,
            // x,5,,-2" gives "3,5,-2".
            foreach (string s in (ids ?? "").Split(','))
            {
                long n;
                // Re-formatting through long normalises each entry, so " 007" becomes "7". Only
                // such digits reach the IN (...) lists built from the result.
                if (long.TryParse(s.Trim(), out n)) l.Add(n.ToString());
            }
            return string.Join(",", l.ToArray());
        }

        static string UserName()
        {
            // A null user name becomes "", so string comparisons and parameters never see null.
            return Manager.Users.GetUserInfo().UserName ?? "";
        }

        static DataTable ReadRow(string Table, string KeyColumn, string ID)
        {
            DataTable dt = new DataTable();
            // An empty table or an ID failing the check returns a DataTable with no columns, and
            // Value then yields "".
            if (Table.Length > 0 && fun.pnumeric(ID))
            {
                using (Database db = new Database())
                {
                    // The ID is bound as an Int64 parameter; the table and key column are
                    // bracketed identifiers.
                    dt = db.GetData("Select * From [" + Table + "] Where [" + KeyColumn + "]=@ID", db.CreateParameter("@ID", ID, DbType.Int64));
                }
            }
            return dt;
        }

        static string Value(DataTable dt, string Column)
        {
            // Returns "" for an empty column name, no rows, or a column the table lacks; otherwise
            // it reads only the first row.
            return (Column.Length > 0 && dt.Rows.Count > 0 && dt.Columns.Contains(Column)) ? dt.Rows[0][Column].ToString() : "";
        }

        /// <summary>
        /// 栏目或专题绑定的域名名称
        /// </summary>
        static string DoMainName(string Type, string ClassID)
        {
            // The bound domain ID comes from the special or the category, depending on Type.
            string id = fun.pnumeric(ClassID) ? (Type.Equals("1") ? Special.DoMain(ClassID) : Category.DoMain(ClassID)) : "";
            if (fun.pnumeric(id))
            {
                Web.Model.Admin.WebIIS.DoMain d = new WebIIS.DoMain().view(id);
                // Returns the domain record's DoMainName, or "" when view finds nothing.
                if (d != null) return d.DoMainName;
            }
            return "";
        }

        /// <summary>
        /// 栏目或专题隐藏的字段ID列表
        /// </summary>
        static string HideFields(string Type, string ClassID)
        {
            if (!fun.pnumeric(ClassID)) return "";
            // The stored hidden list is accepted only if it passes fun.pnumeric with its commas
            // removed. For example, "4,9" is checked as "49"; any other value is discarded as "".
            string s = Type.Equals("1") ? Special.GetSpecial_Model(ClassID) : Category.GetClass_Model(ClassID);
            return fun.pnumeric(s.Replace(",", "")) ? s : "";
        }

        /// <summary>
        /// 表单中出现的字段：启用的、非隐藏的；没有操作权限时去掉审核、推荐与排序
        /// </summary>
        static List<MF> FormFields(string ModelID, string Type, string ClassID, bool IsOperate)
        {
            string hide = HideFields(Type, ClassID);
            // System fields stay even when disabled, and "id" is always excluded. Without
            // IsOperate, isaudit, posid and order fields are dropped. Hidden IDs are matched with
            // comma padding: with hide "4,9", the text ",4,9," contains ",9," but not ",19,".
            return Fields(ModelID).FindAll(f => (f.IsSys == 1 || f.IsDisable == 0) && f.FieldType != "id"
                && (IsOperate || (f.FieldType != "isaudit" && f.FieldType != "posid" && f.FieldType != "order"))
                && !("," + hide + ",").Contains("," + f.FieldID + ","));
        }
        #endregion

        #region 读取表单值
        /// <summary>
        /// 读取一个字段提交的值（表单名为“字段名_模型ID”）；空值在添加时取字段默认值。
        /// 编辑器内容中的本地图片加入 PicFileList，需要转换的视频以“字段名|地址”加入 VideoFileList，
        /// 提取的首张图片以“Field字段ID”为键放入 ReplaceFieldValueList
        /// </summary>
        public static ReadFormTypeValue ReadFormValue(Web.Model.Admin.Content.Model_FieldTypeAndValue FieldTypeValue, MF Field, string DoMain, string ModelID, string ID, string ClassID, string FieldID, string Type, ref List<string> PicFileList, ref List<string> VideoFileList, ref Dictionary<string, string> ReplaceFieldValueList, bool IsModi)
        {
            ReadFormTypeValue v = new ReadFormTypeValue();
            v.Type = FieldTypeValue.Type;
            // Posted input names combine field name and model ID, e.g. field Title in model 5 is
            // read from "Title_5"; sub-inputs append suffixes to this name.
            string n = Field.FieldName + "_" + ModelID;
            string val = Fetch.post(n);
            switch (Field.FieldType)
            {
                case "template":
                    // Two template selectors are stored as "a|b"; ArtiCreateUrl later uses the
                    // part after '|'.
                    val = Fetch.post(n + "_1") + "|" + Fetch.post(n + "_2");
                    // When both selectors are empty the bare "|" is cleared, so the field default
                    // can still apply on add.
                    if (val.Equals("|")) val = "";
                    break;
                case "style":
                    // Example: inputs "red" and "font-weight:bold" give
                    // "Color:red;font-weight:bold"; an empty colour input leaves only the second
                    // input.
                    val = (Fetch.post(n + "_1").Length > 0 ? "Color:" + Fetch.post(n + "_1") + ";" : "") + Fetch.post(n + "_2");
                    break;
                case "htmlnojoin":
                    // For htmlnojoin, the main input holds a count, passed through fun.IsZero
                    // before int.Parse. Inputs n_N0 to n_N(count-1) are then joined with the
                    // separator "  ,   ".
                    int count = int.Parse(fun.IsZero(val));
                    List<string> parts = new List<string>();
                    for (int i = 0; i < count; i++) parts.Add(Fetch.post(n + "_N" + i));
                    val = string.Join("  ,   ", parts.ToArray());
                    break;
                case "ip":
                    // The IP is taken from the request only when none was posted.
                    if (val.Length == 0) val = fun.GetRealIP();
                    break;
                case "modiuser":
                    // modiuser is always overwritten with the current admin, on add and on modify
                    // alike.
                    val = UserName();
                    break;
                case "adduser":
                    // adduser and addtime are filled automatically only when adding and only when
                    // nothing was posted.
                    if (val.Length == 0 && !IsModi) val = UserName();
                    break;
                case "updatetime":
                    // updatetime is always set to the current time in the text form "yyyy-MM-dd
                    // HH:mm:ss".
                    val = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    break;
                case "addtime":
                    if (val.Length == 0 && !IsModi) val = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    break;
                case "catid":
                    // The category column is forced to the ClassID argument whenever ClassID
                    // passes the check, ignoring the posted value.
                    if (fun.pnumeric(ClassID)) val = ClassID;
                    break;
                case "field":
                    // Callers pass "0" when there is no embedded field, so "0" never overrides the
                    // posted value.
                    if (fun.pnumeric(FieldID) && !FieldID.Equals("0")) val = FieldID;
                    break;
                case "openmodel":
                case "filelist":
                    // Stray commas are removed from ID lists, e.g. ",3,4," becomes "3,4".
                    val = val.Trim(',');
                    break;
                case "url":
                    if (val.Length > 0 && DoMain.Length > 0 && !val.Contains("://") && !val.StartsWith("//"))
                    {
                        val = (DoMain.Contains("://") ? DoMain : "http://" + DoMain).TrimEnd('/') + "/" + val.TrimStart('/');
                    }
                    break;
                case "pic":
                    // Local picture paths (no "://" and no leading "//") go into PicFileList,
                    // which AfterSave hands to Arti_Pic.UpdatePic.
                    if (val.Length > 0 && !val.Contains("://") && !val.StartsWith("//")) PicFileList.Add(val);
                    break;
                case "video":
                    // Only local files whose extension is in the listed set are queued; the
                    // extension is lower-cased before the "|ext|" lookup.
                    if (val.Length > 0 && !val.Contains("://") && !val.StartsWith("//") && "|avi|wmv|mpg|mpeg|mov|rm|rmvb|3gp|mkv|".Contains("|" + Base.IO.File.FileExt(val).ToLower() + "|"))
                    {
                        // Each queued entry is "FieldName|path", the form later passed to
                        // VideoFileToFlv.
                        VideoFileList.Add(Field.FieldName + "|" + val);
                    }
                    break;
                case "editor":
                case "textarea":
                    // Both editor and textarea content are scanned by Arti_Pic.ValueFile, which
                    // adds local images to PicFileList.
                    Arti_Pic.ValueFile(val, ref PicFileList);
                    string picField = Fetch.post(n + "_ContentPic");
                    // When the editor's companion input "_ContentPic" names a field ID, the first
                    // img src in the content is captured for that field.
                    if (Field.FieldType == "editor" && fun.pnumeric(picField))
                    {
                        Match m = Regex.Match(val, "<img[^>]+src\\s*=\\s*[\"']?([^\"'\\s>]+)", RegexOptions.IgnoreCase);
                        // The key "Field" + ID matches the parameter names ReadForm creates, e.g.
                        // "7" gives "Field7", so ReplaceFieldValueFun can later fill that field if
                        // it is still empty.
                        if (m.Success) ReplaceFieldValueList["Field" + picField] = m.Groups[1].Value;
                    }
                    break;
            }
            // Defaults apply only on add, and only when the value is still empty after the
            // type-specific handling above.
            if (val.Length == 0 && !IsModi)
            {
                string def = FieldTypeValue.FieldDefaultValue ?? "";
                // A quoted default such as 'abc' is stored without its quotes, and a plain number
                // such as -1.5 is kept. Any other default text leaves the value empty.
                if (def.StartsWith("'") && def.EndsWith("'") && def.Length >= 2) val = def.Substring(1, def.Length - 2);
                else if (Regex.IsMatch(def, @"^-?\d+(\.\d+)?$")) val = def;
            }
            // v.Type came from FieldTypeValue and decides how Model_FieldTypeAndValueToSql
            // converts this string.
            v.FormValue = val;
            return v;
        }

        /// <summary>
        /// 按取值方式把值作为参数 @Name 加入参数列表
        /// </summary>
        public static void Model_FieldTypeAndValueToSql(Database db, ref List<DbParameter> ps, ReadFormTypeValue Value, string Name)
        {
            // Parsing uses the trimmed text; string-typed parameters keep the untrimmed value in
            // o.
            string v = (Value.FormValue ?? "").Trim();
            object o = Value.FormValue ?? "";
            DbType t = DbType.String;
            switch (Value.Type)
            {
                case ReadFormTypeValue.FormGetType.HiddenField:
                    long l;
                    decimal dl;
                    // HiddenField values become Int64 if they parse as long, else Decimal, else
                    // Int64 0. Example: "12" gives 12L, "1.5" gives 1.5m, and "abc" gives 0L.
                    if (long.TryParse(v, out l)) { o = l; t = DbType.Int64; }
                    else if (decimal.TryParse(v, out dl)) { o = dl; t = DbType.Decimal; }
                    else { o = 0L; t = DbType.Int64; }
                    break;
                case ReadFormTypeValue.FormGetType.Float:
                    decimal d;
                    // Unparsable floats are stored as 0m rather than failing the save.
                    o = decimal.TryParse(v, out d) ? d : 0m;
                    t = DbType.Decimal;
                    break;
                case ReadFormTypeValue.FormGetType.DateTime:
                    DateTime dt;
                    // Unparsable or empty dates become DBNull, so the column receives NULL.
                    if (DateTime.TryParse(v, out dt)) o = dt; else o = DBNull.Value;
                    t = DbType.DateTime;
                    break;
            }
            // Any other get type stays a String parameter. The name is "@" plus Name, e.g.
            // "@Field12".
            ps.Add(db.CreateParameter("@" + Name, o, t));
        }

        /// <summary>
        /// 读完全部字段后再替换参数值：键为参数名（Field字段ID），只替换仍为空的参数
        /// </summary>
        public static void ReplaceFieldValueFun(Dictionary<string, string> ReplaceFieldValueList, ref List<DbParameter> ps)
        {
            foreach (KeyValuePair<string, string> kv in ReplaceFieldValueList)
            {
                // Names are compared without leading '@' or '?' and ignoring case, so the key
                // "Field7" matches the parameter "@Field7".
                string key = kv.Key.TrimStart('@', '?');
                DbParameter p = ps.Find(x => x.ParameterName.TrimStart('@', '?').Equals(key, StringComparison.OrdinalIgnoreCase));
                // Only null, DBNull or empty parameter values are replaced, so a value the user
                // entered wins over the extracted picture.
                if (p != null && (p.Value == null || p.Value is DBNull || p.Value.ToString().Length == 0))
                {
                    // The captured string is assigned whatever DbType the parameter was created
                    // with.
                    p.Value = kv.Value;
                }
            }
        }
        #endregion

        #region 保存信息
        /// <summary>
        /// 一次保存所收集的数据
        /// </summary>
        class SaveData
        {
            /// <summary>
            /// Columns and Ps are parallel: Ps[i] holds the value for Columns[i]. Update builds its
            /// SET clause from this pairing, and Add finds parameters through Columns.IndexOf.
            /// </summary>
            public List<string> Columns = new List<string>();
            public List<DbParameter> Ps = new List<DbParameter>();
            /// <summary>
            /// Collected local picture paths, passed to Arti_Pic.UpdatePic after the row is saved.
            /// </summary>
            public List<string> PicList = new List<string>();
            /// <summary>
            /// Entries in "FieldName|path" form for videos that need conversion.
            /// </summary>
            public List<string> VideoList = new List<string>();
            public List<Arti_FieldValue> FileList = new List<Arti_FieldValue>();
            public List<Arti_Openmodel> OpenModel = new List<Arti_Openmodel>();
            /// <summary>
            /// Holds only the first validation error; an empty string means the form is valid.
            /// </summary>
            public string Error = "";
            /// <summary>
            /// Value of the url-type field, used by AfterSave and overwritten by Add when
            /// republishing.
            /// </summary>
            public string Url = "";
        }

        /// <summary>
        /// 读取字段的提交值；必填字段（长度下限大于0）为空时记录错误
        /// </summary>
        static SaveData ReadForm(Database db, string ModelID, string ClassID, string Type, string ID, string FieldID, string ArtiID, string UserID, List<MF> fields, bool IsModi)
        {
            SaveData s = new SaveData();
            // First-image captures from editors are collected across all fields and applied only
            // after the loop, so the target field may come before or after the editor.
            Dictionary<string, string> replace = new Dictionary<string, string>();
            string doMain = DoMainName(Type, ClassID);
            // The database type is fetched once and used for every field's GetFiledStr call.
            var dbType = Base.DataBase.DataBaseType.GetDataBaseType("VelbeVio");
            foreach (MF f in fields)
            {
                // 系统维护的列在修改时保持不变
                if (f.FieldType == "id" || (IsModi && "|isdel|adduser|addtime|catid|artiid|field|userid|posttime|".Contains("|" + f.FieldType + "|"))) continue;
                // GetFiledStr provides the get type and default value that ReadFormValue uses.
                ReadFormTypeValue v = ReadFormValue(Content.Model_Field.GetFiledStr(dbType, f.FieldType, f.Parameters, f.LongRange), f, doMain, ModelID, ID, ClassID, FieldID, Type, ref s.PicList, ref s.VideoList, ref replace, IsModi);
                switch (f.FieldType)
                {
                    case "artiid":
                        // The ArtiID and UserID arguments override posted values whenever they
                        // pass the check.
                        if (fun.pnumeric(ArtiID)) v.FormValue = ArtiID;
                        break;
                    case "userid":
                        if (fun.pnumeric(UserID)) v.FormValue = UserID;
                        break;
                    case "isdel":
                        // isdel is forced to "0" on add; on modify this type was already skipped
                        // above.
                        v.FormValue = "0";
                        break;
                    case "posttime":
                        // continue skips Columns.Add, so ReadForm never saves posttime; Toggle
                        // writes it when an item is audited.
                        continue;
                    case "url":
                        s.Url = v.FormValue;
                        break;
                    case "filelist":
                        // Attachments are recorded only when the value without commas passes the
                        // check, e.g. "3,4".
                        if (fun.pnumeric(v.FormValue.Replace(",", ""))) s.FileList.Add(new Arti_FieldValue(f.FieldID, f.FieldName, v.FormValue));
                        break;
                    case "openmodel":
                        // The embedded model ID is the first '|' segment of Parameters, the same
                        // rule GetModelID uses.
                        s.OpenModel.Add(new Arti_Openmodel(f.Parameters.Split('|')[0], v.FormValue, f.FieldID, f.FieldName));
                        break;
                }
                // LongRange is read as "min|max"; for example "1|200" gives a minimum of 1, which
                // makes the field required.
                string min = f.LongRange.Split('|')[0];
                // System-filled types are exempt from the required check. An error does not stop
                // the loop: remaining columns are still collected, but the caller discards them.
                if (s.Error.Length == 0 && fun.pnumeric(min) && int.Parse(min) > 0 && v.FormValue.Trim().Length == 0
                    && !"|catid|artiid|field|userid|adduser|modiuser|addtime|updatetime|isdel|status|isaudit|hits|order|ip|".Contains("|" + f.FieldType + "|"))
                {
                    s.Error = string.Format(Language.Language.getKeyValue("错误：“{0}”不能为空。"), f.Description);
                }
                // The column and its parameter are added in the same iteration, which keeps the
                // two lists aligned.
                s.Columns.Add(f.FieldName);
                Model_FieldTypeAndValueToSql(db, ref s.Ps, v, "Field" + f.FieldID);
            }
            // Runs after every field is read, so each extracted picture can reach its parameter
            // wherever that field sits in the list.
            ReplaceFieldValueFun(replace, ref s.Ps);
            return s;
        }

        /// <summary>
        /// 插入一行，返回新ID
        /// </summary>
        static string Insert(Database db, string Table, SaveData s)
        {
            StringBuilder v = new StringBuilder();
            // VALUES uses the parameter names in list order, matching the column order. Example:
            // "INSERT INTO [T]([Title],[Catid]) VALUES(@Field3,@Field4)".
            foreach (DbParameter p in s.Ps) v.Append("," + p.ParameterName);
            string cols = "[" + string.Join("],[", s.Columns.ToArray()) + "]";
            // GetNewID_List returns the new key; callers check the string with fun.pnumeric to
            // detect failure.
            return db.GetNewID_List("INSERT INTO [" + Table + "](" + cols + ") VALUES(" + v.ToString().TrimStart(',') + ")", s.Ps).ToString();
        }

        /// <summary>
        /// 按键列修改一行
        /// </summary>
        static bool Update(Database db, string Table, SaveData s, string KeyColumn, string ID)
        {
            // With nothing to set, the method reports success without a query, so AfterSave and
            // logging still run.
            if (s.Columns.Count == 0) return true;
            StringBuilder set = new StringBuilder();
            // Pairs Columns[i] with Ps[i] by index, relying on ReadForm's alignment.
            for (int i = 0; i < s.Columns.Count; i++) set.Append(",[" + s.Columns[i] + "]=" + s.Ps[i].ParameterName);
            // The key parameter is appended after the SET clause is built, so it is used only in
            // WHERE; its name cannot clash with the "Field" + ID names.
            s.Ps.Add(db.CreateParameter("@SystemRowID", ID, DbType.Int64));
            return db.ExeSql_List("UPDATE [" + Table + "] SET " + set.ToString().TrimStart(',') + " WHERE [" + KeyColumn + "]=@SystemRowID", s.Ps);
        }

        /// <summary>
        /// 保存后的附属处理：生成地址、附件、嵌入模型、图片引用、视频转换
        /// </summary>
        static void AfterSave(Database db, string ModelID, string Table, string Type, string ClassID, string ID, SaveData s, bool IsModi, List<MF> fields)
        {
            string urlCol = Col(fields, "url");
            // URL formatting runs only when the saved URL contains both '[' and ']'.
            if (urlCol.Length > 0 && s.Url.Contains("[") && s.Url.Contains("]"))
            {
                ContentUrl.ContentUrlFormat(db, Type, s.Url, urlCol, ClassID, ModelID, Table, ID);
            }
            // Attachments are linked through the "ID" key column, with ClassID passed through
            // fun.IsZero.
            if (s.FileList.Count > 0) ArtiFun.File.UpdateFile(s.FileList, Type, fun.IsZero(ClassID), "ID", ID, Table);
            if (s.OpenModel.Count > 0)
            {
                // Modify and add use different Model_Field routines to store the embedded-model
                // rows.
                if (IsModi) Content.Model_Field.ModiUpdate(Table, Type, ClassID, ID, s.OpenModel);
                else Content.Model_Field.UpdateContentArti(s.OpenModel, Type, ClassID, ID, Table);
            }
            if (s.PicList.Count > 0) Arti_Pic.UpdatePic(Table, fun.IsZero(ClassID), ID, s.PicList, 0);
            // Conversion is requested with the "FieldName|path" entries gathered by ReadFormValue.
            if (s.VideoList.Count > 0) VideoFileToFlv(s.VideoList, "", Type, ModelID, "1", ID);
        }

        /// <summary>
        /// 在栏目(Type=0)或专题(Type=1)中添加信息；IsOther 为 "1" 时是把同一表单的内容再发布到其他栏目。
        /// FieldID、ArtiID 为嵌入模型字段及其所属信息。返回新ID，失败时 ErrMessage 为提示脚本
        /// </summary>
        public static string Add(string ClassID, string Type, string IsOther, out string ErrMessage, string FieldID, string ArtiID, out ArtiInfo model)
        {
            // Both outputs are set first, so every early return leaves them defined.
            ErrMessage = "";
            model = new ArtiInfo();
            string modelID = GetModelID(Type, ClassID, FieldID);
            string table = TableName(modelID, Type);
            if (table.Length == 0)
            {
                // Errors are returned as WindowsReturnStr text rather than thrown.
                ErrMessage = VelbeVio.Window.WindowsReturn.WindowsReturnStr(Language.Language.getKeyValue("错误：获取模型ID错误。"));
                return "";
            }
            bool isOperate = Manager.CatagroyPermissions.AddContent(ClassID, Type, true);
            // Embedded-model forms take all enabled or system fields without the hidden-field
            // filter; other forms use FormFields with full operate rights.
            List<MF> fields = fun.pnumeric(FieldID) ? Fields(modelID).FindAll(f => f.IsSys == 1 || f.IsDisable == 0) : FormFields(modelID, Type, ClassID, true);
            string newID = "";
            using (Database db = new Database())
            {
                // ID is "" and FieldID defaults to "0", so a "field"-type column is filled only
                // for real embedded fields.
                SaveData s = ReadForm(db, modelID, ClassID, Type, "", fun.pnumeric(FieldID) ? FieldID : "0", ArtiID, "", fields, false);
                if (s.Error.Length > 0)
                {
                    ErrMessage = VelbeVio.Window.WindowsReturn.WindowsReturnStr(s.Error);
                    return "";
                }
                // 再发布到其他栏目时，地址按目标栏目的规则生成
                MF urlField = fields.Find(f => f.FieldType == "url");
                if (IsOther.Equals("1") && urlField != null)
                {
                    s.Url = Type.Equals("1") ? Special.GetSpecialFormatFileName(ClassID) : Category.GetClassFormatFileName(ClassID);
                    // The url parameter is found through the parallel Columns index; ReadForm
                    // added the url column because it is not skipped on add.
                    s.Ps[s.Columns.IndexOf(urlField.FieldName)].Value = s.Url;
                }
                // 工作流栏目的新信息要先经过审核
                if (!fun.pnumeric(FieldID))
                {
                    string wf = Type.Equals("1") ? Special.GetWorkFlowID(ClassID) : Category.GetWorkFlowID(ClassID);
                    MF audit = fields.Find(f => f.FieldType == "isaudit");
                    // When the workflow ID passes the check and is not "0", the audit parameter is
                    // forced to 0L whatever was posted.
                    if (fun.pnumeric(wf) && !wf.Equals("0") && audit != null) s.Ps[s.Columns.IndexOf(audit.FieldName)].Value = 0L;
                }
                // Insert runs only after validation succeeds, so an invalid form writes nothing.
                newID = Insert(db, table, s);
                if (fun.pnumeric(newID))
                {
                    // AfterSave and logging run only when a valid new ID came back.
                    AfterSave(db, modelID, table, Type, ClassID, newID, s, false, fields);
                    Log.Add(LogType.Add, table);
                }
            }
            // The model is rebuilt from the stored row so that generation flags reflect the final
            // values.
            if (fun.pnumeric(newID)) model = ArtiCreateUrl(modelID, table, Type, newID);
            else ErrMessage = VelbeVio.Window.WindowsReturn.WindowsReturnStr(Language.Language.getKeyValue("添加失败！"));
            return fun.pnumeric(newID) ? newID : "";
        }

        /// <summary>
        /// 表单模型添加一条记录；错误以 ['0','提示'] 返回在 ErrMessage 中
        /// </summary>
        public static string Add(string ModelID, TypeLayout LayoutType, ref string ErrMessage)
        {
            // Delegates with an empty UserID, so the userid column keeps whatever was posted.
            return AddModel(ModelID, "", ref ErrMessage);
        }

        /// <summary>
        /// 会员模型添加会员资料，UserID 写入 userid 字段
        /// </summary>
        public static string Add(string ModelID, string UserID, ref string ErrMessage)
        {
            return AddModel(ModelID, UserID, ref ErrMessage);
        }

        static string AddModel(string ModelID, string UserID, ref string ErrMessage)
        {
            // Type "0" means no "_Special" suffix for form and member models.
            string table = TableName(ModelID, "0");
            if (table.Length == 0)
            {
                // Errors here use the "['0','message']" array text instead of a script.
                ErrMessage = "['0','" + Language.Language.getKeyValue("错误：参数传递错误。") + "']";
                return "";
            }
            List<MF> fields = Fields(ModelID).FindAll(f => f.IsSys == 1 || f.IsDisable == 0);
            string id = "";
            using (Database db = new Database())
            {
                // There is no category, Type is "0" and FieldID is "0"; UserID is written into the
                // userid field when it passes the check.
                SaveData s = ReadForm(db, ModelID, "", "0", "", "0", "", UserID, fields, false);
                if (s.Error.Length > 0)
                {
                    // Single quotes are escaped so the message fits the quoted array element, e.g.
                    // it's becomes it\'s.
                    ErrMessage = "['0','" + s.Error.Replace("'", "\\'") + "']";
                    return "";
                }
                id = Insert(db, table, s);
                if (fun.pnumeric(id))
                {
                    // AfterSave receives ClassID "0" because these models have no category.
                    AfterSave(db, ModelID, table, "0", "0", id, s, false, fields);
                    Log.Add(LogType.Add, table);
                }
                else ErrMessage = "['0','" + Language.Language.getKeyValue("添加失败！") + "']";
            }
            return fun.pnumeric(id) ? id : "";
        }

        /// <summary>
        /// 修改栏目或专题中的信息，返回错误提示，成功时为空
        /// </summary>
        public static string Modi(string ClassID, string ID, string Type, string FieldID, bool IsOperate, string ViewFieldID, string UserRoles, ref ArtiInfo model)
        {
            string modelID = GetModelID(Type, ClassID, FieldID);
            string table = TableName(modelID, Type);
            // A missing table or a non-passing ID ends the call with an error script before any
            // database work.
            if (table.Length == 0 || !fun.pnumeric(ID)) return VelbeVio.Window.WindowsReturn.WindowsReturnStr(Language.Language.getKeyValue("错误：参数传递错误。"));
            // Embedded fields skip the hidden-field filter; normal forms honour IsOperate, so
            // operators without rights never write audit, recommend or order columns.
            List<MF> fields = fun.pnumeric(FieldID) ? Fields(modelID).FindAll(f => f.IsSys == 1 || f.IsDisable == 0) : FormFields(modelID, Type, ClassID, IsOperate);
            // 只修改一个字段时只保存这个字段（及修改人、更新时间）
            if (fun.pnumeric(ViewFieldID) && !ViewFieldID.Equals("0")) fields = fields.FindAll(f => f.FieldID == ViewFieldID || f.FieldType == "modiuser" || f.FieldType == "updatetime");
            string err = "";
            using (Database db = new Database())
            {
                // IsModi true makes ReadForm skip the system columns listed there, leaving them
                // unchanged.
                SaveData s = ReadForm(db, modelID, ClassID, Type, ID, fun.pnumeric(FieldID) ? FieldID : "0", "", "", fields, true);
                // On a validation error the method returns before Update, and model is left as
                // passed in.
                if (s.Error.Length > 0) return VelbeVio.Window.WindowsReturn.WindowsReturnStr(s.Error);
                if (Update(db, table, s, "ID", ID))
                {
                    AfterSave(db, modelID, table, Type, ClassID, ID, s, true, fields);
                    Log.Add(LogType.Modi, table);
                }
                else err = VelbeVio.Window.WindowsReturn.WindowsReturnStr(Language.Language.getKeyValue("修改失败！"));
            }
            // The model is re-read even after a failed update, so it reflects what is currently
            // stored.
            model = ArtiCreateUrl(modelID, table, Type, ID);
            return err;
        }

        /// <summary>
        /// 修改会员模型中会员的资料（按 userid 字段）
        /// </summary>
        public static string Modi(string ModelID, string ID, string UserID, TypeLayout LayoutType)
        {
            // With ByUser true, ID is matched against the model's userid column, not the row key.
            return ModiRow(ModelID, ID, UserID, true);
        }

        /// <summary>
        /// 修改表单模型中的一条记录，返回错误提示，成功时为空
        /// </summary>
        public static string ModiModel(string ModelID, string ID, bool IsOperate, TypeLayout LayoutType, string UserRoles)
        {
            // Form records are updated by their "ID" key.
            return ModiRow(ModelID, ID, "", false);
        }

        static string ModiRow(string ModelID, string ID, string UserID, bool ByUser)
        {
            string table = TableName(ModelID, "0");
            List<MF> fields = Fields(ModelID).FindAll(f => f.IsSys == 1 || f.IsDisable == 0);
            // Member models need a userid field; without one, key is "" and the call returns a
            // parameter error.
            string key = ByUser ? Col(fields, "userid") : "ID";
            if (table.Length == 0 || key.Length == 0 || !fun.pnumeric(ID)) return "['0','" + Language.Language.getKeyValue("错误：参数传递错误。") + "']";
            using (Database db = new Database())
            {
                // 会员还没有资料时先建立
                if (ByUser && !fun.pnumeric(db.GetValue("Select top 1 [ID] From [" + table + "] Where [" + key + "]=@UserID", db.CreateParameter("@UserID", ID, DbType.Int64)).ToString()))
                {
                    string err = "";
                    // The new row is built from the posted form, with UserID filled in. AddModel's
                    // error text, or "" on success, is returned instead of running an update.
                    AddModel(ModelID, UserID, ref err);
                    return err;
                }
                // The update path runs with IsModi true, so userid and the other listed system
                // columns are not rewritten.
                SaveData s = ReadForm(db, ModelID, "", "0", ID, "0", "", UserID, fields, true);
                if (s.Error.Length > 0) return "['0','" + s.Error.Replace("'", "\\'") + "']";
                if (!Update(db, table, s, key, ID)) return "['0','" + Language.Language.getKeyValue("修改失败！") + "']";
                // For members, the row's primary key is looked up again because AfterSave needs
                // it, not the user ID.
                string rowID = ByUser ? db.GetValue("Select top 1 [ID] From [" + table + "] Where [" + key + "]=@UserID", db.CreateParameter("@UserID", ID, DbType.Int64)).ToString() : ID;
                AfterSave(db, ModelID, table, "0", "0", rowID, s, true, fields);
                Log.Add(LogType.Modi, table);
            }
            return "";
        }
        #endregion

        #region 信息状态
        /// <summary>
        /// 读取信息的生成状态：地址、模板、所属栏目与域名、审核值；已审核、状态正常、未删除且网站生成静态页时 IsCreate 为真
        /// </summary>
        public static ArtiInfo ArtiCreateUrl(string ModelID, string TableName, string Type, string ID)
        {
            ArtiInfo a = new ArtiInfo();
            // ArtiID is set before the row check, so a missing row returns an object carrying only
            // the ID.
            a.ArtiID = ID;
            List<MF> fields = Fields(ModelID);
            DataTable dt = ReadRow(TableName, "ID", ID);
            if (dt.Rows.Count == 0) return a;
            a.ClassID = Value(dt, Col(fields, "catid"));
            a.Title = Value(dt, Col(fields, "title"));
            a.AddUser = Value(dt, Col(fields, "adduser"));
            a.Url = Value(dt, Col(fields, "url"));
            string tem = Value(dt, Col(fields, "template"));
            // The item template is the part after '|', e.g. "3|8" gives "8"; a value without '|'
            // gives "".
            a.TemPlate = tem.Contains("|") ? tem.Split('|')[1] : "";
            if (!fun.pnumeric(a.TemPlate) && fun.pnumeric(a.ClassID))
            {
                // Falls back to the category's or special topic's "List" content template.
                a.TemPlate = Type.Equals("1") ? Special.GetSpecialContent_Tem(a.ClassID, "List") : Category.GetClassContent_Tem(a.ClassID, "List");
            }
            // A template that still fails the check is cleared, which keeps IsCreate false.
            if (!fun.pnumeric(a.TemPlate)) a.TemPlate = "";
            if (fun.pnumeric(a.ClassID)) a.DoMainID = Type.Equals("1") ? Special.DoMain(a.ClassID) : Category.DoMain(a.ClassID);
            string auditCol = Col(fields, "isaudit"), statusCol = Col(fields, "status");
            a.AuditValue = Value(dt, auditCol);
            // A model without an audit column counts as audited; otherwise only the value "1"
            // does.
            a.IsAudit = auditCol.Length == 0 || a.AuditValue.Equals("1");
            // The status counts as normal when fun.IsZero of the value is "0", or when there is no
            // status column.
            a.IsStatus = statusCol.Length == 0 || fun.IsZero(Value(dt, statusCol)).Equals("0");
            a.IsDel = Value(dt, Col(fields, "isdel")).Equals("1");
            // A static page is due only when the site setting IsCreateHtml is 1, the item is
            // audited, normal and not deleted, and a template was found.
            a.IsCreate = new System.SiteInfo().GetInfo().IsCreateHtml.Equals(1) && a.IsAudit && a.IsStatus && !a.IsDel && a.TemPlate.Length > 0;
            dt.Dispose();
            return a;
        }

        /// <summary>
        /// 当前管理员能否操作这些信息：超级管理员、开放操作权限的栏目，或信息都是本人录入的
        /// </summary>
        public static bool AddUserRole(string Type, string ClassID, string ID)
        {
            // Super admins pass before any category or row check.
            if (Manager.Users.UserSuperAdmin()) return true;
            if (!fun.pnumeric(ClassID)) return false;
            string priv = Type.Equals("1") ? Special.GetIsPrivileges(ClassID) : Category.GetIsPrivileges(ClassID);
            // A category or special topic whose privilege flag is "1" lets every admin operate.
            if (priv.Equals("1")) return true;
            string modelID = GetModelID(Type, ClassID, "");
            string table = TableName(modelID, Type), addCol = Col(Fields(modelID), "adduser"), ids = Ids(ID);
            // An empty or fully invalid ID list denies access.
            if (table.Length == 0 || addCol.Length == 0 || ids.Length == 0) return false;
            using (Database db = new Database())
            {
                // Counts the listed rows whose adduser differs from the current admin or is null.
                string n = db.GetValue("Select Count([ID]) From [" + table + "] Where [ID] in(" + ids + ") and ([" + addCol + "]<>@UserName or [" + addCol + "] is null)", db.CreateParameter("@UserName", UserName(), DbType.String)).ToString();
                // Access is granted only when that count is zero. Example: IDs "3,5" where row 5
                // belongs to someone else gives 1, so false; IDs with no row are not counted.
                return fun.IsZero(n).Equals("0");
            }
        }

        /// <summary>
        /// 切换一个标志字段（推荐、审核、状态等）的值，返回新值；WordType 必须是模型中的字段名
        /// </summary>
        static string Toggle(string ModelID, string Table, string IDs, string WordType, string ClassID, string NewValue)
        {
            List<MF> fields = Fields(ModelID);
            // WordType must match a field name of the model, ignoring case, so only an existing
            // column is written.
            MF f = fields.Find(m => m.FieldName.Equals(WordType, StringComparison.OrdinalIgnoreCase));
            string ids = Ids(IDs);
            if (f == null || Table.Length == 0 || ids.Length == 0) return "";
            string catCol = Col(fields, "catid");
            // When ClassID passes and a catid column exists, the update is limited to rows of that
            // category.
            string where = " Where [ID] in(" + ids + ")" + (fun.pnumeric(ClassID) && catCol.Length > 0 ? " and [" + catCol + "]=" + long.Parse(ClassID) : "");
            using (Database db = new Database())
            {
                if (NewValue == null)
                {
                    // With no explicit value, the first matching row decides the result: "1"
                    // becomes "0", anything else becomes "1", and every listed row receives that
                    // one value.
                    string old = db.GetValue("Select top 1 [" + f.FieldName + "] From [" + Table + "]" + where).ToString();
                    NewValue = fun.IsZero(old).Equals("1") ? "0" : "1";
                }
                long nv;
                // A non-integer NewValue returns "" without updating; negative values such as "-1"
                // are accepted.
                if (!long.TryParse(NewValue, out nv)) return "";
                db.ExeSql("Update [" + Table + "] set [" + f.FieldName + "]=@Value" + where, db.CreateParameter("@Value", nv, DbType.Int64));
                // 审核时写入审核时间（审核字段下的 posttime 子字段）
                if (f.FieldType == "isaudit")
                {
                    // The audit time goes into a posttime field whose ParentID is the audit
                    // field's ID, searched with GetAllModel_Field.
                    MF t = Content.Model_Field.GetAllModel_Field(ModelID, "").Find(m => m.FieldType == "posttime" && m.ParentID.ToString() == f.FieldID);
                    if (t != null) db.ExeSql("Update [" + Table + "] set [" + t.FieldName + "]=@Time" + where, db.CreateParameter("@Time", DateTime.Now, DbType.DateTime));
                }
            }
            // The Set entry is logged only when the update was reached.
            Log.Add(LogType.Set, Table);
            return NewValue;
        }

        /// <summary>
        /// 切换栏目信息的属性字段，返回新值
        /// </summary>
        public static string SetProperty(string ID, string ClassID, string WordType, string Type, string FieldID, ref ArtiInfo L)
        {
            string modelID = GetModelID(Type, ClassID, FieldID);
            string table = TableName(modelID, Type);
            // Embedded-field items are toggled without a category restriction.
            string r = Toggle(modelID, table, ID, WordType, fun.pnumeric(FieldID) ? "" : ClassID, null);
            // L is refreshed only when the toggle returned a value.
            if (r.Length > 0) L = ArtiCreateUrl(modelID, table, Type, ID);
            return r;
        }

        /// <summary>
        /// 切换模型中信息的属性字段，返回新值
        /// </summary>
        public static string SetProperty(string IDs, string ModelID, string WordType, string Type)
        {
            return Toggle(ModelID, TableName(ModelID, Type), IDs, WordType, "", null);
        }

        /// <summary>
        /// 切换栏目信息的审核字段，返回新值
        /// </summary>
        public static string SetPropertyAudit(string ID, string ClassID, string WordType, string Type, string FieldID, out ArtiInfo model)
        {
            model = new ArtiInfo();
            // The out model starts fresh and is replaced only when the toggle succeeds.
            return SetProperty(ID, ClassID, WordType, Type, FieldID, ref model);
        }

        /// <summary>
        /// 写入工作流的审核值（"1" 为审核通过，负数为退稿）
        /// </summary>
        public static string SetPropertyAudit(string ID, string ClassID, string Type, string AuditValue, ref ArtiInfo model)
        {
            string modelID = GetModelID(Type, ClassID, "");
            string table = TableName(modelID, Type);
            // The audit column is resolved by field type, and AuditValue is written as given
            // instead of being toggled.
            string r = Toggle(modelID, table, ID, Col(Fields(modelID), "isaudit"), ClassID, AuditValue);
            model = ArtiCreateUrl(modelID, table, Type, ID);
            return r;
        }

        /// <summary>
        /// 切换模型中信息的审核字段（WordType 为审核字段名），返回新值
        /// </summary>
        public static string SetPropertyAudit(string ID, string ModelID, string WordType, string Type)
        {
            return Toggle(ModelID, TableName(ModelID, Type), ID, WordType, "", null);
        }

        /// <summary>
        /// 批量设置属性：表单中勾选“有效”（字段名_user）的推荐与审核字段设为是否勾选（字段名）；
        /// Script 返回需要重新生成的信息
        /// </summary>
        public static bool SaveProperty(string ClassID, string IDs, string Type, ref string Script)
        {
            string modelID = GetModelID(Type, ClassID, "");
            string table = TableName(modelID, Type);
            if (table.Length == 0 || Ids(IDs).Length == 0) return false;
            // Only recommend fields returned by GetModelPosid, excluding this category's hidden
            // fields, are considered.
            foreach (MF f in Content.Model_Field.GetModelPosid(modelID, HideFields(Type, ClassID)))
            {
                // A field is changed only when its "_user" checkbox posted "1".
                if (Fetch.post(f.FieldName + "_user").Equals("1"))
                {
                    // The new value is "1" when the field's own input posted "1", otherwise "0".
                    Toggle(modelID, table, IDs, f.FieldName, ClassID, Fetch.post(f.FieldName).Equals("1") ? "1" : "0");
                }
            }
            StringBuilder js = new StringBuilder();
            foreach (string id in Ids(IDs).Split(','))
            {
                // Each item is re-read after the update, and only items whose IsCreate is true get
                // a CreateHtml call.
                if (ArtiCreateUrl(modelID, table, Type, id).IsCreate)
                    js.Append("CreateHtml({action:'contentone',classid:'" + ClassID + "',specialid:'" + ClassID + "',id:'" + id + "',ClassType:'" + Type + "'},1);");
            }
            Script = js.ToString();
            // Returns true whenever the table and IDs were valid, even if no field was changed.
            return true;
        }

        /// <summary>
        /// 切换表单模型记录的字段值，返回新值
        /// </summary>
        public static string SaveProperty(string ID, string ModelID, string WordType, string Type, LogType LogType)
        {
            // Toggle already logs a Set entry; this adds the caller's LogType only when a value
            // came back.
            string r = Toggle(ModelID, TableName(ModelID, "0"), ID, WordType, "", null);
            if (r.Length > 0) Log.Add(LogType, TableName(ModelID, "0"));
            return r;
        }

        /// <summary>
        /// 修改信息的录入人
        /// </summary>
        public static void ModiyAddUser(string Type, string ClassID, string IDs, string UserID)
        {
            string modelID = GetModelID(Type, ClassID, "");
            List<MF> fields = Fields(modelID);
            string table = TableName(modelID, Type), col = Col(fields, "adduser"), ids = Ids(IDs);
            string name = Manager.Users.GetuName(UserID);
            // Nothing happens when the user ID resolves to no name or when the table, column or
            // IDs are empty.
            if (table.Length == 0 || col.Length == 0 || ids.Length == 0 || name.Length == 0) return;
            using (Database db = new Database())
            {
                // The same name is written to every listed row in a single statement.
                db.ExeSql("Update [" + table + "] set [" + col + "]=@Name Where [ID] in(" + ids + ")", db.CreateParameter("@Name", name, DbType.String));
            }
            Log.Add(LogType.Modi, table);
        }

        /// <summary>
        /// 把栏目内全部信息的模板改为栏目的内容模板（"Class:x;List:y;"）
        /// </summary>
        public static void ModiyModelContent(string ClassID, string Type, string Content_Tem)
        {
            string modelID = GetModelID(Type, ClassID, "");
            List<MF> fields = Fields(modelID);
            string table = TableName(modelID, Type), tem = Col(fields, "template"), cat = Col(fields, "catid");
            if (table.Length == 0 || tem.Length == 0 || cat.Length == 0) return;
            // The Class and List parts of Content_Tem are taken by Regxp.RegExpValue and joined
            // with '|', the layout ArtiCreateUrl reads.
            string value = Regxp.RegExpValue(Content_Tem, "Class") + "|" + Regxp.RegExpValue(Content_Tem, "List");
            using (Database db = new Database())
            {
                // When both parts are empty, the resulting "|" is stored as "", and every row of
                // the category gets the same value.
                db.ExeSql("Update [" + table + "] set [" + tem + "]=@Tem Where [" + cat + "]=@ClassID", db.CreateParameter("@Tem", value.Equals("|") ? "" : value, DbType.String), db.CreateParameter("@ClassID", ClassID, DbType.Int64));
            }
        }
        #endregion

        #region 查询
        /// <summary>
        /// 栏目内第一条信息的ID，没有信息时为空
        /// </summary>
        public static string ArtiNum(string ClassID, string Type)
        {
            string modelID = GetModelID(Type, ClassID, "");
            string table = TableName(modelID, Type), cat = Col(Fields(modelID), "catid");
            if (table.Length == 0 || cat.Length == 0) return "";
            using (Database db = new Database())
            {
                // Returns the first row of the category, or "" when it has none.
                object o = db.GetValue("Select top 1 [ID] From [" + table + "] Where [" + cat + "]=@ClassID", db.CreateParameter("@ClassID", ClassID, DbType.Int64));
                return o == null ? "" : o.ToString();
            }
        }

        /// <summary>
        /// 信息所在的栏目ID（多个ID时取第一个）
        /// </summary>
        public static string readArtiClassId(string Type, string ModelID, string IDs)
        {
            string ids = Ids(IDs);
            if (ids.Length == 0) return "";
            // Only the first valid ID is read, so the other IDs do not affect the result.
            return Value(ReadRow(TableName(ModelID, Type), "ID", ids.Split(',')[0]), Col(Fields(ModelID), "catid"));
        }

        /// <summary>
        /// 是否已有相同标题的信息，有时返回提示及已有信息的ID
        /// </summary>
        public static string IsExistArti(string FormName, string ClassID, string Type, string Title, string ModelID)
        {
            List<MF> fields = Fields(ModelID);
            string table = TableName(ModelID, Type), col = Col(fields, "title");
            if (table.Length == 0 || col.Length == 0 || Title.Trim().Length == 0) return "";
            DataTable dt;
            using (Database db = new Database())
            {
                // At most ten IDs are returned for an exact match on the trimmed title.
                dt = db.GetData("Select top 10 [ID] From [" + table + "] Where [" + col + "]=@Title", db.CreateParameter("@Title", Title.Trim(), DbType.String));
            }
            List<string> ids = new List<string>();
            foreach (DataRow dr in dt.Rows) ids.Add(dr[0].ToString());
            dt.Dispose();
            // Example result: the localised message followed by "(ID:3,9)"; "" means no duplicate
            // was found.
            return ids.Count == 0 ? "" : Language.Language.getKeyValue("已存在相同标题的信息") + "(ID:" + string.Join(",", ids.ToArray()) + ")";
        }

        /// <summary>
        /// 同一IP在 Minute 分钟内是否已经提交过（表单模型的 ip 与 addtime 字段）
        /// </summary>
        public static bool FormIpAdd(string ModelID, int Minute)
        {
            List<MF> fields = Fields(ModelID);
            string table = TableName(ModelID, "0"), ip = Col(fields, "ip"), time = Col(fields, "addtime");
            // A non-positive window or a missing ip or addtime column always reports false.
            if (table.Length == 0 || ip.Length == 0 || time.Length == 0 || Minute <= 0) return false;
            using (Database db = new Database())
            {
                // Counts rows from the current request IP whose addtime is later than now minus
                // Minute.
                string n = db.GetValue("Select Count([ID]) From [" + table + "] Where [" + ip + "]=@IP and [" + time + "]>@Time",
                    db.CreateParameter("@IP", fun.GetRealIP(), DbType.String), db.CreateParameter("@Time", DateTime.Now.AddMinutes(-Minute), DbType.DateTime)).ToString();
                // Any matching row means the IP already submitted within the window.
                return !fun.IsZero(n).Equals("0");
            }
        }
        #endregion
    }
}
