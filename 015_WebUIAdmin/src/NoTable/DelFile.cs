/*
 * Deletes generated static files: one category, topic or article page together with its template's
 * extra pages and numbered paging copies, or the contents of a domain directory. The public
 * methods check inputs and pick the template ID. DelPage then turns the URL into a site-relative
 * file name through the Domain and Arti helpers. Deletions go through Web.UI.File and Web.UI.Dir,
 * which take the domain ID; only CreateDoMainDelFile deletes by physical path through
 * Base.IO.File. Paths containing ".." are skipped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Base.Fun;

namespace Web.UI.Admin.NoTable
{
    /// <summary>
    /// 删除栏目、专题、文章生成的静态文件（本地与同步的主机）
    /// </summary>
    public class DelFile
    {
        /// <summary>
        /// 域名目录中属于域名站点本身的文件，清理栏目文件时保留
        /// </summary>
        private static readonly string[] DoMainSiteFiles = { "bin", "plus", "web.config", "404.html", "500.html" };

        /// <summary>
        /// 删除栏目（专题）页面：首页或列表页，以及模板的附加页与分页
        /// </summary>
        /// <param name="TemPlate">绑定模板，如 List:12;</param>
        /// <param name="Url">页面地址</param>
        /// <param name="DoMainID">域名编号</param>
        /// <param name="WebDomain">域名地址</param>
        /// <param name="Path">域名目录</param>
        public static void CategoryDelFile(string TemPlate, string Url, string DoMainID, string WebDomain, string Path)
        {
            // The list template ID comes from the "List" entry of the binding. Without a numeric
            // ID or a URL, nothing is deleted.
            string TemId = Regxp.RegExpValue(TemPlate, "List");
            if (string.IsNullOrEmpty(Url) || !fun.pnumeric(TemId))
            {
                return;
            }
            DelPage(Url, TemId, DoMainID, WebDomain, Path);
        }

        /// <summary>
        /// 栏目（专题）模板或地址改变时删除原来的页面
        /// </summary>
        public static void CategoryModiDelFile(string OldTemPlate, string NewTemPlate, string OldUrl, string NewUrl, string DoMainID, string WebDomain, string Path)
        {
            // Works only when the URL or the template changed, and uses the old values because the
            // stale page was generated from them.
            if (!(OldUrl ?? "").Equals(NewUrl ?? "") || !(OldTemPlate ?? "").Equals(NewTemPlate ?? ""))
            {
                CategoryDelFile(OldTemPlate ?? "", OldUrl, DoMainID, WebDomain, Path);
            }
        }

        /// <summary>
        /// 域名目录改变或域名删除时，清理原域名目录中的栏目文件（域名站点本身的文件保留）
        /// </summary>
        /// <param name="OldPath">原域名目录</param>
        /// <param name="NewPath">新域名目录，空为删除域名</param>
        /// <param name="OldDoMainID">原域名编号</param>
        public static void CategoryModiyDoMainDelDir(string OldPath, string NewPath, string OldDoMainID)
        {
            string oldDir = (OldPath ?? "").Replace("\\", "/").Trim('/');
            string newDir = (NewPath ?? "").Replace("\\", "/").Trim('/');
            // Skips an empty old directory, one equal to the new directory ignoring case, and any
            // path containing "..".
            if (oldDir.Length == 0 || oldDir.Equals(newDir, StringComparison.OrdinalIgnoreCase) || oldDir.Contains(".."))
            {
                return;
            }
            string real = Management.RealDirectory() + oldDir + "/";
            if (!Directory.Exists(real))
            {
                return;
            }
            // Direct subdirectories and files are removed unless their lowercased name is listed:
            // "bin" and "web.config" stay, "news" is removed.
            foreach (string dir in Directory.GetDirectories(real))
            {
                string name = global::System.IO.Path.GetFileName(dir);
                if (Array.IndexOf(DoMainSiteFiles, name.ToLower()) < 0)
                {
                    Web.UI.Dir.DelDir(OldDoMainID, "/" + oldDir + "/" + name);
                }
            }
            foreach (string file in Directory.GetFiles(real))
            {
                string name = global::System.IO.Path.GetFileName(file);
                if (Array.IndexOf(DoMainSiteFiles, name.ToLower()) < 0)
                {
                    Web.UI.File.DelFileNoDir(OldDoMainID, "/" + oldDir + "/" + name);
                }
            }
        }

        /// <summary>
        /// 新建域名复制主站 Bin 后，删除只在主站运行的控制台程序（*.exe 及其配置）
        /// </summary>
        /// <param name="BinPath">域名站点 Bin 的物理路径</param>
        public static void CreateDoMainDelFile(string BinPath)
        {
            if (!Directory.Exists(BinPath))
            {
                return;
            }
            foreach (string file in Directory.GetFiles(BinPath))
            {
                string name = global::System.IO.Path.GetFileName(file).ToLower();
                // Names are lowercased first, so "TOOL.EXE" and "tool.exe.config" both match.
                if (name.EndsWith(".exe") || name.EndsWith(".exe.config"))
                {
                    Base.IO.File.DelFileNoDir(file);
                }
            }
        }

        /// <summary>
        /// 删除文章的静态页面及分页
        /// </summary>
        /// <param name="Url">文章地址</param>
        /// <param name="TemPlate">内容模板，如 0|12，空为不生成静态</param>
        /// <param name="DoMainID">域名编号</param>
        public static void ArtiDelFile(string Url, string TemPlate, string DoMainID)
        {
            if (string.IsNullOrEmpty(Url) || string.IsNullOrEmpty(TemPlate))
            {
                return;
            }
            // Uses the last '|'-separated part, so "0|12" gives "12"; a template with no '|' is
            // used whole.
            string[] tem = TemPlate.Split('|');
            string WebDomain = "", Path = "";
            // Looks up the domain's address and directory, which the category methods receive from
            // their callers.
            Domain.GetDomain(DoMainID, ref WebDomain, ref Path);
            DelPage(Url, tem[tem.Length - 1], DoMainID, WebDomain, Path);
        }

        /// <summary>
        /// 按生成时的规则得到文件名，删除页面、模板附加页以及 _2、_3… 分页
        /// </summary>
        private static void DelPage(string Url, string TemId, string DoMainID, string WebDomain, string Path)
        {
            string DepthPath = "";
            string FileName = Domain.DelDomainName(Url, WebDomain, Path, ref DepthPath);
            // A name still holding a scheme or a protocol-relative host could not be mapped to a
            // local file, so nothing is deleted.
            if (FileName.Contains("://") || FileName.StartsWith("//"))
            {
                return;
            }
            if (!FileName.StartsWith("/"))
            {
                FileName = "/" + FileName;
            }
            FileName = Arti.UrlFileName(FileName);
            List<string> pages = new List<string>();
            pages.Add(FileName);
            if (fun.pnumeric(TemId))
            {
                foreach (Web.Model.Admin.Tem.List t in Web.UI.Admin.Tem.List.TemList(TemId))
                {
                    // Each extra page of the template is derived from the main file name.
                    pages.Add(Web.UI.Admin.Tem.List.TemUrl(FileName, t.FileName));
                }
            }
            string root = Management.RealDirectory();
            foreach (string page in pages)
            {
                // Prefixes the depth path and collapses a doubled slash made by joining the parts.
                string file = (DepthPath + page).Replace("\\", "/").Replace("//", "/");
                if (file.Contains(".."))
                {
                    continue;
                }
                Web.UI.File.DelFileNoDir(DoMainID, file);
                int dot = file.LastIndexOf('.');
                int slash = file.LastIndexOf('/');
                // A name with no dot after its last slash has no extension, so no paging copies
                // are looked for.
                if (dot <= slash)
                {
                    continue;
                }
                string dir = file.Substring(0, slash + 1);
                string name = file.Substring(slash + 1, dot - slash - 1);
                string ext = file.Substring(dot);
                if (!Directory.Exists(root + dir))
                {
                    continue;
                }
                // Paging copies are the base name, '_', digits and the same extension, ignoring
                // case. For "/news/list.html" it matches "list_2.html" and "LIST_10.HTML" but not
                // "list_a.html".
                Regex paging = new Regex("^" + Regex.Escape(name) + "_[0-9]+" + Regex.Escape(ext) + "$", RegexOptions.IgnoreCase);
                foreach (string f in Directory.GetFiles(root + dir))
                {
                    string n = global::System.IO.Path.GetFileName(f);
                    if (paging.IsMatch(n))
                    {
                        Web.UI.File.DelFileNoDir(DoMainID, dir + n);
                    }
                }
            }
        }
    }
}
