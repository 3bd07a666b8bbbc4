/*
 * Guards batch refresh requests by ending the response unless the autoplay request value matches a
 * fixed token. It also moves the WebPath request value upward by the configured HtmlPathDepth.
 */
using Base.Fun;
using System;
using System.Web;
using VelbeVio.Window;

namespace VelbeVio.Window
{
    /// <summary>
    /// 1.9更改
    /// 批量刷新的时候改用这里的代码
    /// </summary>
    public class AutoPlay
    {
        public static void AutoPlayTrue()
        {
            string CheckStr = Fetch.get("autoplay");
            // String.Equals is ordinal and case-sensitive, so any other spelling of the token
            // stops the request here.
            if (!CheckStr.Equals("VelbeVioAutoPlay"))
            {
                HttpContext.Current.Response.End();
            }
        }

        /// <summary>
        /// 生成静态页多层路径问题修正，以前的版本不优雅的重做
        /// </summary>
        /// <returns></returns>
        public static string WebPath()
        {
            string err = Fetch.getpost("WebPath");
            if (err.Length > 0)
            {
                // int.Parse throws if the HtmlPathDepth setting, after fun.IsZero, is not an
                // integer. A depth of zero or less leaves the path unchanged.
                int HtmlPathDepth = int.Parse(fun.IsZero(fun.getapp("HtmlPathDepth")));
                if (HtmlPathDepth > 0)
                {
                    err = Management.ParentPath(err, HtmlPathDepth);
                }
            }
            return err;
        }
    }
}
