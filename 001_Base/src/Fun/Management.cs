/*
 * Works out the web path of the management folder and turns it into Windows-style physical paths.
 * SetDirectory derives the path from the current URL and stores it in application state, in
 * session state and in a 3DES-encrypted file under js. GetDirectory reads these three stores back
 * in that order and refills the earlier ones from the later. RealDirectory,
 * RealManagementDirectory and GetManagementDirectory each join GetDirectory's result to the
 * application base path.
 */
using System;
using System.IO;

namespace Base.Fun
{
    /// <summary>
    /// 管理目录路径函数
    /// </summary>
    public class Management
    {
        /// <summary>
        /// 安装时自动设定融合管理所在的文件夹
        /// </summary>
        /// <returns>文件夹路径</returns>
        public static string SetDirectory()
        {
            string webadmindir = System.Web.HttpUtility.UrlDecode(Fetch.CurrentUrl);
            // Keeps every segment except the first and the last: "/admin/install/setup.aspx"
            // splits to "", "admin", "install", "setup.aspx" and yields "/admin/install/".
            string[] s = webadmindir.Split('/');
            webadmindir = "/";
            if (s.Length > 1)
            {
                for (int j = 1; j < s.Length - 1; j++)
                {
                    webadmindir += s[j] + "/";
                }
            }

            Base.Fun.Application.AddApplication("ManagementDirectory", webadmindir);
            Base.Fun.Session.AddSession("ManagementDirectory", webadmindir);
            Base.IO.File.createfile(Encrypt.Encrypt3DES(webadmindir), AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "/js/WebPathPath.yq");
            return webadmindir;
        }

        /// <summary>
        /// 获取RealManagementDirectory
        /// </summary>
        public static string GetManagementDirectory()
        {
            // Swaps the base-path prefix for one backslash: "D:\web\site\admin\" less
            // "D:\web\site\" gives "\admin\".
            return RealManagementDirectory().Replace(RealDirectory(), "\\");
        }


        /// <summary>
        /// 获取路径
        /// </summary>
        /// <returns>返回获取的路径</returns>
        public static string GetDirectory()
        {
            string webadmindir = Base.Fun.Application.GetApplication("ManagementDirectory");

            if (webadmindir.Length == 0)
            {
                webadmindir = Base.Fun.Session.GetSession("ManagementDirectory");
                if (webadmindir.Length == 0)
                {
                    webadmindir = Base.IO.File.ReadFile(AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "/js/WebPathPath.yq");
                    if (webadmindir.Length > 0)
                    {
                        try
                        {
                            webadmindir =Base.Fun.Encrypt.Decrypt3DES(webadmindir);
                            Base.Fun.Session.AddSession("ManagementDirectory", webadmindir);
                            Base.Fun.Application.AddApplication("ManagementDirectory", webadmindir);
                        }
                        catch (Exception error) { error.ToString(); }
                    }
                }
                else
                {
                    // Copies the session value into application state so that later calls are
                    // served by the first lookup.
                    Base.Fun.Application.AddApplication("ManagementDirectory", webadmindir);
                }
            }
            // Paths of two characters or fewer, such as "/", skip the trimming.
            if (webadmindir.Length > 2)
            {
                string realpath = MapPath();
                string[] realDirectory = realpath.Trim('\\').Split('\\');
                // Walks the physical folder names from last to first and drops a leading "/name"
                // that matches: base "D:\web\site\" with "/site/admin/" gives "/admin/".
                for (int i = realDirectory.Length - 1; i >= 0; i--)
                {
                    if (webadmindir.StartsWith("/" + realDirectory[i] + "/"))
                    {
                        webadmindir = webadmindir.Substring(realDirectory[i].Length + 1);
                    }
                }

            }

            // Collapses double slashes left by joining or stripping segments.
            return webadmindir.Replace("//", "/");
        }
        /// <summary>
        /// 获取绝对路径
        /// </summary>
        /// <returns>返回获取的路径</returns>
        public static string MapPath()
        {
            return AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
        }

        /// <summary>
        /// 获取绝对路径
        /// </summary>
        /// <returns>返回获取的路径</returns>
        public static string RealDirectory()
        {
            string realpath = MapPath().TrimEnd('\\');
            string webadmindir = GetDirectory();

            // A root management path moves up one level: base "D:\web\site\" gives "D:\web\".
            if (webadmindir.Equals("/"))
            {
                realpath = Management.ParentPath(realpath, 1);
            }
            else
            {
                realpath += "\\";
            }

            return realpath.Replace("/", "\\");
        }


        /// <summary>
        /// 获取绝对路径
        /// </summary>
        /// <param name="path">路径</param>
        /// <returns>返回获取的路径</returns>
        public static string RealDirectory(string path)
        {
            string realpath = MapPath().TrimEnd('\\');
            string webadmindir = GetDirectory();

            if (webadmindir.Equals("/"))
            {
                realpath = Management.ParentPath(realpath, 1);
            }
            else
            {
                realpath += "\\";
            }
            // Strips "~", then "\", then "/" in that order, so "~/img/a.png" is appended as
            // "img/a.png".
            realpath += path.TrimStart('~').TrimStart('\\').TrimStart('/');

            return realpath.Replace("/", "\\");
        }


        /// <summary>
        /// 获取真实的融合管理所在的文件夹
        /// </summary>
        /// <returns>文件夹路径</returns>
        public static string RealManagementDirectory()
        {
            var appdir=fun.getapp("WebAdminDir");
            // A non-empty configured value is returned as it is, without separator normalisation.
            if (appdir.Length>0)
            {
                return appdir;
            }
            string realpath = MapPath().TrimEnd('\\');
            string webadmindir = GetDirectory();
            realpath += webadmindir;
            realpath = realpath.TrimEnd('\\');
            // Leaves exactly one trailing backslash: "D:\web\site" plus "/admin/" becomes
            // "D:\web\site\admin\".
            realpath = realpath.TrimEnd('/') + "\\";
            return realpath.Replace("/", "\\");
        }

        /// <summary>
        /// 获取路径的上一级路径
        /// </summary>
        /// <param name="Path">文件或者文件夹路径</param>
        /// <param name="ParentI">上几级目录</param>  
        /// <returns>返回获取的路径</returns>
        public static string ParentPath(string Path, int ParentI)
        {
            Path = Path.Replace("/", "\\");
            Path = Path.TrimEnd('\\');
            for (int i = 0; i < ParentI; i++)
            {
                try
                {
                    // With no backslash left, LastIndexOf returns -1 and Substring throws; the
                    // catch leaves the path unchanged for that step.
                    Path = Path.Substring(0, Path.LastIndexOf("\\"));
                }
                catch (Exception error)
                {
                    error.ToString();
                }
            }

            // The result always ends in a backslash, so "D:\web\site" with 1 gives "D:\web\".
            Path += "\\";
            return Path.Replace("/", "\\");
        }
    }
}
