/*
 * Passes admin requests for automatic task log entries straight to the BLL: a paged list filtered
 * by task, a single read, and a delete.
 */
using System.Web;
using Base;
using static Base.Conn.Json;
using Base.Fun;
using Base.Time;
using Base.Xml;
using Web.BLL.Admin.System;
using Web.Model.Admin.System;
using Web.Language;
namespace Web.UI.Admin.System
{
    public class AutoTak_Log
    {
        /// <summary>
        /// 显示自动任务列表
        /// </summary>
        /// <returns></returns>
        public static string View(int pageIndex, string AtId)
        {
            Web.BLL.Admin.System.AutoTak_Log bll = new Web.BLL.Admin.System.AutoTak_Log();
            // The page size comes from SiteInfo, and AtId limits the list to one task's entries.
            return bll.View(pageIndex, SiteInfo.GetPageSize(), AtId);
        }

        public static Web.Model.Admin.System.AutoTak_Log select(string Id)
        {
            Web.BLL.Admin.System.AutoTak_Log bll = new Web.BLL.Admin.System.AutoTak_Log();
            return bll.select(Id);
        }

        public static int delete(string ids)
        {
            Web.BLL.Admin.System.AutoTak_Log bll = new Web.BLL.Admin.System.AutoTak_Log();
            // Returns the BLL's count of deleted entries.
            return bll.delete(ids);
        }

    }
}
