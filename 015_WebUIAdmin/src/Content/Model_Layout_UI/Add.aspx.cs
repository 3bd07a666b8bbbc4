/*
 * Handles a front-end form submission for a content model, and also serves the model's form itself
 * as script. OnLoad takes the model ID from the request or from the current URL. It then either
 * saves a posted entry or writes the model's form HTML wrapped in a document.write call. On save
 * it reads the model's settings string, applies the optional code check and resubmission limits,
 * adds the record through Arti.Add, and may email the saved values with pic and video files
 * attached. ShowAlert reports the outcome using the isJson and otherurl fields, so those must be
 * set earlier in the same request.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Base.Fun;
using Web.BLL.Admin.Content;
using static Web.Model.Admin.Content.Model_Layout;
using Base.IO;
using Base.Mail;
using Web.UI.Admin.System;
using Web.UI.Html;

namespace Web.UI.Admin.Content.Model_Layout_UI
{
    /// <summary>
    /// All of the page's work happens in OnLoad, and most branches end the response there, so the
    /// rest of the page lifecycle only runs for action=admin.
    /// </summary>
    public class Add : global::System.Web.UI.Page
    {
        #region 全局变量
        /// <summary>
        /// 动作
        /// </summary>
        protected string action = "";
        /// <summary>
        /// Model ID from the posted or query value "modelID", or failing that from the URL; nothing
        /// runs unless it is numeric.
        /// </summary>
        protected string modelID = "";
        /// <summary>
        /// 是否返回到其他页属性(0:直接返回;1:返回到前一个页面)
        /// </summary>
        protected string otherurl = "1";
        /// <summary>
        /// Set when the posted "ajax" value is "1"; it makes ShowAlert write a JSON object instead
        /// of a script block.
        /// </summary>
        protected bool isJson = false;
        #endregion
        protected override void OnLoad(EventArgs e)
        {
            modelID = Base.Fun.Fetch.getpost("modelID");
            if (!Base.Fun.fun.pnumeric(modelID))
            {
                // Fallback: the model ID is derived from the URL-decoded current address, so the
                // page also works when no numeric modelID is posted.
                modelID = Model.GetFormModelID(global::System.Web.HttpUtility.UrlDecode(Base.Fun.Fetch.CurrentUrl));
            }
            if (Base.Fun.fun.pnumeric(modelID))
            {
                action = Base.Fun.Fetch.getpost("action");
                if (action.Equals("save"))
                {
                    // Saving only proceeds when Base.Fun.fun.IsSelfRefer passes; otherwise the
                    // response is ended below with nothing written.
                    if (Base.Fun.fun.IsSelfRefer())
                    {
                        isJson = Base.Fun.Fetch.getpost("ajax").Equals("1");
                        otherurl = Base.Fun.Fetch.getpost("otherurl");
                        // Model-level settings string; each option below is pulled out by its key
                        // through Regxp.RegExpValue, and message values are URL-decoded.
                        string canshu = Model.GetModelFileNameValue(modelID);
                        string error3 = "";
                        string error2 = "";
                        if (!string.IsNullOrEmpty(canshu))
                        {
                            #region 是否启用了验证码功能(初步验证)
                            string cms_code = Base.Fun.Regxp.RegExpValue(canshu, "C");
                            // The "M" and "U" values are kept for the success path, where they
                            // replace the default success message and the default redirect
                            // address.
                            error3 = global::System.Web.HttpUtility.UrlDecode(Base.Fun.Regxp.RegExpValue(canshu, "M"));
                            error2 = global::System.Web.HttpUtility.UrlDecode(Base.Fun.Regxp.RegExpValue(canshu, "U"));
                            if (cms_code.Equals("1"))
                            {
                                string code = Base.Fun.Fetch.getpost("CmsPlusGetCode");
                                // With key "C" set to "1", the posted CmsPlusGetCode must equal
                                // the session value of the same name; an empty post fails even if
                                // the session value is empty too.
                                if (string.IsNullOrEmpty(code) || !code.Equals(Base.Fun.Session.GetSession("CmsPlusGetCode")))
                                {
                                    string error = global::System.Web.HttpUtility.UrlDecode(Base.Fun.Regxp.RegExpValue(canshu, "D"));
                                    ShowAlert(error.Length > 0 ? error : Web.Language.Language.getKeyValue("验证码错误，请重新输入！"), "-1");
                                    // Response.End stops the request here, so no record is added
                                    // after a failed check.
                                    Response.End();
                                }
                            }
                            #endregion
                            #region 是否启动防刷新机制
                            // Key "P" is a whole number of minutes; for example, 2 gives
                            // PreventRefresh a 120-second window and is passed to Arti.FormIpAdd
                            // as 2.
                            string state = Base.Fun.Regxp.RegExpValue(canshu, "P");
                            if (Base.Fun.fun.pnumeric(state))
                            {
                                string restatement = global::System.Web.HttpUtility.UrlDecode(Base.Fun.Regxp.RegExpValue(canshu, "I"));
                                restatement = restatement.Length > 0 ? restatement : Web.Language.Language.getKeyValue("错误：请过段时间再次提交，谢谢。");
                                // Either check can reject the post: PreventRefresh returning
                                // false, or FormIpAdd returning true; both show the same message.
                                if (!Base.Fun.Session.PreventRefresh(int.Parse(state) * 60, ""))
                                {
                                    ShowAlert(restatement, "-1");
                                    Response.End();
                                }
                                if (Arti.FormIpAdd(modelID, int.Parse(state)))
                                {
                                    ShowAlert(restatement, "-1");
                                    Response.End();
                                }
                            }
                            #endregion
                        }
                        string error1 = "";
                        // Arti.Add stores the posted values and returns the new record ID; failure
                        // text comes back through error1 rather than as an exception.
                        string id = Arti.Add(modelID, TypeLayout.Form, ref error1);
                        if (error1.Length > 0)
                        {
                            // Strips the list wrapper from the message, so ['0','Title is
                            // required'] becomes Title is required.
                            error1 = error1.Replace("['0','", "").Replace("']", "");
                            ShowAlert(error1, "-1");
                            // The RefreshTime session entry is cleared only after a failed add.
                            Base.Fun.Session.ClearSession("RefreshTime");
                        }
                        else
                        {
                            #region 邮件通知
                            // Key "E" holds the recipients; when it is empty, no mail is sent and
                            // the success output follows directly.
                            string mail = Base.Fun.Regxp.RegExpValue(canshu, "E");
                            if (mail.Length > 0)
                            {
                                string tableName = Model.GetModelTableName(modelID);
                                if (tableName.Length > 0)
                                {
                                    tableName = "[" + tableName + "]";
                                    // The column list, Description and the select are all built in
                                    // fieldlist order, so column i of the result lines up with
                                    // Description[i] when the table is written.
                                    global::System.Collections.Generic.List<Web.Model.Admin.Content.Model_Field> fieldlist = Model_Field.GetAllModel_Field(modelID, "");
                                    if (fieldlist.Count > 0)
                                    {
                                        global::System.Text.StringBuilder sql = new global::System.Text.StringBuilder();
                                        global::System.Text.StringBuilder fieldID = new global::System.Text.StringBuilder();
                                        global::System.Collections.Generic.Dictionary<string, string> fileList = new global::System.Collections.Generic.Dictionary<string, string>();
                                        global::System.Collections.Generic.List<string> Description = new global::System.Collections.Generic.List<string>();
                                        foreach (Web.Model.Admin.Content.Model_Field Meojel in fieldlist)
                                        {
                                            sql.Append("[" + Meojel.FieldName + "],");
                                            Description.Add(Meojel.Description);
                                            Model_Field.ReadFieldID(Meojel, ref fieldID);
                                            // Picture and video fields are not shown in the mail
                                            // table; their stored paths are tested as attachments
                                            // instead.
                                            if (Meojel.FieldType.Equals("pic") || Meojel.FieldType.Equals("video"))
                                            {
                                                fileList.Add(Meojel.FieldName, "");
                                            }
                                        }
                                        global::System.Data.DataTable dt = new DataTable();
                                        Base.Conn.Database db = new Base.Conn.Database();
                                        // Fetches only the newly added row, by the ID Arti.Add
                                        // returned.
                                        dt = db.GetData("Select " + sql.ToString().Trim(new char[] { ',' }) + " From " + tableName + " Where [ID]=" + id);
                                        db.Dispose();
                                        if (dt.Rows.Count > 0)
                                        {
                                            // When fieldID is non-empty, every value is rewritten
                                            // as a string through SetRealFieldValue before it is
                                            // shown.
                                            if (fieldID.Length > 0)
                                            {
                                                global::System.Collections.Generic.List<Web.Model.Admin.Content.Model_FieldExcel> cesdk = Model_Field.ReadFieldValue(fieldID.ToString().Trim(new char[] { ',' }), fieldlist, "", "");
                                                // The clone has the columns but no rows, which is
                                                // what lets each column's DataType be switched to
                                                // string.
                                                global::System.Data.DataTable newDataTable = dt.Clone();
                                                for (int i = 0; i < newDataTable.Columns.Count; i++)
                                                {
                                                    newDataTable.Columns[i].DataType = typeof(string);
                                                }
                                                for (int i = 0; i < dt.Rows.Count; i++)
                                                {
                                                    DataRow meobdt = newDataTable.NewRow();
                                                    int k = 0;
                                                    foreach (global::System.Data.DataColumn sokl in newDataTable.Columns)
                                                    {
                                                        // k walks dt's columns in step with the clone's,
                                                        // because Clone keeps column order; the clone's
                                                        // column name is used to read the source row.
                                                        meobdt[sokl.ColumnName] = Model_Field.SetRealFieldValue(k, dt.Rows[i], dt.Columns[k].ColumnName, dt.Rows[i][sokl.ColumnName].ToString(), null, new object[] { cesdk, fieldlist });
                                                        k++;
                                                    }
                                                    newDataTable.Rows.Add(meobdt);
                                                    meobdt = null;
                                                }
                                                dt = newDataTable.Copy();
                                                newDataTable.Dispose();
                                                newDataTable = null;
                                                cesdk.Clear();
                                            }
                                            global::System.Text.StringBuilder table = new global::System.Text.StringBuilder();
                                            table.Append("<table border=\"1\" bordercolor=\"#a0c6e5\" style=\"border-collapse:collapse;\">");
                                            #region 附加图片
                                            // An attachment path is the site's real directory
                                            // joined with the stored value; only files that exist
                                            // are kept, each followed by a comma.
                                            string filenames = Base.Fun.Management.RealDirectory();
                                            global::System.Text.StringBuilder filenameid = new global::System.Text.StringBuilder();
                                            for (int i = 0; i < dt.Columns.Count; i++)
                                            {
                                                if (!fileList.ContainsKey(dt.Columns[i].ColumnName))
                                                {
                                                    table.Append("<tr><td align=\"right\">");
                                                    table.Append(Description[i]);
                                                    table.Append("：</td><td>");
                                                    // Only the first row is written, and its values are
                                                    // HTML-encoded so they show as text in the mail.
                                                    table.Append(global::System.Web.HttpUtility.HtmlEncode(dt.Rows[0][i].ToString()));
                                                    table.Append("</td></tr>");
                                                }
                                                else
                                                {
                                                    if (dt.Rows[0][i].ToString().Length > 0 && Base.IO.File.isexist(filenames + dt.Rows[0][i].ToString()))
                                                    {
                                                        filenameid.Append(filenames + dt.Rows[0][i].ToString() + ",");
                                                    }
                                                }
                                            }
                                            #endregion
                                            table.Append("</table>");
                                            Web.Model.Admin.System.SiteInfo site = new Web.UI.Admin.System.SiteInfo().GetInfo();
                                            // The recipient setting is URL-decoded and its labels
                                            // are expanded with the new record's id, then split on
                                            // commas into separate addresses.
                                            mail = Server.UrlDecode(mail);
                                            global::System.Collections.Generic.Dictionary<string, string> canshudic = new global::System.Collections.Generic.Dictionary<string, string>();
                                            canshudic.Add("id", id);
                                            mail = VelbeVioHtml.RunLabelHtml(mail, "id=" + id, canshudic);
                                            string EmailFrom = site.EmailFrom, WebName = site.WebName;
                                            string[] Mail = mail.Split(new char[] { ',' });
                                            // The subject is the model name followed by the record
                                            // ID, the body is the HTML table, and the trailing
                                            // comma is trimmed from the attachment list.
                                            SendMail.sendemail(EmailFrom, WebName, Mail, Model.GetModelName(modelID) + "：" + id, table.ToString(), site.EmailFrom, site.EmailCnName, site.EmailName, site.EmailPass, site.EmailSmtp, true, filenameid.ToString().TrimEnd(new char[] { ',' }), false, 0);
                                        }
                                        dt.Dispose();
                                    }
                                    fieldlist.Clear();
                                }
                            }
                            #endregion
                            // RunFileName's output for the "add" event is written before the
                            // alert, so it comes ahead of the script or JSON in the response.
                            Response.Write(Model.RunFileName(modelID, "0", "add", "", id, "", "", "", ""));
                            error3 = !string.IsNullOrEmpty(error3) ? error3 : Web.Language.Language.getKeyValue("提交成功。");
                            // With no "U" setting, the success alert sends the browser to the
                            // current path.
                            error2 = !string.IsNullOrEmpty(error2) ? error2 : Base.Fun.Fetch.CurrentPath;
                            ShowAlert(error3, error2);
                        }
                    }
                    Response.End();
                    return;
                }
                // Not a save: the model's form HTML is turned into a JavaScript string and written
                // as a document.write call, so this response is loaded as a script.
                Response.Write("document.write('" + Base.Fun.JScript.htmltojavascript(Arti.GetAddStrModel(modelID, TypeLayout.Form, "0", true, "0")) + "');");
                // Only action=admin lets the page continue past OnLoad; every other request ends
                // here.
                if (!action.Equals("admin"))
                {
                    Response.End();
                    return;
                }
            }
            else
            {
                // A missing or non-numeric model ID shows an alert, steps back one page in history
                // and ends the response.
                Base.Fun.JScript.Alert(Web.Language.Language.getKeyValue("错误：参数传递错误。"));
                Base.Fun.JScript.GoHistory(-1);
                Response.End();
            }
        }
        #region 弹出msg信息
        /// <summary>
        /// 弹出msg信息
        /// </summary>
        /// <param name="Message">弹出信息</param>
        /// <param name="Url">刷新页面参数，为-1则返回上一页</param>
        private void ShowAlert(string Message, string Url)
        {
            // Both values are JavaScript-string encoded so they can sit inside the quoted literals
            // written below; a Url of "-1" becomes an empty url.
            string jsMessage = global::System.Web.HttpUtility.JavaScriptStringEncode(Message);
            string jsUrl = Url == "-1" ? "" : global::System.Web.HttpUtility.JavaScriptStringEncode(Url);
            if (isJson)
            {
                if (otherurl=="1")
                {
                    Response.Write("returnValue=");
                }
                // code is 0 for a go-back result and 1 for a redirect; for example,
                // ShowAlert("Saved.", "/list") writes {"code":1,"message":"Saved.","url":"/list"}.
                Response.Write("{\"code\":" + (Url == "-1" ? "0" : "1") + ",\"message\":\"" + jsMessage + "\",\"url\":\"" + jsUrl + "\"}");
            }
            else
            {
                Response.Write("<script type=\"text/javascript\">");
                // A top-level window shows a native alert; inside a frame the parent's VelbeVioAlert
                // is called, so any framing page must define it.
                Response.Write("if(window.top == window.self){");
                Response.Write("alert(\"" + jsMessage + "\");");
                // "-1" goes back in history; any other Url replaces the top window's address.
                if (Url == "-1")
                {
                    Response.Write("history.back();");
                }
                else
                {
                    Response.Write("top.location.href='" + jsUrl + "';");
                }
                Response.Write("}else{");
                Response.Write("window.parent.VelbeVioAlert(\"" + jsMessage + "\",\"" + jsUrl + "\");");//返回来源页面提示
                Response.Write("}");
                Response.Write("</script>");
            } 
        }
        #endregion
    }
}
