/*
 * Produces JavaScript that sets the src of the #DownFileWin element to a download address,
 * optionally wrapped in a script tag. DownFileName routes through AdminFun/DownFile.aspx, passing
 * the server file name, the name to save as and a delete flag. DownUrlFileName uses a given URL
 * directly.
 */
using System.Web;

namespace VelbeVio.Window
{
    /// <summary>
    /// DownFile 的摘要说明
    /// 在3.1增加下载方法，提供文件名文字处理所以相关支持
    /// 3.1之前的在用的需要更新
    /// </summary>
    public class DownFile
    {
        public static string DownFileName(string FileName, string SaveFileName, bool IsScript, bool isDel = false)
        {
            // HttpUtility.UrlEncode leaves apostrophes unchanged, and the URL sits inside a
            // single-quoted JavaScript string, so each ' is replaced with %27 afterwards.
            // isDelFile carries del only when isDel is true and is empty otherwise.
            return (IsScript ? "<script type=\"text/javascript\">" : "") + "$('#DownFileWin').attr('src','AdminFun/DownFile.aspx?FileName=" + HttpUtility.UrlEncode(FileName).Replace("'", "%27") +
                   "&SaveFileName=" + HttpUtility.UrlEncode(SaveFileName).Replace("'", "%27") + "&isDelFile=" + (isDel ? "del" : "") + "');" + (IsScript ? "</script>" : "");
        }

        /// <summary>
        /// 服务端文件名下载
        /// </summary>
        /// <param name="FileName"></param>
        /// <param name="IsScript"></param>
        /// <returns></returns>
        public static string DownFileName(string FileName, bool IsScript)
        {
            // The save name is derived from FileName by Base.IO.File.GetFileName, and deletion is
            // never requested from these shorter overloads.
            return DownFileName(FileName, Base.IO.File.GetFileName(FileName), IsScript, false);
        }

        /// <summary>
        /// 带脚本标记
        /// </summary>
        /// <param name="FileName"></param>
        /// <returns></returns>
        public static string DownFileName(string FileName)
        {
            return DownFileName(FileName, Base.IO.File.GetFileName(FileName), true, false);
        }

        /// <summary>
        /// 下载URL文件
        /// </summary>
        /// <param name="FileName"></param>
        /// <returns></returns>
        public static string DownUrlFileName(string FileName)
        {
            return DownUrlFileName(FileName, true);
        }

        /// <summary>
        /// 下载URL文件
        /// </summary>
        /// <param name="FileName"></param>
        /// <param name="IsScript"></param>
        /// <returns></returns>
        public static string DownUrlFileName(string FileName, bool IsScript)
        {
            // FileName is inserted with no encoding here, so it must already be a URL that fits
            // inside single quotes.
            return (IsScript ? "<script type=\"text/javascript\">" : "") + "$('#DownFileWin').attr('src','" + FileName + "');" + (IsScript ? "</script>" : "");
        }
    }
}
