/*
 * Static front for the FTP log business class; each call creates a new Web.BLL FtpLog and forwards
 * to it. View pages a search by the site's configured page size, and Read fetches one entry by ID.
 * Del writes a delete record to the system log and then removes the entry.
 */
using Web.BLL.Admin.WebIIS;
using Web.Model.Admin.WebIIS;
using Base.Log;

namespace Web.UI.Admin.WebIIS
{
    public class FtpLog
    {
        /// <summary>
        /// 查找结果
        /// </summary>
        /// <param name="Name">查找种类</param>
        /// <returns></returns>
        public static string View(string Name)
        {
            Web.BLL.Admin.WebIIS.FtpLog g = new Web.BLL.Admin.WebIIS.FtpLog();
            return g.View(Web.UI.Admin.System.SiteInfo.GetPageSize(), Name);
        }

        /// <summary>
        /// 读取
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public static Web.Model.Admin.WebIIS.FtpLog Read(string ID)
        {
            Web.BLL.Admin.WebIIS.FtpLog fc = new Web.BLL.Admin.WebIIS.FtpLog();
            return fc.Read(ID);
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public static bool Del(string ID)
        {
            // This runs before the delete, so the log entry is written even if the delete returns
            // false.
            Base.Log.Log.Add(LogType.删除, "Sys_WebIIS_FtpLog");
            Web.BLL.Admin.WebIIS.FtpLog fc = new Web.BLL.Admin.WebIIS.FtpLog();
            return fc.Delete(ID);
        }
    }
}
