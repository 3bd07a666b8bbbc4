/*
 * Adds a template block from posted form fields and answers with text for the calling admin
 * window. The posted id must be numeric and the HTML content must not be empty. A duplicate check
 * (AddTrue) runs first, then the IsLegal check, then Add, then Relationship.UpdateTem for the new
 * block's Id. The action value then picks the reply: a Style/Html preview object for "winsave",
 * the bare label for "menuwinsave", or a success alert plus a grid reload otherwise. Every path
 * ends the response.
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
    public partial class Add : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string Id = Base.Fun.Fetch.post("id");
            string action = Base.Fun.Fetch.post("action");
            // Content and title are URL-decoded before NoCon is applied; the Css field is passed
            // to NoCon without URL-decoding.
            string Html = Base.Fun.fun.NoCon(Server.UrlDecode(Base.Fun.Fetch.post("Content")));
            string Css = Base.Fun.fun.NoCon(Base.Fun.Fetch.post("Css"));
            string Title = Base.Fun.fun.NoCon(Server.UrlDecode(Base.Fun.Fetch.post("title")));
            string Label = Base.Fun.fun.NoCon(Server.UrlDecode(Base.Fun.Fetch.post("Label")));
            string IsJs = Base.Fun.fun.IsZero(Base.Fun.Fetch.post("isjs"));
            string ListId = Base.Fun.Fetch.post("ListId");
            if (Base.Fun.fun.pnumeric(Id))
            {
                if (Html.Length > 0)
                {
                    Web.UI.Admin.Tem.Tem Sv = new Web.UI.Admin.Tem.Tem();
                    Web.Model.Admin.Tem.Tem SvM = new Web.Model.Admin.Tem.Tem();
                    // The posted id is stored as the list the new block belongs to, not as the
                    // block's own Id.
                    SvM.Listid = Id;
                    SvM.Title = Title;
                    SvM.Html = Html;
                    SvM.Css = Css;
                    SvM.Label = Label;
                    SvM.IsJs = IsJs;
                    // Processing continues only when AddTrue returns false; a true result leads to
                    // the "same item exists" alert further down.
                    if (!Sv.AddTrue(SvM))
                    {
                        // IsLegal receives the model by ref; any non-empty result is written out
                        // as-is, and nothing is saved.
                        string IsLegal=Sv.IsLegal(ref SvM);
                        if (IsLegal.Length>0) Response.Write(IsLegal);
                        else if (action.Equals("winsave") && SvM.TemMessage.Length > 0)
                        {
                            // Only in "winsave" mode does a non-empty TemMessage on the model,
                            // read after IsLegal has run, stop the save and produce a failure
                            // alert.
                            VelbeVio.Window.WindowsReturn.WindowsReturnAlert(false, SvM.TemMessage);
                        }
                        else if (Sv.Add(ref SvM))
                        {
                            Web.UI.Admin.Tem.Relationship S = new Web.UI.Admin.Tem.Relationship();
                            // Add also took the model by ref, and SvM.Id is read here to update
                            // relationships. A non-empty return from UpdateTem is written out as
                            // the reply instead of the success output.
                            IsLegal = S.UpdateTem("", SvM.Id);
                            if (!String.IsNullOrEmpty(IsLegal))
                            {
                                Response.Write(IsLegal);
                            }
                            else
                            {
                                if (action.Equals("winsave"))
                                {
                                    CmsHtml.Html h = new CmsHtml.Html();
                                    Web.UI.Admin.Tem.List l = new Web.UI.Admin.Tem.List();
                                    Web.Model.Admin.Tem.List lM = new Web.Model.Admin.Tem.List();
                                    
                                    // A numeric ListId from the form overrides the list the block
                                    // was saved under when choosing which template folder to
                                    // preview with.
                                    if(Base.Fun.fun.pnumeric(ListId))
                                    {
                                        lM.Id=ListId;
                                    }
                                    else
                                    {
                                        lM.Id =SvM.Listid;
                                    }
                                    // ReadPath gives the folder under Template/ that holds
                                    // VarValue.yq and Parameter.yq for this list.
                                    string position = l.ReadPath(lM.Id);
                                     
                                        string q = Base.IO.File.ReadFile(Base.Fun.Management.RealDirectory("Template/" + position + "/VarValue.yq"));
                                    
                                    
                                    h.TemContentPath = l.ReadParentPath(lM.Id);
                                    h.SetQuerystring = Base.IO.File.ReadFile(Base.Fun.Management.RealDirectory("Template/" + position + "/Parameter.yq"));
                                    // The VarValue.yq content is placed before the block's label,
                                    // so the preview renders the label with those values in front
                                    // of it.
                                    h.TemContent = q + SvM.Label;
                                    h.IsDemo = 1;
                                    h.IsNoGoUrl = true;
                                    string html = h.CreateHtml();
                                    // Both the {$Path$} and [$Path$] placeholders are replaced.
                                    // For example, if TemContentPath is "blue", "{$Path$}/a.png"
                                    // becomes "/Template/blue/a.png".
                                    Css = Css.Replace("{$Path$}", "/Template/"+h.TemContentPath).Replace("[$Path$]", "/Template/" + h.TemContentPath);
                                    System.Text.StringBuilder sb = new System.Text.StringBuilder();
                                    string[] sbT;
                                    // Each _BaseFileJs entry may hold several comma-separated
                                    // paths. A path ending in ".css" in any letter case becomes a
                                    // link tag, and any other path becomes a script tag; for
                                    // example "a.js,b.CSS" yields a script tag for a.js and a link
                                    // tag for b.CSS.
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
                                    // The reply is an object literal with single-quoted Style and
                                    // Html strings, each escaped by htmltojavascript. Style is the
                                    // posted Css, followed by CRLF only when that Css is
                                    // non-empty, then h.Css(). Html is the generated page plus the
                                    // asset tags, passed through SetHtml.
                                    Response.Write("{Style:'" + Base.Fun.JScript.htmltojavascript(Css + (Css.Length>0?"\r\n":"")+h.Css()) + "',Html:'" + Base.Fun.JScript.htmltojavascript(Web.UI.Html.VelbeVioHtml.SetHtml(html + sb.ToString()),false) + "'}");
                                }
                                else if (action.Equals("menuwinsave"))
                                {
                                    // For "menuwinsave" only the saved label text is returned.
                                    Response.Write(
                                       SvM.Label
                                      );
                                }
                                else
                                {
                                    VelbeVio.Window.WindowsReturn.WindowsReturnAlert(true, Web.Language.Language.getKeyValue("添加成功！"));
                                    // The grid named "flex1" is reloaded with the new block's Id.
                                    Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", SvM.Id, true));
                                }
                            }
                        }
                        else
                        {
                            // Reached when Add returns false after both checks passed.
                            VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("添加失败！"));
                        }
                    }
                    else
                    {
                        VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("错误：存在相同项。"));
                    }
                }
                else
                {
                    // Reached when the posted Content is empty after decoding and NoCon.
                    VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("错误：HTML代码必须填写。"));
                }
            }
            else
            {
                // Reached when the posted id is not numeric.
                VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("错误：参数传递错误。"));
            }
            // Ending here means no page markup follows any of the replies above.
            Response.End();
        }
    }
}
