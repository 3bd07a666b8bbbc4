/*
 * Turns an M_GridDel model into the text of a client-side GridDel call with four positional
 * arguments: the grid, the URL, ParentName and ClassID. Both _gridList and _Url are required; with
 * either empty, the result is an empty string. The argument list is left ending in a comma and
 * given with IsScript to Merger.Null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Base.Fun;
using VelbeVio.Window;
using VelbeVio.Window.List.Grid.Model;

namespace VelbeVio.Window.List.Grid
{
    /// <summary>
    /// GridDel 的摘要说明
    /// </summary>
    public class GridDel
    {
        /// <summary>
        /// GridDel函数2013-10-22 广州
        /// </summary>
        /// <param name="griddel"></param>
        /// <param name="IsScript"></param>
        /// <returns></returns>
        public static string ReturnFunction(M_GridDel griddel, bool IsScript)
        {
            StringBuilder err_s = new StringBuilder();
            string err = "";

            if (!string.IsNullOrEmpty(griddel._gridList) && !string.IsNullOrEmpty(griddel._Url))
            {
                err_s.Append("GridDel(");
                // A grid value starting with # is wrapped in $('…'), so the call receives a $()
                // result rather than a string. For example, #list becomes $('…') around the
                // converted selector. Any other value is passed as a quoted string, which lets
                // callers hand over a name instead of a selector.
                if (griddel._gridList.StartsWith("#"))
                {
                    err_s.Append("$('" + JScript.htmltojavascriptNoS(griddel._gridList) + "'),");
                }
                else
                {
                    err_s.Append("'" + JScript.htmltojavascriptNoS(griddel._gridList) + "',");
                }


                // The URL is always quoted and has no F: form here. ParentName and ClassID that
                // follow become null when empty, so ClassID stays in the fourth position.
                err_s.Append("'" + JScript.htmltojavascriptNoS(griddel._Url) + "',");
                #region ParentName
                if (!string.IsNullOrEmpty(griddel.ParentName))
                {
                    err_s.Append("'" + JScript.htmltojavascriptNoS(griddel.ParentName) + "',");
                }
                else
                {
                    err_s.Append("null,");
                }

                #endregion

                #region ClassID
                if (!string.IsNullOrEmpty(griddel.ClassID))
                {

                    err_s.Append("'" + JScript.htmltojavascriptNoS(griddel.ClassID) + "',");
                }
                else
                {
                    err_s.Append("null,");
                }
                #endregion
                err = Merger.Null(err_s.ToString(), IsScript);
            }
            return err;
        }
    }
}
