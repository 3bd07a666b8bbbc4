/*
 * Stops installer pages once the lock file exists.
 */
using System.Web;

namespace VelbeVio.Install
{
    /// <summary>
    /// 安装锁定：安装完成时 Login 写下 Install/lock.config
    /// </summary>
    public class Installed
    {
        /// <summary>
        /// 已经安装（有锁定文件）时不再进入安装页
        /// </summary>
        public static void IsContinue()
        {
            HttpContext context = HttpContext.Current;
            // The path is resolved from the application root, so every install page checks the
            // same file.
            if (System.IO.File.Exists(context.Server.MapPath("~/Install/lock.config")))
            {
                context.Response.Write("系统已经安装，如需重新安装，请先删除 Install/lock.config 文件。");
                context.Response.End();
            }
        }
    }
}
