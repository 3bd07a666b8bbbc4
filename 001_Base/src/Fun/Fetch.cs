/*
 * Wraps the current ASP.NET request to read form and query values, raw parameter strings, URL
 * parts and the referrer. Each member goes through the Request property and returns "" when no
 * HttpContext is active. String width and truncation helpers count a character above U+00FF as two
 * units.
 */
using System;
using System.Collections.Specialized;
using System.Text;
using System.Web;

namespace Base.Fun
{
    /// <summary>
    /// 读取请求数据
    /// </summary>
    public class Fetch
    {
        private static HttpRequest Request
        {
            // Null outside a request, which every member checks before touching Request.
            get { return HttpContext.Current == null ? null : HttpContext.Current.Request; }
        }

        /// <summary>
        /// 读取表单值，不存在时返回空
        /// </summary>
        public static string post(string name)
        {
            return Request == null ? "" : Request.Form[name] ?? "";
        }

        /// <summary>
        /// 读取地址栏参数值，不存在时返回空
        /// </summary>
        public static string get(string name)
        {
            return Request == null ? "" : Request.QueryString[name] ?? "";
        }

        /// <summary>
        /// 先读表单值，没有时读地址栏参数值
        /// </summary>
        public static string getpost(string name)
        {
            if (Request == null) return "";
            // The form wins whenever the key is present, even with an empty value, because ?? only
            // skips null.
            return Request.Form[name] ?? Request.QueryString[name] ?? "";
        }

        /// <summary>
        /// 地址栏参数串（不含?）
        /// </summary>
        public static string QueryString()
        {
            return Request == null ? "" : Request.QueryString.ToString();
        }

        /// <summary>
        /// 表单参数串
        /// </summary>
        public static string Form()
        {
            return Request == null ? "" : Request.Form.ToString();
        }

        /// <summary>
        /// 地址栏与表单参数合并成的参数串
        /// </summary>
        public static string FormQueryString()
        {
            string q = QueryString(), f = Form();
            // "&" is inserted only when both parts are non-empty, so neither side gets a dangling
            // separator.
            return q.Length > 0 && f.Length > 0 ? q + "&" + f : q + f;
        }

        /// <summary>
        /// 地址栏参数，每行一个 名称=值
        /// </summary>
        public static string GetQueryString()
        {
            return Request == null ? "" : Lines(Request.QueryString);
        }

        /// <summary>
        /// 表单参数，每行一个 名称=值
        /// </summary>
        public static string GetForm()
        {
            return Request == null ? "" : Lines(Request.Form);
        }

        private static string Lines(NameValueCollection c)
        {
            StringBuilder sb = new StringBuilder();
            foreach (string key in c.AllKeys)
            {
                // Each pair ends with "\r\n", including the last one. A key repeated in the
                // request appears once, with its values joined by commas by the collection's
                // indexer.
                sb.Append(key + "=" + c[key] + "\r\n");
            }
            return sb.ToString();
        }

        /// <summary>
        /// 当前请求的原始地址（路径与参数）
        /// </summary>
        public static string CurrentUrl
        {
            get { return Request == null ? "" : Request.RawUrl; }
        }

        /// <summary>
        /// 当前请求的完整地址（含http://与域名）
        /// </summary>
        public static string CurrentUrl_Http
        {
            get { return Request == null ? "" : Request.Url.ToString(); }
        }

        /// <summary>
        /// 当前页所在目录，如 /User/
        /// </summary>
        public static string CurrentPath
        {
            get
            {
                if (Request == null) return "";
                string path = Request.Path;
                // Keeps everything through the last "/"; for example, "/User/a.aspx" gives
                // "/User/".
                return path.Substring(0, path.LastIndexOf('/') + 1);
            }
        }

        /// <summary>
        /// 来源页地址
        /// </summary>
        public static string FrontPath
        {
            get { return Request == null || Request.UrlReferrer == null ? "" : Request.UrlReferrer.ToString(); }
        }

        /// <summary>
        /// 访问者IP
        /// </summary>
        public static string UserIp
        {
            get { return fun.GetRealIP(); }
        }

        /// <summary>
        /// 站点地址，如 http://www.a.com:8080
        /// </summary>
        public static string GetUrl()
        {
            return Request == null ? "" : Request.Url.Scheme + "://" + Request.Url.Authority;
        }

        /// <summary>
        /// 访问域名（含端口），如 www.a.com:8080
        /// </summary>
        public static string GetDoMain()
        {
            return Request == null ? "" : Request.Url.Authority;
        }

        /// <summary>
        /// 字符串显示宽度，汉字等双字节字符算2
        /// </summary>
        public static int FontSize(string str)
        {
            int n = 0;
            if (!string.IsNullOrEmpty(str))
            {
                // For example, "ab" followed by one Chinese character counts 1 + 1 + 2 = 4.
                foreach (char c in str) n += c > 255 ? 2 : 1;
            }
            return n;
        }

        /// <summary>
        /// 截取字符串
        /// </summary>
        /// <param name="str">字符串</param>
        /// <param name="length">长度</param>
        /// <param name="type">1：每个字符算1；2：汉字等双字节字符算2</param>
        public static string Intercept_Char(string str, int length, int type)
        {
            if (string.IsNullOrEmpty(str)) return "";
            int n = 0;
            for (int i = 0; i < str.Length; i++)
            {
                // Any type other than 2 counts every character as 1.
                n += type == 2 && str[i] > 255 ? 2 : 1;
                // The prefix stops before the character that would pass the limit. For example,
                // "ab" followed by a Chinese character and "c", with length 3 and type 2, reaches
                // 4 at index 2 and returns "ab"; a length of 0 or less returns "".
                if (n > length) return str.Substring(0, i);
            }
            return str;
        }
    }
}
