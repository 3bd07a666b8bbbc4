/*
 * Prepares values for the login form: the URL-encoded return address, falling back to
 * Fetch.FrontPath when refurl is empty; the IsOpenLoginCode setup flag; and the third-party login
 * markup from WebLogin.UI.ThreeLogin.LoginUI.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using WebLogin.DAL;

using Base.Fun;


using WebLogin.Model;
using WebLogin.UI;
namespace WebUser.User
{
    public partial class Login : System.Web.UI.Page
    {
        protected String refurl = "";
        protected String IsOpenLoginCode = "";
        protected String threeLogin = "";
        protected void Page_Load(object sender, System.EventArgs e)
        {
            refurl=Server.UrlEncode( Fetch.getpost("refurl"));
            if (refurl.Length == 0)
            {
                refurl = Server.UrlEncode(Fetch.FrontPath);
            }
            WebLogin.Model.Setup sModel = WebLogin.UI.Setup.Read();
            IsOpenLoginCode = sModel.IsOpenLoginCode;
            // The decoded URL is cut at the first '?' and then given to fun.Replace with
            // "Login.aspx" and "". For example, .../User/Login.aspx?a=1 becomes .../User/ before
            // it is passed to LoginUI.
            String urlF = Server.UrlDecode(Fetch.CurrentUrl_Http).Split(new Char[] { '?' })[0];
            threeLogin = WebLogin.UI.ThreeLogin.LoginUI(fun.Replace(urlF, "Login.aspx", ""), refurl);
        }
    }
}
