/*
 * Converts stored field values into display text for spreadsheet export. It also packs a content
 * model, with its fields, layouts and sort settings, into a zip of XML tables, and unpacks such a
 * zip into a new model. SetRealFieldValue is called for each cell with the DataRow and, in obj,
 * the export field settings followed by the model's field list. It maps stored option values to
 * their texts, rendering label HTML when the options are dynamic. Export_Model has
 * Export_ModelChild write each table into a temporary folder, adds a manifest, zips the folder and
 * deletes it. Import_Model unzips into a timestamped folder, creates the model and fields,
 * rewrites old field IDs in layouts and sorts to the new IDs, and deletes the folder in every
 * case.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Base.Conn;
using Base.Fun;
using Web.Language;
using Web.UI.Admin.System;

using Base.IO;
using System.Data;
using Web.UI.Html;
using System.Web;
namespace Web.UI.Admin.Content
{
    /// <summary>
    /// 前台模型数据操作非静态类,（需要实例化）;
    /// </summary>
    public partial class Model_Field
    {

        public delegate bool GetModelNameDelegate(Web.Model.Admin.Content.Model_Field f);

        /// <summary>
        /// 把字段保存的值转换为显示的文本
        /// </summary>
        public static string SetRealFieldValue(int ColumnIndex, DataRow dr, string ColumnName, string ColumnValue, Database db, params object[] obj)
        {
            #region
            // Conversion only runs when extra arguments are given and the cell is non-empty;
            // otherwise the stored value is returned as it is.
            if (obj != null && obj.Length > 0 && ColumnValue.Length > 0)
            {
                // obj[0] should hold the export field settings and obj[1] the model's field
                // definitions. If either cast gives null or either list is empty, the value passes
                // through unchanged.
                List<Web.Model.Admin.Content.Model_FieldExcel> Model_FieldExcelList = obj[0] as List<Web.Model.Admin.Content.Model_FieldExcel>;
                List<Web.Model.Admin.Content.Model_Field> Model_FieldList = obj[1] as List<Web.Model.Admin.Content.Model_Field>;
                if (Model_FieldExcelList != null && Model_FieldList != null && Model_FieldExcelList.Count > 0 && Model_FieldList.Count > 0)
                {
                    // Settings are matched by column name, and a column with no entry keeps its
                    // raw value.
                    Web.Model.Admin.Content.Model_FieldExcel model_FieldExcel = Model_FieldExcelList.Find(mfe => mfe.FieldName == ColumnName);
                    if (model_FieldExcel != null)
                    {
                        // FieldType selects how the stored value is decoded, and any type not
                        // listed is returned as stored.
                        switch (model_FieldExcel.FieldType)
                        {
                            case "options":
                            case "classify":
                                List<Web.Model.Admin.Content.Model_FieldOption.Option> OptionList = new List<Web.Model.Admin.Content.Model_FieldOption.Option>();
                                // Static settings carry a prebuilt option list. Otherwise the
                                // options are produced at export time from the field's parameter
                                // string.
                                if (model_FieldExcel.IsStatic)
                                {
                                    OptionList = model_FieldExcel.FieldValue_Option;
                                }
                                else
                                {/*如果是 动态调用*/
                                    // Parameters are pipe-separated. Slot 0 holds the label HTML
                                    // that produces the options. Slot 6, when present and numeric,
                                    // holds the ID of a related field whose value in this row is
                                    // passed to that HTML.
                                    string[] parametersArr = model_FieldExcel.MF.Parameters.Split('|');//字段属性参数
                                    #region 取得当前预览文章或WAP终端文章的关系字段ID 关系字段的参数
                                    string ShowFieldName = "";  //SQL查询的女一个字段名
                                    string ShowFieldValue = ""; //这个字段值

                                    // The predicate reads parametersArr[6] only when Find calls
                                    // it, and Find is only called after the length check below.
                                    Predicate<Web.Model.Admin.Content.Model_Field> getModelNameDelegate = delegate(Web.Model.Admin.Content.Model_Field f) { return f.FieldID == parametersArr[6]; };
                                    if (parametersArr.Length >= 7 && fun.pnumeric(parametersArr[6]))
                                    {
                                        Web.Model.Admin.Content.Model_Field model_Field = Model_FieldList.Find(getModelNameDelegate);
                                        if (model_Field != null)
                                        {
                                            ShowFieldName = model_Field.FieldName;
                                            // The related field's value in this row is read with a
                                            // default taken from that field's own parameters: slot
                                            // 2 for options fields and slot 0 for the others.
                                            ShowFieldValue = GetFieldValue(dr, model_Field.FieldName, model_Field.FieldType, model_Field.FieldType == "options"
                                                   ? GetShowTextDefaultValue(model_Field.Parameters.Split('|')[2])
                                                   : GetShowTextDefaultValue(model_Field.Parameters.Split('|')[0]));
                                        }
                                    }
                                    #endregion
                                    // Slot 0 is run as label HTML with a query string of the form
                                    // name=value, URL-encoded, so the option list can depend on
                                    // the related field. With no related field an empty query is
                                    // passed.
                                    parametersArr[0] = VelbeVioHtml.RunLabelHtml(fun.FNoSql(parametersArr[0]), !string.IsNullOrEmpty(ShowFieldName)
                                                            ? (ShowFieldName + "=" + HttpUtility.UrlEncode(ShowFieldValue)) : "");//如果自定义HTML标签里面调用了 标签表内容
                                    bool IsGroup = false;
                                    // IsGroup is needed by the signature, but only the returned
                                    // list is used here.
                                    OptionList = Web.UI.Admin.Content.Model_FieldOption.Option.CreateModel(parametersArr[0], ref IsGroup);
                                }
                                // When no option list is available, the raw stored value is kept.
                                // When the list exists but nothing matches, the cell becomes
                                // empty.
                                if (OptionList != null && OptionList.Count > 0)
                                {
                                    // Stored values are comma-separated, and wrapping both sides
                                    // in commas makes "1" match only a whole item, never "11".
                                    // Example: ColumnValue "1,3" with options 1→A, 2→B, 3→C gives
                                    // "A,C". The output follows the option list's order, and
                                    // values that have no option are dropped.
                                    var RealOptionList = OptionList.FindAll(op => ("," + ColumnValue + ",").Contains("," + op.Value + ","));
                                    StringBuilder str = new StringBuilder();
                                    foreach (var o in RealOptionList)
                                    {
                                        str.Append(o.Text + ",");
                                    }
                                    ColumnValue = str.ToString().Trim(',');
                                }
                                break;
                            case "intelligent":
                                List<Web.Model.Admin.Content.Model_FieldOption.Intelligent> intelligentList = new List<Web.Model.Admin.Content.Model_FieldOption.Intelligent>();
                                if (model_FieldExcel.IsStatic)
                                {
                                    intelligentList = model_FieldExcel.FieldValue_Intelligent;
                                }
                                else
                                {/*如果是 动态调用*/
                                    string[] parametersArr = model_FieldExcel.MF.Parameters.Split('|');//字段属性参数

                                    #region 取得当前文章编辑页面的关系字段ID 关系字段的参数
                                    string ChangeFieldName = "";    //关系字段名
                                    string ChangeFieldValue = "";   //这个关系字段值
                                    // For intelligent fields, slot 2 holds the label HTML and slot
                                    // 5 the related field ID. Missing slots fall back to empty
                                    // strings, and empty HTML leaves the list empty, so the raw
                                    // value is kept.
                                    string htmlStr = parametersArr.Length >= 3 ? parametersArr[2] : "";//自定义HTML标签
                                    string ChangeFieldID = parametersArr.Length >= 6 ? parametersArr[5] : "";//export表格调用了什么动态数据，要去数据库实时找这个字段的值
                                    Predicate<Web.Model.Admin.Content.Model_Field> getModelNameDelegate = delegate(Web.Model.Admin.Content.Model_Field f) { return f.FieldID == ChangeFieldID; };
                                    if (htmlStr.Length > 0)
                                    {
                                        if (fun.pnumeric(ChangeFieldID))
                                        {
                                            // The related field is found by ID among the model's
                                            // fields; if no field has that ID, only v is passed to
                                            // the HTML.
                                            Web.Model.Admin.Content.Model_Field model_Field = Model_FieldList.Find(getModelNameDelegate);
                                            if (model_Field != null)
                                            {
                                                ChangeFieldName = model_Field.FieldName;
                                                ChangeFieldValue = GetFieldValue(dr, model_Field.FieldName, model_Field.FieldType, model_Field.FieldType == "options"
                                                       ? GetShowTextDefaultValue(model_Field.Parameters.Split('|')[2])
                                                       : GetShowTextDefaultValue(model_Field.Parameters.Split('|')[0]));
                                            }
                                        }
                                        // The HTML receives v=<encoded cell value> plus the
                                        // related field's name=value, so it can return just the
                                        // entries for this cell. Its output is a comma-separated
                                        // run of JSON objects.
                                        htmlStr = VelbeVioHtml.RunLabelHtml(fun.FNoSql(htmlStr), "v=" + HttpUtility.UrlEncode(ColumnValue) + "&" + (!string.IsNullOrEmpty(ChangeFieldName)
                                                               ? (ChangeFieldName + "=" + HttpUtility.UrlEncode(ChangeFieldValue)) : ""));//如果自定义HTML标签里面调用了 标签表内容
                                        if (htmlStr.Length > 0)
                                        {
                                            // Leading and trailing commas are trimmed so that the
                                            // bracket-wrapped text parses as a JSON array.
                                            intelligentList = Web.UI.Admin.Content.Model_FieldOption.Intelligent.ToModel(htmlStr.Trim(','));
                                        }
                                    }
                                    #endregion
                                }
                                if (intelligentList != null && intelligentList.Count > 0)
                                {
                                    // Whole-item matching works the same as for options, but
                                    // matches on value and outputs name. Example: "2" with the
                                    // entry {value "2", name "Two"} gives "Two".
                                    var RealintelligentList = intelligentList.FindAll(i => ("," + ColumnValue + ",").Contains("," + i.value + ","));
                                    StringBuilder str = new StringBuilder();
                                    foreach (var o in RealintelligentList)
                                    {
                                        str.Append(o.name + ",");
                                    }
                                    ColumnValue = str.ToString().Trim(',');
                                }
                                break;
                            case "htmlnojoin":/*如果是group独立设置，HTML模式样式*/
                                // Only static settings are converted; a dynamic htmlnojoin cell is
                                // returned as stored.
                                if (model_FieldExcel.IsStatic)
                                {
                                    List<Web.Model.Admin.Content.Model_FieldOption.HtmlnoJoin> Model_FieldExcelHtmlnoJoinlist = model_FieldExcel.FieldValue_HtmlnoJoin;
                                    if (Model_FieldExcelHtmlnoJoinlist != null && Model_FieldExcelHtmlnoJoinlist.Count > 0)
                                    {
                                        Predicate<Web.Model.Admin.Content.Model_FieldOption.Option> findItemDelegate = null;
                                        // The stored value holds one segment per part of the
                                        // field's HTML layout, separated by a comma padded with
                                        // spaces. Segment i belongs to the i-th layout part.
                                        string[] str1Arr = global::System.Text.RegularExpressions.Regex.Split(ColumnValue, "  ,   ");
                                        int Html_i = 0;
                                        string[] parametersArr = model_FieldExcel.MF.Parameters.Split('|');
                                        // Slot 0 of the parameters is a comma-separated run of
                                        // JSON layout parts, wrapped in brackets so it parses as
                                        // an array.
                                        List<Web.Model.Admin.Model.Model_Field_HtmlJson> Model_Field_HtmlJsonlist = JsonHelper.ParseFormJson<List<Web.Model.Admin.Model.Model_Field_HtmlJson>>("[" + fun.FNoSql(parametersArr[0]) + "]");
                                        // dictionary maps a part's Other1 name to {part index,
                                        // selected value}. A later part whose Other2 names that
                                        // part filters its options by that value's group, so the
                                        // naming part must come before the part that refers to it.
                                        Dictionary<string, string[]> dictionary = new Dictionary<string, string[]>();
                                        StringBuilder htmlStringBuilder = new StringBuilder();
                                        foreach (Web.Model.Admin.Model.Model_Field_HtmlJson m in Model_Field_HtmlJsonlist)
                                        {
                                            switch (m.Type)
                                            {
                                                // Type "0" is a choice part. Its option list is
                                                // looked up by position Html_i, and the stored
                                                // segment is converted to that option's text.
                                                case "0":
                                                    var html_Item = Model_FieldExcelHtmlnoJoinlist.Find(hj => hj.I == Html_i);
                                                    if (html_Item != null)
                                                    {
                                                        List<Web.Model.Admin.Content.Model_FieldOption.Option> html_OptionList = html_Item.OptionList;
                                                        #region 取得当前排版内容标记指定的关系字段ID 关系字段的参数
                                                        if (!string.IsNullOrEmpty(m.Other2) && html_Item.IsGroup)
                                                        {
                                                            string ChangeFieldValue = "";   //这个关系字段值
                                                            if (dictionary.ContainsKey(HttpUtility.UrlDecode(m.Other2)))
                                                            {
                                                                ChangeFieldValue = dictionary[HttpUtility.UrlDecode(m.Other2)][1];
                                                            }
                                                            // Keeps the options whose group is among the
                                                            // referenced part's comma-separated value, or is
                                                            // "All". If the referenced name was never recorded,
                                                            // ChangeFieldValue stays empty, and only options
                                                            // with group "All" or an empty group remain.
                                                            html_OptionList = html_OptionList.FindAll(o => ("," + ChangeFieldValue + ",").Contains("," + o.Group + ",") || o.Group == "All");
                                                        }
                                                        #endregion
                                                        if (html_OptionList.Count > 0)
                                                        {

                                                            // A part whose option list is empty after filtering
                                                            // records nothing and appends nothing.
                                                            if (!string.IsNullOrEmpty(m.Other1) && !dictionary.ContainsKey(HttpUtility.UrlDecode(m.Other1)))
                                                            {
                                                                // The first part using an Other1 name records its
                                                                // value, and duplicate names keep that first entry.
                                                                // When the cell has no segment for this part, the
                                                                // first remaining option's value is recorded
                                                                // instead.
                                                                dictionary.Add(HttpUtility.UrlDecode(m.Other1), new string[] { Html_i.ToString(), (str1Arr.Length > Html_i ? str1Arr[Html_i].Trim() : (html_OptionList[0].Value)) });
                                                            }
                                                            if (str1Arr.Length > Html_i)
                                                            {
                                                                // The delegate runs at once inside Find, so it sees
                                                                // the current Html_i.
                                                                findItemDelegate = delegate(Web.Model.Admin.Content.Model_FieldOption.Option o) { return (o.Value == str1Arr[Html_i].Trim()); };
                                                                var OptionItem = html_OptionList.Find(findItemDelegate);
                                                                // A segment with no matching option is written as a
                                                                // blank item followed by a comma.
                                                                htmlStringBuilder.Append(OptionItem != null ? (OptionItem.Text + ",") : " ,");
                                                            }
                                                            else
                                                            {
                                                                htmlStringBuilder.Append(" ,");
                                                            }
                                                        }
                                                    }
                                                    break;
                                                default:
                                                    // Any other part type copies its raw segment, or an
                                                    // empty item when the cell has fewer segments than
                                                    // there are parts.
                                                    htmlStringBuilder.Append(((str1Arr.Length > Html_i ? str1Arr[Html_i] : "")) + ",");
                                                    break;
                                            }
                                            // Html_i advances for every layout part, choice or
                                            // not, so it stays aligned with both the segments and
                                            // the static option positions.
                                            Html_i++;
                                        }
                                        // Only trailing commas are removed, so blank leading items
                                        // remain.
                                        ColumnValue = htmlStringBuilder.ToString().TrimEnd(',');
                                    }
                                }
                                break;
                            case "custom":/*或自定义排序*/
                                List<Web.Model.Admin.Content.Model_FieldOption.HtmlnoJoin> CustomHtmlnoJoinlist = model_FieldExcel.FieldValue_HtmlnoJoin;
                                if (CustomHtmlnoJoinlist != null && CustomHtmlnoJoinlist.Count > 0)
                                {
                                    // Custom cells are comma-separated values resolved against the
                                    // first settings entry's options, keeping the cell's order.
                                    // Example: "3,1" with 1→A, 3→C gives "C,A", and unknown values
                                    // are dropped.
                                    string[] CustomValueArr = ColumnValue.Split(',');
                                    List<Web.Model.Admin.Content.Model_FieldOption.Option> CustomOptionList = CustomHtmlnoJoinlist[0].OptionList;
                                    ColumnValue = "";
                                    for (int i = 0; i < CustomValueArr.Length; i++)
                                    {
                                        // The predicate captures i but runs immediately inside
                                        // Find, so each call sees the current index.
                                        Predicate<Web.Model.Admin.Content.Model_FieldOption.Option> findItemDelegate = delegate(Web.Model.Admin.Content.Model_FieldOption.Option o1) { return o1.Value == CustomValueArr[i]; };
                                        var OptionItem = CustomOptionList.Find(findItemDelegate);
                                        if (OptionItem != null)
                                        {
                                            ColumnValue = ColumnValue + OptionItem.Text + ",";
                                        }
                                    }
                                    ColumnValue = ColumnValue.TrimEnd(',');
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
            return ColumnValue;
            #endregion
        }

        /// <summary>
        /// Unpacks an exported model zip, given as a path relative to the site root. It creates a
        /// new model of the requested type with a table named from tableName, then adds its fields,
        /// layouts and sort settings. Returns the new model ID, or an empty string with ErrMess set
        /// when a check fails. Exceptions are caught and reported through ErrMess.
        /// </summary>
        public static string Import_Model(string tableName, string ModelFilePath, string Type, ref string ErrMess)
        {
            string ModelResult = "";
            string root = Management.RealDirectory();
            // Each import unpacks into its own timestamped folder under Template/, which the
            // finally block removes.
            string WebTemplatePath = root + ("Template/" + DateTime.Now.ToString("yyyyMMddHHmmss") + "/");
            try
            {
                ZipClass zipclass = new ZipClass();
                zipclass.UnZipFile(root + ModelFilePath, WebTemplatePath, "", true);
                // The model and field tables and their schemas are required. Layout and sort files
                // are optional and are handled only when both the data file and the schema exist.
                if (Base.IO.File.isexist(WebTemplatePath + "Model.xml")
                    && Base.IO.File.isexist(WebTemplatePath + "Model_Schema.xml")
                    && Base.IO.File.isexist(WebTemplatePath + "Field.xml")
                    && Base.IO.File.isexist(WebTemplatePath + "Field_Schema.xml")
                    )
                {
                    Web.BLL.Admin.Content.Model Model_BLL = new Web.BLL.Admin.Content.Model();
                    // The model schema and data files are read back into model records.
                    List<Web.Model.Admin.Content.Model> list = Model_BLL.ReadTableFileNameToModel(WebTemplatePath + "Model_Schema.xml", WebTemplatePath + "Model.xml");
                    if (list.Count > 0)
                    {
                        // Only the first model row is used. Its type must equal the requested
                        // Type, compared as the enum's integer text.
                        if (((int)list[0].Type).ToString() != Type)
                        {
                            ErrMess = Web.Language.Language.getKeyValue("要导入的模型类型与现在新建的类型不同。");
                        }
                        else
                        {
                            Model Model_Web = new Model();
                            // The exported ID and file name are cleared so the new record does not
                            // carry the source model's values.
                            list[0].ModelID = "0";
                            list[0].FileName = "";
                            // The table prefix depends on the type: Form, User, or plain VelbeVio_.
                            if (Type.Equals(((int)Web.Model.Admin.Content.Model.TypeEnum.Form).ToString()))
                            {
                                list[0].TableName = "VelbeVio_Form_" + tableName;
                            }

                            else if (Type.Equals(((int)Web.Model.Admin.Content.Model.TypeEnum.User).ToString()))
                            {
                                list[0].TableName = "VelbeVio_User_" + tableName;
                            }
                            else
                            {
                                list[0].TableName = "VelbeVio_" + tableName;
                            }
                            //先验证表是否存在，存在则不复制
                            if (!Model_Web.IsExistTableName(list[0]))
                            {
                                // Add's result is taken as the new model ID. A non-numeric result
                                // is reported as a failure, and no fields, layouts or sorts are
                                // imported.
                                ModelResult = Model_Web.Add(list[0]);
                                if (!fun.pnumeric(ModelResult))
                                {
                                    ErrMess = Web.Language.Language.getKeyValue("错误，添加模型失败。");
                                }
                                else
                                {
                                    //保存 模型字段 前增加引用
                                    Web.BLL.Admin.Content.Model_Field Model_Field_BLL = new Web.BLL.Admin.Content.Model_Field();
                                    List<Web.Model.Admin.Content.Model_Field> Model_Field_List = Model_Field_BLL.ReadTableFileNameToModel(WebTemplatePath + "Field_Schema.xml", WebTemplatePath + "Field.xml");
                                    // Creates the fields under the new model and returns a map
                                    // from each exported field ID to its new ID, used below to
                                    // rewrite references.
                                    Dictionary<string, string> Dictionary_FieldIDReplace = CreateFieldFromModel(ModelResult, (Web.Model.Admin.Content.Model.TypeEnum)(int.Parse(Type)), Model_Field_List);



                                    //替换 Content 字段文件是 {整数},,{整数},,{整数} 
                                    if (Base.IO.File.isexist(WebTemplatePath + "Layout.xml") && Base.IO.File.isexist(WebTemplatePath + "Layout_Schema.xml"))
                                    {
                                        Web.BLL.Admin.Content.Model_Layout Model_Layout_DAL = new Web.BLL.Admin.Content.Model_Layout();
                                        List<Web.Model.Admin.Content.Model_Layout> Model_Layout_List = Model_Layout_DAL.ReadTableFileNameToModel(WebTemplatePath + "Layout_Schema.xml", WebTemplatePath + "Layout.xml");
                                        for (int i = 0; i < Model_Layout_List.Count; i++)
                                        {
                                            // Each layout is bound to the new model before its
                                            // content is rewritten and saved.
                                            Model_Layout_List[i].ModelID = ModelResult;

                                            foreach (string k in Dictionary_FieldIDReplace.Keys)
                                            {
                                                // Layout content names fields in two forms, a JSON
                                                // Content value ending in a pipe and an XML field
                                                // element, and both are rewritten. The delimiters
                                                // around each ID stop ID 1 from matching inside 12.
                                                Model_Layout_List[i].Content = Model_Layout_List[i].Content.Replace(("Content\":\"" + k + "|"), ("Content\":\"" + Dictionary_FieldIDReplace[k] + "|"));
                                                Model_Layout_List[i].Content = Model_Layout_List[i].Content.Replace((">" + k + "</field>"), (">" + Dictionary_FieldIDReplace[k] + "</field>"));
                                            }
                                            // Each layout is saved on its own once its references
                                            // point to the new field IDs.
                                            Web.UI.Admin.Content.Model_Layout.SaveLayoutOnModel(Model_Layout_List[i]);
                                        }
                                    }
                                    if (Base.IO.File.isexist(WebTemplatePath + "Sort.xml") && Base.IO.File.isexist(WebTemplatePath + "Sort_Schema.xml"))
                                    {
                                        Web.BLL.Admin.Content.Model_Sort Model_Sort_BLL = new Web.BLL.Admin.Content.Model_Sort();
                                        List<Web.Model.Admin.Content.Model_Sort> Model_Sort_List = Model_Sort_BLL.ReadTableFileNameToModel(WebTemplatePath + "Sort_Schema.xml", WebTemplatePath + "Sort.xml");
                                        string newSortField1 = "";
                                        string newSortField2 = "";
                                        Model_Sort Model_Web_Sort = new Model_Sort();
                                        for (int i = 0; i < Model_Sort_List.Count; i++)
                                        {
                                            Model_Sort_List[i].ModelID = ModelResult;
                                            // Sort columns are comma-separated field ID lists, and
                                            // padding them with commas allows whole-item
                                            // replacement. Example: Column1 "3,5" with the map
                                            // 3→12, 5→14 becomes ",12,14,", then "12,14" after
                                            // trimming.
                                            newSortField1 = "," + Model_Sort_List[i].Column1 + ",";
                                            newSortField2 = "," + Model_Sort_List[i].Column2 + ",";
                                            foreach (string k in Dictionary_FieldIDReplace.Keys)
                                            {
                                                newSortField1 = newSortField1.Replace("," + k + ",", "," + Dictionary_FieldIDReplace[k] + ",");
                                                newSortField2 = newSortField2.Replace("," + k + ",", "," + Dictionary_FieldIDReplace[k] + ",");

                                            }
                                            Model_Sort_List[i].Column1 = newSortField1.Trim(',');
                                            Model_Sort_List[i].Column2 = newSortField2.Trim(',');
                                            // Each sort row is added as soon as it has been
                                            // rewritten.
                                            Model_Web_Sort.Add(Model_Sort_List[i]);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // The message template receives the prefixed table name that
                                // already exists.
                                ErrMess = String.Format(Web.Language.Language.getKeyValue("错误：表已经存在。"), list[0].TableName);
                            }
                        }
                    }
                }
                else
                {
                    // Reached when any of the four required XML files is missing from the archive.
                    ErrMess = Web.Language.Language.getKeyValue("错误：文件信息不全。");
                }
            }
            catch (Exception er)
            {
                ErrMess = er.Message;
            }
            finally
            {
                // Runs after success, handled errors and exceptions alike, so no unpacked files
                // are left behind.
                Dir.DelDir(WebTemplatePath);
            }

            // Holds Add's result when that step was reached, otherwise an empty string.
            return ModelResult;
        }
        /// <summary>
        /// 导深度出模型
        /// </summary>
        /// <param name="ModelID"></param>
        /// <returns></returns>
        public static string Export_Model(string ModelID)
        {
            // Builds the export under Template/System/Model/Export_<ModelID>/, writes the tables
            // and a manifest listing them, and zips that folder. Returns the zip path, or an empty
            // string if compression fails.
            string root = Management.RealDirectory();
            string WebTemplatePath = root + "/Template/System/Model/";
            string TemPath = WebTemplatePath + ("Export_" + ModelID + "/");
            Dir.CheckDir(TemPath);
            StringBuilder strTxt = new StringBuilder();
            // Manifest header; Export_ModelChild appends the name, description and file list
            // before the closing tag is added.
            strTxt.Append("<?xml version=\"1.0\"?>\r\n");
            strTxt.Append("<model>\r\n");
            strTxt.Append("    <copyright>VelbeVio</copyright>\r\n");
            strTxt.Append("    <createtime>" + DateTime.Now.ToString() + "</createtime>\r\n");
            #region 模型表，字段表，自定义排版表，自定义排序表
            Export_ModelChild(root, WebTemplatePath, TemPath, ModelID, ref strTxt);
            #endregion
            strTxt.Append("</model>");
            // The manifest file name comes from the language resource, so it follows the site
            // language.
            File.createfile(strTxt.ToString(), TemPath + Web.Language.Language.getKeyValue("模型导出文件名") + ".xml");//写入模型的根引用文件
            ZipClass zipclass = new ZipClass();
            string zipmodel = WebTemplatePath + "VelbeVio_ModelExport_" + ModelID + ".zip";
            // A zip left by an earlier export of the same model is deleted first, so Compress
            // writes a fresh archive.
            File.DelFileNoDir(zipmodel);//删除 压缩包原来存在值
            // The folder path is passed to Compress in backslash form.
            if (!zipclass.Compress(new List<string>{TemPath.Replace("/", "\\")}, zipmodel))
            {
                zipmodel = "";
            }
            // The temporary folder is removed whether or not compression succeeded; only the zip
            // stays.
            Dir.DelDir(TemPath);////删除 模板原来存在值
            return zipmodel;
        }
        /// <summary>
        /// Writes each of the model's tables as an XML data file plus schema into CreatePath, and
        /// appends the manifest's name, description and file list to str. When ModelID matches no
        /// model, nothing further is written, and the manifest keeps only its header.
        /// </summary>
        private static void Export_ModelChild(string WebPath, string TemPath, string CreatePath, string ModelID, ref StringBuilder str)
        {
            #region 模型ID为model_id
            Web.BLL.Admin.Content.Model Model_BLL = new Web.BLL.Admin.Content.Model();
            DataTable dt = Model_BLL.Content_ModelListDataTable(SiteInfo.CacheTime);
            bool Isexit = false;
            string ModelName = "";
            string Description = "";
            // The cached model list is filtered to the requested ID with a DataView row filter,
            // then copied into a new table for writing.
            DataView dv = new DataView(dt, "ModelID=" + ModelID, "", DataViewRowState.CurrentRows);
            if (dv != null)
            {
                dt = dv.ToTable();
                if (dt.Rows.Count > 0)
                {
                    // The display name carries the table name in brackets, for example
                    // "News[VelbeVio_News]".
                    ModelName = dt.Rows[0]["ModelName"].ToString() + "[" + dt.Rows[0]["TableName"].ToString() + "]";
                    Description = dt.Rows[0]["Description"].ToString();
                    // The table name set before WriteXml becomes the element name in the file.
                    dt.TableName = "Model";
                    dt.WriteXml(CreatePath + "Model.xml");
                    dt.WriteXmlSchema(CreatePath + "Model_Schema.xml");
                    // Isexit gates everything below, so an unknown ID produces no file list.
                    Isexit = true;
                }
            }
            dt.Dispose();
            #endregion
            if (Isexit)
            {
                // The name and description pass through fun.NoSql before being placed in the
                // manifest text.
                str.Append("    <name>" + fun.NoSql(ModelName) + "</name>\r\n");
                str.Append("    <description>" + fun.NoSql(Description) + "</description>\r\n");
                str.Append("    <filelist>\r\n");
                str.Append("        <file>Model.xml</file>\r\n");
                str.Append("        <file>Model_Schema.xml</file>\r\n");
                #region 字段表
                Web.BLL.Admin.Content.Model_Field Model_Field_BLL = new Web.BLL.Admin.Content.Model_Field();
                dt = Model_Field_BLL.GetInfoDataTable(ModelID, SiteInfo.CacheTime, WebPath);
                // The field, layout and sort tables are each written and listed only when they
                // have rows. Import_Model requires Field.xml, so it accepts the package only if
                // this table had rows.
                if (dt.Rows.Count > 0)
                {
                    dt.TableName = "Field";
                    dt.WriteXml(CreatePath + "Field.xml");
                    dt.WriteXmlSchema(CreatePath + "Field_Schema.xml");
                    str.Append("        <file>Field.xml</file>\r\n");
                    str.Append("        <file>Field_Schema.xml</file>\r\n");
                }
                dt.Dispose();
                #endregion
                #region 自定义排版表
                Web.BLL.Admin.Content.Model_Layout Model_Layout_BLL = new Web.BLL.Admin.Content.Model_Layout();
                dt = Model_Layout_BLL.Read(ModelID);
                if (dt.Rows.Count > 0)
                {
                    dt.TableName = "Layout";
                    dt.WriteXml(CreatePath + "Layout.xml");
                    dt.WriteXmlSchema(CreatePath + "Layout_Schema.xml");
                    str.Append("        <file>Layout.xml</file>\r\n");
                    str.Append("        <file>Layout_Schema.xml</file>\r\n");
                }
                dt.Dispose();
                #endregion
                #region 自定义排序表
                Web.BLL.Admin.Content.Model_Sort Model_Sort_BLL = new Web.BLL.Admin.Content.Model_Sort();
                dt = Model_Sort_BLL.ReadDataTable(ModelID);
                if (dt.Rows.Count > 0)
                {
                    // Unlike the other tables, the sort table's name includes the model ID.
                    dt.TableName = "Sort_" + ModelID;
                    dt.WriteXml(CreatePath + "Sort.xml");
                    dt.WriteXmlSchema(CreatePath + "Sort_Schema.xml");
                    str.Append("        <file>Sort.xml</file>\r\n");
                    str.Append("        <file>Sort_Schema.xml</file>\r\n");
                }
                dt.Dispose();
                #endregion

                // Closes the file list that was opened once the model row was found.
                str.Append("    </filelist>\r\n");
            }

        }
    }
}
