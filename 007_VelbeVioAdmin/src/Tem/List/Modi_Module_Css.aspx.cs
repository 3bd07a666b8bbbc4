/*
 * Serves a template's combined stylesheet as a text/css response, built from the template's files
 * on disk. It resolves the template folder from the request id, reads its variable, parameter and
 * style files, and configures an Html renderer. With a TemID list it renders those blocks and
 * prefixes the template's own All.css, optionally importing the parent's All.css. Without one it
 * renders the styles of the blocks on the template itself. The result is the template CSS followed
 * by the renderer's Css() output, and the response is then ended.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Text;
using Base.Log;
using VelbeVio.Window;
using Base.Xml;
using Web.Language;
using Base.Fun;
using System.IO;
using CmsHtml;
using Web.BLL;
using Web.UI;
using Web.UI.Admin.Tem;
using Web.UI.Admin.Manager;
using Web.UI.Admin.System;
using Web.Model.Admin.Tem;
using Web.BLL.Admin.Tem;
using Web.Model.Admin.System;


namespace VelbeVio.Admin.Tem.List
{
    public partial class Modi_Module_Css : System.Web.UI.Page
    {
        #region 页面加载
        protected void Page_Load(object sender, EventArgs e)
        {
             // Sets the content type first, so the response is treated as a stylesheet even when
             // the later checks write nothing.
             Response.ContentType = "text/css";
            // All the work, including the permission check and Response.End, runs only when
            // IsSelfRefer passes; otherwise an empty stylesheet is returned.
            if (fun.IsSelfRefer())
            {
                Users.CheckPermission();
                string id = Base.Fun.Fetch.getpost("id");
                string TemID = Base.Fun.Fetch.getpost("TemID");
                Web.UI.Admin.Tem.List ListBll = new Web.UI.Admin.Tem.List();
                Web.Model.Admin.Tem.List ListModel = ListBll.View(id);
                string _path = ListBll.ReadPath(id);
                // An empty path means no template folder was resolved, so nothing is written
                // before the response ends.
                if (_path.Length > 0)
                {
                    string _rootPath = Base.Fun.Management.RealDirectory();
                    string _varValue_content = Base.IO.File.ReadFile(_rootPath + "Template/" + _path + "/VarValue.yq");

                    Html _Html = new Html();
                    if (!string.IsNullOrEmpty(_varValue_content))
                    {
                        // Gathers the name attribute of each varvalue label into a comma-joined
                        // string, e.g. names a and b give "a,b," with a trailing comma.
                        List<HtmlLabel> _varValueArray = _Html.GetHtmlArrayNoReplace(_varValue_content, "varvalue", 1);
                        _varValue_content = "";
                        foreach (HtmlLabel var in _varValueArray)
                        {
                            XmlHelper XmlStr = new XmlHelper("", var.LabelString);
                            _varValue_content += XmlStr.GetAttributeValue("velbevio", "name") + ",";
                            XmlStr.Dispose();
                        }
                    }
                    string allcsscontent="";
                        // The renderer gets the saved query string from Parameter.yq, the same
                        // file Modi_Setup writes.
                        _Html.SetQuerystring = Base.IO.File.ReadFile(_rootPath + "Template/" + _path + "/Parameter.yq");
                        if (TemID.Length > 0)
                        {
                            StringBuilder temount=new StringBuilder();
                            string[] TemIDtemp = TemID.Split(',');
                            foreach (string str in TemIDtemp)
                            {
                                // Builds one Template tag per comma-separated id, so TemID "3,7"
                                // yields two tags; ids are not trimmed, so "3, 7" keeps the space.
                                temount.Append("<velbevio type=\"Template\" id=\"" + str + "\"> </velbevio>\r\n");
                            }
                            _Html.TemContent = temount.ToString();//读取到当前区块
                            _Html.TemContentPath = ListBll.ReadParentPath(id);//读取对应的Path
                            allcsscontent = Base.IO.File.ReadFile(_rootPath + "Template/" + _path + "/Style/All.css");
                            Web.Model.Admin.System.SiteInfo siteinfoBll = new Web.UI.Admin.System.SiteInfo().GetInfo();
                            string _templatePath = "/Template/";
                            if (siteinfoBll.IsOpenSecondDomain.Equals(1))
                            {
                                _templatePath = siteinfoBll.ModelDomainUrl;
                            }
                            // The @import is prepended, not appended, so it stays ahead of all
                            // other rules; it is skipped when IsNoClassCss is "1" or the parent
                            // has no All.css.
                            if (!ListModel.IsNoClassCss.Equals("1") && Base.IO.File.isexist(_rootPath + "Template/" + _Html.TemContentPath + "/Style/All.css"))
                            {
                                allcsscontent = "@import url(" + _templatePath + _Html.TemContentPath + "/Style/All.css);\r\n" + allcsscontent;
                            }

                            // Both placeholder spellings resolve to the same prefix, e.g. with
                            // "/Template/" and parent "Blue", "url({$Path$}/a.png)" becomes
                            // "url(/Template/Blue/a.png)".
                            allcsscontent = allcsscontent.Replace("{$Path$}", _templatePath + _Html.TemContentPath).Replace("[$Path$]", _templatePath + _Html.TemContentPath);
                        }
                        else
                        {
                            // With no TemID, allcsscontent stays empty and only the renderer's CSS
                            // for this template's blocks is written.
                            _Html.TemId = id;//表示启用当前模板上区块的样式表
                        }
                        _Html.IsWebCreate = false;
                        _Html.IsDemo = 1;
                        _Html.YQcssCreate = "1";
                        // The flags are set before CreateHtml runs, and Css() is read only after
                        // that render.
                        _Html.CreateHtml();
                        Response.Write(allcsscontent+_Html.Css());
                }
                // Ends the response even when no path was found, so no page markup follows the
                // CSS.
                Response.End();
            }
        }
        #endregion
    }
}
