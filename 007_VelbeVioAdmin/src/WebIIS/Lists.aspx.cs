/*
 * Copies the request's action, URL-decoded webname, domainname, path and page into protected
 * fields used by the list markup.
 */
using System;
using Base.Fun;
using VelbeVio.Window;

namespace VelbeVio.Admin.WebIIS
{
    public partial class Lists : Web.UI.Permissions
    {
        protected string page = "";
        protected string action = "";
        protected string webname = "";
        protected string domainname = "";
        protected string path = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");//获取操作
            webname = Server.UrlDecode(Fetch.getpost("webname"));
            domainname = Fetch.getpost("domainname");
            path = Fetch.getpost("path");
            // page is read with Fetch.post and replaced by "1" when fun.pnumeric rejects it.
            page = Fetch.post("page");
            if (!fun.pnumeric(page))
            {
                page = "1";
            }
        }
    }
}
