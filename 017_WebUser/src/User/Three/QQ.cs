/*
 * Handles the return from QQ sign-in. When both code and state arrive, it passes them to
 * ThreeLogin.LoginQQ, and a numeric UserID leads to a script redirect: to the session's ThreeUrl,
 * to the site root, or to AddInfo.aspx for users of type "-1". When either parameter is missing,
 * it only redirects.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Base.Fun;
using WebLogin.Model;
using WebLogin.UI;

namespace WebUser.User.Three
{
    /// <summary>
    /// 接收QQ的页面,根据接到的参数进行登录
    /// </summary>
    public partial class QQ : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            string code = Fetch.getpost("code");
            string state = Fetch.getpost("state");
            // Cutting at '?' drops the query string, so LoginQQ and the fallback addresses get the
            // bare page path; Split always returns at least one element.
            string url =
                Server.UrlDecode(Fetch.CurrentUrl_Http).Split(new char[] { '?' })[0];
            if (code.Length > 0 && state.Length > 0)
            {
                WebLogin.Model.Login LoginModel = WebLogin.UI.ThreeLogin.LoginQQ(code, state, url);
                if (fun.pnumeric(LoginModel.UserID))
                {
                    string Returnurl = Base.Fun.Session.GetSession("ThreeUrl");
                    if (Returnurl.Length > 0)
                    {
                        Returnurl = Server.UrlDecode(Returnurl); ;
                        if (!WebLogin.UI.ThreeLogin.IsSafeReturnUrl(Returnurl, Request.Url))
                        {
                            Returnurl = fun.Replace(url, "/Three/QQ.aspx", "/");
                        }
                    }
                    else
                    {
                        Returnurl = fun.Replace(url, "/Three/QQ.aspx", "/");
                    }
                    if (LoginModel.UserType.Equals("-1"))
                    {
                        Base.Fun.Session.AddSession("UserID", LoginModel.UserID);
                        Returnurl = fun.Replace(url, "/QQ.aspx", "/") + "AddInfo.aspx";

                    }
                    JScript.JavaScriptLocationHref(Returnurl);
                }
            }
            else
            {
                string Returnurl = Base.Fun.Session.GetSession("ThreeUrl");
                if (Returnurl.Length > 0)
                {
                    Returnurl = Server.UrlDecode(Returnurl); ;
                    if (!WebLogin.UI.ThreeLogin.IsSafeReturnUrl(Returnurl, Request.Url))
                    {
                        Returnurl = fun.Replace(url, "/Three/QQ.aspx", "/");
                    }
                }
                else
                {
                    Returnurl = fun.Replace(url, "/Three/QQ.aspx", "/");
                }
                JScript.JavaScriptLocationHref(Returnurl);
            }
            // Ends the response so nothing renders after the redirect script, on every path.
            Response.End();

        }
    }
}
