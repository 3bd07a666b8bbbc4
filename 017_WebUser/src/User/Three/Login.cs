/*
 * Starts a login: it reads "action" and "reurl" from the request, stores a non-empty reurl in the
 * "ThreeUrl" session entry, and passes the action and this page's base URL to ThreeLogin.Login
 * before ending the response.
 */
using System;
using System.Web;
using System.Web.UI;
using Base.Fun;
using WebLogin.UI;

namespace WebUser.User.Three
{
    public partial class Login : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            string action = Fetch.getpost("action");
            // The URL is decoded and cut at '?', and "Login.aspx" is then removed:
            // /User/Three/Login.aspx?x=1 gives /User/Three/.
            string url =
                Server.UrlDecode(Fetch.CurrentUrl_Http).Split(new char[] { '?' })[0];
            string reurl = Fetch.getpost("reurl");
            if (reurl.Length > 0)
            {
                Base.Fun.Session.AddSession("ThreeUrl", reurl);
            }
            //URL地址
            ThreeLogin.Login(action, fun.Replace(url, "Login.aspx", ""));
            Response.End();
        }
    }
}
