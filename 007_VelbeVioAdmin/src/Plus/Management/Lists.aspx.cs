/*
 * Reads action, IsType, page and a Title search keyword for the plugin list markup, with page
 * defaulting to 1.
 */
using System;
using Web.UI;
using Web.UI.Admin.Plus;
using Web.UI.Admin.Manager;
using Base.Fun;

namespace VelbeVio.Admin.Plus.Management
{
    public partial class Lists : Permissions
    {
        protected string action = "";
        protected string IsType = "";
        protected string page = "";
        /// <summary>
        /// this.Title refers to the field declared here, which hides the page's inherited Title
        /// property.
        /// </summary>
        protected string Title = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            //操作
            action = Fetch.getpost("action");
            IsType = Fetch.getpost("IsType");
            //当前页
            page = Fetch.getpost("page");
            //搜索关键字
            this.Title = fun.NoCon(Server.UrlDecode(Fetch.getpost("Title")));
            //判断是否分页
            if (!fun.pnumeric(page))
            {
                // This check runs after the read, so any non-numeric page value, including an
                // empty one, shows the first page.
                page = "1";
            }
        }
    }
}
