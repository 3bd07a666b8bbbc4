/*
 * Renders a content-model field's default-value template with the caller's q and v values and
 * writes the result. This happens only for self-referred, logged-in requests that supply numeric
 * FieldID and ModelID. The template is the third '|' segment of the field's Parameters. It is
 * rendered only if it contains a "<velbevio" tag with a type attribute. The Html engine runs in
 * demo mode with q and v as app variables. The output has trailing commas removed and goes through
 * fun.FNoSql. The response is always ended.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Base.Fun;
using Web.UI.Admin.Manager;
using Base.Web;
using Web.UI.Admin.Content;
using Base.IO;
using Web.UI.Admin.Tem;
using Web.Model.Admin.Tem;
using CmsHtml;
using Web.Model.Admin.Content;

namespace VelbeVio.Admin.AdminFun
{
    public partial class intelligent : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            //不为本地访问或没有登录
            if (!fun.IsSelfRefer() || !Users.CheckLogin())
            {
                Response.End();
                return;
            }
            string FieldID = Base.Fun.Fetch.getpost("FieldID");
            string ModelID = Base.Fun.Fetch.getpost("ModelID");
            string q = Base.Fun.Fetch.getpost("q");
            string v = Base.Fun.Fetch.getpost("v");
            // Either q or v alone is enough to continue; both IDs must still pass pnumeric.
            if (!string.IsNullOrEmpty(q) || !string.IsNullOrEmpty(v))
            {
                if (fun.pnumeric(FieldID) && fun.pnumeric(ModelID))
                {
                    Web.Model.Admin.Content.Model_Field field_model = Web.UI.Admin.Content.Model_Field.GetInfo(ModelID, FieldID);
                    string[] parama_array = field_model.Parameters.Split('|');
                    // With fewer than three segments the default is empty and nothing is written;
                    // "a|b|<velbevio type=...>" yields the third part.
                    string DefaultValue = parama_array.Length >= 3 ? fun.FNoSql(parama_array[2]) : "";
                    if (!string.IsNullOrEmpty(DefaultValue) && DefaultValue.Contains("<velbevio") && DefaultValue.Contains(" type="))
                    {
                        Dictionary<string, string> dictionary = new Dictionary<string, string>();
                        dictionary.Add("v", v);
                        dictionary.Add("q", q);
                        Html HtmlModel = new Html();
                        HtmlModel.IsDemo = 1;
                        HtmlModel.SetAppVarList = dictionary;
                        HtmlModel.FileName = "1.dhtml";
                        HtmlModel.TemContent = DefaultValue;
                        DefaultValue = HtmlModel.CreateHtml();
                        // The engine is disposed only after CreateHtml has returned the rendered
                        // text.
                        HtmlModel.Dispose();
                        // TrimEnd strips every trailing comma, so "x,y,," becomes "x,y".
                        Response.Write(fun.FNoSql(DefaultValue.TrimEnd(',')));
                    }

                }
            }
            Response.End();
        }


        /// <summary>
        /// Turns HTML entities back into characters; double and single quotes come back
        /// backslash-escaped as \" and \'.
        /// </summary>
        public string FNoSql(string str)
        {
            str = str.Replace("&#45;&#45;", "--");
            str = str.Replace("&#41;", ")");
            str = str.Replace("&#40;", "(");
            str = str.Replace("&gt;", ">");
            str = str.Replace("&lt;", "<");
            str = str.Replace("&nbsp;", " ");
            str = str.Replace("&quot;", "\\\"");
            str = str.Replace("&#124;", "|");
            str = str.Replace("&#39;", "\\'");
            str = str.Replace("&#59;", ";");
            str = str.Replace("&bull;", "·");
            // &amp; must be replaced last; otherwise "&amp;lt;" would become "&lt;" and then "<".
            str = str.Replace("&amp;", "&");//一定要最后替换
            return str;
        }
    }
}
