using Base.Fun;
using Web.Model;
using Web.BLL;
using Web.Model.Admin.System;
using Base.Conn;
using Base.IO;
using Web.UI.Admin.WebIIS;

namespace Web.UI
{
    /// <summary>
    /// 目录处理
    /// </summary>
    public class Dir
    {
        /// <summary>
        /// 删除本地与主机目录
        /// </summary>
        /// <param name="Path">目录名称</param>
        public static void DelDir(string Path)
        {
            // An empty DoMainID selects the main domain.
            DelDir("", Path);
        }

        /// <summary>
        /// 删除本地与主机目录
        /// 支持二级域名
        /// </summary>
        /// <param name="DoMainID">域名ID，主域名为0</param>
        /// <param name="Path">目录名称</param>
        public static void DelDir(string DoMainID, string Path)
        {
            // The local directory is removed before the host call.
            Base.IO.Dir.DelDir(Management.RealDirectory(Path));
            DoMain.CreateConSole(DoMainID, true, false, Path);
        }

        /// <summary>
        /// 创建本地目录并同步到主机
        /// </summary>
        /// <param name="Path">文件夹名</param>
        public static void CheckDir(string Path)
        {
            CheckDir("", Management.RealDirectory(), Path);
        }

        /// <summary>
        /// 创建本地目录并同步到主机
        /// </summary>
        /// <param name="Path">文件夹名</param>
        /// <param name="IsCreate">是否创建</param>
        public static void CheckDir(string Path, bool IsCreate)
        {
            // When IsCreate is false, no local directory is made; only CreateConSole is called for
            // Path.
            if (IsCreate)
            {
                CheckDir("", Management.RealDirectory(), Path);
            }
            else
            {
                DoMain.CreateConSole("", true, true, Path);
            }
        }

        /// <summary>
        /// 创建本地目录并同步到主机
        /// 支持二级域名
        /// </summary>
        /// <param name="DoMainID">域名ID，主域名为0</param>
        /// <param name="WebPath">网站物理路径</param>
        /// <param name="Path">文件夹名</param>
        public static void CheckDir(string DoMainID, string WebPath, string Path)
        {
            // The local directory has to exist before UploadDir syncs it.
            Base.IO.Dir.CheckDir(Base.IO.Dir.Combine(WebPath, Path));
            //同步到服务器
            UploadDir(DoMainID, WebPath, Path);
        }

        /// <summary>
        /// 同步本地目录到主机
        /// </summary>
        /// <param name="DoMainID">域名ID，主域名为0</param>
        /// <param name="WebPath">网站物理路径</param>
        /// <param name="Path">文件夹名</param>
        public static void UploadDir(string DoMainID, string WebPath, string Path)
        {
            DoMain.CreateConSole(WebPath, DoMainID, true, true, Path);
        }
    }
}
