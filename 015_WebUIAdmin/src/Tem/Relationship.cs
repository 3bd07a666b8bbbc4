/*
 * Scans the template markup behind admin template pages for the blocks, extended styles, style
 * modules, plugins and page numbers it references, and stores or checks those references through
 * the Web.BLL.Admin.Tem.Relationship layer. Update, UpdateStyleModule and UpdateTem all hand a
 * CmsHtml.Html parser and the markup text to the recursive private UpdateList, which reads further
 * .yq files under the program's Template folder and descends into them. Page, the ID lists and the
 * RepeatList dictionary are passed by reference or shared between recursion levels, so results
 * pile up across the whole tree. Save mode writes relationship rows while scanning; check mode
 * only collects IDs and repeats and turns them into message strings. The static Del*View methods
 * build confirm-dialog scripts from the stored relationships before anything is deleted, and the
 * Del* methods delete them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Web.UI.Admin.Tem
{
    public class Relationship
    {
        /// <summary>
        /// One BLL instance per Relationship object, used by Update, UpdateTem and, in save mode,
        /// by every level of the UpdateList recursion, so rows written at any depth go through this
        /// one object.
        /// </summary>
        private Web.BLL.Admin.Tem.Relationship RsBLL = new Web.BLL.Admin.Tem.Relationship();

        /// <summary>
        /// 使用数量、创建模板页切换使用
        /// </summary>
        public static string UseNum(string ID,string Type)
        {
            // Both inputs are parsed rather than pasted into the SQL text; a failed parse leaves
            // the value at 0, so ID "abc" with Type "1" gives "... Where [ID]=0 and [Type]=1". The
            // query text is only returned here, never run.
            long idValue;
            long.TryParse(ID, out idValue);
            int typeValue;
            int.TryParse(Type, out typeValue);
            return "Select Count(*) From [Tem_Tem_Relationship] Where [ID]=" + idValue + " and [Type]=" + typeValue;
        }

        /// <summary>
        /// 修改引用关系
        /// </summary>
        /// <param name="Content">模板内容</param>
        /// <param name="listid">模板区块ID</param>
        public void Update(string Content, string listid)
        {
            //修改模板引用关系
            this.RsBLL.SetIsRead(listid, "1");
            // SetIsRead above and DeleteIsReadTrue at the end wrap the rebuild. DeleteIsReadTrue
            // runs even when Content is empty, so an empty template still reaches that final call.
            if (Content.Length > 0)
            {
                // Root folder that every Template/... path below is joined onto.
                string YQTemDepth = Base.Fun.Management.RealDirectory();//本程序物理路径
                int labelindex = 0;//标签数
                string labcontent = "";//临时截取范围标签字符串
                string content = "";//供分析标签内容读取Template文件夹中文本
                CmsHtml.Html html = new CmsHtml.Html();//默认Html类
                //通过标签类型得到相关标签
                //template
                List<CmsHtml.HtmlLabel> ListArray = html.GetHtmlArrayNoReplace(Content, "template", 5);//读取处理后的Html的template标签
                // Collects the comma-separated page numbers found while scanning one referenced
                // template; UpdateList appends to it through ref.
                string Page = "";
                foreach (CmsHtml.HtmlLabel hl in ListArray)
                {
                    // Reset for each template tag so each saved relationship row gets only the
                    // pages found under that template, for example "3,7" rather than pages left
                    // over from an earlier tag.
                    Page = "";
                    // ReplaceVelbeVio turns the tag into XML that XmlHelper can read; labelindex
                    // is an out value that this method never reads.
                    Base.Xml.XmlHelper xh = new Base.Xml.XmlHelper("", CmsHtml.Html.ReplaceVelbeVio(out labelindex, hl.LabelString));
                    labcontent = xh.GetAttributeValue("velbevio", "id");
                    xh.Dispose();
                    //判断此区块编号是不是数字
                    if (Base.Fun.fun.pnumeric(labcontent))
                    {
                        // Only numeric ids get here, so the file name is always Html_<digits>.yq.
                        content = Base.IO.File.ReadFile(YQTemDepth + "Template/Velbevio_Tem/Html_" + labcontent + ".yq");//读取Template文件夹中文本
                        // Save mode: UpdateList writes list and style-module relationship rows
                        // under listid and fills Page as it recurses through the template's
                        // content.
                        this.UpdateList(listid, YQTemDepth, html, content, ref Page, true);//修改区块
                        // Type "0" row linking this block to the template, carrying the page
                        // numbers found with the outer commas trimmed, for example "3,7," becomes
                        // "3,7".
                        Web.Model.Admin.Tem.Relationship mtc = new Web.Model.Admin.Tem.Relationship(listid, labcontent, "0", Page.Trim(new char[] { ',' }));
                        // Update returning 0 affected rows is read as no row yet, so the row is
                        // inserted instead; repeat saves therefore update rather than duplicate.
                        if (this.RsBLL.Update(mtc) == 0)
                        {
                            //首次模板中区块创建
                            this.RsBLL.Insert(mtc);
                        }
                    }
                }
                // A second save-mode pass over the block's own markup. Page is not reset before
                // it, so it starts with whatever the last template tag left, and the result is not
                // stored.
                this.UpdateList(listid, YQTemDepth, html, Content, ref Page, true);//修改区块
                html.Dispose();
            }
            //销毁当前模板的区块的已读标识
            this.RsBLL.DeleteIsReadTrue(listid);
        }

        /// <summary>
        /// 修改样式模块
        /// </summary>
        /// <param name="LabelContent">标签节点内容</param>
        /// <param name="StyleModuleID">样式模块编号</param>
        /// <returns></returns>
        public string UpdateStyleModule(string LabelContent, string StyleModuleID)
        {
            // Checks a style module's markup without saving anything. The result holds at most one
            // kind of message: self-references first, then missing extended-style IDs, then
            // missing style-module IDs. It is empty when all checks pass.
            StringBuilder strtext = new StringBuilder();
            string content="";
            string YQTemDepth = Base.Fun.Management.RealDirectory();//本程序物理路径
            CmsHtml.Html html = new CmsHtml.Html();//默认Html类
            // Filled by UpdateList with every style module ID it meets, including those read from
            // StyleModule_<id>.yq files and BasicTem ids.
            List<string> StyleModuleListID = new List<string>();
            // Filled by UpdateList with every numeric list style attribute, which is treated as an
            // extended-style ID.
            List<string> SpreadListID = new List<string>();
            // Receives "type|id" keys that UpdateList found referencing themselves from a deeper
            // level.
            List<string> RepeatStyle = new List<string>();
            Dictionary<string, List<int>> RepeatList = new Dictionary<string, List<int>>();
            // Seeds the module being edited at depth 0. If the scanned markup reaches
            // stylemoduleid=<StyleModuleID> at depth 1 or deeper, the key already exists without
            // that depth and a repeat "1|<StyleModuleID>" is recorded.
            RepeatList.Add("1|"+StyleModuleID, new List<int>() { 0 });
            Web.BLL.Admin.Tem.ListSpread SpBll = new Web.BLL.Admin.Tem.ListSpread();
            List<Web.Model.Admin.Tem.ListSpread> ListSpreads = SpBll.ReadStyleModelList(StyleModuleID);
            foreach (Web.Model.Admin.Tem.ListSpread Item in ListSpreads)
            {
                // Every extended style that points at this module is seeded the same way under
                // "0|", so a nested list using any of them also counts as a loop back to this
                // module.
                RepeatList.Add("0|" + Item.Id, new List<int>() { 0 });
            }
            // Check mode with RepeatReturn true: a level stops scanning as soon as it records a
            // repeat, while outer levels keep scanning their remaining tags. The returned plugin
            // text is discarded here.
            this.UpdateList(null,YQTemDepth,html,LabelContent,ref content,false,ref StyleModuleListID, ref SpreadListID, true, ref RepeatStyle, RepeatList, 0);
            html.Dispose();

            Web.BLL.Admin.Tem.ListSpread spreadbll;
            Web.Model.Admin.Tem.ListSpread spreadmodel;
            Web.BLL.Admin.Tem.StyleModule stylemodulebll;
            Web.Model.Admin.Tem.StyleModule stylemodulemodel;
            foreach (string Rstyle in RepeatStyle)
            {
                // The first character is the kind prefix UpdateList wrote: 0 = extended style, 1 =
                // list style module, 2 = BasicTem style module. Substring(2) strips "x|" to leave
                // the ID.
                switch (Rstyle.Substring(0, 1))
                {
                    case "0":
                        spreadbll = new Web.BLL.Admin.Tem.ListSpread();
                        // For an extended style the message names the style module it points to,
                        // so the spread is read first and then its StyleModuleId is looked up.
                        spreadmodel = spreadbll.Read(Rstyle.Substring(2));
                        if (spreadmodel != null)
                        {
                            stylemodulebll = new Web.BLL.Admin.Tem.StyleModule();
                            stylemodulemodel = stylemodulebll.Read(spreadmodel.StyleModuleId);
                            if (stylemodulemodel != null)
                            {
                                // Each repeat adds one message array built from language-keyed
                                // text; a spread whose record or style module is missing is
                                // skipped silently.
                                strtext.Append("['0','" + Web.Language.Language.getKeyValue("以下信息出现自己调用自己，请检查：") + "<br/>" +
                                    "<ul><li>【" + Web.Language.Language.getKeyValue("扩展") + "】" + (string.IsNullOrEmpty(spreadmodel.CssName) ? "" : "{" + spreadmodel.CssName + "}") +
                                        stylemodulemodel.Title + "<li></ul>','',0]");
                            }
                        }
                        break;
                    case "1":
                    // List style modules and BasicTem modules are both stored as style modules, so
                    // they share one lookup.
                    case "2":
                        stylemodulebll = new Web.BLL.Admin.Tem.StyleModule();
                        stylemodulemodel = stylemodulebll.Read(Rstyle.Substring(2));
                        if (stylemodulemodel != null)
                        {
                            strtext.Append("['0','" + Web.Language.Language.getKeyValue("以下信息出现自己调用自己，请检查：") + "<br/>" +
                            "<ul><li>【" + Web.Language.Language.getKeyValue("样式") + "】" + stylemodulemodel.Title + "<li></ul>','',0]");
                        }
                        break;
                }
            }
            // The existence checks run only when no repeats were reported, so a loop message is
            // never mixed with missing-ID messages.
            if (strtext.Length == 0)
            {
                //判断是不是有子区块关系ID
                foreach (string Item in SpreadListID)
                {
                    if (!SpBll.ReadIDIsExist(Item))
                    {
                        // strtext serves as a scratch list of missing IDs here, for example
                        // "12,15,".
                        strtext.Append(Item + ",");
                    }
                }
                if (strtext.Length > 0)
                {
                    string ids = strtext.ToString().TrimEnd(new char[] { ',' });
                    // The scratch ID list is cleared and replaced by a single message that embeds
                    // the IDs with the trailing comma removed.
                    strtext.Remove(0, strtext.Length);
                    strtext.Append("['0','" + Web.Language.Language.getKeyValue("以下扩展样式ID信息不存在，请检查：") + "<br/>" + ids + "','',0]");
                }
            }
            if (strtext.Length == 0)
            {
                // Same pattern as the spread check, run only when neither earlier check produced
                // text.
                stylemodulebll = new Web.BLL.Admin.Tem.StyleModule();
                //判断是不是有样式关系ID
                foreach (string Item in StyleModuleListID)
                {
                    if (!stylemodulebll.ReadIDIsExist(Item))
                    {
                        strtext.Append(Item + ",");
                    }
                }
                if (strtext.Length > 0)
                {
                    string ids = strtext.ToString().TrimEnd(new char[] { ',' });
                    strtext.Remove(0, strtext.Length);
                    strtext.Append("['0','" + Web.Language.Language.getKeyValue("以下引用的样式模块ID信息不存在，请检查：") + "<br/>" + ids + "','',0]");
                }
            }

            return strtext.ToString();
        }

        /// <summary>
        /// 修改模板
        /// </summary>
        /// <param name="ListID">模板区块编号</param>
        /// <param name="TemID">模板编号</param>
        public string UpdateTem(string ListID, string TemID)
        {
            // Checks a saved template's markup without writing relationship rows, stores its page
            // numbers, and returns either an InstallPlus script, a message array or an empty
            // string.
            string strtext="";//提示内容
            string Page="";//模板编号
            String YQTemDepth = Base.Fun.Management.RealDirectory();//本程序物理路径
            String content = "";
            // A non-numeric TemID leaves content empty, so UpdateList finds no tags and every list
            // stays empty.
            if (Base.Fun.fun.pnumeric(TemID))
            {
                content = Base.IO.File.ReadFile(YQTemDepth + "Template/Velbevio_Tem/Html_" + TemID + ".yq");//读取Template文件夹中文本
            }
            CmsHtml.Html html = new CmsHtml.Html();//默认Html类
            List<string> temlistid=new List<string>();//样式模块编号
            List<string> styleidlist = new List<string>();//重复调用的样式
            List<string> stylemodulelist = new List<string>();//扩展样式编号
            // Arguments line up by position: temlistid receives style module IDs, stylemodulelist
            // receives extended-style IDs, styleidlist receives repeats. The return value is the
            // comma-joined plugin names that are neither system plugins nor registered.
            string listid = this.UpdateList(ListID,YQTemDepth,html,content,ref Page,false,ref temlistid,ref stylemodulelist,true,ref styleidlist,new Dictionary<string,List<int>>(),0);
            html.Dispose();
            // For example "abc,def," becomes "abc,def".
            listid = listid.Trim(new char[] { ',' });
            // The stored page string is read before Update_Page overwrites it, so it can be
            // compared with the newly collected Page.
            string readpage = this.RsBLL.Read_Page(TemID);
            int rpage = this.RsBLL.Update_Page(TemID, Page.Trim(new char[] { ',' }));
            // When the page update touched a row, CSS is regenerated through List.CreateCss. TemID
            // is passed only when readpage differs from Page, and an empty string is passed
            // otherwise.
            if (rpage > 0)
            {
                List.CreateCss(stylemodulelist, temlistid, readpage.Equals(Page) ? "" : TemID, listid);
            }
            else if (string.IsNullOrEmpty(listid) == false)
            {
                // When no row was touched and unknown plugins were found, the caller gets a script
                // that calls InstallPlus with those names, and the ID checks below are skipped.
                strtext = "<script type=\"text/javascript\">InstallPlus('" + listid + "');</script>";
            }
            if (string.IsNullOrEmpty(strtext))
            {
                //判断是不是有扩展样式ID
                Web.BLL.Admin.Tem.ListSpread sffbll = new Web.BLL.Admin.Tem.ListSpread();
                // stylemodulelist holds extended-style IDs here because of the argument order at
                // the UpdateList call.
                foreach (string Item in stylemodulelist)
                {
                    if (!sffbll.ReadIDIsExist(Item))
                    {
                        // strtext collects the missing IDs, for example "4,9,", and is turned into
                        // one message below.
                        strtext += Item + ",";
                    }
                }
                if(string.IsNullOrEmpty(strtext)==false){
                    strtext = "['0','" + Web.Language.Language.getKeyValue("以下扩展样式ID信息不存在，请检查：") + "<br/>" + strtext.TrimEnd(new char[] { ',' }) + "','',0]";
                }
            }
            if (string.IsNullOrEmpty(strtext))
            {
                //判断是不是有样式关系ID
                Web.BLL.Admin.Tem.StyleModule styif = new Web.BLL.Admin.Tem.StyleModule();
                // temlistid holds style module IDs here, checked only when no earlier result
                // exists.
                foreach (string Item in temlistid)
                {
                    if (!styif.ReadIDIsExist(Item))
                    {
                        strtext += Item + ",";
                    }
                }
                if (string.IsNullOrEmpty(strtext) == false)
                {
                    strtext = "['0','" + Web.Language.Language.getKeyValue("以下引用的样式模块ID信息不存在，请检查：") + "<br/>" + strtext.TrimEnd(new char[] { ',' }) + "','',0]";
                }
            }
            return strtext;
        }

        /// <summary>
        /// 方案删除前的验证，提示使用
        /// </summary>
        /// <param name="ClassID">分类编号</param>
        /// <returns>分类下的区块在模板中有引用</returns>
        public static string DelClassView(string ClassID)
        {
            // Result is empty when the class has no referenced blocks or extended styles, and a
            // Dialog.confirm script otherwise.
            string htmltext = "";
            StringBuilder strtext = new StringBuilder();
            Web.BLL.Admin.Tem.Relationship bll = new Web.BLL.Admin.Tem.Relationship();
            List<Web.Model.Admin.Tem.RelationshipListModel> Listvalic = bll.ReadList_Class(ClassID);
            if (Listvalic.Count > 0)
            {
                int listcount = Listvalic.Count;
                strtext.Append("<div><b>" + Web.Language.Language.getKeyValue("模板下区块在以下模板中引用") + "：</b></div>");
                string classid = "";
                int i = 0;
                foreach (Web.Model.Admin.Tem.RelationshipListModel Item in Listvalic)
                {
                    // Rows are grouped into one fieldset per TemName by comparing with the
                    // previous row only, so rows sharing a TemName must arrive next to each other.
                    // Interleaved rows such as A, B, A would give three fieldsets.
                    if (!classid.Equals(Item.TemName))
                    {
                        // The first group has nothing open yet; later groups close the previous
                        // list before opening their own.
                        if (!string.IsNullOrEmpty(classid))
                        {
                            strtext.Append("</ol></fieldset>");
                        }
                        strtext.Append("<fieldset style='padding: 0px;margin:5px'><legend>"+Item.ClassName + "：" + Item.ListName + "&nbsp;->>&nbsp;" + Item.TemName + "</legend><ol style='margin-top: 0px;'>");
                        classid = Item.TemName;
                    }
                    // Template names go through NoSql and htmltojavascriptNoD before being placed
                    // inside the script's double-quoted string.
                    strtext.Append("<li>" + Base.Fun.JScript.htmltojavascriptNoD(Base.Fun.fun.NoSql(Item.MbClassName)) + "&nbsp;—>>&nbsp;" + Base.Fun.JScript.htmltojavascriptNoD(Base.Fun.fun.NoSql(Item.MbListName)) + "</li>");
                    // Closes the last group after the final row. For 3 rows this happens when i is
                    // 2, since 2 + 1 equals 3.
                    if ((i + 1).Equals(listcount))
                    {
                        strtext.Append("</ol></fieldset>");
                    }
                    i++;
                }
            }
            // Same grouping as above, keyed on StyleName, with CssName shown in brackets when
            // present.
            List<Web.Model.Admin.Tem.RelationshipListModelPr> Stylevalic = bll.ReadList_Class_Pe(ClassID);
            if (Stylevalic.Count > 0)
            {
                int stylecount = Stylevalic.Count;
                strtext.Append("<div><b>" + Web.Language.Language.getKeyValue("扩展样式在以下模板中有引用") + "：</b></div>");
                string stylename = "";
                int i = 0;
                foreach (Web.Model.Admin.Tem.RelationshipListModelPr Item in Stylevalic)
                {
                    if (!stylename.Equals(Item.StyleName))
                    {
                        if (!string.IsNullOrEmpty(stylename))
                        {
                            strtext.Append("</ol></fieldset>");
                        }
                        strtext.Append("<fieldset style='padding: 0px;margin:5px'><legend>" + Item.ClassName + "：" + Item.ListName + "&nbsp;->>&nbsp;" + Item.StyleName + (string.IsNullOrEmpty(Item.CssName) ? "" : "【" + Item.CssName + "】") + "</legend><ol style='margin-top: 0px;'>");
                        stylename = Item.StyleName;
                    }
                    strtext.Append("<li>" + Base.Fun.JScript.htmltojavascriptNoD(Base.Fun.fun.NoSql(Item.MbClassName)) + "&nbsp;—>>&nbsp;" + Base.Fun.JScript.htmltojavascriptNoD(Base.Fun.fun.NoSql(Item.MbListName)) + "</li>");
                    if ((i + 1).Equals(stylecount))
                    {
                        strtext.Append("</ol></fieldset>");
                    }
                    i++;
                }
            }
            if (strtext.Length > 0)
            {
                // Confirming posts action=del for this class to Tem/Class/Del.aspx and reloads the
                // grid with the script that GridReload.flexReload returns for "flex1".
                htmltext += "<script type=\"text/javascript\">Dialog.confirm(\"<div style='height:200px;overflow-y:auto;overflow-x:hidden'>" + strtext.ToString() + "</div>\", function(){AjaxFun('Tem/Class/Del.aspx','action=del&id=" + ClassID + "','',function(){" + VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", false) + "});}, null, 550, 220, '" + Web.Language.Language.getKeyValue("删除") + "', '" + Web.Language.Language.getKeyValue("取消") + "');</script>";
            }
            return htmltext;
        }

        /// <summary>
        /// 区块删除前的验证，提示使用
        /// </summary>
        /// <param name="ListID">区块编号</param>
        /// <returns>区块在模板中有引用</returns>
        public static string DelListView(string ListID)
        {
            // Same structure as DelClassView, but reads relationships by block ID and leaves the
            // class name out of the legends.
            string htmltext = "";
            StringBuilder strtext = new StringBuilder();
            Web.BLL.Admin.Tem.Relationship bll = new Web.BLL.Admin.Tem.Relationship();
            // Rows must be adjacent by TemName for the fieldset grouping below to give one group
            // per template.
            List<Web.Model.Admin.Tem.RelationshipListModel> Listvalic = bll.ReadList_List(ListID);
            if (Listvalic.Count > 0)
            {
                int listcount = Listvalic.Count;
                strtext.Append("<div><b>" + Web.Language.Language.getKeyValue("模板下区块在以下模板中引用") + "：</b></div>");
                string classid = "";
                int i = 0;
                foreach (Web.Model.Admin.Tem.RelationshipListModel Item in Listvalic)
                {
                    if (!classid.Equals(Item.TemName))
                    {
                        if (!string.IsNullOrEmpty(classid))
                        {
                            strtext.Append("</ol></fieldset>");
                        }
                        strtext.Append("<fieldset style='padding: 0px;margin:5px'><legend>" + Item.ListName + "&nbsp;->>&nbsp;" + Item.TemName + "</legend><ol style='margin-top: 0px;'>");
                        classid = Item.TemName;
                    }
                    strtext.Append("<li>" + Base.Fun.JScript.htmltojavascriptNoD(Base.Fun.fun.NoSql(Item.MbClassName)) + "&nbsp;—>>&nbsp;" + Base.Fun.JScript.htmltojavascriptNoD(Base.Fun.fun.NoSql(Item.MbListName)) + "</li>");
                    if ((i + 1).Equals(listcount))
                    {
                        strtext.Append("</ol></fieldset>");
                    }
                    i++;
                }
            }
            // Extended styles referencing this block, grouped by StyleName the same way.
            List<Web.Model.Admin.Tem.RelationshipListModelPr> Stylevalic = bll.ReadList_List_Pe(ListID);
            if (Stylevalic.Count > 0)
            {
                int stylecount = Stylevalic.Count;
                strtext.Append("<div><b>" + Web.Language.Language.getKeyValue("扩展样式在以下模板中有引用") + "：</b></div>");
                string stylename = "";
                int i = 0;
                foreach (Web.Model.Admin.Tem.RelationshipListModelPr Item in Stylevalic)
                {
                    if (!stylename.Equals(Item.StyleName))
                    {
                        if (!string.IsNullOrEmpty(stylename))
                        {
                            strtext.Append("</ol></fieldset>");
                        }
                        strtext.Append("<fieldset style='padding: 0px;margin:5px'><legend>" + Item.ListName + "&nbsp;->>&nbsp;" + Item.StyleName + (string.IsNullOrEmpty(Item.CssName) ? "" : "【" + Item.CssName + "】") + "</legend><ol style='margin-top: 0px;'>");
                        stylename = Item.StyleName;
                    }
                    strtext.Append("<li>" + Base.Fun.JScript.htmltojavascriptNoD(Base.Fun.fun.NoSql(Item.MbClassName)) + "&nbsp;—>>&nbsp;" + Base.Fun.JScript.htmltojavascriptNoD(Base.Fun.fun.NoSql(Item.MbListName)) + "</li>");
                    if ((i + 1).Equals(stylecount))
                    {
                        strtext.Append("</ol></fieldset>");
                    }
                    i++;
                }
            }
            if (strtext.Length > 0)
            {
                // Confirming posts the delete for this block to Tem/List/Del.aspx and then reloads
                // the grid.
                htmltext += "<script type=\"text/javascript\">Dialog.confirm(\"<div style='height:200px;overflow-y:auto;overflow-x:hidden'>" + strtext.ToString() + "</div>\", function(){AjaxFun('Tem/List/Del.aspx','action=del&id=" + ListID + "','',function(){" + VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", false) + "});}, null,550, 220, '" + Web.Language.Language.getKeyValue("删除") + "', '" + Web.Language.Language.getKeyValue("取消") + "');</script>";
            }
            return htmltext;
        }

        /// <summary>
        /// 模板创建页面数据
        /// </summary>
        /// <param name="TemID"></param>
        /// <returns></returns>
        public static List<Web.Model.Admin.Tem.RelationshipLinkList> TemCreateListData(string TemID)
        {
            // Thin pass-through to the BLL with no checks of its own.
            Web.BLL.Admin.Tem.Relationship bll = new Web.BLL.Admin.Tem.Relationship();
            return bll.TemCreateListData(TemID);
        }

        /// <summary>
        /// 数据库模板修改、数据整理页面数据
        /// </summary>
        /// <param name="TemID"></param>
        /// <returns></returns>
        public static List<Web.Model.Admin.Tem.RelationshipLinkList> TemViewData(string TemID)
        {
            // TemView builds its list from this data.
            Web.BLL.Admin.Tem.Relationship bll = new Web.BLL.Admin.Tem.Relationship();
            return bll.TemViewData(TemID);
        }

        /// <summary>
        /// 数据库模板修改、数据整理页面、使用情况
        /// </summary>
        /// <param name="TemID">模板编号</param>
        /// <param name="TemListID">模板中调用列表的列表ID</param>
        /// <returns>在以下模板中有引用</returns>
        public static string TemView(string TemID, string TemListID)
        {
            // Lists every block that references the template and marks the row whose ListID equals
            // TemListID. TemListID must not be null when rows exist, because Equals is called on
            // it. The result is empty when there are no rows.
            StringBuilder stxt = new StringBuilder();
            String temp = "";
            List<Web.Model.Admin.Tem.RelationshipLinkList> ListValic = TemViewData(TemID);
            if (ListValic.Count > 0)
            {
                stxt.Append("<b>" + Web.Language.Language.getKeyValue("在以下模板中有引用") + "：</b><ol>");
                bool equals = false;
                bool exists = false;
                foreach (Web.Model.Admin.Tem.RelationshipLinkList Item in ListValic)
                {
                    // equals marks a row with the red tick; exists stays true once any row
                    // matched.
                    equals = TemListID.Equals(Item.ListID);
                    if (equals && exists == false)
                    {
                        exists = true;
                    }
                    stxt.Append("<li>" + Base.Fun.fun.NoSql(Item.ClassName) + "&nbsp;—>>&nbsp;" + Base.Fun.fun.NoSql(Item.ListName) + (equals ? "&nbsp;&nbsp;&nbsp;&nbsp;<font color=red><b>√</b></font>" : "") + "</li>");
                }
                stxt.Append("</ol>");
                // When no referencing row is TemListID itself, the block's own class and title are
                // placed before the list with a tick.
                if (exists == false)
                {
                    //不存在时显示区块所属模板
                    Web.BLL.Admin.Tem.List listbll = new Web.BLL.Admin.Tem.List();
                    Web.Model.Admin.Tem.List listmodel=listbll.Read(TemListID);
                    if(listmodel!=null){
                        Web.BLL.Admin.Tem.Class classbll = new Web.BLL.Admin.Tem.Class();
                        // Only the first class returned is used; a missing block or an empty class
                        // list adds nothing.
                        List<Web.Model.Admin.Tem.Class> classmodel=classbll.Read(listmodel.Classid);
                        if (classmodel.Count > 0)
                        {
                            temp = "<b>" + Web.Language.Language.getKeyValue("区块所属模板") + "：</b>" + "<br/>" +
                            "&nbsp;&nbsp;&nbsp;&nbsp;" + classmodel[0].Title + " —>> " + listmodel.Title + "&nbsp;&nbsp;&nbsp;&nbsp;<font color=red><b>√</b></font><br/><br/>";
                        }
                    }
                }
            }
            return temp + stxt.ToString();
        }

        /// <summary>
        /// 数据库模板删除前的验证，提示使用
        /// </summary>
        /// <param name="TemID"></param>
        /// <param name="TemListID"></param>
        /// <returns>
        /// 模板在以下模块中调用
        /// </returns>
        public static string DelTemView(string TemID, string TemListID)
        {
            // An empty TemView result means no references, and then an empty string is returned.
            string strval = TemView(TemID, TemListID);
            StringBuilder txt = new StringBuilder();
            if (string.IsNullOrEmpty(strval) == false)
            {
                txt.Append("<script type=\"text/javascript\">Dialog.confirm(\"");
                // The whole list HTML goes through htmltojavascriptNoD because it is embedded
                // inside the script's double-quoted string.
                txt.Append("<div style='height:130px;overflow-y:auto;overflow-x:hidden'>" + Base.Fun.JScript.htmltojavascriptNoD(strval));
                txt.Append("</div>\", function(){AjaxFun('Tem/Tem/Del.aspx','action=del&id=" + TemID + "','',function(){" + VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", false) + "});}, null, 500, 150, '" + Web.Language.Language.getKeyValue("删除") + "', '" + Web.Language.Language.getKeyValue("取消") + "');</script>");
            }
            return txt.ToString();
        }

        /// <summary>
        /// 模板删除
        /// </summary>
        /// <param name="TemID"></param>
        public static void DelTem(string TemID)
        {
            // Commas are removed before the numeric test, so "3,5" passes as an ID list, while an
            // empty string or "3,a" deletes nothing. Type "0" matches the rows Update writes for
            // templates.
            if (string.IsNullOrEmpty(TemID) == false && Base.Fun.fun.pnumeric(TemID.Replace(",", "")))
            {
                Web.BLL.Admin.Tem.Relationship bll = new Web.BLL.Admin.Tem.Relationship();
                bll.Delete(TemID, "0");
            }
        }

        /// <summary>
        /// 列表创建页面数据
        /// </summary>
        /// <param name="SpreadID"></param>
        /// <returns></returns>
        public static List<Web.Model.Admin.Tem.RelationshipLinkList> ListSpreadCreateListData(string SpreadID)
        {
            // Thin pass-through to the BLL.
            Web.BLL.Admin.Tem.Relationship bll = new Web.BLL.Admin.Tem.Relationship();
            return bll.ListSpreadCreateListData(SpreadID);
        }

        /// <summary>
        /// 列表修改、数据整理页面数据
        /// </summary>
        /// <param name="SpreadID"></param>
        /// <returns></returns>
        public static List<Web.Model.Admin.Tem.RelationshipLinkList> ListSpreadViewData(string SpreadID)
        {
            // ListSpreadView builds its list from this data.
            Web.BLL.Admin.Tem.Relationship bll = new Web.BLL.Admin.Tem.Relationship();
            return bll.ListSpreadViewData(SpreadID);
        }

        /// <summary>
        /// 列表修改、数据整理页面、引用情况
        /// </summary>
        /// <param name="SpreadID"></param>
        /// <param name="SpListID"></param>
        /// <returns></returns>
        public static string ListSpreadView(string SpreadID, string SpListID)
        {
            // Same as TemView without the fallback: rows whose ListID equals SpListID get a tick,
            // and SpListID must be non-null when rows exist.
            StringBuilder stxt = new StringBuilder();
            List<Web.Model.Admin.Tem.RelationshipLinkList> ListValic = ListSpreadViewData(SpreadID);
            if (ListValic.Count > 0)
            {
                stxt.Append("<b>" + Web.Language.Language.getKeyValue("在以下模板中有引用") + "：</b><ol>");
                foreach (Web.Model.Admin.Tem.RelationshipLinkList Item in ListValic)
                {
                    stxt.Append("<li>" + Base.Fun.fun.NoSql(Item.ClassName) + "&nbsp;—>>&nbsp;" + Base.Fun.fun.NoSql(Item.ListName) + (SpListID.Equals(Item.ListID) ? "&nbsp;&nbsp;&nbsp;&nbsp;<font color=red><b>√</b></font>" : "") + "</li>");
                }
                stxt.Append("</ol>");
            }
            return stxt.ToString();
        }

        /// <summary>
        /// 扩展样式删除前的验证，提示使用
        /// </summary>
        /// <param name="SpreadID"></param>
        /// <param name="SpListID"></param>
        /// <returns></returns>
        public static string DelListSpreadView(string SpreadID, string SpListID)
        {
            // Returns a confirm script only when ListSpreadView found references, and an empty
            // string otherwise.
            string strval = ListSpreadView(SpreadID, SpListID);
            StringBuilder txt = new StringBuilder();
            if (string.IsNullOrEmpty(strval) == false)
            {
                txt.Append("<script type=\"text/javascript\">Dialog.confirm(\"");
                txt.Append("<div style='height:130px;overflow-y:auto;overflow-x:hidden'>" + Base.Fun.JScript.htmltojavascriptNoD(strval));
                txt.Append("</div>\", function(){AjaxFun('Tem/Spread/Del.aspx','action=del&id=" + SpreadID + "','',function(){" + VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", false) + "});}, null, 500, 150, '" + Web.Language.Language.getKeyValue("删除") + "', '" + Web.Language.Language.getKeyValue("取消") + "');</script>");
            }
            return txt.ToString();
        }

        /// <summary>
        /// 扩展样式删除
        /// </summary>
        /// <param name="SpreadID"></param>
        public static void DelListSpread(string SpreadID)
        {
            // Same comma-stripped numeric guard as DelTem, deleting rows of type "1", the kind
            // UpdateList writes for extended styles.
            if (string.IsNullOrEmpty(SpreadID) == false && Base.Fun.fun.pnumeric(SpreadID.Replace(",", "")))
            {
                Web.BLL.Admin.Tem.Relationship bll = new Web.BLL.Admin.Tem.Relationship();
                bll.Delete(SpreadID, "1");
            }
        }

        /// <summary>
        /// 样式创建页面数据
        /// </summary>
        /// <param name="StyleModuleID"></param>
        /// <returns></returns>
        public static List<Web.Model.Admin.Tem.RelationshipLinkList> StyleModuleCreateListData(string StyleModuleID)
        {
            // Thin pass-through to the BLL.
            Web.BLL.Admin.Tem.Relationship bll = new Web.BLL.Admin.Tem.Relationship();
            return bll.StyleModuleCreateListData(StyleModuleID);
        }

        /// <summary>
        /// 样式修改、数据整理页面数据
        /// </summary>
        /// <param name="StyleModuleID"></param>
        /// <returns></returns>
        public static List<Web.Model.Admin.Tem.RelationshipLinkList> StyleModuleViewData(string StyleModuleID)
        {
            // StyleModuleView builds its list from this data.
            Web.BLL.Admin.Tem.Relationship bll = new Web.BLL.Admin.Tem.Relationship();
            return bll.StyleModuleViewData(StyleModuleID);
        }

        /// <summary>
        /// 样式修改、数据整理页面、引用情况
        /// </summary>
        /// <param name="StyleModuleID"></param>
        /// <returns></returns>
        public static string StyleModuleView(string StyleModuleID)
        {
            // Plain list of referencing blocks with no tick or fallback.
            StringBuilder stxt = new StringBuilder();
            List<Web.Model.Admin.Tem.RelationshipLinkList> ListValic = StyleModuleViewData(StyleModuleID);
            if (ListValic.Count > 0)
            {
                stxt.Append("<b>" + Web.Language.Language.getKeyValue("在以下模板中有引用") + "：</b><ol>");
                foreach (Web.Model.Admin.Tem.RelationshipLinkList Item in ListValic)
                {
                    stxt.Append("<li>" + Base.Fun.fun.NoSql(Item.ClassName) + "&nbsp;—>>&nbsp;" + Base.Fun.fun.NoSql(Item.ListName) + "</li>");
                }
                stxt.Append("</ol>");
            }
            return stxt.ToString();
        }

        /// <summary>
        /// 样式删除前的验证，提示使用
        /// </summary>
        /// <param name="StyleModuleID"></param>
        /// <returns></returns>
        public static string DelStyleModuleView(string StyleModuleID)
        {
            // Returns a confirm script that posts to Tem/StyleModule/Del.aspx when references
            // exist.
            string strval = StyleModuleView(StyleModuleID);
            StringBuilder txt = new StringBuilder();
            if (string.IsNullOrEmpty(strval) == false)
            {
                txt.Append("<script type=\"text/javascript\">Dialog.confirm(\"");
                txt.Append("<div style='height:130px;overflow-y:auto;overflow-x:hidden'>" + Base.Fun.JScript.htmltojavascriptNoD(strval));
                txt.Append("</div>\", function(){AjaxFun('Tem/StyleModule/Del.aspx','action=del&id=" + StyleModuleID + "','',function(){" + VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", false) + "});}, null, 500, 150, '" + Web.Language.Language.getKeyValue("删除") + "', '" + Web.Language.Language.getKeyValue("取消") + "');</script>");
            }
            return txt.ToString();
        }

        /// <summary>
        /// 样式删除
        /// </summary>
        /// <param name="StyleModuleID"></param>
        public static void DelStyleModule(string StyleModuleID)
        {
            // Same comma-stripped numeric guard; unlike the other deletes, this one goes through
            // DeleteStyleModule and passes no type code.
            if (string.IsNullOrEmpty(StyleModuleID) == false && Base.Fun.fun.pnumeric(StyleModuleID.Replace(",", "")))
            {
                Web.BLL.Admin.Tem.Relationship bll = new Web.BLL.Admin.Tem.Relationship();
                bll.DeleteStyleModule(StyleModuleID);
            }
        }

        /// <summary>
        /// 修改列表的
        /// </summary>
        /// <param name="ListID">模板区块ID</param>
        /// <param name="YQTemDepth">本程序物理路径</param>
        /// <param name="html">Html类</param>
        /// <param name="Content">分析的Html文本</param>
        /// <param name="Page">返回模板编号</param>
        private void UpdateList(string ListID, string YQTemDepth, CmsHtml.Html html, string Content, ref string Page, bool save)
        {
            // Convenience overload for save passes: it gives fresh ID lists, an empty RepeatList,
            // depth 0 and RepeatReturn false, so repeats never stop the scan. Only Page comes back
            // to the caller; the lists and the plugin text are discarded.
            List<string> temlistid = new List<string>();
            List<string> styleidlist = new List<string>();
            List<string> stylemodulelist = new List<string>();
            int runtime = 0;

            // The arguments go in by position: styleidlist fills SpreadListID and stylemodulelist
            // fills RepeatStyle.
            this.UpdateList(ListID, YQTemDepth, html, Content, ref Page, save, ref temlistid, ref styleidlist, false, ref stylemodulelist, new Dictionary<string, List<int>>(), runtime);

        }

        /// <summary>
        /// 修改列表的
        /// </summary>
        /// <param name="listid">模板区块ID</param>
        /// <param name="YQTemDepth">本程序物理路径</param>
        /// <param name="html">Html类</param>
        /// <param name="Content">分析的Html文本</param>
        /// <param name="Page">返回模板编号</param>
        private string UpdateList(string listid, string YQTemDepth, CmsHtml.Html html, string Content, ref string Page,
            bool save, ref List<string> StyleModuleListID, ref List<string> SpreadListID, bool RepeatReturn, ref List<string> RepeatStyle, Dictionary<string, List<int>> RepeatList, int RunTime)
        {
            // Recursive depth cap: at depth 51 the call returns "" at once, so a self-referencing
            // style chain that is not stopped by RepeatReturn ends there and adds no plugin names
            // from deeper levels.
            if (RunTime > 50) { return ""; }//递归执行
            // Accumulates the result: names of missing plugins from this level and every nested
            // call, each followed by a comma.
            StringBuilder listtext = new StringBuilder();
            // Reused buffer that holds the six concatenated style-module files before each
            // recursive call.
            StringBuilder strContent = new StringBuilder();
            String sycmstype = "";
            String styleid = "";
            String styleModuleid = "";
            String page = "";
            int labelindex = 0;//标签数

            //<plus></plus>
            List<CmsHtml.HtmlLabel> ListArray = html.GetHtmlArrayNoReplace(Content, "plus", 15);
            Web.BLL.Admin.Plus.Management plusbll = new Web.BLL.Admin.Plus.Management();
            Base.Xml.XmlHelper xh;
            foreach (CmsHtml.HtmlLabel hl in ListArray)
            {
                xh = new Base.Xml.XmlHelper("", CmsHtml.Html.ReplaceVelbeVio(out labelindex, hl.LabelString));
                string PluginID = xh.GetAttributeValue("velbevio", "plusname").ToLower();//获取并判断有没有此插件
                // A name is reported only when it is non-empty, not a system plugin and unknown to
                // plusbll, for example "abc" becomes "abc,".
                if (string.IsNullOrEmpty(PluginID) == false && Web.UI.Admin.Plus.Management.IsSysPlus(PluginID) == false && plusbll.ExistPlusID(PluginID) == false)
                {
                    listtext.Append(PluginID + ",");
                }
                int len = xh.GetNodeLength("velbevio");//总共有多少
                for (int i = 0; i < len; i++)
                {
                    // Only the first item whose value attribute is pagestyle, in any letter case,
                    // is used; both branches break, so later pagestyle items are ignored.
                    if (xh.GetAttributeValue("velbevio/item", i, "value").Equals("pagestyle", StringComparison.CurrentCultureIgnoreCase))
                    {
                        page = xh.GetValue("velbevio/item", i);
                        // The ",Page," wrapping makes Contains match whole entries only. With Page
                        // "3,17," the text ",3,17,," contains ",17," but not ",7,", so 7 would
                        // still be added.
                        if (string.IsNullOrEmpty(page) || Base.Fun.fun.pnumeric(page) == false || (("," + Page + ",").Contains("," + page + ",")))
                        {
                            break;
                        }
                        Page += page + ",";
                        break;
                    }
                }
                xh.Dispose();
            }
            //<list></list>
            List<CmsHtml.HtmlLabel> ListArrays = html.GetHtmlArrayNoReplace(Content, "list", 15);//读取处理后的Html的list标签
            foreach (CmsHtml.HtmlLabel hl in ListArrays)
            {
                Base.Xml.XmlHelper xha = new Base.Xml.XmlHelper("", CmsHtml.Html.ReplaceVelbeVio(out labelindex, hl.LabelString));
                sycmstype = xha.GetAttributeValue("velbevio", "style");
                styleid = xha.GetAttributeValue("velbevio", "stylemoduleid");
                page = xha.GetAttributeValue("velbevio", "page");
                styleModuleid = "";
                if (string.IsNullOrEmpty(page) == false)
                {
                    // The ID pulled from the page attribute with the "Style" pattern is added to
                    // Page once, if numeric.
                    styleModuleid = Base.Fun.Regxp.RegExpValue(page, "Style");
                    if (string.IsNullOrEmpty(styleModuleid) == false && Base.Fun.fun.pnumeric(styleModuleid) && (("," + Page + ",").Contains("," + styleModuleid + ",")) == false)
                    {
                        Page += styleModuleid + ",";
                    }
                }
                //内容样式关系
                page = xha.GetAttributeValue("velbevio", "contentpage");
                // contentpage is added the same way. A non-numeric or empty value is skipped, and
                // so is one already in Page.
                if (Base.Fun.fun.pnumeric(page) && (("," + Page + ",").Contains("," + page + ",")) == false)
                {
                    Page += page + ",";
                }
                xha.Dispose();


                // A numeric style attribute marks the list as using an extended style; only when
                // it is not numeric does the stylemoduleid attribute decide the branch below.
                if (Base.Fun.fun.pnumeric(sycmstype))
                {
                    if (SpreadListID.Contains(sycmstype) == false)
                    {
                        SpreadListID.Add(sycmstype);
                    }
                    if (save)
                    {
                        // In save mode the type "1" row is updated through Update_IsRead first,
                        // and inserted only when no row was affected.
                        if (this.RsBLL.Update_IsRead(listid, sycmstype, "1") == 0)
                        {
                            //首次模板中区块创建
                            this.RsBLL.Insert(new Web.Model.Admin.Tem.Relationship(listid, sycmstype, "1", ""));
                        }
                    }
                    //<list></list>标签样式模块ID
                    styleid = Base.IO.File.ReadFile(YQTemDepth + "Template/Velbevio_Spread/StyleModule_" + sycmstype + ".yq").Trim();
                    if (StyleModuleListID.Contains(styleid) == false)
                    {
                        StyleModuleListID.Add(styleid);
                    }
                    // RepeatList maps "kind|id" to the depths at which it was entered. A first
                    // visit records the current depth. A later visit from a different depth is a
                    // loop: for "0|4" entered at depth 0 and met again at depth 2, the key becomes
                    // {0,2}, "0|4" goes into RepeatStyle, and in check mode this level returns.
                    if (RepeatList.ContainsKey("0|" + sycmstype) == false)
                    {
                        RepeatList.Add("0|" + sycmstype, new List<int>() { RunTime });
                    }
                    else if (RepeatList["0|" + sycmstype].Contains(RunTime) == false)
                    {
                        RepeatList["0|" + sycmstype].Add(RunTime);
                        RepeatStyle.Add("0|" + sycmstype);
                        if (RepeatReturn)
                        {
                            return "";
                        }
                    }
                }
                else if (Base.Fun.fun.pnumeric(styleid))
                {
                    if (save)
                    {
                        // Direct style-module references are inserted as type "2" rows without an
                        // update attempt first.
                        this.RsBLL.Insert(new Web.Model.Admin.Tem.Relationship(listid, styleid, "2", ""));
                    }
                    if (RepeatList.ContainsKey("1|" + styleid) == false)
                    {
                        RepeatList.Add("1|" + styleid, new List<int>() { RunTime });
                    }
                    else if (RepeatList["1|" + styleid].Contains(RunTime) == false)
                    {
                        RepeatList["1|" + styleid].Add(RunTime);
                        RepeatStyle.Add("1|" + styleid);
                        if (RepeatReturn)
                        {
                            return "";
                        }
                    }
                }
                if (Base.Fun.fun.pnumeric(styleid))
                {
                    // The buffer is cleared so that only this module's Item, NoItem, HeaderItem,
                    // FooterItem, SeparItem and AlterItem files, each passed through FNoCon, are
                    // scanned one level deeper.
                    strContent.Remove(0, strContent.Length);
                    strContent.Append(Base.Fun.fun.FNoCon(Base.IO.File.ReadFile(YQTemDepth + "Template/Velbevio_StyleModule/Item_" + styleid + ".yq")));
                    strContent.Append(Base.Fun.fun.FNoCon(Base.IO.File.ReadFile(YQTemDepth + "Template/Velbevio_StyleModule/NoItem_" + styleid + ".yq")));
                    strContent.Append(Base.Fun.fun.FNoCon(Base.IO.File.ReadFile(YQTemDepth + "Template/Velbevio_StyleModule/HeaderItem_" + styleid + ".yq")));
                    strContent.Append(Base.Fun.fun.FNoCon(Base.IO.File.ReadFile(YQTemDepth + "Template/Velbevio_StyleModule/FooterItem_" + styleid + ".yq")));
                    strContent.Append(Base.Fun.fun.FNoCon(Base.IO.File.ReadFile(YQTemDepth + "Template/Velbevio_StyleModule/SeparItem_" + styleid + ".yq")));
                    strContent.Append(Base.Fun.fun.FNoCon(Base.IO.File.ReadFile(YQTemDepth + "Template/Velbevio_StyleModule/AlterItem_" + styleid + ".yq")));
                    // The same Page, lists and RepeatList flow into the nested call, so results
                    // from every depth accumulate in the caller's objects.
                    listtext.Append(this.UpdateList(listid, YQTemDepth, html, strContent.ToString(), ref Page, save, ref StyleModuleListID, ref SpreadListID, RepeatReturn, ref RepeatStyle, RepeatList, RunTime + 1));
                    if (Base.Fun.fun.pnumeric(sycmstype))
                    {
                        // The key is removed after its subtree is scanned, including a key seeded
                        // by UpdateStyleModule, so a later sibling that uses the same spread or
                        // module starts fresh instead of being taken as a loop.
                        RepeatList.Remove("0|" + sycmstype);
                    }
                    else if (Base.Fun.fun.pnumeric(styleid))
                    {
                        RepeatList.Remove("1|" + styleid);
                    }
                }
            }
            sycmstype = "";
            // BasicTem tags name a style module directly; each one is recorded, loaded from its
            // six files and scanned recursively with repeat tracking under the "2|" prefix.
            List<CmsHtml.HtmlLabel> BasicTemListArray = html.GetHtmlArrayNoReplace(Content, "BasicTem", 15);
            foreach (CmsHtml.HtmlLabel hl in BasicTemListArray)
            {
                Base.Xml.XmlHelper xha = new Base.Xml.XmlHelper("", CmsHtml.Html.ReplaceVelbeVio(out labelindex, hl.LabelString));
                sycmstype = xha.GetAttributeValue("velbevio", "id");
                xha.Dispose();
                // Non-numeric or missing ids are skipped entirely, so no file is read for them.
                if (Base.Fun.fun.pnumeric(sycmstype))
                {
                    if (StyleModuleListID.Contains(sycmstype) == false)
                    {
                        StyleModuleListID.Add(sycmstype);
                    }
                    strContent.Remove(0, strContent.Length);
                    strContent.Append(Base.Fun.fun.FNoCon(Base.IO.File.ReadFile(YQTemDepth + "Template/Velbevio_StyleModule/Item_" + sycmstype + ".yq")));
                    strContent.Append(Base.Fun.fun.FNoCon(Base.IO.File.ReadFile(YQTemDepth + "Template/Velbevio_StyleModule/NoItem_" + sycmstype + ".yq")));
                    strContent.Append(Base.Fun.fun.FNoCon(Base.IO.File.ReadFile(YQTemDepth + "Template/Velbevio_StyleModule/HeaderItem_" + sycmstype + ".yq")));
                    strContent.Append(Base.Fun.fun.FNoCon(Base.IO.File.ReadFile(YQTemDepth + "Template/Velbevio_StyleModule/FooterItem_" + sycmstype + ".yq")));
                    strContent.Append(Base.Fun.fun.FNoCon(Base.IO.File.ReadFile(YQTemDepth + "Template/Velbevio_StyleModule/SeparItem_" + sycmstype + ".yq")));
                    strContent.Append(Base.Fun.fun.FNoCon(Base.IO.File.ReadFile(YQTemDepth + "Template/Velbevio_StyleModule/AlterItem_" + sycmstype + ".yq")));
                    // Same depth rule as the list branch, but the check runs after the files are
                    // read and before recursing, and BasicTem references are never saved as rows.
                    if (RepeatList.ContainsKey("2|" + sycmstype) == false)
                    {
                        RepeatList.Add("2|" + sycmstype, new List<int>() { RunTime });
                    }
                    else if (RepeatList["2|" + sycmstype].Contains(RunTime) == false)
                    {
                        RepeatList["2|" + sycmstype].Add(RunTime);
                        RepeatStyle.Add("2|" + sycmstype);
                        if (RepeatReturn)
                        {
                            return "";
                        }
                    }
                    listtext.Append(this.UpdateList(listid, YQTemDepth, html, strContent.ToString(), ref Page, save, ref StyleModuleListID, ref SpreadListID, RepeatReturn, ref RepeatStyle,RepeatList, RunTime + 1));
                    // Removed after the subtree so sibling BasicTem tags with the same id are not
                    // counted as loops.
                    RepeatList.Remove("2|" + sycmstype);
                }
            }

            // Comma-terminated missing plugin names from this level and below, for example
            // "abc,def,", which UpdateTem trims.
            return listtext.ToString();
        }
    }
}
