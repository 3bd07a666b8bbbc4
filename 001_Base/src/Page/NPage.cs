/*
 * Builds the HTML pager for a list page. The caller sets Page, MaxPage, Count and PageSize, and
 * optionally PageUrl and PageFileName, then calls PageList. PageList loads display options from a
 * Config read by file name and clamps the current page. It then works out a URL template in which
 * "$$" stands for the page number, taken from the given URL or from the current request. Six
 * section builders each return a fragment, and each fragment goes into a slot whose position comes
 * from the config. Every builder turns a page number into a link through PageIndexView. Builders
 * read the shared fields pageurl and pageurlfromrequest, so they must run after PageList has
 * computed the template.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;
using Base.Fun;

namespace Base.Page
{
    public class NPage
    {
        /// <summary>
        /// Total record count. Only the record-range block reads it, to cap the end of the last
        /// page's range.
        /// </summary>
        private int count;

        /// <summary>
        /// When non-empty, this replaces the config's PTotal_1Name as the unit text after the total
        /// count.
        /// </summary>
        public string RecordName
        {
            set { recordname = value; }
            get { return recordname; }
        }
        /// <summary>
        /// 每页记录条数，默认15
        /// </summary>
        public int PageSize
        {
            set { pagesize = value; }
            get { return pagesize; }
        }
        /// <summary>
        /// 页面URL目录点格式如：URl.aspx?page=3&id=10，如果初始化传入的值无'?'，系统自动增加。初始化传入的值页码必须是page=$$,如URl.aspx?page=$$&id=10
        /// </summary>
        public string PageUrl
        {
            // Write-only. An empty value makes PageList derive the template from the current
            // request. A value without "$$" gets a "/p$$/" segment added. A value containing
            // "onclick" switches every link to script mode.
            set { pageurl = value; }
        }
        /// <summary>
        /// 分页配置文件名
        /// </summary>
        public string PageFileName
        {
            set { pagefilename = value; }
        }
        /// <summary>
        /// 当前页码
        /// </summary>
        public int Page
        {
            // PageList clamps this into 1..MaxPage before any builder reads it.
            set { page = value; }
        }
        /// <summary>
        /// 总页数
        /// </summary>
        public int MaxPage
        {
            // With MaxPage 0, PageList raises the page to 1 and then lowers it to 0, because the
            // upper clamp runs last.
            set { Maxpage = value; }
        }
        /// <summary>
        /// 总记录数
        /// </summary>
        public int Count
        {
            set { count = value; }
        }

        public string PageCss
        {
            // PageList overwrites this with the config's PageCss, so a value set before the call
            // does not survive it.
            set { pagecss = value; }
            get { return pagecss; }
        }
        /// <summary>
        /// 取得结果
        /// </summary>
        public string PageList()
        {
            // The config must be loaded before any builder runs, because every section reads its
            // switches and label texts from pageconfig.
            pageconfig.ReadConfig(pagefilename);
            pagecss = pageconfig.PageCss;
            if (page <= 0)
            {
                page = 1;
            }
            // The upper clamp runs after the lower one, so MaxPage wins when the two disagree.
            if (page > Maxpage)
            {
                page = Maxpage;
            }
            // This records whether the template will come from the request. A request-derived
            // template gets HTML and JavaScript encoding later, and it is never treated as a
            // script template.
            pageurlfromrequest = pageurl.Length == 0;
            if (pageurl.Length == 0)
            {
                pageurl = HttpUtility.UrlDecode(Fetch.CurrentUrl);
                // The current URL is kept only as a bare path. Anything with a query string, or
                // with a dot in its last six characters (a file name), is dropped so the
                // request-based branch below rebuilds it.
                if (pageurl.Contains("?") || (pageurl.Length > 6 && pageurl.Substring(pageurl.Length - 6).Contains(".")))
                {
                    pageurl = "";
                }
            }
            if (pageurl.Length > 0)
            {
                // The && pair binds before the ||. A value containing ":/" but neither "://" nor a
                // leading "//", or any value containing "/TemResolve/", is discarded and handled
                // as if it came from the request.
                if (!pageurl.Contains("://") && !pageurl.StartsWith("//") && pageurl.Contains(":/") || pageurl.Contains("/TemResolve/"))
                {
                    pageurl = "";
                    pageurlfromrequest = true;
                }
            }

            if (pageurl.Length == 0)
            {
                string temp = HttpUtility.UrlDecode(Fetch.CurrentUrl);
                string temp3 = HttpUtility.UrlDecode(Fetch.CurrentUrl_Http);
                // Appending "?" to both sides means the path part of CurrentUrl must appear in
                // CurrentUrl_Http followed by a query marker or its end. Only then is a
                // query-string template built.
                if ((temp3 + "?").Contains(temp.Split('?')[0] + "?"))
                {
                    // The existing page=N parameter and its trailing "&" are removed, then any
                    // posted form fields are appended, so the template keeps every other
                    // parameter.
                    pageurl = fun.ReplaceText(Fetch.QueryString(), @"page=([0-9]*)([&]?)", "");
                    string fromvalue = Fetch.Form();
                    if (fromvalue.Length > 0)
                    {
                        if (pageurl.Length > 0)
                        {
                            pageurl = pageurl + "&" + fromvalue;
                        }
                        else
                        {
                            pageurl = fromvalue;
                        }
                    }
                    if (pageurl.Contains("?"))
                    {
                        pageurl += "&page=$$";
                    }
                    else if (pageurl.Length > 0)
                    {
                        pageurl = "?" + pageurl + "&page=$$";
                    }
                    else
                    {
                        pageurl = "?page=$$";
                    }
                    // The steps can leave a doubled "&". For example, query "id=10&page=3" becomes
                    // "id=10&". With no "?" present, this yields "?id=10&&page=$$", which this
                    // line turns into "?id=10&page=$$".
                    pageurl = pageurl.Replace("&&", "&");
                }
                else if (temp.Length > 6 && temp.Substring(temp.Length - 6).Contains("."))
                {
                    // This handles a path ending in a file name. The name is split from its
                    // directory so the page marker can go into the name or before it.
                    int si = temp.LastIndexOf("/");
                    string xurl = temp.Substring(si + 1);
                    string baseurl = temp.Substring(0, si);
                    if (xurl.IndexOf("default.", StringComparison.CurrentCultureIgnoreCase) == -1 && xurl.IndexOf("index.", StringComparison.CurrentCultureIgnoreCase) == -1)
                    {
                        xurl = fun.ReplaceText(xurl, @"_([0-9]*)\.", "_$$$$.");
                        if (!xurl.Contains("_$$."))
                        {
                            xurl = xurl.Replace(".", "_$$.");
                        }
                        pageurl =baseurl + "/" + xurl;
                    }
                    else
                    {
                        // For default and index pages, the marker is a "/p$$/" folder instead. An
                        // existing "/pN/" is reused; otherwise "/news/index.html" becomes
                        // "/news/p$$/index.html".
                        pageurl =  fun.ReplaceText(temp, "/p([0-9]*)/", "/p$$$$/");
                        if (!pageurl.Contains("/p$$/"))
                        {
                            pageurl = baseurl + "/p$$/" + xurl;
                        }
                    }
                }
                else
                {
                    // Directory-style path. A trailing "/" is forced so the "/pN/" pattern can
                    // match the last segment. With no match, "/news" becomes "/news/" and then
                    // "/news/p$$/", because the last "/" is the final character.
                    temp = temp.TrimEnd('/') + "/";
                    pageurl = fun.ReplaceText(temp, "/p([0-9]*)/", "/p$$$$/");
                    if (!pageurl.Contains("/p$$/"))
                    {
                        int xi=temp.LastIndexOf("/");
                        if(xi==-1){
                            pageurl = pageurl.TrimEnd('/') + "/p$$/";
                        }else{
                            pageurl = temp.Substring(0, xi) + "/p$$/";
                            if (temp.Length > xi)
                            {
                                pageurl += temp.Substring(xi + 1);
                            }
                        }
                    }
                }
            }
            else if (!pageurl.Contains("$$"))
            {
                // A dot in the last five characters marks a file name. The "/p$$" folder is
                // inserted before the last "/", e.g. "/a/b.html" becomes "/a/p$$/b.html". A value
                // with no "/" gets "/p$$/" prefixed.
                if (pageurl.Length > 5 && pageurl.Substring(pageurl.Length - 5).Contains("."))
                {
                    pageurl = fun.ReplaceText(pageurl, "/p([0-9]*)/", "/p$$$$/");
                    if (!pageurl.Contains("/p$$/"))
                    {
                        int xi = pageurl.LastIndexOf("/");
                        if (xi == -1)
                        {
                            pageurl = "/p$$/" + pageurl;
                        }
                        else
                        {
                            pageurl = pageurl.Substring(0, xi) + "/p$$" + pageurl.Substring(xi);
                        }
                    }
                }
                else
                {
                    // A folder-style caller URL gets "p$$/" appended after a forced trailing "/",
                    // e.g. "/list" becomes "/list/p$$/". An existing "/pN/" folder is converted
                    // instead.
                    if (!pageurl.EndsWith("/"))
                    {
                        pageurl += "/";
                    }
                    pageurl = fun.ReplaceText(pageurl, "/p([0-9]*)/", "/p$$$$/");
                    if (!pageurl.Contains("/p$$/"))
                    {
                        pageurl += "p$$/";
                    }
                }
            }
            StringBuilder str = new StringBuilder();
            // The template is placed inside a single-quoted JavaScript literal that sits in an
            // onsubmit attribute. A request-derived value is therefore JS-string encoded and then
            // attribute encoded. A caller-supplied value is inserted as given.
            string scripturl = pageurlfromrequest ? HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(pageurl)) : pageurl;
            if (!PageUrlIsScript())
            {
                // The jump form wraps the whole pager, so the submit button from PageFormStr
                // triggers this onsubmit. The script reads the first input, accepts only
                // 1..MaxPage and not the current page, and fills "$$".
                if (pageconfig.Pform.Equals("1"))
                {
                    // With PgoMess set, a rejected number shows that message, and page 1 drops
                    // "_1.". Without it, a rejected number goes to the last page, and page 1 loses
                    // a trailing "/p1/".
                    if (pageconfig.PgoMess.Length > 0)
                    {
                        str.Append("<div class=\"page\"><form method=\"POST\" name=\"VelbeVioPageForm\" action=\"\" onsubmit=\"var dobj=this.getElementsByTagName('input');var d=parseInt(dobj[0].value);if(d>=1 && d<=" + Maxpage.ToString() + " && d!=" + page + "){var url='" + scripturl + "'.replace('$$',d).replace('_'+'1.','.');location.href=url;}else{alert('" + pageconfig.PgoMess + "')}return false;\">");
                    }
                    else
                    {
                        str.Append("<div class=\"page\"><form method=\"POST\" name=\"VelbeVioPageForm\" action=\"\" onsubmit=\"var dobj=this.getElementsByTagName('input');var d=parseInt(dobj[0].value);if(d>=1 && d<=" + Maxpage.ToString() + " && d!=" + page + "){var url='" + scripturl + "'.replace('$$',d);if(d==1){url = url.replace(/\\/p1\\/$/i, '/');};location.href=url;}else{var url='" + scripturl + "'.replace('$$','" + Maxpage.ToString() + "');if(d==1){url = url.replace(/\\/p1\\/$/i, '/');};location.href=url;}return false;\">");
                    }
                }
                else
                {
                    str.Append("<div class=\"page\">");
                }
            }
            else
            {
                str.Append("<div class=\"page\">");
            }


            // There are six slots, in output order. Each section's position setting is parsed to
            // an index, so two sections with the same index overwrite each other and the later
            // assignment wins. A non-numeric value makes int.Parse throw, and an index outside
            // 0..5 throws on the array access.
            string[] pageIndex ={"", "", "", "", "", ""};
            pageIndex[int.Parse(fun.IsZero(pageconfig.PinfoPageWz))] =PageInfoPageStr();
            pageIndex[int.Parse(fun.IsZero(pageconfig.PinfoRecordWz))] = PageInfoRecordStr();
            pageIndex[int.Parse(fun.IsZero(pageconfig.PIndexWz))] = PageIndexStr();
            pageIndex[int.Parse(fun.IsZero(pageconfig.PpagelistWz))] = PageListStr();
            pageIndex[int.Parse(fun.IsZero(pageconfig.PEndWz))] = PageEndStr();
            pageIndex[int.Parse(fun.IsZero(pageconfig.PformWz))] = PageFormStr();
            for (int i = 0; i < pageIndex.Length; i++)
            {
                str.Append(pageIndex[i]);
            }
            if (!PageUrlIsScript())
            {
                if (pageconfig.Pform.Equals("1"))
                {
                    str.Append("</form>");
                }
            }
            str.Append("</div>");
            return str.ToString();
        }

        /// <summary>
        /// Renders the page-number box and its labels. It appears when links are not scripts, or
        /// when Pform_2 is "0" even for scripts. In that second case it has no surrounding form and
        /// no submit button.
        /// </summary>
        private string PageFormStr()
        {
            StringBuilder str = new StringBuilder();
            //form
            if (!PageUrlIsScript() || pageconfig.Pform_2.Equals("0"))
            {
                if (pageconfig.Pform.Equals("1"))
                {
                    str.Append("<span class=\"Pform\">");
                    if (pageconfig.Pform_0.Equals("1"))
                    {
                        str.Append("<span class=\"Pmes1\">" + (pageconfig.Pform_0Name.Length>0?pageconfig.Pform_0Name:"&nbsp;") + "</span>");
                    }
                    // The box starts with the current page. Its key handlers strip non-digits, so
                    // the wrapper's parseInt sees digits only.
                    str.Append("<input type=\"text\" value=\"" + page.ToString() + "\" name=\"PageV\" class=\"Pbd\" onkeyup=\"this.value=this.value.replace(/\\D/g, '');\" onafterpaste=\"this.value=this.value.replace(/\\D/g, '');\" />");
                    if (pageconfig.Pform_1.Equals("1"))
                    {
                        str.Append("<span class=\"Pmes2\">" + (pageconfig.pform_1Name.Length>0?pageconfig.pform_1Name:"&nbsp;") + "</span>");
                    }
                    if (!pageconfig.Pform_2.Equals("0"))
                    { 
                        str.Append("<input type=\"submit\" class=\"Pgo\" value=\"" + (pageconfig.Pgo.Length>0?pageconfig.Pgo:"&nbsp;") + "\" />");
                    }
                    str.Append("</span>");
                }
            }
            return str.ToString();
        }

        /// <summary>
        /// Shows "current page" and "total pages" blocks. Each has an optional prefix and suffix
        /// text taken from the config when the matching switch is "1".
        /// </summary>
        private string PageInfoPageStr()
        {
            //PinfoPage
            if (pageconfig.PinfoPage.Equals("1"))
            {
                return "<span class=\"PinfoPage\">" + (pageconfig.Pcurrent.Equals("1") ? "<span class=\"Pcurrent\">" + (pageconfig.Pcurrent_0.Equals("1") ? pageconfig.Pcurrent_0Name : "") + "<b>" + page.ToString() + "</b>" + (pageconfig.Pcurrent_1.Equals("1") ? pageconfig.Pcurrent_1Name : "") + "</span>" : "")
                + (pageconfig.Ppage.Equals("1") ? "<span class=\"Ppage\">" + (pageconfig.Ppage_0.Equals("1") ? pageconfig.Ppage_0Name : "") + "<b>" + Maxpage + "</b>" + (pageconfig.Ppage_1.Equals("1") ? pageconfig.Ppage_1Name : "") + "</span>" : "")
                + "</span>";
            }
            return "";

        }

        private string PageInfoRecordStr()
        {
            //PinfoRecord
            if (pageconfig.PinfoRecord.Equals("1"))
            {
                // Shows the record range start as (page-1)*pagesize and the end as the smaller of
                // page*pagesize and count. For example, page 3 with size 15 and count 40 shows 30
                // and 40. The unit after the total prefers RecordName.
                return "<span class=\"PinfoRecord\">" + (pageconfig.Precord.Equals("1") ? "<span class=\"Precord\">" + (pageconfig.Precord_0.Equals("1") ? pageconfig.Precord_0Name : "") + "<b>" + ((page - 1) * pagesize).ToString() + "</b>" + (pageconfig.Precord_1.Equals("1") ? pageconfig.Precord_1Name : "") + "<b>" + (page * pagesize > count ? count : page * pagesize).ToString() + "</b>" + (pageconfig.Precord_2.Equals("1") ? pageconfig.Precord_2Name : "") + "</span>" : "")
            + (pageconfig.PTotal.Equals("1") ? "<span class=\"PTotal\">" + (pageconfig.PTotal_0.Equals("1") ? pageconfig.PTotal_0Name : "") + "<b>" + count + "</b>" + (pageconfig.PTotal_1.Equals("1") ? (recordname.Length > 0 ? recordname : pageconfig.PTotal_1Name) : "") + "</span>" : "")
          + "</span>";
            }
            return "";
        }
        /// <summary>
        /// Builds the first and previous links. The block is hidden on page 1 unless PIndex_View is
        /// "1". On page 1 both links become inert anchors with a *Select class. PIndexType "1"
        /// shows "1.." instead of the configured name.
        /// </summary>
        private string PageIndexStr()
        {
            StringBuilder str = new StringBuilder();
            //********************************************************************首页
            //PIndex  
            if (pageconfig.PIndex.Equals("1"))
            {
                if (page > 1 || pageconfig.PIndex_View.Equals("1"))
                {
                    str.Append("<span class=\"PIndex\">");
                    //首页
                    if (pageconfig.PIndex_0.Equals("1"))
                    {
                        if (page.Equals(1))
                        {
                            if (pageconfig.PIndexType.Equals("1"))
                            {
                                str.Append("<a class=\"Pindex PindexSelect\" href=\"\" onclick=\"return false;\">1..</a>");
                            }
                            else
                            {
                                str.Append("<a class=\"Pindex PindexSelect\" href=\"\" onclick=\"return false;\">" + (pageconfig.PIndex_0Name.Length>0?pageconfig.PIndex_0Name:"&nbsp;") + "</a>");
                            }
                        }
                        else if (pageconfig.PIndexType.Equals("1"))
                        {
                            str.Append("<a class=\"Pindex\" href=\"" + PageIndexView(1) + "\" target=\"_self\">1..</a>");
                        }
                        else
                        {
                            str.Append("<a class=\"Pindex\" href=\"" + PageIndexView(1) + "\" target=\"_self\">" + (pageconfig.PIndex_0Name.Length>0?pageconfig.PIndex_0Name:"&nbsp;") + "</a>");
                        }
                    }
                    //上页
                    if (pageconfig.PIndex_1.Equals("1"))
                    {
                        if (page.Equals(1))
                        {
                            str.Append("<a class=\"Pprev PprevSelect\" href=\"\" onclick=\"return false;\">" + (pageconfig.PIndex_1Name.Length > 0 ? pageconfig.PIndex_1Name : "&nbsp;") + "</a>");
                        }
                        else
                        {
                            // The page==1 case is handled above, so page-1 is at least 1 here. The
                            // guard still floors the target at 1.
                            str.Append("<a class=\"Pprev\" href=\"" + PageIndexView(page - 1 > 0 ? page - 1 : 1) + "\" target=\"_self\">" + (pageconfig.PIndex_1Name.Length > 0 ? pageconfig.PIndex_1Name : "&nbsp;") + "</a>");
                        }
                    }
                    if (pageconfig.PIndexEnd.Equals("1"))
                    {
                        // The PIndexEnd text is added only while later pages exist.
                        if (page < Maxpage)
                        {
                            str.Append("<span class=\"PindexEnd\">" + (pageconfig.PIndexEndName.Length > 0 ? pageconfig.PIndexEndName : "&nbsp;") + "</span>");
                        }
                    }
                    str.Append("</span>");
                }
            }
            return str.ToString();
        }

        /// <summary>
        /// Mirrors PageIndexStr for next and last links. It is hidden on the last page unless
        /// PEnd_View is "1", and its links become inert there. PEndType "1" shows ".." plus MaxPage
        /// as the last-page text.
        /// </summary>
        private string PageEndStr()
        {
            StringBuilder str = new StringBuilder();
            //********************************************************************末页
            //Pend
            if (pageconfig.PEnd.Equals("1"))
            {
                if (page < Maxpage || pageconfig.PEnd_View.Equals("1"))
                {
                    str.Append("<span class=\"PEnd\">");
                    //下页
                    if (pageconfig.PEnd_0.Equals("1"))
                    {
                        if (page.Equals(Maxpage))
                        {
                            str.Append("<a class=\"Pnext PnextSelect\" href=\"\" onclick=\"return false;\">" + (pageconfig.PEnd_0Name.Length > 0 ? pageconfig.PEnd_0Name : "&nbsp;") + "</a>");
                        }
                        else
                        {
                            // Targets page+1, capped at MaxPage.
                            str.Append("<a class=\"Pnext\" href=\"" + PageIndexView(page + 1 < Maxpage ? page + 1 : Maxpage) + "\" target=\"_self\">" + (pageconfig.PEnd_0Name.Length > 0 ? pageconfig.PEnd_0Name : "&nbsp;") + "</a>");
                        }
                    }
                    //末页
                    if (pageconfig.PEnd_1.Equals("1"))
                    {
                        if (page.Equals(Maxpage))
                        {
                            if (pageconfig.PEndType.Equals("1"))
                            {
                                str.Append("<a class=\"Pend PendSelect\" href=\"\" onclick=\"return false;\">.." + Maxpage.ToString() + "</a>");
                            }
                            else
                            {
                                str.Append("<a class=\"Pend PendSelect\" href=\"\" onclick=\"return false;\">" + (pageconfig.PEnd_1Name.Length > 0 ? pageconfig.PEnd_1Name : "&nbsp;") + "</a>");
                            }
                        }
                        else if (pageconfig.PEndType.Equals("1"))
                        {
                            str.Append("<a class=\"Pend\" href=\"" + PageIndexView(Maxpage) + "\" target=\"_self\">.." + Maxpage.ToString() + "</a>");
                        }
                        else
                        {
                            str.Append("<a class=\"Pend\" href=\"" + PageIndexView(Maxpage) + "\" target=\"_self\">" + (pageconfig.PEnd_1Name.Length > 0 ? pageconfig.PEnd_1Name : "&nbsp;") + "</a>");
                        }
                    }
                    str.Append("</span>");
                }
            }
            return str.ToString();
        }
        //视图页码
        private string PageIndexView(int page)
        {
            string temp = pageurl.Replace("$$", page.ToString());
            if (page.Equals(1))
            {
                temp = temp.Replace("?page=1&", "?").Replace("?page=1", "").Replace("&page=1", "").Replace("_1.", ".");
                if (temp.Length > 0)
                {
                    if (temp.ToLower().EndsWith("/p1/"))
                    {
                        temp = temp.Substring(0, temp.Length - 3);
                    }
                }
                else
                {
                    // If stripping empties the URL, e.g. template "?page=$$", the unstripped
                    // "?page=1" is used so the href is not blank.
                    temp = pageurl.Replace("$$", page.ToString());
                }
            }
            if (PageUrlIsScript())
            {
                // The value goes inside href="...". The leading '#" ' closes href, and the trimmed
                // template follows as raw markup (an onclick attribute). The builder's own closing
                // quote then ends it, giving href="#" followed by the template's handler ending in
                // return false;.
                temp = "#\" "+temp.TrimEnd('"')+"return false;";
            }
            else if (pageurlfromrequest)
            {
                temp = HttpUtility.HtmlAttributeEncode(temp);
            }
            return temp;
        }
        private bool PageUrlIsScript()
        {
            // Only a caller-supplied template counts as script, matched on "onclick" in any case.
            // Request-derived URLs are always plain links.
            return !pageurlfromrequest && pageurl.ToLower().Contains("onclick");
        }
        /// <summary>
        /// Builds the numbered links. The current page is an inert Pmodern anchor, optionally
        /// followed by "/MaxPage".
        /// </summary>
        private string PageListStr()
        {
            StringBuilder str = new StringBuilder();
            //********************************************************************页码 分页 
            //Ppagelist                
            if (pageconfig.Ppagelist.Equals("1"))
            {
                str.Append("<span class=\"Ppagelist\">");
                if (pageconfig.Pstate_0.Equals("1"))
                {
                    str.Append("<span class=\"Pstate\">" + (pageconfig.Pstate_0Name.Length > 0 ? pageconfig.Pstate_0Name : "&nbsp;") + "</span>");
                }
                switch (pageconfig.PpagelistType)
                {
                    case "2":

                        // Type "2" is a window of page±5. Near the start the window shifts right:
                        // page 2 with MaxPage 20 gives start -3, so it shifts by 4 and shows
                        // 1..11. Near the end it is only clipped: page 19 shows 14..20.
                        int temp = page - 5;
                        int t_4 = 0;
                        if (temp < 1)
                        {
                            t_4 = 1 - temp;
                            temp = 1;
                        }
                        int temp2 = page + 5;
                        temp2 += t_4;
                        if (temp2 > Maxpage)
                        {
                            temp2 = Maxpage;
                        }
                        for (int i = temp; i <= temp2; i++)
                        {
                            if (i == page)
                            {
                                str.Append("<span class=\"Ppage\"><a href=\"#\" onclick=\"return false;\" class=\"Pmodern\" target=\"_self\">" + i.ToString() + "</a>" + (pageconfig.AllPage.Equals("1") ? "<span class=\"AllPage\">/" + Maxpage.ToString() + "</span>" : "") + "</span>");
                            }
                            else
                            {
                                str.Append("<span class=\"Ppage\"><a href=\"" + PageIndexView(i) + "\" target=\"_self\">" + i.ToString() + "</a></span>");
                            }
                        }
                        break;
                    default:
                        // With ten or fewer pages, every page is listed.
                        if (Maxpage <= 10)
                        {
                            for (int i = 1; i <= Maxpage; i++)
                            {
                                if (i == page)
                                {
                                    str.Append("<span class=\"Ppage\"><a href=\"#\" onclick=\"return false;\" class=\"Pmodern\" target=\"_self\">" + i.ToString() + "</a>" + (pageconfig.AllPage.Equals("1") ? "<span class=\"AllPage\">/" + Maxpage.ToString() + "</span>" : "") + "</span>");
                                }
                                else
                                {
                                    str.Append("<span class=\"Ppage\"><a href=\"" + PageIndexView(i) + "\" target=\"_self\">" + i.ToString() + "</a></span>");
                                }
                            }
                        }
                        else
                        {
                            int temp_3 = page;
                            // Past page 6, pages 1 and 2 and an ellipsis come first. Pages
                            // page-2..page follow only when at least five pages remain after the
                            // current one.
                            if (page > 6)
                            {
                                str.Append("<span class=\"Ppage\"><a href=\"" + PageIndexView(1) + "\" target=\"_self\">1</a></span><span class=\"Ppage\"><a href=\"" + PageIndexView(2) + "\" target=\"_self\">2</a></span><span>...</span>");
                                if (page + 5 <= Maxpage)
                                {
                                    for (int i = page - 2; i <= page; i++)
                                    {
                                        if (i == page)
                                        {
                                            str.Append("<span class=\"Ppage\"><a href=\"#\" onclick=\"return false;\" class=\"Pmodern\" target=\"_self\">" + i.ToString() + "</a>" + (pageconfig.AllPage.Equals("1") ? "<span class=\"AllPage\">/" + Maxpage.ToString() + "</span>" : "") + "</span>");
                                        }
                                        else
                                        {
                                            str.Append("<span class=\"Ppage\"><a href=\"" + PageIndexView(i) + "\" target=\"_self\">" + i.ToString() + "</a></span>");
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // For pages 1 to 6, pages 1..6 are listed, and the tail below
                                // continues from 6.
                                temp_3 = 6;
                                for (int i = 1; i <= 6; i++)
                                {
                                    if (i == page)
                                    {
                                        str.Append("<span class=\"Ppage\"><a href=\"#\" onclick=\"return false;\" class=\"Pmodern\" target=\"_self\">" + i.ToString() + "</a>" + (pageconfig.AllPage.Equals("1") ? "<span class=\"AllPage\">/" + Maxpage.ToString() + "</span>" : "") + "</span>");
                                    }
                                    else
                                    {
                                        str.Append("<span class=\"Ppage\"><a href=\"" + PageIndexView(i) + "\" target=\"_self\">" + i.ToString() + "</a></span>");
                                    }
                                }
                            }
                            // If at least five pages follow temp_3, it shows the next two, an
                            // ellipsis, and the last two; otherwise it shows the last six. For
                            // example, MaxPage 20 and page 10 give 1 2 … 8 9 10 11 12 … 19 20.
                            // Page 17 gives 1 2 … 15..20.
                            if (temp_3 + 5 <= Maxpage)
                            {
                                for (int j = temp_3 + 1; j <= temp_3 + 2; j++)
                                {
                                    if (j == page)
                                    {
                                        str.Append("<span class=\"Ppage\"><a href=\"#\" onclick=\"return false;\" class=\"Pmodern\" target=\"_self\">" + j.ToString() + "</a>" + (pageconfig.AllPage.Equals("1") ? "<span class=\"AllPage\">/" + Maxpage.ToString() + "</span>" : "") + "</span>");
                                    }
                                    else
                                    {
                                        str.Append("<span class=\"Ppage\"><a href=\"" + PageIndexView(j) + "\" target=\"_self\">" + j.ToString() + "</a></span>");
                                    }
                                }
                                str.Append("<span>...</span>");
                                for (int i = Maxpage - 1; i <= Maxpage; i++)
                                {
                                    if (i == page)
                                    {
                                        str.Append("<span class=\"Ppage\"><a href=\"#\" onclick=\"return false;\" class=\"Pmodern\" target=\"_self\">" + i.ToString() + "</a>" + (pageconfig.AllPage.Equals("1") ? "<span class=\"AllPage\">/" + Maxpage.ToString() + "</span>" : "") + "</span>");
                                    }
                                    else
                                    {
                                        str.Append("<span class=\"Ppage\"><a href=\"" + PageIndexView(i) + "\" target=\"_self\">" + i.ToString() + "</a></span>");
                                    }
                                }
                            }
                            else
                            {
                                for (int i = Maxpage - 5; i <= Maxpage; i++)
                                {
                                    if (i == page)
                                    {
                                        str.Append("<span class=\"Ppage\"><a href=\"#\" onclick=\"return false;\" class=\"Pmodern\" target=\"_self\">" + i.ToString() + "</a>" + (pageconfig.AllPage.Equals("1") ? "<span class=\"AllPage\">/" + Maxpage.ToString() + "</span>" : "") + "</span>");
                                    }
                                    else
                                    {
                                        str.Append("<span class=\"Ppage\"><a href=\"" + PageIndexView(i) + "\" target=\"_self\">" + i.ToString() + "</a></span>");
                                    }
                                }
                            }
                        }
                        break;
                }
                if (pageconfig.Pstate_1.Equals("1"))
                {
                    str.Append("<span class=\"Pstate\">" + (pageconfig.Pstate_1Name.Length > 0 ? pageconfig.Pstate_1Name : "&nbsp;") + "</span>");
                }
                str.Append("</span>");
            }
            return str.ToString();
        }

        /// <summary>
        /// Reloaded from pagefilename on each PageList call.
        /// </summary>
        Config pageconfig = new Config();
        //分页配置文件名
        private string pagefilename = "";
        private int page = 1;
        /// <summary>
        /// Holds the template with "$$" once PageList has run. Because PageList replaces it, a
        /// second call on the same instance starts from that template and counts it as
        /// caller-supplied.
        /// </summary>
        private string pageurl = "";
        private bool pageurlfromrequest = false;
        private int Maxpage = 1;
        private int pagesize = 15;
        //条数单位
        private string recordname = "记录";
        private string pagecss = "";
    }
}
