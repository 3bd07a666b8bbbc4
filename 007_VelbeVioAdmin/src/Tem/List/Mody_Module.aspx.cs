/*
 * Drives the visual module editor for a template identified by listid. Save and load pass the same
 * Index.html in opposite directions. Saving normalizes the posted HTML's template URLs to
 * "[$Path$]", prepends the VarValue.yq definitions, writes Index.html, logs the update and
 * regenerates the template's CSS and DHtml. Loading first checks the related blocks: if any carry
 * a TemMessage, a page listing the reasons is returned instead of the editor. Otherwise it renders
 * the template in demo mode and injects a link to Modi_Module_Css.aspx, container styles and
 * Module.js. The page is then written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using Base.Log;
using VelbeVio.Window;
using Base.Xml;
using Web.Language;
using Base.Fun;
using System.Data.SqlClient;
using CmsHtml;
using Base.Network;
using Web.BLL;
using Web.UI;
using Web.UI.Admin.Manager;
using Web.UI.Admin.Tem;
using Web.UI.Admin.System;
using Web.Model.Admin.Tem;
using Web.BLL.Admin.Tem;
using Web.Model.Admin.System;


namespace VelbeVio.Admin.Tem.List
{
    public partial class Modiy_Module : System.Web.UI.Page
    {
        #region 参数
        /// <summary>
        /// 传过来的ID
        /// </summary>
        protected string id = "";
        protected string Html = "";
        #endregion

        #region 页面加载
        protected void Page_Load(object sender, EventArgs e)
        {
            if (fun.IsSelfRefer())
            {
                Users.CheckPermission();
                // The id comes from "listid", and action is read only from the posted body, so a
                // query-string action never triggers a save.
                id = Base.Fun.Fetch.getpost("listid");
                string action = Base.Fun.Fetch.post("action");
                string actionWinViewYN = Base.Fun.Fetch.getpost("winview");
                if (fun.pnumeric(id))
                {
                    string _path = "";
                    Web.UI.Admin.Tem.List ListBll = new Web.UI.Admin.Tem.List();
                    _path = ListBll.ReadPath(id);
                    if (_path.Length > 0)
                    {
                        string _rootPath = Base.Fun.Management.RealDirectory();
                        if (action.Equals("save"))
                        {
                            string _parame_content = Base.IO.File.ReadFile(_rootPath + "Template/" + _path + "/VarValue.yq");
                            string _Html = Base.Fun.Fetch.post("htmlcontent");
                                Web.Model.Admin.System.SiteInfo siteinfoBll = new Web.UI.Admin.System.SiteInfo().GetInfo();
                                // Which absolute prefix is reversed depends on whether
                                // ModelDomainUrl is set, not on the second-domain flag.
                                if (siteinfoBll.ModelDomainUrl.Length > 0)
                                {       
                                    _Html = _Html.Replace(siteinfoBll.ModelDomainUrl + ListBll.ReadParentPath(id) + "/", "[$Path$]/");
                                }else{
                                    _Html = _Html.Replace("/Template/" + ListBll.ReadParentPath(id) + "/", "[$Path$]/");
                                }
                                string _url = Server.UrlDecode(Base.Fun.Fetch.GetUrl());
                                // Placeholders that the browser prefixed with the page URL are
                                // reduced back to a bare "[$Path$]/".
                                _Html = _Html.Replace(_url + "{$Path$}/", "[$Path$]/").Replace(_url + "[$Path$]/", "[$Path$]/");
                                if (!string.IsNullOrEmpty(_parame_content))
                                {
                                    // The variable definitions are put back at the top of the
                                    // file, because the editor works on the HTML without them.
                                    _Html = _parame_content + "\r\n" + _Html;
                                }
                                Log.Add(LogType.Update, TablePrefix.GetTableName("Tem_Tem_List"), "ID="+id);
                                Base.IO.File.createfile(_Html, _rootPath + "Template/" + _path + "/Index.html");
                                // CSS and the DHtml file are regenerated only after the new
                                // Index.html is written.
                                Web.UI.Admin.Tem.List.CreateCss("0", id);
                                Web.UI.Admin.Tem.List.CreateUserDhtml(id, "/Template/" + _path + "/Index.DHtml");
                                if (!actionWinViewYN.Equals("no"))
                                {
                                    WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("模板保存成功。"));
                                }
                                Response.End();
                        }
                        else
                        {
                            Web.BLL.Admin.Tem.Relationship RelationBll = new Web.BLL.Admin.Tem.Relationship();
                            List<Web.Model.Admin.Tem.Tem> TemList = RelationBll.ModelTemList(id);
                            StringBuilder msg = new StringBuilder();
                            // The counter advances only for blocks that have a message. If just
                            // the second of three blocks has one, it is listed as "1、".
                            int ii = 1;
                            foreach(Web.Model.Admin.Tem.Tem model in TemList){
                                if (!string.IsNullOrEmpty(model.TemMessage))
                                {
                                    msg.Append("<b>" + ii.ToString() + "、" + Language.getKeyValue("区块") + "：" + model.Title + "</b><br/>&nbsp;&nbsp;&nbsp;&nbsp;" + model.TemMessage + "<br/>");
                                    ii++;
                                }
                            }
                            if (msg.Length > 0)
                            {
                                // Shows the reasons and calls the parent window's
                                // ModuleOpenWinCloseButton instead of rendering the editor.
                                Response.Write("<html><body>" + Language.getKeyValue("此模板不能实现可视化显示，原因如下：") + "<br/>" + msg.ToString() + "<script type=\"text/javascript\">parent.ModuleOpenWinCloseButton();</script></body></html>");
                            }
                            else
                            {
                                string _parame_content = Base.IO.File.ReadFile(_rootPath + "Template/" + _path + "/Parameter.yq");
                                string _varValue_content = Base.IO.File.ReadFile(_rootPath + "Template/" + _path + "/VarValue.yq");
                                Html _Html = new Html();
                                if (!string.IsNullOrEmpty(_varValue_content))
                                {
                                    // Builds a comma-joined list of variable names, e.g. "a,b,",
                                    // which is later passed to ViewMemberListFun.
                                    List<HtmlLabel> _varValueArray = _Html.GetHtmlArrayNoReplace(_varValue_content, "varvalue", 1);
                                    _varValue_content = "";
                                    foreach (HtmlLabel var in _varValueArray)
                                    {
                                        XmlHelper XmlStr = new XmlHelper("", var.LabelString);
                                        _varValue_content += XmlStr.GetAttributeValue("velbevio", "name") + ",";
                                        XmlStr.Dispose();
                                    }
                                }
                                // Rendering uses the saved preview parameters and this template's
                                // id in demo mode.
                                _Html.SetQuerystring = _parame_content;
                                _Html.TemId = id;
                                _Html.IsDemo = 1;//表示启用样式表
                                Html = _Html.CreateHtml();
                                // Links the generated stylesheet page with only the list id, so
                                // that page renders this template's block styles. Containers get a
                                // minimum size so empty ones stay visible, plus a background color
                                // when the HTML contains class="sycmspage".
                                Html = fun.Replace(Html, "</head>", "<link type=\"text/css\" name=\"VelbeVioDemo\" rel=\"stylesheet\" href=\"Modi_Module_Css.aspx?ID=" + id + "\">\r\n<style type=\"text/css\" id=\"TemModuleStyle\">.Container{min-height:25px;min-width:25px;" + (Html.Contains("class=\"sycmspage\"") ? "background-color:#E8F6FD;" : "") + "}</style>\r\n</head>");
                                // Disables the context menu and text selection, then starts
                                // ContainersReadFun with the id. An empty Parameter.yq also opens
                                // a dialog with the localized usage note.
                                Html = fun.Replace(Html, "</body>", "<div Id=\"ScriptViewJs\"><div id=\"ViewQueryDiv\" style=\"display:none;width:0px;height:0px;\"></div><script src=\"../../js/Module.js\" type=\"text/javascript\"></script><script type=\"text/javascript\">ViewMemberListFun('" + _varValue_content + "');$(document).ready(function(){document.oncontextmenu = function() {return false;};document.onselectstart = function() {return false;};ContainersReadFun(" + id + ");});" + (_parame_content.Length == 0 ? "Dialog.alert('" + Language.getKeyValue("可视化说明") + "');" : "") + "</script></div>\r\n</body>");
                                // The renderer is disposed once its HTML has been taken, before
                                // the page is written.
                                _Html.Dispose();
                                Response.Write(Web.UI.Html.VelbeVioHtml.SetHtml(Html));
                            }
                            // Ends the response in both load outcomes, after the reasons page or
                            // after the editor page.
                            Response.End();
                        }
                    }
                }
            }
        }
        #endregion
    }
}
