/*
 * Renders a stored template for visual editing or preview, keyed by a numeric id in the request.
 * The template record and its list's directories decide which parameter and variable files feed
 * the HTML generator. The generated markup, its asset tags and merged CSS are written either as a
 * Style/Html object for the install action or as a standalone page otherwise. The htmlinstall
 * action returns only the label text, and a template carrying a message gets an alert on install
 * instead.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace VelbeVio.Admin.Tem.Tem
{
    public partial class Lists_Tem : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string Id = Base.Fun.Fetch.getpost("id");
            string action = Base.Fun.Fetch.getpost("action");
            string listid = Base.Fun.Fetch.getpost("listid");
            // The posted Label is used only when IsSelfRefer is true; otherwise it stays empty and
            // the template's stored label applies later.
            string Label = Base.Fun.fun.IsSelfRefer() ? Base.Fun.Fetch.post("Label") : "";
            if (Base.Fun.fun.pnumeric(Id))
            {
                Web.UI.Admin.Tem.Tem Sv = new Web.UI.Admin.Tem.Tem();
                Web.Model.Admin.Tem.Tem SvM = Sv.View(Id);
                // When no record matches, nothing is written and Response.End is not reached.
                if (SvM != null)
                {
                    if (action.Equals("htmlinstall"))
                    {
                        // Returns the raw stored label without building HTML or calling
                        // Response.End.
                        Response.Write(SvM.Label);
                        return;
                    }
                    else if (action.Equals("install") && SvM.TemMessage.Length > 0)
                    {
                        // TemMessage carries the reasons shown in the alert; Response.End follows
                        // below, so no markup is produced.
                        VelbeVio.Window.WindowsReturn.WindowsReturnAlert(false, Web.Language.Language.getKeyValue("因为以下原因不能用于可视化：")+"<br/>" + SvM.TemMessage, true);
                    }
                    else
                    {
                        Web.UI.Admin.Tem.List l = new Web.UI.Admin.Tem.List();
                        Web.Model.Admin.Tem.List lM = new Web.Model.Admin.Tem.List();
                        // A numeric listid in the request overrides the template's own list, e.g.
                        // listid=12 renders against list 12's directories.
                        if (Base.Fun.fun.pnumeric(listid))
                        {
                            lM.Id = listid;
                        }
                        else
                        {
                            lM.Id = SvM.Listid;
                        }
                        Label = Label.Length > 0 ? Label : SvM.Label;
                        CmsHtml.Html h = new CmsHtml.Html();
                        string position = l.ReadPath(lM.Id);
                         
                            // This file's text is prepended to the label, and together they form
                            // the content the generator parses.
                            string q = Base.IO.File.ReadFile(Base.Fun.Management.RealDirectory("Template/"+position+"/VarValue.yq"));
                        
                        // The parent path drives the content path, the style import and
                        // placeholder substitution, while the .yq files and the inlined default
                        // stylesheet come from the list's own path.
                        string contentPosition = l.ReadParentPath(lM.Id);
                        h.SetQuerystring = Base.IO.File.ReadFile(Base.Fun.Management.RealDirectory("Template/"+position+"/Parameter.yq"));
                        h.TemContentPath = contentPosition;
                        h.TemContent = q + Label;
                        h.IsDemo = 1;
                        h.IsWebCreate = false;
                        string html = h.CreateHtml();
                        System.Text.StringBuilder sb = new System.Text.StringBuilder();
                        string[] sbT;
                        // An entry may hold several comma-separated URLs; ones ending in .css in
                        // any case become link tags and all others become script tags, so
                        // "a.js,b.CSS" yields one script and one link.
                        foreach(string i in h._BaseFileJs)
                        {
                            sbT = i.Split(',');
                            foreach (string j in sbT)
                            {
                                if(j.ToLower().EndsWith(".css"))
                                {
                                    sb.Append("<link href=\"" + j + "\" type=\"text/css\" />");
                                }
                                else
                                {
                                    sb.Append("<script src=\"" + j + "\" type=\"text/javascript\"></script>");
                                }
                            }
                        }
                        h.Dispose();
                            Web.Model.Admin.System.SiteInfo siM = new Web.UI.Admin.System.SiteInfo().GetInfo();
                            string oldpath = "/Template/";
                            string thempath = "";
                            // With the second domain on, path placeholders resolve to the model
                            // domain URL instead of /Template/.
                            if (siM.IsOpenSecondDomain == 1)
                            {
                                thempath = siM.ModelDomainUrl;
                            }
                            string style = "";
                            // The parent's All.css is imported only if IsNoClassCss is not "1" and
                            // the file exists on disk.
                            if(!lM.IsNoClassCss.Equals("1") && Base.IO.File.isexist(Base.Fun.Management.RealDirectory("Template/"+contentPosition+"/Style/All.css")))
                            {
                            	style="@import url(/Template/"+contentPosition+"/Style/All.css);\r\n";
                            }
                            if(action.Equals("install"))
                            {
                            	style += SvM.Css + "\r\n" + h.Css() ;	
                            	// Both placeholder spellings are replaced; with contentPosition
                            	// "Blue" and no second domain, {$Path$} becomes /Template/Blue.
                            	style=style.Replace("{$Path$}", (thempath.Length>0?thempath:oldpath) + contentPosition).Replace("[$Path$]", (thempath.Length > 0 ? thempath : oldpath) + contentPosition);
                                    // Both values are escaped for a JavaScript string literal, and
                                    // the markup passes through SetHtml with the asset tags
                                    // appended.
                                    Response.Write("{Style:\"" + Base.Fun.JScript.htmltojavascript(style) + "\",Html:\"" + Base.Fun.JScript.htmltojavascript(Web.UI.Html.VelbeVioHtml.SetHtml(html + sb.ToString()), false) + "\"}");
                                
                            }
                            else
                            {
                                // Unlike install, the preview inlines the list's own All.css ahead
                                // of the template and generator CSS.
                                string defaultstyle = Base.IO.File.ReadFile(Base.Fun.Management.RealDirectory("Template/" + position + "/Style/All.css"));
                                style += defaultstyle + "\r\n" + SvM.Css + "\r\n" + h.Css() ;
                                style=style.Replace("{$Path$}", (thempath.Length>0?thempath:oldpath) + contentPosition).Replace("[$Path$]", (thempath.Length > 0 ? thempath : oldpath) + contentPosition);
                                    // The merged CSS goes in a style block and FrontJS.js plus the
                                    // collected asset tags go in the head, with the generated
                                    // markup as the body.
                                    Response.Write("<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\"><HTML xmlns=\"http://www.w3.org/1999/xhtml\"><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" /><script type=\"text/javascript\">function killErrors() {return true;};//window.onerror = killErrors;</script><style type=\"text/css\" >" + style + "</style><script type=\"text/javascript\" src=\"/Js/FrontJS.js\"></script>"+sb.ToString()+"</head><body>" + html + "</body></html>");
                                
                            }
                    }
                    Response.End();
                    return;
                }
            }
            else
            {
                // A missing or non-numeric id produces this error alert instead of any template
                // output.
                VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("错误：参数传递错误。"));
            }

        }
    }
}
