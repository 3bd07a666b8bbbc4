/*
 * Builds and reads the field definitions of content models for the admin forms.
 * CategorySpecialModiSql walks the visible fields of the category or special table. It turns each
 * posted value into a "[column]=@FieldN" item plus a DbParameter, and hands both back through ref
 * arguments. FormReadField, ReadSearchField and ReadVideoJoin filter and sort a model's field list
 * for the publish form, the search conditions and the link-filter JSON. ReadOptionsHtml renders
 * one option-bearing field as checkbox, radio or select HTML, or as a jQuery statement that
 * injects it. ReadFieldID emits comma-terminated field IDs, the form that ReadFieldValue matches
 * when it gathers option lists for those fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using Base.Fun;
using System.Text.RegularExpressions;
using System.Data.Common;
using Web.BLL.Admin.ArtiFun;
using System.IO;
using System.Web.UI;
using Web.BLL.Admin.Content;
using Web.UI.Admin.ArtiFun;
using Web.UI.Html;
using Web.UI.Admin.Content;
namespace Web.UI.Admin.Content
{
    /// <summary>
    /// 分类 & 作者表 附加表 模块设置 方法调用
    /// </summary>
    public partial class Model_Field
    {
        /// <summary>
        /// 根据Form表单的修改/发布数据生成保存的Sql
        /// 通用的
        /// </summary>
        /// <param name="Type">Categroy 表单修改/发布</param>
        /// <param name="ClassID">类型ID</param>
        public static string CategorySpecialModiSql(ref string FieldName, ref List<DbParameter> ps, string Type, string ClassID, string DoMainName, bool IsOperate, ref List<string> FileList, ref List<string> VideoFileList, ref List<Web.Model.Admin.Arti_Openmodel> ContentModelID)
        {
            // PicList collects, comma-joined, the value of each filelist field whose value passes
            // the check below; it is the method's return value and stays "" when nothing
            // qualifies.
            string PicList = "";//保存图集方式
            string TableName = "";
            //权限过滤字段是否显示(0|1)
            string Viewfunid_str = Config.ViewFieldID(ClassID, Type);
            // Type "0" picks the Category table and any other value picks Special; the same Type
            // is passed on to ViewFieldID and ReadFormValue.
            if (Type.Equals("0"))
            {
                TableName = Model.GetTableName("Category");
            }
            else
            {
                TableName = Model.GetTableName("Special");
            }
            // The field loop runs only when the resolved TableName passes pnumeric; otherwise
            // FieldName, ps, FileList and ContentModelID are left untouched and "" is returned.
            if (Base.Fun.fun.pnumeric(TableName))
            {
                // The fields to save are chosen from the permission string returned by ViewFieldID
                // together with IsOperate, so the same form can save different columns depending
                // on ClassID and Type.
                List<Web.Model.Admin.Content.Model_Field> Filedlist = CategorySpecialDataTable(Viewfunid_str, IsOperate, TableName);

                Web.Model.Admin.ReadFormTypeValue DataValue = new Web.Model.Admin.ReadFormTypeValue();

                Web.Model.Admin.Content.Model_FieldTypeAndValue mfv = new Web.Model.Admin.Content.Model_FieldTypeAndValue();
                // One Database instance serves the parameter building for every field and is
                // disposed only after ReplaceFieldValueFun has run.
                Base.Conn.Database dc = new Base.Conn.Database();
                // ReadFormValue adds entries to this dictionary while the fields are read; the
                // entries are applied to ps once, after all fields are done.
                Dictionary<string, string> ReplaceFieldValueList = new Dictionary<string, string>();
                foreach (Web.Model.Admin.Content.Model_Field mf in Filedlist)
                {
                    // GetFiledStr derives the value shape for the VelbeVio database type from
                    // FieldType, Parameters and LongRange, and ReadFormValue then reads the posted
                    // value in that shape, adding any uploaded files to FileList or VideoFileList.
                    mfv = GetFiledStr(Base.DataBase.DataBaseType.GetDataBaseType("VelbeVio"), mf.FieldType, mf.Parameters, mf.LongRange);
                    DataValue = Arti.ReadFormValue(mfv, mf, DoMainName, TableName, "", ClassID, "0", Type, ref FileList, ref VideoFileList, ref ReplaceFieldValueList, true);
                    // Each field appends one item with a leading comma; field 5 named title adds
                    // ",[title]=@Field5". The parameter name built on the next line must stay
                    // identical to "Field"+FieldID, or the SQL and ps no longer match.
                    FieldName += ",[" + mf.FieldName + "]=@Field" + mf.FieldID;
                    Arti.Model_FieldTypeAndValueToSql(dc, ref ps, DataValue, "Field" + mf.FieldID);
                    if (mf.FieldType.Equals("filelist"))//selectpics
                    {
                        // Commas are removed only for the check, so "12,15" is tested as "1215".
                        // The value is then appended unchanged, so filelist values "12,15" and
                        // "20" give PicList "12,15,20".
                        if (Base.Fun.fun.pnumeric(DataValue.FormValue.Replace(",", "")))
                        {
                            PicList += (PicList.Length > 0 ? "," : "") + DataValue.FormValue;// 图集文件
                        }
                    }
                    else if (mf.FieldType.Equals("openmodel"))
                    {
                        // For openmodel fields, the first '|' segment of Parameters is recorded
                        // along with the posted value, FieldID and FieldName, so the caller can
                        // handle the linked model after saving.
                        ContentModelID.Add(new Web.Model.Admin.Arti_Openmodel(mf.Parameters.Split('|')[0], DataValue.FormValue, mf.FieldID, mf.FieldName));
                    }
                }
                // Runs once, after every field's parameter exists in ps, applying the replacements
                // gathered during the loop.
                Arti.ReplaceFieldValueFun(ReplaceFieldValueList, ref ps);
                dc.Dispose();
            }
            return PicList;
        }

        /// <summary>
        /// Category Special 字段是否存在
        /// </summary>
        /// <param name="ModelId"></param>
        /// <param name="FieldName"></param>
        /// <returns></returns>
        public static bool CategorySpecialIsExis(string ModelId, string FieldName)
        {
            bool isbl = false;
            // The check depends on the model's table name, compared case-insensitively; a model
            // whose table is neither category nor special always yields false.
            string ModelType = Model.GetModelTableName(ModelId);
            if (ModelType.ToLower().Equals("category"))
            {
                // Wrapping the name in brackets limits the match to whole names. "ClassName"
                // becomes "[classname]" and is found. "class" becomes "[class]" and is not found,
                // even though it is a substring of "classid".
                if ("[classid][domainid][classname][modelid][property][childnum][depth][parentid][parentpath][orderid][insideorderid][insidemaxorderid][type][classurl][listurl][content][summary][picurl][classpic][isnavi][pagetitle][pagekeyword][pagedescription][index_tem][list_tem][content_tem][content_url][class_model][show_model][orderstring][hits][isprivileges]".Contains("[" + FieldName.ToLower() + "]"))
                {
                    isbl = true;
                }
            }
            else if (ModelType.ToLower().Equals("special"))
            {
                // Same built-in column list as category plus isrec, so "IsRec" counts as existing
                // only for special models.
                if ("[classid][domainid][classname][modelid][property][childnum][depth][parentid][parentpath][orderid][insideorderid][insidemaxorderid][type][classurl][listurl][content][summary][picurl][classpic][isnavi][pagetitle][pagekeyword][pagedescription][index_tem][list_tem][content_tem][content_url][class_model][show_model][orderstring][hits][isprivileges][isrec]".Contains("[" + FieldName.ToLower() + "]"))
                {
                    isbl = true;
                }
            }
            return isbl;
        }

        /// <summary>
        /// 保存设置为不可用
        /// </summary>
        /// <param name="Recycle">id1,id2</param>
        /// <param name="ModelID"></param>
        public static void SaveDisable(string Recycle, string ModelID)
        {
            // Trailing commas are removed, so "5,8," becomes "5,8". An empty string, or one made
            // only of commas, ends the method without touching any field.
            Recycle = Recycle.TrimEnd(',');
            if (Recycle.Length > 0)
            {
                Web.Model.Admin.Content.Model.TypeEnum typeEnum = Model.GetModelTableType(ModelID);
                // Models whose table type is Class are left unchanged; for every other type the
                // whole comma list is passed to SetDisable with "1".
                if (!typeEnum.Equals(Web.Model.Admin.Content.Model.TypeEnum.Class))
                {
                    Web.BLL.Admin.Content.Model_Field BLL = new Web.BLL.Admin.Content.Model_Field();
                    BLL.SetDisable("1", Recycle);
                }
            }
        }
        /// <summary>
        /// 为了兼容以前版本，更新基本信息类型
        /// </summary>
        public static void SetBasicInfo()
        {
            Web.BLL.Admin.Content.Model_Field model_Field = new Web.BLL.Admin.Content.Model_Field();
            model_Field.SetBaseInfo();
        }

        /// <summary>
        /// 发布表单读取
        /// </summary>
        /// <returns></returns>
        public static List<Web.Model.Admin.Content.Model_Field> FormReadField(string modelID)
        {
            List<Web.Model.Admin.Content.Model_Field> list = GetAllModel_Field(modelID, "");
            // Keeps only top-level fields (ParentID 0) and drops the id, openmodel, googlemap,
            // fieldcall, editor and textarea types from the publish form field set.
            list = list.FindAll(delegate(Web.Model.Admin.Content.Model_Field f) { return f.ParentID == 0 && f.FieldType != "id" && f.FieldType != "openmodel" && f.FieldType != "googlemap" && f.FieldType != "fieldcall" && f.FieldType != "editor" && f.FieldType != "textarea"; });
            list.Sort(delegate(Web.Model.Admin.Content.Model_Field f1, Web.Model.Admin.Content.Model_Field f2)
            {
                // Sort order: base-info fields first (f2 is compared to f1 to reverse the order),
                // then ascending OrderID, then FieldID as a number. Parsing puts "9" before "10".
                // A non-numeric FieldID makes int.Parse throw. The FieldID step gives a fixed
                // order for ties, which List.Sort alone does not guarantee.
                int i = f2.IsBaseInfo.CompareTo(f1.IsBaseInfo);
                if (i == 0)
                {
                    i = f1.OrderID.CompareTo(f2.OrderID);
                    if (i == 0)
                    {
                        i = int.Parse(f1.FieldID).CompareTo(int.Parse(f2.FieldID));
                    }
                }
                return i;
            });
            return list;
        }
        /// <summary>
        /// 搜索条件读取
        /// </summary>
        /// <returns></returns>
        public static List<Web.Model.Admin.Content.Model_Field> ReadSearchField(string ModelID, string Path)
        {
            List<Web.Model.Admin.Content.Model_Field> list = GetAllModel_Field(ModelID, Path);
            // Search candidates are top-level fields whose IsAuto is not 1; the field type is not
            // filtered here.
            list = list.FindAll(delegate(Web.Model.Admin.Content.Model_Field f) { return f.ParentID == 0 && f.IsAuto != 1; });
            list.Sort(delegate(Web.Model.Admin.Content.Model_Field f1, Web.Model.Admin.Content.Model_Field f2)
            {
                // IsSearchCondition ascending is the primary key; ties fall through to the same
                // base-info, OrderID and numeric FieldID keys used by FormReadField.
                int i = f1.IsSearchCondition.CompareTo(f2.IsSearchCondition);
                if (i == 0)
                {
                    i = f2.IsBaseInfo.CompareTo(f1.IsBaseInfo);
                    if (i == 0)
                    {
                        i = f1.OrderID.CompareTo(f2.OrderID);
                        if (i == 0)
                        {
                            i = int.Parse(f1.FieldID).CompareTo(int.Parse(f2.FieldID));
                        }
                    }
                }
                return i;
            });
            return list;
        }
        /// <summary>
        /// 相关连接可用的筛选条件
        /// </summary>
        /// <param name="ModelID"></param>
        /// <returns></returns>
        public static string ReadVideoJoin(string ModelID)
        {
            StringBuilder str = new StringBuilder();
            // Fields are read using the site's real directory as the path, unlike FormReadField,
            // which passes "".
            List<Web.Model.Admin.Content.Model_Field> list = GetAllModel_Field(ModelID, Base.Fun.Management.RealDirectory());
            // Only these ten field types can serve as link filters; every other type, and every
            // child field, is dropped.
            list = list.FindAll(delegate(Web.Model.Admin.Content.Model_Field f) { return f.ParentID == 0 && (f.FieldType == "text" || f.FieldType == "pic" || f.FieldType == "filelist" || f.FieldType == "options" || f.FieldType == "classify" || f.FieldType == "number" || f.FieldType == "fieldcall" || f.FieldType == "htmlnojoin" || f.FieldType == "custom" || f.FieldType == "intelligent"); });
            if (list != null && list.Count > 0)
            {
                foreach (Web.Model.Admin.Content.Model_Field mf in list)
                {
                    // Each field becomes one JavaScript object literal with single-quoted values,
                    // for example {FieldType:'text',Text:'Name',FieldID:'5',FieldName:'title'}.
                    // The description is escaped for the literal; other values are inserted as stored.
                    str.Append("{FieldType:'" + mf.FieldType + "'," + "Text:'" + HttpUtility.JavaScriptStringEncode(mf.Description) + "'," + "FieldID:'" + mf.FieldID + "'," + "FieldName:'" + mf.FieldName + "'},");
                }
            }
            // Only the comma after the last object is trimmed. An empty list gives "[]"; two
            // fields give "[{...},{...}]".
            return "[" + str.ToString().TrimEnd(',') + "]";
        }
        /// <summary>
        /// 读取选项的html
        /// </summary>
        /// <param name="FormName"></param>
        /// <param name="FieldName"></param>
        /// <param name="FieldValue"></param>
        /// <param name="FormQuerystring"></param>
        /// <param name="ModelID"></param>
        /// <param name="FieldID"></param>
        /// <param name="FieldI"></param>
        /// <returns></returns>
        public static string ReadOptionsHtml(string FormName, string FieldName, string FieldValue, string FormQuerystring, string ModelID, string FieldID, string FieldI, string otherurl, Web.Model.Admin.Content.Model_Layout.TypeLayout TypeLayout)
        {
            string str = "";
            StringBuilder htmlstr = new StringBuilder();
            // Returns "" unless both IDs pass pnumeric and GetInfoList returns at least one field;
            // only the first returned field is rendered.
            if (Base.Fun.fun.pnumeric(FieldID) && Base.Fun.fun.pnumeric(ModelID))
            {
                //根据ModelID FieldID字段类型判断 下拉或者 多选 或者 单选
                List<Web.Model.Admin.Content.Model_Field> fieldlist = GetInfoList(ModelID, FieldID);
                if (fieldlist != null && fieldlist.Count > 0)//外部外呼的
                {
                    Dictionary<string, string> ReplaceDic = new Dictionary<string, string>();
                    string[] querystring;
                    //&X=y&X=Y... 
                    querystring = FormQuerystring.Split(new char[] { '&' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string q in querystring)
                    {
                        string[] queryarray = q.Split('=');
                        ReplaceDic.Add(queryarray[0], queryarray[1]);
                    }
                    // The current value is also exposed to label processing under the key
                    // "Relation", next to the query-string pairs.
                    ReplaceDic.Add("Relation", FieldValue);
                    string[] Field_Parameters = fieldlist[0].Parameters.Split('|');
                    // Parameters is '|'-separated. Segment 0 holds the option source, or the HTML
                    // JSON, and is passed through FNoSql before any label processing; the other
                    // segments are read by position below.
                    Field_Parameters[0] = Base.Fun.fun.FNoSql(Field_Parameters[0]);
                    switch (fieldlist[0].FieldType)
                    {
                        case "options":
                            // Labels in the option source are resolved with the query string
                            // extended by FieldName and the URL-encoded FieldValue, e.g.
                            // "&a=1&color=red", plus the ReplaceDic pairs; CreateModel then parses
                            // the result and reports through IsGroup whether the options carry
                            // groups.
                            Field_Parameters[0] = Web.UI.Html.VelbeVioHtml.RunLabelHtml(Field_Parameters[0], FormQuerystring + "&" + FieldName + "=" + HttpUtility.UrlEncode(FieldValue), ReplaceDic);
                            bool IsGroup = false;
                            List<Web.Model.Admin.Content.Model_FieldOption.Option> OptionDataList = Web.UI.Admin.Content.Model_FieldOption.Option.CreateModel(Field_Parameters[0], ref IsGroup);
                            if (!string.IsNullOrEmpty(FieldName))//如果字段名称为空就不生成
                            {
                                if (IsGroup)//只对主表组生效
                                {
                                    // Group filter: an option stays when its Group appears in the
                                    // comma list FieldValue or equals "All". With FieldValue
                                    // "3,7", group "7" stays and group "5" is dropped; the commas
                                    // around both sides stop "7" from matching "17".
                                    OptionDataList = OptionDataList.FindAll(delegate(Web.Model.Admin.Content.Model_FieldOption.Option o) { return ("," + FieldValue + ",").Contains("," + o.Group + ",") || o.Group == "All"; });
                                }
                            }
                            // optcount is taken after filtering, so the checks for the last item
                            // below refer to the filtered list.
                            int optcount = OptionDataList.Count;//总个数 如果是复选自行在加<hr/>
                            string width = "";
                            // Segment 5 is an optional item width in pixels. With "120", a select
                            // gets "width:120px;" and checkbox or radio items get
                            // "width:120px;height:20px;". With fewer than six segments, or an
                            // empty value, no width is set.
                            if (Field_Parameters.Length >= 6)
                            {
                                width = Field_Parameters[5];
                                if (width.Length > 0)
                                {
                                    if (Field_Parameters[1] == "2")
                                    {
                                        width = "width:" + width + "px;";
                                    }
                                    else
                                    {
                                        width = "width:" + width + "px;height:20px;";
                                    }
                                }
                            }
                            // Default jQuery target for script output: the class selector
                            // ".CheckBoxView_{FormName}_{FieldName}_{ModelID}". The select branch
                            // replaces it with the select's id.
                            string ForEachName = ".CheckBoxView_" + FormName + "_" + fieldlist[0].FieldName + "_" + fieldlist[0].ModelID;
                            // && binds tighter than ||. Checkboxes are rendered when segment 1 is
                            // "1", or when it is anything other than "2" outside the IsSysAddModi
                            // layouts. "2" gives a select. Any other value inside those layouts
                            // gives radio buttons.
                            if (Field_Parameters[1].Equals("1") || !Field_Parameters[1].Equals("2") && !Web.UI.Admin.Content.Model_Layout.IsSysAddModi(TypeLayout))//复选
                            {
                                int v = 0;
                                foreach (Web.Model.Admin.Content.Model_FieldOption.Option o in OptionDataList)
                                {
                                    // An option with Value "hr" and Text starting "hr" is a
                                    // separator; any text after the first two characters becomes
                                    // its title, so "hrSizes" shows "Sizes".
                                    if (o.Value.Equals("hr") && o.Text.StartsWith("hr"))//是hr 
                                    {
                                        // v counts every option, separators included, so it equals
                                        // optcount-1 only on the last item; a trailing separator
                                        // is therefore never drawn.
                                        if (v + 1 != optcount)
                                        {
                                            htmlstr.Append("<li class=\"hr_title\" style=\"clear:left;padding:3px 0;\">" + (o.Text.Length > 2 ? HttpUtility.HtmlEncode(o.Text.Substring(2)) : "") + "<hr/></li>");
                                        }
                                    }
                                    else
                                    {
                                        // Input id and label "for" are built from the same
                                        // FormName_FieldName_ModelID_v string so each label
                                        // toggles its box; because separators also advance v, the
                                        // numbering can skip values.
                                        htmlstr.Append("<li class=\"custom-checkbox\" style=\"float:left;" + width + "\">" + "<input type=\"checkbox\" " + "name=\"" + fieldlist[0].FieldName + "_" + fieldlist[0].ModelID + "\" " + "id=\"" + HttpUtility.HtmlAttributeEncode(FormName) + "_" + fieldlist[0].FieldName + "_" + fieldlist[0].ModelID + "_" + v.ToString() + "\" " + "value=\"" + HttpUtility.HtmlAttributeEncode(o.Value) + "\" " + "/>" + "<label for=\"" + HttpUtility.HtmlAttributeEncode(FormName) + "_" + fieldlist[0].FieldName + "_" + fieldlist[0].ModelID + "_" + v.ToString() + "\">" + HttpUtility.HtmlEncode(o.Text) + "</label></li>");//column3 width140 清除浮动 Subscript下标
                                    }
                                    v++;
                                }
                            }
                            else if (Field_Parameters[1].Equals("2"))//单选下拉
                            {
                                // islaout means an optgroup is open. Tracing hrA, x, hrB, y gives
                                // <optgroup A>x</optgroup><optgroup B>y and the final close below.
                                // A separator without a title adds nothing in a select.
                                bool islaout = false, islaoutfirst = true;
                                ForEachName = "#" + FormName + "_" + fieldlist[0].FieldName + "_" + fieldlist[0].ModelID;
                                foreach (Web.Model.Admin.Content.Model_FieldOption.Option o in OptionDataList)
                                {
                                    if (o.Value.Equals("hr") && o.Text.StartsWith("hr"))//是hr  //组合的下拉分割符
                                    {
                                        if (o.Text.Length > 2)
                                        {
                                            if (islaout)
                                            {
                                                islaoutfirst = true;
                                                htmlstr.Append("</optgroup>");
                                            }
                                            htmlstr.Append("<optgroup label=\"" + HttpUtility.HtmlAttributeEncode(o.Text.Substring(2)) + "\">");
                                            islaout = true;
                                            islaoutfirst = false;
                                        }
                                    }
                                    else
                                    {
                                        htmlstr.Append("<option value=\"" + HttpUtility.HtmlAttributeEncode(o.Value) + "\" >" + HttpUtility.HtmlEncode(o.Text) + "</option>");
                                    }
                                }
                                // Closes the last group only if one was opened; with no titled
                                // separators the output is plain options.
                                if (islaout && !islaoutfirst)
                                {
                                    htmlstr.Append("</optgroup>");
                                }
                            }
                            else//单选
                            {
                                // Radio rendering mirrors the checkbox branch: the same separator
                                // rule, v numbering and id/label pairing, with type radio and
                                // class custom-radio.
                                int v = 0;
                                foreach (Web.Model.Admin.Content.Model_FieldOption.Option o in OptionDataList)
                                {
                                    //hr
                                    if (o.Value.Equals("hr") && o.Text.StartsWith("hr"))//是hr  
                                    {
                                        if (v + 1 != optcount)
                                        {
                                            htmlstr.Append("<li class=\"hr_title\" style=\"clear:left;padding:3px 0;\">" + (o.Text.Length > 2 ? HttpUtility.HtmlEncode(o.Text.Substring(2)) : "") + "<hr/></li>");
                                        }
                                    }
                                    else
                                    {
                                        htmlstr.Append("<li class=\"custom-radio\" style=\"float:left;" + width + "\">" + "<input type=\"radio\" " + "name=\"" + fieldlist[0].FieldName + "_" + fieldlist[0].ModelID + "\" " + "id=\"" + HttpUtility.HtmlAttributeEncode(FormName) + "_" + fieldlist[0].FieldName + "_" + fieldlist[0].ModelID + "_" + v.ToString() + "\" " + "value=\"" + HttpUtility.HtmlAttributeEncode(o.Value) + "\" " + "/>" + "<label for=\"" + HttpUtility.HtmlAttributeEncode(FormName) + "_" + fieldlist[0].FieldName + "_" + fieldlist[0].ModelID + "_" + v.ToString() + "\">" + HttpUtility.HtmlEncode(o.Text) + "</label></li>");//column3 width140 清除浮动 Subscript下标
                                    }
                                    v++;
                                }
                            }
                            // otherurl "1" returns a jQuery statement that replaces the target's
                            // content. The selector is JavaScript-string-encoded, and the markup
                            // passes through htmltojavascriptNoD before it is embedded in the
                            // double-quoted string. Any other value returns the raw markup.
                            if (otherurl.Equals("1"))
                            {
                                str = "$(\"" + HttpUtility.JavaScriptStringEncode(ForEachName) + "\").html(\"" + Base.Fun.JScript.htmltojavascriptNoD(htmlstr.ToString()) + "\");";
                            }
                            else
                            {
                                str = htmlstr.ToString();
                            }
                            break;
                        case "htmlnojoin":
                            // Segment 0 holds comma-separated JSON objects; it is wrapped in
                            // brackets to parse as one list.
                            List<Web.Model.Admin.Model.Model_Field_HtmlJson> HtmlJsonList = Base.Fun.JsonHelper.ParseFormJson<List<Web.Model.Admin.Model.Model_Field_HtmlJson>>("[" + Base.Fun.fun.FNoSql(Field_Parameters[0]) + "]");
                            int HtmlI = 0;
                            foreach (Web.Model.Admin.Model.Model_Field_HtmlJson hj in HtmlJsonList)
                            {
                                // HtmlI counts every entry in the list, so FieldI names a position
                                // in the full list. FieldI "2" selects the third entry, and only
                                // if its Type is "0"; with no such entry str stays "".
                                if (hj.Type == "0" && HtmlI.ToString().Equals(FieldI))
                                {
                                    // The entry content is URL-decoded before labels are resolved
                                    // with the same extended query string and ReplaceDic as the
                                    // options case.
                                    string html = Web.UI.Html.VelbeVioHtml.RunLabelHtml(HttpUtility.UrlDecode(hj.Content), FormQuerystring + "&" + FieldName + "=" + HttpUtility.UrlEncode(FieldValue), ReplaceDic);
                                    bool HtmlIsGroup = false;
                                    List<Web.Model.Admin.Content.Model_FieldOption.Option> HtmlOptionList = Web.UI.Admin.Content.Model_FieldOption.Option.CreateModel(html, ref HtmlIsGroup);
                                    // Here the group filter is enabled by the entry's Other2 value
                                    // rather than by FieldName; the filter rule matches the
                                    // options case.
                                    if (!string.IsNullOrEmpty(hj.Other2))
                                    {
                                        if (HtmlIsGroup)
                                        {
                                            HtmlOptionList = HtmlOptionList.FindAll(delegate(Web.Model.Admin.Content.Model_FieldOption.Option go) { return ("," + FieldValue + ",").Contains("," + go.Group + ",") || go.Group == "All"; });
                                        }
                                    }
                                    foreach (Web.Model.Admin.Content.Model_FieldOption.Option ho in HtmlOptionList)
                                    {
                                        htmlstr.Append("<option value=\"" + HttpUtility.HtmlAttributeEncode(ho.Value) + "\" >" + HttpUtility.HtmlEncode(ho.Text) + "</option>");
                                    }
                                    if (otherurl.Equals("1"))
                                    {
                                        // Target id is FormName_FieldName_ModelID_N plus FieldI,
                                        // one element per HTML entry; only <option> elements are
                                        // produced, with no separators or groups.
                                        str = "$(\"" + HttpUtility.JavaScriptStringEncode("#" + FormName + "_" + fieldlist[0].FieldName + "_" + fieldlist[0].ModelID + "_N" + FieldI) + "\").html(\"" + Base.Fun.JScript.htmltojavascriptNoD(htmlstr.ToString()) + "\");";
                                    }
                                    else
                                    {
                                        str = htmlstr.ToString();
                                    }
                                }
                                HtmlI++;
                            }
                            break;
                        case "custom":
                            string path = "";
                            // Only FieldValue and the checkbox flag vary; the extra value is
                            // always "0" and the third value is always "".
                            string defaultvalue = FieldValue;
                            string extra = "0";
                            string Three = "";
                            bool IsCheckBox = false;
                            if (Field_Parameters.Length > 1)
                            {
                                // Segment 1 equal to "1" requests checkboxes; a missing or
                                // different segment leaves IsCheckBox false.
                                IsCheckBox = Field_Parameters[1].Equals("1");
                            }
                            str = Web.UI.Admin.System.Custom_Item.GetOption(defaultvalue, extra, Three, IsCheckBox, ref path);
                            break;
                    }
                }
            }
            return str;
        }
        /// <summary>
        /// 主要读取栏目字段workflow
        /// </summary>
        /// <param name="mf"></param>
        /// <param name="str"></param>
        public static void ReadFieldID(Web.Model.Admin.Content.Model_Field mf, ref StringBuilder str)
        {
            // Appends the ID with a trailing comma, e.g. "5,12,", only for the five option-bearing
            // types; ReadFieldValue's comma-wrapped match accepts this form.
            switch (mf.FieldType)
            {
                case "classify":
                case "options":
                case "intelligent":
                case "custom":
                case "htmlnojoin":
                    str.Append(mf.FieldID + ",");
                    break;
            }
        }
        /// <summary>
        /// 读取指定的表单字段
        /// </summary>
        /// <param name="MFList"></param>
        /// <returns></returns>
        public static List<Web.Model.Admin.Content.Model_FieldExcel> ReadFieldValue(string FieldIDString, List<Web.Model.Admin.Content.Model_Field> MFList, string Type, string ClassID)
        {
            // Same as the five-argument overload with IsAll false, so classify fields use their
            // per-class setup.
            return ReadFieldValue(FieldIDString, MFList, Type, ClassID, false);
        }
        /// <summary>
        /// 读取指定的表单字段
        /// </summary>
        /// <param name="MFList"></param>
        /// <returns></returns>
        public static List<Web.Model.Admin.Content.Model_FieldExcel> ReadFieldValue(string FieldIDString, List<Web.Model.Admin.Content.Model_Field> MFList, string Type, string ClassID, bool IsAll)
        {
            List<Web.Model.Admin.Content.Model_FieldExcel> list = new List<Web.Model.Admin.Content.Model_FieldExcel>();
            // Both the ID list and each FieldID are wrapped in commas. For "3,12" the test string
            // is ",3,12,": field 3 and field 12 match, and field 1 does not. Results follow
            // MFList's order, and field types not handled below add nothing.
            List<Web.Model.Admin.Content.Model_Field> newMFL = MFList.FindAll(delegate(Web.Model.Admin.Content.Model_Field mf) { return ("," + FieldIDString + ",").Contains("," + mf.FieldID + ","); });
            string[] FieldParameters;
            foreach (Web.Model.Admin.Content.Model_Field mf in newMFL)
            {
                FieldParameters = mf.Parameters.Split('|');
                switch (mf.FieldType)
                {
                    case "classify":
                        //分类
                        Web.BLL.Admin.ArtiFun.Info_Setup infosetup = new Web.BLL.Admin.ArtiFun.Info_Setup();
                        List<Web.Model.Admin.ArtiFun.InfoCategory> categorylist = new List<Web.Model.Admin.ArtiFun.InfoCategory>();
                        if (IsAll)
                        {
                            // IsAll loads the category list with mode "1" and no setup, without
                            // regard to Type or ClassID.
                            categorylist = infosetup.ReadWriteSetup("1", null);
                        }
                        else
                        {
                            // ClassID is passed through IsZero first; the setup is then looked up
                            // by the key FieldName_ModelID for this Type and class and passed to
                            // ReadWriteSetup with mode "0".
                            ClassID = fun.IsZero(ClassID);
                            Web.Model.Admin.ArtiFun.Info_Setup setup = Web.UI.Admin.ArtiFun.Info_Setup.ReadWhereSetup(mf.FieldName + "_" + mf.ModelID, Type, ClassID);
                            categorylist = infosetup.ReadWriteSetup("0", setup);
                        }
                        List<Web.Model.Admin.Content.Model_FieldOption.Option> categorylist2 = new List<Web.Model.Admin.Content.Model_FieldOption.Option>();
                        // Each category becomes an ungrouped option, with Title as its text and Id
                        // as its value.
                        foreach (Web.Model.Admin.ArtiFun.InfoCategory ic in categorylist)
                        {
                            Web.Model.Admin.Content.Model_FieldOption.Option oc = new Web.Model.Admin.Content.Model_FieldOption.Option();
                            oc.Group = "";
                            oc.Text = ic.Title;
                            oc.Value = ic.Id;
                            categorylist2.Add(oc);
                        }
                        // A classify entry is added even when the category list is empty.
                        Web.Model.Admin.Content.Model_FieldExcel cmf = new Web.Model.Admin.Content.Model_FieldExcel();
                        cmf.FieldName = mf.FieldName;
                        cmf.FieldType = mf.FieldType;
                        cmf.IsStatic = true;
                        cmf.FieldValue_Option = categorylist2;
                        cmf.MF = mf;
                        list.Add(cmf);
                        break;
                    case "options":
                        //选项
                        bool IsGroup = false;
                        bool isBid = false;
                        // A seventh segment that passes pnumeric sets isBid; such fields get an
                        // entry without options (IsStatic false).
                        if (FieldParameters.Length >= 7 && fun.pnumeric(FieldParameters[6]))
                        {
                            isBid = true;
                        }
                        // An empty option source adds no entry at all, whether or not isBid is
                        // set.
                        if (FieldParameters[0].Length > 0)
                        {
                            if (!isBid)
                            {
                                // Labels are resolved with an empty query string, so no request
                                // value takes part. The entry is added only if parsing yields at
                                // least one option.
                                List<Web.Model.Admin.Content.Model_FieldOption.Option> oplist = Web.UI.Admin.Content.Model_FieldOption.Option.CreateModel(Web.UI.Html.VelbeVioHtml.RunLabelHtml(fun.FNoSql(FieldParameters[0]), ""), ref IsGroup);
                                if (oplist.Count > 0)
                                {
                                    Web.Model.Admin.Content.Model_FieldExcel modelfieldoption = new Web.Model.Admin.Content.Model_FieldExcel();
                                    modelfieldoption.FieldName = mf.FieldName;
                                    modelfieldoption.FieldType = mf.FieldType;
                                    modelfieldoption.IsStatic = true;
                                    modelfieldoption.FieldValue_Option = oplist;
                                    modelfieldoption.MF = mf;
                                    list.Add(modelfieldoption);
                                }
                            }
                            else
                            {
                                Web.Model.Admin.Content.Model_FieldExcel modelfieldoption = new Web.Model.Admin.Content.Model_FieldExcel();
                                modelfieldoption.FieldName = mf.FieldName;
                                modelfieldoption.FieldType = mf.FieldType;
                                modelfieldoption.IsStatic = false;
                                modelfieldoption.MF = mf;
                                list.Add(modelfieldoption);
                            }
                        }
                        break;
                    case "intelligent":
                        // Segment 2 holds the option source (passed through FNoSql) and segment 4
                        // a database flag. Missing segments default to "" and "0", and an empty
                        // source adds no entry.
                        string physicalValue = FieldParameters.Length >= 3 ? fun.FNoSql(FieldParameters[2]) : "";
                        string physicalIsDb = FieldParameters.Length >= 5 ? FieldParameters[4] : "0";
                        //智能
                        if (physicalValue.Length > 0)
                        {
                            // Flag "1" adds an entry without values (IsStatic false); any other
                            // flag builds the values now.
                            if (physicalIsDb.Equals("1"))
                            {
                                Web.Model.Admin.Content.Model_FieldExcel cmf2 = new Web.Model.Admin.Content.Model_FieldExcel();
                                cmf2.FieldName = mf.FieldName;
                                cmf2.FieldType = mf.FieldType;
                                cmf2.IsStatic = false;
                                cmf2.MF = mf;
                                list.Add(cmf2);
                            }
                            else
                            {
                                physicalValue = Web.UI.Html.VelbeVioHtml.RunLabelHtml(physicalValue, "");
                                // Trailing commas left after label resolution are trimmed before
                                // Intelligent.ToModel parses the list.
                                physicalValue = physicalValue.TrimEnd(',');
                                Web.Model.Admin.Content.Model_FieldExcel modelfieldoption = new Web.Model.Admin.Content.Model_FieldExcel();
                                modelfieldoption.FieldName = mf.FieldName;
                                modelfieldoption.FieldType = mf.FieldType;
                                modelfieldoption.IsStatic = true;
                                modelfieldoption.FieldValue_Intelligent = Web.UI.Admin.Content.Model_FieldOption.Intelligent.ToModel(physicalValue);
                                modelfieldoption.MF = mf;
                                list.Add(modelfieldoption);
                            }
                        }
                        break;
                    case "htmlnojoin":
                        //html无关联
                        List<Web.Model.Admin.Model.Model_Field_HtmlJson> HtmlJsonList = Base.Fun.JsonHelper.ParseFormJson<List<Web.Model.Admin.Model.Model_Field_HtmlJson>>("[" + fun.FNoSql(FieldParameters[0]) + "]");
                        int HtmlI = 0;
                        List<Web.Model.Admin.Content.Model_FieldOption.HtmlnoJoin> HtmlnoJoinList = new List<Web.Model.Admin.Content.Model_FieldOption.HtmlnoJoin>();
                        foreach (Web.Model.Admin.Model.Model_Field_HtmlJson hj in HtmlJsonList)
                        {
                            if (hj.Type == "0")
                            {
                                string html = Web.UI.Html.VelbeVioHtml.RunLabelHtml(HttpUtility.UrlDecode(hj.Content), "");
                                bool HtmlIsGroup = false;
                                List<Web.Model.Admin.Content.Model_FieldOption.Option> HtmlOptionList = Web.UI.Admin.Content.Model_FieldOption.Option.CreateModel(html, ref HtmlIsGroup);
                                Web.Model.Admin.Content.Model_FieldOption.HtmlnoJoin hnj = new Web.Model.Admin.Content.Model_FieldOption.HtmlnoJoin();
                                hnj.I = HtmlI;
                                hnj.IsGroup = HtmlIsGroup;
                                hnj.OptionList = HtmlOptionList;
                                HtmlnoJoinList.Add(hnj);
                            }
                            HtmlI++;
                        }
                        // The htmlnojoin entry is always added, with an empty list when no entry
                        // has Type "0".
                        Web.Model.Admin.Content.Model_FieldExcel htmlmf = new Web.Model.Admin.Content.Model_FieldExcel();
                        htmlmf.FieldName = mf.FieldName;
                        htmlmf.FieldType = mf.FieldType;
                        htmlmf.IsStatic = true;
                        htmlmf.FieldValue_HtmlnoJoin = HtmlnoJoinList;
                        htmlmf.MF = mf;
                        list.Add(htmlmf);
                        break;
                    case "custom":
                        List<Web.Model.Admin.Content.Model_FieldOption.HtmlnoJoin> CustomList = new List<Web.Model.Admin.Content.Model_FieldOption.HtmlnoJoin>();
                        // Items are loaded only when segment 0 passes pnumeric and segment 1 is
                        // exactly "0". A missing segment 1 is checked by the Length test before it
                        // is read.
                        if (fun.pnumeric(FieldParameters[0]) && FieldParameters.Length > 1 && FieldParameters[1].Equals("0"))
                        {
                            List<Web.Model.Admin.System.Custom_Item> Items = Web.UI.Admin.System.Custom_Item.ReadList(FieldParameters[0]);
                            List<Web.Model.Admin.Content.Model_FieldOption.Option> oplist = new List<Web.Model.Admin.Content.Model_FieldOption.Option>();
                            foreach (Web.Model.Admin.System.Custom_Item citem in Items)
                            {
                                Web.Model.Admin.Content.Model_FieldOption.Option op = new Web.Model.Admin.Content.Model_FieldOption.Option();
                                op.Text = citem.title;
                                op.Value = citem.id;
                                oplist.Add(op);
                            }
                            Web.Model.Admin.Content.Model_FieldOption.HtmlnoJoin hnj = new Web.Model.Admin.Content.Model_FieldOption.HtmlnoJoin();
                            // All custom items go into one ungrouped block at index 0, with title
                            // as text and id as value.
                            hnj.I = 0;
                            hnj.IsGroup = false;
                            hnj.OptionList = oplist;
                            CustomList.Add(hnj);
                        }
                        // The custom entry is always added; its block list stays empty when the
                        // condition above fails.
                        Web.Model.Admin.Content.Model_FieldExcel cusmf = new Web.Model.Admin.Content.Model_FieldExcel();
                        cusmf.FieldName = mf.FieldName;
                        cusmf.FieldType = mf.FieldType;
                        cusmf.IsStatic = true;
                        cusmf.FieldValue_HtmlnoJoin = CustomList;
                        cusmf.MF = mf;
                        list.Add(cusmf);
                        break;
                }
            }
            return list;
        }
    }
}
