/*
 * Gates member pages: OnInit reads the current login and redirects to the member login page unless
 * UserID passes the fun.pnumeric check, and it carries the requested URL along as refurl.
 */
using System;
using Base.Fun;

namespace WebLogin.UI
{
    /// <summary>
    /// 会员页面基类：只给已登录会员运行，其他人转到会员登录页
    /// </summary>
    public class Permissions : System.Web.UI.Page
    {
        protected WebLogin.Model.Login LoginModel = new WebLogin.Model.Login();
        protected String UserID = "";
        protected override void OnInit(EventArgs e)
        {
            LoginModel = WebLogin.Login.UserLogin();
            UserID = LoginModel.UserID;
            if (!fun.pnumeric(UserID))
            {
                // Passing true ends the response here, so neither base.OnInit nor the page itself
                // runs for a redirected visitor.
                Response.Redirect(ResolveUrl("~/User/Login.aspx") + "?refurl=" + Server.UrlEncode(Request.RawUrl), true);
            }
            base.OnInit(e);
        }
    }
}
