/*
 * Imports an uploaded template package in two passes over the same archive, reading the metadata
 * files under its Templatemes folder. WriteShortNameOne extracts the archive, lists missing
 * plugins and renders a form. That form compares the package's model tables, fields, table
 * parameters, template classes and lists, style modules and paging styles with the installed ones.
 * WriteShortNameTwo extracts the archive again, reads the posted choices by the field names the
 * form used, writes records and files, and fills the instance maps from package IDs and short
 * names to installed ones. WriteSortNameList then rewrites labels through those maps, so the maps
 * must be filled first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.IO;
using System.Text;
using Base.Fun;
using System.Xml;
using System.Xml.XPath;
using Base.Xml;
using Base.DataBase;
using System.Web.UI;
using Web.Language;
using Web.BLL.Admin.Plus;
using Web.BLL.Admin.Content;
using Web.Model.Admin.Content;
using Web.BLL.Admin.Tem;
using Web.Model.Admin.Tem;
using Web.BLL.Admin.Manager;
using Web.Model.Admin.Manager;
using CmsHtml;

namespace Web.UI.Html
{
    public partial class HtmlImports
    {
        /// <summary>
        /// Maps each package template ID to the ID of a template newly added in WriteShortNameTwo.
        /// WriteSortNameList reads it to repoint template labels. Only added templates are
        /// recorded, so a label pointing at an updated template keeps its package ID.
        /// </summary>
        private Dictionary<string, string> TemId = new Dictionary<string, string>();
        /// <summary>
        /// Maps a package list spread ID to the ID of a newly added list spread. It is consulted
        /// for the numeric style attribute of list labels.
        /// </summary>
        private Dictionary<string, string> ListSpread = new Dictionary<string, string>();
        /// <summary>
        /// Maps a package table short name to the short name actually installed. It is filled when
        /// a short name collides, or when an installed record with the same table name uses another
        /// short name. Word, get, sys, navigate and list labels are rewritten through it. Example:
        /// an entry from news to news_b turns the label name news.title into news_b.title.
        /// </summary>
        private Dictionary<string, string> SortName = new Dictionary<string, string>();
        /// <summary>
        /// Maps a package style module ID to the installed style module ID, recorded only when the
        /// two differ. It is used by list spreads and by basictem labels.
        /// </summary>
        private Dictionary<string, string> StyleModuleID = new Dictionary<string, string>();
        /// <summary>
        /// Maps a package paging style ID to the ID of a newly added paging style. Updated paging
        /// styles are not recorded, so labels using them keep their page attribute as it is.
        /// </summary>
        private Dictionary<string, string> PageID = new Dictionary<string, string>();
        /// <summary>
        /// Absolute Template directory: class and list folders are created under it, and the
        /// Velbevio_Tem, Velbevio_Spread, Velbevio_StyleModule and Velbevio_List files are read
        /// from it. The five maps above live as long as the object and are never cleared. Every add
        /// is guarded by ContainsKey, so a second import on the same instance keeps the first
        /// import's mappings.
        /// </summary>
        private string NewPath = Base.Fun.Management.RealDirectory("Template/");

        /// <summary>
        /// 导入模板解压，获取所需插件，或者返回模板设置视图
        /// </summary>
        /// <param name="TemFileName">上传的模板</param>
        /// <param name="Path">解压路径</param>
        /// <returns></returns>
        public string WriteShortNameOne(string TemFileName, string Path, ref string ErrMess)
        {
            // Whatever HTML was collected is returned even when an exception stops the build
            // midway, so a caller can get a partial form together with ErrMess.
            StringBuilder Content = new StringBuilder();
            try
            {
                // Makes sure the work folder exists before extraction; the finally block removes
                // it again whatever happens.
                Base.IO.Dir.CheckDir(Path);
                Base.IO.ZipClass Z = new Base.IO.ZipClass();
                // Extracts the whole package. Every later read uses files under Path/Templatemes,
                // where each table comes as a schema file plus a data file, such as Mdb_Schema.yq
                // with Mdb.yq.
                Z.UnZipFile(TemFileName, Path, "", true);
                // Set only when the plugin service returns a list. It hides the model section
                // until the user has installed every listed plugin.
                bool IsPlus = false;
                //判断所需插件
                if (Base.IO.File.isexist(Path + "/Templatemes/Plus.txt"))
                {
                    // Plus.txt holds a comma-separated list of plugin IDs the template needs. When
                    // the file is absent or empty, no plugin table is produced.
                    string PlusRead = Base.IO.File.ReadFile(Path+"/Templatemes/Plus.txt");
                    if (!string.IsNullOrEmpty(PlusRead))
                    {
                        string[] Plus = PlusRead.Split(',');
                        Web.BLL.Admin.Plus.Management PManagement = new Web.BLL.Admin.Plus.Management();
                        string PlusID = "";
                        // A plugin counts as missing only when it is neither a system plugin nor
                        // already installed. An ID listed twice is collected twice.
                        for (int i = 0; i < Plus.Length; i++)
                        {
                            //判断存在
                            if (!Web.UI.Admin.Plus.Management.IsSysPlus(Plus[i]) && !PManagement.ExistPlusID(Plus[i]))
                            {
                                // Builds a list with a trailing comma, for example a,b, from IDs a
                                // and b; the comma is trimmed before the request.
                                PlusID = PlusID + Plus[i] + ",";
                            }
                        }
                        //有不存在的插件
                        if (!string.IsNullOrEmpty(PlusID))
                        {
                            // Sends the missing IDs to the plugin service as one URL-encoded
                            // value. The reply is read as XML, and an empty reply leaves IsPlus
                            // false with no plugin table rendered.
                            PlusRead = Base.Network.Down.DownloadContent("http://plus.cms.example/Plugins/?Action=" + HttpUtility.UrlEncode(PlusID.TrimEnd(',')));
                            if (!string.IsNullOrEmpty(PlusRead))
                            {

                                IsPlus = true;
                                XmlHelper xmlTree = new XmlHelper("", PlusRead);
                                // The row count comes from the list/name nodes, and row i reads
                                // the i-th list/id, list/path and list/version nodes. The reply is
                                // therefore expected to carry the same number of each.
                                int count = xmlTree.GetNodeListLength("list/name");
                                // The table ID HtmlImportsInstallOne is what the row script below
                                // counts and hides.
                                Content.Append("<table class=\"table StyleView\" id=\"HtmlImportsInstallOne\" width=\"100%\">");
                                Content.Append("<tr><th colspan=\"4\" align=\"center\" style=\"text-align:center;font-size:14px;\"><b>" + Web.Language.Language.getKeyValue("所需插件") + "</b></th></tr>");
                                Content.Append("<tr><th align=\"center\" width=\"60\"><b>" + Web.Language.Language.getKeyValue("序号") + "</b></th><th align=\"center\"><b>" + Web.Language.Language.getKeyValue("标识码") + "</b></th><th align=\"center\"><b>" + Web.Language.Language.getKeyValue("名称") + "</b></th><th align=\"center\" width=\"80\"><b>" + Web.Language.Language.getKeyValue("操作") + "</b></th></tr>");
                                for (int i = 0; i < count; i++)
                                {
                                    // Each row posts id, path and version, joined by commas, to
                                    // the plugin download page and removes its own row when done.
                                    // Rows are numbered from 1 so each removal targets the right
                                    // row. Once only the two header rows are left, the plugin
                                    // table is hidden and the HtmlImportsInstallTwo block is
                                    // shown.
                                    Content.Append("<tr id=\"HtmlImportsInstallOne_Plus_" + ((i + 1).ToString()) + "\"><td align=\"left\">&nbsp;&nbsp;" + ((i + 1).ToString()) + "</td><td>" + xmlTree.GetValue("list/id", i) + "</td><td>&nbsp;&nbsp;" + (xmlTree.GetValue("list/name", i)) + "</td><td><a href=\"#\" onclick=\"AjaxFun('Plus/Management/Lists_Down.aspx', 'id=" + HttpUtility.UrlEncode(xmlTree.GetValue("list/id", i) + "," + xmlTree.GetValue("list/path", i) + "," + xmlTree.GetValue("list/version", i)) + "', '" + Web.Language.Language.getKeyValue("正在下载安装，请稍候......") + "',function(html){$('#HtmlImportsInstallOne_Plus_" + ((i + 1).ToString()) + "').remove();if($('#HtmlImportsInstallOne').find('tr').length<=2){$('#HtmlImportsInstallOne').hide();$('#HtmlImportsInstallTwo').show();}});return false;\">" + Web.Language.Language.getKeyValue("下载安装") + "</a></td></tr>");
                                }
                                Content.Append("</table>");
                            }
                        }
                    }
                }
                // Reused for every field comparison and reset to null for each field, so a match
                // from the previous row cannot leak into the next one.
                Web.Model.Admin.Content.Model_Field ModelFieldModel = null;
                Web.BLL.Admin.Content.Model ModelModel = new Web.BLL.Admin.Content.Model();
                //获取存在的表
                List<Web.Model.Admin.Content.Model> Schema_Model = ModelModel.ReadTableFileNameToModel(Path + "/Templatemes/Mdb_Schema.yq", Path + "/Templatemes/Mdb.yq");
                // Model tables shipped in the package. When there are none, the whole second
                // block, including the returnjx hidden field, is skipped and only the plugin
                // table, if any, is returned.
                if (Schema_Model.Count > 0)
                {
                    // When plugins are missing, this block starts hidden and is revealed by the
                    // plugin row script above.
                    Content.Append("<div id=\"HtmlImportsInstallTwo\"" + (IsPlus ? " style=\"display:none;\"" : "") + ">");
                    Content.Append("<table class=\"table StyleView\" width=\"100%\">");
                    Content.Append("<tr><th colspan=\"2\" align=\"center\" style=\"text-align:center;font-size:14px;\"><b>" + Web.Language.Language.getKeyValue("模型表") + "</b></th></tr>");
                    string TabName = "",TemTabName="" ;
                    // Posted back as returnjx. It drops to 0 when any table parameter points to a
                    // table found neither among the package models nor in the database.
                    string ReturnJX = "1";
                    Web.BLL.Admin.Content.Model_Field Model_FieldBLL = new Web.BLL.Admin.Content.Model_Field();
                    // All shipped fields are read once and then split per model by their package
                    // ModelID.
                    List<Web.Model.Admin.Content.Model_Field> SchemaModelFieldList = Model_FieldBLL.ReadTableFileNameToModel(Path + "/Templatemes/Mdb_Field_Schema.yq", Path + "/Templatemes/Mdb_Field.yq");
                    for (int i = 0; i < Schema_Model.Count; i++)
                    {

                        // TemTabName is the table name as shipped; it also prefixes every radio
                        // and field-list ID for this model.
                        TemTabName = Schema_Model[i].TableName;
                        // Resolves the shipped table name against the installed models. A value
                        // that passes pnumeric means the table already exists, and
                        // WriteShortNameTwo later uses the same value as the model ID to update.
                        TabName = Web.UI.Admin.Content.Model.GetTableName(TemTabName);
                        Content.Append("<tr>");
                        Content.Append("<th width=\"80\" align=\"right\">");
                        Content.Append(Schema_Model[i].ModelName);
                        Content.Append("</th>");
                        Content.Append("<td align=\"left\"><div>");
                        Content.Append(TemTabName + "&nbsp;&nbsp;" + Schema_Model[i].Description);
                        if (Base.Fun.fun.pnumeric(TabName))
                        {
                            //获取存在表的模型类型
                            Web.Model.Admin.Content.Model.TypeEnum modelType = Web.UI.Admin.Content.Model.GetModelTableType(TabName);
                            // Radio value 0, checked by default, means update the existing table.
                            // The group name TableName_Modiy is exactly what WriteShortNameTwo
                            // reads back. Choosing it shows the field list and calls
                            // FirefoxDisabled on the style-module radios. Unless the select-all
                            // box is ticked, it also selects the compare-or-update option for
                            // every style module.
                            Content.Append("&nbsp;[<font color='red'>" + Web.Language.Language.getKeyValue("存在") + "</font>]<br/><input type=\"radio\" name=\"" + TemTabName + "_Modiy\" onclick=\"$('#" + TemTabName + "_View0').show();FirefoxDisabled($('.StyleModule'),1);FirefoxDisabled($('#StyleModule_All'),1);if(!$('#StyleModule_All').get(0).checked){$('.StyleModule_Update').attr('checked','checked');}\" id=\"" + TemTabName + "_Modiy0\" checked value=\"0\"><label for=\"" + TemTabName + "_Modiy0\">" + Web.Language.Language.getKeyValue("更新现有模型表") + "</label>");
                            // Sort-type models get no value-2 option, so an existing sort table
                            // can only be updated, never copied under a new name.
                            if (modelType != Web.Model.Admin.Content.Model.TypeEnum.Sort)
                            {
                                // Value 2 creates a second model table under a renamed table name.
                                // Choosing it hides the field list, selects New for every style
                                // module and calls FirefoxDisabled on the style-module radios and
                                // the select-all box.
                                Content.Append("&nbsp;<input type=\"radio\" name=\"" + TemTabName + "_Modiy\" id=\"" + TemTabName + "_Modiy2\" onclick=\"$('#" + TemTabName + "_View0').hide();$('.StyleModule_New').attr('checked','checked');FirefoxDisabled($('.StyleModule'));FirefoxDisabled($('#StyleModule_All'));\" value=\"2\"><label for=\"" + TemTabName + "_Modiy2\">" + Web.Language.Language.getKeyValue("新建模型表") + "</label>");
                            }
                            Content.Append("</div>");
                            // The field list carries the ID TableName_View0, which the radios
                            // above show and hide.
                            Content.Append("<table class=\"StyleView table\" id=\"" + TemTabName + "_View0\" style=\"display:block;width:100%;\" width=\"100%\">");
                            Content.Append("<tr><td colspan=\"4\" align=\"center\" style=\"text-align:center;\"><b>" + Web.Language.Language.getKeyValue("字段列表") + "</b></td></tr>");
                            //获取表存在的字段列表
                            List<Web.Model.Admin.Content.Model_Field> NowModelFieldList = Web.UI.Admin.Content.Model_Field.GetAllModel_Field(TabName, "");
                            //安装时模型字段
                            List<Web.Model.Admin.Content.Model_Field> SchemaModelFieldThisList = SchemaModelFieldList.FindAll(f => f.ModelID == Schema_Model[i].ModelID);
                            // Walks the shipped fields that belong to this model through the
                            // package ModelID, comparing each with the model's current fields.
                            for (int j = 0; j < SchemaModelFieldThisList.Count; j++)
                            {
                                ModelFieldModel = null;
                                if (NowModelFieldList.Count > 0)
                                {
                                    // Field names match case-insensitively, so Title and title
                                    // count as the same field.
                                    ModelFieldModel = NowModelFieldList.Find(f => string.Compare(f.FieldName, SchemaModelFieldThisList[j].FieldName, true) == 0);
                                }
                                Content.Append("<tr><th width=\"35\">" + (j + 1) + ".</th>");
                                // A match counts only when it carries a FieldID; a found entry
                                // with an empty FieldID is reported as new.
                                if ((ModelFieldModel != null) && !string.IsNullOrEmpty(ModelFieldModel.FieldID))
                                {
                                    // Same name and same type, compared case-insensitively, is
                                    // shown as identical. Same name with another type is marked in
                                    // red as not converted. This matches WriteShortNameTwo, which
                                    // installs only fields without a match and leaves existing
                                    // ones untouched.
                                    if (string.Compare(ModelFieldModel.FieldType, SchemaModelFieldThisList[j].FieldType, true) == 0)
                                    {
                                        Content.Append("<td width=\"125\">" + SchemaModelFieldThisList[j].FieldName + "</td><td width=\"155\">" + SchemaModelFieldThisList[j].Description + "</td><td width=\"120\">" + Web.Language.Language.getKeyValue("完全相同") + "</td>");

                                    }
                                    else
                                    {
                                        Content.Append("<td width=\"125\">" + SchemaModelFieldThisList[j].FieldName + "</td><td width=\"155\">" + SchemaModelFieldThisList[j].Description + "</td><td width=\"120\"><font color=\"red\">" + Web.Language.Language.getKeyValue("类型不同，不转换。") + "</font></td>");
                                    }
                                }
                                else
                                {
                                    // No installed field has this name, so the field will be added
                                    // on import.
                                    Content.Append("<td width=\"125\">" + SchemaModelFieldThisList[j].FieldName + "</td><td width=\"155\">" + SchemaModelFieldThisList[j].Description + "</td><td width=\"120\"><font color=\"blue\">" + Web.Language.Language.getKeyValue("新加") + "</font></td>");
                                }
                            }
                            Content.Append("</table>");
                        }
                        else
                        {
                            // A missing table offers only value 1, which WriteShortNameTwo treats
                            // as an insert under the shipped table name.
                            Content.Append("&nbsp;[" + Web.Language.Language.getKeyValue("不存在") + "]<br/><input type=\"radio\" name=\"" + TemTabName + "_Modiy\" checked id=\"" + TemTabName + "_Modiy1\" value=\"1\"><label for=\"" + TemTabName + "_Modiy1\">" + Web.Language.Language.getKeyValue("新建模型表") + "</label></div>");
                        }
                        Content.Append("</td>");
                        Content.Append("</tr>");
                    }
                    Content.Append("</table>");
                    Web.BLL.Admin.Tem.Mdb Tem_MdbBLL = new Web.BLL.Admin.Tem.Mdb();
                    // Table parameter records shipped with the template, listed with how each will
                    // be handled.
                    List<Web.Model.Admin.Tem.Mdb> Schema_Mdb = Tem_MdbBLL.DataTableFileToModel(Path + "/Templatemes/Tem_Mdb_Schema.yq", Path + "/Templatemes/Tem_Mdb.yq");
                    Content.Append("<table class=\"table StyleView\" width=\"100%\">");
                    Content.Append("<tr><th colspan=\"3\" align=\"center\" style=\"text-align:center;font-size:14px;\"><b>" + Web.Language.Language.getKeyValue("模板参数") + "</b></th></tr>");
                    // One database helper serves every ExistsMdb check in the loop and is released
                    // after it.
                    Base.DataBase.DataBase DBDataBase = new DataBase();
                    for (int i = 0; i < Schema_Mdb.Count; i++)
                    {
                        // A parameter whose table name matches a shipped model, ignoring case,
                        // follows the model choice above; only the others are checked against the
                        // database.
                        Content.Append("<tr><th style=\"width:30px;text-align:right;\">" + (i + 1) + ".</th><td align=\"left\" style=\"text-align:left;\">" + Schema_Mdb[i].Mdbname + "</td><td align=\"left\" style=\"text-align:left;\">");
                        //判断是否存在表
                        if (Schema_Model.Find(m => string.Compare(m.TableName, Schema_Mdb[i].Mdbname, true) == 0) == null)
                        {
                            // A table found nowhere blocks continuation through ReturnJX. Names
                            // starting with plus_, in any case, get a message pointing at a
                            // missing plugin; other names get a general one.
                            if (!DBDataBase.ExistsMdb(Schema_Mdb[i].Mdbname))
                            {
                                if (Schema_Mdb[i].Mdbname.ToLower().StartsWith("plus_"))
                                {
                                    ReturnJX = "0";
                                    Content.Append("<font color=red>" + Web.Language.Language.getKeyValue("未找到相关表，可能是没有安装此插件。") + "</font>");
                                }
                                else
                                {
                                    ReturnJX = "0";
                                    Content.Append("<font color=red>" + Web.Language.Language.getKeyValue("未找到相关表，请检查系统。") + "</font>");
                                }
                            }
                            else
                            {
                                // An existing table is reported as one to be updated, with
                                // separate wording for plugin tables.
                                if (Schema_Mdb[i].Mdbname.ToLower().StartsWith("plus_"))
                                {
                                    Content.Append("[" + Web.Language.Language.getKeyValue("插件表存在，修改更新。") + "]");
                                }
                                else
                                {
                                    Content.Append("[" + Web.Language.Language.getKeyValue("表存在，修改更新。") + "]");
                                }
                            }
                        }
                        else
                        {
                            Content.Append(Web.Language.Language.getKeyValue("根据模型参数更新修改。"));
                        }
                        Content.Append("</td></tr>");
                    }
                    DBDataBase.Dispose();

                    Content.Append("</table>");
                    //模板
                    Web.UI.Admin.Tem.Class Tem_ClassStr = new Web.UI.Admin.Tem.Class();
                    // Option list of the installed template classes, rendered once and repeated in
                    // every class select.
                    string ClassList = Tem_ClassStr.ViewOption("0");
                    Web.BLL.Admin.Tem.Class Tem_ClassBLL = new Web.BLL.Admin.Tem.Class();
                    // Shipped template classes; their lists come from Tem_Templatemes and are
                    // matched to a class by Classid.
                    List<Web.Model.Admin.Tem.Class> Schema_Class = Tem_ClassBLL.ReadTableFileNameToModel(Path + "/Templatemes/Tem_Class_Schema.yq", Path + "/Templatemes/Tem_Class.yq");
                    Content.Append("<table class=\"table StyleView\" width=\"100%\">");
                    Content.Append("<tr><th colspan=\"4\" align=\"center\" style=\"text-align:center;font-size:14px;\"><b>" + Web.Language.Language.getKeyValue("模板") + "</b></th></tr>");
                    Web.BLL.Admin.Tem.List Tem_ListBLL = new Web.BLL.Admin.Tem.List();
                    List<Web.Model.Admin.Tem.List> Schema_List = Tem_ListBLL.ReadTableFileNameToModel(Path + "/Templatemes/Tem_Templatemes_Schema.yq", Path + "/Templatemes/Tem_Templatemes.yq");
                    for (int i = 0; i < Schema_Class.Count; i++)
                    {
                        // Each class gets a TemPath_ text box preset to the package folder name
                        // and a TemClass_ select whose value 0 means create. Choosing an installed
                        // class loads its lists into this class's .Listid_ selects and hides the
                        // path box, which WriteShortNameTwo reads only when creating. Both fields
                        // are keyed by the package class Id.
                        Content.Append("<tr><th colspan=\"2\">" + Schema_Class[i].Title + "</th><td><input type=\"text\" style=\"width:80px;\" name=\"TemPath_" + Schema_Class[i].Id + "\" id=\"TemPath_" + Schema_Class[i].Id + "\" value=\"" + (Schema_Class[i].Path) + "\"></td><td align=\"left\" style=\"text-align:left;\"><select style=\"width:200px;\" name=\"TemClass_" + Schema_Class[i].Id + "\" id=\"TemClass_" + Schema_Class[i].Id + "\" Change=\"OFF\" onchange=\"LoadChange(this,'Tem/List/Lists_Option.aspx','.Listid_" + Schema_Class[i].Id + "');if($(this).val()!='0'){$('#TemPath_" + Schema_Class[i].Id + "').hide();}else{$('#TemPath_" + Schema_Class[i].Id + "').show();}\"><option value=\"0\">" + Web.Language.Language.getKeyValue("不选择为新建") + "</option>" + ClassList + "</select><br>" + Web.Language.Language.getKeyValue("（新建时请修改目录名称，防止覆盖，替换不需要改变）") + "</td></tr>");
                        List<Web.Model.Admin.Tem.List> List_ModelList = Schema_List.FindAll(list => list.Classid == Schema_Class[i].Id);
                        int k = 0;
                        foreach (Web.Model.Admin.Tem.List TemModel in List_ModelList)
                        {
                            // Each list gets a hidden TemListPath_ field holding the package
                            // folder and a TemList_ select holding only the create option until
                            // the class select fills it. WriteShortNameTwo reads TemList_ first
                            // and uses TemListPath_ only for a new list.
                            Content.Append("<tr><th style=\"width:30px;text-align:right;\">" + (k + 1) + ".</th><td>" + TemModel.Title + "</td><td style=\"width:80px;\"><input type=\"hidden\" name=\"TemListPath_" + TemModel.Id + "\" id=\"TemListPath_" + TemModel.Id + "\" value=\"" + TemModel.Path + "\"></td><td align=\"left\" style=\"text-align:left;\"><select Change=\"OFF\" name=\"TemList_" + TemModel.Id + "\" class=\"Listid_" + Schema_Class[i].Id + "\" id=\"TemList_" + TemModel.Id + "\" onchange=\"if($(this).val()!='0'){$('#TemListPath_" + TemModel.Id + "').hide();}else{$('#TemListPath_" + TemModel.Id + "').show();}\"><option value=\"0\">" + Web.Language.Language.getKeyValue("不选择为新建") + "</option></select></td></tr>");
                            k++;
                        }
                    }
                    Content.Append("</table>");
                    //样式模块

                    Content.Append("<table class=\"table StyleView\" width=\"100%\">");
                    // The select-all box switches every style module to New when ticked and back
                    // to compare-or-update when cleared.
                    Content.Append("<tr><th colspan=\"3\" align=\"center\" style=\"text-align:center;font-size:14px;\"><b>" + Web.Language.Language.getKeyValue("样式模块") + "</b>[" + Web.Language.Language.getKeyValue("按名称和类别查找，如不熟悉，请选择“新建”") + "<input type=\"checkbox\" id=\"StyleModule_All\" onclick=\"if(this.checked){$('.StyleModule_New').attr('checked','checked');}else{$('.StyleModule_Update').attr('checked','checked');}\" >]</th></tr>");
                    // Style modules and paging styles are optional in a package; without their
                    // data file the section shows only its header.
                    if (Base.IO.File.isexist(Path + "/Templatemes/Tem_StyleModule.yq"))
                    {
                        Web.BLL.Admin.Tem.StyleModule tem_StyleModuleBLL = new Web.BLL.Admin.Tem.StyleModule();
                        List<Web.Model.Admin.Tem.StyleModule> Schema_StyleModule = tem_StyleModuleBLL.ReadTableFileNameToModel(Path + "/Templatemes/Tem_StyleModule_Schema.yq", Path + "/Templatemes/Tem_StyleModule.yq");
                        for (int i = 0; i < Schema_StyleModule.Count; i++)
                        {
                            Content.Append("<tr><th style=\"width:30px;text-align:right;\">" + (i + 1) + ".</th>");
                            Content.Append("<td align=\"left\" style=\"text-align:left;\">" + Schema_StyleModule[i].Title + "</td>");
                            // Modules flagged IsUser 1 offer three choices: 0 overwrite, the
                            // default; 1 compare, then skip or update; 2 new. Other modules offer
                            // only 1, the default, and 2. The radio name StyleModule_ plus the
                            // package Id is what WriteShortNameTwo reads.
                            if (Schema_StyleModule[i].IsUser.Equals("1"))
                            {
                                Content.Append("<td><input type=\"radio\" checked=\"checked\" name=\"StyleModule_" + Schema_StyleModule[i].Id + "\" class=\"StyleModule\" value=\"0\">" + Web.Language.Language.getKeyValue("覆盖") + "&nbsp;&nbsp;<input type=\"radio\" name=\"StyleModule_" + Schema_StyleModule[i].Id + "\" class=\"StyleModule StyleModule_Update\" value=\"1\">" + Web.Language.Language.getKeyValue("对比后跳过或更新") + "&nbsp;&nbsp;<input type=\"radio\" name=\"StyleModule_" + Schema_StyleModule[i].Id + "\" class=\"StyleModule StyleModule_New\" value=\"2\">" + Web.Language.Language.getKeyValue("新建") + "</td>");
                            }
                            else
                            {
                                Content.Append("<td><input type=\"radio\" name=\"StyleModule_" + Schema_StyleModule[i].Id + "\" checked=\"checked\" class=\"StyleModule StyleModule_Update\" value=\"1\">" + Web.Language.Language.getKeyValue("对比后跳过或更新") + "&nbsp;&nbsp;<input type=\"radio\" name=\"StyleModule_" + Schema_StyleModule[i].Id + "\" class=\"StyleModule StyleModule_New\" value=\"2\">" + Web.Language.Language.getKeyValue("新建") + "</td>");
                            }
                            Content.Append("</tr>");
                        }
                    }
                    Content.Append("</table>");

                    Content.Append("<table class=\"table StyleView\" width=\"100%\">");
                    Content.Append("<tr><th colspan=\"3\" align=\"center\" style=\"text-align:center;font-size:14px;\"><b>" + Web.Language.Language.getKeyValue("分页") + "</b>[" + Web.Language.Language.getKeyValue("按名称查找") + "]</th></tr>");
                    // Paging styles offer 1, the default, to update the installed style with the
                    // same title, and 2 to add a new one. WriteShortNameTwo reads Manager_Page_
                    // plus the package ID.
                    if (Base.IO.File.isexist(Path + "/Templatemes/Manager_Page.yq"))
                    {
                        Web.BLL.Admin.Manager.Page PageBLL = new Web.BLL.Admin.Manager.Page();
                        List<Web.Model.Admin.Manager.Page> Schema_Page = PageBLL.ReadTableFileNameToModel(Path + "/Templatemes/Manager_Page_Schema.yq", Path + "/Templatemes/Manager_Page.yq");
                        int k = 0;
                        foreach (Web.Model.Admin.Manager.Page p in Schema_Page)
                        {
                            Content.Append("<tr><th style=\"width:30px;text-align:right;\">" + (k + 1) + ".</th>");
                            Content.Append("<td align=\"left\" style=\"text-align:left;\">" + p.Title + "</td>");
                            Content.Append("<td><input type=\"radio\" name=\"Manager_Page_" + p.ID + "\" checked=\"checked\" value=\"1\">" + Web.Language.Language.getKeyValue("对比后跳过或更新") + "&nbsp;&nbsp;<input type=\"radio\" name=\"Manager_Page_" + p.ID + "\" value=\"2\">" + Web.Language.Language.getKeyValue("新建") + "</td>");
                            Content.Append("</tr>");
                            k++;
                        }
                    }
                    Content.Append("</table>");
                    // Posted with the form: 1 when every table parameter resolved, 0 otherwise.
                    Content.Append("<input type=\"hidden\" name=\"returnjx\" value=\"" + ReturnJX + "\">");
                    Content.Append("</div>");

                }
            }
            catch (Exception e)
            {
                // Only the message reaches the caller; the full exception goes to the error log.
                ErrMess = e.Message;
                Base.Error.Error.WriteError(e);
            }
            finally
            {
                //删除该上传目录
                Base.IO.Dir.DelDir(Path);
            }
            // The extracted files are always deleted in finally, so WriteShortNameTwo must be
            // given the archive again and extract it anew. The result is empty when the package
            // has no models and no missing plugins.
            return Content.ToString();
        }
        /// <summary>
        /// 导入模板解压，主要其他文件
        /// </summary>
        /// <param name="TemFileName">上传的模板</param>
        /// <param name="Path">解压路径</param>
        /// <returns></returns>
        public bool WriteShortNameTwo(string TemFileName, string Path)
        {
            //返回布尔值，是否成功
            bool Flag = true;
            // Any exception, including one thrown by CheckInFolder, ends the import with false.
            // Records and files written before that point stay in place, since nothing here undoes
            // them.
            try
            {
                // Recreates the work folder that WriteShortNameOne deleted, so the same archive
                // can be extracted again.
                Base.IO.Dir.CheckDir(Path);
                Base.IO.ZipClass Z = new Base.IO.ZipClass();
                //解压
                Z.UnZipFile(TemFileName, Path, "", true);
                // isreturnjx holds whichever posted choice is being handled. TabName holds the
                // package table name, later the installed one, and TemTabName the target model ID.
                string isreturnjx = "", TabName = "", TemTabName = "";
                Web.BLL.Admin.Content.Model ModelBLL = new Web.BLL.Admin.Content.Model();
                List<Web.Model.Admin.Content.Model> ModelList = ModelBLL.ReadTableFileNameToModel(Path + "/Templatemes/Mdb_Schema.yq", Path + "/Templatemes/Mdb.yq");
                //表名互换或者更新时修改
                Dictionary<string, string> TabModel = new Dictionary<string, string>();
                // TabModel, filled below, maps a package table name to the renamed table created
                // for choice 2, so table parameters that refer to that table can follow the
                // rename.
                int SchemaModelCount = ModelList.Count;
                //获取安装时模型字段
                Web.BLL.Admin.Content.Model_Field Model_FieldBLL = new Web.BLL.Admin.Content.Model_Field();
                List<Web.Model.Admin.Content.Model_Field> SchemaModelFieldList = Model_FieldBLL.ReadTableFileNameToModel(Path + "/Templatemes/Mdb_Field_Schema.yq", Path + "/Templatemes/Mdb_Field.yq");
                Web.BLL.Admin.Content.Model_Sort Model_SortBLL = new Web.BLL.Admin.Content.Model_Sort();
                // Shipped sort entries, split per model by package ModelID in the same way as the
                // fields.
                List<Web.Model.Admin.Content.Model_Sort> SchemaModelSortList = Model_SortBLL.ReadTableFileNameToModel(Path + "/Templatemes/Mdb_Sort_Schema.yq", Path + "/Templatemes/Mdb_Sort.yq");
                //获取列表并写入，有则不写入
                for (int i = 0; i < SchemaModelCount; i++)
                {
                    // For each model, the posted TableName_Modiy value decides the action. 0
                    // updates the installed model, and 2 inserts a copy under a new table name.
                    // Anything else, 1 or empty when nothing was posted, inserts under the shipped
                    // name.
                    TabName = ModelList[i].TableName;
                    TemTabName = "";
                    isreturnjx = Fetch.getpost(TabName + "_Modiy");
                    // Stays at its default value when neither branch resolves a model type.
                    Web.Model.Admin.Content.Model.TypeEnum modelType = default(Web.Model.Admin.Content.Model.TypeEnum);
                    if (isreturnjx.Equals("0"))
                    {
                        // Same lookup WriteShortNameOne used to decide that the table exists; its
                        // result serves as the model ID for the field and sort updates below.
                        TemTabName = Web.UI.Admin.Content.Model.GetTableName(TabName);
                        modelType = Web.UI.Admin.Content.Model.GetModelTableType(TemTabName);
                    }
                    else
                    {
                        // Example: table news becomes news_ followed by a GetGuidRandom(5, "1")
                        // suffix. The first rename per table name is kept in TabModel.
                        if (isreturnjx.Equals("2"))
                        {
                            //如果是新创建时，改变表名
                            TemTabName = TabName + "_" + Base.Fun.fun.GetGuidRandom(5, "1");
                            if (!TabModel.ContainsKey(TabName))
                            {
                                TabModel.Add(TabName, TemTabName);
                            }
                            TabName = TemTabName;
                        }
                        // The shipped model record is inserted under the chosen table name, and
                        // the new model ID is taken from the returned record.
                        ModelList[i].TableName = TabName;
                        string FirstModelID = ModelBLL.Insert(ModelList[i]).ModelID;
                        if (Base.Fun.fun.pnumeric(FirstModelID))
                        {
                            // When the new ID passes pnumeric, the model type is read and the
                            // built-in system fields are created before the shipped fields are
                            // added.
                            modelType = Web.UI.Admin.Content.Model.GetModelTableType(FirstModelID);
                            //创建模型时的自带系统字段
                            Web.UI.Admin.Content.Model_Field.CreateSysField(FirstModelID, modelType);
                        }
                        // From here TemTabName is the new model ID. If the insert returned a value
                        // that fails pnumeric, the field and sort steps are skipped.
                        TemTabName = FirstModelID;
                    }

                    if (Base.Fun.fun.pnumeric(TemTabName))
                    {
                        List<Web.Model.Admin.Content.Model_Field> NowModelFieldList = Web.UI.Admin.Content.Model_Field.GetModel_Field(TemTabName, "");
                        // Shipped fields for this model, selected through the package ModelID held
                        // by ModelList[i].
                        List<Web.Model.Admin.Content.Model_Field> SchemaModelFieldListNow = SchemaModelFieldList.FindAll(f => f.ModelID == ModelList[i].ModelID);
                        Web.Model.Admin.Content.Model_Field ModelFieldModel = null;
                        foreach (Web.Model.Admin.Content.Model_Field fModel in SchemaModelFieldListNow)
                        {
                            ModelFieldModel = null;
                            if (NowModelFieldList.Count > 0)
                            {
                                // Case-insensitive name match, as in the preview.
                                ModelFieldModel = NowModelFieldList.Find(f => string.Compare(f.FieldName, fModel.FieldName, true) == 0);
                            }
                            //新加的字段
                            if ((ModelFieldModel == null) || string.IsNullOrEmpty(ModelFieldModel.FieldID))
                            {
                                // Only fields without a match are installed; an existing field of
                                // a different type is left untouched. The shipped field object
                                // itself is retargeted to the installed model before Install.
                                ModelFieldModel = fModel;
                                ModelFieldModel.ModelID = TemTabName;
                                string FirstFieldID = Model_FieldBLL.Install(ModelFieldModel).FieldID;
                                // The column is created only when Install returned an ID that
                                // passes pnumeric. It uses the shipped type, parameters, range and
                                // description together with the model type.
                                if (Base.Fun.fun.pnumeric(FirstFieldID))
                                {
                                    //创建字段表
                                    Web.UI.Admin.Content.Model_Field.CreateField(TemTabName, ModelFieldModel.FieldName, ModelFieldModel.FieldType, ModelFieldModel.Parameters, ModelFieldModel.LongRange, ModelFieldModel.Description, modelType);
                                }
                            }
                        }
                        // Called once per model, after its new fields are in place.
                        Web.UI.Admin.Content.Model_Field.Dispose(TemTabName);
                        Web.UI.Admin.Content.Model_Sort Model_SortUI = new Web.UI.Admin.Content.Model_Sort();
                        //获取一级大分类
                        List<Web.Model.Admin.Content.Model_Sort> NowSortList = Web.UI.Admin.Content.Model_Sort.ReadData(TemTabName);
                        // Shipped sorts for this model are compared by name, ignoring case, with
                        // the model's current sorts. Only missing names are added, each retargeted
                        // to the installed model.
                        List<Web.Model.Admin.Content.Model_Sort> SchemaSortListNow = SchemaModelSortList.FindAll(s => s.ModelID == ModelList[i].ModelID);
                        foreach (Web.Model.Admin.Content.Model_Sort sModel in SchemaSortListNow)
                        {
                            if (NowSortList.Find(s => string.Compare(s.Name, sModel.Name, true) == 0) == null)
                            {
                                Web.Model.Admin.Content.Model_Sort SortModel = sModel;
                                SortModel.ModelID = TemTabName;
                                Model_SortUI.Add(SortModel);
                            }
                        }
                    }
                }

                // TemMdbID maps each package table-parameter ID to the installed one. Relations,
                // style modules and template classes all resolve their table IDs through it.
                Dictionary<string, string> TemMdbID = new Dictionary<string, string>();
                Web.BLL.Admin.Tem.Word Tem_WordBLL = new Web.BLL.Admin.Tem.Word();
                //获取创建的表列表
                Web.BLL.Admin.Tem.Mdb Tem_MdbBLL = new Web.BLL.Admin.Tem.Mdb();
                // Package table parameters and all installed ones. The installed list is read
                // once, so records added in this loop do not appear in it.
                List<Web.Model.Admin.Tem.Mdb> Temlist = Tem_MdbBLL.DataTableFileToModel(Path + "/Templatemes/Tem_Mdb_Schema.yq", Path + "/Templatemes/Tem_Mdb.yq");
                List<Web.Model.Admin.Tem.Mdb> Temlist2 = Tem_MdbBLL.ReadlistAll();
                Web.Model.Admin.Tem.Mdb tem_MDBModel = new Web.Model.Admin.Tem.Mdb();
                string TemMdbId = "";
                string TemShortMdbName = "";
                foreach (Web.Model.Admin.Tem.Mdb MdbModel in Temlist)
                {
                    TabName = MdbModel.Mdbname;
                    TemShortMdbName = MdbModel.Shortname;
                    TemMdbId = "";
                    // Looked up by the package table name, so only parameters of a model table can
                    // carry a posted choice; the others read empty and take the reuse path below.
                    isreturnjx = Fetch.getpost(TabName + "_Modiy");
                    // Follows a table renamed by choice 2.
                    if (TabModel.ContainsKey(TabName))
                    {
                        TabName = TabModel[TabName];
                    }
                    // Choice 2: a short name already used by an installed record gets a
                    // GetGuidRandom(2, "1") suffix, and the rename is stored in SortName for label
                    // rewriting.
                    if (isreturnjx.Equals("2"))
                    {
                        tem_MDBModel = Temlist2.Find(m => string.Compare(m.Shortname, TemShortMdbName, true) == 0);
                        if (tem_MDBModel != null)
                        {
                            TemMdbId = tem_MDBModel.Id;
                        }
                        if (Base.Fun.fun.pnumeric(TemMdbId))
                        {
                            TemShortMdbName = TemShortMdbName + Base.Fun.fun.GetGuidRandom(2, "1");
                            if (!SortName.ContainsKey(MdbModel.Shortname))
                            {
                                SortName.Add(MdbModel.Shortname, TemShortMdbName);
                            }
                        }
                    }
                    else
                    {
                        // Otherwise, reuse is tried in order. First comes a record with the same
                        // short name and table name. Failing that, a record with the same table
                        // name is used, and its short name is adopted and recorded in SortName
                        // when it differs.
                        tem_MDBModel = Temlist2.Find(m => string.Compare(m.Shortname, TemShortMdbName, true) == 0 && string.Compare(m.Mdbname, TabName, true) == 0);
                        if (tem_MDBModel != null)
                        {
                            TemMdbId = tem_MDBModel.Id;
                        }
                        if (!Base.Fun.fun.pnumeric(TemMdbId))
                        {
                            tem_MDBModel = Temlist2.Find(m => string.Compare(m.Mdbname, TabName, true) == 0);
                            if (tem_MDBModel != null)
                            {
                                TemShortMdbName = tem_MDBModel.Shortname;
                            }
                            if (TemShortMdbName.Length > 0)
                            {
                                if (!TemShortMdbName.Equals(MdbModel.Shortname) && !SortName.ContainsKey(MdbModel.Shortname))
                                {
                                    SortName.Add(MdbModel.Shortname, TemShortMdbName);
                                }
                            }
                            else
                            {
                                // Reached only when the short name is empty at this point. A
                                // record whose short name matches the shipped one then forces a
                                // suffixed name; otherwise the shipped short name is kept.
                                tem_MDBModel = Temlist2.Find(m => string.Compare(m.Shortname, MdbModel.Shortname, true) == 0);
                                if (tem_MDBModel != null)
                                {
                                    TemShortMdbName = tem_MDBModel.Mdbname;
                                }
                                if (TemShortMdbName.Length > 0)
                                {
                                    TemShortMdbName = MdbModel.Shortname + Base.Fun.fun.GetGuidRandom(2, "1");
                                    if (!SortName.ContainsKey(MdbModel.Shortname))
                                    {
                                        SortName.Add(MdbModel.Shortname, TemShortMdbName);
                                    }
                                }
                                else
                                {
                                    TemShortMdbName = MdbModel.Shortname;
                                }

                            }
                        }
                    }
                    // Final lookup with the settled short name and table name. A hit is reused; a
                    // miss creates a new record whose Id is filled in by Add.
                    tem_MDBModel = Temlist2.Find(m => string.Compare(m.Shortname, TemShortMdbName, true) == 0 && string.Compare(m.Mdbname, TabName, true) == 0);
                    if (tem_MDBModel != null)
                    {
                        TemMdbId = tem_MDBModel.Id;
                    }
                    if (!Base.Fun.fun.pnumeric(TemMdbId))
                    {
                        Web.Model.Admin.Tem.Mdb TemMdb = new Web.Model.Admin.Tem.Mdb("", MdbModel.Title, MdbModel.SqlLink, TabName, TemShortMdbName, MdbModel.IsSetup);
                        Web.UI.Admin.Tem.Mdb tem_MDBUI = new Web.UI.Admin.Tem.Mdb();
                        if (tem_MDBUI.Add(ref TemMdb))
                        {
                            TemMdbId = TemMdb.Id;
                        }
                        TemMdb = null;
                    }
                    // The first mapping per package ID wins.
                    if (!TemMdbID.ContainsKey(MdbModel.Id))
                    {
                        TemMdbID.Add(MdbModel.Id, TemMdbId);
                    }
                    // Word files are named after the package table ID, for example
                    // Tem_MdbWord_5.yq with Tem_MdbWord_5_Schema.yq.
                    List<Web.Model.Admin.Tem.Word> Schema_Word = Tem_WordBLL.ReadTableFileNameToModel(Path + "/Templatemes/Tem_MdbWord_" + MdbModel.Id + "_Schema.yq", Path + "/Templatemes/Tem_MdbWord_" + MdbModel.Id + ".yq");
                    Web.UI.Admin.Tem.Word TemWordUI = new Web.UI.Admin.Tem.Word();
                    List<Web.Model.Admin.Tem.Word> NowWord = Tem_WordBLL.ReadList(TemMdbId);
                    // Add1 and Add2 bracket the AddValue calls for this table ID. A word already
                    // present by name, ignoring case, is not added again but gets SetIsBeing with
                    // 0.
                    TemWordUI.Add1(TemMdbId);
                    foreach (Web.Model.Admin.Tem.Word wModel in Schema_Word)
                    {
                        Web.Model.Admin.Tem.Word NowWordModel = NowWord.Find(w => string.Compare(w.Wordname, wModel.Wordname, true) == 0);
                        if (NowWordModel == null)
                        {
                            TemWordUI.AddValue(wModel);
                        }
                        else
                        {
                            Tem_WordBLL.SetIsBeing(NowWordModel.Id, "0");
                        }
                    }
                    TemWordUI.Add2(TemMdbId);
                    // Create runs for the table once its words are in place.
                    Web.UI.Admin.Tem.Mdb.Create(TemMdbId);

                }
                // Relations are handled in a second pass, after every table parameter and its
                // words exist, because a relation may point at a table that comes later in the
                // package.
                Web.BLL.Admin.Tem.Relation Tem_RelationBLL = new Web.BLL.Admin.Tem.Relation();
                Web.UI.Admin.Tem.Relation Tem_RelationUI = new Web.UI.Admin.Tem.Relation();
                foreach (Web.Model.Admin.Tem.Mdb MdbModel in Temlist)
                {
                    TemMdbId = MdbModel.Id;
                    if (TemMdbID.ContainsKey(TemMdbId))
                    {
                        TemMdbId = TemMdbID[TemMdbId];
                    }
                    // Read from the per-table relation files, named by the package table ID.
                    List<Web.Model.Admin.Tem.Relation> Schema_Relation = Tem_RelationBLL.ReadTableFileNameToModel(Path + "/Templatemes/Tem_MdbRelation_" + MdbModel.Id + "_Schema.yq", Path + "/Templatemes/Tem_MdbRelation_" + MdbModel.Id + ".yq");
                    List<Web.Model.Admin.Tem.Word> NewWord = Tem_WordBLL.ReadTableFileNameToModel(Path + "/Templatemes/Tem_MdbWord_" + MdbModel.Id + "_Schema.yq", Path + "/Templatemes/Tem_MdbWord_" + MdbModel.Id + ".yq");
                    // Installed words and relations are re-read for each table, so words added in
                    // the first pass are visible.
                    List<Web.Model.Admin.Tem.Word> NowWord2 = Tem_WordBLL.ReadList();
                    List<Web.Model.Admin.Tem.Relation> NowRelation = Tem_RelationBLL.ReadListAll();
                    foreach (Web.Model.Admin.Tem.Relation rModel in Schema_Relation)
                    {
                        // Package word IDs are first turned into names through this table's
                        // shipped word list, then into installed word IDs. The first word is
                        // looked up within the installed table, the second within the related
                        // table, whose ID has been remapped through TemMdbID.
                        Web.Model.Admin.Tem.Word Now = NewWord.Find(w => w.Id == rModel.MdbWordid);
                        string RelationID = rModel.Relationid;
                        if (TemMdbID.ContainsKey(RelationID))
                        {
                            RelationID = TemMdbID[RelationID];
                        }
                        string MdbWordName = "";
                        if (Now != null)
                        {
                            MdbWordName = Now.Wordname;
                        }
                        Now = NewWord.Find(w => w.Id == rModel.RelationWordid);
                        string RelationWordName = "";
                        if (Now != null)
                        {
                            RelationWordName = Now.Wordname;
                        }
                        // A relation whose two words cannot both be named is skipped.
                        if (MdbWordName.Length > 0 && RelationWordName.Length > 0)
                        {

                            Web.Model.Admin.Tem.Word NowWordModel = NowWord2.Find(w => w.Mdbid == TemMdbId && string.Compare(w.Wordname, MdbWordName, true) == 0);
                            string MdbWordID = "";
                            if (NowWordModel != null)
                            {
                                MdbWordID = NowWordModel.Id;
                            }
                            NowWordModel = NowWord2.Find(w => w.Mdbid == RelationID && string.Compare(w.Wordname, RelationWordName, true) == 0);
                            string RelationWordID = "";
                            if (NowWordModel != null)
                            {
                                RelationWordID = NowWordModel.Id;
                            }
                            // Added only when both installed word IDs pass pnumeric and no
                            // relation with the same four IDs exists yet; IsJoin is copied from
                            // the package.
                            if (Base.Fun.fun.pnumeric(RelationWordID) && Base.Fun.fun.pnumeric(MdbWordID) && NowRelation.Find(r => r.Mdbid == TemMdbId && r.Relationid == RelationID && r.MdbWordid == MdbWordID && r.RelationWordid == RelationWordID) == null)
                            {
                                Web.Model.Admin.Tem.Relation Relation = new Web.Model.Admin.Tem.Relation();
                                Relation.Mdbid = TemMdbId;
                                Relation.Relationid = RelationID;
                                Relation.MdbWordid = MdbWordID;
                                Relation.RelationWordid = RelationWordID;
                                Relation.IsJoin = rModel.IsJoin;
                                Tem_RelationUI.AddValue(Relation);
                            }
                        }
                    }
                    // Create runs again for the table after its relations.
                    Web.UI.Admin.Tem.Mdb.Create(TemMdbId);
                }
                // Site root used for the shared js and image folders and the style-module folders.
                string TemRealDir = Base.Fun.Management.RealDirectory("");
                //导入样式模块
                if (Base.IO.File.isexist(Path + "/Templatemes/Tem_StyleModule.yq"))
                {
                    // Installed style modules are read once before the loop, so modules added
                    // during the loop do not show up in later lookups.
                    Web.UI.Admin.Tem.StyleModule Tem_StyleModuleUI = new Web.UI.Admin.Tem.StyleModule();
                    Web.BLL.Admin.Tem.StyleModule tem_StyleModuleBLL = new Web.BLL.Admin.Tem.StyleModule();
                    List<Web.Model.Admin.Tem.StyleModule> Schema_StyleModule = tem_StyleModuleBLL.ReadTableFileNameToModel(Path + "/Templatemes/Tem_StyleModule_Schema.yq", Path + "/Templatemes/Tem_StyleModule.yq");
                    List<Web.Model.Admin.Tem.StyleModule> NowStyleModule = tem_StyleModuleBLL.ReadList();
                    Web.Model.Admin.Tem.StyleModule NowStyleModuleModel = new Web.Model.Admin.Tem.StyleModule();
                    string StyleID = "";
                    Web.Model.Admin.Tem.StyleModule Tem_StyleModuleModel = new Web.Model.Admin.Tem.StyleModule();
                    foreach (Web.Model.Admin.Tem.StyleModule sm in Schema_StyleModule)
                    {
                        // Posted StyleModule_ choice. 0 overwrites the installed module with the
                        // same table and title, 1 reuses a module whose six code parts are all
                        // equal, and anything else adds a new one.
                        isreturnjx = Fetch.getpost("StyleModule_" + sm.Id);
                        TemMdbId = sm.Mdbid;
                        if (TemMdbID.ContainsKey(TemMdbId))
                        {
                            TemMdbId = TemMdbID[TemMdbId];
                        }
                        StyleID = "";
                        if (isreturnjx.Equals("0"))
                        {
                            // The IsUser test is on the shipped module, so a shipped module not
                            // flagged 1 never finds a target here and is added instead.
                            NowStyleModuleModel = NowStyleModule.Find(m => m.Mdbid == TemMdbId && string.Compare(m.Title, sm.Title, true) == 0 && sm.IsUser == "1");
                            if (NowStyleModuleModel != null)
                            {
                                StyleID = NowStyleModuleModel.Id;
                            }
                        }
                        else if (isreturnjx.Equals("1"))
                        {
                            // Candidates have the same table, IsTem and title. The first whose
                            // Item, NoItem, HeaderItem, FooterItem, SeparItem and AlterItem all
                            // match is updated; if none matches, a new module is added.
                            List<Web.Model.Admin.Tem.StyleModule> NowStyleModule2 = tem_StyleModuleBLL.ReadList(TemMdbId, sm.IsTem, sm.Title);
                            foreach (Web.Model.Admin.Tem.StyleModule s in NowStyleModule2)
                            {
                                //只有代码相等才会更新其他的不变
                                if (s.Item.Equals(sm.Item) && s.NoItem.Equals(sm.NoItem) && s.HeaderItem.Equals(sm.HeaderItem) && s.FooterItem.Equals(sm.FooterItem) && s.SeparItem.Equals(sm.SeparItem) && s.AlterItem.Equals(sm.AlterItem))
                                {
                                    StyleID = s.Id;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            StyleID = "";
                        }
                        //获取带js和css的程序
                        Dictionary<string, string> NewFileName = new Dictionary<string, string>();
                        // PathFile lists the module's css and js files, separated by commas; newly
                        // copied files are appended to it.
                        string PathFile = sm.PathFile;
                        string fileExt = "";
                        string fileName = "";
                        // Files are copied under new names only for choice 2, and only when
                        // another installed module already uses the same folder path. Otherwise
                        // the shipped PathFile is kept as it is.
                        if (sm.Path.Length > 0 && isreturnjx.Equals("2") && NowStyleModule.Find(m => string.Compare(m.Path, sm.Path, true) == 0 && m.Id != StyleID) != null)
                        {
                            // Guards the package folder name against leaving the StyleModule image
                            // and js folders.
                            CheckInFolder(TemRealDir + "/Template/Images/StyleModule/", TemRealDir + "/Template/Images/StyleModule/" + sm.Path);
                            CheckInFolder(TemRealDir + "/Template/Js/StyleModule/", TemRealDir + "/Template/Js/StyleModule/" + sm.Path);
                            List<string> SourceList = Base.IO.Dir.ReadDirFile(Path + "/Templatemes/VelbeVio_System/Template/Images/StyleModule/" + sm.Path);
                            // One suffix per module, inserted before each file's extension. For
                            // example, a.css becomes a_xy.css when the suffix is _xy. NewFileName
                            // maps each new name back to the original.
                            string N = "_" + Base.Fun.fun.GetGuidRandom(4, "1");
                            //写Tem文件夹中的images文件
                            for (int y = 0; y < SourceList.Count; y++)
                            {
                                fileName = SourceList[y].ToString();
                                fileExt = Base.IO.File.FileExt(fileName);
                                fileName = fileName.Replace("." + fileExt, N + "." + fileExt);
                                if (!NewFileName.ContainsKey(fileName))
                                {
                                    NewFileName.Add(fileName, SourceList[y].ToString());
                                }
                                // Copies under the new name into the site folder and removes the
                                // extracted original.
                                Base.IO.File.CopyFile(Path + "/Templatemes/VelbeVio_System/Template/Images/StyleModule/" + sm.Path + "/" + SourceList[y].ToString(), TemRealDir + "/Template/Images/StyleModule/" + sm.Path + "/" + fileName);
                                Base.IO.File.DelFile(Path + "/Templatemes/VelbeVio_System/Template/Images/StyleModule/" + sm.Path + "/" + SourceList[y].ToString());
                                // A file whose extension contains css is recorded in PathFile; the
                                // js loop below tests for js instead.
                                if (fileExt.ToLower().Contains("css"))
                                {
                                    PathFile = PathFile + "/Template/Images/StyleModule/" + sm.Path + "/" + fileName + ",";
                                }
                            }
                            SourceList.Clear();
                            SourceList = Base.IO.Dir.ReadDirFile(Path + "/Templatemes/VelbeVio_System/Template/Js/StyleModule/" + sm.Path);
                            for (int y = 0; y < SourceList.Count; y++)
                            {
                                fileName = SourceList[y].ToString();
                                fileExt = Base.IO.File.FileExt(fileName);
                                fileName = fileName.Replace("." + fileExt, N + "." + fileExt);
                                if (!NewFileName.ContainsKey(fileName))
                                {
                                    NewFileName.Add(fileName, SourceList[y].ToString());
                                }
                                Base.IO.File.CopyFile(Path + "/Templatemes/VelbeVio_System/Template/Js/StyleModule/" + sm.Path + "/" + SourceList[y].ToString(), TemRealDir + "/Template/Js/StyleModule/" + sm.Path + "/" + fileName);
                                Base.IO.File.DelFile(Path + "/Templatemes/VelbeVio_System/Template/Js/StyleModule/" + sm.Path + "/" + SourceList[y].ToString());
                                if (fileExt.ToLower().Contains("js"))
                                {
                                    PathFile = PathFile + "/Template/Js/StyleModule/" + sm.Path + "/" + fileName + ",";
                                }
                            }
                            SourceList.Clear();
                            // Every file in PathFile, shipped or newly copied, is checked to lie
                            // inside the site root. It is then rewritten with WwwFileContent so
                            // that references to old names use the new ones.
                            if (PathFile.Length > 0)
                            {
                                PathFile = PathFile.TrimEnd(',');
                                string[] onepath = PathFile.Split(',');
                                string content = "";
                                for (int p = 0; p < onepath.Length; p++)
                                {
                                    CheckInFolder(TemRealDir, TemRealDir.TrimEnd('/') + onepath[p]);
                                    content = Base.IO.File.ReadFile(TemRealDir.TrimEnd('/') + onepath[p]);
                                    content = Web.UI.Admin.Tem.StyleModule.WwwFileContent(content, NewFileName);
                                    Base.IO.File.createfile(content, TemRealDir.TrimEnd('/') + onepath[p]);
                                }
                            }
                        }
                        // One model object is reused for every module, with each field overwritten
                        // here. The code parts go through WwwFileContent so they refer to any
                        // renamed files.
                        Tem_StyleModuleModel.IsTem = sm.IsTem;
                        Tem_StyleModuleModel.Item = Web.UI.Admin.Tem.StyleModule.WwwFileContent(sm.Item, NewFileName);
                        Tem_StyleModuleModel.AlterItem = Web.UI.Admin.Tem.StyleModule.WwwFileContent(sm.AlterItem, NewFileName);
                        Tem_StyleModuleModel.FooterItem = Web.UI.Admin.Tem.StyleModule.WwwFileContent(sm.FooterItem, NewFileName);
                        Tem_StyleModuleModel.HeaderItem = Web.UI.Admin.Tem.StyleModule.WwwFileContent(sm.HeaderItem, NewFileName);
                        Tem_StyleModuleModel.SeparItem = Web.UI.Admin.Tem.StyleModule.WwwFileContent(sm.SeparItem, NewFileName);
                        Tem_StyleModuleModel.NoItem = Web.UI.Admin.Tem.StyleModule.WwwFileContent(sm.NoItem, NewFileName);
                        Tem_StyleModuleModel.Css = Web.UI.Admin.Tem.StyleModule.WwwFileContent(sm.Css, NewFileName);
                        Tem_StyleModuleModel.IsSysid = sm.IsSysid;
                        Tem_StyleModuleModel.Path = sm.Path;
                        Tem_StyleModuleModel.PathFile = PathFile;
                        Tem_StyleModuleModel.Mdbid = TemMdbId;
                        Tem_StyleModuleModel.Title = sm.Title;
                        // A StyleID that passes pnumeric means that module is updated; otherwise
                        // the module is added.
                        if (Base.Fun.fun.pnumeric(StyleID))
                        {
                            Tem_StyleModuleModel.Id = StyleID;
                            Tem_StyleModuleUI.Modiy(Tem_StyleModuleModel);
                        }
                        else
                        {
                            // A new module whose table and title match an installed one gets a
                            // GetGuidRandom(2, "1") suffix on its title.
                            if (NowStyleModule.Find(m => m.Mdbid == TemMdbId && string.Compare(m.Title, sm.Title, true) == 0 && m.Id != StyleID) != null)
                            {
                                Tem_StyleModuleModel.Title = Tem_StyleModuleModel.Title + "_" + Base.Fun.fun.GetGuidRandom(2, "1");
                            }
                            // Add fills in the new Id, which becomes StyleID for the file and the
                            // map below.
                            Tem_StyleModuleUI.Add(ref Tem_StyleModuleModel);
                            StyleID = Tem_StyleModuleModel.Id;
                        }
                        if (PathFile.Length > 0)
                        {
                            // The file list is stored per module as PathFile_ plus the module ID
                            // under Velbevio_StyleModule.
                            Base.IO.File.createfile(PathFile, TemRealDir + "Velbevio_StyleModule/PathFile_" + StyleID + ".yq");
                        }
                        // Records the package-to-installed ID only when the two differ; list
                        // spreads and basictem labels read this map.
                        if (!StyleID.Equals(sm.Id) && !StyleModuleID.ContainsKey(sm.Id))
                        {
                            StyleModuleID.Add(sm.Id, StyleID);
                        }
                    }
                }
                //导入分页样式
                if (Base.IO.File.isexist(Path + "/Templatemes/Manager_Page.yq"))
                {
                    // Paging styles: choice 1 updates the installed style with the same title,
                    // ignoring case. Choice 2, a missing choice or no title match adds a new one,
                    // and only added styles go into PageID.
                    Web.BLL.Admin.Manager.Page PageBLL = new Web.BLL.Admin.Manager.Page();
                    List<Web.Model.Admin.Manager.Page> Schema_Page = PageBLL.ReadTableFileNameToModel(Path + "/Templatemes/Manager_Page_Schema.yq", Path + "/Templatemes/Manager_Page.yq");
                    List<Web.Model.Admin.Manager.Page> NowPage = PageBLL.ReadList();
                    Web.Model.Admin.Manager.Page NowPageModel = new Web.Model.Admin.Manager.Page();
                    string TemPageID = "";
                    foreach (Web.Model.Admin.Manager.Page p in Schema_Page)
                    {
                        TemPageID = "";
                        isreturnjx = Fetch.getpost("Manager_Page_" + p.ID);
                        if (isreturnjx.Equals("1"))
                        {
                            NowPageModel = NowPage.Find(p1 => string.Compare(p1.Title, p.Title, true) == 0);
                            if (NowPageModel != null)
                            {
                                TemPageID = NowPageModel.ID;
                            }

                        }
                        Web.Model.Admin.Manager.Page Temp = new Web.Model.Admin.Manager.Page();
                        Temp.Title = p.Title;
                        Temp.Content = p.Content;
                        Temp.ID = TemPageID;
                        Web.UI.Admin.Manager.Page PageUI = new Web.UI.Admin.Manager.Page();
                        if (Base.Fun.fun.pnumeric(TemPageID))
                        {
                            PageUI.Modiy(Temp);
                        }
                        else
                        {
                            PageUI.Add(ref Temp);
                            if (!PageID.ContainsKey(p.ID))
                            {
                                PageID.Add(p.ID, Temp.ID);
                            }
                        }
                    }
                }


                //导入节点和相关的关联，和列表页
                List<string> TemListClassID = new List<string>();
                // Template classes, their lists, per-list templates and per-list spreads are
                // written in one nested pass. TemListClassID collects the installed list IDs for
                // the index rewrite at the end.
                Web.BLL.Admin.Tem.Class TemClassBLL = new Web.BLL.Admin.Tem.Class();
                List<Web.Model.Admin.Tem.Class> Schema_Class = TemClassBLL.ReadTableFileNameToModel(Path + "/Templatemes/Tem_Class_Schema.yq", Path + "/Templatemes/Tem_Class.yq");
                Web.BLL.Admin.Tem.List TemListBLL = new Web.BLL.Admin.Tem.List();
                List<Web.Model.Admin.Tem.List> Schema_List = TemListBLL.ReadTableFileNameToModel(Path + "/Templatemes/Tem_Templatemes_Schema.yq", Path + "/Templatemes/Tem_Templatemes.yq");
                Web.BLL.Admin.Tem.Tem TemBLL = new Web.BLL.Admin.Tem.Tem();
                List<Web.Model.Admin.Tem.Tem> Schema_Tem = TemBLL.ReadTableFileNameToModel(Path + "/Templatemes/Tem_Tem_Schema.yq", Path + "/Templatemes/Tem_Tem.yq");
                Web.BLL.Admin.Tem.ListSpread TemListSpreadBLL = new Web.BLL.Admin.Tem.ListSpread();
                List<Web.Model.Admin.Tem.ListSpread> Schema_ListSpread = new List<Web.Model.Admin.Tem.ListSpread>();
                // The spread file is optional; without it Schema_ListSpread stays empty and the
                // spread step is skipped.
                if (Base.IO.File.isexist(Path + "/Templatemes/Tem_ListSpread.yq"))
                {
                    Schema_ListSpread = TemListSpreadBLL.ReadTableFileNameToModel(Path + "/Templatemes/Tem_ListSpread_Schema.yq", Path + "/Templatemes/Tem_ListSpread.yq");
                }
                string ClassID = "";
                string ListID = "";
                string ItemID = "";
                string Path1 = "";
                string Path2 = "";
                // One class model and one list model are reused for every class and list, with
                // their fields overwritten each time.
                Web.UI.Admin.Tem.Class Tem_ClassUI = new Web.UI.Admin.Tem.Class();
                Web.Model.Admin.Tem.Class Tem_ClassModel = new Web.Model.Admin.Tem.Class();
                Web.UI.Admin.Tem.List Tem_ListUI = new Web.UI.Admin.Tem.List();
                Web.Model.Admin.Tem.List Tem_ListModel = new Web.Model.Admin.Tem.List();
                foreach (Web.Model.Admin.Tem.Class cModel in Schema_Class)
                {
                    // TemClass_ value: an ID that passes pnumeric overwrites that class, while 0
                    // or empty creates one. The class's table ID is remapped through TemMdbID
                    // either way.
                    isreturnjx = Fetch.getpost("TemClass_" + cModel.Id);
                    TemMdbId = cModel.MdbId;
                    if (TemMdbID.ContainsKey(TemMdbId))
                    {
                        TemMdbId = TemMdbID[TemMdbId];
                    }
                    Tem_ClassModel.MdbId = TemMdbId;
                    Tem_ClassModel.Title = cModel.Title;
                    // For an overwritten class, the folder name stays the package path.
                    Path1 = cModel.Path;
                    if (Base.Fun.fun.pnumeric(isreturnjx))
                    {
                        //覆盖
                        Tem_ClassModel.Id = isreturnjx;
                        Tem_ClassUI.Modiy(Tem_ClassModel);
                    }
                    else
                    {
                        // A new class takes the posted TemPath_ folder name, with a
                        // GetGuidRandom(2, "1") suffix if that name is already in use. The result
                        // is checked to stay inside the Template directory before the class and
                        // its folder are created.
                        Path1 = Fetch.post("TemPath_" + cModel.Id);
                        if (Base.Fun.fun.pnumeric(TemClassBLL.ReadIDonPath(Path1)))
                        {
                            Path1 = Path1 + Base.Fun.fun.GetGuidRandom(2, "1");
                        }
                        CheckInFolder(NewPath, NewPath + "/" + Path1);
                        Tem_ClassModel.Isyes = cModel.Isyes;
                        Tem_ClassModel.Path = Path1;
                        Tem_ClassUI.Add(ref Tem_ClassModel);
                        Base.IO.Dir.CheckDir(NewPath + "/" + Path1);
                        // isreturnjx now holds the new class ID, so this class's lists attach to
                        // it.
                        isreturnjx = Tem_ClassModel.Id;
                    }

                    //下级分类
                    List<Web.Model.Admin.Tem.List> List_ModelList = Schema_List.FindAll(list => list.Classid == cModel.Id);
                    // Lists follow the same rule with TemList_ and TemListPath_; a new list's
                    // folder is checked for duplicates only within its class.
                    foreach (Web.Model.Admin.Tem.List l in List_ModelList)
                    {
                        ListID = Fetch.getpost("TemList_" + l.Id);
                        Path2 = l.Path;
                        Tem_ListModel.Classid = isreturnjx;
                        Tem_ListModel.Title = l.Title;
                        Tem_ListModel.Issys = l.Issys;
                        Tem_ListModel.ListID = l.ListID;
                        Tem_ListModel.FileName = l.FileName;
                        Tem_ListModel.Path = Path2;
                        if (Base.Fun.fun.pnumeric(ListID))
                        {
                            Tem_ListModel.Id = ListID;
                            Tem_ListUI.Modiy(Tem_ListModel, Tem_ListModel.Classid);
                        }
                        else
                        {
                            Path2 = Fetch.post("TemListPath_" + l.Id);
                            if (Base.Fun.fun.pnumeric(TemListBLL.ReadID(Path2, isreturnjx)))
                            {
                                Path2 = Path2 + Base.Fun.fun.GetGuidRandom(2, "1");
                            }
                            CheckInFolder(NewPath, NewPath + "/" + Path1 + "/" + Path2);
                            Tem_ListModel.Path = Path2;
                            Tem_ListUI.Add(ref Tem_ListModel);
                            Base.IO.Dir.CheckDir(NewPath + "/" + Path1 + "/" + Path2);
                        }
                        // Path2 is taken back from the saved list model. Both the package folder
                        // and the target folder are checked before the package list folder is
                        // copied over.
                        Path2 = Tem_ListModel.Path;
                        CheckInFolder(Path, Path + "/" + l.Path);
                        CheckInFolder(NewPath, NewPath + "/" + Path1 + "/" + Path2);
                        Base.IO.Dir.CopyDir(Path + "/" + l.Path, NewPath + "/" + Path1 + "/" + Path2);
                        // The list's css in the extracted Style folder is renamed from the package
                        // list ID to the installed one before the remaining files are copied at
                        // the end.
                        Base.IO.File.MdFileName(Path + "/Style/" + l.Id + ".css", Path + "/Style/" + Tem_ListModel.Id + ".css");

                        // Collected for the index rewrite.
                        TemListClassID.Add(Tem_ListModel.Id);
                        //有独立的模板
                        List<Web.Model.Admin.Tem.Tem> Schema_TemList = Schema_Tem.FindAll(t => t.Listid == l.Id);
                        // Templates are matched by ReadID with the installed list ID and the
                        // package template ID. A hit is updated; a miss is added and recorded in
                        // TemId. One template model is reused across the list's templates.
                        Web.Model.Admin.Tem.Tem Tem_Model = new Web.Model.Admin.Tem.Tem();
                        Web.UI.Admin.Tem.Tem Tem_UI = new Web.UI.Admin.Tem.Tem();
                        foreach (Web.Model.Admin.Tem.Tem t in Schema_TemList)
                        {
                            ItemID = TemBLL.ReadID(Tem_ListModel.Id, t.Id);
                            Tem_Model.Title = t.Title;
                            Tem_Model.Listid = Tem_ListModel.Id;
                            Tem_Model.Label = t.Label;
                            Tem_Model.Html = t.Html;
                            Tem_Model.Css = t.Css;
                            Tem_Model.IsJs = t.IsJs;
                            if (Base.Fun.fun.pnumeric(ItemID))
                            {
                                Tem_Model.Id = ItemID;
                                Tem_UI.Modiy(Tem_Model);
                            }
                            else
                            {
                                Tem_UI.Add(ref Tem_Model);
                                if (!TemId.ContainsKey(t.Id))
                                {
                                    TemId.Add(t.Id, Tem_Model.Id);
                                }
                            }
                        }
                        //有独立的扩展
                        if (Schema_ListSpread.Count > 0)
                        {
                            // Spreads for this list get their style module ID remapped through
                            // StyleModuleID, which the style module step above has already filled.
                            // A spread found by ReadID is updated; others are added and recorded
                            // in ListSpread.
                            List<Web.Model.Admin.Tem.ListSpread> Schema_ListSpreadList = Schema_ListSpread.FindAll(r => r.ListId == l.Id);
                            Web.UI.Admin.Tem.ListSpread ListSpreadUI = new Web.UI.Admin.Tem.ListSpread();
                            foreach (Web.Model.Admin.Tem.ListSpread ls in Schema_ListSpreadList)
                            {
                                ItemID = TemListSpreadBLL.ReadID(Tem_ListModel.Id, ls.Id);
                                ClassID = ls.StyleModuleId;
                                if (this.StyleModuleID.ContainsKey(ClassID))
                                {
                                    ClassID = this.StyleModuleID[ClassID];
                                }
                                Web.Model.Admin.Tem.ListSpread lsModel = new Web.Model.Admin.Tem.ListSpread();
                                lsModel.CssName = ls.CssName;
                                lsModel.Css = ls.Css;
                                lsModel.StyleModuleId = ClassID;
                                lsModel.ListId = Tem_ListModel.Id;
                                if (Base.Fun.fun.pnumeric(ItemID))
                                {
                                    lsModel.Id = ItemID;
                                    ListSpreadUI.Modiy(lsModel);
                                }
                                else
                                {
                                    ListSpreadUI.Add(ref lsModel);
                                    if (!ListSpread.ContainsKey(ls.Id))
                                    {
                                        ListSpread.Add(ls.Id, lsModel.Id);
                                    }
                                }

                            }
                        }
                    }
                }
                //分类写入后，再创建基本目录
                List<string> ReadListFile = Base.IO.Dir.ReadDirFile(Path + "/Templatemes/VelbeVio_System/js/");
                // Shared js and top-level image files are copied into the site root once classes
                // and lists exist.
                for (int i = 0; i < ReadListFile.Count; i++)
                {
                    //写Tem文件夹中的js文件
                    Base.IO.File.CopyFile(Path + "/Templatemes/VelbeVio_System/js/" + ReadListFile[i].ToString(), TemRealDir + "/js/" + ReadListFile[i].ToString());
                }
                ReadListFile = Base.IO.Dir.ReadDirFile(Path + "/Templatemes/VelbeVio_System/Template/Images");
                for (int i = 0; i < ReadListFile.Count; i++)
                {
                    //写Tem文件夹中的images文件
                    Base.IO.File.CopyFile(Path + "/Templatemes/VelbeVio_System/Template/Images/" + ReadListFile[i].ToString(), TemRealDir + "/Template/Images/" + ReadListFile[i].ToString());
                }
                ReadListFile.Clear();
                //重新写入Label.js
                Web.UI.Admin.Tem.Mdb MdbUI = new Web.UI.Admin.Tem.Mdb();
                // Regenerates the label script now that every table parameter is installed.
                MdbUI.CreateJS();
                //文件移动
                Base.IO.Dir.DelDir(Path + "/templatemes");
                // The metadata folder has just been deleted, so the rest of the extracted package
                // is copied into the folder named by Path1. Path1 still holds the path of the last
                // class processed; with no classes it is empty and the copy goes straight into the
                // Template directory.
                CheckInFolder(NewPath, NewPath + "/" + Path1);
                Base.IO.Dir.CopyDir(Path, NewPath + "/" + Path1);
                string SortPath = "";
                string IndexRead = "";
                // One HTML parser serves every index page and all recursive rewrite calls.
                CmsHtml.Html cmshtml = new CmsHtml.Html();
                //替换生成的主页关联中的导入模板前的标识
                foreach (string SortID in TemListClassID)
                {
                    // Path_ plus the list ID under Velbevio_List holds the list's folder relative
                    // to the Template directory. Its Index.html is rewritten through the maps
                    // filled above, its relationships are updated from the new text, and the file
                    // is saved.
                    SortPath = Base.IO.File.ReadFile(NewPath + "/Velbevio_List/Path_" + SortID + ".yq");
                    IndexRead = Base.IO.File.ReadFile(NewPath + SortPath + "/Index.html");
                    // A list without an Index.html is skipped.
                    if (IndexRead.Length > 0)
                    {
                        IndexRead = WriteSortNameList(cmshtml, IndexRead);
                        Web.UI.Admin.Tem.Relationship RelationshipUI = new Web.UI.Admin.Tem.Relationship();
                        RelationshipUI.Update(IndexRead, SortID);
                        Base.IO.File.createfile(IndexRead, NewPath + SortPath + "/Index.html");
                    }


                }
                cmshtml.Dispose();
            }
            catch (Exception e)
            {
                // The failure is only logged; the caller sees false.
                Flag = false;
                Base.Error.Error.WriteError(e);
            }
            finally
            {
                //删除该上传目录
                Base.IO.Dir.DelDir(Path);
            }
            // True only when every step ran without an exception.
            return Flag;
        }

        /// <summary>
        /// 确认目标路径位于指定目录之内
        /// </summary>
        private static void CheckInFolder(string baseDir, string target)
        {
            // Both paths are made absolute, trailing separators are trimmed and exactly one
            // separator is appended, so a target equal to the base passes. With base
            // C:\site\Template, C:\site\Template\a passes. C:\site\Template2 fails, because
            // C:\site\Template2\ does not start with C:\site\Template\. An empty argument stands
            // for the current directory.
            string root = System.IO.Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir).TrimEnd('\\', '/') + System.IO.Path.DirectorySeparatorChar;
            string full = System.IO.Path.GetFullPath(string.IsNullOrEmpty(target) ? "." : target).TrimEnd('\\', '/') + System.IO.Path.DirectorySeparatorChar;
            // The comparison ignores case, and GetFullPath has already resolved any .. segments,
            // so C:\site\Template\..\x fails.
            if (!full.StartsWith(root, StringComparison.OrdinalIgnoreCase))
            {
                // Not handled here; a call inside WriteShortNameTwo's try block turns this into a
                // false result.
                throw new ArgumentException("Path is outside the target folder: " + target);
            }
        }

        /// <summary>
        /// 获取重新写入html中的新名称
        /// </summary>
        /// <returns></returns>
        public string WriteSortNameList(CmsHtml.Html html, string Content)
        {
            // Rewrites every label in Content through the instance maps and calls itself on nested
            // label text, stored templates and style-module files. Those maps must already hold
            // this import's mappings.
            if (Content.Length > 0)
            {
                // Collects labels of the listed kinds, each with its placeholder, its markup and
                // its original HTML. The Replace calls below work on the Content returned through
                // ref.
                List<CmsHtml.HtmlLabel> HtmlLab = html.GetHtmlArray(ref Content, "template|list|navigate|word|get|sys", CmsHtml.Html.VelbeVioDepthDefault);
                // Scratch strings shared by all labels, several of them reused for unrelated
                // values within a branch. The local StyleModuleID hides the field of the same
                // name, which is reached as this.StyleModuleID.
                string StyleModuleID = "",StyleModuleContent="",ListContent="",LabelString="",LabType="",LabName="",TemId="",PageValue="",PageStyle="";
                string[] ABCDE;
                Base.Xml.XmlHelper refhtml;
                Web.BLL.Admin.Tem.Tem TemBLL;
                foreach (CmsHtml.HtmlLabel i in HtmlLab)
                {
                    // Each label's markup is parsed as XML with a velbevio element, whose
                    // attributes are read and written below.
                    refhtml = new Base.Xml.XmlHelper("", i.LabelString);
                    // The type attribute, compared in lower case, picks the branch.
                    LabType = refhtml.GetAttributeValue("velbevio", "type").ToLower();
                    if (LabType.Equals("word") || LabType.Equals("get") || LabType.Equals("sys"))
                    {
                        // When no short name was renamed, there is nothing to rewrite for these
                        // labels.
                        if (this.SortName.Count > 0)
                        {
                            LabName = refhtml.GetAttributeValue("velbevio", "name");
                            ABCDE = LabName.Split('.');
                            // Only a two-part name such as news.title is remapped, by its first
                            // part. With SortName mapping news to news_b it becomes news_b.title;
                            // a name with no dot or with two dots is left alone.
                            if (ABCDE.Length == 2 && SortName.ContainsKey(ABCDE[0]))
                            {
                                refhtml.SetAttributeValue("velbevio", "name", SortName[ABCDE[0]] + "." + ABCDE[1]);
                                LabelString = refhtml.Save();
                                // Swaps the placeholder for the saved label, passed through
                                // UrlHtml with the label's UrlCount.
                                Content = Content.Replace(i.LabelPosition, CmsHtml.Html.UrlHtml(LabelString, i.UrlCount));
                            }

                        }
                    }
                    else if (LabType.Equals("template"))
                    {
                        TemId = refhtml.GetAttributeValue("velbevio", "id");
                        // Only templates added by this import appear in TemId; labels pointing at
                        // updated templates keep their ID.
                        if (Base.Fun.fun.pnumeric(TemId) && this.TemId.ContainsKey(TemId))
                        {
                            refhtml.SetAttributeValue("velbevio", "id", this.TemId[TemId]);
                            LabelString = refhtml.Save();
                            Content = Content.Replace(i.LabelPosition, CmsHtml.Html.UrlHtml(LabelString, i.UrlCount));
                            // The added template's stored HTML under Velbevio_Tem is rewritten
                            // recursively with the same maps and saved back to the file. It is
                            // then stored in the database together with the new label markup
                            // through SetLabelandHtml.
                            StyleModuleContent = Base.IO.File.ReadFile(NewPath + "Velbevio_Tem/Html_" + this.TemId[TemId] + ".yq");
                            if (StyleModuleContent.Length > 0)
                            {
                                ListContent = WriteSortNameList(html, StyleModuleContent);
                                Base.IO.File.createfile(ListContent, NewPath + "Velbevio_Tem/Html_" + this.TemId[TemId] + ".yq");
                                TemBLL = new Web.BLL.Admin.Tem.Tem();
                                TemBLL.SetLabelandHtml(LabelString, Base.Fun.fun.NoCon(ListContent), this.TemId[TemId]);
                            }
                        }
                    }
                    else if (LabType.Equals("navigate"))
                    {
                        // Navigation labels are touched only when some short name was renamed.
                        if (this.SortName.Count > 0)
                        {
                            PageValue = refhtml.GetAttributeValue("velbevio", "word");
                            if (!string.IsNullOrEmpty(PageValue))
                            {
                                PageStyle = "";
                                // Title and Url values are taken from the word attribute with
                                // RegExpValue. A value of the form Shortname.Field has its prefix
                                // remapped, and the values present are joined into PageStyle, each
                                // followed by a semicolon.
                                LabType = Base.Fun.Regxp.RegExpValue(PageValue, "Title");
                                LabName = Base.Fun.Regxp.RegExpValue(PageValue, "Url");
                                if (!string.IsNullOrEmpty(LabType))
                                {
                                    ABCDE = LabType.Split('.');
                                    if (ABCDE.Length == 2 && SortName.ContainsKey(ABCDE[0]))
                                    {
                                        LabType = SortName[ABCDE[0]] + "." + ABCDE[1];
                                    }
                                    PageStyle = PageStyle + LabType + ";";
                                }
                                if (!string.IsNullOrEmpty(LabName))
                                {
                                    ABCDE = LabName.Split('.');
                                    if (ABCDE.Length == 2 && SortName.ContainsKey(ABCDE[0]))
                                    {
                                        LabName = SortName[ABCDE[0]] + "." + ABCDE[1];
                                    }
                                    PageStyle = PageStyle + LabName + ";";
                                }
                                // Replaces the whole original word value in Content with
                                // PageStyle.
                                Content = Base.Fun.fun.Replace(Content, PageValue, PageStyle);
                            }
                            // The at and recat attribute values go to ReplaceAt, which works on
                            // Content by ref.
                            ReplaceAt(ref Content, refhtml.GetAttributeValue("velbevio", "at"));
                            ReplaceAt(ref Content, refhtml.GetAttributeValue("velbevio", "recat"));
                            LabName = refhtml.GetAttributeValue("velbevio", "name");
                            // The label name itself is looked up as a whole short name, without
                            // splitting on a dot.
                            if (SortName.ContainsKey(LabName))
                            {
                                refhtml.SetAttributeValue("velbevio", "name", SortName[LabName]);
                                LabelString = refhtml.Save();
                                Content = Content.Replace(i.LabelPosition, CmsHtml.Html.UrlHtml(LabelString, i.UrlCount));
                            }
                        }
                    }
                    else if (LabType.Equals("list")|| LabType.Equals("basictem"))
                    {
                        //替换列表中模型问题
                        StyleModuleContent = refhtml.GetAttributeValue("velbevio", "style");
                        // Name, page and style are read before any attribute changes, so later
                        // tests see the values as they came from the package.
                        LabName = refhtml.GetAttributeValue("velbevio", "name");
                        PageValue = refhtml.GetAttributeValue("velbevio", "page");
                        //at
                        ReplaceAt(ref Content, refhtml.GetAttributeValue("velbevio", "at"));
                        //order
                        ReplaceOrder(ref Content, refhtml.GetAttributeValue("velbevio", "order"));
                        //getwhere
                        PageStyle = refhtml.GetAttributeValue("velbevio", "getwhere");
                        // getwhere and getorder hold URL-encoded label text. Each is decoded,
                        // rewritten recursively, re-encoded with UrlHtml at count 1 and stored
                        // back.
                        if (!string.IsNullOrEmpty(PageStyle))
                        {
                            refhtml.SetAttributeValue("velbevio", "getwhere", CmsHtml.Html.UrlHtml(WriteSortNameList(html, HttpUtility.UrlDecode(PageStyle)), 1));
                        }
                        PageStyle = refhtml.GetAttributeValue("velbevio", "getorder");
                        //getorder
                        if (!string.IsNullOrEmpty(PageStyle))
                        {
                            refhtml.SetAttributeValue("velbevio", "getorder", CmsHtml.Html.UrlHtml(WriteSortNameList(html, HttpUtility.UrlDecode(PageStyle)), 1));
                        }
                        if (LabType.Equals("basictem"))
                        {
                            // basictem labels carry a style module ID in id, remapped through the
                            // field StyleModuleID when the module got a new ID.
                            StyleModuleID = refhtml.GetAttributeValue("velbevio", "id");
                            if (this.StyleModuleID.ContainsKey(StyleModuleID))
                            {
                                StyleModuleID = this.StyleModuleID[StyleModuleID];
                            }
                        }
                        else
                        {
                            // For list labels, the name is a whole short name remapped through
                            // SortName.
                            if (SortName.ContainsKey(LabName))
                            {
                                refhtml.SetAttributeValue("velbevio", "name", SortName[LabName]);
                            }
                            // A numeric style is a list spread ID. When that spread was added by
                            // this import, the label is pointed at the new ID, and the style
                            // module ID stored for the spread under Velbevio_Spread is picked up
                            // for the rewrite below.
                            if (Base.Fun.fun.pnumeric(StyleModuleContent))
                            {
                                if (this.ListSpread.ContainsKey(StyleModuleContent))
                                {
                                    refhtml.SetAttributeValue("velbevio", "style", this.ListSpread[StyleModuleContent]);
                                    StyleModuleID = Base.IO.File.ReadFile(NewPath + "Velbevio_Spread/StyleModule_" + this.ListSpread[StyleModuleContent] + ".yq");
                                }
                            }
                            else
                            {
                                // A non-numeric style means the label's own inner value holds the
                                // item markup, which is URL-decoded, rewritten recursively and
                                // stored back encoded.
                                ListContent = HttpUtility.UrlDecode(refhtml.GetValue("velbevio"));
                                if (ListContent.Length > 0)
                                {
                                    ListContent = WriteSortNameList(html, ListContent);
                                    refhtml.SetValue("velbevio", CmsHtml.Html.UrlHtml(ListContent, 1));
                                }
                            }
                        }


                        // For a style module ID that passes pnumeric, the stored Item, NoItem,
                        // HeaderItem, FooterItem, SeparItem and AlterItem files are each read
                        // through FNoCon and rewritten with the same maps. Each result is written
                        // back to its file and saved to the database. Item is always written; the
                        // other five only when their file has content.
                        if (Base.Fun.fun.pnumeric(StyleModuleID))
                        {
                            Web.BLL.Admin.Tem.StyleModule StyleModuleBLL = new Web.BLL.Admin.Tem.StyleModule();
                            StyleModuleContent = Base.Fun.fun.FNoCon(Base.IO.File.ReadFile(NewPath + "Velbevio_StyleModule/Item_" + StyleModuleID + ".yq"));
                            StyleModuleContent = WriteSortNameList(html, StyleModuleContent);
                            Base.IO.File.createfile(StyleModuleContent, NewPath + "Velbevio_StyleModule/Item_" + StyleModuleID + ".yq");
                            StyleModuleBLL.Update_Item(StyleModuleID, StyleModuleContent);
                            StyleModuleContent = Base.Fun.fun.FNoCon(Base.IO.File.ReadFile(NewPath + "Velbevio_StyleModule/NoItem_" + StyleModuleID + ".yq"));
                            if (StyleModuleContent.Length > 0)
                            {
                                StyleModuleContent = WriteSortNameList(html, StyleModuleContent);
                                Base.IO.File.createfile(StyleModuleContent, NewPath + "Velbevio_StyleModule/NoItem_" + StyleModuleID + ".yq");
                                StyleModuleBLL.Update_NoItem(StyleModuleID, StyleModuleContent);
                            }
                            StyleModuleContent = Base.Fun.fun.FNoCon(Base.IO.File.ReadFile(NewPath + "Velbevio_StyleModule/HeaderItem_" + StyleModuleID + ".yq"));
                            if (StyleModuleContent.Length > 0)
                            {
                                StyleModuleContent = WriteSortNameList(html, StyleModuleContent);
                                Base.IO.File.createfile(StyleModuleContent, NewPath + "Velbevio_StyleModule/HeaderItem_" + StyleModuleID + ".yq");
                                StyleModuleBLL.Update_HeaderItem(StyleModuleID, StyleModuleContent);
                            }
                            StyleModuleContent = Base.Fun.fun.FNoCon(Base.IO.File.ReadFile(NewPath + "Velbevio_StyleModule/FooterItem_" + StyleModuleID + ".yq"));
                            if (StyleModuleContent.Length > 0)
                            {
                                StyleModuleContent = WriteSortNameList(html, StyleModuleContent);
                                Base.IO.File.createfile(StyleModuleContent, NewPath + "Velbevio_StyleModule/FooterItem_" + StyleModuleID + ".yq");
                                StyleModuleBLL.Update_FooterItem(StyleModuleID, StyleModuleContent);
                            }
                            StyleModuleContent = Base.Fun.fun.FNoCon(Base.IO.File.ReadFile(NewPath + "Velbevio_StyleModule/SeparItem_" + StyleModuleID + ".yq"));
                            if (StyleModuleContent.Length > 0)
                            {
                                StyleModuleContent = WriteSortNameList(html, StyleModuleContent);
                                Base.IO.File.createfile(StyleModuleContent, NewPath + "Velbevio_StyleModule/SeparItem_" + StyleModuleID + ".yq");
                                StyleModuleBLL.Update_SeparItem(StyleModuleID, StyleModuleContent);
                            }
                            StyleModuleContent = Base.Fun.fun.FNoCon(Base.IO.File.ReadFile(NewPath + "Velbevio_StyleModule/AlterItem_" + StyleModuleID + ".yq"));
                            if (StyleModuleContent.Length > 0)
                            {
                                StyleModuleContent = WriteSortNameList(html, StyleModuleContent);
                                Base.IO.File.createfile(StyleModuleContent, NewPath + "Velbevio_StyleModule/AlterItem_" + StyleModuleID + ".yq");
                                StyleModuleBLL.Update_AlterItem(StyleModuleID, StyleModuleContent);
                            }
                        }
                        // The page attribute is rewritten only when some paging style was newly
                        // added.
                        if (PageValue.Length > 0 && this.PageID.Count > 0)
                        {
                            PageStyle = Base.Fun.Regxp.RegExpValue(PageValue, "Style");
                            if (PageStyle.Length > 0 && Base.Fun.fun.pnumeric(PageStyle) && this.PageID.ContainsKey(PageStyle))
                            {
                                // Example: page Style:3; becomes Style:12; when PageID maps 3 to
                                // 12. Only the exact Style:N; form is replaced.
                                PageValue = PageValue.Replace("Style:" + PageStyle + ";", "Style:" + this.PageID[PageStyle] + ";");
                            }
                            refhtml.SetAttributeValue("velbevio", "page", PageValue);
                        }
                        // Saves the label with every attribute change made above and swaps it into
                        // its placeholder.
                        LabelString = refhtml.Save();
                        Content = Content.Replace(i.LabelPosition, CmsHtml.Html.UrlHtml(LabelString, i.UrlCount));
                    }
                    // Puts back the original HTML of any label not replaced above; for labels
                    // already swapped, the placeholder is gone and this has no effect.
                    Content = Content.Replace(i.LabelPosition, i.LabelHtmlString);
                    // Releases the parsed label before moving to the next one.
                    refhtml.Dispose();
                }
            }
            // Unchanged when Content was empty; otherwise every label in it has been rewritten or
            // restored.
            return Content;
        }
    }
}
