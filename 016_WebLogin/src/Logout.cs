/*
 * Signs the user out by clearing the cookies scoped to the site's CacheName plus "_User" and the
 * "UserInfo" session entry. These are the same names that Login.UserLogin reads and writes.
 */
using System;
using System.Web;
using Base.Fun;
using WebLogin.Model;
using Web.BLL.Admin.System;
namespace WebLogin
{
    public class Logout
    {
        /// <summary>
        /// 退出方法
        /// </summary>
        public static void UserLogout()
        {
            SiteInfo Site = new SiteInfo();
            Web.Model.Admin.System.SiteInfo SiteModel = Site.Read(6000);
            String CacheName = SiteModel.CacheName + "_User";
            Cookies.CleanCookies(CacheName);
            Session.ClearSession("UserInfo");
        }
    }
}
