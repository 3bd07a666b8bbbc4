/*
 * Decides whether the current request belongs to a signed-in user and whether that user may open a
 * URL. UserLogin() rebuilds the login model from two cookies scoped by the site's cache name. It
 * reuses the session copy when it matches the cookies; otherwise it calls User.ReadLogin and
 * rewrites or clears the cookies and session. Both LoginJudge overloads call it and test the
 * returned UserID with fun.pnumeric. The two boolean UserLogin overloads match a URL against
 * RankJurisdiction entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Base.Fun;
using WebLogin.DAL;
using WebLogin.Model;
using Web.BLL.Admin.System;
using RankJurisdiction = WebLogin.Model.RankJurisdiction;
namespace WebLogin
{
    public class Login
    {
        /// <summary>
        /// 登入判断返回真或假
        /// </summary>
        /// <returns></returns>
        public static Boolean LoginJudge()
        {
            Boolean userLogin = false;
            WebLogin.Model.Login LoginModel = UserLogin();
            if (fun.pnumeric(LoginModel.UserID))
            {
                userLogin = true;
            }
            return userLogin;
        }
        /// <summary>
        /// 登入判断返回真或假
        /// </summary>
        /// <returns></returns>
        public static Boolean LoginJudge(ref string UserID)
        {
            Boolean userLogin = false;
            WebLogin.Model.Login LoginModel = UserLogin();
            if (fun.pnumeric(LoginModel.UserID))
            {
                // UserID is written only on success; on failure the caller's variable keeps its
                // previous value.
                UserID = LoginModel.UserID;
                userLogin = true;
            }
            return userLogin;
        }

        /// <summary>
        /// 登入用户判断
        /// </summary>
        /// <returns></returns>
        public static WebLogin.Model.Login UserLogin()
        {
            #region 处理
            SiteInfo Site = new SiteInfo();
            Web.Model.Admin.System.SiteInfo SiteModel = Site.Read(6000);
            // The cookie scope is the site's CacheName plus "_User". Logout.UserLogout clears the
            // same name, so both must read the same site record.
            String CacheName = SiteModel.CacheName + "_User";
            String UserID = Cookies.RequestCookies("UserID", CacheName);
            String UserPass = Cookies.RequestCookies("UserPass", CacheName);
            // The session copy is used only while its UserID and UserPassWord equal the two cookie
            // values.
            WebLogin.Model.Login LoginModel = Session.GetObjSession("UserInfo") as WebLogin.Model.Login;

            if (fun.pnumeric(UserID) && !fun.isempty(UserPass))
            {
                // The user store is queried only when there is no session model or the cookies
                // disagree with it. Otherwise the session object is returned unchanged.
                if (LoginModel == null || !UserID.Equals(LoginModel.UserID) || !UserPass.Equals(LoginModel.UserPassWord))
                {
                    WebLogin.DAL.User User = new WebLogin.DAL.User();
                    LoginModel = User.ReadLogin(UserID, UserPass);
                    // A lookup counts as a match only when its UserID equals the cookie id. On a
                    // match, the cookies are reissued from the stored values and the model is
                    // cached in session. On a mismatch, both are cleared, but the model read by
                    // ReadLogin is still returned.
                    if (LoginModel.UserID.Equals(UserID))
                    {
                        Cookies.ResponseCookies("UserID", LoginModel.UserID, 0, CacheName);
                        Cookies.ResponseCookies("UserPass", LoginModel.UserPassWord, 0, CacheName);
                        Session.AddObjSession("UserInfo", LoginModel);
                    }
                    else
                    {
                        Session.ClearSession("UserInfo");
                        Cookies.CleanCookies(CacheName);
                    }
                }
            }
            else
            {
                // This path runs when the id is missing or non-numeric, or the password is empty.
                // Cookies and session are cleared and a fresh model with an empty UserID is
                // returned.
                Session.ClearSession("UserInfo");
                Cookies.CleanCookies(CacheName);
                LoginModel = new WebLogin.Model.Login();
            }
            #endregion
            return LoginModel;
        }

        public static Boolean UserLogin(WebLogin.Model.Login LoginModel)
        {
            Boolean userLogin = false;
            // An empty menu list denies every URL.
            if (LoginModel.UserMenu.Count > 0)
            {
                String url = HttpUtility.UrlDecode(Fetch.CurrentUrl);
                // The URL is decoded first, and only the part before the first '?', '#' or '&' is
                // compared. For example, "/member/edit.aspx?id=5" becomes "/member/edit.aspx".
                url = url.Split(new Char[] { '?', '#', '&' })[0];
                WebLogin.Model.RankJurisdiction rjModel = LoginModel.UserMenu.Find(
                    delegate(RankJurisdiction rj)
                {
                    // An entry grants access when its UserType is empty or lists the user's type,
                    // and its url occurs anywhere in the path, ignoring case. Wrapping both sides
                    // in commas stops type "1" from matching "10": ",10,2," does not contain
                    // ",1,". An entry with an empty url matches every path, because IndexOf of an
                    // empty string returns 0.
                    return (
                      ((rj.UserType.Length == 0)
                      || ("," + rj.UserType + ",").Contains("," + LoginModel.UserType + ",")
                        ) && !(url.IndexOf(rj.url, StringComparison.CurrentCultureIgnoreCase) == -1));
                }
                    );
                if (rjModel != null)
                {
                    userLogin = true;
                }
            }
            return userLogin;
        }

        public static Boolean UserLogin(List<RankJurisdiction> userMenuList, string url)
        {
            Boolean userLogin = false;
            if (userMenuList.Count > 0)
            {
                RankJurisdiction rjModel = userMenuList.Find(
                    delegate(RankJurisdiction rj)
                    {
                        // Applies the same substring test without the user-type condition and
                        // without trimming the query string, so url is matched exactly as passed
                        // in.
                        return !(url.IndexOf(rj.url, StringComparison.CurrentCultureIgnoreCase) == -1);
                    }
                    );
                if (rjModel != null)
                {
                    userLogin = true;
                }
            }
            return userLogin;
        }
    }
}
