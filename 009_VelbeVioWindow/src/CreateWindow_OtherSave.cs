/*
 * Renders an M_CreateWindow_OtherSave model as a JavaScript object literal for the OtherSave
 * argument of the CreateWindow and GridModiy calls. When the literal can't be built, it returns
 * the text null instead.
 */
using System;
using System.Linq;
using System.Text;
using Base.Fun;
using VelbeVio.Window;

namespace VelbeVio.Window
{
    /// <summary>
    /// CreateWindow_OtherSave 的摘要说明
    /// </summary>
    public class CreateWindow_OtherSave
    {
        /// <summary>
        /// 获取CreateWindow扩展保存按钮
        /// </summary>
        /// <param name="othersave"></param>
        /// <returns></returns>
        public static string ReturnJS(Model.M_CreateWindow_OtherSave othersave)
        {
            StringBuilder err_s = new StringBuilder();
            // _Name and _Url are both required. If either is empty, no keys are written and the
            // method returns null without looking at the optional fields. Both shown callers check
            // the model itself for null before calling.
            if (!string.IsNullOrEmpty(othersave._Name) && !string.IsNullOrEmpty(othersave._Url))
            {
                err_s.Append("{");
                err_s.Append("Name:'" + JScript.htmltojavascriptNoS(othersave._Name) + "',");
                // As in CreateWindow, an F: prefix marks a function reference, which is appended
                // unquoted after the prefix is removed.
                if (othersave._Url.StartsWith("F:"))
                {
                    err_s.Append("Url:" + othersave._Url.Substring(2) + ",");
                }
                else
                {
                    err_s.Append("Url:'" + JScript.htmltojavascriptNoS(othersave._Url) + "',");
                }

                if (!string.IsNullOrEmpty(othersave.Function))
                {
                    err_s.Append("Function:" + othersave.Function + ",");
                }
                if (!string.IsNullOrEmpty(othersave.FormName))
                {
                    err_s.Append("FormName:'" + JScript.htmltojavascriptNoS(othersave.FormName) + "',");
                }
                if (!string.IsNullOrEmpty(othersave.PostReturnFunction))
                {
                    err_s.Append("PostReturnFunction:" + othersave.PostReturnFunction + ",");
                }
            }

            string err = err_s.ToString();
            if (string.IsNullOrEmpty(err))
            {
                err = "null";
            }
            else
            {
                // Every key ends with a comma, so the last comma is trimmed before the brace is
                // closed. For example, Name Save and Url F:doSave give {Name:'…',Url:doSave}.
                err = err.TrimEnd(',') + "}";
            }
            return err;
        }
    }
}
