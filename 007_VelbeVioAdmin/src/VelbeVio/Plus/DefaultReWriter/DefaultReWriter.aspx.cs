/*
 * Renders a category or special listing page through the CmsHtml engine and caches the output per
 * request URL. The template id comes from one of two places. When ID passes fun.pnumeric, it comes
 * from the class content template. Otherwise it is the "List" value extracted from the class's
 * Index_Tem or List_Tem. IsCategory equal to "1" picks Category, and any other value picks
 * Special. The HTML and its FileCode charset are cached together under the MD5 of the current URL,
 * and a cache hit skips all template work.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using Base.Fun;
using CmsHtml;
using Web.UI.Admin.Content;
using Web.UI.Admin;
using System.Collections.Generic;
using Web.Model.Admin;
using Web.Model.Admin.System;
using Web.Model.Admin.Content;
using Web.UI.Admin.System;
using Web.BLL;

namespace VelbeVio.Plus.DefaultReWriter
{
    public class DefaultReWriter : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string ClassID = Fetch.getpost("ClassID");
            string ID = Fetch.getpost("ID");
            string IsIndex = Fetch.getpost("IsIndex");
            string IsCategory = Fetch.getpost("IsCategory");

            // The DhtmlCacheTime app setting, passed through fun.IsZero before parsing, sets both
            // the browser expiry and the server cache lifetime in minutes. A value of 0 turns off
            // the server cache below.
            int time = int.Parse(fun.IsZero(fun.getapp("DhtmlCacheTime")));
            Response.ContentType = "text/html";
            Response.ExpiresAbsolute = DateTime.Now.AddMinutes(time);
            Response.Expires = time;

            // Each distinct Fetch.CurrentUrl gets its own cache entry, and the same key plus
            // "_FileCode" holds the charset.
            string keydline = Md5.MD5(Fetch.CurrentUrl);
            string Html = "";
            string FileCode = "";
            // Without a ClassID that passes fun.pnumeric, nothing is written at all.
            if (fun.pnumeric(ClassID))
            {
                if (Cache[keydline] == null)
                {
                    string Temid = "";
                    string Tem_Pre = "";
                    if (IsCategory.Equals("1"))
                    {
                        if (fun.pnumeric(ID))
                        {
                            // With an item ID, the List template is taken directly from the
                            // category's content template lookup.
                            Temid = Web.UI.Admin.Category.GetClassContent_Tem(ClassID, "List");
                        }
                        else
                        {
                            Web.UI.Admin.Category FF = new Web.UI.Admin.Category();
                            Web.Model.Admin.Category f = new Web.Model.Admin.Category();
                            if (FF.ViewOne(ref f, ClassID))
                            {
                                // IsIndex "1" selects the index template; any other value,
                                // including empty, uses the list template.
                                if (IsIndex.Equals("1"))
                                {
                                    Tem_Pre = f.Index_Tem;
                                }
                                else
                                {
                                    Tem_Pre = f.List_Tem;
                                }
                                // If ViewOne fails, Temid stays empty and the page writes an empty
                                // body.
                                Temid = Regxp.RegExpValue(Tem_Pre, "List");

                            }
                        }
                    }
                    else
                    {
                        if (fun.pnumeric(ID))
                        {
                            Temid = Web.UI.Admin.Special.GetSpecialContent_Tem(ClassID, "List");
                        }
                        else
                        {
                            Web.UI.Admin.Special FF = new Web.UI.Admin.Special();
                            Web.Model.Admin.Special f = new Web.Model.Admin.Special();
                            if (FF.ViewOne(ref f, ClassID))
                            {
                                if (IsIndex.Equals("1"))
                                {
                                    Tem_Pre = f.Index_Tem;
                                }
                                else
                                {
                                    Tem_Pre = f.List_Tem;
                                }
                                Temid = Regxp.RegExpValue(Tem_Pre, "List");

                            }
                        }
                    }
                    // A Temid that fails fun.pnumeric leaves Html and FileCode empty, so an empty
                    // body is written.
                    if (fun.pnumeric(Temid))
                    {
                        string TemText = "";
                        Web.UI.Admin.Tem.List list = new Web.UI.Admin.Tem.List();
                        string strTem = list.ReadPath(Temid);
                        if (strTem.Length > 0)
                        {
                            // TemText is only checked for being non-empty; the engine itself is
                            // driven by TemId, not by this text.
                            TemText = Base.IO.File.ReadFile(Management.RealDirectory("Template/" + strTem + "/Index.html"));
                        }
                        if (TemText.Length > 0)
                        {

                            CmsHtml.Html db = new CmsHtml.Html();
                            try
                            {
                                // The engine runs in demo mode against a fixed file name, and the
                                // incoming form and query values are forwarded to it.
                                db.IsDemo = 1;
                                db.FileName = "demo.dhtml";
                                db.TemId = Temid;
                                db.SetQuerystring = Fetch.FormQueryString();
                                Html = db.CreateHtml();
                                FileCode = db.FileCode;
                                // Output for which the engine reports IsSession is never cached,
                                // and neither is anything when time is 0.
                                if (time > 0 && db.IsSession == false)
                                {
                                     // Both entries share one absolute expiry and no sliding
                                     // window.
                                     Cache.Insert(keydline, Html,null,DateTime.Now.AddMinutes(time),TimeSpan.Zero);
                                     Cache.Insert(keydline + "_FileCode", FileCode,null,DateTime.Now.AddMinutes(time),TimeSpan.Zero);
                                }
                            }
                            catch (Exception)
                            {
                            }
                            finally
                            {
                                // Dispose runs even when rendering throws; a failed render leaves
                                // Html empty and uncached.
                                db.Dispose();
                            }
                        }
                    }
                }
                else
                {
                    Html = (string)Cache[keydline];
                    FileCode = (string)Cache[keydline + "_FileCode"];
                }
                // An unknown charset name makes GetEncoding throw. That exception is swallowed, so
                // the default response encoding stays.
                if (FileCode.Length > 0)
                {
                    try
                    {
                        Response.ContentEncoding = System.Text.Encoding.GetEncoding(FileCode);
                    }
                    catch (Exception)
                    {
                    }
               }
                Response.Write(Html);            
            }

        }
    }
}
