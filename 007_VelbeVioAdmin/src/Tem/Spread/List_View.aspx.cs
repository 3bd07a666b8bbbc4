/*
 * Writes an HTML fragment that previews a style module's template pieces and CSS, followed by
 * controls that depend on whether a list page id is supplied. With a numeric Listid it adds an
 * extended-style name box, a hidden CssParent carrying the module id, preview buttons and an empty
 * CSS textarea, which are the fields Add.aspx reads on save. Without a list id it shows a taller
 * preview and, for users allowed to show the style module edit page, a button to edit the module.
 * Every path ends the response, so the fragment is meant to be loaded into another page.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Web.UI.Admin;
using Web.UI.Admin.Tem;
using Web.UI.Admin.Manager;
using Web.Model.Admin;
using Web.Language;
using Web.Model.Admin.Tem;
using Base.Fun;
using Base.IO;
using Base.Xml;
using Web.UI;
namespace VelbeVio.Admin.Tem.Spread
{
    /// <summary>
    /// 功能标识：查看样式模块资料界面
    /// 时间:2010/10/15
    /// 功能说明：生成列表信息
    /// </summary>
    public partial class List_View : Permissions
    {

        protected void Page_Load(object sender, EventArgs e)
        {            
            // yid is the style module id, Listid the list page id, and objid a caller element id
            // used only in the branch without a list.
            string styleid = Fetch.getpost("yid");
            string lid =Fetch.getpost("Listid");
            string objid = Fetch.getpost("objid");
            if (fun.pnumeric(styleid))
            {
                Web.UI.Admin.Tem.StyleModule s = new Web.UI.Admin.Tem.StyleModule();
                Web.Model.Admin.Tem.StyleModule sd = s.View(styleid);
                if (sd != null)
                {
                    // IsView controls the button that loads extended style info. aheight is the
                    // scroll box height in pixels: 200 with a list page, and 260 without one,
                    // where the form below is not written.
                    bool IsView = false;
                    string aheight = "200";
                    string path;
                    if (fun.pnumeric(lid))
                    {
                        Web.UI.Admin.Tem.List l = new Web.UI.Admin.Tem.List();
                         path = l.ReadPath(lid);
                        // IsView is set only when the list has a template path and
                        // Template/<path>/Style/SpAll.Css exists on disk.
                        if (path.Length > 0 && Base.IO.File.isexist(Management.RealDirectory("Template/" + path + "/Style/SpAll.Css")))
                        {
                            IsView = true;
                        }
                    }
                    else
                    {
                        aheight = "260";
                    }
                    Response.Write("<div><div style=\"height:" + aheight + "px;overflow:auto;\"><fieldset><legend>html" + Language.getKeyValue("代码") + "</legend><div class=\"CssStyle\">");
                    // Each of the six template pieces gets its own fieldset only when it is
                    // non-empty, in the order header, item, alternate, empty, separator, footer.
                    // The text goes through fun.NoSql before it is placed in the code block.
                    if (sd.HeaderItem.Length > 0)
                    {
                        Response.Write("<fieldset><legend>"+  Language.getKeyValue("开始显示") +"</legend><div " +
                            "class=\"prettyprint\" style=\"word-break:break-all\"><pre><code>" + fun.NoSql(sd.HeaderItem) + "</code></pre></div></fieldset>");
                    }
                    if (sd.Item.Length > 0)
                    {
                        Response.Write("<fieldset><legend>" + Language.getKeyValue("循环显示") + "</legend><div " +
                            "class=\"prettyprint\" style=\"word-break:break-all\"><pre><code>" + fun.NoSql(sd.Item) + "</code></pre></div></fieldset>");
                    }
                    if (sd.AlterItem.Length > 0)
                    {
                        Response.Write("<fieldset><legend>" + Language.getKeyValue("交换显示") + "</legend><div " +
                            "class=\"prettyprint\" style=\"word-break:break-all\"><pre><code>" + fun.NoSql(sd.AlterItem) + "</code></pre></div></fieldset>");
                    }
                    if (sd.NoItem.Length > 0)
                    {
                        Response.Write("<fieldset><legend>" + Language.getKeyValue("无时显示") + "</legend><div " +
                            "class=\"prettyprint\" style=\"word-break:break-all\"><pre><code>" + fun.NoSql(sd.NoItem) + "</code></pre></div></fieldset>");
                    }
                    if (sd.SeparItem.Length > 0)
                    {
                        Response.Write("<fieldset><legend>" + Language.getKeyValue("最后不显示") + "</legend><div " +
                            "class=\"prettyprint\" style=\"word-break:break-all\"><pre><code>" + fun.NoSql(sd.SeparItem) + "</code></pre></div></fieldset>");
                    }
                    if (sd.FooterItem.Length > 0)
                    {
                        Response.Write("<fieldset><legend>" + Language.getKeyValue("结束显示") + "</legend><div " +
                            "class=\"prettyprint\" style=\"word-break:break-all\"><pre><code>" + fun.NoSql(sd.FooterItem) + "</code></pre></div></fieldset>");
                    }
                    // Closes the CssStyle div opened with the code fieldset; the CSS branch closes
                    // that fieldset before it opens its own.
                    Response.Write("</div>");
                    // Because of Trim, CSS that is only whitespace is skipped. Otherwise
                    // csscreate.brightstring's result becomes the content of the CSS block.
                    if (sd.Css.Trim().Length > 0)
                    {
                        csscreate.csscreate cc = new csscreate.csscreate();
                        Response.Write("</fieldset><fieldset><legend>Css</legend><div class=\"CssStyle\">" + cc.brightstring(sd.Css) + "</div></fieldset>");
                    }
                    Response.Write("</div><div>");
                    // The same list-id test as above picks between the extended-style form and the
                    // module edit controls.
                    if (fun.pnumeric(lid))
                    {
                        Response.Write("<div style=\"padding:10px 0px;\">");
                        Response.Write("<div style=\"padding:3px;float:left;\">"+  Language.getKeyValue("扩展样式名称")+"：<input type=\"hidden\" name=\"CssParent\" value=\"" +
                          styleid + "\" /> <input type=\"text\" name=\"CssName\" id=\"CssName\" class=\"text\" size=\"45\" maxlength=\"100\" /></div>");
                        if (IsView)
                        {
                            // lid goes into the script call unquoted, which is valid only because
                            // it already passed pnumeric.
                            Response.Write("<div style=\"float:left;\"><input type=\"button\" onclick=\"LoadSpreadView('CssName'," + lid +
                                      ",'CssContent');\" value=\""+ Language.getKeyValue("调入扩展样式信息") + "\" icon=\"icon-eye\" /></div>");
                        }
                        Response.Write("<div style=\"float:left;\"><input type=\"button\" onclick=\"SpreadView('" + styleid
                            + "','" + lid + "');\" value=\"" + Language.getKeyValue("样式模块代码效果") + "\" icon=\"icon-eye\" /></div>");
                        if (!string.IsNullOrEmpty(sd.Path))
                        {
                            // Shown only when the module has a Path, which is inserted into the
                            // demo address.
                            Response.Write("<div style=\"float:left;\"><input type=\"button\" value=\""+ Language.getKeyValue("网络样式模块效果") +"\" onclick=\"StyleModuleWHelpDemo"
                              + "('http://styles.example/modules/"+ sd.Path + "/Demo/');\" icon=\"icon-eye\">" +
                              "</div>");
                        }
                        Response.Write("</div><div><fieldset style=\"clear:both;\"><legend>"+  Language.getKeyValue("扩展Css代码") + "</legend><textarea style=\"width:98%;height:140px;\" id=\"CssContent\" ListID=\"" + lid +
                            "\" name=\"CssContent\"></textarea></fieldset></div></div></div>");
                    }
                    else
                    {
                        // The edit button appears only if the current user holds Show permission
                        // on the style module Modi.aspx page under the admin directory.
                        bool Permissions = Users.CheckPermission(Management.GetDirectory() + "Tem/StyleModule/Modi.aspx", Web.Model.AdminFileType.Show);
                        // objid is attribute-encoded in the element id and, inside the onclick
                        // argument, JavaScript-encoded and then attribute-encoded, since it comes
                        // straight from the request.
                        Response.Write("<hr/><div><span style=\"float:right;\">" +
                               (Permissions ? "<input type=\"button\" id=\"SelectStyleModelModi" + HttpUtility.HtmlAttributeEncode(objid) + "\" value=\"" +
                             Language.getKeyValue("修改样式模块")+"\" onclick=\"ItemViewFun"
                               + "('" + sd.Id + "',null,AddStyleModleSave,this.MemberList,1,this.WordSelectObj,null,null,'" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(objid)) +
                             "');\" icon=\"icon-edit\">" : "") +
                               (!string.IsNullOrEmpty(sd.Path) ? "<input type=\"button\" value=\"" + Web.Language.Language.getKeyValue("网络样式模块效果") + "\" onclick=\"StyleModuleWHelpDemo('"
                            + "http://styles.example/modules/" + sd.Path + "/Demo/" + "');\" icon=\"icon-eye\">" : "") +
                            "</span></div>");
                    }
                }
                else
                {
                    VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Language.getKeyValue("未找到相关信息。"));
                }
            }
            else
            {
                VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
            }
            // Response.End runs on every path, including after the error alerts.
            Response.End();
        }
    }
}
