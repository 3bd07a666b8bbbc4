/*
 * Turns an M_GridModiy model into the text of a client-side GridModiy call with seventeen
 * positional arguments, handling URLs, titles, size, form, OtherSave, messages and callbacks much
 * like CreateWindow. Each slot is a quoted string passed through JScript.htmltojavascriptNoS, a
 * raw expression, the literal 1, or null. Positions must stay in this order, because the call
 * names no parameters. The argument list is left ending in a comma and given with IsScript to
 * Merger.Null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Text;
using System.Web.UI.WebControls;
using VelbeVio.Window;
using Base.Fun;
using VelbeVio.Window.List.Grid.Model;

namespace VelbeVio.Window.List.Grid
{
    /// <summary>
    /// JS
    /// 代码块关键字处理，通过转义
    /// </summary>
    public class GridModiy
    {

        /// <summary>
        /// GridModiy函数2013-10-22 广州
        /// </summary>
        /// <param name="mgridmodiy"></param>
        /// <param name="IsScript"></param>
        /// <returns></returns>
        public static string ReturnFunction(M_GridModiy mgridmodiy, bool IsScript)
        {
            string err = "";

            System.Text.StringBuilder err_s = new StringBuilder();
            // _Url is read directly, so it must be non-null, and an empty _Url returns an empty
            // string. Unlike GridDel, the grid itself is optional here and becomes null when
            // missing.
            if (mgridmodiy._Url.Length > 0)
            {
                err_s.Append("GridModiy(");

                #region mgridmodiy._gridList
                if (!string.IsNullOrEmpty(mgridmodiy._gridList))
                {
                    // A grid starting with # is wrapped in $('…'); any other grid value is passed
                    // as a quoted string.
                    if (mgridmodiy._gridList.StartsWith("#"))
                    {
                        err_s.Append("$('" + JScript.htmltojavascriptNoS(mgridmodiy._gridList) + "'),");
                    }
                    else
                    {
                        err_s.Append("'" + JScript.htmltojavascriptNoS(mgridmodiy._gridList) + "',");
                    }
                }
                else
                {
                    err_s.Append("null,");
                }
                #endregion

                #region mgridmodiy._Url
                // _Url can't be empty at this point. An F: prefix turns it into a function
                // reference, so F:editRow emits editRow, unquoted.
                if (mgridmodiy._Url.StartsWith("F:"))
                {
                    //函数
                    err_s.Append(mgridmodiy._Url.Substring(2) + ",");
                }
                else
                {
                    err_s.Append("'" + JScript.htmltojavascriptNoS(mgridmodiy._Url) + "',");
                }
                #endregion

                #region mgridmodiy._Title
                if (!string.IsNullOrEmpty(mgridmodiy._Title))
                {
                    err_s.Append("'" + JScript.htmltojavascriptNoS(mgridmodiy._Title) + "',");
                }
                else
                {
                    err_s.Append("null,");
                }
                #endregion

                #region _ReturnUrl
                if (!string.IsNullOrEmpty(mgridmodiy._ReturnUrl))
                {

                    // ReturnUrl follows the same F: rule, but it may also be empty, which gives
                    // null.
                    if (mgridmodiy._ReturnUrl.StartsWith("F:"))
                    {
                        //函数
                        err_s.Append(mgridmodiy._ReturnUrl.Substring(2) + ",");
                    }
                    else
                    {
                        err_s.Append("'" + JScript.htmltojavascriptNoS(mgridmodiy._ReturnUrl) + "',");
                    }
                }
                else
                {
                    err_s.Append("null,");
                }
                #endregion

                #region winWidth 
                // Width and height are appended raw whenever they are non-empty, without the
                // numeric check CreateWindow applies. Text such as 600 or '80%' therefore goes
                // straight into the call.
                if (!string.IsNullOrEmpty(mgridmodiy._W))
                {
                    err_s.Append(mgridmodiy._W + ",");
                }
                else
                {
                    err_s.Append("null,");
                }
                #endregion

                #region winHeight
                if (!string.IsNullOrEmpty(mgridmodiy._H))
                {
                    err_s.Append(mgridmodiy._H + ",");
                }
                else
                {
                    err_s.Append("null,");
                }
                #endregion

                #region FormName
                if (!string.IsNullOrEmpty(mgridmodiy._FormName))
                {
                    err_s.Append("'" + JScript.htmltojavascriptNoS(mgridmodiy._FormName) + "',");
                }
                else
                {
                    err_s.Append("null,");
                }

                #endregion

                #region OtherSave
                // ReturnJS fills the slot with an object literal or null. This null check keeps
                // ReturnJS from reading the fields of a missing sub-model.
                if (mgridmodiy.OtherSave != null)
                {
                    err_s.Append(CreateWindow_OtherSave.ReturnJS(mgridmodiy.OtherSave) + ",");

                }
                else
                {
                    err_s.Append("null,");
                }

                #endregion

                #region ParentName
                if (!string.IsNullOrEmpty(mgridmodiy.ParentName))
                {
                    err_s.Append("'" + JScript.htmltojavascriptNoS(mgridmodiy.ParentName) + "',");
                }
                else
                {
                    err_s.Append("null,");
                }

                #endregion

                #region MessageTitle
                if (!string.IsNullOrEmpty(mgridmodiy.MessageTitle))
                {
                    err_s.Append("'" + JScript.htmltojavascriptNoS(mgridmodiy.MessageTitle) + "',");
                }
                else
                {
                    err_s.Append("null,");
                }

                #endregion

                #region Message
                if (!string.IsNullOrEmpty(mgridmodiy.Message))
                {
                    err_s.Append("'" + JScript.htmltojavascriptNoS(mgridmodiy.Message) + "',");
                }
                else
                {
                    err_s.Append("null,");
                }
                #endregion

                #region _LoadFunction
                // ShowFunction fills the slot under the _LoadFunction region. Like
                // PostReturnFunction, PostFunction and CancelEvent, it is appended unquoted as a
                // JavaScript expression.
                if (!string.IsNullOrEmpty(mgridmodiy.ShowFunction))
                {
                    err_s.Append(mgridmodiy.ShowFunction + ",");
                }
                else
                {
                    err_s.Append("null,");
                }

                #endregion
                #region PostReturnFunction
                if (!string.IsNullOrEmpty(mgridmodiy.PostReturnFunction))
                {
                    err_s.Append(mgridmodiy.PostReturnFunction + ",");
                }
                else
                {
                    err_s.Append("null,");
                }

                #endregion

                #region SelectEd
                // SelectEd is inverted on output: true sends null and false sends 1, the opposite
                // of how Diag is written below.
                if (mgridmodiy.SelectEd)
                {
                    err_s.Append("null,");
                }
                else
                {
                    err_s.Append("1,");
                }
                #endregion

                #region  PostFunction
                if (!string.IsNullOrEmpty(mgridmodiy.PostFunction))
                {
                    err_s.Append(mgridmodiy.PostFunction + ",");
                }
                else
                {
                    err_s.Append("null,");
                }

                #endregion

                #region  CancelEvent
                if (!string.IsNullOrEmpty(mgridmodiy.CancelEvent))
                {
                    err_s.Append(mgridmodiy.CancelEvent + ",");
                }
                else
                {
                    err_s.Append("null,");
                }

                #endregion

                #region  Diag
                // Diag sends 1 when set and null otherwise, and closes the list as the seventeenth
                // argument.
                if (mgridmodiy.Diag)
                {
                    err_s.Append("1,");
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
