/*
 * Turns parsed template labels into HTML fragments: a navigation string read from a self-related
 * table, a boxed container wrapping a list label, a nested menu built by recursive queries, title
 * and meta tags, and a script loader for forms. Most methods take an HtmlLabel whose model fields
 * are already filled. They resolve a table model by short name through ReadRowsValue_Mdb, load its
 * word and relation lists, and get SQL conditions from AtFun before querying. Some outputs are
 * velbevio tags themselves, either passed through VelbeVioLabel or left in the markup. Page state
 * such as YQcssCreate, IsDemo, FileExt, Sysdt1 and HtmlValue decides what is emitted.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using Web.Model.Admin.Tem;
using System.IO;
using CmsHtml.Model;
using Base.Xml;
using Web.BLL.Admin.Tem;
using Relation = Web.Model.Admin.Tem.Relation;
using Word = Web.Model.Admin.Tem.Word;
using CmsHtml.Model.Label;
using Base.Fun;
using CmsHtml.Model.Form;

namespace CmsHtml
{
    /// <summary>
    /// HTML处理类
    /// </summary>
    public partial class Html : System.Web.UI.Page, IDisposable
    {
        #region 读取导航表
        /// <summary>
        /// 读取导航表
        /// </summary>
        /// <param name="TemID">模板编号</param>
        /// <param name="LabelCon">标签内容</param>
        /// <param name="RunDepth">函数运行深度</param>
        /// <returns></returns>
        private string NavigateFun(HtmlLabel LabelHtml, string TemID, string LabelCon, int RunDepth, PageData DataPageCount)
        {
            // RunDepth is a value parameter, so the increment reaches only the calls made from
            // this method; AtFun sees the caller's depth plus one.
            RunDepth++;
            string NavigateString = "";
            //读取栏目模型
            Web.Model.Admin.Tem.Mdb MdbModel = ReadRowsValue_Mdb(m => m.Shortname == LabelHtml.Model_Navigate.Name);
            // Output is built only when the label's name matched a model whose Id passes pnumeric.
            // Otherwise the method returns the empty string.
            if (MdbModel.Id.pnumeric())
            {
                List<Relation> RelationList = ReadRelation(MdbModel.Id);
                List<Word> WordList = ReadWordList(MdbModel.Id);
                // FROM fragment for ReadNavigate. For example, Mdbname "News" and label name "N"
                // give "[News] as [N]", followed by whatever WithNOLOCK returns for the model's
                // SqlLink.
                string MdbNameStr = "[" + MdbModel.Mdbname + "] as [" + LabelHtml.Model_Navigate.Name + "]" + WithNOLOCK(MdbModel.SqlLink) + " ";

                string AtStr = "";
                string NoStr = "";
                List<string> DataList = new List<string>();

                string TitleDo = "";
                // The At attribute yields the WHERE condition. DataList and TitleDo are shared by
                // reference with AtFun, so they are reset before the second call to keep its
                // result independent of the first.
                AtStr = AtFun(MdbModel.SqlLink, LabelHtml.Model_Navigate.At, MdbModel.Id, LabelHtml.Model_Navigate.Name, ref DataList, ref TitleDo, RelationList, WordList, "", RunDepth, DataPageCount);
                DataList.Clear();
                TitleDo = "";

                // The RecAt attribute goes through the same AtFun path. Its result is not added to
                // the WHERE clause; it is handed to ReadNavigate as a separate argument.
                NoStr = AtFun(MdbModel.SqlLink, LabelHtml.Model_Navigate.RecAt, MdbModel.Id, LabelHtml.Model_Navigate.Name, ref DataList, ref TitleDo, RelationList, WordList, "", RunDepth, DataPageCount);
                DataList.Clear();

                // Q2 starts false and becomes true only after the title field is validated. Q3
                // starts true, so a label with no Url still produces output; only a Url naming an
                // unknown field clears it.
                bool Q2 = false;
                bool Q3 = true;
                //整理URL里的字符
                if (LabelHtml.Model_Navigate.Word.Title.Length > 0)
                {
                    // Title is written as "alias.field". The part after the dot, passed through
                    // NoCon, must be a word of this model. For example, "N.Title" is rewritten to
                    // "[N].[Title]".
                    string[] WordTitleStr = LabelHtml.Model_Navigate.Word.Title.Split('.');
                    if (ReadRowsBool_Word(WordList, w => w.Mdbid == MdbModel.Id && w.Wordname == WordTitleStr[1].NoCon()))
                    {
                        Q2 = true;
                        // The bracketed form is stored back on the label model, so the select list
                        // built below and anything reading LabelHtml afterwards see the rewritten
                        // value.
                        LabelHtml.Model_Navigate.Word.Title = "[" + WordTitleStr[0] + "].[" + WordTitleStr[1] + "]";
                    }
                    else
                    {
                        // An unknown title field empties Title and leaves Q2 false, so no
                        // navigation is produced.
                        LabelHtml.Model_Navigate.Word.Title = "";
                    }
                }
                //整理URL里的字符
                if (LabelHtml.Model_Navigate.Word.Url.Length > 0)
                {
                    string[] WordUrlStr = LabelHtml.Model_Navigate.Word.Url.Split('.');
                    // The Url check works like the title check, but a miss only drops the Url
                    // column. Q3 false still stops output below.
                    if (!ReadRowsBool_Word(WordList, w => w.Mdbid == MdbModel.Id && w.Wordname == WordUrlStr[1].NoCon()))
                    {
                        Q3 = false;
                        LabelHtml.Model_Navigate.Word.Url = "";
                    }
                    else
                    {
                        LabelHtml.Model_Navigate.Word.Url = "[" + WordUrlStr[0] + "].[" + WordUrlStr[1] + "]";
                    }
                }
                //条件结束
                if (Q2)
                {
                    if (Q3)
                    {
                        // An empty At condition produces no output, so the navigation query never
                        // runs without a WHERE clause.
                        if (AtStr.Length > 0)
                        {
                            string MdbRowName;
                            string wenRowName;
                            // Looks for a relation from the model to itself: both Relationid and
                            // Mdbid equal the model's Id. Its two word ids name the two columns
                            // that link a row to another row of the same table.
                            Relation RelationSModel = RelationList.Find(r => r.Relationid.Equals(MdbModel.Id) && r.Mdbid.Equals(MdbModel.Id));
                            if (RelationSModel != null)
                            {
                                // Both column names come from the word list through the relation's
                                // word ids. Without a self-relation both stay empty and the query
                                // below is skipped.
                                MdbRowName = ReadRowsValue_Word(WordList, w => w.Id.Equals(RelationSModel.MdbWordid)).Wordname;
                                wenRowName = ReadRowsValue_Word(WordList, w => w.Id.Equals(RelationSModel.RelationWordid)).Wordname;
                            }
                            else
                            {
                                MdbRowName = "";
                                wenRowName = "";
                            }

                            // All three of the two relation columns and the title are needed.
                            // Without any one of them NavigateString stays empty.
                            if (MdbRowName.Length > 0 && wenRowName.Length > 0 && LabelHtml.Model_Navigate.Word.Title.Length > 0)
                            {
                                if (LabelHtml.Model_Navigate.Word.Url.Length > 0)
                                {
                                    // The select list holds the two relation columns, the title
                                    // and, in this branch, the url. The second relation column is
                                    // also passed on its own, together with Way, Value, the RecAt
                                    // condition, Current and Fill.
                                    NavigateString = ReadNavigate(LabelHtml, TemID, "From " + MdbNameStr, "[" + LabelHtml.Model_Navigate.Name + "].[" + MdbRowName + "],[" + LabelHtml.Model_Navigate.Name + "].[" + wenRowName + "]," + LabelHtml.Model_Navigate.Word.Title + "," + LabelHtml.Model_Navigate.Word.Url, " Where " + AtStr, LabelHtml.Model_Navigate.Way, LabelHtml.Model_Navigate.Value, "[" + LabelHtml.Model_Navigate.Name + "].[" + wenRowName + "]", 0, NoStr, LabelHtml.Model_Navigate.Word.Url, MdbModel.SqlLink, LabelHtml.Model_Navigate.Current, LabelHtml.Model_Navigate.Word.Fill);
                                }
                                else
                                {
                                    // Same call as above without the url column. The now-empty
                                    // Word.Url is still passed, so ReadNavigate gets an empty url
                                    // name.
                                    NavigateString = ReadNavigate(LabelHtml, TemID, "From " + MdbNameStr, "[" + LabelHtml.Model_Navigate.Name + "].[" + MdbRowName + "],[" + LabelHtml.Model_Navigate.Name + "].[" + wenRowName + "]," + LabelHtml.Model_Navigate.Word.Title, " Where " + AtStr, LabelHtml.Model_Navigate.Way, LabelHtml.Model_Navigate.Value, "[" + LabelHtml.Model_Navigate.Name + "].[" + wenRowName + "]", 0, NoStr, LabelHtml.Model_Navigate.Word.Url, MdbModel.SqlLink, LabelHtml.Model_Navigate.Current, LabelHtml.Model_Navigate.Word.Fill);
                                }
                            }
                            if (NavigateString.Length > 0)
                            {
                                // Removes Value.Length characters from one end of the result. When
                                // Way is "0" they come off the front, otherwise off the end. For
                                // example, Value ">" and a result ">Home>News" with Way "0" give
                                // "Home>News".
                                if (LabelHtml.Model_Navigate.Way.Equals("0"))
                                {
                                    NavigateString = NavigateString.Substring(LabelHtml.Model_Navigate.Value.Length);
                                }
                                else
                                {
                                    NavigateString = NavigateString.Substring(0, NavigateString.Length - LabelHtml.Model_Navigate.Value.Length);
                                }
                            }

                        }
                    }
                }
                // The per-call word and relation lists are emptied and released before returning.
                RelationList.Clear();
                WordList.Clear();
                RelationList = null;
                WordList = null;
            }
            return NavigateString;
        }
        #endregion
        /// <summary>
        /// 模板容器
        /// </summary>
        /// <param name="TemID">模板编号</param>
        /// <param name="RunDepth">函数运行深度</param>
        /// <returns></returns>
        private string TemSysFun(HtmlLabel LabelHtml, string TemID, int RunDepth, PageData DataPageCount)
        {
            string s = "";
            // Nothing is emitted while YQcssCreate is "1"; the method then returns the empty
            // string.
            if (!YQcssCreate.Equals("1"))
            {
                RunDepth++;
                // Tem must have exactly two comma-separated parts: the outer div's CSS class and a
                // flag. For example, "box1,1" gives class "box1" with the heading enabled.
                string[] TemArray = LabelHtml.Model_TemSys.Tem.Split(',');
                if (TemArray.Length == 2)
                {
                    // Style must be non-empty for any output. Only its first comma-separated part
                    // is used later, to pick the list layout.
                    if (LabelHtml.Model_TemSys.Style.Length > 0)
                    {
                        XmlHelper XMLH;
                        StringBuilder sb = new StringBuilder();
                        sb.Append("<div class=\"" + TemArray[0] + "\">");
                        if (TemArray[1].Equals("1"))
                        {
                            if (LabelHtml.Model_TemSys.Title.Length > 0)
                            {
                                // The title may hold labels, so it is evaluated first. The result
                                // is split on commas: part 0 is the heading text and part 1, when
                                // present, becomes the href of the "more" link.
                                string TiTleString = VelbeVioLabel(LabelHtml.Model_TemSys.Title, RunDepth, TemID, DataPageCount);
                                string[] TitleArray = TiTleString.Split(',');
                                if (TitleArray.Length >= 2)
                                {
                                    sb.Append("    <h2 class=\"ct_title\"><span class=\"ct_more\"><a href=\"" + TitleArray[1] + "\" target=\"_blank\">更多&gt;&gt;</a></span><span class=\"ct_name\">" + TitleArray[0] + "</span></h2>");
                                }
                                else
                                {
                                    sb.Append("    <h2 class=\"ct_title\"><span class=\"ct_name\">" + TitleArray[0] + "</span></h2>");
                                }
                            }
                        }
                        sb.Append("    <div class=\"ct_cont\">");
                        sb.Append("        <div class=\"ct_cont_bg\">");
                        sb.Append("            <div class=\"ct_cont_Box\">");
                        // With no items the box is emitted with an empty body and no list or page
                        // tags.
                        if (LabelHtml.Model_TemSys.Item.Count > 0)
                        {
                            string[] layoutstyle = LabelHtml.Model_TemSys.Style.Split(',');
                            //Load containers layout.
                            XMLH = new XmlHelper("", Base.IO.File.ReadFile(YQTemDepth + "Template/containers/html.xml"));
                            int layoutlength = XMLH.GetNodeLength("lists");
                            string layout = "";
                            for (int p = 0; p < layoutlength; p++)
                            {
                                if (XMLH.GetAttributeValue("/root/lists/list", p, "class").Equals(layoutstyle[0]))
                                {
                                    layout = XMLH.GetValue("/root/lists/list", p, "content");
                                    break;
                                }
                            }
                            // The XML helper is disposed as soon as the layout text is copied out.
                            // It is also disposed when no node matched and layout stays empty.
                            XMLH.Dispose();
                            if (layout.Length > 0)
                            {
                                // The layout is wrapped in a ul carrying the same class that
                                // selected it.
                                layout = "<ul class=\"" + layoutstyle[0] + "\">" + layout + "</ul>";
                                List<HtmlLabel> LabelArray = new List<HtmlLabel>();
                                // Collects the word labels found in the layout. Each one's
                                // LabelPosition text is replaced below.
                                GetHtmlArray(ref layout, "word", VelbeVioDepthDefault, ref LabelArray);
                                if (LabelArray.Count > 0)
                                {
                                    string TempxString = "";
                                    TemSys_Item Model;
                                    foreach (HtmlLabel L in LabelArray)
                                    {
                                        TempxString = "";
                                        // Only N.Title, N.Pic, N.Url and N.Summary are recognised.
                                        // Any other word label is replaced by the empty string,
                                        // because TempxString is reset for each label.
                                        switch (L.Model_Word.Name)
                                        {
                                            case "N.Title":
                                                Model = LabelHtml.Model_TemSys.Item.Find(i => i.Type.Equals("title"));
                                                if (Model != null)
                                                {
                                                    // An item Value longer than 10 characters is
                                                    // inserted as given. Otherwise a Word velbevio tag
                                                    // naming the item's Word is inserted. For example,
                                                    // Word "N.Title" gives <velbevio type="Word"
                                                    // name="N.Title" />. In both cases the text goes
                                                    // through UrlHtml with the label's UrlCount.
                                                    TempxString = UrlHtml((Model.Value.Length > 10 ? Model.Value : "<velbevio type=\"Word\" name=\"" + Model.Word + "\" />"), L.UrlCount);
                                                }
                                                break;
                                            case "N.Pic":
                                                Model = LabelHtml.Model_TemSys.Item.Find(i => i.Type.Equals("pic"));
                                                if (Model != null)
                                                {
                                                    TempxString = UrlHtml((Model.Value.Length > 10 ? Model.Value : "<velbevio type=\"Word\" name=\"" + Model.Word + "\" />"), L.UrlCount);
                                                }
                                                break;
                                            case "N.Url":
                                                Model = LabelHtml.Model_TemSys.Item.Find(i => i.Type.Equals("link"));
                                                if (Model != null)
                                                {
                                                    TempxString = UrlHtml((Model.Value.Length > 10 ? Model.Value : "<velbevio type=\"Word\" name=\"" + Model.Word + "\" />"), L.UrlCount);
                                                }
                                                break;
                                            case "N.Summary":
                                                Model = LabelHtml.Model_TemSys.Item.Find(i => i.Type.Equals("summary"));
                                                if (Model != null)
                                                {
                                                    TempxString = UrlHtml((Model.Value.Length > 10 ? Model.Value : "<velbevio type=\"Word\" name=\"" + Model.Word + "\" />"), L.UrlCount);
                                                }
                                                break;
                                        }
                                        // String.Replace swaps every occurrence of the label text,
                                        // so duplicate labels in the layout all receive the same
                                        // value.
                                        layout = layout.Replace(L.LabelPosition, TempxString);
                                    }
                                }
                                // The list is emitted as a List velbevio tag and is not evaluated
                                // here. Each optional attribute is copied only when non-empty.
                                sb.Append("<velbevio type=\"List\" name=\"" + LabelHtml.Model_TemSys.Name + "\"");
                                if (LabelHtml.Model_TemSys.At.Length > 0)
                                {
                                    sb.Append(" at=\"" + LabelHtml.Model_TemSys.At + "\"");
                                }
                                if (LabelHtml.Model_TemSys.GetWhere.Length > 0)
                                {
                                    sb.Append(" getwhere=\"" + LabelHtml.Model_TemSys.GetWhere + "\"");
                                }
                                if (LabelHtml.Model_TemSys.Order.Length > 0)
                                {
                                    sb.Append(" order=\"" + LabelHtml.Model_TemSys.Order + "\"");
                                }
                                if (LabelHtml.Model_TemSys.GetOrder.Length > 0)
                                {
                                    sb.Append(" getorder=\"" + LabelHtml.Model_TemSys.GetOrder + "\"");
                                }
                                if (LabelHtml.Model_TemSys.Scope.Length > 0)
                                {
                                    sb.Append(" scope=\"" + LabelHtml.Model_TemSys.Scope + "\"");
                                }
                                if (LabelHtml.Model_TemSys.Page.Length > 0)
                                {
                                    sb.Append(" page=\"" + LabelHtml.Model_TemSys.Page + "\"");
                                }
                                // The layout is URL-encoded so its quotes and angle brackets
                                // cannot end the enclosing velbevio tag early.
                                sb.Append(">" + HttpUtility.UrlEncode(layout) + "</velbevio>");
                            }
                            // The PageList tag is added whenever Page is set, even when no layout
                            // matched and no List tag was written.
                            if (LabelHtml.Model_TemSys.Page.Length > 0)
                            {
                                sb.Append("<velbevio type=\"PageList\" name=\"PageString\"/>");
                            }
                        }
                        // Closes the three body divs opened above, then appends the footer block
                        // and closes the outer div.
                        sb.Append("            </div>");
                        sb.Append("        </div>");
                        sb.Append("    </div>");
                        sb.Append("    <div class=\"ct_bot\">");
                        sb.Append("        <div class=\"ct_bot_bg\"> </div>");
                        sb.Append("    </div>");
                        sb.Append("</div>");
                        s = sb.ToString();
                    }
                }
            }
            return s;
        }
        

        private string NavFun(HtmlLabel LabelHtml, string TemID, int RunDepth, PageData DataPageCount)
        {
            string NavigationString = "";
            // As in TemSysFun, nothing is produced while YQcssCreate is "1".
            if (!YQcssCreate.Equals("1"))
            {
                RunDepth++;
                string TableName = "";
                string SortName = "",sql="",orderString="";
                // Name "S" selects the Special table and any other name selects Category. The
                // select list starts with the id column because NavFun_For reads dr[0] as the
                // ParentID for the next level.
                switch (LabelHtml.Model_Nav.Name)
                {
                    default:
                        TableName = "Category";
                        sql = "C.[ClassID]";
                        SortName = "C";
                        orderString = " Order by C.[OrderID] asc,C.[ClassID] desc";
                        break;
                    case "S":
                        TableName = "Special";
                        sql = "S.[SpecialID]";
                        SortName = "S";
                        orderString = " Order by S.[OrderID] asc,S.[SpecialID] desc";
                        break;
                }
                // The model is looked up by the alias letter, "C" or "S". A non-numeric Id leaves
                // the menu empty.
                string MdbID = ReadRowsValue_Mdb(m => m.Shortname == SortName).Id;
                if (MdbID.pnumeric())
                {
                    // ParentID may itself contain labels, so it is evaluated before the query is
                    // built.
                    string ParentID = VelbeVioLabel(LabelHtml.Model_Nav.ParentID, RunDepth, TemID, DataPageCount);
                    List<Word> WordList = ReadWordList(MdbID);
                    List<Relation> RelationList = ReadRelation(MdbID);
                    List<string> DataList;
                    string TitleDo;
                    string WhereStr;
                    string WordLink;
                    bool WordLinkQ;
                    DataList = new List<string>();
                    TitleDo = "";
                    WhereStr = AtFun("", LabelHtml.Model_Nav.AT, MdbID, SortName, ref DataList, ref TitleDo, RelationList, WordList, "", RunDepth, DataPageCount);
                    // The ParentID filter always comes first. If AtFun returns an empty condition,
                    // WhereStr is just "[ParentID]=@ParentID"; otherwise " and " joins the two.
                    // NavFun_For replaces the placeholder at each level.
                    WhereStr = "[ParentID]=@ParentID" + (WhereStr.Length > 0 ? " and " : "" ) + WhereStr;

                    WordLink = "";
                    WordLinkQ = false;
                    string WordView = "";
                    bool WordViewQ = false;
                    // Link and View are "alias.field" names. A column is appended to the select
                    // list only when the field exists in the model's word list, and both are
                    // required below.
                    if (LabelHtml.Model_Nav.Link.Length > 0)
                    {
                        string[] WordTitleStr = LabelHtml.Model_Nav.Link.Split('.');
                        if (ReadRowsBool_Word(WordList, w => w.Mdbid == MdbID && w.Wordname == WordTitleStr[1].NoCon()))
                        {
                            WordLinkQ = true;
                            WordLink = WordTitleStr[1];
                            sql += "," + SortName + ".[" + WordLink + "]";
                        }
                    }
                    if (LabelHtml.Model_Nav.View.Length > 0)
                    {
                        string[] WordTitleStr = LabelHtml.Model_Nav.View.Split('.');
                        if (ReadRowsBool_Word(WordList, w => w.Mdbid == MdbID && w.Wordname == WordTitleStr[1].NoCon()))
                        {
                            WordViewQ = true;
                            WordView = WordTitleStr[1];
                            sql += "," + SortName + ".[" + WordView + "]";
                        }
                    }
                    //条件开始
                    if (WordViewQ)
                    {
                        if (WordLinkQ)
                        {
                            // Depth is taken through IsZero and parsed, then raised to at least 1.
                            // For example, "0" becomes 1, so only the top level is built.
                            int MaxDepth = int.Parse(LabelHtml.Model_Nav.Depth.IsZero());
                            string ParentPath = "";
                            if (LabelHtml.Model_Nav.Current)
                            {
                                // With Current set, the parent path comes from a Sys label for
                                // this table. NavFun_For uses it to mark items as active.
                                ParentPath = VelbeVioLabel("<velbevio type=\"Sys\" name=\"VELBEVIO_ParentPath\" genre=\"0\" style=\"Type:" + TableName + ";\"/>", RunDepth, TemID, DataPageCount);
                            }
                            if (MaxDepth < 1)
                            {
                                MaxDepth = 1;
                            }
                            // Recursion starts at depth 0 with the evaluated ParentID as the root.
                            NavigationString = NavFun_For(WordLink, WordView, LabelHtml.Model_Nav.Blank, ParentPath, sql, TableName, SortName, WhereStr, orderString, ParentID, TemID, RunDepth, 0, MaxDepth, LabelHtml.Model_Nav.IsVertical);
                        }
                    }
                    //条件结束
                }
            }
            return NavigationString;
        }
        private string NavFun_For(string WordLink, string WordView, string OpenWin, string ParentPath,string sql, string TableName, string SortName, string WhereStr, string OrderString, string ParentID, string TemID, int RunDepth,int Depth, int MaxDepth, bool IsVertical)
        {
            StringBuilder stb = new StringBuilder();
            // Recursion ends when Depth reaches MaxDepth. With MaxDepth 2, levels 0 and 1 are
            // queried and the call at depth 2 returns the empty string.
            if (Depth < MaxDepth)
            {
                DataTable CDT;
                // ParentID is inserted into the SQL as text. An empty or non-numeric value becomes
                // "0", so each level's filter compares against a number.
                string SafeParentID = !string.IsNullOrEmpty(ParentID) && ParentID.IsNumeric() ? ParentID : "0";
                CDT = ReadDataTable("", "Select " + sql + " From [" + TableName + "] as " + SortName + " Where " + WhereStr.Replace("@ParentID", SafeParentID) + OrderString, TemID, RunDepth);
                if (CDT.Rows.Count > 0)
                {
                    // Indentation is Depth copies of four spaces, so nested lists line up in the
                    // generated markup.
                    string DoTabStr = Base.Fun.fun.String("    ", Depth);
                    // A random id is given to the top-level ul. The hover script emitted at the
                    // end refers to the same id.
                    string IDStr = "nav_" + Base.Fun.fun.GetGuidRandom(5, "1");
                    // Depth 0 opens the wrapper divs and ul.nav, depth 1 opens ul.sub, and deeper
                    // levels open a plain ul.
                    if (Depth.Equals(0))
                    {
                        stb.Append("<div class=\"navmenu\">\r\n<div class=\"menu-container\">\r\n<ul class=\"nav\" id=\"" + IDStr + "\">\r\n");
                    }
                    else if (Depth.Equals(1))
                    {
                        stb.Append(DoTabStr + "<ul class=\"sub\">\r\n");
                    }
                    else
                    {
                        stb.Append(DoTabStr + "<ul>");
                    }
                    string doStr = "";
                    // oI counts the rows written so far and oO is the row count; together they
                    // mark the last item.
                    int oI=0, oO = CDT.Rows.Count;
                    bool Qx = false;
                    foreach (DataRow dr in CDT.Rows)
                    {
                        Qx = false;
                        // The child list is built before the item's own li. Its length decides
                        // whether the link gets the "down" or "fly" class. Each row costs one more
                        // query until MaxDepth is reached.
                        doStr = NavFun_For(WordLink, WordView, OpenWin, ParentPath,sql, TableName, SortName, WhereStr, OrderString, dr[0].ToString(), TemID, RunDepth + 1, Depth + 1, MaxDepth, IsVertical);
                        // An item is active when its id appears in ParentPath with a comma before
                        // it. For example, ParentPath ",3,7" and id 7 gives ",3,7," which contains
                        // ",7,". An id at the very start of ParentPath, without a leading comma,
                        // is not matched.
                        Qx = (ParentPath + ",").Contains("," + dr[0].ToString() + ",");
                        if (Depth.Equals(0))
                        {
                            if (oI > 0)
                            {
                                // The divider is written before row oI when it is neither the
                                // first nor the last row. With three rows, only the second row
                                // gets a divider.
                                if (!(oI + 1).Equals(oO))
                                {
                                    stb.Append("<li class=\"top-divider\"><span class=\"top-divider-item\"></span></li>");
                                }
                            }
                            // The top-level li gets "last" on the final row and "liactive" when
                            // active. The target attribute appears only when OpenWin is non-empty,
                            // and the href and text come from the Link and View columns selected
                            // earlier.
                            stb.Append(DoTabStr + "    <li class=\"top" + ((oI + 1).Equals(oO) ? " last" : "") + (Qx ? " liactive" : "") + "\"><a href=\"" + dr[WordLink] + "\"" + (OpenWin.Length > 0 ? " target=\"" + OpenWin + "\"" : "") + " class=\"top_link" + (Qx ? " active" : "") + "\"><span");
                            if (doStr.Length > 0)
                            {
                                stb.Append(" class=\"down\"");
                            }
                            stb.Append(">" + dr[WordView] + "</span></a>");
                        }
                        else
                        {
                            // Nested items use the "fly" class when they have children, adding
                            // "active" when active. A childless active item gets class "active"
                            // alone.
                            stb.Append(DoTabStr + "    <li" + (Qx ? " class=\"liactive\"" : "") + "><a href=\"" + dr[WordLink] + "\"" + (OpenWin.Length > 0 ? " target=\"" + OpenWin + "\"" : ""));
                            if (doStr.Length > 0)
                            {
                                stb.Append(" class=\"fly" + (Qx ? " active" : "") + "\"");
                            }
                            else if (Qx)
                            {
                                stb.Append(" class=\"active\"");
                            }
                            stb.Append(">" + dr[WordView] + "</a>");
                        }
                        // The child list is placed inside the parent's li, before it is closed.
                        stb.Append(doStr);
                        stb.Append("</li>\r\n");
                        oI++;
                    }
                    stb.Append(DoTabStr + "</ul>\r\n");
                    // Only the outermost call closes the wrapper divs. The hover script is added
                    // only for horizontal menus.
                    if (Depth.Equals(0))
                    {
                        stb.Append((IsVertical ? "" : "    <script type=\"text/javascript\">$(function(){stuHover('" + IDStr + "');});</script>\r\n") + "</div></div>");
                    }
                }
                CDT.Dispose();
            }
            return stb.ToString();
        }

        #region 置入SEO代码
        /// <summary>
        /// 置入SEO代码
        /// </summary>
        /// <returns></returns>
        private string SeoFun(HtmlLabel LabelHtml, string TemID, string LabelCon, int RunDepth, PageData DataPageCount)
        {
            RunDepth++;
            StringBuilder SeoString = new StringBuilder();
            // A label without a Seo model gives the empty string.
            if (LabelHtml.Model_Seo != null)
            {
                string MdbID = ReadRowsValue_Mdb(m => m.Shortname == LabelHtml.Model_Seo.Name).Id;
                // Val and Rec are split on ';' and passed to SelFunWhile. Style.Fill, when a Style
                // exists, is the value handed to Transformation.
                string[] SeoStr = LabelHtml.Model_Seo.Val.Split(';');
                string[] DefaultStr = LabelHtml.Model_Seo.Rec.Split(';');
                string TransferMeaning = "";
                if (LabelHtml.Model_Seo.Style != null)
                {
                    TransferMeaning = LabelHtml.Model_Seo.Style.Fill;
                }
                // View is a comma list of layout codes, for example "0,1,2". The same codes drive
                // the fallback below.
                string[] LayoutArray = LabelHtml.Model_Seo.View.Split(',');

                if (MdbID.pnumeric())
                {
                    string WhereString = "";
                    // The data query needs an At condition, at least two Val parts, and a View
                    // that is all digits once commas are removed. For example, "0,1,2" becomes
                    // "012".
                    if (LabelHtml.Model_Seo.At.Length > 0 && SeoStr.Length > 1 && LabelHtml.Model_Seo.View.Replace(",", "").IsNumeric())
                    {
                        bool Q = true;
                        // Every code must lie between 0 and 3. One value outside that range skips
                        // the query, and only the fallback can then produce output.
                        for (int vN = 0; vN < LayoutArray.Length; vN++)
                        {
                            if (int.Parse(LayoutArray[vN]) < 0 || int.Parse(LayoutArray[vN]) > 3)
                            {
                                Q = false;
                                break;
                            }
                        }
                        if (Q)
                        {
                            Web.Model.Admin.Tem.Mdb MdbModel = ReadRowsValue_Mdb(m => m.Id == MdbID);
                            List<Relation> RelationList = ReadRelation(MdbID);
                            List<Word> WordList = ReadWordList(MdbID);
                            List<string> DataList = new List<string>();
                            string TitleDo = "";
                            WhereString = AtFun(MdbModel.SqlLink, LabelHtml.Model_Seo.At, MdbID, LabelHtml.Model_Seo.Name, ref DataList, ref TitleDo, RelationList, WordList, "", RunDepth, DataPageCount);
                            DataList.Clear();
                            RelationList.Clear();
                            RelationList = null;
                            WordList.Clear();
                            WordList = null;
                            int conLength = 0;
                            // conLength is passed by reference and starts at 0, as do both index
                            // arguments. A non-empty condition is prefixed with " Where ".
                            SeoString.Append(SelFunWhile(LabelHtml, TemID, ref conLength, MdbID, LabelHtml.Model_Seo.Name, SeoStr, 0, DefaultStr, 0, LayoutArray, LabelHtml.Model_Seo.Html, WhereString.Length > 0 ? " Where " + WhereString : "", LabelHtml.Model_Seo.Style));
                        }
                    }
                }
                // Because && binds tighter than ||, the fallback runs when Sys is set, or when
                // IsDemo is 1 and FileExt is not "dhtml". It runs only if the query above produced
                // nothing.
                if (LabelHtml.Model_Seo.Sys || IsDemo.Equals(1) && !FileExt.Equals("dhtml"))
                {
                    if (SeoString.Length == 0)
                    {
                        if (Sysdt1.Rows.Count > 0)
                        {
                            // Codes 0, 1 and 2 read WebTitle, WebKeywords and WebDescription from
                            // the first row of Sysdt1. Code 3 passes validation above but has no
                            // case here.
                            for (int i = 0; i < LayoutArray.Length; i++)
                            {
                                switch (LayoutArray[i])
                                {
                                    case "0":
                                        if (!string.IsNullOrEmpty(Sysdt1.Rows[0]["WebTitle"].ToString()))
                                        {
                                            if (LabelHtml.Model_Seo.Html)
                                            {
                                                SeoString.Append("\t<title>" + Transformation(Sysdt1.Rows[0]["WebTitle"].ToString(), TransferMeaning) + "</title>\r\n");
                                            }
                                            else
                                            {
                                                SeoString.Append(Transformation(Sysdt1.Rows[0]["WebTitle"].ToString(), TransferMeaning));
                                                // When Html is off, setting i to the array length
                                                // ends the loop, so only the first available value
                                                // is returned as plain text.
                                                i = LayoutArray.Length;
                                            }
                                        }
                                        else
                                        {
                                            // In that mode an empty site title falls back to
                                            // HtmlValue[2].
                                            if (IsDemo.Equals(1) && !FileExt.Equals("dhtml"))
                                            {
                                                if (LabelHtml.Model_Seo.Html)
                                                {
                                                    SeoString.Append("\t<title>" + Transformation(HtmlValue[2], TransferMeaning) + "</title>\r\n");
                                                }
                                                else
                                                {
                                                    SeoString.Append(Transformation(HtmlValue[2], TransferMeaning));
                                                    i = LayoutArray.Length;
                                                }
                                            }
                                        }
                                        break;
                                    case "1":
                                        if (!string.IsNullOrEmpty(Sysdt1.Rows[0]["WebKeywords"].ToString()))
                                        {
                                            if (LabelHtml.Model_Seo.Html)
                                            {
                                                SeoString.Append("\t<meta name=\"Keywords\" content=\"" + Transformation(Sysdt1.Rows[0]["WebKeywords"].ToString(), TransferMeaning) + "\" />\r\n");
                                            }
                                            else
                                            {
                                                SeoString.Append(Transformation(Sysdt1.Rows[0]["WebKeywords"].ToString(), TransferMeaning));
                                                i = LayoutArray.Length;
                                            }
                                        }
                                        else
                                        {
                                            if (IsDemo.Equals(1) && !FileExt.Equals("dhtml"))
                                            {
                                                if (LabelHtml.Model_Seo.Html)
                                                {
                                                    SeoString.Append("\t<meta name=\"Keywords\" content=\"" + Transformation(HtmlValue[2], TransferMeaning) + "\" />\r\n");
                                                }
                                                else
                                                {
                                                    SeoString.Append(Transformation(HtmlValue[2], TransferMeaning));
                                                    i = LayoutArray.Length;
                                                }
                                            }
                                        }
                                        break;
                                    case "2":
                                        if (!string.IsNullOrEmpty(Sysdt1.Rows[0]["WebDescription"].ToString()))
                                        {
                                            if (LabelHtml.Model_Seo.Html)
                                            {
                                                SeoString.Append("\t<meta name=\"Description\" content=\"" + Transformation(Sysdt1.Rows[0]["WebDescription"].ToString(), TransferMeaning) + "\" />\r\n");
                                            }
                                            else
                                            {
                                                SeoString.Append(Transformation(Sysdt1.Rows[0]["WebDescription"].ToString(), TransferMeaning));
                                                i = LayoutArray.Length;
                                            }
                                        }
                                        else
                                        {
                                            if (IsDemo.Equals(1) && !FileExt.Equals("dhtml"))
                                            {
                                                if (LabelHtml.Model_Seo.Html)
                                                {
                                                    SeoString.Append("\t<meta name=\"Description\" content=\"" + Transformation(HtmlValue[2], TransferMeaning) + "\" />\r\n");
                                                }
                                                else
                                                {
                                                    SeoString.Append(Transformation(HtmlValue[2], TransferMeaning));
                                                }
                                            }
                                        }
                                        break;
                                }
                            }
                        }
                    }
                }
                // LayoutArray is cleared only after both the query and the fallback have used it.
                LayoutArray = null;
            }
            return SeoString.ToString();
        }
        #endregion

        #region 置入表单代码
        /// <summary>
        /// 置入表单代码
        /// </summary>
        /// <param name="FormModel">表单模型</param>
        /// <param name="TemID">模板编号</param>
        /// <param name="DataPageCount">页面数据集</param>
        /// <returns></returns>
        private string FormFun(Form FormModel,string TemID, PageData DataPageCount)
        {
            string DoString = "";
            // A null model, an empty Path or an empty FormType gives the empty string.
            if (FormModel != null)
            {
                if (!string.IsNullOrEmpty(FormModel.Path))
                {
                    if (!string.IsNullOrEmpty(FormModel.FormType))
                    {
                        // For example, Path "Msg" and FormType "Add" give "/Plus/Msg/Add.aspx".
                        string HPath = "/Plus/" + FormModel.Path + "/" + FormModel.FormType + ".aspx";
                        // Sets page-level state as a side effect; it defaults to "cn" when
                        // Language is empty.
                        IsFormLanguage = FormModel.Language.Length > 0 ? FormModel.Language : "cn";
                        // At run time the browser appends the page's own query string to HPath and
                        // writes a script tag. The tag name is split as '<sc'+'ript' so the
                        // literal text does not end the enclosing script element.
                        DoString = "<script type=\"text/javascript\">var UrlP=\"\";var Url=location.href;if(Url.indexOf('?')!=-1){UrlP='?'+Url.split('?')[1];}document.write('<sc'+'ript src=\"" + HPath + "'+UrlP+'\" type=\"text/javascript\"></sc'+'ript>');</script>";
                        //生成静态页面模式下
                        if (FileName.Equals(".dhtml") && IsDemo.Equals(1))
                        {
                            string IsFormStyle = "0";
                            // The template's IsJs setting is read from the Tem record when
                            // FtpLoadData is set. Otherwise it comes from the IsJs_ file for this
                            // template through ReadFileContent, under a key built from the
                            // template id.
                            if (FtpLoadData)
                            {
                                Web.BLL.Admin.Tem.Tem TemBll = new Web.BLL.Admin.Tem.Tem();
                                Web.Model.Admin.Tem.Tem TemModel = TemBll.Read(TemID);
                                if (TemModel != null)
                                {
                                    IsFormStyle = TemModel.IsJs;
                                }
                            }
                            else
                            {
                                IsFormStyle = ReadFileContent("Tem_Js_" + TemID, YQTemDepth + "Template/Velbevio_Tem/IsJs_" + TemID + ".yq");
                            }
                            // Any value other than "0" replaces the script. The query string is
                            // then fetched on the server, HTML-attribute-encoded, then
                            // JavaScript-string-encoded, and written into the script.
                            if (IsFormStyle != "0")
                            {
                                DoString = "<script type=\"text/javascript\">document.write('<sc'+'ript src=\"" + HPath + HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlAttributeEncode(Base.Fun.Fetch.FormQueryString())) + "\" type=\"text/javascript\"></sc'+'ript>');</script>";
                            }
                        }
                    }
                }
            }
            return DoString;
        }
        #endregion
    }

}
