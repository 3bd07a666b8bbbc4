/*
 * Builds JavaScript string literals from arbitrary text and writes small script blocks into the
 * current HTTP response. Every public escaping method goes through Escape, each with a different
 * choice of which quotes to escape. The alert and redirect helpers put the escaped text inside
 * single-quoted literals, and Write then emits it as a script element. These output helpers need a
 * live HttpContext, because Write reads HttpContext.Current.Response directly.
 */
using System;
using System.Text;
using System.Web;

namespace Base.Fun
{
    /// <summary>
    /// 脚本输出与转义
    /// </summary>
    public class JScript
    {
        /// <summary>
        /// Walks the text once, doubling backslashes and turning CR and LF into \r and \n escapes.
        /// Quotes are escaped only when their flag is set, so it's "x" with only single set gives
        /// it\'s "x". Null or empty input gives an empty string.
        /// </summary>
        private static string Escape(string str, bool single, bool dbl, bool script)
        {
            if (string.IsNullOrEmpty(str)) return "";
            StringBuilder sb = new StringBuilder(str.Length);
            foreach (char c in str)
            {
                switch (c)
                {
                    case '\\': sb.Append("\\\\"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\'': sb.Append(single ? "\\'" : "'"); break;
                    case '"': sb.Append(dbl ? "\\\"" : "\""); break;
                    default: sb.Append(c); break;
                }
            }
            // Rewriting </ as <\/ stops a value such as </script> from ending the surrounding
            // script element early; inside a JavaScript string both forms read the same.
            return script ? sb.Replace("</", "<\\/").ToString() : sb.ToString();
        }

        /// <summary>
        /// 转为脚本字符串内容（转义单双引号、反斜杠、换行，"&lt;/"转为"&lt;\/"）
        /// </summary>
        public static string htmltojavascript(string str)
        {
            return htmltojavascript(str, true);
        }

        /// <summary>
        /// 转为脚本字符串内容
        /// </summary>
        /// <param name="str">内容</param>
        /// <param name="script">是否把"&lt;/"转为"&lt;\/"，以便放在script块内</param>
        public static string htmltojavascript(string str, bool script)
        {
            return Escape(str, true, true, script);
        }

        /// <summary>
        /// 转为双引号脚本字符串内容（不转义单引号）
        /// </summary>
        public static string htmltojavascriptNoD(string str)
        {
            return Escape(str, false, true, true);
        }

        /// <summary>
        /// 转为单引号脚本字符串内容（不转义双引号）
        /// </summary>
        public static string htmltojavascriptNoS(string str)
        {
            return Escape(str, true, false, true);
        }

        private static void Write(string script)
        {
            HttpContext.Current.Response.Write("<script type=\"text/javascript\">" + script + "</script>");
        }

        /// <summary>
        /// 弹出提示
        /// </summary>
        public static void Alert(string message)
        {
            // The message sits inside single quotes, so the single-quote escaping done by
            // htmltojavascript is required here.
            Write("alert('" + htmltojavascript(message) + "');");
        }

        /// <summary>
        /// 弹出提示后转到地址
        /// </summary>
        public static void AlertAndRedirect(string message, string url)
        {
            Write("alert('" + htmltojavascript(message) + "');location.href='" + htmltojavascript(url) + "';");
        }

        /// <summary>
        /// 转到地址
        /// </summary>
        public static void JavaScriptLocationHref(string url)
        {
            Write("location.href='" + htmltojavascript(url) + "';");
        }

        /// <summary>
        /// 历史记录前进或后退，如 -1 返回上一页
        /// </summary>
        public static void GoHistory(int value)
        {
            // The integer is concatenated as it is: -1 steps back one page and 1 steps forward.
            Write("history.go(" + value + ");");
        }
    }
}
