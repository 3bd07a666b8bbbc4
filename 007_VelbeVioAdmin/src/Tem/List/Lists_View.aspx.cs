/*
 * Renders a preview of one template with its styles. An Html instance is set up in demo mode, with
 * the template's Parameter.yq as query string and its parent path as content path. Type "0" uses
 * the posted Content with the stored All.css, and Type "1" uses the stored Index.html with the
 * posted CssContent. Any other Type lets the instance load the template by TemId. The rendered
 * HTML is written first, then one style element holding the path-substituted CSS, the renderer's
 * CSS and, where needed, an import of the parent All.css.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Base.Fun;
using Base.IO;
using CmsHtml;
using VelbeVio.Window;
using Web.Language;
using Web.Model.Admin.System;
using Web.UI.Admin.System;
using Web.UI.Admin.Tem;

namespace VelbeVio.Admin.Tem.List
{
    /// <summary>
    ///     模板预览
    /// </summary>
    public partial class Lists_View : Web.UI.Permissions
    {
        /// <summary>
        ///     页面加载事件
        /// </summary>
        /// <param name="sender"> 事件源 </param>
        /// <param name="e"> 参数 </param>
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Fetch.getpost("listid");
            string types = Fetch.getpost("Type");
            if (fun.pnumeric(id))
            {
                Web.UI.Admin.Tem.List tmlist = new Web.UI.Admin.Tem.List();
                Web.Model.Admin.Tem.List tm = tmlist.View(id);
                if (tm != null)
                {
                    string path = tmlist.ReadPath(id);
                    string ParentPath = tmlist.ReadParentPath(id);
                    string Css = "";
                    Html rhnp = new Html();
                    // FileName is fixed at 1.dhtml for every preview.
                    rhnp.IsDemo = 1;
                    rhnp.IsWebCreate = false;
                    rhnp.FileName = "1.dhtml";
                    rhnp.TemContentPath = ParentPath;
                    //物理路径
                    string FileRealPath = Management.RealDirectory();
                    //读取参数
                    rhnp.SetQuerystring =
                        File.ReadFile(FileRealPath + "Template/" + path + "/Parameter.yq");

                    if (types.Equals("0"))
                    {
                        //表单内容的主体
                        string Content = Fetch.getpost("Content");

                        rhnp.TemContent = Content;

                        // The stored CSS is read from the template's own path, while the
                        // placeholders below are pointed at ParentPath.
                        Css = File.ReadFile(FileRealPath + "Template/" + path + "/Style/All.css");
                    }
                    else if (types.Equals("1"))
                    {
                        rhnp.TemContent = File.ReadFile(FileRealPath + "Template/" + path + "/Index.html");
                        Css = Fetch.getpost("CssContent");
                    }
                    else
                    {
                        //内容表单内容的主体
                        rhnp.TemId = id;
                    }
                    Web.Model.Admin.System.SiteInfo siteInfoCache = new Web.UI.Admin.System.SiteInfo().GetInfo();
                    // This is the default URL prefix; when IsOpenSecondDomain is 1, the site's
                    // ModelDomainUrl replaces it.
                    string SiteDomain = "/Template/";

                    if (siteInfoCache.IsOpenSecondDomain.Equals(1))
                    {
                        SiteDomain = siteInfoCache.ModelDomainUrl;
                    }

                    // Both placeholder forms become the same prefix. For example, ParentPath Blue
                    // with no second domain turns {$Path$}/img.png into /Template/Blue/img.png.
                    Css = Css.Replace("{$Path$}", SiteDomain + ParentPath).Replace("[$Path$]", SiteDomain + ParentPath);

                    string temstr = rhnp.CreateHtml();

                    // The renderer's CSS is read after CreateHtml and appended on a new line after
                    // the substituted CSS.
                    Css = Css + "\r\n" + rhnp.Css();

                    // The import is skipped when the CSS already names the parent All.css URL,
                    // when tm.IsNoClassCss is "1", or when the file is missing. Otherwise it is
                    // placed first, as CSS requires @import before other rules.
                    if (Css.Contains(SiteDomain + ParentPath + "/Style/All.css"))
                    {
                    }
                    else
                    {
                        if (!tm.IsNoClassCss.Equals("1"))
                        {
                            if (File.isexist(FileRealPath + "Template/" + ParentPath + "/Style/All.css"))
                            {
                                Css = "@import url(" + SiteDomain + ParentPath + "/Style/All.css);\r\n" + Css;
                            }
                        }
                    }
                    Response.Write(temstr);
                    // Whitespace-only CSS produces no style element.
                    if (!string.IsNullOrEmpty(Css.Trim()))
                    {
                        Response.Write("<style type=\"text/css\" >" + Css + "</style>");
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("未找到相关信息。"));
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
            }
            Response.End();
        }
    }
}
