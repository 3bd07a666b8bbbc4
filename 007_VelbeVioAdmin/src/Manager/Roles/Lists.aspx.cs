/*
 * Reads the list page's state for its markup: a non-numeric posted page falls back to "1", the
 * action is read as given, and RoleName is URL-decoded and then passed through fun.NoCon.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Base.Fun;
using Web.Language;
namespace VelbeVio.Admin.Manager.Roles
{
    public partial class Lists : Web.UI.Permissions
    {
        protected string page = "";
        protected string action = "";
        protected string RoleName = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            page = Fetch.post("page");
            if (!fun.pnumeric(page))
            {
                page = "1";
            }
            action = Fetch.getpost("action");
            RoleName = fun.NoCon(Server.UrlDecode(Fetch.getpost("RoleName")));
        }
    }
}
