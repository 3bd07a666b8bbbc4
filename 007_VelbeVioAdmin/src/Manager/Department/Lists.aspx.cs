/*
 * Reads the list page's paging, action and title filter into fields used by the page markup.
 */
using System;
using Base.Fun;
namespace VelbeVio.Admin.Manager.Department
{
    public partial class Lists : Web.UI.Permissions
    {
        protected string page = "";
        protected string action = "";
        protected string Title = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            page = Fetch.post("page");
            // A page value that fails pnumeric is reset to "1".
            if (!fun.pnumeric(page))
            {
                page = "1";
            }
            action = Fetch.getpost("action");
            Title = fun.NoCon(Server.UrlDecode(Fetch.getpost("Title")));
        }
    }
}
