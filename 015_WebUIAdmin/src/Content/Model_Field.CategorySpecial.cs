/*
 * Builds the admin pieces for category and special records from their model field definitions:
 * HTML form rows, SQL column lists and insert parameters, field lookups and default table indexes.
 * CategorySpecialDataTable is the shared field filter. CategorySpecialView, CategorySpecialAddSql
 * and CategorySpecialDelSql each pick the category model when Type is "0" and the special model
 * otherwise, then pass that model's table id through the filter before rendering, building
 * parameters or listing columns. The lookup helpers read a model's field list, search it by field
 * type or id, log exceptions through Error.WriteError and return a default. DelDefaultIndex and
 * CreateDefaultIndex act only when a comma-wrapped field-type list names an indexed type or is
 * empty.
 */
namespace Web.UI.Admin.Content
{
    using Base;
    using Base.Conn;
    using Base.DataBase;
    using Base.DataBase.Model;
    using Base.Error;
    using Base.Fun;
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Data;
    using global::System.Data.Common;
    using global::System.Text;
    using Web.BLL.Admin;
    using Web.Language;
    using Web.Model;
    using Web.Model.Admin;
    using Web.Model.Admin.Content;
    using Web.UI.Admin.Manager;
    using Web.UI.Admin.System;
    using Web.UI.Admin.WebIIS;
    using ModelField = Web.Model.Admin.Content.Model_Field;
    using ModelTypeEnum = Web.Model.Admin.Content.Model.TypeEnum;
    using Config = Web.UI.Admin.Config;
    using Category = Web.UI.Admin.Category;
    using Special = Web.UI.Admin.Special;
    using DataBase = Base.DataBase.DataBase;
    using Arti = Web.UI.Admin.Arti;

    public partial class Model_Field
    {
        /// <summary>
        /// Renders one table row per field that passes the filter, filling values from the stored
        /// record when ClassID is numeric. Each row's first "&lt;tr" gets the class tabList_B7_
        /// plus the field id, for example tabList_B7_12 for field 12. WebSiteField's script targets
        /// that class through '.tabList_B7'.
        /// </summary>
        public static string CategorySpecialView(string ParentID, string ClassID, string Type, bool IsOperate)
        {
            string tableName = "";
            StringBuilder builder = new StringBuilder();
            // A comma list of field ids configured for this class, which CategorySpecialDataTable
            // drops from the rendered fields.
            string viewFieldID = Config.ViewFieldID(ClassID, Type);
            string TableType = "";
            string str4 = "";
            if (Type == "0")
            {
                tableName = Model.GetTableName("Category");
                TableType = "Category";
                // str4 starts as the domain value for the class and is swapped for the domain's
                // name further down when a matching record exists.
                str4 = Category.DoMain(ClassID);
            }
            else
            {
                tableName = Model.GetTableName("Special");
                TableType = "Special";
                str4 = Special.DoMain(ClassID);
            }
            // GetTableName yields the model id here. When fun.pnumeric rejects it, nothing renders
            // and the empty builder's text is returned.
            if (fun.pnumeric(tableName))
            {
                ModelTypeEnum modelTableType = Model.GetModelTableType(tableName);
                List<ModelField> list = Model_Field.CategorySpecialDataTable(viewFieldID, IsOperate, tableName);
                DataTable table = new DataTable();
                // The DataTable stays empty for a non-numeric ClassID, as for a new record, or
                // when no field passes the filter, so GetShowText then receives an empty table.
                if (fun.pnumeric(ClassID) && (list.Count > 0))
                {
                    Model model = new Model();
                    if (Type == "0")
                    {
                        // Category rows are matched on ClassId and special rows on SpecialID, and
                        // SelectString limits the read to the filtered fields' columns.
                        table = model.ReadModelMdbClassDataTable(TableType, Model_Field.SelectString(list), "ClassId", ClassID);
                    }
                    else
                    {
                        table = model.ReadModelMdbClassDataTable(TableType, Model_Field.SelectString(list), "SpecialID", ClassID);
                    }
                }
                // Per-class display-name overrides that Model_Name.ViewName consults, falling back
                // to the field's Description.
                List<Web.Model.Admin.Content.Model_Name> list2 = Config.View(ClassID, Type);
                Web.Model.Admin.System.SiteInfo info = new SiteInfo().GetInfo();
                // A numeric domain value is looked up and replaced by DoMainName; if view returns
                // null, str4 keeps the raw value.
                if (fun.pnumeric(str4))
                {
                    DoMain main = new DoMain();
                    Web.Model.Admin.WebIIS.DoMain main2 = main.view(str4);
                    if (main2 != null)
                    {
                        str4 = main2.DoMainName;
                    }
                }
                // The list-page permission is checked once, before the loop, and the same flag is
                // handed to every field's GetShowText call.
                bool permission = Users.CheckPermission((Management.GetDirectory() + "ArtiInfo/Lists.aspx"), AdminFileType.Operation_Specified);
                foreach (ModelField field in list)
                {
                    string description = Model_Name.ViewName(list2, field.FieldID, field.Description);
                    if (field.IsBaseInfo == 1)
                    {
                        // ClassID is passed as the class when numeric, otherwise ParentID is used,
                        // so a new child record can take values from its parent.
                        builder.Append("<tr><td>" + fun.Replace(Model_Field.GetShowText(modelTableType, fun.pnumeric(ClassID) ? ClassID : ParentID, field.FieldID, field.FieldName, description, field.Tips, field.FieldType, field.Parameters, field.LongRange, field.Regular, field.RegularTips, ClassID, Type, table, str4, tableName, info.IsCreateHtml, permission, info.IsOpenWord, "0", false, Web.Model.Admin.Content.Model_Layout.TypeLayout.DataCall, false, field.Position), "<tr", "<tr class=\"tabList_B7_" + field.FieldID + "\"", 1) + "</td></tr>");
                    }
                    else
                    {
                        builder.Append("<tr><td>" + fun.Replace(Model_Field.GetShowText(modelTableType, fun.pnumeric(ClassID) ? ClassID : ParentID, field.FieldID, field.FieldName, description, field.Tips, field.FieldType, field.Parameters, field.LongRange, field.Regular, field.RegularTips, ClassID, Type, table, str4, tableName, info.IsCreateHtml, permission, info.IsOpenWord, "0", false, Web.Model.Admin.Content.Model_Layout.TypeLayout.DataCall, false, field.Position), "<tr", "<tr class=\"tabList_B7_" + field.FieldID + "\"", 1) + "</td></tr>");
                    }
                }
                // The table is disposed only after the loop, because every GetShowText call reads
                // from it.
                table.Dispose();
            }
            return builder.ToString();
        }

        /// <summary>
        /// Builds the per-class settings rows where an admin hides a field or renames it. The field
        /// set uses the same rule as the IsOperate branch of CategorySpecialDataTable, but without
        /// the id exclusion. A saved IsClose of "1" checks the box and disables the name input.
        /// </summary>
        public static string WebSiteField(string ClassID, string Type)
        {
            StringBuilder builder = new StringBuilder();
            List<ModelField> list = new List<ModelField>();
            // Keeps fields that are system fields or not disabled, minus the id, adduser, modiuser
            // and updatetime types.
            list = Content_Model_FieldView(Type.Equals("0") ? Model.GetTableName("Category") : Model.GetTableName("Special"), delegate (ModelField f) {
                return (f.IsSys == 1) || (f.IsDisable == 0) ? (((f.FieldType != "id") && (f.FieldType != "adduser")) && ((f.FieldType != "modiuser") && (f.FieldType != "updatetime"))) : false;
            });
            Web.Model.Admin.Config config = new Web.Model.Admin.Config();
            Config configView = new Config();
            config.ClassID = ClassID;
            config.Type = Type;
            foreach (ModelField field in list)
            {
                config.FieldID = field.FieldID;
                // The object View returns replaces config, so the next pass sets FieldID on that
                // returned object.
                config = configView.View(config);
                string disabled = config.IsClose.Equals("1") ? " disabled=\"disabled\" class=\"disabled\"" : "";
                builder.Append("<tr class=\"Category-60\">");
                // The field count, the '.tabList_B7' prefix used by CategorySpecialView's rows and
                // the field id are handed to the client script CategoryViewField.
                builder.Append("<th align=\"right\"><input type=\"checkbox\"" + (config.IsClose.Equals("1") ? " checked=\"checked\"" : "") + " name=\"Category_Field_60_" + field.FieldID + "\" value=\"1\" onclick=\"CategoryViewField(this,'#View_7','.Category-60','#$$||$$', " + list.Count.ToString() + ",'.tabList_B7', " + field.FieldID + ")\" />" + field.Description + "：</th>");
                // The saved Title and the field Description are written into the markup as they
                // are.
                builder.Append("<td align=\"left\"" + disabled + ">" + Language.getKeyValue("显示名称") + "：<input type=\"text\"" + disabled + " name=\"Category_FieldName_60_" + field.FieldID + "\" value=\"" + config.Title + "\" onblur=\"CategoryViewFileName(this, '.tabList_B7', " + field.FieldID + ",'" + field.Description + "')\" size=\"30\" /></td>");
                builder.Append("</tr>");
            }
            return builder.ToString();
        }

        public static List<Web.Model.Admin.Arti_FieldValue> CategorySpecialAddSql(ref string FieldName, ref string SqlFieldValue, ref List<DbParameter> FieldValue, string Type, string ClassID, string DoMainID, bool IsOperate, ref List<string> PicFileList, ref List<string> VideoFileList, ref List<Web.Model.Admin.Arti_Openmodel> ContentModelID, string CopyClassID)
        {
            string str = "";
            List<Web.Model.Admin.Arti_FieldValue> list = new List<Web.Model.Admin.Arti_FieldValue>();
            // A comma list of field ids to skip for this class, applied by
            // CategorySpecialDataTable.
            string viewFieldID = Config.ViewFieldID(ClassID, Type);
            string doMain = "";
            if (Type.Equals("0"))
            {
                str = Model.GetTableName("Category");
                // DoMainID is resolved separately from ClassID and handed to ReadFormValue as the
                // domain.
                doMain = Category.DoMain(DoMainID);
            }
            else
            {
                str = Model.GetTableName("Special");
                doMain = Special.DoMain(DoMainID);
            }
            if (fun.pnumeric(str))
            {
                Database database = new Database();
                List<ModelField> list2 = Model_Field.CategorySpecialDataTable(viewFieldID, IsOperate, str);
                Web.Model.Admin.ReadFormTypeValue formTypeValue = new Web.Model.Admin.ReadFormTypeValue();
                string copyValue = "";
                Model_FieldTypeAndValue fieldTypeAndValue = new Model_FieldTypeAndValue();
                Dictionary<string, string> replaceDictionary = new Dictionary<string, string>();
                foreach (ModelField field in list2)
                {
                    FieldName = FieldName + ",[" + field.FieldName + "]";
                    SqlFieldValue = SqlFieldValue + ",@Field" + field.FieldID;
                    // The field's storage description is derived for the database type before
                    // ReadFormValue reads the posted value against it.
                    fieldTypeAndValue = Model_Field.GetFiledStr(DataBaseType.GetDataBaseType("VelbeVio"), field.FieldType, field.Parameters, field.LongRange);
                    // ReadFormValue also grows PicFileList, VideoFileList and replaceDictionary
                    // through their ref arguments, so these carry across all fields.
                    formTypeValue = Arti.ReadFormValue(fieldTypeAndValue, field, doMain, str, "", ClassID, "0", Type, ref PicFileList, ref VideoFileList, ref replaceDictionary, false);
                    // When CopyClassID is numeric, the posted value is overwritten with the stored
                    // column of that category (by ClassID) or special (by SpecialID) record.
                    if (fun.pnumeric(CopyClassID))
                    {
                        if (Type.Equals("0"))
                        {
                            copyValue = database.GetValue("Select [" + field.FieldName + "] From [Category] Where [ClassID]=" + CopyClassID).ToString();
                        }
                        else
                        {
                            copyValue = database.GetValue("Select [" + field.FieldName + "] From [Special] Where [SpecialID]=" + CopyClassID).ToString();
                        }
                        formTypeValue.FormValue = copyValue;
                    }
                    // Adds this field's value to FieldValue under the name "Field" plus the field
                    // id, which matches the placeholder appended above.
                    Arti.Model_FieldTypeAndValueToSql(database, ref FieldValue, formTypeValue, "Field" + field.FieldID);
                    // The whole parameter list is rescanned after each field, and any parameter
                    // whose name is empty gets an empty-string value.
                    foreach (DbParameter parameter in FieldValue)
                    {
                        if (parameter.ParameterName.Equals(""))
                        {
                            parameter.Value = "";
                        }
                    }
                    // A filelist value is kept only when it is non-empty and fun.pnumeric accepts
                    // it with commas removed. For example, "3,8,15" is tested as "3815".
                    if (!string.IsNullOrEmpty(formTypeValue.FormValue) && field.FieldType.Equals("filelist"))
                    {
                        if (fun.pnumeric(formTypeValue.FormValue.Replace(",", "")))
                        {
                            list.Add(new Web.Model.Admin.Arti_FieldValue(field.FieldID, field.FieldName, formTypeValue.FormValue));
                        }
                    }
                    else if (field.FieldType.Equals("openmodel"))
                    {
                        // The part of Parameters before the first '|' is passed as the first
                        // argument; a Parameters value without '|' passes the whole string.
                        ContentModelID.Add(new Web.Model.Admin.Arti_Openmodel(field.Parameters.Split(new char[] { '|' })[0], formTypeValue.FormValue, field.FieldID, field.FieldName));
                    }
                }
                // Runs after the loop so that the replacements gathered from every field are
                // applied to the finished parameter list.
                Arti.ReplaceFieldValueFun(replaceDictionary, ref FieldValue);
                database.Dispose();
            }
            return list;
        }

        /// <summary>
        /// The shared field filter. It keeps system or enabled fields, minus the id, adduser,
        /// modiuser and updatetime types. When IsOperate is false it also drops isaudit, posid and
        /// order. When Class_Model, with commas removed, is accepted by fun.pnumeric, fields whose
        /// ids are in that list are dropped. With "3,12", the text ",3,12," contains ",12,", so
        /// field 12 goes, while field 1 stays because ",1," is absent.
        /// </summary>
        public static List<ModelField> CategorySpecialDataTable(string Class_Model, bool IsOperate, string modelID)
        {
            List<ModelField> list = new List<ModelField>();
            // Wrapping both sides in commas stops partial matches: ",3,12," does not contain
            // ",2,", so field 2 stays.
            if (fun.pnumeric(Class_Model.Replace(",", "")))
            {
                if (IsOperate)
                {
                    list = Content_Model_FieldView(modelID, delegate (ModelField f) {
                        if ((f.IsSys == 1) || (f.IsDisable == 0))
                        {
                            return (((f.FieldType != "id") && (f.FieldType != "adduser")) && ((f.FieldType != "modiuser") && (f.FieldType != "updatetime"))) && (!(fun.pnumeric(Class_Model.Replace(",", "")) && ("," + Class_Model + ",").Contains(("," + f.FieldID + ","))));
                        }
                        return false;
                    });
                }
                else
                {
                    list = Content_Model_FieldView(modelID, delegate (ModelField f) {
                        if ((f.IsSys == 1) || (f.IsDisable == 0))
                        {
                            return ((((((f.FieldType != "id") && (f.FieldType != "adduser")) && ((f.FieldType != "modiuser") && (f.FieldType != "updatetime"))) && ((f.FieldType != "isaudit") && (f.FieldType != "posid"))) && (f.FieldType != "order")) && (!(fun.pnumeric(Class_Model.Replace(",", "")) && ("," + Class_Model + ",").Contains(("," + f.FieldID + ",")))));
                        }
                        return false;
                    });
                }
            }
            else if (IsOperate)
            {
                list = Content_Model_FieldView(modelID, delegate (ModelField f) {
                    return (f.IsSys == 1) || (f.IsDisable == 0) ? (((f.FieldType != "id") && (f.FieldType != "adduser")) && ((f.FieldType != "modiuser") && (f.FieldType != "updatetime"))) : false;
                });
            }
            else
            {
                list = Content_Model_FieldView(modelID, delegate (ModelField f) {
                    return (f.IsSys == 1) || (f.IsDisable == 0) ? (((((f.FieldType != "id") && (f.FieldType != "adduser")) && ((f.FieldType != "modiuser") && (f.FieldType != "updatetime"))) && ((f.FieldType != "isaudit") && (f.FieldType != "posid"))) && (f.FieldType != "order")) : false;
                });
            }
            return list;
        }

        /// <summary>
        /// Returns the bracketed filelist columns of the category or special model, for example
        /// "[Files],[Docs]". An empty Class_Model means no id is excluded. The result is an empty
        /// string when there are none or when the model id is rejected.
        /// </summary>
        public static string CategorySpecialDelSql(string Type, string ClassID, bool IsOperate)
        {
            StringBuilder builder = new StringBuilder();
            string tableName = "";
            if (Type.Equals("0"))
            {
                tableName = Model.GetTableName("Category");
            }
            else
            {
                tableName = Model.GetTableName("Special");
            }
            if (fun.pnumeric(tableName))
            {
                List<ModelField> list = Model_Field.CategorySpecialDataTable("", IsOperate, tableName);
                foreach (ModelField field in list)
                {
                    if (field.FieldType.Equals("filelist"))
                    {
                        builder.Append("[" + field.FieldName + "],");
                    }
                }
            }
            // Drops the comma left after the last column.
            return builder.ToString().TrimEnd(new char[] { ',' });
        }

        /// <summary>
        /// Same as the four-argument overload with no extra condition.
        /// </summary>
        public static string GetFieldDescription(string modelID, string fieldType, string Path)
        {
            return Model_Field.GetFieldDescription(modelID, fieldType, Path, null);
        }

        /// <summary>
        /// Returns the Description of the first field, in list order, that has the given type and
        /// also passes WhereStr when one is given. It returns "" when there is no match or when an
        /// exception occurs, which is logged.
        /// </summary>
        public static string GetFieldDescription(string modelID, string fieldType, string Path, GetModelNameDelegate WhereStr)
        {
            string str = "";
            try
            {
                List<ModelField> source = Model_Field.GetModel_Field(modelID, Path);
                ModelField field = source.Find(delegate (ModelField f) {
                    return (f.FieldType == fieldType) && ((WhereStr == null) || WhereStr(f));
                });
                if (field != null)
                {
                    str = field.Description;
                }
            }
            catch (Exception exception)
            {
                Error.WriteError(exception);
            }
            return str;
        }

        /// <summary>
        /// Same as the four-argument overload with no extra condition.
        /// </summary>
        public static string GetFieldParameters(string modelID, string fieldType, string Path)
        {
            return Model_Field.GetFieldParameters(modelID, fieldType, Path, null);
        }

        /// <summary>
        /// Same search as GetFieldDescription, but it returns the field's Parameters, and "" when
        /// nothing matches or an exception is logged.
        /// </summary>
        public static string GetFieldParameters(string modelID, string fieldType, string Path, GetModelNameDelegate WhereStr)
        {
            string str = "";
            try
            {
                List<ModelField> source = Model_Field.GetModel_Field(modelID, Path);
                ModelField field = source.Find(delegate (ModelField f) {
                    return (f.FieldType == fieldType) && ((WhereStr == null) || WhereStr(f));
                });
                if (field != null)
                {
                    str = field.Parameters;
                }
            }
            catch (Exception exception)
            {
                Error.WriteError(exception);
            }
            return str;
        }

        /// <summary>
        /// Returns { FieldName, Description } of the first field of the given type whose id is not
        /// in the FieldID comma list. It returns { "", "" } when none matches or an exception is
        /// logged.
        /// </summary>
        public static string[] GetModelInfo(string modelID, string fieldType, string FieldID)
        {
            string[] strArray = new string[] { "", "" };
            try
            {
                List<ModelField> source = Model_Field.GetModel_Field(modelID, "");
                // The placeholder is replaced by Find's result, which is null on no match, hence
                // the null check.
                ModelField field = new ModelField();
                if (fun.pnumeric(FieldID.Replace(",", "")))
                {
                    field = source.Find(delegate (ModelField f) {
                        return (f.FieldType == fieldType) && !("," + FieldID + ",").Contains("," + f.FieldID + ",");
                    });
                }
                else
                {
                    field = source.Find(delegate (ModelField f) {
                        return f.FieldType == fieldType;
                    });
                }
                if (field != null)
                {
                    strArray[0] = field.FieldName;
                    strArray[1] = field.Description;
                }
            }
            catch (Exception exception)
            {
                Error.WriteError(exception);
            }
            return strArray;
        }

        /// <summary>
        /// Returns posid and isaudit fields, minus ids in the ClassMode list. They are sorted by
        /// IsBaseInfo descending, then OrderID, then FieldID parsed as an integer, both ascending.
        /// An exception, such as a non-numeric FieldID in int.Parse, is logged, and the list is
        /// returned as it stood at that point.
        /// </summary>
        public static List<ModelField> GetModelPosid(string modelID, string ClassMode)
        {
            List<ModelField> list = new List<ModelField>();
            try
            {
                list = Model_Field.GetModel_Field(modelID, "");
                if (fun.pnumeric(ClassMode.Replace(",", "")))
                {
                    list = list.FindAll(delegate (ModelField f) {
                        return ((f.FieldType == "posid") || (f.FieldType == "isaudit")) && !("," + ClassMode + ",").Contains("," + f.FieldID + ",");
                    });
                }
                else
                {
                    list = list.FindAll(delegate (ModelField f) {
                        return (f.FieldType == "posid") || (f.FieldType == "isaudit");
                    });
                }
                list.Sort(delegate (ModelField f1, ModelField f2) {
                    // Comparing f2 to f1 reverses the order, so IsBaseInfo 1 sorts before 0.
                    int num = f2.IsBaseInfo.CompareTo(f1.IsBaseInfo);
                    if (num == 0)
                    {
                        num = f1.OrderID.CompareTo(f2.OrderID);
                        if (num == 0)
                        {
                            num = int.Parse(f1.FieldID).CompareTo(int.Parse(f2.FieldID));
                        }
                    }
                    return num;
                });
            }
            catch (Exception exception)
            {
                Error.WriteError(exception);
            }
            return list;
        }

        /// <summary>
        /// Returns the field whose FieldID equals the given string exactly, or null when none does.
        /// If reading the list throws, the blank ModelField created here is returned instead.
        /// </summary>
        public static ModelField GetModelInfo(string modelID, string FieldID)
        {
            ModelField field = new ModelField();
            try
            {
                List<ModelField> source = Model_Field.GetModel_Field(modelID, "");
                field = source.Find(delegate (ModelField f) {
                    return f.FieldID == FieldID;
                });
            }
            catch (Exception exception)
            {
                Error.WriteError(exception);
            }
            return field;
        }

        /// <summary>
        /// Looks up through GetAllModel_Field, not GetModel_Field, and returns the FieldName for
        /// the id, or "" when no field matches or an exception is logged.
        /// </summary>
        public static string GetModelFieldName(string modelID, string FieldID)
        {
            string str = "";
            try
            {
                List<ModelField> source = Model_Field.GetAllModel_Field(modelID, "");
                ModelField field = source.Find(delegate (ModelField f) {
                    return f.FieldID == FieldID;
                });
                if (field != null)
                {
                    str = field.FieldName;
                }
            }
            catch (Exception exception)
            {
                Error.WriteError(exception);
            }
            return str;
        }

        /// <summary>
        /// Resolves FieldName to a field id and returns the name of the posttime field whose
        /// ParentID is that id. A numeric FieldName is taken as the id directly; otherwise names
        /// are compared ignoring case. For example, "8" finds the posttime field with ParentID 8;
        /// an unknown name returns "".
        /// </summary>
        public static string GetModelFieldName(string modelID, string path, string FieldName)
        {
            List<ModelField> all = Model_Field.GetAllModel_Field(modelID, path);
            string fieldID = "";
            string str2 = "";
            if (fun.pnumeric(FieldName))
            {
                fieldID = FieldName;
            }
            else
            {
                try
                {
                    ModelField field = all.Find(delegate (ModelField f) {
                        return f.FieldName.Equals(FieldName, StringComparison.CurrentCultureIgnoreCase);
                    });
                    if (field != null)
                    {
                        fieldID = field.FieldID;
                    }
                }
                catch (Exception exception)
                {
                    Error.WriteError(exception);
                }
            }
            if (fun.pnumeric(fieldID))
            {
                try
                {
                    ModelField field2 = all.Find(delegate (ModelField f) {
                        // int.Parse runs inside the predicate, and fieldID has already passed
                        // fun.pnumeric; a parse failure is caught and logged.
                        return (f.FieldType == "posttime") && (f.ParentID == int.Parse(fieldID));
                    });
                    if (field2 != null)
                    {
                        str2 = field2.FieldName;
                    }
                }
                catch (Exception exception2)
                {
                    Error.WriteError(exception2);
                }
            }
            return str2;
        }

        /// <summary>
        /// Returns every field except textarea and editor ones. They are sorted by IsBaseInfo
        /// ascending, the reverse of GetModelPosid, so 0 comes before 1, then by OrderID, then by
        /// numeric FieldID.
        /// </summary>
        public static List<ModelField> GetModelFileID(string modelID)
        {
            List<ModelField> list = new List<ModelField>();
            try
            {
                list = Model_Field.GetModel_Field(modelID, "");
                list = list.FindAll(delegate (ModelField f) {
                    return (f.FieldType != "textarea") && (f.FieldType != "editor");
                });
                list.Sort(delegate (ModelField f1, ModelField f2) {
                    int num = f1.IsBaseInfo.CompareTo(f2.IsBaseInfo);
                    if (num == 0)
                    {
                        num = f1.OrderID.CompareTo(f2.OrderID);
                        if (num == 0)
                        {
                            num = int.Parse(f1.FieldID).CompareTo(int.Parse(f2.FieldID));
                        }
                    }
                    return num;
                });
            }
            catch (Exception exception)
            {
                Error.WriteError(exception);
            }
            return list;
        }

        /// <summary>
        /// Joins the bracketed column names of system or enabled fields, minus the id, adduser,
        /// modiuser and updatetime types, into a list such as "[Title],[Pic]". An empty list gives
        /// "".
        /// </summary>
        public static string SelectString(List<ModelField> mfl)
        {
            StringBuilder builder = new StringBuilder();
            try
            {
                foreach (ModelField field in mfl)
                {
                    if ((field.IsSys == 1) || (field.IsDisable == 0))
                    {
                        if (!field.FieldType.Equals("id") && !field.FieldType.Equals("adduser") && !field.FieldType.Equals("modiuser") && !field.FieldType.Equals("updatetime"))
                        {
                            builder.Append("[" + field.FieldName + "],");
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Error.WriteError(exception);
            }
            return builder.ToString().TrimEnd(new char[] { ',' });
        }

        /// <summary>
        /// Returns a comma-terminated list of field type names for the model and its type. It
        /// starts with the model's own url, title, order, template and isaudit fields, then appends
        /// names by type. Duplicates can occur: a Form model with a title field yields "title," and
        /// later "title," again. Errors while reading fields are swallowed, and the type rules
        /// below still apply.
        /// </summary>
        public static string NoField(string ModelID, ModelTypeEnum Type, string ModelNameOption)
        {
            StringBuilder builder = new StringBuilder();
            try
            {
                foreach (ModelField field in Model_Field.GetModel_Field(ModelID, ""))
                {
                    switch (field.FieldType)
                    {
                        case "url":
                            builder.Append("url,");
                            break;
                        case "title":
                            builder.Append("title,");
                            break;
                        case "order":
                            builder.Append("order,");
                            break;
                        case "template":
                            builder.Append("template,");
                            break;
                        case "isaudit":
                            builder.Append("isaudit,");
                            break;
                    }
                }
            }
            catch (Exception)
            {
            }
            // openmodel is added when no ModelNameOption is given, or for Special, Form and
            // Comment models.
            if ((((ModelNameOption.Length == 0) || Type.Equals(ModelTypeEnum.Special)) || Type.Equals(ModelTypeEnum.Form)) || Type.Equals(ModelTypeEnum.Comment))
            {
                builder.Append("openmodel,");
            }
            // Every type but Content gets template and url.
            if (!Type.Equals(ModelTypeEnum.Content))
            {
                builder.Append("template,url,");
            }
            // Form and Comment models add a long fixed set, including editor, filelist and
            // openmodel.
            if (Type.Equals(ModelTypeEnum.Form) || Type.Equals(ModelTypeEnum.Comment))
            {
                builder.Append("author,keyword,url,title,order,style,template,filelist,googlemap,fieldcall,openmodel,editor,classify,");
            }
            return builder.ToString();
        }

        /// <summary>
        /// Deletes every index ReadIndex reports on TableName when FileType is empty or names one
        /// of the listed types between commas. For example, ",title,hits," triggers it, but "title"
        /// without commas does not. A null FileType throws at ToLower before the empty check.
        /// </summary>
        public static void DelDefaultIndex(string TableName, string FileType)
        {
            FileType = FileType.ToLower();
            if ((((string.IsNullOrEmpty(FileType) || FileType.Contains(",catid,")) || (FileType.Contains(",template,") || FileType.Contains(",title,"))) || ((FileType.Contains(",pic,") || FileType.Contains(",hits,")) || (FileType.Contains(",adduser,") || FileType.Contains(",modiuser,")))) || (((FileType.Contains(",addtime,") || FileType.Contains(",updatetime,")) || (FileType.Contains(",posid,") || FileType.Contains(",isaudit,"))) || FileType.Contains(",url,") || FileType.Contains(",status,") || FileType.Contains(",isdel,") || FileType.Contains(",posttime,")))
            {
                DataBase base2 = new DataBase();
                foreach (TableIndex index in base2.ReadIndex(TableName))
                {
                    base2.DeleteIndex(TableName, index.Name);
                }
                base2.Dispose();
            }
        }

        /// <summary>
        /// Rebuilds two composite indexes from the model's fields when FileType is empty or names a
        /// listed type between commas. With fields catid "ClassID", addtime "AddTime", title
        /// "Title" and status "Status" in that order, str is "[ClassID] asc,[AddTime] asc,[Status]
        /// desc,[id] asc" and str2 is "[Title]". str3 is "[ClassID],[id] asc" and str4 is
        /// "[AddTime],[Title]".
        /// </summary>
        public static void CreateDefaultIndex(string modelID, ModelTypeEnum Type, string FileType)
        {
            FileType = FileType.ToLower();
            if ((((string.IsNullOrEmpty(FileType) || FileType.Contains(",catid,")) || (FileType.Contains(",template,") || FileType.Contains(",title,"))) || (((FileType.Contains(",pic,") || FileType.Contains(",hits,")) || (FileType.Contains(",adduser,") || FileType.Contains(",modiuser,"))) || ((FileType.Contains(",addtime,") || FileType.Contains(",updatetime,")) || ((FileType.Contains(",isaudit,") || FileType.Contains(",status,")) || (FileType.Contains(",isdel,") || FileType.Contains(",posid,")))))) || (FileType.Contains(",isaudit,") || FileType.Contains(",url,")))
            {
                string str = "";
                string str2 = "";
                string str3 = "";
                string str4 = "";
                string tableName = "";
                FieldMessage info = new FieldMessage();
                tableName = Model.GetModelTableName(modelID);
                // An empty table name from GetModelTableName leaves all indexes untouched.
                if (tableName.Length > 0)
                {
                    List<ModelField> list = Model_Field.GetModel_Field(modelID, "");
                    if (list.Count > 0)
                    {
                        foreach (ModelField field in list)
                        {
                            // str and str3 collect columns with sort directions, while str2 and
                            // str4 collect plain column lists passed as AddMdbIndex's last
                            // argument. Column order follows the field list order.
                            switch (field.FieldType)
                            {
                                case "catid":
                                    str = str + "[" + field.FieldName + "] asc,";
                                    str3 = str3 + "[" + field.FieldName + "],";
                                    break;
                                case "updatetime":
                                case "addtime":
                                case "hits":
                                    str = str + "[" + field.FieldName + "] asc,";
                                    str4 = str4 + "[" + field.FieldName + "],";
                                    break;
                                case "template":
                                case "url":
                                case "modiuser":
                                case "adduser":
                                case "pic":
                                case "title":
                                    str2 = str2 + "[" + field.FieldName + "],";
                                    str4 = str4 + "[" + field.FieldName + "],";
                                    break;
                                case "isdel":
                                case "status":
                                case "isaudit":
                                case "posttime":
                                    str = str + "[" + field.FieldName + "] desc,";
                                    break;
                            }
                        }
                        // The view index is built only when both lists have entries. The old index
                        // of the same name is deleted first so the add does not clash, and "[id]
                        // asc" closes the sorted list.
                        if ((str.Length > 0) && (str2.Length > 0))
                        {
                            str = str + "[id] asc";
                            str2 = str2.TrimEnd(new char[] { ',' });
                            info.DeleteMdbIndex(tableName, tableName + "_ViewIndex");
                            info.AddMdbIndex(tableName, tableName + "_ViewIndex", str, str2);
                            // Types that have a special table get the same index on the "_Special"
                            // table.
                            if (Model.IsExistSpecial(Type))
                            {
                                info.DeleteMdbIndex(tableName + "_Special", tableName + "_Special_ViewIndex");
                                info.AddMdbIndex(tableName + "_Special", tableName + "_Special_ViewIndex", str, str2);
                            }
                        }
                        // The second index sorts on the catid columns plus id, and it needs at
                        // least one catid field and one plain column to be built.
                        if ((str3.Length > 0) && (str4.Length > 0))
                        {
                            str3 = str3 + "[id] asc";
                            str4 = str4.TrimEnd(new char[] { ',' });
                            info.DeleteMdbIndex(tableName, tableName + "_ViewIndex_ClassID_ID");
                            info.AddMdbIndex(tableName, tableName + "_ViewIndex_ClassID_ID", str3, str4);
                            if (Model.IsExistSpecial(Type))
                            {
                                info.DeleteMdbIndex(tableName + "_Special", tableName + "_Special_ViewIndex_ClassID_ID");
                                info.AddMdbIndex(tableName + "_Special", tableName + "_Special_ViewIndex_ClassID_ID", str3, str4);
                            }
                        }
                    }
                }
            }
        }
    }
}
