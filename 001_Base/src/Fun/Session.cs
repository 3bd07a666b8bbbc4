/*
 * Static wrappers around the current ASP.NET session that tolerate its absence. With no
 * HttpContext or no session, reads return null or an empty string, and writes and removals do
 * nothing. PreventRefresh builds a simple throttle on these wrappers by storing a DateTime under a
 * named key.
 */
using System;
using System.Web;
using System.Web.SessionState;

namespace Base.Fun
{
    /// <summary>
    /// Session操作
    /// </summary>
    public class Session
    {
        private static HttpSessionState Current
        {
            get { return HttpContext.Current == null ? null : HttpContext.Current.Session; }
        }

        /// <summary>
        /// 读取Session字符串值，不存在时返回空
        /// </summary>
        public static string GetSession(string name)
        {
            object obj = GetObjSession(name);
            return obj == null ? "" : obj.ToString();
        }

        /// <summary>
        /// 读取Session对象，不存在时返回null
        /// </summary>
        public static object GetObjSession(string name)
        {
            return Current == null ? null : Current[name];
        }

        /// <summary>
        /// 写入Session字符串值
        /// </summary>
        public static void AddSession(string name, string value)
        {
            AddObjSession(name, value);
        }

        /// <summary>
        /// 写入Session对象
        /// </summary>
        public static void AddObjSession(string name, object value)
        {
            if (Current != null) Current[name] = value;
        }

        /// <summary>
        /// 清除Session
        /// </summary>
        public static void ClearSession(string name)
        {
            if (Current != null) Current.Remove(name);
        }

        /// <summary>
        /// 防止频繁提交：距上次通过不足seconds秒时返回false，否则记下当前时间并返回true
        /// </summary>
        /// <param name="seconds">间隔秒数</param>
        /// <param name="name">记录名，为空时用"RefreshTime"</param>
        public static bool PreventRefresh(int seconds, string name)
        {
            if (string.IsNullOrEmpty(name)) name = "RefreshTime";
            object last = GetObjSession(name);
            // Example with seconds 5: a pass stored at 10:00:00 blocks a call at 10:00:03 without
            // moving the stamp, so the window runs from the last accepted call, and a call at
            // 10:00:05 passes. A missing or non-DateTime value counts as no earlier pass, and
            // without a session every call returns true.
            if (last is DateTime && DateTime.Now < ((DateTime)last).AddSeconds(seconds)) return false;
            AddObjSession(name, DateTime.Now);
            return true;
        }
    }
}
