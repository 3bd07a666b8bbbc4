/*
 * Reads and writes named sub-values inside one HTTP cookie per cookie name, through the current
 * HttpContext. Reads check this request's outgoing cookie first and then the incoming one, so a
 * value written earlier in the same request is seen at once. Writes start from the outgoing cookie
 * if there is one, otherwise from a copy of the incoming values, so other sub-keys survive. Every
 * method does nothing, or returns "", when there is no current context.
 */
using System;
using System.Linq;
using System.Web;

namespace Base.Fun
{
    /// <summary>
    /// Cookies操作：一个Cookie(cookieName)下保存多个子键(name)
    /// </summary>
    public class Cookies
    {
        private static HttpContext Context
        {
            get { return HttpContext.Current; }
        }

        /// <summary>
        /// 本次响应已写入的Cookie，未写入时返回null
        /// </summary>
        private static HttpCookie ResponseCookie(string cookieName)
        {
            // AllKeys is checked first because indexing Response.Cookies with a missing name adds
            // a new empty cookie to the response.
            return Context.Response.Cookies.AllKeys.Contains(cookieName) ? Context.Response.Cookies[cookieName] : null;
        }

        /// <summary>
        /// 读取Cookie子键值，不存在时返回空（本次响应已写入的优先）
        /// </summary>
        /// <param name="name">子键名</param>
        /// <param name="cookieName">Cookie名</param>
        public static string RequestCookies(string name, string cookieName)
        {
            if (Context == null) return "";
            HttpCookie cookie = ResponseCookie(cookieName);
            // A cookie already set to expire in this response, as CleanCookies does, reads as
            // empty. MinValue marks a session cookie and is not treated as expired.
            if (cookie != null && cookie.Expires != DateTime.MinValue && cookie.Expires < DateTime.Now) return "";
            if (cookie == null) cookie = Context.Request.Cookies[cookieName];
            return cookie == null ? "" : HttpUtility.UrlDecode(cookie[name] ?? "");
        }

        /// <summary>
        /// 写入Cookie子键值
        /// </summary>
        /// <param name="name">子键名</param>
        /// <param name="value">值</param>
        /// <param name="days">保存天数，0为关闭浏览器即失效</param>
        /// <param name="cookieName">Cookie名</param>
        public static void ResponseCookies(string name, string value, int days, string cookieName)
        {
            if (Context == null) return;
            HttpCookie cookie = ResponseCookie(cookieName);
            if (cookie == null)
            {
                cookie = new HttpCookie(cookieName);
                HttpCookie old = Context.Request.Cookies[cookieName];
                // The existing sub-keys are copied so that writing one name does not drop the
                // others from the browser's cookie.
                if (old != null) cookie.Values.Add(old.Values);
            }
            cookie.Path = "/";
            cookie[name] = HttpUtility.UrlEncode(value);
            // A days value of 0 or less leaves Expires at MinValue, which makes a session cookie.
            cookie.Expires = days > 0 ? DateTime.Now.AddDays(days) : DateTime.MinValue;
            Context.Response.Cookies.Set(cookie);
        }

        /// <summary>
        /// 清除Cookie
        /// </summary>
        /// <param name="cookieName">Cookie名</param>
        public static void CleanCookies(string cookieName)
        {
            if (Context == null) return;
            HttpCookie cookie = new HttpCookie(cookieName);
            cookie.Path = "/";
            // A past expiry date tells the browser to delete the cookie; Path must match the "/"
            // used when writing.
            cookie.Expires = DateTime.Now.AddDays(-1);
            Context.Response.Cookies.Set(cookie);
        }
    }
}
