/*
 * Resolves the web address and site directory bound to a domain number, either directly or
 * inherited from a parent category or special, and adds or strips that address on URLs. The
 * shorter GetDomain overloads supply throwaway outputs and call the fuller ones. The parent-based
 * form looks up the parent's domain number and then falls into the number-based form, which reads
 * the domain record. AddDomainName and DelDomainName are string-only helpers: the first prefixes
 * relative links, and the second strips the domain from absolute links on the same host.
 */
using System;
using Base.Fun;

namespace Web.UI.Admin.NoTable
{
    /// <summary>
    /// 栏目、专题绑定的域名：域名地址(如 http://news.xx.com)与站点中的目录(如 /news/)
    /// </summary>
    public class Domain
    {
        /// <summary>
        /// 读取域名地址
        /// </summary>
        /// <param name="DoMainID">域名编号，不是数字时为主站</param>
        /// <param name="WebDomain">返回域名地址，主站为空</param>
        public static void GetDomain(string DoMainID, ref string WebDomain)
        {
            // Path is discarded; it only satisfies the three-output overload.
            string Path = "";
            GetDomain(DoMainID, ref WebDomain, ref Path);
        }

        /// <summary>
        /// 读取域名地址与目录
        /// </summary>
        /// <param name="DoMainID">域名编号，不是数字时为主站</param>
        /// <param name="WebDomain">返回域名地址，主站为空</param>
        /// <param name="Path">返回域名在站点中的目录，主站为空</param>
        public static void GetDomain(string DoMainID, ref string WebDomain, ref string Path)
        {
            // Both outputs are reset first, so a failing fun.pnumeric check, a missing record or
            // an empty DoMainName all leave empty strings, which mean the main site.
            WebDomain = "";
            Path = "";
            if (fun.pnumeric(DoMainID))
            {
                Web.Model.Admin.WebIIS.DoMain model = new Web.UI.Admin.WebIIS.DoMain().view(DoMainID);
                if (model != null && !string.IsNullOrEmpty(model.DoMainName))
                {
                    // The address comes from getDoMainWebPath by number rather than from
                    // model.DoMainName, which is only checked for being non-empty.
                    WebDomain = Web.UI.Admin.WebIIS.DoMain.getDoMainWebPath(DoMainID);
                    Path = model.Path;
                }
            }
        }

        /// <summary>
        /// 按上级读取继承来的域名地址
        /// </summary>
        /// <param name="Type">0 栏目，1 专题</param>
        /// <param name="ParentID">上级编号</param>
        /// <param name="WebDomain">返回域名地址，主站为空</param>
        public static void GetDomain(int Type, string ParentID, ref string WebDomain)
        {
            string DoMainID = "";
            string Path = "";
            GetDomain(Type, ParentID, ref DoMainID, ref WebDomain, ref Path);
        }

        /// <summary>
        /// 按上级读取继承来的域名编号、域名地址与目录
        /// </summary>
        /// <param name="Type">0 栏目，1 专题</param>
        /// <param name="ParentID">上级编号</param>
        /// <param name="DoMainID">返回域名编号，主站为空</param>
        /// <param name="WebDomain">返回域名地址，主站为空</param>
        /// <param name="Path">返回域名在站点中的目录，主站为空</param>
        public static void GetDomain(int Type, string ParentID, ref string DoMainID, ref string WebDomain, ref string Path)
        {
            DoMainID = "";
            if (fun.pnumeric(ParentID))
            {
                // Type 1 reads the special's domain; any other value reads the category's domain.
                DoMainID = Type == 1 ? Web.UI.Admin.Special.DoMain(ParentID) : Web.UI.Admin.Category.DoMain(ParentID);
            }
            // This runs even when ParentID fails the check; DoMainID is then empty, so both
            // outputs come back empty.
            GetDomain(DoMainID, ref WebDomain, ref Path);
        }

        /// <summary>
        /// 站内地址前加上域名地址，已是完整地址或为空时不变
        /// </summary>
        public static string AddDomainName(string WebDomain, string Url)
        {
            if (string.IsNullOrEmpty(WebDomain) || string.IsNullOrEmpty(Url) || Url.Contains("://") || Url.StartsWith("//"))
            {
                return Url;
            }
            return WebDomain.TrimEnd('/') + "/" + Url.TrimStart('/');
        }

        /// <summary>
        /// 去掉地址中的域名，得到域名目录下的文件地址；不是此域名的地址不变
        /// </summary>
        /// <param name="Url">地址</param>
        /// <param name="WebDomain">域名地址</param>
        /// <param name="Path">域名在站点中的目录</param>
        /// <param name="DepthPath">去掉域名时返回域名目录，否则为空</param>
        public static string DelDomainName(string Url, string WebDomain, string Path, ref string DepthPath)
        {
            DepthPath = "";
            // Only absolute or protocol-relative URLs can carry the domain, so relative ones are
            // returned as they are.
            if (string.IsNullOrEmpty(WebDomain) || string.IsNullOrEmpty(Url) || !(Url.Contains("://") || Url.StartsWith("//")))
            {
                return Url;
            }
            // Schemes are dropped on both sides, so http and https forms of the same host match.
            string host = NoScheme(WebDomain).TrimEnd('/');
            string url = NoScheme(Url);
            if (host.Length > 0 && (url.Equals(host, StringComparison.OrdinalIgnoreCase) || url.StartsWith(host + "/", StringComparison.OrdinalIgnoreCase)))
            {
                DepthPath = Path;
                return "/" + url.Substring(host.Length).TrimStart('/');
            }
            return Url;
        }

        private static string NoScheme(string Url)
        {
            int i = Url.IndexOf("//");
            return i >= 0 ? Url.Substring(i + 2) : Url;
        }
    }
}
