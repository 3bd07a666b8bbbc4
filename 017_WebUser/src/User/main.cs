/*
 * Guards the member home page: a visitor without a numeric UserID is sent to login.aspx by a
 * script that redirects the top window, and one who fails the WebLogin login check gets an ended,
 * empty response.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Base.Fun;
using Web.UI.Admin;
using WebLogin.UI;

namespace WebUser.User
{
    public partial class main :Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!fun.pnumeric(UserID))
            {
                Response.Write("<script type=\"text/javascript\">top.location.href='login.aspx';</script>");
                Response.End();
                return;
            }
            if (!WebLogin.Login.UserLogin(LoginModel))
            {
                Response.End();
            }
        }
    }
}
