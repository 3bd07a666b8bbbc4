/*
 * Renders an admin preview of a category, special or content item through its template, or
 * redirects to the item's existing URL. All input arrives through Fetch.getpost: action "cate"
 * previews a category or special page, and otherwise a numeric ID previews one content record.
 * Both paths pick a template id and render it in preview mode with Html. They inject styles before
 * the closing head tag and add a fixed bottom toolbar of links to related templates. Response.End
 * finishes every request.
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
using Web.Language;
using Web.UI.Admin.Tem;

namespace VelbeVio.TemResolve
{
    /// <summary>
    /// Page class whose whole behaviour lives in Page_Load; it keeps no state between requests.
    /// </summary>
    public class ViewContent : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string url = Fetch.getpost("Url");
            string type = Fetch.getpost("Type");
            string ClassID = Fetch.getpost("ClassID");
            string ModelID = Fetch.getpost("ModelID");
            string ID = Fetch.getpost("ID");
            string Temid = Fetch.getpost("TemID");
            string action = Fetch.getpost("action");
            string IsList = Fetch.getpost("IsList");
            // The category branch is tested first, so a request with action "cate" never reaches
            // the content-record branch even if it also carries a numeric ID.
            if (action.Equals("cate"))
            {
                // A non-numeric ClassID renders nothing, and the request falls through to
                // Response.End with an empty body.
                if (fun.pnumeric(ClassID))
                {
                    string index = "";
                    string indexpath = "";
                    string Tem_Pre = "";
                    string Tem_Pre_Path = "";
                    // Type "1" reads the class as a Special record and uses SpecialUrl; any other
                    // value reads a Category and uses ClassUrl. If ViewOne fails, all four strings
                    // stay empty and no template can be chosen.
                    if (type.Equals("1"))
                    {
                        Web.UI.Admin.Special FF = new Web.UI.Admin.Special();
                        Web.Model.Admin.Special f = new Web.Model.Admin.Special();
                        if (FF.ViewOne(ref f, ClassID))
                        {
                            Tem_Pre = Regxp.RegExpValue(f.List_Tem, "List");
                            index = Regxp.RegExpValue(f.Index_Tem, "List");
                            indexpath = f.SpecialUrl;
                            Tem_Pre_Path = f.ListUrl;
                        }
                    }
                    else
                    {
                        Web.UI.Admin.Category FF = new Web.UI.Admin.Category();
                        Web.Model.Admin.Category f = new Web.Model.Admin.Category();
                        if (FF.ViewOne(ref f, ClassID))
                        {
                            Tem_Pre = Regxp.RegExpValue(f.List_Tem, "List");
                            index = Regxp.RegExpValue(f.Index_Tem, "List");
                            indexpath = f.ClassUrl;
                            Tem_Pre_Path = f.ListUrl;
                        }
                    }
                    string tempid = "";
                    // Template priority: an explicit numeric TemID wins, then the list template
                    // when IsList is "1", otherwise the index template. An empty index template
                    // falls back to the list template and forces IsList to "1", so the toolbar
                    // marks the list button as current.
                    if (fun.pnumeric(Temid))
                    {
                        tempid = Temid;
                    }
                    else if (IsList.Equals("1"))
                    {
                        tempid = Tem_Pre;
                    }
                    else
                    {
                        tempid = index;
                        if (index.Length == 0)
                        {
                            IsList = "1";
                            tempid = Tem_Pre;
                        }
                    }
                    // Only numeric template ids are rendered, so a class with neither template
                    // produces an empty response.
                    if (fun.pnumeric(tempid))
                    {
                        Html Create = new Html();
                        Create.IsDemo = 1;
                        Create.IsWebCreate = false;
                        // The same ClassID is passed as both ClassID and SpecialID, so the
                        // template sees it whichever kind of class is being previewed.
                        Create.SetQuerystring = "ClassID=" + ClassID + "&SpecialID=" + ClassID;
                        Create.IsDefaultAt = false;
                        Create.IsPreview = true;
                        Create.FileName = "1.dhtml";
                        Create.TemId = tempid;
                        string Text = Create.CreateHtml();
                        // The template's own CSS and the toolbar styles are inserted just before
                        // the closing head tag. If the output has no such tag, the styles are not
                        // added.
                        Text = fun.Replace(Text, "</head>", "<style type=\"text/css\" id=\"TemModuleStyle\">" + Create.Css() + ".sycmsadminmessage{position:fixed;left:0;bottom:0;height:30px; width:100%;background:#c0c0c0;z-index:999999;}.sycmsadminmessage a{color:#000;border:1px solid #f0f0f0;margin:2px;height:15px;float:left;font-size:12px;padding:5px;}.sycmsadminmessage a.one{background:#666;}</style>\r\n</head>");
                        StringBuilder buttonstr = new StringBuilder();
                        // The index/list switch appears only when both templates exist. The button
                        // for the current mode gets class "one", the darker background defined
                        // above.
                        if (Tem_Pre.Length > 0 && index.Length > 0)
                        {
                            buttonstr.Append("<a href=\"?action=cate&classid=" + ClassID + "\"" + (IsList.Equals("1") ? "" : " class=\"one\"") + ">" + Language.getKeyValue("栏目页") + "</a><a href=\"?action=cate&classid=" + ClassID + "&islist=1\"" + (IsList.Equals("1") ? " class=\"one\"" : "") + ">" + Language.getKeyValue("列表页") + "</a>");
                        }
                        // The generated-address link follows the mode actually shown: ListUrl for
                        // list mode, SpecialUrl or ClassUrl otherwise.
                        if (IsList.Equals("1"))
                        {
                            if (Tem_Pre_Path.Length > 0)
                            {
                                buttonstr.Append("<a href=\"" + Tem_Pre_Path + "\">" + Language.getKeyValue("生成后的地址") + "</a>");
                            }
                        }
                        else
                        {
                            if (indexpath.Length > 0)
                            {
                                buttonstr.Append("<a href=\"" + indexpath + "\">" + Language.getKeyValue("生成后的地址") + "</a>");
                            }
                        }
                        // Each related template becomes a link that reloads this page with the
                        // same action and ClassID and an explicit TemId. That TemId then takes top
                        // priority in the selection above.
                        List<Web.Model.Admin.Tem.List> rlist = Web.UI.Admin.Tem.List.ReadRelationList(tempid);
                        foreach (Web.Model.Admin.Tem.List l in rlist)
                        {
                            buttonstr.Append("<a href=\"?action=" + action + "&TemId=" + l.Id + "&ClassID=" + ClassID + "\">【关联】" + l.Title + "</a>");
                        }
                        if (buttonstr.Length > 0)
                        {
                            // The toolbar is placed before the closing body tag. Nothing is placed
                            // when there are no links or no such tag.
                            Text = Text.Replace("</body>", "<div class=\"sycmsadminmessage\">" + buttonstr.ToString() + "</div></body>");
                        }
                        Response.Write(Text);
                        Create.Dispose();
                    }
                }
            }
            else if (fun.pnumeric(ID))
            {
                // When ModelID is missing or not numeric, it is looked up from the class, using
                // the Special or Category source chosen by Type.
                if (!fun.pnumeric(ModelID))
                {
                    if (type.Equals("1"))
                    {
                        ModelID = Web.UI.Admin.Special.GetModelId(ClassID);
                    }
                    else
                    {
                        ModelID = Web.UI.Admin.Category.GetModelId(ClassID);
                    }
                }
                
                if (fun.pnumeric(ModelID))
                {
                    //模型表名称
                    string tablename = "";
                    // Special content uses the model's table name with "_Special" appended.
                    tablename = Web.UI.Admin.Content.Model.GetModelTableName(ModelID);
                    if (type.Equals("1"))
                    {
                        tablename = tablename + "_Special";
                    }

                    Web.Model.Admin.Arti D = Web.UI.Admin.Arti.ArtiCreateUrl(ModelID, tablename, type, ID);
                    // For items marked as created, the incoming Url is dropped when no created URL
                    // exists. For other items, a relative Url is dropped when a template is set,
                    // so the template preview is shown instead of a redirect.
                    if (D.IsCreate)
                    {
                        if (D.Url.Length == 0)
                        {
                            url = "";
                        }
                    }
                    else
                    {
                        if (!(url.Contains("://") || url.StartsWith("//")) && D.TemPlate.Length > 1)
                        {
                            url = "";
                        }
                    }
                    // Redirect happens only for a non-empty Url that either equals the item's own
                    // URL or is relative, with no "://", no leading "//" and no backslash. Any
                    // other Url leads to the template preview.
                    if (url.Length > 0 && (url.Equals(D.Url) || !url.Contains("://") && !url.StartsWith("//") && url.IndexOf('\\') < 0))
                    {
                        Response.Redirect(url);
                    }
                    else
                    {
                        if (!fun.pnumeric(Temid))
                        {
                            // The template id is the text after the last '|'. For example, "3|12"
                            // gives "12". With no '|', LastIndexOf returns -1, so the whole string
                            // is used.
                            Temid = D.TemPlate.Substring(D.TemPlate.LastIndexOf('|') + 1);
                        }

                        if (fun.pnumeric(Temid))
                        {
                            //查看相关模块
                            List<Web.Model.Admin.Tem.List> rlist = Web.UI.Admin.Tem.List.ReadRelationList(Temid);
                            Html Create = new Html();
                            Create.IsDemo = 1;
                            Create.IsWebCreate = false;
                            // Here the class and record ids come from the Arti result, not from
                            // the request.
                            Create.SetQuerystring = "ClassID=" + D.ClassID + "&SpecialID=" + D.ClassID + "&ID=" + D.ArtiID;
                            Create.IsDefaultAt = false;
                            Create.IsPreview = true;
                            Create.FileName = "1.dhtml";
                            Create.TemId = Temid;
                            string Text = Create.CreateHtml();
                            Text = fun.Replace(Text, "</head>", "<style type=\"text/css\" id=\"TemModuleStyle\">" + Create.Css() + "</style>\r\n</head>");

                            // Only here, when related templates exist, is the toolbar style block
                            // added. The template CSS was already inserted unconditionally above.
                            if (rlist.Count > 0)
                            {
                                Text = fun.Replace(Text, "</head>", "<style type=\"text/css\" id=\"TemModuleStyle\">" + Create.Css() + ".sycmsadminmessage{position:fixed;left:0;bottom:0;height:30px; width:100%;background:#c0c0c0;z-index:999999;}.sycmsadminmessage a{color:#000;border:1px solid #f0f0f0;margin:2px;height:15px;float:left;font-size:12px;padding:5px;}.sycmsadminmessage a.one{background:#666;}</style>\r\n</head>");
                                StringBuilder buttonstr = new StringBuilder();
                                foreach (Web.Model.Admin.Tem.List l in rlist)
                                {
                                    // Related links repeat Type, ClassID, ID and Url, URL-encoded
                                    // where they come from the request, so the reloaded preview
                                    // keeps the same redirect decision.
                                    buttonstr.Append("<a href=\"?Type=" + Server.UrlEncode(type) + "&ClassID=" + Server.UrlEncode(ClassID) + "&TemId=" + l.Id + "&ID=" + ID + "&Url=" + Server.UrlEncode(url) + "\">【关联】" + l.Title + "</a>");
                                }
                                if (buttonstr.Length > 0)
                                {
                                    Text = Text.Replace("</body>", "<div class=\"sycmsadminmessage\">" + buttonstr.ToString() + "</div></body>");
                                }
                            }
                            Response.Write(Text);
                            Create.Dispose();
                        }
                    }
                }
            }
            // Ends the response on every path, including those that rendered nothing, so no
            // further page processing writes output.
            Response.End();
        }
    }
}
