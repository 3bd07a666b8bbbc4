/*
 * Reads the action and page parameters for the list view, falling back to page "1" whenever
 * fun.pnumeric rejects the posted value.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Web.UI;
using Base.Fun;

namespace VelbeVio.Admin.Manager.Page
{
    public class Lists : Permissions
    {
        public string page = "";
        public string action = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            page = Fetch.post("page");
            if (!fun.pnumeric(page)) { page = "1"; }
        }
    }
}
