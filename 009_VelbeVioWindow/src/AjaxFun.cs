/*
 * Turns an M_AjaxFun model into the text of a client-side AjaxFun call, writing one positional
 * argument per model field in a fixed order. Each slot is filled in one of three ways: a quoted
 * string passed through JScript.htmltojavascriptNoS, a raw expression appended unchanged, or the
 * literal null. Because every slot is always written, the call always has the same eleven
 * positions. The argument list is left ending in a comma and handed with IsScript to Merger.Null,
 * which produces the returned text.
 */
using System;
using Base.Fun;
using System.Web;
using System.Web.UI;
using VelbeVio.Window;
using System.Text;

namespace VelbeVio.Window
{
    /// <summary>
    /// AjaxFun 的摘要说明
    /// </summary>
    public class AjaxFun
    {
        /// <summary>
        /// Returns an empty string when _Url is null or empty, and no other field is read in that
        /// case. With only _Url set, the built text is AjaxFun('…', followed by ten null, entries
        /// before Merger.Null is applied.
        /// </summary>
        public static string ReturnFunction(Model.M_AjaxFun ajaxfunaction, bool IsScript)
        {
            StringBuilder err_View = new StringBuilder();
            string err = "";

            if (!string.IsNullOrEmpty(ajaxfunaction._Url))
            {
                err_View.Append("AjaxFun('" + JScript.htmltojavascriptNoS(ajaxfunaction._Url) + "',");

                #region 参数
                if (!string.IsNullOrEmpty(ajaxfunaction.Data))
                {
                    // Data takes one of three forms. A value starting with . or # is treated as a
                    // selector and wrapped in ReadInputValue('…'). A value with no = sign is
                    // appended raw, so it must be a JavaScript expression such as a variable name.
                    // Anything containing = is sent as a quoted query string, such as id=3&type=1.
                    // The tests run in this order, so #a=1 takes the selector branch.
                    if (ajaxfunaction.Data.StartsWith(".") || ajaxfunaction.Data.StartsWith("#"))
                    {
                        err_View.Append("ReadInputValue('" + JScript.htmltojavascriptNoS(ajaxfunaction.Data) + "'),");
                    }
                    else if (!ajaxfunaction.Data.Contains("="))
                    {
                        err_View.Append(ajaxfunaction.Data + ",");
                    }
                    else
                    {
                        err_View.Append("'" + JScript.htmltojavascriptNoS(ajaxfunaction.Data) + "',");
                    }

                }
                else
                {
                    err_View.Append("null,");
                }
                #endregion

                #region Content
                if (!string.IsNullOrEmpty(ajaxfunaction.Content))
                {
                    err_View.Append("'" + JScript.htmltojavascriptNoS(ajaxfunaction.Content) + "',");
                }
                else
                {
                    err_View.Append("null,");
                }
                #endregion

                #region _Function
                if (!string.IsNullOrEmpty(ajaxfunaction._Function))
                {
                    // The exact value right is replaced by the fixed selector '.Rnr'. Values
                    // starting with . or # are quoted, and any other text is appended raw as a
                    // callback expression.
                    if (ajaxfunaction._Function.Equals("right"))
                    {
                        err_View.Append("'.Rnr',");
                    }
                    else if (ajaxfunaction._Function.StartsWith(".") || ajaxfunaction._Function.StartsWith("#"))
                    {
                        err_View.Append("'" + JScript.htmltojavascriptNoS(ajaxfunaction._Function) + "',");
                    }
                    else
                    {
                        err_View.Append(ajaxfunaction._Function + ",");
                    }
                }
                else
                {
                    err_View.Append("null,");
                }
                #endregion

                #region ParentNode
                if (!string.IsNullOrEmpty(ajaxfunaction.ParentNode))
                {
                    err_View.Append("'" + JScript.htmltojavascriptNoS(ajaxfunaction.ParentNode) + "',");
                }
                else
                {
                    err_View.Append("null,");
                }
                #endregion

                #region Window
                // Window here and ErrorFunction below are appended without quotes or conversion,
                // so callers pass JavaScript expressions for them.
                if (!string.IsNullOrEmpty(ajaxfunaction.Window))
                {
                    err_View.Append(ajaxfunaction.Window + ",");
                }
                else
                {
                    err_View.Append("null,");
                }

                #endregion

                #region ErrorFunction
                if (!string.IsNullOrEmpty(ajaxfunaction.ErrorFunction))
                {
                    err_View.Append(ajaxfunaction.ErrorFunction + ",");
                }
                else
                {
                    err_View.Append("null,");
                }
                #endregion

                #region Alert_X
                // Alert_X and Alert_Y are written as bare values only when fun.pnumeric accepts
                // them; anything else becomes null rather than being passed through.
                if (fun.pnumeric(ajaxfunaction.Alert_X))
                {
                    err_View.Append(ajaxfunaction.Alert_X + ",");
                }
                else
                {
                    err_View.Append("null,");
                }
                #endregion

                #region Alert_Y
                if (fun.pnumeric(ajaxfunaction.Alert_Y))
                {
                    err_View.Append(ajaxfunaction.Alert_Y + ",");
                }
                else
                {
                    err_View.Append("null,");
                }
                #endregion

                #region NoScript
                // NoScript and NoError are sent as 1 when set and null otherwise, never as true or
                // false.
                if (ajaxfunaction.NoScript)
                {
                    err_View.Append("1,");
                }
                else
                {
                    err_View.Append("null,");
                }
                #endregion
                #region NoError
                if (ajaxfunaction.NoError)
                {
                    err_View.Append("1,");
                }
                else
                {
                    err_View.Append("null,");
                }
                #endregion
                err = Merger.Null(err_View.ToString(), IsScript);
            }

            return err;
        }
    }
}
