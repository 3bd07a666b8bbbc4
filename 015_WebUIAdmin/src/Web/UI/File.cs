/*
 * Converts between site-relative file paths and full web addresses, and creates or deletes
 * generated files while keeping the hosts handled by DoMain in step. Each path conversion first
 * asks DoMain, then falls back to site settings from SiteInfo, which are read fresh on every call.
 * With second domains switched on, the upload folder, /Template/ and /js/ map to their own domain
 * URLs; when the application runs at the root directory, the remaining paths get WebUrl.
 * FilePathRemoveSysWeb reverses this mapping. The createfile overloads write content locally and
 * pass the relative path to DoMain.CreateConSole. The delete overloads call CreateConSole with its
 * flag set to true and remove the local file named by the path it returns.
 */
using System;
using System.Collections.Generic;
using Base.Fun;
using Web.Model;
using Web.BLL;
using Web.Model.Admin.System;
using Base.Conn;
using Base.IO;
using Web.UI.Admin.WebIIS;
using Base.Cache;

namespace Web.UI
{
    public class File
    {
        //静态化

        #region 转换WEB路径

        /// <summary>
        /// 将本地路径转换成WEB路径
        /// </summary>
        /// <param name="FilePath"></param>
        /// <returns></returns>
        public static string WebFilePath(string FilePath)
        {
            FilePath = Web.UI.Admin.WebIIS.DoMain.WebFilePath(FilePath);
            // A result that contains "://" or starts with "//" counts as absolute and is returned
            // as DoMain produced it.
            if (!FilePath.Contains("://") && !FilePath.StartsWith("//"))
            {
                //支持二级域名
                Model.Admin.System.SiteInfo siteModel = new Web.UI.Admin.System.SiteInfo().GetInfo();
                if (siteModel.IsOpenSecondDomain.Equals(1))
                {
                    if (FilePath.StartsWith(siteModel.UpFilePath, StringComparison.CurrentCultureIgnoreCase))
                    {
                        FilePath = fun.Replace(FilePath, siteModel.UpFilePath, siteModel.PicDomainUrl, 1);
                    }
                    else if (FilePath.StartsWith("/Template/", StringComparison.CurrentCultureIgnoreCase))
                    {
                        FilePath = fun.Replace(FilePath, "/Template/", siteModel.ModelDomainUrl, 1);
                    }
                    else if (FilePath.StartsWith("/js/", StringComparison.CurrentCultureIgnoreCase))
                    {
                        FilePath = fun.Replace(FilePath, "/js/", siteModel.JsDomainUrl, 1);
                    }
                }

                //添加根地址
                if (!FilePath.Contains("://") && !FilePath.StartsWith("//") && Base.Fun.Management.GetDirectory().Equals("/"))
                {
                    string RootUrl = siteModel.WebUrl.TrimEnd('/');
                    FilePath = RootUrl + "/" + FilePath.TrimStart('/');
                }
            }

            return FilePath;
        }

        /// <summary>
        /// 根据传入路径，分解出SysPath路径与WebPath路径
        /// </summary>
        /// <param name="FilePath">传入路径</param>
        /// <param name="Path">SysPath路径，在最后有返回:/</param>
        /// <param name="WebPath">WebPath路径，在最后有返回:/</param>
        public static void WebFilePath(string FilePath, ref string Path, ref string WebPath)
        {
            // Both outputs are cleared first so values passed in by ref never survive, and the
            // fallback runs only if DoMain left either of them empty.
            Path = "";
            WebPath = "";

            Web.UI.Admin.WebIIS.DoMain.WebFilePath(FilePath, ref Path, ref WebPath);
            if (Path.Length == 0 || WebPath.Length == 0)
            {
                //支持二级域名
                Model.Admin.System.SiteInfo siteModel = new Web.UI.Admin.System.SiteInfo().GetInfo();
                if (siteModel.IsOpenSecondDomain.Equals(1))
                {
                    if (FilePath.StartsWith(siteModel.UpFilePath, StringComparison.CurrentCultureIgnoreCase))
                    {
                        Path = siteModel.UpFilePath;
                        WebPath = siteModel.PicDomainUrl;
                    }
                    else if (FilePath.StartsWith("/Template/", StringComparison.CurrentCultureIgnoreCase))
                    {
                        Path = "/Template/";
                        WebPath = siteModel.ModelDomainUrl;
                    }
                    else if (FilePath.StartsWith("/js/", StringComparison.CurrentCultureIgnoreCase))
                    {
                        // The system path is always "/Js/", whatever the casing of the matched
                        // "/js/" prefix, which matches the reverse mapping in
                        // FilePathRemoveSysWeb.
                        Path = "/Js/";
                        WebPath = siteModel.JsDomainUrl;
                    }
                }

                //添加根地址
                if (Path.Length == 0 || WebPath.Length == 0)
                {
                    // If no rule matched and the application is not at the root, Path and WebPath
                    // can come back with one or both still empty.
                    if (Management.GetDirectory().Equals("/"))
                    {
                        Path = "/";
                        WebPath = siteModel.WebUrl;
                    }
                }
            }
        }
        #endregion

        #region 转换本地路径

        /// <summary>
        /// 将网络路径转换成本地路径
        /// </summary>
        /// <param name="WebFilePath"></param>
        /// <returns></returns>
        public static string FilePath(string WebFilePath)
        {
            // Relative input is returned unchanged; only addresses with a scheme or a leading "//"
            // are mapped back.
            if (WebFilePath.Contains("://") || WebFilePath.StartsWith("//"))
            {
                WebFilePath = Web.UI.Admin.WebIIS.DoMain.FilePath(WebFilePath);
                //把系统二级目录替换掉
                WebFilePath = FilePathRemoveSysWeb(WebFilePath);
            }
            return WebFilePath;
        }

        /// <summary>
        /// 去除WEB地址
        /// </summary>
        /// <param name="WebFilePath"></param>
        /// <returns></returns>
        static string FilePathRemoveSysWeb(string WebFilePath)
        {
            // Reverses WebFilePath's mapping: a PicDomainUrl, ModelDomainUrl or JsDomainUrl prefix
            // becomes UpFilePath, "/Template/" or "/Js/" respectively.
            if (WebFilePath.Contains("://") || WebFilePath.StartsWith("//"))
            {
                //去除前面的网站域名
                Model.Admin.System.SiteInfo siteModel = new Web.UI.Admin.System.SiteInfo().GetInfo();
                //支持二级域名
                if (siteModel.IsOpenSecondDomain.Equals(1))
                {
                    if (WebFilePath.StartsWith(siteModel.PicDomainUrl, StringComparison.CurrentCultureIgnoreCase))
                    {
                        WebFilePath = fun.Replace(WebFilePath, siteModel.PicDomainUrl, siteModel.UpFilePath);
                    }
                    else if (WebFilePath.StartsWith(siteModel.ModelDomainUrl, StringComparison.CurrentCultureIgnoreCase))
                    {
                        WebFilePath = fun.Replace(WebFilePath, siteModel.ModelDomainUrl, "/Template/");
                    }
                    else if (WebFilePath.StartsWith(siteModel.JsDomainUrl, StringComparison.CurrentCultureIgnoreCase))
                    {
                        WebFilePath = fun.Replace(WebFilePath, siteModel.JsDomainUrl, "/Js/");
                    }
                }

                //去除根地址
                if (WebFilePath.Contains("://") || WebFilePath.StartsWith("//"))
                {
                    if (Management.GetDirectory().Equals("/") && WebFilePath.StartsWith(siteModel.WebUrl, StringComparison.CurrentCultureIgnoreCase))
                    {
                        WebFilePath = fun.Replace(WebFilePath, siteModel.WebUrl, "/");
                    }
                }
            }

            return WebFilePath;
        }
        #endregion

        #region 建立文件

        /// <summary>
        /// 生成静态文件或文件夹
        /// 将本地文件/文件夹传给主机
        /// </summary>
        /// <param name="FilePath">本地文件/文件夹</param>
        /// <returns>主机地址</returns>
        public static string createfile(string FilePath)
        {
            // An empty domain ID is passed here, whereas the int overloads pass the number as
            // text.
            return DoMain.CreateConSole("", FilePath);
        }

        /// <summary>
        /// 生成静态文件或文件夹
        /// 将本地文件/文件夹传给指定的域名
        /// </summary>
        /// <param name="DoMainID">域名ID</param>
        /// <param name="FilePath">本地文件/文件夹</param>
        /// <returns>域名地址</returns>
        public static string createfile(int DoMainID, string FilePath)
        {
            return DoMain.CreateConSole(DoMainID.ToString(), FilePath);
        }

        /// <summary>
        /// 生成静态文件或文件夹
        /// 将本地文件/文件夹传给指定的域名
        /// </summary>
        /// <param name="DoMainID">域名ID</param>
        /// <param name="WebPath">网站物理路径</param>
        /// <param name="FilePath">本地文件/文件夹</param>
        /// <returns>域名地址</returns>
        public static string createfile(int DoMainID, string WebPath, string FilePath)
        {
            // The false flag sits in the same position that the delete methods set to true.
            return DoMain.CreateConSole(WebPath, DoMainID.ToString(), false, FilePath);
        }

        /// <summary>
        /// 将字符数据与主机数据同期
        /// </summary>
        /// <param name="content">字符数据内容</param>
        /// <param name="FilePath">生成文件存放相对路径</param>
        /// <returns>主机地址</returns>
        public static string createfile(string content, string FilePath)
        {
            // An empty encoding and domain 0 are passed; the domain then reaches CreateConSole as
            // the text "0", not the empty string that createfile(string) uses.
            return createfile(content, FilePath, "", 0);
        }

        /// <summary>
        /// 将字符数据与主机数据同期
        /// </summary>
        /// <param name="content">字符数据内容</param>
        /// <param name="FilePath">生成文件存放相对路径</param>
        /// <param name="TextBm">文件编码</param>
        /// <param name="DoMainID">域名ID,如果传入0，则默认域名</param>
        /// <returns>域名地址</returns>
        public static string createfile(string content, string FilePath, string TextBm, int DoMainID)
        {
            // Without an explicit physical path, files are written under
            // Management.RealDirectory().
            return createfile(content, Management.RealDirectory(), FilePath, TextBm, DoMainID);
        }

        /// <summary>
        /// 将字符数据与主机数据同期
        /// </summary>
        /// <param name="content">字符数据内容</param>
        /// <param name="WebPath">网站物理路径</param>
        /// <param name="FilePath">生成文件存放相对路径</param>
        /// <param name="TextBm">文件编码</param>
        /// <param name="DoMainID">域名ID,如果传入0，则默认域名</param>
        /// <returns>域名地址</returns>
        public static string createfile(string content, string WebPath, string FilePath, string TextBm, int DoMainID)
        {
            // The content is written to WebPath combined with FilePath before CreateConSole is
            // called, so the local copy exists when the relative path is handed on. The returned
            // value comes from CreateConSole alone.
            Base.IO.File.createfile(content, Base.IO.Dir.Combine(WebPath, FilePath), TextBm);
            return DoMain.CreateConSole(WebPath, DoMainID.ToString(), false, FilePath);
        }
        #endregion

        #region 删除文件

        /// <summary>
        /// 删除本地与主机文件
        /// </summary>
        /// <param name="FilePath">删除文件存放相对路径</param>
        public static void DelFile(string FilePath)
        {
            DelFile("", FilePath);
        }

        /// <summary>
        /// 删除本地与主机文件
        /// </summary>
        /// <param name="FilePath">删除文件存放相对路径</param>
        public static void DelFile(List<string> FilePath)
        {
            // Each entry goes through DelFileNoDir, so this list overload removes files but never
            // directories, unlike the single-path DelFile.
            foreach (string s in FilePath)
            {
                DelFileNoDir("", s);
            }
        }

        /// <summary>
        /// 删除指定域名的本地与主机文件
        /// </summary>
        /// <param name="DoMainID"></param>
        /// <param name="FilePath"></param>
        public static void DelFile(string DoMainID, string FilePath)
        {
            DelFile(DoMainID, Management.RealDirectory(), FilePath);
        }

        /// <summary>
        /// 删除指定域名的本地与主机文件
        /// </summary>
        /// <param name="DoMainID"></param>
        /// <param name="WebPath">网站物理路径</param>
        /// <param name="FilePath"></param>
        public static void DelFile(string DoMainID, string WebPath, string FilePath)
        {
            // The returned path decides the local delete: an empty result deletes nothing, and a
            // URL that stays absolute after FilePathRemoveSysWeb is skipped as well.
            string tf = DoMain.CreateConSole(WebPath, DoMainID, true, FilePath);
            if (tf.Length > 0)
            {
                if (tf.Contains("://") || tf.StartsWith("//"))
                {
                    //把系统二级目录替换掉
                    tf = FilePathRemoveSysWeb(tf);
                }
                if (!tf.Contains("://") && !tf.StartsWith("//"))
                {
                    // WebPath and tf are joined by plain concatenation rather than Dir.Combine, so
                    // the separator between them must already be present in one of the two.
                    Base.IO.File.DelFile(WebPath + tf);
                }
            }
        }
        #endregion

        #region 删除文件不删除目录
        /// <summary>
        /// 删除本地与主机文件,删除文件
        /// </summary>
        /// <param name="FilePath"></param>
        public static void DelFileNoDir(string FilePath)
        {
            DelFileNoDir("", FilePath);
        }

        /// <summary>
        /// 删除本地与主机文件,但不删除目录
        /// </summary>
        /// <param name="DoMainID">域名ID</param>
        /// <param name="FilePath">删除文件存放相对路径</param>
        public static void DelFileNoDir(string DoMainID, string FilePath)
        {
            DelFileNoDir(DoMainID, Management.RealDirectory(), FilePath);
        }

        /// <summary>
        /// 删除指定域名的本地与主机文件
        /// </summary>
        /// <param name="DoMainID">域名ID</param>
        /// <param name="WebPath">网站物理路径</param>
        /// <param name="FilePath">删除文件存放相对路径</param>
        public static void DelFileNoDir(string DoMainID, string WebPath, string FilePath)
        {
            // The flow is the same as DelFile, except that the local removal goes through
            // DelFileNoDir.
            string tf = DoMain.CreateConSole(WebPath, DoMainID, true, FilePath);
            if (tf.Length > 0)
            {
                if (tf.Contains("://") || tf.StartsWith("//"))
                {
                    //把系统二级目录替换掉
                    tf = FilePathRemoveSysWeb(tf);
                }
                if (!tf.Contains("://") && !tf.StartsWith("//"))
                {
                    Base.IO.File.DelFileNoDir(WebPath + tf);
                }
            }
        }
        #endregion
    }
}
