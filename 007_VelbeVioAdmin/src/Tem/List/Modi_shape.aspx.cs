/*
 * Loads and saves the raw HTML layout (Index.html) of a template for the shape editor. Access
 * requires IsSelfRefer and a permission check, and the id must be numeric and must resolve to a
 * template path. Saving takes posted HTML and rewrites absolute template URLs back into the
 * "[$Path$]" placeholder before writing. Loading does the reverse: it resolves the placeholders to
 * the site's template prefix, inlines the template CSS, and injects the shape.js editor script.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using Base.Log;
using VelbeVio.Window;
using Base.Xml;
using Web.Language;
using Base.Fun;
using System.IO;
using Web.BLL;
using Web.UI;
using Web.UI.Admin.Tem;
using Web.UI.Admin.System;
using Web.Model.Admin.Tem;
using Web.BLL.Admin.Tem;
using Web.Model.Admin.System;

namespace VelbeVio.Admin.Tem.List
{
    public partial class Modi_shape :System.Web.UI.Page
    {
                #region 参数
        /// <summary>
        /// 传过来的ID
        /// </summary>
        protected string id;
        /// <summary>
        /// 模板的HTML
        /// </summary>
        protected string Html = "";
        /// <summary>
        /// 操作的方式
        /// <para>save保存</para>
        /// <para>默认为编辑</para>
        /// </summary>
        protected string action = "";






        #endregion

        #region 页面加载
        protected void Page_Load(object sender, EventArgs e)
        {
            // Without a passing IsSelfRefer nothing is done and no response is written.
            if(fun.IsSelfRefer()){
            Web.UI.Admin.Manager.Users.CheckPermission();
            id = Base.Fun.Fetch.getpost("id");
            action = Base.Fun.Fetch.getpost("action");
            string actionWinViewYN = Base.Fun.Fetch.getpost("winview");
            if (Base.Fun.fun.pnumeric(id))
            {
                string _path = "";
                Web.UI.Admin.Tem.List ListBll = new Web.UI.Admin.Tem.List();
                Web.Model.Admin.Tem.List ListModel = ListBll.View(id);
                _path = ListBll.ReadPath(id);
                string _parentpath = ListBll.ReadParentPath(id);
                if (_path.Length > 0)
                {
                    if (action.Equals("save"))
                    {
                        // Saving is accepted only on a POST; any other method gets an error alert.
                        if (Base.Fun.fun.ispost())
                        {
                            Html = Base.Fun.Fetch.post("html");
                            // Turns the parent template's absolute folder URL back into
                            // "[$Path$]/", so the stored file stays independent of where templates
                            // are served.
                            Html = Html.Replace("/Template/" + _parentpath + "/", "[$Path$]/");
                            string _url = Server.UrlDecode(Base.Fun.Fetch.GetUrl());
                            // The editor may also have prefixed the placeholders with the page
                            // URL; both forms are reduced to a bare "[$Path$]/".
                            Html = Html.Replace(_url + "{$Path$}/", "[$Path$]/").Replace(_url + "[$Path$]/", "[$Path$]/");
                            Log.Add(LogType.Update, "Tem_Tem_List");
                            Base.IO.File.createfile(Html, Base.Fun.Management.RealDirectory("Template/" + _path + "/Index.html"));
                            // A winview value of "no" suppresses the success alert for callers
                            // that save silently.
                            if (!actionWinViewYN.Equals("no"))
                            {
                                WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("保存数据成功。"));
                            }
                            Response.End();
                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误的提交方式。"));
                            Response.End();
                        }
                    }
                    else
                    {
                        string _rootPath = Base.Fun.Management.RealDirectory();
                        Html = Base.IO.File.ReadFile(_rootPath + "Template/" + _path + "/Index.html");
                        // An empty Index.html falls back to Basic.html. Basic.css is copied over
                        // this template's Style/All.css, so that file is replaced before it is
                        // read below.
                        if (Html.Length <= 0)
                        {
                            Html = Base.IO.File.ReadFile(_rootPath + "Template/Basic.html");
                            Base.IO.File.createfile(Base.IO.File.ReadFile(_rootPath + "Template/Basic.css"), _rootPath + "Template/" + _path + "/Style/All.css");
                        }
                        //只绑定基础的CSS样式                        
                        string _allCss = Base.IO.File.ReadFile(_rootPath + "Template/" + _path + "/Style/All.css");
                        // When second-domain mode is on (IsOpenSecondDomain is 1), template URLs
                        // use ModelDomainUrl instead of "/Template/".
                        Web.Model.Admin.System.SiteInfo siteinfoBll = new Web.UI.Admin.System.SiteInfo().GetInfo();
                        string _templatePath = "/Template/";
                        if (siteinfoBll.IsOpenSecondDomain.Equals(1))
                        {
                            _templatePath = siteinfoBll.ModelDomainUrl;
                        }
                        // The parent's All.css is imported ahead of this template's CSS unless
                        // IsNoClassCss is "1" or that file does not exist.
                        if (!ListModel.IsNoClassCss.Equals("1") && Base.IO.File.isexist(_rootPath + "Template/" + _parentpath + "/Style/All.css"))
                        {
                            _allCss = "@import url(" + _templatePath + _parentpath + "/Style/All.css);\r\n" + _allCss;
                        }

                        _allCss = _allCss.Replace("{$Path$}", _templatePath + _parentpath).Replace("[$Path$]", _templatePath + _parentpath);
                        // Resolves the same placeholders in the HTML that the save branch writes
                        // back.
                        Html = Html.Replace("{$Path$}", _templatePath + _parentpath).Replace("[$Path$]", _templatePath + _parentpath);

                        // Inlines the CSS in a style element with id TemModuleStyle just before
                        // </head>, which the editor script can target.
                        Html = fun.Replace(Html, "</head>", "<style type=\"text/css\" id=\"TemModuleStyle\">" + _allCss + "</style>\r\n</head>");
                        // Loads shape.js and calls ContainersCreateFun once the document is ready.
                        Html = fun.Replace(Html, "</body>", "<div Id=\"ScriptViewJs\"><script src=\"../../js/shape.js\" type=\"text/javascript\"></script><script type=\"text/javascript\">$(document).ready(function(){/*document.oncontextmenu = function() {return false;};document.onselectstart = function() {return false;};*/ContainersCreateFun();});</script></div>\r\n</body>");
                        // The page is passed through VelbeVioHtml.SetHtml before it is written.
                        Response.Write(Web.UI.Html.VelbeVioHtml.SetHtml(Html));
                        Response.End();
                    }
                }
            }
            }
        }
        #endregion


    }
}
