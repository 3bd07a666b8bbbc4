/*
 * Reads the back-office page size from the WebSiteInfo table through Database and falls back to 15
 * when the value is missing, not an integer, or not positive.
 */
using System;
using Base.Conn;

namespace Base.Web
{
    /// <summary>
    /// 网站信息
    /// </summary>
    public class SiteInfo
    {
        /// <summary>
        /// 后台列表每页条数，取网站信息表的 PageSize，不是正整数时为 15
        /// </summary>
        public static int GetPageSize()
        {
            object obj;
            Database db = new Database();
            try
            {
                obj = db.GetValue("Select [PageSize] From [WebSiteInfo]");
            }
            finally
            {
                db.Dispose();
            }
            int size;
            // A null, "abc", "0" or "-3" all give 15, while "20" returns 20.
            if (obj == null || !int.TryParse(obj.ToString(), out size) || size <= 0)
            {
                size = 15;
            }
            return size;
        }
    }
}
