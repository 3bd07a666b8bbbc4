/*
 * Collects the member list filters (action, username, email, status) and the page number into
 * protected fields for the list page; no member data is loaded here.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Base.Fun;
using Web.UI.Admin.Manager;
using WebLogin.Model;
using WebLogin.DAL;
using Web.UI;

namespace WebUser.Admin.User
{
    public partial class Lists : Permissions
    {
        protected string page = "";
        protected string action = "";
        protected string username = "";
        protected string useremail = "";
        protected string status = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            // Username and email are passed through Server.UrlDecode before they are stored for
            // the page.
            username = Server.UrlDecode(Fetch.getpost("username"));
            useremail = Server.UrlDecode(Fetch.getpost("useremail"));
            status = Fetch.getpost("status");
            // page is read with Fetch.post rather than getpost, and falls back to "1" whenever
            // fun.pnumeric rejects it.
            page = Fetch.post("page");
            if (!fun.pnumeric(page)) { page = "1"; }
        }
    }
}
