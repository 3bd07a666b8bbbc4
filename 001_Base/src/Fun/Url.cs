/*
 * Resolves links found in a page against that page's address. GetUrlArray splits the base address
 * into origin and directory, and ReadRegexUrl uses that pair to make relative links absolute.
 */
using System;
using System.Collections.Generic;

namespace Base.Fun
{
    /// <summary>
    /// 网址处理
    /// </summary>
    public class Url
    {
        /// <summary>
        /// 分解基准网址：[0]为 协议://域名，[1]为所在目录（以/结尾）
        /// </summary>
        public static List<string> GetUrlArray(string url)
        {
            List<string> list = new List<string>();
            Uri uri;
            if (Uri.TryCreate((url ?? "").Trim(), UriKind.Absolute, out uri))
            {
                list.Add(uri.Scheme + "://" + uri.Authority);
                string path = uri.AbsolutePath;
                // Authority keeps a non-default port. The directory keeps the path up to its last
                // slash and drops the file name and query. Input that is not an absolute URI
                // leaves the list empty.
                list.Add(list[0] + path.Substring(0, path.LastIndexOf('/') + 1));
            }
            return list;
        }

        /// <summary>
        /// 按GetUrlArray分解的基准网址，把相对地址转为绝对地址
        /// </summary>
        public static string ReadRegexUrl(string url, List<string> urlList)
        {
            url = (url ?? "").Trim();
            if (url.Contains("://") || urlList == null || urlList.Count < 2) return url;
            // Protocol-relative links take the scheme of the base, so http: is joined with
            // //host/path. Other forms are resolved by Uri against the directory, and input that
            // cannot be resolved comes back trimmed.
            if (url.StartsWith("//")) return urlList[0].Substring(0, urlList[0].IndexOf("://") + 1) + url;
            Uri uri;
            return Uri.TryCreate(new Uri(urlList[1]), url, out uri) ? uri.ToString() : url;
        }
    }
}
