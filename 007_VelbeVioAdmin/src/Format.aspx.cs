/*
 * Rewrites the HTML of every editor-type field for the records of one category or special, 1000
 * rows per request. Each non-empty value passes through ThidNameClass, has its line breaks turned
 * into paragraph breaks, and is cut down to a fixed tag list by HtmlClear. HtmlComplete.fix then
 * runs on it, it is wrapped in a paragraph if needed, and empty paragraphs are handled by
 * ReplaceEmptyP. Finally every paragraph gets the pindent class and loses its leading whitespace.
 * All changed fields of a row go to the database in one command that shares one parameter list. As
 * in the keyword batch, each page ends with a progressWinAlert script requesting the next page, or
 * with a completion alert after the last.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using Base;
using Base.Fun;
using Base.Page;
using System.Web.UI.HtmlControls;
using Web.Model.Admin.Content;
using Web.UI.Admin.Manager;
using Web.Language;
using Web.Model.Admin;
using VelbeVio.Window;
using System.Data.Common;
using Base.Conn;
using Base.EditorCode;
using System.Text.RegularExpressions;

public partial class Admin_Arti_Format : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        string Type = Fetch.getpost("Type");
        string ClassId = Fetch.getpost("ClassID");
        if (fun.pnumeric(ClassId))
        {
            string ID = Fetch.getpost("ID");
            int Page = Int32.Parse(fun.IsZero(Fetch.getpost("Page")));
            string ModelID = "";
            if (Type.Equals("0"))
            {
                ModelID = Web.UI.Admin.Category.GetModelId(ClassId);
            }
            else
            {
                ModelID = Web.UI.Admin.Special.GetModelId(ClassId);
            }
            if (fun.pnumeric(ModelID))
            {
                string ModelTablename = Web.UI.Admin.Content.Model.GetModelTableName(ModelID);
                if (ModelTablename.Length > 0)
                {
                    if (Type.Equals("1")) ModelTablename += "_Special";
                    // The dictionary acts as a set of field types; only "editor" fields are
                    // selected, and adding keys widens the selection.
                    Dictionary<string, string> keyType = new Dictionary<string, string>();
                    keyType.Add("editor", "");
                    List<string> nField = new List<string>();
                    List<Web.Model.Admin.Content.Model_Field> modelField = Web.UI.Admin.Content.Model_Field.Content_Model_FieldView(ModelID, f => keyType.ContainsKey(f.FieldType));
                    foreach (Web.Model.Admin.Content.Model_Field ee in modelField)
                    {
                        nField.Add(string.Format("[{0}]", ee.FieldName));
                    }

                    string CategoryField = Web.UI.Admin.Content.Model_Field.GetModelName(ModelID, "catid", "");
                    // Without any editor field or a category field nothing is updated and an error
                    // alert is shown.
                    if (nField.Count > 0 && CategoryField.Length > 0)
                    {
                        if (Page < 1) Page = 1;
                        Dividepage dvp = new Dividepage();
                        dvp.Field = "[ID]," + string.Join(",", nField.ToArray());
                        dvp.Filter = "[" + CategoryField + "]=" + ClassId;
                        // A valid ID list narrows the batch to those records within the category.
                        if (fun.pnumericArray(ID)) dvp.Filter += " and [ID] in (" + ID + ")";
                        dvp.Index = "[ID]";
                        dvp.Page = Page;
                        dvp.PageSize = 1000;
                        dvp.TableName = "[" + ModelTablename + "]";
                        // A page can hold 1000 rows, each run through several regex passes, so the
                        // script timeout is raised.
                        Server.ScriptTimeout = 9000000;
                        DataTable dt = dvp.getrows();
                        int MaxPage = dvp.MaxPage;
                        dvp.Dispose();
                        string con = "";
                        StringBuilder cmd = new StringBuilder();
                        List<DbParameter> list = new List<DbParameter>();
                        Database data = new Database();
                        foreach (DataRow dr in dt.Rows)
                        {
                            // The command text and parameter list are reset per row, and the @Id
                            // parameter is always added first.
                            cmd.Remove(0, cmd.Length);
                            list.Clear();
                            list.Add(data.CreateParameter("@Id", dr["ID"].ToString(), DbType.Int32));
                            foreach (string name in nField)
                            {

                                con = dr[name.TrimStart('[').TrimEnd(']')].ToString();
                                // Null or empty values are skipped, so they add no UPDATE and no
                                // parameter.
                                if(!string.IsNullOrEmpty(con))
                                {
                                    con = EditorCode.ThidNameClass(con);
                                    // The pattern matches <br>, <br/>, <br /> and variants with |
                                    // or backslash, so "a<br/>b" becomes "a</p><p>b".
                                    con = Regex.Replace(con, "<br([ |\\\\/]*)>", "</p><p>", RegexOptions.IgnoreCase);
                                    con = EditorCode.HtmlClear(con, "img|p|b|span|strong|i|u|ul|li|ol|table|tr|td|th|thead|tbody|tfoot").Trim();
                                    con = HtmlComplete.fix(con);
                                    // Content not both starting with "<p" and ending with "p>" is
                                    // wrapped, e.g. "x</p><p>y" becomes "<p>x</p><p>y</p>".
                                    if (!con.StartsWith("<p") || !con.EndsWith("p>"))
                                    {
                                        con = string.Format("<p>{0}</p>", con);
                                    }
                                    //处理空P
                                    con = EditorCode.ReplaceEmptyP(con);
                                    // This is plain text replacement, so every tag beginning with
                                    // "<p" receives the class.
                                    con = con.Replace("<p", "<p class=\"pindent\"");
                                    // Spaces or whitespace right after the opening tag are
                                    // dropped, e.g. '<p class="pindent">  text' becomes '<p
                                    // class="pindent">text'.
                                    con = Regex.Replace(con, "<p class=\"pindent\">([ \\s]+)", "<p class=\"pindent\">", RegexOptions.IgnoreCase);
                                    // One UPDATE per field is appended on its own line, and the
                                    // parameter is named after the field without brackets.
                                    cmd.Append("Update [" + ModelTablename + "] Set " + name + "=@" + name.TrimStart('[').TrimEnd(']') + " Where [ID]=@ID" + "\r\n");
                                    list.Add(data.CreateParameter("@" + name.TrimStart('[').TrimEnd(']'), con, DbType.String));
                                }
                            }
                            // When every field of the row was empty, no command is sent.
                            if (cmd.Length > 0)
                                data.ExeSql(cmd.ToString(), list.ToArray());
                        }
                        dt.Dispose();
                        data.Dispose();
                        // On any page before MaxPage the script requests the following page; on
                        // the last page the finishing branch runs.
                        if (Page + 1 <= MaxPage)
                        {
                            Response.Write("<script type=\"text/javascript\">progressWinAlert('Arti/Format.aspx','Type=" + Server.UrlEncode(Type).Replace("'", "%27") + "&ClassID=" + ClassId + "&ID=" + Server.UrlEncode(ID).Replace("'", "%27") + "&Page=" + (Page + 1) + "',null," + (Page + 1) + "," + MaxPage + ")</script>");
                        }
                        else
                        {
                            Response.Write("<script type=\"text/javascript\">progressWinAlert('','',null,-1);</script>");
                            WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("格式化完成。"));
                        }
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("执行错误"));
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("执行错误"));
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("执行错误"));
            }
        }
        else
        {
            WindowsReturn.WindowsReturnAlert(Language.getKeyValue("执行错误"));
        }
        Response.End();
    }
}
