/*
 * Backs the admin pages. RunLabelHtml runs template labels in content through a CmsHtml.Html
 * generator set to demo mode and returns the generated text. SetHtml rewrites site-absolute src,
 * href and url() paths in outgoing HTML through Web.UI.File.WebFilePath.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Web.UI.Html
{
    /// <summary>
    /// 后台使用的标签解析与页面输出处理
    /// </summary>
    public class VelbeVioHtml
    {
        /// <summary>
        /// 解析内容中的标签
        /// </summary>
        /// <param name="Content">含标签的内容</param>
        /// <param name="QueryString">标签读取的参数，如 id=1&amp;a=2</param>
        public static string RunLabelHtml(string Content, string QueryString)
        {
            return RunLabelHtml(Content, QueryString, null);
        }
        /// <summary>
        /// 解析内容中的标签
        /// </summary>
        /// <param name="Content">含标签的内容</param>
        /// <param name="QueryString">标签读取的参数</param>
        /// <param name="AppVarList">标签中可用的变量</param>
        public static string RunLabelHtml(string Content, string QueryString, Dictionary<string, string> AppVarList)
        {
            // Null or empty content is returned as is, and no generator is created.
            if (string.IsNullOrEmpty(Content))
            {
                return Content;
            }
            CmsHtml.Html html = new CmsHtml.Html();
            try
            {
                // 以演示方式生成动态页，只返回结果不写文件
                html.IsDemo = 1;
                html.FileName = "label.dhtml";
                html.IsNoGoUrl = true;
                html.SetQuerystring = QueryString ?? "";
                if (AppVarList != null)
                {
                    html.SetAppVarList = AppVarList;
                }
                html.TemContent = Content;
                return html.CreateHtml();
            }
            finally
            {
                // The generator is disposed even when CreateHtml throws.
                html.Dispose();
            }
        }
        /// <summary>
        /// 输出到后台的页面：站内绝对路径（src、href、url()）转换为网站访问地址
        /// </summary>
        public static string SetHtml(string Html)
        {
            if (string.IsNullOrEmpty(Html))
            {
                return Html;
            }
            // Caches each converted path for this call only, so a path that repeats in the page is
            // converted once.
            Dictionary<string, string> done = new Dictionary<string, string>();
            // Group 1 is the attribute or url( prefix with an optional quote. Group 2 is a path
            // that starts with one "/" but not "//", so protocol-relative addresses are skipped.
            // For src="/up/a.jpg", group 1 is `src="` and group 2 is `/up/a.jpg`.
            return Regex.Replace(Html, "((?:src|href)\\s*=\\s*[\"']?|url\\(\\s*[\"']?)(/(?!/)[^\"'\\s>)]*)", m =>
            {
                string url = m.Groups[2].Value;
                string web;
                if (!done.TryGetValue(url, out web))
                {
                    web = Web.UI.File.WebFilePath(url);
                    done.Add(url, web);
                }
                return m.Groups[1].Value + web;
            }, RegexOptions.IgnoreCase);
        }
    }
}
