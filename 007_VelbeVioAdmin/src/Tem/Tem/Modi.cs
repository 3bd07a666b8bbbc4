/*
 * Handles a template edit request keyed by a numeric id, either saving the posted template fields
 * or writing script that fills an editor with a stored template. The save path validates through
 * IsLegal, records the CSS change time, writes the record with Modiy, updates relationships,
 * regenerates CSS, then answers according to action: a Style/Html preview object for winsave, or
 * an alert for the other actions. The load path reads the record with View and writes jQuery calls
 * against element ids built from the posted objid. Each branch inside the numeric-id check ends
 * the response, so the closing error alert is reached when id is not numeric.
 */
using System;
using System.Text;
using System.Web;
using System.Web.UI;
using Base.Fun;
using Base.IO;
using Web.Language;
using Web.UI;
using Web.UI.Admin.Tem;
using Web.UI.Html;
using CmsHtml;

namespace VelbeVio.Admin.Tem.Tem
{
    /// <summary>
    ///     修改模板类
    /// </summary>
    public class Modi : Permissions
    {
        /// <summary>
        ///     加载事件
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">属性</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // action picks the branch: save, winsave and menuwinsave all save, and any other
            // value, including empty, loads the template for editing.
            string action = Fetch.getpost("action");
            string id = Fetch.getpost("id");
            if (fun.pnumeric(id))
            {
                string WorkingDirectory = Management.RealDirectory();
                if (action.Equals("save") || action.Equals("winsave") || action.Equals("menuwinsave"))
                {
                    // Content, Title and Label arrive URL-encoded and are decoded before
                    // fun.NoCon; Css goes to NoCon without decoding, and ListId is used raw.
                    string Content = fun.NoCon(Server.UrlDecode(Request.Form["Content"]));
                    string Css = fun.NoCon(Request.Form["Css"]);
                    string Title = fun.NoCon(Server.UrlDecode(Request.Form["title"]));
                    string Label = fun.NoCon(Server.UrlDecode(Request.Form["Label"]));
                    string IsJs = fun.IsZero(Request.Form["isjs"]);
                    string ListId = Request.Form["ListId"];
                    if (Content.Length > 0)
                    {
                        var BLL = new Web.UI.Admin.Tem.Tem();
                        var model = new Web.Model.Admin.Tem.Tem
                        {
                            Id = id,
                            Title = Title,
                            Html = Content,
                            Css = Css,
                            Label = Label,
                            IsJs = IsJs
                        };
                        // IsLegal may change model through ref and returns a non-empty string to
                        // reject; that string is then written as the whole reply.
                        string returnstr = BLL.IsLegal(ref model);
                        if (returnstr.Length > 0) Response.Write(returnstr);
                        else
                        {
                            // For winsave, a message that IsLegal left on model stops the request
                            // before anything is saved; save and menuwinsave ignore it.
                            if (action.Equals("winsave") && model.TemMessage.Length > 0)
                            {
                                VelbeVio.Window.WindowsReturn.WindowsReturnAlert(false, model.TemMessage, true);
                                Response.End();
                                return;
                            }

                            // CssModiTime gets the posted id, CSS and HTML before Modiy writes the
                            // record.
                            Web.UI.Admin.Tem.Tem.CssModiTime(id, Css, Content);
                            if (BLL.Modiy(model))
                            {
                                var relationshipBll = new Relationship();
                                // A non-empty result from UpdateTem is written instead of any
                                // success reply, and the CSS is then not regenerated.
                                returnstr = relationshipBll.UpdateTem("", id);
                                if (!string.IsNullOrEmpty(returnstr)) Response.Write(returnstr);
                                else
                                {
                                    Web.UI.Admin.Tem.List.CreateCss("1", model.Id);
                                    if (action.Equals("winsave"))
                                    {
                                        // The record is read again after saving, so the preview
                                        // uses stored values such as Listid rather than the posted
                                        // model.
                                        model = BLL.View(model.Id);
                                        if (model != null)
                                        {
                                            var listBll = new Web.UI.Admin.Tem.List();
                                            var list = new Web.Model.Admin.Tem.List();
                                            Html demo = new Html();
                                            // A numeric posted ListId overrides the template's own
                                            // Listid when picking the preview folder, e.g. "12"
                                            // uses list 12, while an empty value falls back to
                                            // model.Listid.
                                            if (fun.pnumeric(ListId))
                                                list.Id = ListId;
                                            else
                                                list.Id = model.Listid;
                                            string temdir = listBll.ReadPath(list.Id);
                                            // The folder's VarValue.yq text is put before the
                                            // posted Label to form the preview content, and
                                            // Parameter.yq supplies the query string used by
                                            // CreateHtml.
                                            string oldcode = Base.IO.File.ReadFile(WorkingDirectory + "Template/" + temdir + "/VarValue.yq");
                                            demo.SetQuerystring = Base.IO.File.ReadFile(WorkingDirectory + "Template/" + temdir + "/Parameter.yq");
                                            demo.TemContentPath = listBll.ReadParentPath(list.Id);
                                            demo.TemContent = oldcode + Label;
                                            demo.IsDemo = 1;
                                            demo.IsNoGoUrl = true;
                                            string htmlcode = demo.CreateHtml();
                                            // Both placeholder spellings in the CSS are replaced
                                            // with the template folder under /Template/ so the
                                            // preview resolves relative files.
                                            Css = Css.Replace("{$Path$}", "/Template/" + demo.TemContentPath).Replace("[$Path$]", "/Template/" + demo.TemContentPath);
                                            var jsfile = new StringBuilder();
                                            // Each _BaseFileJs entry may hold several
                                            // comma-separated paths; a path ending in .css,
                                            // compared in lower case, becomes a link tag and any
                                            // other path a script tag, so "a.js,b.CSS" yields one
                                            // script then one link.
                                            foreach (string js in demo._BaseFileJs)
                                            {
                                                var jsarr = js.Split(',');
                                                foreach (var jst in jsarr)
                                                {
                                                    if (jst.ToLower().EndsWith(".css"))
                                                        jsfile.Append("<link href=\"" + jst + "\" type=\"text/css\" />");
                                                    else
                                                        jsfile.Append("<script src=\"" + jst +
                                                                      "\" type=\"text/javascript\"></script>");
                                                }
                                            }
                                            demo.Dispose();
                                            // The winsave reply is a JavaScript object literal:
                                            // Style holds the posted CSS plus demo.Css(), and Html
                                            // holds the rendered page followed by the file tags,
                                            // both passed through JScript.htmltojavascript because
                                            // they sit inside single quotes.
                                            Response.Write("{Style:'" +
                                                           JScript.htmltojavascript(Css + "\r\n" + demo.Css()) +
                                                           "',Html:'" +
                                                           JScript.htmltojavascript(VelbeVioHtml.SetHtml(htmlcode + jsfile),
                                                               false) + "'}");
                                        }
                                    }
                                    else if (action.Equals("menuwinsave"))
                                        VelbeVio.Window.WindowsReturn.WindowsReturnAlert(true,
                                            Language.getKeyValue("区块修改成功。"));
                                    else
                                    {
                                        // Plain save confirms and then writes a reload of grid
                                        // flex1 for this id; menuwinsave gets the confirmation
                                        // alone.
                                        VelbeVio.Window.WindowsReturn.WindowsReturnAlert(true,
                                            Language.getKeyValue("区块修改成功。"));
                                        Response.Write(Window.List.Grid.GridReload.flexReload("flex1", model.Id, true));
                                    }
                                }
                            }
                            else VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Language.getKeyValue("修改失败！"));
                        }
                    }
                    else VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：HTML代码必须填写。"));
                    // Every save action ends here, whichever reply was written.
                    Response.End();
                }
                else
                {
                    var BLL = new Web.UI.Admin.Tem.Tem();
                    Web.Model.Admin.Tem.Tem model = BLL.View(id);
                    if (model != null)
                    {
                        // objid is the prefix of the editor element ids, e.g. "e" targets #eT0,
                        // #eT1, #eT3 and #eT17; it is JavaScript-string encoded because it is
                        // placed inside the selectors.
                        string objid = HttpUtility.JavaScriptStringEncode(Fetch.getpost("objid"));
                        Response.Write("<script type=\"text/javascript\">");
                        Response.Write("$(\"#" + objid + "T0_1\").attr('value','" + model.IsJs + "');");
                        Response.Write("$(\"#" + objid + "T0\").val(\"" +
                                       JScript.htmltojavascriptNoD(fun.FNoCon(model.Title)) + "\");");
                        // The template HTML is inserted at the caret of the T1 element, while
                        // title and CSS are set as values; each passes through fun.FNoCon and a
                        // JScript escape that matches the quote around it.
                        Response.Write("InsertAtCaret($(\"#" + objid + "T1\").get(0),'" +
                                       JScript.htmltojavascriptNoS(fun.FNoCon(model.Html)) + "',true);");
                        Response.Write("$(\"#" + objid + "T3\").val('" + JScript.htmltojavascriptNoS(fun.FNoCon(model.Css)) +
                                       "').attr(\"ListID\"," + model.Listid + ");");
                        Response.Write("TextClickCss($(\"#" + objid + "T3\").get(0));");

                        string temtype = Fetch.getpost("read");
                        // read=nav also fills the T17 element with a style list built from
                        // Template/nav/nav.xml.
                        if (temtype == "nav")
                        {
                            var sb = new StringBuilder();
                            sb.Append("<option value=\"\">" + Language.getKeyValue("请选择样式") + "</option>");
                            var xml = new Base.Xml.XmlHelper("",
                                Base.IO.File.ReadFile(WorkingDirectory + "Template/nav/nav.xml"));
                            // Each /root/lists/group node becomes an optgroup labelled by its name
                            // attribute, and each child of it becomes an option whose value is its
                            // inner text and whose label is its name attribute, after a leading
                            // option with an empty value.
                            var xmlnodelist = xml.GetNodeList("/root/lists/group");
                            foreach (System.Xml.XmlNode xn in xmlnodelist)
                            {
                                sb.Append("<optgroup label=\"" + xn.Attributes["name"].Value + "\">");
                                foreach (System.Xml.XmlNode xn2 in xn.ChildNodes) sb.Append("<option value=\"" + xn2.InnerText + "\">" + xn2.Attributes["name"].Value + "</option>");
                                sb.Append("</optgroup>");
                            }
                            xml.Dispose();
                            Response.Write("$(\"#" + objid + "T17\").html(\"" +
                                           JScript.htmltojavascriptNoD(sb.ToString()) + "\");");
                        }

                        Response.Write("</script>");
                        // After the script block the stored HTML is also written through
                        // Html.UrlHtml with argument 1.
                        Response.Write(Html.UrlHtml(model.Html, 1));
                        Response.End();
                    }
                    else VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Language.getKeyValue("未找到相关信息。"));

                    Response.End();
                }
            }

            // Reached for a non-numeric id, since both branches above end the response first.
            VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
            Response.End();
        }
    }
}
