/*
 * Builds a flexReload call on a grid element, either as plain JavaScript or inside a script tag,
 * with optional ID and page arguments. The shorter overloads fill the missing values with empty
 * strings.
 */
using System.Collections.Generic;
using System.Web;
using Base.Fun;
using VelbeVio.Window;
using VelbeVio.Window.List.Grid.Model;

namespace VelbeVio.Window.List.Grid
{
    /// <summary>
    /// GridReload 的摘要说明
    /// </summary>
    public class GridReload
    {
        /// <summary>
        /// 表格刷新
        /// </summary>
        /// <param name="GridID">表格ID选择器</param>
        /// <param name="ID">默认没搜索就选择该ID</param>
        /// <param name="IsScript">是否加上脚本</param>
        /// <returns></returns>
        public static string flexReload(string GridID, string ID, bool IsScript)
        {
            return flexReload(GridID, ID, "", IsScript);
        }

        public static string flexReload(string GridID, string ID, string Page, bool IsScript)
        {
            if (IsScript)
            {
                // GridID is an element id without the leading #, which is added here. With GridID
                // list, ID 5 and Page 2, the script is $('#list').flexReload(null,'5',2);. An
                // empty ID gives null, and an empty Page drops the third argument entirely. Page
                // is appended unquoted.
                return "<script type=\"text/javascript\">$('#" + GridID + "').flexReload(null," + (string.IsNullOrEmpty(ID) ? "null" : "'" + ID + "'") + (string.IsNullOrEmpty(Page) ? "" : "," + Page) + ");</script>";
            }
            else
            {
                return "$('#" + GridID + "').flexReload(null," + (string.IsNullOrEmpty(ID) ? "null" : "'" + ID + "'") + (string.IsNullOrEmpty(Page) ? "" : "," + Page) + ");";
            }
        }

        /// <summary>
        /// 表格刷新
        /// </summary>
        /// <param name="GridID">表格ID选择器</param>
        /// <param name="IsScript">是否加上脚本</param>
        /// <returns></returns>
        public static string flexReload(string GridID, bool IsScript)
        {
            return flexReload(GridID, "", IsScript);
        }
    }
}
