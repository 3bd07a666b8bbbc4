/*
 * Turns an M_CreateWindow model into the text of a client-side CreateWindow call with sixteen
 * positional arguments, writing null for each field that is unset. Text fields such as the title
 * and messages are quoted after JScript.htmltojavascriptNoS, and callback fields are appended as
 * raw expressions. The OtherSave sub-model is rendered by CreateWindow_OtherSave.ReturnJS as an
 * object literal. The list, still ending in a comma, is passed with IsScript to Merger.Null for
 * the final text.
 */
using System;
using System.Linq;
using System.Text;
using VelbeVio.Window.Model;
using Base.Fun;
using VelbeVio.Window;

namespace VelbeVio.Window
{
    /// <summary>
    /// CreateWindow 的摘要说明
    /// </summary>
    public class CreateWindow
    {
        /// <summary>
        /// Either a URL or inline HTML content is enough to build the call; with both empty the
        /// result is an empty string. The slot order must match the client function's parameters,
        /// since nothing names them.
        /// </summary>
        public static string ReturnFunction(Model.M_CreateWindow window, bool IsScript)
        {
            StringBuilder err_s = new StringBuilder();
            string err = "";
            if (!string.IsNullOrEmpty(window._Url) || !string.IsNullOrEmpty(window.HtmlCon))
            {
                err_s.Append("CreateWindow(");

                #region Url
                if (!string.IsNullOrEmpty(window._Url))
                {
                    err_s.Append("'" + JScript.htmltojavascriptNoS(window._Url) + "',");
                }
                else
                {
                    err_s.Append("null,");
                }
                #endregion

                #region Title
                if (!string.IsNullOrEmpty(window._Title))
                {
                    err_s.Append("'" + JScript.htmltojavascriptNoS(window._Title) + "',");
                }
                else
                {
                    err_s.Append("null,");
                }
                #endregion

                #region ReturnUrl
                if (!string.IsNullOrEmpty(window._ReturnUrl))
                {
                    // A ReturnUrl beginning with F: is a function reference: the prefix is cut off
                    // and the rest appended raw, so F:reloadList emits reloadList,. Any other
                    // value is sent as a quoted URL.
                    if (window._ReturnUrl.StartsWith("F:"))
                    {
                        //函数
                        err_s.Append(window._ReturnUrl.Substring(2) + ",");
                    }
                    else
                    {
                        err_s.Append("'" + JScript.htmltojavascriptNoS(window._ReturnUrl) + "',");
                    }
                }
                else
                {
                    err_s.Append("null,");
                }
                #endregion

                #region wHeight
                // The numeric check runs on _W with single quotes removed, but the original text
                // is appended. So '500' passes and is sent as the quoted string '500', while 500
                // is sent as a number. _W and _H must be non-null, because Replace is called on
                // them directly.
                if (fun.pnumeric(window._W.Replace("'", "")))
                {
                    err_s.Append(window._W + ",");
                }
                else
                {
                    err_s.Append("null,");
                }

                if (fun.pnumeric(window._H.Replace("'", "")))
                {
                    err_s.Append(window._H + ",");
                }
                else
                {
                    err_s.Append("null,");
                }
                #endregion

                #region FormName
                if (!string.IsNullOrEmpty(window._FormName))
                {
                    err_s.Append("'" + JScript.htmltojavascriptNoS(window._FormName) + "',");
                }
                else
                {
                    err_s.Append("null,");
                }
                #endregion

                #region OtherSave
                // ReturnJS yields either an object literal or the word null, so this slot is
                // always filled, even when the sub-model lacks a name or URL.
                if (window.OtherSave != null)
                {
                    err_s.Append(CreateWindow_OtherSave.ReturnJS(window.OtherSave) + ",");
                }
                else
                {
                    err_s.Append("null,");
                }
                #endregion

                #region ParentName
                if (!string.IsNullOrEmpty(window.ParentName))
                {
                    err_s.Append("'" + JScript.htmltojavascriptNoS(window.ParentName) + "',");
                }
                else
                {
                    err_s.Append("null,");
                }
                #endregion

                #region MessageTitle
                if (!string.IsNullOrEmpty(window.MessageTitle))
                {
                    err_s.Append("'" + JScript.htmltojavascriptNoS(window.MessageTitle) + "',");
                }
                else
                {
                    err_s.Append("null,");
                }
                #endregion

                #region Message
                if (!string.IsNullOrEmpty(window.Message))
                {
                    err_s.Append("'" + JScript.htmltojavascriptNoS(window.Message) + "',");
                }
                else
                {
                    err_s.Append("null,");
                }
                #endregion

                #region ShowFunction
                // ShowFunction, PostReturnFunction, HtmlFunction and PostFunction are all appended
                // unquoted, so each must be a JavaScript expression such as a function name.
                if (!string.IsNullOrEmpty(window.ShowFunction))
                {
                    err_s.Append(window.ShowFunction + ",");
                }
                else
                {
                    err_s.Append("null,");
                }
                #endregion

                #region PostReturnFunction
                if (!string.IsNullOrEmpty(window.PostReturnFunction))
                {
                    err_s.Append(window.PostReturnFunction + ",");
                }
                else
                {
                    err_s.Append("null,");
                }
                #endregion

                #region HtmlFunction
                if (!string.IsNullOrEmpty(window.HtmlFunction))
                {
                    err_s.Append(window.HtmlFunction + ",");
                }
                else
                {
                    err_s.Append("null,");
                }
                #endregion

                #region HtmlCon
                if (!string.IsNullOrEmpty(window.HtmlCon))
                {
                    err_s.Append("'" + JScript.htmltojavascriptNoS(window.HtmlCon) + "',");
                }
                else
                {
                    err_s.Append("null,");
                }
                #endregion

                #region PostFunction
                if (!string.IsNullOrEmpty(window.PostFunction))
                {
                    err_s.Append(window.PostFunction + ",");
                }
                else
                {
                    err_s.Append("null,");
                }
                #endregion
                #region Drag
                // Drag closes the list as the sixteenth argument, sent as 1 when set and null
                // otherwise.
                if (window.Drag)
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
