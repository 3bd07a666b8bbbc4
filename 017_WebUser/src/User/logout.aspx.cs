/*
 * Logs the current user out, then redirects to the posted surl only when it resolves to this
 * request's host; any other value sends the user to the current path instead.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using WebLogin.Model;
using WebLogin.DAL;
using WebLogin.UI;
using Base.Fun;

namespace WebUser.User
{
    public partial class logout : System.Web.UI.Page
    {
        protected void Page_Load(object sender, System.EventArgs e)
        {
            WebLogin.Logout.UserLogout();
            String surl = Fetch.getpost("surl");
            Uri target;
            // Empty values and ones holding backslashes, tabs or line breaks are refused before
            // parsing; a path such as /home resolves against the request URL and keeps its host.
            if (surl.Length == 0 || surl.IndexOfAny(new char[] { '\\', '\t', '\r', '\n' }) >= 0 || !Uri.TryCreate(Request.Url, surl, out target) || !String.Equals(target.Host, Request.Url.Host, StringComparison.OrdinalIgnoreCase))
            {
                surl = Fetch.CurrentPath;
            }
            Response.Redirect(surl);
            Response.End();
        }

    }
}
