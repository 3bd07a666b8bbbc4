/*
 * Renders a demo of a style module applied to a list page. It takes the module id, CSS class name
 * and list id from the request or, when spid names a stored extended style, from that record. It
 * then builds a velbevio list tag and has CmsHtml.Html generate demo HTML from files in the list's
 * template folder. Finally it writes the module's source pieces followed by the rendered result.
 * Missing ids or a missing module end with an alert.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CmsHtml;
using Web.Language;
using Web.UI.Admin;
using Web.UI.Admin.Tem;
using Web.UI.Admin.Manager;
using Web.Model.Admin;
using Web.Model.Admin.Tem;
using Base.Fun;
using Base.IO;
using Base.Xml;
using Web.UI;
namespace VelbeVio.Admin.Tem.Spread
{
    /// <summary>
    /// 扩展查看生成页面;
    /// </summary>
    public partial class Lists_Tem : Permissions
    {
        /// <summary>
        ///功能标识：加载样式模块html生成页面、先执行效果操作
        ///时间:2010/07/01
        ///功能说明：生成列表信息
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            //样式模块编号
            string id = Fetch.getpost("id");
            // spid names a stored extended style record; when it resolves, that record's values
            // replace the module id, class name, list id and CSS taken from the request.
            string spid = Fetch.getpost("spid");
            //列表页编号
            string listid = Fetch.getpost("Listid");
            // Listid keeps the requested list id, while listid may be replaced by the stored
            // record's; the record's list is used only when the request gave none. Example:
            // Listid=5 with spid naming a record on list 8 renders against list 5.
            string Listid = listid;
            string cname = Fetch.getpost("Cssname");
            // This is the base tag passed to the renderer; its style, stylemoduleid and name
            // attributes are set below.
            string xml = "<velbevio type=\"list\" name=\"N\"></velbevio>";
            string com = Fetch.getpost("Css");
            Web.UI.Admin.Tem.StyleModule sm;
            Web.Model.Admin.Tem.StyleModule smm;
            Web.UI.Admin.Tem.List l;
            if (fun.pnumeric(spid))
            {
                Web.UI.Admin.Tem.ListSpread ls = new Web.UI.Admin.Tem.ListSpread();
                Web.Model.Admin.Tem.ListSpread lmm = ls.View(spid);
                if (lmm != null)
                {
                    id = lmm.StyleModuleId;
                    cname = lmm.CssName;
                    listid = lmm.ListId;
                    com = lmm.Css;
                }
            }
            if (!fun.pnumeric(Listid))
            {
                Listid = listid;
            }
            if (fun.pnumeric(id) && fun.pnumeric(Listid))
            {
                sm = new Web.UI.Admin.Tem.StyleModule();
                smm = sm.View(id);
                if (smm != null)
                {
                    l = new Web.UI.Admin.Tem.List();
                    XmlHelper xml2 = new XmlHelper("", xml);
                    // With a stored record the tag carries style=spid; otherwise it carries
                    // style=0 plus the module id directly.
                    if (fun.pnumeric(spid))
                    {
                        xml2.SetAttributeValue("velbevio", "style", spid);
                    }
                    else
                    {
                        xml2.SetAttributeValue("velbevio", "style", "0");
                        xml2.SetAttributeValue("velbevio", "stylemoduleid", id);
                    }
                    CmsHtml.Html cmshtml = new CmsHtml.Html();
                    // All six template pieces are joined and scanned for word labels. The first
                    // label's velbevio name, cut at its first dot, becomes the tag name. Example:
                    // a name of Title.Text gives Title. With no label, the name stays N.
                    List<HtmlLabel> hml = cmshtml.GetHtmlArrayNoReplace(smm.AlterItem + smm.FooterItem + smm.HeaderItem + smm.NoItem + smm.SeparItem + smm.Item, "word", 5);
                    if (hml != null && hml.Count > 0)
                    {
                        XmlHelper wordxml = new XmlHelper("", hml[0].LabelString);
                        xml2.SetAttributeValue("velbevio", "name", wordxml.GetAttributeValue("velbevio", "name").Split('.')[0]);
                        wordxml.Dispose();
                    }
                    xml = xml2.Save();
                    xml2.Dispose();
                    // ReadPath gives the list's template folder. VarValue.yq from that folder is
                    // placed before the tag as template content, Parameter.yq becomes the query
                    // string, and ReadParentPath supplies TemContentPath.
                    string lp = l.ReadPath(Listid);
                    string lpvar = Base.IO.File.ReadFile(Management.RealDirectory("Template/" + lp + "/VarValue.yq"));
                    string lpara = l.ReadParentPath(Listid);
                    cmshtml.SetQuerystring = Base.IO.File.ReadFile(Management.RealDirectory("Template/" + lp + "/Parameter.yq"));
                    cmshtml.TemContentPath = lpara;
                    cmshtml.TemContent = lpvar + xml;
                    cmshtml.IsDemo = 1;
                    // CreateHtml returns the demo markup. The control is disposed right after,
                    // before the source listing is written.
                    string TemPcContent = cmshtml.CreateHtml();
                    (cmshtml as System.Web.UI.Control).Dispose();

                    Response.Write("<script type=\"text/javascript\" src=\"/Js/FrontJS.js\"></script>");
                    Response.Write("<fieldset><legend>" + Language.getKeyValue("代码") + "</legend>");
                    // Source pieces are written in the same order as on the preview pages and pass
                    // through fun.NoSql, but here they have no code-block wrapper.
                    if (smm.HeaderItem.Length > 0)
                    {
                        Response.Write("<br/><b>"+  Language.getKeyValue("开始显示") +"</b><br/>");
                        Response.Write(fun.NoSql(smm.HeaderItem));
                    }
                    if (smm.Item.Length > 0)
                    {
                        Response.Write("<br/><b>" + Language.getKeyValue("循环显示") + "</b><br/>");
                        Response.Write(fun.NoSql(smm.Item));
                    }
                    if (smm.AlterItem.Length > 0)
                    {
                        Response.Write("<br/><b>" + Language.getKeyValue("交换显示") + "</b><br/>");
                        Response.Write(fun.NoSql(smm.AlterItem));
                    }
                    if (smm.NoItem.Length > 0)
                    {
                        Response.Write("<br/><b>" + Language.getKeyValue("无时显示") + "</b><br/>");
                        Response.Write(fun.NoSql(smm.NoItem));
                    }
                    if (smm.SeparItem.Length > 0)
                    {
                        Response.Write("<br/><b>" + Language.getKeyValue("最后不显示") + "</b><br/>");
                        Response.Write(fun.NoSql(smm.SeparItem));
                    }
                    if (smm.FooterItem.Length > 0)
                    {
                        Response.Write("<br/><b>" + Language.getKeyValue("结束显示") + "</b><br/>");
                        Response.Write(fun.NoSql(smm.FooterItem));
                    }
                    if (smm.Css.Length > 0)
                    {
                        Response.Write("<br/><b>Css</b><br/>");                       

                        csscreate.csscreate cc = new csscreate.csscreate();
                        Response.Write(cc.brightstring(smm.Css));
                        
                    }
                    Response.Write("</fieldset>");
                    // With a class name, the demo markup is passed to CssAdd together with the
                    // name and "Class", and its result replaces the markup. An empty name leaves
                    // the markup as generated.
                    if (cname.Length > 0)
                    {
                        TemPcContent = cmshtml.CssAdd(TemPcContent, cname, "Class");
                    }
                    Response.Write("<fieldset><legend>" + Language.getKeyValue("显示效果") + "</legend>" + TemPcContent + "</fieldset>");
                }
                else
                {
                    VelbeVio.Window.WindowsReturn.WindowsReturnAlert( Language.getKeyValue("未找到相关信息。"));
                }
            }
            else
            {
                VelbeVio.Window.WindowsReturn.WindowsReturnAlert( Language.getKeyValue("错误：参数传递错误。"));
            }
            Response.End();
        }
    }
}
