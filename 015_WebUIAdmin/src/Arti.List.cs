/*
 * Builds the admin HTML and JSON for content items: add, edit and view forms, flexigrid list
 * columns and rows, and quick and advanced search controls along with the SQL filter they produce.
 * The form entry points choose a model and a field list, optionally load one row, and pass
 * everything to FormHtml. FormHtml renders either layout tabs or one table row per field. For
 * lists, ShowPageHeads supplies the columns and ShowPageLists supplies the data, and both take
 * their columns from ListFields so the two stay in the same order. ShowPageLists builds its WHERE
 * clause through SearchSql, which reads the posted search values from the current request with
 * Fetch.getpost rather than taking them as parameters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Base.Fun;
using Base.Page;
using MF = Web.Model.Admin.Content.Model_Field;
using TypeLayout = Web.Model.Admin.Content.Model_Layout.TypeLayout;
using NameInfo = Web.Model.Admin.Content.Model_Name;

namespace Web.UI.Admin
{
    public partial class Arti
    {
        #region 表单
        /// <summary>
        /// 按布局（没有布局时逐字段）输出字段表单；Hidden 为 null 时只输出字段（放在页面自己的表单中）
        /// </summary>
        static string FormHtml(string ModelID, string ClassID, string ID, string Type, string FieldID, List<MF> fields, DataTable dt, TypeLayout LayoutType, string UserRoles, string Hidden)
        {
            // The site settings provide IsCreateHtml and IsOpenWord, which are passed on to every
            // field renderer below.
            Web.Model.Admin.System.SiteInfo site = new System.SiteInfo().GetInfo();
            Web.Model.Admin.Content.Model.TypeEnum mtype = Content.Model.GetModelTableType(ModelID);
            // A non-numeric class or item ID falls back to "0", so a new item and a missing class
            // both render with key "0". The domain is worked out once from Type and the normalised
            // class.
            string cid = fun.pnumeric(ClassID) ? ClassID : "0", key = fun.pnumeric(ID) ? ID : "0", dom = DoMainName(Type, cid);
            // Class-specific display names are only looked up for a real class; class "0" gets an
            // empty list.
            List<NameInfo> names = cid.Equals("0") ? new List<NameInfo>() : Content.Model_Name.View(cid, Type);
            // audit is true only when the layout type counts as a system add or modify layout and
            // the user also has permission on the item list page. The same flag goes to every
            // field.
            bool audit = Content.Model_Layout.IsSysAddModi(LayoutType) && Manager.Users.CheckPermission(Management.GetDirectory() + "ArtiInfo/Lists.aspx", Web.Model.AdminFileType.WebFile);
            Web.Model.Admin.Content.Model_Layout layout = Content.Model_Layout.ReadLayoutContent(ModelID, Type, cid, UserRoles, LayoutType);
            StringBuilder sb = new StringBuilder();
            // The form id joins the numeric layout type and the key as text. For example, layout
            // type 2 and key 15 give VelbeVioFormArti_215.
            if (Hidden != null) sb.Append("<form method=\"post\" action=\"\" id=\"VelbeVioFormArti_" + (int)LayoutType + key + "\" class=\"ArtiForm\">");
            // tabs stays 0 when there is no stored layout or it has no tab nodes, and that zero
            // selects the per-field fallback further down.
            int tabs = 0;
            if (fun.pnumeric(layout.ID) && layout.Content.Length > 0)
            {
                Base.Xml.XmlHelper xh = new Base.Xml.XmlHelper("", layout.Content);
                tabs = xh.GetNodeListLength("ModelLayout/DiagTable/List");
                if (tabs > 0)
                {
                    Dictionary<string, StringBuilder> html = new Dictionary<string, StringBuilder>();
                    // One builder is created per tab, keyed by the tab index as a string.
                    // ReadLayoutContentView fills them through ref, so the keys must run from "0"
                    // to tabs-1.
                    for (int i = 0; i < tabs; i++) html.Add(i.ToString(), new StringBuilder());
                    Content.Model_Layout.ReadLayoutContentView(cid, key, Type, FieldID, dom, ModelID, site, fields, dt, names, layout.Content, ref html, LayoutType);
                    for (int i = 0; i < tabs; i++)
                    {
                        // The tab title is read by index i. An empty title is replaced by the
                        // localized default legend.
                        string title = xh.GetValue("ModelLayout/Title/Name", i);
                        sb.Append("<fieldset><legend>" + HttpUtility.HtmlEncode(title.Length > 0 ? title : Language.Language.getKeyValue("基本信息")) + "</legend><table width=\"100%\" class=\"table\">" + html[i.ToString()] + "</table></fieldset>");
                    }
                }
                // The XML helper only exists inside this branch, so it is disposed here whether or
                // not any tabs were found.
                xh.Dispose();
            }
            if (tabs == 0)
            {
                sb.Append("<table width=\"100%\" class=\"table\">");
                // This is the fallback without a layout: one row per field, in the order of the
                // field list.
                foreach (MF f in fields)
                {
                    // FieldID is passed only when it is numeric; otherwise an empty string is
                    // passed.
                    sb.Append("<tr><td>" + Content.Model_Field.GetShowText(mtype, cid, f.FieldID, f.FieldName, Content.Model_Name.ViewName(names, f.FieldID, f.Description), f.Tips, f.FieldType, f.Parameters, f.LongRange, f.Regular, f.RegularTips, key, Type, dt, dom, ModelID, site.IsCreateHtml, audit, site.IsOpenWord ?? "0", fun.pnumeric(FieldID) ? FieldID : "", false, LayoutType, false, f.Position) + "</td></tr>");
                }
                sb.Append("</table>");
            }
            // The hidden inputs go just before the closing tag. A null Hidden emits neither form
            // tag, so a page can embed the fields in its own form. An empty Hidden still wraps the
            // fields in a form, with no hidden inputs.
            if (Hidden != null) sb.Append(Hidden + "</form>");
            return sb.ToString();
        }

        /// <summary>
        /// Only the value is attribute-encoded, with null turned into an empty string. The name is
        /// written exactly as given.
        /// </summary>
        static string HiddenInput(string Name, string Value)
        {
            return "<input type=\"hidden\" name=\"" + Name + "\" value=\"" + HttpUtility.HtmlAttributeEncode(Value ?? "") + "\" />";
        }

        /// <summary>
        /// 栏目或专题信息的添加（ID 为 "0"）与修改表单；ViewFieldID 不为 0 时只显示该字段
        /// </summary>
        public static string GetAddStr(string ClassID, string ID, string Type, string FieldID, string Hidden, bool IsOperate, TypeLayout LayoutType, string ViewFieldID, string UserRoles)
        {
            string modelID = GetModelID(Type, ClassID, FieldID);
            string table = TableName(modelID, Type);
            // An empty table name means the model could not be resolved, so an error window string
            // is returned instead of a form.
            if (table.Length == 0) return VelbeVio.Window.WindowsReturn.WindowsReturnStr(Language.Language.getKeyValue("错误：获取模型ID错误。"));
            // A numeric FieldID means the form belongs to an embedded field list. In that case
            // every enabled non-id field of the model is used. Otherwise FormFields picks the
            // fields from the type, the class and IsOperate.
            List<MF> fields = fun.pnumeric(FieldID) ? Fields(modelID).FindAll(f => (f.IsSys == 1 || f.IsDisable == 0) && f.FieldType != "id") : FormFields(modelID, Type, ClassID, IsOperate);
            // This narrows the form to one field. If no field has that ID, the list is empty and
            // the form renders an empty table.
            if (fun.pnumeric(ViewFieldID) && !ViewFieldID.Equals("0")) fields = fields.FindAll(f => f.FieldID == ViewFieldID);
            DataTable dt = null;
            // An ID of "0" or a non-numeric ID means "add": dt stays null and the fields render
            // without values.
            if (fun.pnumeric(ID) && !ID.Equals("0"))
            {
                dt = ReadRow(table, "ID", ID);
                if (dt.Rows.Count == 0) return VelbeVio.Window.WindowsReturn.WindowsReturnStr(Language.Language.getKeyValue("未找到相关信息"));
            }
            // The caller's Hidden markup comes first, followed by the fixed inputs. ArtiID is
            // copied from the current request, not from a parameter.
            string hidden = Hidden + HiddenInput("action", "save") + HiddenInput("classid", ClassID) + HiddenInput("Type", Type) + HiddenInput("FieldID", FieldID)
                + HiddenInput("ArtiID", Fetch.getpost("ArtiID")) + HiddenInput("id", ID) + HiddenInput("ViewFieldID", ViewFieldID);
            return FormHtml(modelID, ClassID, ID, Type, FieldID, fields, dt, LayoutType, UserRoles, hidden);
        }

        /// <summary>
        /// 按模型查看一条信息
        /// </summary>
        public static string GetAddStr(string ModelID, string ID, string Type, TypeLayout LayoutType, string UserRoles)
        {
            string table = TableName(ModelID, Type);
            DataTable dt = ReadRow(table, "ID", ID);
            // A missing row returns the not-found window string instead of a form.
            if (dt.Rows.Count == 0) return VelbeVio.Window.WindowsReturn.WindowsReturnStr(Language.Language.getKeyValue("未找到相关信息"));
            List<MF> fields = Fields(ModelID).FindAll(f => (f.IsSys == 1 || f.IsDisable == 0) && f.FieldType != "id");
            // The class ID comes from the row's catid column, so class-specific names and layouts
            // apply. An empty Hidden still produces a form wrapper with no hidden inputs.
            return FormHtml(ModelID, Value(dt, Col(fields, "catid")), ID, Type, "", fields, dt, LayoutType, UserRoles, "");
        }

        /// <summary>
        /// 表单模型与会员模型的表单；会员模型的 ID 为会员ID（userid 字段），ID 为 "0" 时为添加；
        /// FieldsOnly 时只有字段，放在会员页面自己的表单中
        /// </summary>
        public static string GetAddStrModel(string ModelID, TypeLayout LayoutType, string ID, bool IsOperate, string ClassID, bool FieldsOnly = false)
        {
            // Form and member models are resolved with Type "0".
            string table = TableName(ModelID, "0");
            if (table.Length == 0) return "";
            // Without IsOperate, the audit, posid and order fields are left out of the form.
            List<MF> fields = Fields(ModelID).FindAll(f => (f.IsSys == 1 || f.IsDisable == 0) && f.FieldType != "id"
                && (IsOperate || (f.FieldType != "isaudit" && f.FieldType != "posid" && f.FieldType != "order")));
            DataTable dt = null;
            if (fun.pnumeric(ID) && !ID.Equals("0"))
            {
                Web.Model.Admin.Content.Model.TypeEnum t = Content.Model.GetModelTableType(ModelID);
                // For member models the row is found through the userid column, so ID is a member
                // ID. If the model has no userid column, key is empty and no row is read.
                string key = t == Web.Model.Admin.Content.Model.TypeEnum.User ? Col(fields, "userid") : "ID";
                if (key.Length > 0) dt = ReadRow(table, key, ID);
                // ID is replaced by the row's own primary key, so the hidden id input and the form
                // key point to the record. When nothing is found, dt becomes null and ID keeps its
                // incoming value.
                if (dt != null && dt.Rows.Count > 0) ID = dt.Rows[0]["ID"].ToString(); else dt = null;
            }
            // userid and ip are only removed here, after the lookup above has used the userid
            // column.
            fields = fields.FindAll(f => f.FieldType != "userid" && f.FieldType != "ip");
            // FieldsOnly passes a null Hidden, so the fields are emitted with no form wrapper of
            // their own.
            return FormHtml(ModelID, ClassID, ID, "0", "", fields, dt, LayoutType, "0", FieldsOnly ? null : HiddenInput("action", "save") + HiddenInput("modelID", ModelID) + HiddenInput("id", ID));
        }

        /// <summary>
        /// 布局设计的预览：按字段分组与布局内容输出表单
        /// </summary>
        public static string GetAddStr_View(string ClassID, string ModelID, string CateType, List<Web.Model.Admin.Content.Model_Field_Class> ClassList, string LayoutContent, TypeLayout LayoutType)
        {
            // Returns nothing to preview when the model ID is not numeric or the layout content is
            // empty.
            if (!fun.pnumeric(ModelID) || LayoutContent.Length == 0) return "";
            Base.Xml.XmlHelper xh = new Base.Xml.XmlHelper("", LayoutContent);
            // The tab count is the larger of the layout's tab nodes and the class groups. For
            // example, 2 layout tabs and 3 groups give 3 fieldsets, and the third one holds only
            // what ReadLayoutContentView writes under key "2".
            int tabs = Math.Max(xh.GetNodeListLength("ModelLayout/DiagTable/List"), ClassList.Count);
            xh.Dispose();
            Dictionary<string, StringBuilder> html = new Dictionary<string, StringBuilder>();
            for (int i = 0; i < tabs; i++) html.Add(i.ToString(), new StringBuilder());
            string cid = fun.pnumeric(ClassID) ? ClassID : "0";
            List<MF> fields = Fields(ModelID).FindAll(f => (f.IsSys == 1 || f.IsDisable == 0) && f.FieldType != "id");
            // The preview passes key "0", no domain and a null data table, so the fields render
            // without stored values.
            Content.Model_Layout.ReadLayoutContentView(cid, "0", CateType, "", "", ModelID, new System.SiteInfo().GetInfo(), fields, null,
                cid.Equals("0") ? new List<NameInfo>() : Content.Model_Name.View(cid, CateType), LayoutContent, ref html, LayoutType);
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < tabs; i++)
            {
                // Unlike FormHtml, titles come from ClassList and not from the layout's title
                // nodes. Tabs beyond ClassList get the localized default.
                string title = i < ClassList.Count ? ClassList[i].Title : Language.Language.getKeyValue("基本信息");
                sb.Append("<fieldset><legend>" + HttpUtility.HtmlEncode(title) + "</legend><table width=\"100%\" class=\"table\">" + html[i.ToString()] + "</table></fieldset>");
            }
            return sb.ToString();
        }

        /// <summary>
        /// 布局中添加、修改、查看窗口的尺寸
        /// </summary>
        public static Dictionary<string, Web.Model.Admin.Content.Model_Layout_Size> WinSizeMess(string Type, string ClassID, string FieldID, string UserRoles)
        {
            return Content.Model_Layout.LayoutSize(fun.IsZero(GetModelID(Type, ClassID, FieldID)), Type, ClassID, UserRoles);
        }
        #endregion

        #region 列表
        /// <summary>
        /// 列表中显示的字段
        /// </summary>
        static List<MF> ListFields(string ModelID, string Type, string ClassID, bool IsField)
        {
            // Embedded-field lists (IsField) ignore the class's hidden fields.
            string hide = IsField ? "" : HideFields(Type, ClassID);
            // Long-content field types are excluded from list columns. Wrapping the type in pipes
            // matches whole tokens only, so the type "text" does not match "textarea".
            return Fields(ModelID).FindAll(f => (f.IsSys == 1 || f.IsDisable == 0) && f.IsList == 1 && f.FieldType != "id"
                && !"|editor|textarea|openmodel|filelist|googlemap|fieldcall|".Contains("|" + f.FieldType + "|")
                && !("," + hide + ",").Contains("," + f.FieldID + ","));
        }

        static string JsText(string s)
        {
            // Null becomes an empty string. The result is written inside single-quoted script
            // literals.
            return HttpUtility.JavaScriptStringEncode(s ?? "");
        }

        /// <summary>
        /// 模型是否有排序字段
        /// </summary>
        public static bool GetOrderID(string ClassID, string Type, string FieldID)
        {
            // Col gives an empty name when the model has no order-type field.
            return Col(Fields(GetModelID(Type, ClassID, FieldID)), "order").Length > 0;
        }

        /// <summary>
        /// 列表“更多”菜单中的属性项（推荐、审核）
        /// </summary>
        public static string ShowPropertyButton(string ClassID, string Type)
        {
            string modelID = GetModelID(Type, ClassID, "");
            List<string> items = new List<string>();
            if (fun.pnumeric(modelID))
            {
                // One menu item is added for each posid field that is not hidden for the class.
                foreach (MF f in Content.Model_Field.GetModelPosid(modelID, HideFields(Type, ClassID)))
                {
                    // The command targets the grid element with id flex{ClassID}_{Type}, and
                    // passes the field name as wordtype.
                    items.Add("{ text: '" + JsText(f.Description) + "', ico: 'images/icon/flag_blue.png', cmd: function() { GridProperty($('#flex" + ClassID + "_" + Type + "'),'Arti/Operate_Property.aspx?action=property&wordtype=" + f.FieldName + "&Type=" + Type + "&classid=" + ClassID + "'); }}");
                }
            }
            // The items are joined with commas for the caller to place inside a script array. The
            // result is empty when the model ID is not numeric or there are no posid fields.
            return string.Join(",", items.ToArray());
        }

        /// <summary>
        /// 列表可选的显示字段（JSON 数组）
        /// </summary>
        public static string ReadFieldModel(string Type, string ClassID, string ModelID)
        {
            List<string> items = new List<string>();
            string hide = HideFields(Type, ClassID);
            // Unlike ListFields, this keeps fields whose IsList is 0, so the user can choose to
            // turn them on.
            foreach (MF f in Fields(ModelID).FindAll(m => (m.IsSys == 1 || m.IsDisable == 0) && m.FieldType != "id" && !("," + hide + ",").Contains("," + m.FieldID + ",")))
            {
                items.Add("{FieldID:'" + f.FieldID + "',FieldName:'" + JsText(f.FieldName) + "',Description:'" + JsText(f.Description) + "',IsList:" + f.IsList + "}");
            }
            return "[" + string.Join(",", items.ToArray()) + "]";
        }

        /// <summary>
        /// 信息列表表格的列定义（flexigrid colModel），列顺序与 ShowPageLists 的数据一致
        /// </summary>
        public static string ShowPageHeads(string ClassID, string Type, string FieldID)
        {
            string modelID = GetModelID(Type, ClassID, FieldID);
            if (!fun.pnumeric(modelID)) return "";
            List<string> cols = new List<string>();
            // ID is always the first column and SystemManage the last. This matches ShowPageLists,
            // which selects [ID] first and [ID] as [SystemManage] last.
            cols.Add("{display: 'ID', name : 'ID', width : 50, sortable : true, align: 'center'}");
            // Embedded-field lists skip class names and use the field descriptions.
            List<NameInfo> names = fun.pnumeric(FieldID) ? new List<NameInfo>() : Content.Model_Name.View(ClassID, Type);
            foreach (MF f in ListFields(modelID, Type, ClassID, fun.pnumeric(FieldID)))
            {
                string process = "";
                // The client-side renderer names carry the model ID as a suffix. For example, the
                // title column of model 7 refers to TitleFunList_7.
                switch (f.FieldType)
                {
                    case "title": process = ", process: TitleFunList_" + modelID; break;
                    case "order": process = ", process: OrderFunList_" + modelID; break;
                    case "posid": process = ", process: PropertyFun_" + modelID; break;
                    case "isaudit": process = ", process: PropertyAuditFun_" + modelID; break;
                    case "status": process = ", process: StartFunList_" + modelID; break;
                }
                // Title columns are 250 wide and left-aligned; all other columns are 100 wide and
                // centred.
                cols.Add("{display: '" + JsText(Content.Model_Name.ViewName(names, f.FieldID, f.Description)) + "', name : '" + f.FieldName + "', width : " + (f.FieldType == "title" ? 250 : 100) + ", sortable : true, align: '" + (f.FieldType == "title" ? "left" : "center") + "'" + process + "}");
            }
            cols.Add("{display: '" + JsText(Language.Language.getKeyValue("管理")) + "', name : 'SystemManage', width : 100, sortable : false, align: 'center', process: FieldFun_" + modelID + "}");
            return string.Join(",", cols.ToArray());
        }

        /// <summary>
        /// 栏目或专题（或嵌入字段）中的信息列表（flexigrid JSON），Recycle 为真时列出回收站
        /// </summary>
        public static string ShowPageLists(string ClassID, bool Recycle, string Type, string FieldID, string ArtiID, string SortName, string SortOrder, ref string Page, ref string TableName)
        {
            return ShowPageLists(GetModelID(Type, ClassID, FieldID), ClassID, Recycle, Type, FieldID, ArtiID, SortName, SortOrder, ref Page, ref TableName);
        }

        /// <summary>
        /// 模型中的全部信息列表（不分栏目），Recycle 为真时列出回收站
        /// </summary>
        public static string ShowModelLists(string ModelID, bool Recycle, string Type, string SortName, string SortOrder, ref string Page)
        {
            string TableName = "";
            // An empty ClassID adds no catid condition, and the table name reported back is
            // discarded.
            return ShowPageLists(ModelID, "", Recycle, Type, "", "", SortName, SortOrder, ref Page, ref TableName);
        }

        static string ShowPageLists(string modelID, string ClassID, bool Recycle, string Type, string FieldID, string ArtiID, string SortName, string SortOrder, ref string Page, ref string TableName)
        {
            string table = Arti.TableName(modelID, Type);
            // The table name is handed back to the caller even when it is empty.
            TableName = table;
            // With no table, an empty first page is returned.
            if (table.Length == 0) return "{\"page\":1,\"total\":0}";
            List<MF> all = Fields(modelID);
            List<MF> cols = ListFields(modelID, Type, ClassID, fun.pnumeric(FieldID));
            List<string> where = new List<string>();
            string cat = Col(all, "catid"), del = Col(all, "isdel");
            // Embedded-field lists filter by the field and artiid columns. A non-numeric ArtiID
            // becomes 0. long.Parse makes sure only digits reach the SQL text.
            if (fun.pnumeric(FieldID))
            {
                string fc = Col(all, "field"), ac = Col(all, "artiid");
                if (fc.Length > 0) where.Add("[" + fc + "]=" + long.Parse(FieldID));
                if (ac.Length > 0) where.Add("[" + ac + "]=" + (fun.pnumeric(ArtiID) ? long.Parse(ArtiID) : 0));
            }
            else if (cat.Length > 0 && fun.pnumeric(ClassID)) where.Add("[" + cat + "]=" + long.Parse(ClassID));
            // The recycle bin lists rows with isdel=1. The normal list also accepts null, so rows
            // that were never flagged still appear.
            if (del.Length > 0) where.Add(Recycle ? "[" + del + "]=1" : "([" + del + "]=0 or [" + del + "] is null)");
            // The posted quick and advanced search conditions are appended to the base filter.
            string filter = SearchSql(string.Join(" and ", where.ToArray()), modelID, "");
            // The sort column must be a single word and either ID or an existing field name;
            // otherwise it falls back to ID. For example, "hits desc" fails the pattern and sorts
            // by ID.
            if (!Regex.IsMatch(SortName ?? "", @"^\w+$") || (!SortName.Equals("ID", StringComparison.OrdinalIgnoreCase) && all.Find(f => f.FieldName.Equals(SortName, StringComparison.OrdinalIgnoreCase)) == null)) SortName = "ID";
            // Any value other than asc becomes desc.
            SortOrder = "asc".Equals(SortOrder, StringComparison.OrdinalIgnoreCase) ? "asc" : "desc";
            StringBuilder fieldStr = new StringBuilder("[ID]");
            StringBuilder optionIDs = new StringBuilder();
            foreach (MF f in cols)
            {
                fieldStr.Append(",[" + f.FieldName + "]");
                // ReadFieldID adds option-based field IDs to optionIDs as a comma-separated list.
                // The trailing comma is trimmed when the list is used.
                Content.Model_Field.ReadFieldID(f, ref optionIDs);
            }
            fieldStr.Append(",[ID] as [SystemManage]");
            string rp = Fetch.getpost("rp");
            Dividepage p = new Dividepage();
            p.TableName = "[" + table + "]";
            p.Field = fieldStr.ToString();
            p.Filter = filter;
            p.Index = "[ID]";
            // For sorts other than ID, ID desc is added as a tie-breaker so rows with equal values
            // keep a fixed order across pages.
            p.OrderBy = "Order by [" + SortName + "] " + SortOrder + (SortName.Equals("ID", StringComparison.OrdinalIgnoreCase) ? "" : ",[ID] desc");
            // rp is the page size posted by the grid. A missing or non-positive value uses the
            // site default, and the page number falls back to 1 the same way.
            p.PageSize = fun.pnumeric(rp) && int.Parse(rp) > 0 ? int.Parse(rp) : System.SiteInfo.GetPageSize();
            p.Page = fun.pnumeric(Page) && int.Parse(Page) > 0 ? int.Parse(Page) : 1;
            DataTable dt = p.getrows();
            // The caller gets back the page number the pager holds after the query.
            Page = p.Page.ToString();
            int total = p.TotalRow;
            p.Dispose();
            // When option fields are shown, each row's stored value is converted through
            // SetRealFieldValue using the lookup from ReadFieldValue. Otherwise the table is
            // converted as it is.
            string json = optionIDs.Length > 0
                ? Base.Conn.Json.DataTable2Json(int.Parse(Page), total, dt, Content.Model_Field.SetRealFieldValue, "", Content.Model_Field.ReadFieldValue(optionIDs.ToString().TrimEnd(','), all, Type, ClassID), all)
                : Base.Conn.Json.DataTable2Json(int.Parse(Page), total, dt);
            dt.Dispose();
            return json;
        }
        #endregion

        #region 搜索
        /// <summary>
        /// 后台可搜索的字段（IsSearchCondition 为其顺序）
        /// </summary>
        static List<MF> SearchFields(string ModelID)
        {
            // IsSearchCondition both turns searching on (values above 0) and sets the order.
            List<MF> list = Fields(ModelID).FindAll(f => f.IsSearchCondition > 0 && (f.IsSys == 1 || f.IsDisable == 0) && !"|openmodel|googlemap|fieldcall|".Contains("|" + f.FieldType + "|"));
            // For example, values 3 and 1 put the field with 1 first. List.Sort is not stable, so
            // equal values have no fixed order.
            list.Sort((a, b) => a.IsSearchCondition.CompareTo(b.IsSearchCondition));
            return list;
        }

        /// <summary>
        /// 快速搜索：字段选择（SearchField）与关键字（SearchKey）
        /// </summary>
        public static string SearchStr(string ModelID, string Type)
        {
            return SearchStr(ModelID, Type, true);
        }

        /// <summary>
        /// 快速搜索；IsAllField 为真时可选“全部字段”
        /// </summary>
        public static string SearchStr(string ModelID, string Type, bool IsAllField)
        {
            List<MF> list = SearchFields(ModelID);
            // The result is empty when the model has no searchable fields.
            if (list.Count == 0) return "";
            StringBuilder sb = new StringBuilder("<select name=\"SearchField\">");
            // The empty option value means "all fields", which SearchSql treats as an empty
            // SearchField.
            if (IsAllField) sb.Append("<option value=\"\">" + Language.Language.getKeyValue("全部") + "</option>");
            // The option value is the field name, which SearchSql compares without regard to case.
            foreach (MF f in list) sb.Append("<option value=\"" + f.FieldName + "\">" + HttpUtility.HtmlEncode(f.Description) + "</option>");
            sb.Append("</select><input type=\"text\" name=\"SearchKey\" size=\"20\" />");
            return sb.ToString();
        }

        /// <summary>
        /// 高级搜索表单（字段按搜索布局输出），没有搜索字段时为空
        /// </summary>
        public static string SearchStrAll(string ModelID, string Type)
        {
            List<MF> list = SearchFields(ModelID);
            if (list.Count == 0) return "";
            Web.Model.Admin.System.SiteInfo site = new System.SiteInfo().GetInfo();
            Web.Model.Admin.Content.Model.TypeEnum mtype = Content.Model.GetModelTableType(ModelID);
            // The type is passed through fun.IsZero before it reaches the field renderer.
            string t = fun.IsZero(Type);
            StringBuilder sb = new StringBuilder("<form id=\"FormSearchAll_" + ModelID + "\" method=\"post\" action=\"\"><table width=\"100%\" class=\"table\">");
            foreach (MF f in list)
            {
                // Each field is rendered with the UserSearch layout, key "0" and no data.
                // SearchSql reads the posted values named fieldname_modelID, plus _1 and _empty
                // variants.
                sb.Append("<tr><td>" + Content.Model_Field.GetShowText(mtype, "0", f.FieldID, f.FieldName, f.Description, f.Tips, f.FieldType, f.Parameters, f.LongRange, "", "", "0", t, null, "", ModelID, site.IsCreateHtml, false, "0", "", false, TypeLayout.UserSearch, false, "0") + "</td></tr>");
            }
            sb.Append("</table></form>");
            return sb.ToString();
        }

        /// <summary>
        /// 栏目或专题所用模型的快速搜索
        /// </summary>
        public static string SearchStrArti(string ClassID, string Type)
        {
            return SearchStr(GetModelID(Type, ClassID, ""), Type);
        }

        /// <summary>
        /// 栏目或专题所用模型的高级搜索
        /// </summary>
        public static string SearchStrArtiAll(string ClassID, string Type)
        {
            return SearchStrAll(GetModelID(Type, ClassID, ""), Type);
        }

        /// <summary>
        /// 字符串值写入条件时的转义
        /// </summary>
        static string SqlText(string v)
        {
            // Single quotes are doubled, so O'Brien becomes O''Brien inside a quoted literal. Null
            // becomes an empty string.
            v = (v ?? "").Replace("'", "''");
            // MySQL treats backslash as an escape character in string literals by default, so
            // backslashes are doubled there as well.
            if (Base.DataBase.DataBaseType.GetDataBaseType("VelbeVio") == Base.DataBase.DataBaseType.SqlDataBaseType.MySql) v = v.Replace("\\", "\\\\");
            return v;
        }

        static bool IsNumberField(string FieldType)
        {
            // Field types listed here are matched by ID lists rather than by text. The pipes make
            // the match exact by token.
            return "|number|hits|order|isaudit|posid|status|isdel|catid|artiid|field|userid|speid|id|".Contains("|" + FieldType + "|");
        }

        /// <summary>
        /// 一个字段按提交值的条件：数字字段为等于，日期字段为区间，选项为包含，其他为 LIKE（Left/Right 通配设置）
        /// </summary>
        static string FieldCondition(MF f, string Prefix, string Value, string Value2)
        {
            string c = Prefix + "[" + f.FieldName + "]";
            // Dates form a range. Value is the inclusive lower bound; Value2 extends to 23:59:59
            // of its day, so that whole day is included. A missing or invalid bound is dropped,
            // and if both are missing the result is an empty string, which the callers skip.
            if (f.FieldType == "datetime" || f.FieldType == "addtime" || f.FieldType == "updatetime" || f.FieldType == "posttime")
            {
                List<string> l = new List<string>();
                if (fun.IsDate(Value)) l.Add(c + ">='" + DateTime.Parse(Value).ToString("yyyy-MM-dd HH:mm:ss") + "'");
                if (fun.IsDate(Value2)) l.Add(c + "<='" + DateTime.Parse(Value2).ToString("yyyy-MM-dd") + " 23:59:59'");
                return string.Join(" and ", l.ToArray());
            }
            if (IsNumberField(f.FieldType))
            {
                // Ids turns the value into a numeric list. An empty list gives no condition.
                string ids = Ids(Value);
                return ids.Length == 0 ? "" : c + " in(" + ids + ")";
            }
            // Option values are matched as whole items of a comma list: exact, first, last or
            // middle. For example, "3" matches "3", "3,5", "1,3" and "1,3,5" but not "13". Several
            // posted values are joined with OR.
            if (f.FieldType == "options" || f.FieldType == "classify")
            {
                List<string> l = new List<string>();
                foreach (string s in Value.Split(','))
                {
                    string v = SqlText(s.Trim());
                    if (v.Length > 0) l.Add("(" + c + "='" + v + "' or " + c + " like '" + v + ",%' or " + c + " like '%," + v + "' or " + c + " like '%," + v + ",%')");
                }
                return l.Count == 0 ? "" : "(" + string.Join(" or ", l.ToArray()) + ")";
            }
            // LikeSearch holds the Left and Right wildcard settings. When neither is set, both
            // become %, which gives a "contains" match. The wildcards pass through SqlText too.
            string left = Regxp.RegExpValue(f.LikeSearch, "Left"), right = Regxp.RegExpValue(f.LikeSearch, "Right");
            if (left.Length == 0 && right.Length == 0) { left = "%"; right = "%"; }
            return c + " like '" + SqlText(left) + SqlText(Value) + SqlText(right) + "'";
        }

        /// <summary>
        /// 由提交的搜索值生成查询条件并接在 Filter 之后：快速搜索（SearchField/SearchKey，或表格的 qtype/query）、
        /// 高级搜索（字段名_模型ID、_1 区间、_empty 不为空）与“我的文档”（velbevio_ismy=1）
        /// </summary>
        public static string SearchSql(string Filter, string ModelID, string ShortName)
        {
            List<MF> list = SearchFields(ModelID);
            // A short table alias becomes a column prefix, for example "a.[title]", for queries
            // that join tables.
            string prefix = (ShortName ?? "").Length > 0 ? ShortName + "." : "";
            List<string> conds = new List<string>();
            string key = Fetch.getpost("SearchKey");
            string field = Fetch.getpost("SearchField");
            // The grid's own query and qtype values are used only when no SearchKey was posted.
            if (key.Length == 0) { key = Fetch.getpost("query"); field = Fetch.getpost("qtype"); }
            if (key.Trim().Length > 0)
            {
                List<string> any = new List<string>();
                // An empty field name searches every search field, and the matches are joined with
                // OR.
                foreach (MF f in list.FindAll(m => field.Length == 0 || m.FieldName.Equals(field, StringComparison.OrdinalIgnoreCase)))
                {
                    // Numeric fields are skipped for a non-numeric key, so "abc" never produces a
                    // number condition.
                    if (IsNumberField(f.FieldType) && !fun.pnumeric(key.Trim())) continue;
                    string c = FieldCondition(f, prefix, key.Trim(), "");
                    if (c.Length > 0) any.Add(c);
                }
                // When a key was given but no field could take it, "1=0" makes the search return
                // no rows instead of every row.
                conds.Add(any.Count == 0 ? "1=0" : "(" + string.Join(" or ", any.ToArray()) + ")");
            }
            foreach (MF f in list)
            {
                // Advanced inputs are named after the field and the model. For example, field
                // title in model 5 posts title_5, title_5_1 and title_5_empty.
                string n = f.FieldName + "_" + ModelID;
                // _empty=1 requires the column to be neither null nor an empty string.
                if (Fetch.getpost(n + "_empty").Equals("1")) conds.Add("(" + prefix + "[" + f.FieldName + "] is not null and " + prefix + "[" + f.FieldName + "]<>'')");
                string v = Fetch.getpost(n), v2 = Fetch.getpost(n + "_1");
                if (v.Trim().Length > 0 || v2.Trim().Length > 0)
                {
                    string c = FieldCondition(f, prefix, v.Trim(), v2.Trim());
                    if (c.Length > 0) conds.Add(c);
                }
            }
            // "Mine only" limits the rows to those whose adduser column equals the current user
            // name. It does nothing if the model has no such column.
            if (Fetch.getpost("velbevio_ismy").Equals("1"))
            {
                string add = Col(Fields(ModelID), "adduser");
                if (add.Length > 0) conds.Add(prefix + "[" + add + "]='" + SqlText(UserName()) + "'");
            }
            // A null Filter is treated as empty, and all conditions are joined with AND after any
            // existing filter.
            if (conds.Count == 0) return Filter ?? "";
            string s = string.Join(" and ", conds.ToArray());
            return (Filter ?? "").Length > 0 ? Filter + " and " + s : s;
        }
        #endregion
    }
}
