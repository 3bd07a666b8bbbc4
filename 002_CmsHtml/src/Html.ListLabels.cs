/*
 * Expands template labels into HTML. List labels resolve a style module and build the SQL parts
 * through helpers. They fetch rows through the Dividepage pager or a plain or TOP query, then fill
 * templates row by row with nested labels. Instance state links the calls: PageContent and
 * PageTemId turn paged lists into numbered placeholders, and PageMessage keeps per-list counts
 * keyed by PageI. SMWord, AtString, OrderString and IndexString carry query parts from the
 * building call to later page calls. Paging labels read this state; login and redirect labels set
 * the redirect fields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Text.RegularExpressions;
using System.Web.SessionState;
using Base.Page;
using Web.BLL;
using Web.Model;
using Base.Fun;
using Base.Cache;
using CmsHtml.Model;
using Base.Error;
using WebLogin;
using Winista.Text.HtmlParser;
using Winista.Text.HtmlParser.Util;

using Base.DataBase;
#pragma warning disable 1591
namespace CmsHtml
{
public partial class Html : System.Web.UI.Page, IDisposable
    {
        /// <summary>
        /// PageListFun(分页标签)
        /// </summary>
        string PageListFun(string LabelCon, Model.PageList.PageList PageListModel, int Page, int PageI, PageData PageDataCount)
        {
                // Returns the label text unchanged when no paging model is given, the name matches
                // no case, or PageMessage has no entry for PageI.
                string LabelString = LabelCon;
                if (PageListModel != null)
                {
                    switch (PageListModel.Name)
                    {
                        case "pagestring":
                            if (PageMessage.ContainsKey(PageI))
                            {
                                // In demo mode outside dhtml, an empty pager is replaced by a
                                // visible placeholder block so its position can be seen.
                                if (IsDemo.Equals(1) && (!FileExt.Equals("dhtml")) && PageString.Length.Equals(0))
                                {
                                    PageString = "<div class=\"page\">分页显示位置</div>";
                                }
                                string PageStringCon = PageString;
                                // LinkedDel takes precedence; For is applied only when LinkedDel
                                // is empty.
                                if (PageListModel.LinkedDel.Length > 0)
                                {
                                    PageStringCon = CssAdd(PageStringCon, PageListModel.LinkedDel, "LinkedDel");
                                }
                                else if (PageListModel.For.Length > 0)
                                {
                                    PageStringCon = CssAdd(PageStringCon, PageListModel.For, "For");
                                }
                                // With WriteDemo set to 1 the pager renders as nothing.
                                LabelString = (WriteDemo.Equals(1) ? "" : PageStringCon);
                            }
                            break;
                        case "page":
                            if (PageMessage.ContainsKey(PageI))
                            {                                
                                LabelString = PageMessage[PageI].Page.ToString();
                            }
                            break;
                        case "maxcount":
                            // The stored total for PageI is used unless the supplied PageData is
                            // marked IsNoPage. In that case, or when PageI has no entry, the
                            // supplied PageData's MaxCount is used; with neither, the label stays
                            // unchanged.
                            if (PageMessage.ContainsKey(PageI) && (PageDataCount == null || (PageDataCount != null && (!PageDataCount.IsNoPage))) )
                            {
                                LabelString = PageMessage[PageI].MaxCount.ToString();
                            }
                            else
                            {
                                if (PageDataCount != null)
                                {
                                    LabelString = PageDataCount.MaxCount.ToString();
                                }
                            }
                            break;
                        case "pagestartrecord":
                            if (PageMessage.ContainsKey(PageI))
                            {
                                LabelString = PageMessage[PageI].PageState.ToString();
                            }
                            break;
                        case "pageendrecord":
                            if (PageMessage.ContainsKey(PageI))
                            {
                                LabelString = PageMessage[PageI].PageEnd.ToString();
                            }
                            break;
                        case "maxpage":
                            if (PageMessage.ContainsKey(PageI))
                            {
                                LabelString = PageMessage[PageI].PageMax.ToString();
                            }
                            break;
                        case "index":
                            // Both cases read only the PageData passed in, which LabelFun fills
                            // per row before expanding nested labels. Index is the row's position
                            // in the current list; PageIndex is its position counted across pages.
                            if (PageDataCount != null)
                            {
                                LabelString = PageDataCount.Index.ToString();
                            }
                            break;
                        case "pageindex":
                            if (PageDataCount != null)
                            {
                                LabelString = PageDataCount.PageIndex.ToString();
                            }
                            break;
                    }
                }
            
            return LabelString;
        }
        /// <summary>
        /// LabelFun(普通标签)
        /// </summary>
        string LabelFun(HtmlLabel LabelHtml, Model.Label.List ListModel, int Page, int PageI, string TemID, int RunDepth, PageData DataPageCount)
        {
            // RunDepth is incremented locally and passed to every nested evaluation below.
            RunDepth++;
            string LabelCon = LabelHtml.LabelString, LabelString = "", TemPublicIsJs = "0";
            // For a numeric TemID, the script-rendering mode comes from the template record when
            // FtpLoadData is set, otherwise from a cached IsJs file. For a non-numeric TemID it
            // stays "0".
            if (fun.pnumeric(TemID))
            {
                if (FtpLoadData)
                {
                    Web.BLL.Admin.Tem.Tem TemBLL = new Web.BLL.Admin.Tem.Tem();
                    Web.Model.Admin.Tem.Tem Model = TemBLL.Read(TemId);
                    if (Model != null)
                    {
                        TemPublicIsJs = Model.IsJs;
                    }
                }
                else
                {
                    TemPublicIsJs = fun.IsZero(ReadFileContent("Tem_Js_" + TemID, YQTemDepth + "Template/Velbevio_Tem/IsJs_" + TemID + ".yq"));
                }
            }
            // Increments the class-level PageCount counter, not the PageData local declared
            // further down. It also marks the page as paged on the first pass.
            if (Page == 0 && ListModel.Page != null)
            {
                PageCount++;
                IsPage = true;
            }
            if (!IsDemo.Equals(1) || FileExt.Equals("dhtml"))
            {
                if (ListModel.Page != null)
                {
                    // On the first pass of a paged list in a non-script template, or a mode-"2"
                    // template in dhtml, no query runs. The label is registered and a placeholder
                    // returned; the list itself is rendered in a later pass.
                    if (TemPublicIsJs.Equals("0") || (TemPublicIsJs.Equals("2") && FileExt.Equals("dhtml")))
                    {
                        if (Page.Equals(0) && fun.pnumeric(TemID))
                        {
                            // Identical label text reuses the placeholder already issued. A new
                            // label gets "(p" + index + "q)", e.g. the third registered list gets
                            // "(p2q)". Its TemID is added to PageTemId at the same moment, so
                            // PageTemId[PageI] matches PageContent[PageI].
                            HtmlLabel LabelModel = PageContent.Find(l => l.LabelString == LabelCon);
                            if (LabelModel == null)
                            {
                                PageTemId.Add(TemID);
                                LabelHtml.LabelPosition = "(p" + PageContent.Count + "q)";
                                PageContent.Add(LabelHtml);
                                LabelCon = LabelHtml.LabelPosition;
                            }
                            else
                            {
                                LabelCon = LabelModel.LabelPosition;
                            }
                            return LabelCon;
                        }
                    }
                }
            }
            {
                // at is the list-extension id. The style module id comes from StyleModuleID or, if
                // that is not numeric, from that extension's record or cached file.
                string at = ListModel.Style;
                StringBuilder _Content = new StringBuilder();
                string StyleModuleCon = "";
                StyleModule_Word SMWord = new StyleModule_Word();
                SMWord.StyleModuleModel.Id = ListModel.StyleModuleID;
                if (fun.pnumeric(at) || fun.pnumeric(SMWord.StyleModuleModel.Id))
                {
                    Web.Model.Admin.Tem.ListSpread ListSpreadModel = new Web.Model.Admin.Tem.ListSpread();
                    if (!fun.pnumeric(SMWord.StyleModuleModel.Id))
                    {
                        if (FtpLoadData)
                        {
                            Web.BLL.Admin.Tem.ListSpread ListSpreadBLL = new Web.BLL.Admin.Tem.ListSpread();
                            ListSpreadModel = ListSpreadBLL.Read(at);
                            if (ListSpreadModel != null)
                            {
                                SMWord.StyleModuleModel.Id = ListSpreadModel.StyleModuleId;
                            }
                        }
                        else
                        {
                            SMWord.StyleModuleModel.Id = ReadFileContent("Spread_StyleModule_" + at, YQTemDepth + "Template/Velbevio_Spread/StyleModule_" + at + ".yq").Trim();
                        }
                    }
                    if (fun.pnumeric(SMWord.StyleModuleModel.Id))
                    {
                        string CssName = "", FilePath = "";
                        if (FtpLoadData)
                        {
                            Web.BLL.Admin.Tem.StyleModule StyleModuleBLL = new Web.BLL.Admin.Tem.StyleModule();
                            Web.Model.Admin.Tem.StyleModule Model = StyleModuleBLL.Read(SMWord.StyleModuleModel.Id);
                            if (Model != null)
                            {
                                CssName = ListSpreadModel.CssName;

                                // CSS is collected only when Page is 0, so rendering more pages of
                                // the same list does not append the same CSS again.
                                if (Page == 0)
                                {
                                    string Css = Model.Css;
                                    _BaseCss.Append(Css.Length > 0 ? (Css + "\r\n") : "");
                                    Css = ListSpreadModel.Css;
                                    _ExtCss.Append(Css.Length > 0 ? (Css + "\r\n") : "");
                                }
                                SMWord.StyleModuleModel.Item = fun.FNoCon(Model.Item);
                                SMWord.StyleModuleModel.NoItem = fun.FNoCon(Model.NoItem);
                                SMWord.StyleModuleModel.HeaderItem = fun.FNoCon(Model.HeaderItem);
                                SMWord.StyleModuleModel.FooterItem = fun.FNoCon(Model.FooterItem);
                                SMWord.StyleModuleModel.SeparItem = fun.FNoCon(Model.SeparItem);
                                SMWord.StyleModuleModel.AlterItem = fun.FNoCon(Model.AlterItem);
                                FilePath = Model.PathFile;
                            }
                        }
                        else
                        {
                            CssName = ReadFileContent("Spread_CssName_" + at, YQTemDepth + "Template/Velbevio_Spread/CssName_" + at + ".yq");
                            if (Page == 0)
                            {
                                string Css = ReadFileContent("StyleModule_Css" + SMWord.StyleModuleModel.Id, YQTemDepth + "Template/Velbevio_StyleModule/Css_" + SMWord.StyleModuleModel.Id + ".yq");
                                _BaseCss.Append(Css.Length > 0 ? (Css + "\r\n") : "");
                                Css = ReadFileContent("Spread_Css" + at, YQTemDepth + "Template/Velbevio_Spread/Css_" + at + ".yq");
                                _ExtCss.Append(Css.Length > 0 ? (Css + "\r\n") : "");
                            }
                            SMWord.StyleModuleModel.Item = fun.FNoCon(ReadFileContent("StyleModule_Item_" + SMWord.StyleModuleModel.Id, YQTemDepth + "Template/Velbevio_StyleModule/Item_" + SMWord.StyleModuleModel.Id + ".yq"));
                            SMWord.StyleModuleModel.NoItem = fun.FNoCon(ReadFileContent("StyleModule_NoItem_" + SMWord.StyleModuleModel.Id, YQTemDepth + "Template/Velbevio_StyleModule/NoItem_" + SMWord.StyleModuleModel.Id + ".yq"));
                            SMWord.StyleModuleModel.HeaderItem = fun.FNoCon(ReadFileContent("StyleModule_HeaderItem_" + SMWord.StyleModuleModel.Id, YQTemDepth + "Template/Velbevio_StyleModule/HeaderItem_" + SMWord.StyleModuleModel.Id + ".yq"));
                            SMWord.StyleModuleModel.FooterItem = fun.FNoCon(ReadFileContent("StyleModule_FooterItem_" + SMWord.StyleModuleModel.Id, YQTemDepth + "Template/Velbevio_StyleModule/FooterItem_" + SMWord.StyleModuleModel.Id + ".yq"));
                            SMWord.StyleModuleModel.SeparItem = fun.FNoCon(ReadFileContent("StyleModule_SeparItem_" + SMWord.StyleModuleModel.Id, YQTemDepth + "Template/Velbevio_StyleModule/SeparItem_" + SMWord.StyleModuleModel.Id + ".yq"));
                            SMWord.StyleModuleModel.AlterItem = fun.FNoCon(ReadFileContent("StyleModule_AlterItem_" + SMWord.StyleModuleModel.Id, YQTemDepth + "Template/Velbevio_StyleModule/AlterItem_" + SMWord.StyleModuleModel.Id + ".yq"));
                            FilePath = ReadFileContent("StyleModule_PathFile_" + SMWord.StyleModuleModel.Id, YQTemDepth + "Template/Velbevio_StyleModule/PathFile_" + SMWord.StyleModuleModel.Id + ".yq");
                        }
                        // Each module's script path is recorded once, however many lists use it.
                        if (FilePath.Length > 0 && (!_BaseFileJs.Contains(FilePath)))
                        {
                            _BaseFileJs.Add(FilePath);
                        }
                        // The CSS class goes on the header when there is one, otherwise on the
                        // item and alternate item. The empty-list template always receives it.
                        if (SMWord.StyleModuleModel.HeaderItem.Length > 0)
                        {
                            SMWord.StyleModuleModel.HeaderItem = CssAdd(SMWord.StyleModuleModel.HeaderItem, CssName, "Class");
                        }
                        else if (SMWord.StyleModuleModel.Item.Length > 0)
                        {
                            SMWord.StyleModuleModel.Item = CssAdd(SMWord.StyleModuleModel.Item, CssName, "Class");
                            if (SMWord.StyleModuleModel.AlterItem.Length > 0)
                            {
                                SMWord.StyleModuleModel.AlterItem = CssAdd(SMWord.StyleModuleModel.AlterItem, CssName, "Class");
                            }
                        }
                        if (SMWord.StyleModuleModel.NoItem.Length > 0)
                        {
                            SMWord.StyleModuleModel.NoItem = CssAdd(SMWord.StyleModuleModel.NoItem, CssName, "Class");
                        }
                        SMWord.StyleModuleModel.Item = BasicStyleModuleFun(SMWord.StyleModuleModel.Item, TemID, RunDepth);
                        SMWord.StyleModuleModel.NoItem = BasicStyleModuleFun(SMWord.StyleModuleModel.NoItem, TemID, RunDepth);
                        SMWord.StyleModuleModel.HeaderItem = BasicStyleModuleFun(SMWord.StyleModuleModel.HeaderItem, TemID, RunDepth);
                        SMWord.StyleModuleModel.FooterItem = BasicStyleModuleFun(SMWord.StyleModuleModel.FooterItem, TemID, RunDepth);
                        SMWord.StyleModuleModel.SeparItem = BasicStyleModuleFun(SMWord.StyleModuleModel.SeparItem, TemID, RunDepth);
                        SMWord.StyleModuleModel.AlterItem = BasicStyleModuleFun(SMWord.StyleModuleModel.AlterItem, TemID, RunDepth);
                        // In normal mode the joined pieces are only tested for emptiness; when
                        // YQcssCreate is "1" they become the label's output.
                        StyleModuleCon = (SMWord.StyleModuleModel.HeaderItem + SMWord.StyleModuleModel.Item + SMWord.StyleModuleModel.AlterItem + SMWord.StyleModuleModel.SeparItem + SMWord.StyleModuleModel.FooterItem + SMWord.StyleModuleModel.NoItem);
                    }
                }
                else
                {
                    // Without a style module, the list's inline Item is the only template.
                    StyleModuleCon = BasicStyleModuleFun(ListModel.Item, TemID, RunDepth);
                    SMWord.StyleModuleModel.Item = ListModel.Item;
                }
                if (ListModel.Page != null)
                {
                    PageFormat = ListModel.Page.Style;
                }
                if (fun.pnumeric(ListModel.ContentPage))
                {
                    DefaultPageType = ListModel.ContentPage;
                }
                if (StyleModuleCon.Length > 0 && YQcssCreate.Equals("0"))
                {
                    string AtString = "", OrderString = "", IndexString = "";
                    // Query parts are built on the first pass, on every pass for non-paged lists,
                    // and in demo dhtml mode. A later page of a paged list instead reuses the
                    // fields saved below.
                    if (Page == 0 || ((Page != 0) && (ListModel.Page == null) || ((IsDemo.Equals(1)) && (FileExt.Equals("dhtml")))))
                    {
                        WordLabelFun(ref SMWord, ListModel.Name);
                        if (fun.pnumeric(SMWord.MdbModel.Id))
                        {
                            string FromString = SMWord.FromString;
                            List<string> GroupMdb = new List<string>(SMWord.GroupMdb);
                            // The label-expression order (GetOrder) takes precedence over the
                            // structured Order setting, and GetWhere likewise over At. The helpers
                            // take FromString by ref, and the updated text is copied back into
                            // SMWord.
                            if (ListModel.GetOrder.Length > 0)
                            {
                                OrderString = (VelbeVioLabel(ListModel.GetOrder, RunDepth, TemID, DataPageCount));
                                // In CSS-collection or WriteDemo mode the ORDER BY is dropped.
                                if ((YQcssCreate.Equals("1")) || (WriteDemo.Equals(1)))
                                {
                                    OrderString = "";
                                }
                            }
                            else if (ListModel.Order.Length > 0)
                            {
                                OrderString = OrderFun(ListModel.Order, SMWord.SqlLink, SMWord.MdbModel, ref GroupMdb, ref FromString, SMWord.RelationList, SMWord.WordList);
                                SMWord.FromString = FromString;
                            }
                            if (ListModel.GetWhere.Length > 0)
                            {
                                AtString = VelbeVioLabel(ListModel.GetWhere, RunDepth, TemID, DataPageCount);
                            }
                            else
                            {
                                AtString = AtFun(SMWord.SqlLink, ListModel.At, SMWord.MdbModel.Id, ListModel.Name, ref GroupMdb, ref FromString, SMWord.RelationList, SMWord.WordList, TemID, RunDepth, DataPageCount);
                                SMWord.FromString = FromString;
                            }
                            if (ListModel.Page != null)
                            {
                                // The pager needs an index column: the first column flagged as
                                // key, written as "[ListName].[Column]". Without one, IndexString
                                // stays "" and the paged query below is skipped.
                                Web.Model.Admin.Tem.Word WordModel = ReadRowsValue_Word(SMWord.WordList, w => w.Mdbid == SMWord.MdbModel.Id && w.Iscolstat == "1");
                                if (!string.IsNullOrEmpty(WordModel.Wordname))
                                {
                                    IndexString = "[" + ListModel.Name + "].[" + WordModel.Wordname + "]";
                                }
                                // Saved so that later page calls, which skip the building block,
                                // can restore them.
                                this.SMWord = SMWord;
                                this.AtString = AtString;
                                this.OrderString = OrderString;
                                this.IndexString = IndexString;
                            }
                            GroupMdb.Clear();
                            GroupMdb = null;
                        }
                    }
                    int Start = 0, End = 0, Size = 0;
                    DataTable rows = new DataTable();
                    PageData PageCount = new PageData();
                    PageCount.IsNoPage = true;
                    if (ListModel.Page != null)
                    {
                        if (ListModel.Page.Size.Length > 0)
                        {
                            // The page size also sets End, e.g. Size 20 gives End 20.
                            End = Size = Int32.Parse(fun.IsZero((VelbeVioLabel(ListModel.Page.Size, RunDepth, TemID, DataPageCount))));
                        }
                        if (ListModel.Page.Max.Length > 0)
                        {
                            PageCount.PageMax = Int32.Parse(fun.IsZero((VelbeVioLabel(ListModel.Page.Max, RunDepth, TemID, DataPageCount))));
                        }
                        if (!(Page == 0) && (!IsDemo.Equals(1) || !FileExt.Equals("dhtml")))
                        {
                            SMWord = this.SMWord;
                            AtString = this.AtString;
                            OrderString = this.OrderString;
                            IndexString = this.IndexString;
                        }
                        // Paging runs only when there is a FROM clause, a column list and an
                        // index. Otherwise rows stays empty, and the empty template or demo row is
                        // used.
                        if (SMWord.FromString.Length > 0 && SMWord.WordString.Length > 0 && IndexString.Length > 0)
                        {
                            #region 分页列表
                            PageString = "";
                            string RecordName = ListModel.Page.RecordName;
                            // The pager uses the connection selected by SqlLink. It receives the
                            // page, size, FROM text, ORDER BY, index column, column list, and the
                            // WHERE text with any GROUP BY appended.
                            Dividepage PageDLL = new Dividepage(ReadDataLink(SMWord.SqlLink));
                            PageDLL.Page = Page;
                            PageDLL.PageSize = Size;
                            PageDLL.TableName = SMWord.FromString;
                            PageDLL.OrderBy = OrderString;
                            PageDLL.Index = IndexString;
                            PageDLL.Field = SMWord.WordString.ToString();
                            PageDLL.Filter = AtString + (SMWord.WordGroup.Length > 0 ? " Group By " + SMWord.WordGroup.ToString() : "");
                            if (RecordName.Length > 0)
                            {
                                PageDLL.RecordName = RecordName;
                            }
                            // A numeric PageFormat selects the pager layout: its stored content
                            // when FtpLoadData is set, otherwise the path of its cached .yq file.
                            if (fun.pnumeric(PageFormat))
                            {
                                if (FtpLoadData)
                                {
                                    Web.BLL.Admin.Manager.Page PageBLL = new Web.BLL.Admin.Manager.Page();
                                    Web.Model.Admin.Manager.Page PageModel = PageBLL.View(PageFormat);
                                    if (PageModel != null)
                                    {
                                        PageDLL.PageFileName = PageModel.Content;
                                    }
                                }
                                else
                                {
                                    PageDLL.PageFileName = YQTemDepth + "Template/System/Page/" + PageFormat + ".yq";
                                }
                            }
                            // The file-name pattern is derived once by inserting "_$$" before the
                            // extension: "news.html" becomes "news_$$.html". A name without a dot
                            // leaves PageFileName empty.
                            if (FileName.Length > 0 && PageFileName.Length == 0)
                            {
                                int Lastvar = FileName.LastIndexOf(".");
                                if (Lastvar != -1)
                                {
                                    PageFileName = FileName.Substring(0, Lastvar) + "_$$." + FileName.Substring(Lastvar + 1);
                                }
                            }
                            // There are three link styles. Demo dhtml mode gets a script call with
                            // placeholder tokens. When several paged lists share the page, a
                            // script call addresses this list by PageI and its template id.
                            // Otherwise the static file pattern is used, unless the file name
                            // contains "dhtml".
                            if (PageJs && IsDemo == 1 && FileExt.Equals("dhtml"))
                            {
                                PageDLL.PageUrl = "onclick=\"VelbeVioPage('$$','$%$','$%%$','&publicvar=" + (appvarlist.Count > 0 ? "1" : "0") + FunGetPostString() + "','.VelbeVio_Tem_PageList_$%%%$');";
                            }
                            else if (PageContent.Count > 1)
                            {
                                // The template id and query string are escaped with
                                // JScript.htmltojavascriptNoS before going inside the quoted
                                // script arguments.
                                PageDLL.PageUrl = "onclick=\"VelbeVioPage('$$','" + PageI + "','" + JScript.htmltojavascriptNoS(WebPath + "TemResolve/?TemPresolveId=" + PageTemId[PageI].ToString()) + "','" + JScript.htmltojavascriptNoS("&publicvar=" + (appvarlist.Count > 0 ? "1" : "0") + FunGetPostString()) + "','.VelbeVio_Tem_PageList_" + JScript.htmltojavascriptNoS(PageTemId[PageI].ToString()) + "');";
                            }
                            else
                            {
                                if (!FileName.Contains("dhtml"))
                                {
                                    PageDLL.PageUrl = PageFileName;
                                }

                            }
                            // A failed query is logged and rows is cleared, so rendering continues
                            // with the empty template.
                            try
                            {
                                PageDLL.IsSqlRunTime = IsSqlTime;
                                rows = PageDLL.getrows();
                                
                                if (IsSqlTime)
                                {
                                    SaveSqlTime(PageDLL.SqlString, RunDepth, TemID, PageDLL.SqlRunTime);
                                }
                            }
                            catch (Exception ex)
                            {
                                Base.Error.Error.WriteError(ex, YQTemDepth);
                                rows.Clear();
                            }
                            
                            PageCount.Page = PageDLL.Page;
                            PageCount.MaxCount = PageDLL.TotalRow;
                            if (!PageMessage.ContainsKey(PageI))
                            {
                                // When PageMax caps the page count, the total is cut to PageMax *
                                // Size and the pager is rebuilt. For example, PageMax 10 and Size
                                // 20 report MaxCount 200 even if more rows match. Otherwise
                                // PageMax takes the pager's own page count.
                                if (PageCount.PageMax > 0 && PageDLL.MaxPage > PageCount.PageMax)
                                {
                                    PageCount.MaxCount = PageCount.PageMax * Size;
                                    PageDLL.MaxPage = PageCount.PageMax;
                                    PageDLL.createpage();
                                }
                                else
                                {
                                    PageCount.PageMax = PageDLL.MaxPage;
                                }
                                PageMessage.Add(PageI, PageCount);
                            }
                            else
                            {
                                if (PageCount.PageMax > 0 && PageDLL.MaxPage > PageCount.PageMax)
                                {
                                    PageCount.MaxCount = PageCount.PageMax * Size;
                                    PageDLL.MaxPage = PageCount.PageMax;
                                    PageDLL.createpage();
                                }
                                else
                                {
                                    PageCount.PageMax = PageDLL.MaxPage;
                                }
                                // Same capping as the branch above; replacing the entry keeps the
                                // counts of the latest rendered page for PageI.
                                PageMessage[PageI] = PageCount;
                            }
                            // Links containing "_1." are rewritten so page one points at the base
                            // name, e.g. "news_1.html" becomes "news.html".
                            PageString = PageDLL.pagelist.Replace("_1.", ".");
                            PageDLL.Dispose();
                            #endregion
                        }
                    }
                    else if (SMWord.WordString.Length > 0)
                    {
                        #region 无分页列表
                        string fo = "";
                        try
                        {
                            // Scope bounds are one-based. End is the number of rows fetched with
                            // TOP, and Start is made zero-based. Start 3 and End 10 fetch 10 rows
                            // and emit rows 3 to 10 (indexes 2 to 9).
                            if (ListModel.Scope != null)
                            {
                                End = Int32.Parse(fun.IsZero((VelbeVioLabel(ListModel.Scope.End, RunDepth, TemID, DataPageCount))));
                                Start = Int32.Parse(fun.IsZero(VelbeVioLabel(ListModel.Scope.Start, RunDepth, TemID, DataPageCount)));
                                if (Start > 0)
                                {
                                    Start--;
                                }
                            }
                            // TOP is added only for a positive End and a column list that does not
                            // start with "distinct "; otherwise the full query runs.
                            if (End > 0 && (!SMWord.WordString.ToString().StartsWith("distinct ")))
                            {
                                fo = (Difference.SelectTop(SMWord.SqlLink, "Select top " + End + " " + SMWord.WordString + " From " + SMWord.FromString + (AtString.Length > 0 ? " Where " + AtString : "") + (SMWord.WordGroup.Length > 0 ? " Group By " + SMWord.WordGroup : "") + OrderString));
                            }
                            else
                            {
                                fo = ("Select " + SMWord.WordString + " From " + SMWord.FromString + (AtString.Length > 0 ? " Where " + AtString : "") + (SMWord.WordGroup.Length > 0 ? " Group By " + SMWord.WordGroup : "") + OrderString);
                            }
                            // The number of rows returned becomes the total reported through
                            // PageCount to nested labels.
                            rows = ReadDataTable(SMWord.SqlLink, fo, TemID, RunDepth);
                            PageCount.MaxCount = rows.Rows.Count;
                        }
                        catch (Exception ex)
                        {
                            rows.Clear();
                            Base.Error.Error.WriteError(ex, YQTemDepth);
                        }
                        #endregion
                    }
                    int LoopCount = rows.Rows.Count;
                    bool IsInit = false;
                    // Demo output outside dhtml works differently. An empty result still renders
                    // one row with empty values (IsInit) so the template is visible. More than 100
                    // rows are cut to 100, and WriteDemo reduces the output to a single row.
                    if (IsDemo.Equals(1) && (!FileExt.Equals("dhtml")))
                    {
                        if (LoopCount == 0)
                        {
                            IsInit = true;
                            LoopCount = 1;
                            PageCount.MaxCount = 1;
                        }
                        else if (LoopCount > 100)
                        {
                            LoopCount = 100;
                            PageCount.MaxCount = 100;
                        }
                        if (WriteDemo.Equals(1))
                        {
                            LoopCount = 1;
                            PageCount.MaxCount = 1;
                        }
                    }
                    try
                    {
                        try
                        {
                            #region 内容循环初始化标签替换
                            if (LoopCount > 0)
                            {
                                if (ListModel.Page != null && PageMessage.ContainsKey(PageI))
                                {
                                    // Sets the first and last record numbers for the current page,
                                    // e.g. Page 3, Size 20, Start 0 and 15 rows give 41 and 55.
                                    PageMessage[PageI].PageState = ((PageMessage[PageI].Page - 1) * Size + Start + 1);
                                    PageMessage[PageI].PageEnd = ((PageMessage[PageI].Page - 1) * Size + LoopCount);
                                }
                                string LineSpace = ""; int LineNum = 0;//插入行数
                                // LineSpace is inserted after every LineNum rows but not after the
                                // last row. A non-positive LineNum or an empty LineSpace turns it
                                // off. With LineNum 4 and 10 rows it follows rows 4 and 8.
                                if (ListModel.Interval != null)
                                {
                                    LineSpace = ListModel.Interval.LineSpace;
                                    LineNum = Int32.Parse(fun.IsZero(VelbeVioLabel(ListModel.Interval.LineNum, RunDepth, TemID, DataPageCount)));
                                    if (LineNum <= 0)
                                    {
                                        LineSpace = "";
                                    }
                                    if (LineSpace.Length == 0)
                                    {
                                        LineNum = 0;
                                    }
                                }
                                string WordValue = "";
                                StringBuilder NewStyleModule = new StringBuilder();
                                // Each row's block is rebuilt from the pieces. The header goes
                                // before the first row, and the item or alternate item is chosen
                                // by parity counted from Start. The separator follows every row
                                // but the last, and the footer follows the last.
                                for (int w = Start; w < LoopCount; w++)
                                {
                                    NewStyleModule.Remove(0, NewStyleModule.Length);
                                    if (w.Equals(Start) && SMWord.StyleModuleModel.HeaderItem.Length > 0)
                                    {
                                        NewStyleModule.Append(SMWord.StyleModuleModel.HeaderItem);
                                    }
                                    if (SMWord.StyleModuleModel.AlterItem.Length > 0)
                                    {
                                        if ((w - Start) % 2 == 0)
                                        {
                                            NewStyleModule.Append(SMWord.StyleModuleModel.Item);
                                        }
                                        else
                                        {
                                            NewStyleModule.Append(SMWord.StyleModuleModel.AlterItem);
                                        }
                                    }
                                    else
                                    {
                                        NewStyleModule.Append(SMWord.StyleModuleModel.Item);
                                    }
                                    if (SMWord.StyleModuleModel.SeparItem.Length > 0 && (w + 1) < LoopCount)
                                    {
                                        NewStyleModule.Append(SMWord.StyleModuleModel.SeparItem);
                                    }
                                    if ((w + 1).Equals(LoopCount) && SMWord.StyleModuleModel.FooterItem.Length > 0)
                                    {
                                        NewStyleModule.Append(SMWord.StyleModuleModel.FooterItem);
                                    }
                                    string ReadStyleModuleCon = NewStyleModule.ToString();
                                    for (int i = 0; i < SMWord.WordLabel.Count; i++)
                                    {
                                        // WordLabelName maps each placeholder to a result column.
                                        // A value of -1 means no column, and that placeholder is
                                        // left in the text.
                                        int WordName = SMWord.WordLabelName[i];
                                        if (WordName != -1)
                                        {
                                            if (IsInit)
                                            {
                                                WordValue = "";
                                            }
                                            else
                                            {
                                                WordValue = rows.Rows[w][WordName].ToString();
                                            }
                                            // Each placeholder is replaced by the value formatted
                                            // through WordReplaceFormat and UrlHtml; in IsInit
                                            // mode the raw value is "".
                                            ReadStyleModuleCon = ReadStyleModuleCon.Replace(SMWord.WordLabel[i].LabelPosition, UrlHtml( WordReplaceFormat(SMWord.WordLabelStyle[i], SMWord.WordName[WordName].ToString(), WordValue, IsInit, SMWord.WordInfo[WordName], new WordXmlInfoModel(ListModel.Title, ListModel.Content, ListModel.Pic, ListModel.Date),RunDepth,PageCount), SMWord.WordLabelHtml[i]));
                                        }
                                    }
                                    // Nested labels are evaluated per row only when the block
                                    // still contains both "velbevio" and "type". Index is w + 1,
                                    // while PageIndex counts across pages: Page 2, Size 10 and the
                                    // first row give 11.
                                    if (ReadStyleModuleCon.Contains("velbevio") && ReadStyleModuleCon.Contains("type"))
                                    {
                                        PageCount.Index = (w + 1);
                                        PageCount.PageIndex = (Page == 0 ? (w + 1) : ((Page - 1) * Size + w + 1));
                                        VelbeVioLabel(ref ReadStyleModuleCon, RunDepth, Page, PageI, TemID, PageCount);
                                    }
                                    _Content.Append(ReadStyleModuleCon);
                                    if (LineNum > 0 && ((w + 1) % LineNum).Equals(0) && (w + 1 != LoopCount))
                                    {
                                        _Content.Append(LineSpace);
                                    }
                                }
                                NewStyleModule = null;
                            }
                            else if (SMWord.StyleModuleModel.NoItem.Length > 0)
                            {
                                // With zero rows, only the empty-list template is output.
                                _Content.Append(SMWord.StyleModuleModel.NoItem);
                            }
                            #endregion
                        }
                        catch (Exception ex)
                        {
                            Base.Error.Error.WriteError(ex, YQTemDepth);
                        }
                    }
                    finally
                    {
                        // The result table is disposed even when filling the templates fails.
                        rows.Dispose();
                    }
                    LabelString = _Content.ToString();
                    _Content = null;
                }
                else if (YQcssCreate.Equals("1"))
                {
                    LabelString = StyleModuleCon;
                    StyleModuleCon = null;
                }
            }
            // In CSS-collection mode the pager style's CSS is loaded, and the default content-page
            // style's CSS too when it differs.
            if (YQcssCreate.Equals("1"))
            {
                ReadPageCss(PageFormat);
                if (!PageFormat.Equals(DefaultPageType))
                {
                    ReadPageCss(DefaultPageType);
                }
            }
            return LabelString;
        }
        /// <summary>
        /// UserLoginFun(会员登录标签)
        /// </summary>
        string UserLoginFun(Model.User.Login LoginModel)
        {
            string LabelString = "";
            // Skipped only when a write demo is being produced and redirects are disabled.
            if (WriteDemo.Equals(0) || (!IsNoGoUrl))
            {
                WebLogin.Model.Login UserModel = WebLogin.Login.UserLogin();
                // A logged-in user yields "[1,<UserID>]" for the "js" return type and ""
                // otherwise. An anonymous visitor yields "[0,0]" for "js"; otherwise Message
                // becomes an alert script and Url becomes the redirect target.
                if (fun.pnumeric(UserModel.UserID))
                {
                    if (LoginModel.Return.Equals("js"))
                    {
                        LabelString = "[1," + UserModel.UserID + "]";
                    }
                }
                else if (LoginModel.Return.Equals("js"))
                {
                    LabelString = "[0,0]";
                }
                else
                {
                    if (IsDemo == 1 && FileExt == "dhtml")
                    {
                        // In demo dhtml mode an anonymous visit also stops further rendering.
                        IsGoStop = true;
                    }
                    if (LoginModel.Message.Length > 0)
                    {
                        LabelString = "<script type=\"text/javascript\">alert(\"" + JScript.htmltojavascriptNoD(LoginModel.Message) + "\");</script>";
                    }
                    if (LoginModel.Url.Length > 0)
                    {
                        GoToUrl = LoginModel.Url;
                    }
                }
            }
            return LabelString;
        }
        /// <summary>
        /// SysGoTroUrlFun(页面跳转标签)
        /// </summary>
        string SysGoTroUrlFun(Model.Sys.GoToUrl GoToUrlModel)
        {
            string LabelString = "";
            // Always returns ""; its effect is to set IsGoStop and GoToUrl when redirects are
            // allowed and a url is given.
            if (!IsNoGoUrl)
            {
                if (GoToUrlModel.url.Length > 0)
                {
                    IsGoStop = true;
                    GoToUrl = GoToUrlModel.url;
                }
            }
            return LabelString;
        }
        /// <summary>
        /// UserGoUrlFun(会员返回标签)
        /// </summary>
        string UserGoUrlFun(Model.User.GoUrl GoUrlModel)
        {
            // The return URL is URL-encoded into the query string, e.g. "/a?b=1" gives
            // "/User/?ID=%2fa%3fb%3d1".
            return "/User/?ID=" + HttpUtility.UrlEncode(GoUrlModel.Url);
        }
    }
}
#pragma warning restore 1591
