/*
 * Turns an M_GridProperty model into the text of a client-side GridProperty call that takes the
 * grid, the URL, ParentName and ClassID, in that order. It requires both _gridList and _Url and
 * otherwise returns an empty string. The comma-ended argument list goes with IsScript to
 * Merger.Null.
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
    /// GridProperty 的摘要说明
    /// </summary>
    public class GridProperty
    {
        /// <summary>
        /// GridProperty / 获取属性
        /// </summary>
        /// <param name="gridproperty"></param>
        /// <param name="IsScript"></param>
        /// <returns></returns>
        public static string ReturnFunction(M_GridProperty gridproperty, bool IsScript)
        {
            StringBuilder err_s = new StringBuilder();
            string err = "";
            if (!string.IsNullOrEmpty(gridproperty._gridList) && !string.IsNullOrEmpty(gridproperty._Url))
            {
                err_s.Append("GridProperty(");

                #region FlexID
                // The grid value is wrapped in $('…') when it starts with #, and is quoted as a
                // plain string otherwise.
                if (gridproperty._gridList.StartsWith("#"))
                {
                    err_s.Append("$('" + JScript.htmltojavascriptNoS(gridproperty._gridList) + "'),");
                }
                else
                {
                    err_s.Append("'" + JScript.htmltojavascriptNoS(gridproperty._gridList) + "',");
                }
                #endregion

                #region Url
                // The URL has no F: form here and is always quoted, unlike in GridModiy.
                err_s.Append("'" + JScript.htmltojavascriptNoS(gridproperty._Url) + "',");

                #endregion

                #region ParentName
                // ParentName and ClassID become null when empty, which keeps ClassID in the fourth
                // position.
                if (!string.IsNullOrEmpty(gridproperty.ParentName))
                {
                    err_s.Append("'" + JScript.htmltojavascriptNoS(gridproperty.ParentName) + "',");
                }

                else
                {
                    err_s.Append("null,");
                }

                #endregion

                #region ClassID
                if (!string.IsNullOrEmpty(gridproperty.ClassID))
                {

                    err_s.Append("'" + JScript.htmltojavascriptNoS(gridproperty.ClassID) + "',");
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
