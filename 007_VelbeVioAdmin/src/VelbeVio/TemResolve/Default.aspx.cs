/*
 * Previews templates through the CmsHtml Html engine, either as a stored snippet (TemPresolveId)
 * or as a full template (TemID). It runs only when the request passes fun.IsSelfRefer or view is
 * "html". A snippet is loaded through Tem.View, optionally prefixed with its list's VarValue.yq,
 * then rendered and wrapped for the caller. The wrapping is one of four forms: a VelbeVioPageView
 * call for ajax paging, a jQuery html() call, raw HTML, or a document.write statement. In paged
 * output, the placeholders $%$, $%%%$ and $%%$ are replaced with the object index, the snippet id
 * and the snippet's own URL.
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
using Web.UI.Admin.Tem;
using Base.Error;

namespace VelbeVio.TemResolve
{
    public class Default : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string view = Fetch.getpost("view");
            if (fun.IsSelfRefer() || view.Equals("html"))
            {
                string TemPresolveId = Fetch.getpost("TemPresolveId");
                string TemID = Fetch.getpost("TemID");
                string charset = Fetch.getpost("charset");
                string publicvar = Fetch.getpost("publicvar");
                string otherurl = Fetch.getpost("otherurl");
                //模板预览
                if (charset.Length > 0)
                {
                    // An optional charset sets the response encoding before anything is written.
                    Response.ContentEncoding = System.Text.Encoding.GetEncoding(charset);
                }
                // Browser expiry in minutes comes from the DhtmlCacheTime app setting; unlike the
                // listing page, nothing here is cached on the server.
                Response.Expires = int.Parse(fun.IsZero(fun.getapp("DhtmlCacheTime")));
                if (fun.pnumeric(TemPresolveId))
                {
                    Web.UI.Admin.Tem.Tem tem = new Web.UI.Admin.Tem.Tem();
                    Web.Model.Admin.Tem.Tem m = tem.View(TemPresolveId);
                    if (m != null)
                    {
                        Web.UI.Admin.Tem.List list = new Web.UI.Admin.Tem.List();
                        // Path becomes TemContentPath for the engine, whereas ReadPath below
                        // locates the folder holding VarValue.yq.
                        string Path = list.ReadParentPath(m.Listid);
                        Html Create = new Html();
                        string public_var = "";
                        if (publicvar.Equals("1"))
                        {
                            // publicvar "1" prepends the contents of VarValue.yq to the snippet's
                            // HTML before rendering.
                            public_var = Base.IO.File.ReadFile(Server.MapPath("~/Template/" + list.ReadPath(m.Listid) + "/VarValue.yq"));
                        }
                        try
                        {
                            Create.IsDemo = 1;
                            Create.TemContent = public_var+m.Html;
                            Create.TemContentPath = Path;
                            string result = "";
                            // view "ajax" always turns on PageJs and answers with a
                            // VelbeVioPageView call, regardless of IsJs.
                            if (view.Equals("ajax"))
                            {
                                Create.PageJs = true;
                                Fetch.getpost("page");
                                string id = fun.IsZero(Fetch.getpost("ObjI"));
                                Create.FileName = "1.dhtml";
                                result = Create.CreateHtml();
                                // The wrapper class is the same selector passed to
                                // VelbeVioPageView; for example, TemPresolveId 12 gives
                                // .VelbeVio_Tem_PageList_12.
                                result = Create.CssAdd(result, "VelbeVio_Tem_PageList_" + TemPresolveId, "Class");
                                // ObjI goes through fun.IsZero and fills $%$, and the snippet id
                                // fills $%%%$.
                                result = result.Replace("$%$", id);
                                result = result.Replace("$%%%$", TemPresolveId);
                                Web.Model.Admin.System.SiteInfo s = new Web.UI.Admin.System.SiteInfo().GetInfo();
                                // The root is WebUrl when second domains are on, else "/". For
                                // example, IsOpenSecondDomain 0 and id 12 give
                                // /TemResolve/?TemPresolveId=12.
                                result = result.Replace("$%%$", (s.IsOpenSecondDomain.Equals(1) ? s.WebUrl : "/") + "TemResolve/?TemPresolveId=" + TemPresolveId);
                                // otherurl "1" returns the bare call; otherwise the same call is
                                // wrapped in a script element. In both forms the result sits
                                // inside single quotes after JScript.htmltojavascriptNoS.
                                if (otherurl.Equals("1"))
                                {
                                    Response.Write("VelbeVioPageView('" + id + "','" + JScript.htmltojavascriptNoS(result) + "','.VelbeVio_Tem_PageList_" + TemPresolveId + "');");
                                }
                                else
                                {
                                    Response.Write("<script type=\"text/javascript\">VelbeVioPageView('" + id + "','" + JScript.htmltojavascriptNoS(result) + "','.VelbeVio_Tem_PageList_" + TemPresolveId + "');</script>");
                                }
                            }
                            else
                            {
                                // IsJs equal to "2" turns on PageJs and, after rendering, the
                                // placeholder replacement.
                                if (m.IsJs.Equals("2"))
                                {
                                    Create.PageJs = true;
                                }
                                Create.FileName = "1.dhtml";
                                result = Create.CreateHtml();

                                string id = fun.IsZero(Fetch.getpost("ObjI"));
                                if (m.IsJs.Equals("2"))
                                {
                                    result = result.Replace("$%$", id);
                                    result = result.Replace("$%%%$", TemPresolveId);
                                    Web.Model.Admin.System.SiteInfo s = new Web.UI.Admin.System.SiteInfo().GetInfo();
                                    result = result.Replace("$%%$", (s.IsOpenSecondDomain.Equals(1) ? s.WebUrl : "/") + "TemResolve/?TemPresolveId=" + TemPresolveId);

                                }
                                // The pager class is added whenever the engine reports IsPage,
                                // independent of IsJs.
                                if (Create.IsPage)
                                {
                                    result = Create.CssAdd(result, "VelbeVio_Tem_PageList_" + TemPresolveId, "class");
                                }
                                string isAjax = Fetch.getpost("isajax");
                                // isajax "1" with a viewdivname writes a jQuery call that fills
                                // that selector. The name is JavaScript-string encoded because it
                                // sits inside double quotes. Without a viewdivname, raw HTML is
                                // returned.
                                if (isAjax.Equals("1"))
                                {
                                    string viewdivname = Fetch.getpost("viewdivname");
                                    if (viewdivname.Length > 0)
                                    {
                                        Response.Write("$(\"" + HttpUtility.JavaScriptStringEncode(viewdivname) + "\").html(\"" + JScript.htmltojavascriptNoD(result) + "\");");
                                    }
                                    else
                                    {
                                        Response.Write(result);
                                    }
                                }
                                else
                                {
                                    // The default output is a single document.write statement,
                                    // with the HTML escaped by JScript.htmltojavascriptNoD inside
                                    // double quotes.
                                    Response.Write("document.write(\"" + JScript.htmltojavascriptNoD(result) + "\");");
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Render errors are logged through Base.Error, and the response still
                            // ends, with whatever was written before the failure.
                            Base.Error.Error.WriteError(ex);
                        }
                        finally
                        {
                            Create.Dispose();
                        }
                    }
                    //预览已写出，页面不再输出表单
                    Response.End();
                }
                else if (fun.pnumeric(TemID))
                {
                    // TemID renders a whole stored template by id in demo mode and writes it raw.
                    // Errors are swallowed, and the response ends either way.
                    Html Create = new Html();
                    try
                    {
                        Create.IsDemo = 1;
                        Create.FileName = "1.dhtml";
                        Create.TemId = TemID;
                        Response.Write(Create.CreateHtml());
                    }
                    catch (Exception)
                    {
                    }
                    finally
                    {
                        Create.Dispose();
                    }
                    Response.End();
                }
            }
        }
    }
}
