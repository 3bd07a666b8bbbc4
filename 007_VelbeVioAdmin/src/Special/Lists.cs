/*
 * Backs the category list page. Page, parentid and the search name are normalised for the markup.
 * Only action=view loads permissions, models and site settings. For a numeric parent, category
 * permission is checked. A parent that holds content is redirected in the browser to its content
 * list instead. Otherwise the grandparent id is recorded so the page can link back a level.
 */
using System;
using Base.Fun;
using VelbeVio.Window;
using Web.Language;
using Web.Model;
using Web.UI.Admin.Content;
using Web.UI.Admin.Manager;

namespace VelbeVio.Admin.Special
{
    public partial class Lists : Web.UI.Permissions
    {
        /// <summary>
        /// Page number for paging; forced to "1" when the posted value is not numeric.
        /// </summary>
        protected string page = "";
        protected string action = "";
        protected string parentid = "0";
        protected string ModelList = "";
        /// <summary>
        /// View and delete rights on the content list pages decide which content actions the markup
        /// offers.
        /// </summary>
        protected bool ArtiIsView = false;
        protected bool ArtiIsDel = false;
        protected string FParentid = "";
        protected string SpecialName = "";
        protected Web.UI.Admin.Special spe = new Web.UI.Admin.Special();
        /// <summary>
        /// Turned off when the site setting says HTML is not generated automatically.
        /// </summary>
        protected bool IsCreate = true;//是否自动生成HTML
        /// <summary>
        /// Default page size, replaced by the site setting in view mode.
        /// </summary>
        protected string PageSize = "15";//每页数目

        protected void Page_Load(object sender, EventArgs e)
        {
            //权限处理
            page = Fetch.getpost("page");
            if (!fun.pnumeric(page))
            {
                page = "1";
            }
            parentid = fun.IsZero(Fetch.getpost("parentid"));
            // The search name arrives URL-encoded and is decoded before being filtered.
            SpecialName = fun.NoCon(Server.UrlDecode(Fetch.getpost("SpecialName")));
            action = Fetch.getpost("action");
            // Without action=view, only page, parentid and SpecialName are set and every
            // permission field keeps its default.
            if (action.Equals("view"))
            {
                ArtiIsView = Web.UI.Admin.Manager.Users.CheckPermission(Base.Fun.Management.GetDirectory() + "Arti/Lists.aspx", AdminFileType.查看权限);
                ArtiIsDel = Web.UI.Admin.Manager.Users.CheckPermission(Base.Fun.Management.GetDirectory() + "Arti/Del.aspx", AdminFileType.删除权限);
                ModelList = Web.UI.Admin.Content.Model.ViewJavaScript();
                Web.Model.Admin.System.SiteInfo site = new Web.UI.Admin.System.SiteInfo().GetInfo();
                PageSize = site.PageSize;
                // Example: IsCreateHtml of 1 keeps IsCreate true; any other value sets it false.
                if (!site.IsCreateHtml.Equals(1))
                {
                    IsCreate = false;
                }

                if (fun.pnumeric(parentid))
                {
                    //权限验证
                    bool isOperate = false;
                    // Only IsAdd is kept on the page; the other flags are locals that the check
                    // needs but the page does not use.
                    bool isModi = false;
                    bool isAudit = false;
                    if (!Web.UI.Admin.Manager.CatagroyPermissions.AddContent(parentid, "1", false, ref isOperate, ref IsAdd, ref isModi, ref isAudit))
                    {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：您没有此栏目权限。"));
                        Response.End();
                    }
                    string classID = Web.UI.Admin.Arti.ArtiNum(parentid, "1");
                    // A numeric ArtiNum means the category holds content, so the script loads
                    // Arti/Lists.aspx into .Rnr and stops this page.
                    if (fun.pnumeric(classID))
                    {
                        //如果有分类内容，直接读取分类内容
                        Response.Write("<script type=\"text/javascript\">AjaxFun('Arti/Lists.aspx','action=view&Type=1&classid=" + parentid + "', ' ', '.Rnr', '.Rnr');</script>");
                        Response.End();
                    }
                    FParentid = Web.UI.Admin.Special.GetParentid(parentid);
                }
            }
        }
    }
}
