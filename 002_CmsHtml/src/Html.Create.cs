/*
 * Turns template text into page HTML. VelbeVioLabel parses labels out of the content pass after
 * pass and resolves each one through Label2Html, which chooses a resolver by label type. The
 * template branch, TemplateFun, loads a stored template and resolves its labels recursively. It
 * then emits the template inline, as an include file, as a generated script or as a deferred
 * TemResolve request, and caches some results per template id. CreateForMatHtml substitutes path
 * placeholders, injects assets through AddCss, compresses or tidies whitespace and rewrites path
 * prefixes, while ReturnStr normalises entities and can expand include directives. All of these
 * read and change shared instance fields such as ContentPath, TemId, UploadPath, IsContentHead,
 * GetPostString and TemListTime, so the order in which labels resolve affects later results.
 */
using System;
using System.Text;
using System.Web.UI;
using System.IO;
using Base.Fun;
using CmsHtml.Model;
using Web.Model.Admin.Tem;
using System.Collections.Generic;
using System.Web;
using Base.IO;
using Winista.Text.HtmlParser.Lex;
using Web.Model.Admin.Plus;
using CmsHtml.Model.Var;
using System.Text.RegularExpressions;

namespace CmsHtml
{
    public partial class Html : Page
    {
        /// <summary>
        /// Turns &amp;#39; back into an apostrophe and both bullet characters into the &amp;bull;
        /// entity. Include directives are expanded only when FileExt is "dhtml" and IsDemo is 1.
        /// </summary>
        private string ReturnStr(string content)
        {
            content = content.Replace("&#39;", "'");
            content = content.Replace("•", "&bull;");
            content = content.Replace("·", "&bull;");
            if (FileExt.Equals("dhtml") && IsDemo == 1)
            {
                // The pattern accepts single or double quotes around the virtual path and matches
                // lazily, so several directives in one page are found separately; each returned
                // string is replaced in the content as a whole.
                List<string> vlist = Regxp.RegExpValueArray(content, "<\\!--#include([ ]+)virtual=['|\"]([\\S\\s]*?)['|\"]-->");
                if (vlist.Count > 0)
                {
                    foreach (string v in vlist)
                    {
                        if (v.Length > 0)
                        {
                            // Splitting <!--#include virtual="/Template/a.html"--> on '=' takes
                            // "/Template/a.html"-->, splitting that on '-' keeps the quoted path,
                            // and the two trims strip single and then double quotes to leave
                            // /Template/a.html.
                            string v0 = v.Split('=')[1];
                            string v1 = v0.Split('-')[0];
                            string v2 = v1.Trim(new char[] { '\'' }); ;
                            string v3 = v2.Trim(new char[] { '\"' });
                            // Directives whose file does not exist under YQTemDepth stay in the
                            // content unchanged.
                            if (Base.IO.File.isexist(YQTemDepth + v3))
                            {
                                // .aspx targets are run through Server.Execute with the current
                                // form and query string preserved, and their rendered output
                                // replaces the directive. Any other file is read through
                                // ReadFileContent instead.
                                if (v3.Contains(".aspx"))
                                {
                                    StringWriter writer = new StringWriter();
                                    HttpContext.Current.Server.Execute(YQTemDepth + v3, writer, true);
                                    content = content.Replace(v, writer.ToString());
                                    writer.Dispose();
                                }
                                else
                                {
                                    // The first argument to ReadFileContent is the path with every
                                    // slash removed (backslashes are turned into slashes first),
                                    // so /Template/a.html gives Templatea.html; the second
                                    // argument is the full disk path.
                                    content = content.Replace(v, ReadFileContent(v3.Replace("\\", "/").Replace("/", ""), YQTemDepth + v3));
                                }
                            }
                        }
                    }
                }
                vlist.Clear();
            }
            return content;
        }

        //加入CSS
        private string AddCss(string Content)
        {
            // Nothing is added until a </head> has been seen. After that, IsContentHead stays
            // true, so later calls whose content has no </head> still inject assets.
            if (IsContentHead || Content.Contains("</head>"))
            {
                IsContentHead = true;
                //加入披件设置的CSSJS
                if (_BaseFileJs.Count > 0)
                {
                    // Each _BaseFileJs entry is a comma-separated list of file names. This first
                    // pass adds only names ending in .css (case-insensitive); a second pass
                    // further down adds the .js names.
                    foreach (string str in _BaseFileJs)
                    {
                        string[] slist = str.Split(',');
                        string st = "";
                        foreach (string s in slist)
                        {
                            if (s.EndsWith(".css", StringComparison.OrdinalIgnoreCase))
                            {
                                // When UploadPathReplace is set, the UploadPath prefix in the
                                // stylesheet name is swapped for it before the presence check, so
                                // the check looks for the rewritten path.
                                st = UploadPathReplace.Length > 0 ? fun.Replace(s, UploadPath, UploadPathReplace) : s;
                                // A stylesheet already referenced anywhere in the content, matched
                                // case-insensitively, is not added a second time.
                                if (Content.IndexOf(st, StringComparison.OrdinalIgnoreCase) == -1)
                                {
                                    Content = AddCssTwo(Content, st, true);
                                }
                            }
                        }
                        slist = null;
                    }
                }

                //加入表单语言包
                if (IsFormLanguage.Length > 0)
                {
                    // Form assets are added whenever IsFormLanguage is non-empty, and the language
                    // code is passed as a query string on the script URL.
                    Content = AddCssTwo(Content, JsPath + "Form/FormStyleSheet.css", true);
                    Content = AddScriptTwo(Content, JsPath + "Form/FormJScript.js?language=" + IsFormLanguage, true);
                }
                // && binds tighter than ||, so this holds either for a named, non-demo page with a
                // numeric TemId, or for demo.dhtml whatever the other fields are.
                if (FileName.Length > 0 && IsDemo == 0 && fun.pnumeric(TemId) || FileName.Equals("demo.dhtml"))
                {
                    Content = AddCssTwo(Content, ContentPath + "/Style/" + TemId + ".Css", true);
                    if ((Content.IndexOf("<script", StringComparison.OrdinalIgnoreCase) != -1 || Content.IndexOf(" onclick", StringComparison.OrdinalIgnoreCase) != -1)
                         && Content.IndexOf("frontjs.js", StringComparison.OrdinalIgnoreCase) == -1)
                    {
                        //加入前端JS
                        Content = AddScriptTwo(Content, JsPath + "FrontJS.js", true);
                    }
                }

                else
                {
                    // Pages outside the branch above get a link element inserted before </head>
                    // unless they are dhtml. They also get FrontJS.js whenever it is missing,
                    // without the script-or-onclick test.
                    if (!FileExt.Equals("dhtml"))
                    {
                        Content = TextReplace(Content, "</head>", "\t<link type=\"text/css\" rel=\"stylesheet\" href=\"\" />\r\n</head>");
                    }
                    if (Content.IndexOf("frontjs.js", StringComparison.OrdinalIgnoreCase) == -1)
                    {
                        //加入前端JS
                        Content = AddScriptTwo(Content, JsPath + "FrontJS.js", true);
                    }
                }
                // Scripts from _BaseFileJs are added after the stylesheets, the form assets and
                // FrontJS.js. A name starting with /js/ is rebased by appending everything after
                // its leading "/js" to JsPath; other names are used as written.
                if (_BaseFileJs.Count > 0)
                {
                    foreach (string str1 in _BaseFileJs)
                    {
                        string[] slist1 = str1.Split(',');
                        string st1 = "";
                        foreach (string s1 in slist1)
                        {
                            if (s1.EndsWith(".js", StringComparison.OrdinalIgnoreCase))
                            {
                                if (s1.StartsWith("/js/", StringComparison.OrdinalIgnoreCase))
                                {
                                    st1 = JsPath + s1.Substring(3);
                                }
                                else
                                {
                                    st1 = s1;
                                }
                                // The presence check uses the rebased name, so a script already
                                // linked under JsPath is skipped.
                                if (Content.IndexOf(st1, StringComparison.OrdinalIgnoreCase) == -1)
                                {
                                    Content = AddScriptTwo(Content, st1, false);
                                }
                            }
                        }
                        slist1 = null;
                    }
                }
            }
            return Content;
        }

        //格式换页面
        private string ReplaceFormat(string Content)
        {
            // Removes every tab, LF and CR outright instead of turning them into spaces, then
            // collapses any remaining whitespace runs. For example, "a\t\tb\r\n  c" becomes "ab
            // c" and then "ab c", so words separated only by line breaks are joined.
            Content = Regex.Replace(Content, "[\t]+", "");
            Content = Regex.Replace(Content, "[\n]+", "");
            Content = Regex.Replace(Content, "[\r]+", "");
            Content = Regex.Replace(Content, @"\s{2,}", " ");
            return Content;
        }

        //替换特殊路径
        private string ReplaceCreateForMatHtml(string Content,string FilePath,string WebPath)
        {
            // Rewrites references that begin with FilePath so they begin with WebPath, in push("
            // calls, attribute values, double-quoted strings, file= parameters and CSS url(...)
            // forms. With /Template/ and /tpl/, src="/Template/a.css" becomes src="/tpl/a.css".
            Content = TextReplace(Content, "push(\"" + FilePath, "push(\"" + WebPath);
            Content = TextReplace(Content, "=\"" + FilePath, "=\"" + WebPath);
            // This bare-quote pattern also covers the two forms above, so any double-quoted string
            // starting with FilePath is rewritten, even one outside an attribute.
            Content = TextReplace(Content, "\"" + FilePath, "\"" + WebPath);
            Content = TextReplace(Content, "file=" + FilePath, "file=" + WebPath);
            Content = TextReplace(Content, "url(" + FilePath, "url(" + WebPath);
            Content = TextReplace(Content, "url(" + FilePath, "url(" + WebPath);
            Content = TextReplace(Content, "url('" + FilePath, "url('" + WebPath);
            return Content;
        }

        //生成前的格式化
        private string CreateForMatHtml(string Content)
        {
            // Null or empty content is returned as it came in.
            if (!string.IsNullOrEmpty(Content))
            {
                // The curly and square-bracket placeholder spellings are treated alike. They are
                // substituted before AddCss runs, so assets that AddCss inserts afterwards are not
                // scanned for placeholders.
                Content = Content.Replace("{$Path$}", ContentPath).Replace("[$Path$]", ContentPath).Replace("{$TemPath$}", TemPath).Replace("[$TemPath$]", TemPath);
                Content = AddCss(Content);
                // With IsZipHtml "1" the page is minified the same way as in ReplaceFormat, and a
                // single space between tags is also removed, so "</b> <i>" becomes "</b><i>".
                if (IsZipHtml.Equals("1"))
                {
                    Content = Regex.Replace(Content, "[\t]+", "");
                    Content = Regex.Replace(Content, "[\n]+", "");
                    Content = Regex.Replace(Content, "[\r]+", "");
                    Content = Regex.Replace(Content, @"\s{2,}", " ");
                    Content = Regex.Replace(Content, "> <", "><");
                }
                else
                {
                    // Otherwise each run of two or more CR/LF characters becomes one CRLF, which
                    // removes blank lines. "\n\n\n" and "\r\n\r\n" both become "\r\n", while a
                    // lone "\r\n" or "\n" is left as it is.
                    Content = Regex.Replace(Content, "[\r\n]{2,}", "\r\n");
                    Content = Regex.Replace(Content, "[\n]{2,}", "\n");
                    Content = Regex.Replace(Content, "[\r]{2,}", "\r");
                }
                //替换文件路径                
                if (!JsPath.Equals("/js/", StringComparison.CurrentCultureIgnoreCase))
                {
                    // Only double-quoted attribute values starting with /js/ are moved to JsPath;
                    // when JsPath is the default /js/, nothing needs rewriting.
                    Content = TextReplace(Content, "=\"/js/", "=\"" + JsPath);
                }
                if (!TemPath.Equals("/Template/", StringComparison.CurrentCultureIgnoreCase))
                {
                    // Template references are moved to TemPath, and then include directives are
                    // turned back to /Template/. This is needed because the bare-quote rewrite
                    // also catches virtual="/Template/..." paths, such as the LabelJs includes
                    // that TemplateFun writes.
                    Content = ReplaceCreateForMatHtml(Content, "/Template/", TemPath);
                    Content = TextReplace(Content, "virtual=\"" + TemPath, "virtual=\"/Template/");
                }
                if (PlusPath.Length > 0 && PlusPathReplace.Length > 0)
                {
                    // The plugin path is rewritten only when both the source prefix and the target
                    // prefix are set.
                    Content = ReplaceCreateForMatHtml(Content, PlusPath, PlusPathReplace);
                }
                if (UploadPath.Length > 0 && UploadPathReplace.Length > 0)
                {
                    UploadPath = UploadPath.Replace("\\", "/").TrimEnd(new char[] { '/' }) + "/";
                    UploadPathReplace = UploadPathReplace.Replace("\\", "/").TrimEnd(new char[] { '/' }) + "/";
                    Content = ReplaceCreateForMatHtml(Content, UploadPath, UploadPathReplace);
                    // With a WebPath longer than one character and IsTwoWebpath set, root-relative
                    // CSS urls, form actions, image sources and links all get WebPath as a prefix.
                    if (WebPath.Length > 1 && IsTwoWebpath)
                    {
                        Content = TextReplace(Content, "url(/", "url(" + WebPath);
                        Content = TextReplace(Content, " action=\"/", " action=\"" + WebPath);

                        // An image URL is rewritten only if it starts with / but not //, and
                        // contains no ://. The slashes are trimmed so that exactly one separates
                        // the parts: with WebPath /site/, /img/a.png becomes /site/img/a.png.
                        List<Regxp_HtmlLabel> list2 = Regxp.ReadRegexAllImg(Content);
                        if (list2.Count > 0)
                        {
                            foreach (Regxp_HtmlLabel model in list2)
                            {
                                if (!model.Url.Contains("://") && !model.Url.StartsWith("//") && model.Url.Length>0 && model.Url.StartsWith("/"))
                                {
                                    Content = Content.Replace(model.HtmlCode, model.HtmlCode.Replace(model.UrlStart + model.Url,
                                        model.UrlStart + WebPath.TrimEnd(new char[] { '/' }) + "/" + model.Url.TrimStart(new char[] { '/' })));
                                }
                            }
                        }
                        list2.Clear();
                        // Spans with class Ppagelist are swapped for numbered markers ()(0)(),
                        // ()(1)() and so on, so the link rewrite below does not touch links inside
                        // paging lists. They are swapped back afterwards in the same order.
                        List<string> list2class = new List<string>();
                        if (Content.Contains("class=\"Ppagelist\""))
                        {
                            list2class = Regxp.ReadRegexpArray(Content, "span", "class=\"Ppagelist\"");
                        }
                        int j = 0;
                        if (list2class.Count > 0)
                        {
                            foreach (string s in list2class)
                            {
                                Content = Content.Replace(s, "()(" + j.ToString() + ")()");
                                j++;
                            }
                        }
                        list2 = Regxp.ReadRegexAllLink(Content);
                        if (list2.Count > 0)
                        {
                            foreach (Regxp_HtmlLabel model in list2)
                            {
                                // Links are filtered the same way as images. In addition, any URL
                                // that contains javascript in any letter case is skipped, and so
                                // is any anchor starting with #.
                                if (!model.Url.Contains("://") && !model.Url.StartsWith("//") && model.Url.Length > 0 &&
                                    model.Url.IndexOf("javascript", StringComparison.OrdinalIgnoreCase) == -1 && !model.Url.StartsWith("#") && model.Url.StartsWith("/"))
                                {
                                    Content = Content.Replace(model.HtmlCode, model.HtmlCode.Replace(model.UrlStart + model.Url,
                                        model.UrlStart + WebPath.TrimEnd(new char[] { '/' }) + "/" + model.Url.TrimStart(new char[] { '/' })));
                                }
                            }
                        }
                        list2.Clear();
                        if (list2class.Count > 0)
                        {
                            // The counter restarts at 0 so that marker j maps back to the j-th
                            // span found. Identical spans all share the first marker and are
                            // restored unchanged.
                            j = 0;
                            foreach (string s in list2class)
                            {
                                Content = Content.Replace("()(" + j.ToString() + ")()", s);
                                j++;
                            }
                        }
                        list2class.Clear();
                    }
                }
                // Drops the velbevio="Handle" marker that TemplateFun appends after a template id
                // for dhtml output, keeping the quote before it: temid="12" velbevio="Handle"
                // becomes temid="12" followed by a space.
                Content = Content.Replace("\" velbevio=\"Handle\"", "\" ");
            }
            return Content;
        }







        /// <summary>
        /// Entry point that resolves all labels with page values 0 and a fresh guard dictionary,
        /// then returns the rewritten text.
        /// </summary>
        private string VelbeVioLabel(string Content, int RunDepth, string TemID, PageData DataPageCount)
        {
            VelbeVioLabel(ref Content, RunDepth, 0, 0, TemID, DataPageCount);
            return Content;
        }

        private void VelbeVioLabel(ref string Content, int RunDepth, int Page, int PageI, string TemID, PageData DataPageCount)
        {
            // Each top-level call gets its own guard dictionary, shared only by the recursive
            // passes of that call.
            Dictionary<string, int> dic = new Dictionary<string, int>();
            VelbeVioLabel(ref Content, RunDepth, Page, PageI, TemID, DataPageCount, dic);
            dic.Clear();
        }

        private void VelbeVioLabel(ref string Content, int RunDepth, int Page, int PageI, string TemID, PageData DataPageCount, Dictionary<string, int> NoReplaceCount)
        {
            // Once IsGoStop is set, no further labels are resolved and Content is left as it
            // stands.
            if (!IsGoStop)
            {
                if (Content.Length > 0)
                {
                    List<HtmlLabel> labellist = new List<HtmlLabel>();
                    // Keeps the text as it was before GetHtmlArray, which receives Content by
                    // reference, so it can be put back when no pass runs.
                    string content = Content;
                    GetHtmlArray(ref Content, ref labellist, RunDepth);
                    int count = labellist.Count;
                    // A pass runs only if labels were found, there are more of them than the
                    // previous pass recorded as self-returning results, and RunDepth is below 100.
                    // Otherwise Content reverts to the saved copy.
                    if (count > 0 && count > NoReplaceCount.Count && RunDepth < 100)  //强制停在100次调用内
                    {
                        // The guard is emptied at the start of every pass. Its entries only affect
                        // later labels in this same pass, and its size is what the next call
                        // compares against.
                        NoReplaceCount.Clear();
                        string to = "";
                        string fd = "";
                        foreach (HtmlLabel model in labellist)
                        {
                            if (!NoReplaceCount.ContainsKey(model.LabelString))
                            {
                                fd = model.LabelPosition;
                                // For top-level varvalue labels, GetPostString is cleared before
                                // resolving. Afterwards its keys are merged into
                                // PublicVarGetPostString, where a key that already exists keeps
                                // its first value.
                                if (RunDepth.Equals(0) && model.LabelType.Equals("varvalue"))
                                {
                                    GetPostString.Clear();
                                }
                                //处理单个标签
                                to = Label2Html(model, Page, PageI, TemID, DataPageCount);

                                //把文章采集函数中的参数放到公共二级标签中
                                if (RunDepth.Equals(0) && model.LabelType.Equals("varvalue") && GetPostString.Count > 0)
                                {
                                    foreach (string key in GetPostString.Keys)
                                    {
                                        if (!PublicVarGetPostString.ContainsKey(key))
                                        {
                                            PublicVarGetPostString.Add(key, GetPostString[key]);
                                        }
                                    }
                                }

                                // If resolving sets IsGoStop, the loop ends before this label is
                                // substituted, so it and all later labels stay unresolved; the
                                // recursive call below then returns at once.
                                if (IsGoStop) { break; }
                                if (!string.IsNullOrEmpty(to) && to.StartsWith("<velbevio ") && to.Contains(model.LabelString))
                                {
                                    // A result that starts with "<velbevio " and still contains its
                                    // own tag text is recorded here, so the next pass puts that
                                    // tag back unchanged instead of resolving it again.
                                    NoReplaceCount.Add(to, 0);  //防止 {$abcdefg{$abcdefg}$} 死循环,进行替换
                                }
                            }
                            else
                            {
                                // A label whose text equals a result recorded earlier in this pass
                                // is written back as its own text and not resolved again.
                                to = model.LabelString;
                            }
                            //单个标签的HTML代入  
                            Content = TextReplace(Content, fd, to, model.ReplaceCount);
                        }
                        labellist.Clear();
                        // Each pass raises RunDepth by one before recursing, and that is what the
                        // 100 limit counts. Labels that appear in this pass's results are resolved
                        // in the next pass.
                        RunDepth = RunDepth + 1;
                        VelbeVioLabel(ref Content, RunDepth, Page, PageI, TemID, DataPageCount, NoReplaceCount);
                    }
                    else
                    {
                        // Restores the text as it was before parsing, undoing anything
                        // GetHtmlArray did to Content when no replacement pass runs.
                        Content = content;
                    }
                    labellist.Clear();
                    content = null;
                }
            }
        }


        //单个解析标签
        private string Label2Html(HtmlLabel LabelModel, int Page, int PageI, string TemID, PageData DataPageCount)
        {
            // An empty label string skips every resolver and both timer calls, so UrlHtml receives
            // an empty string.
            string s = LabelModel.LabelString;
            if (s.Length > 0)
            {
                // When the page has no numeric TemId, the first template label with a numeric id
                // loads the content path from its class: from the database when FtpLoadData is
                // set, otherwise from the cached .yq file. It then stores that id in TemId, so
                // later labels skip this block.
                if (!fun.pnumeric(TemId) && LabelModel.LabelType.Equals("template")
                    && LabelModel.Model_Template != null && fun.pnumeric(LabelModel.Model_Template.TemID))
                {
                    if (FtpLoadData)
                    {
                        Web.BLL.Admin.Tem.Class TemClass = new Web.BLL.Admin.Tem.Class();
                        List<Web.Model.Admin.Tem.Class> ClassM = TemClass.Read(LabelModel.Model_Template.TemID);
                        if (ClassM != null && ClassM.Count > 0)
                        {
                            CreateContentPath = ClassM[0].Path;
                        }
                        ClassM.Clear();
                    }
                    else
                    {
                        CreateContentPath = ReadFileContent("List_ParentPath_" + LabelModel.Model_Template.TemID,
                            YQTemDepth + "Template/Velbevio_List/ParentPath_" + LabelModel.Model_Template.TemID + ".yq");
                    }
                    // For example, with class path news/ and TemPath /tpl/, ContentPath becomes
                    // /tpl/news/ and CreateContentPath becomes /Template/news/.
                    ContentPath = TemPath + CreateContentPath;
                    CreateContentPath = "/Template/" + CreateContentPath;
                    TemId = LabelModel.Model_Template.TemID;
                }
                //运行时间插入
                SaveSqlTime(LabelModel.LabelString, LabelModel.RunDepth, TemID);
                // Seven types (sys, get, navigate, seo, cookie, user_login and sys_gotourl)
                // resolve to an empty string unless YQcssCreate is "0". A type not listed here
                // leaves the label text as the result.
                switch (LabelModel.LabelType)
                {
                    case "template":
                        s = TemplateFun(s, LabelModel.Model_Template, Page, LabelModel.RunDepth, DataPageCount);
                        break;
                    case "sys":
                        if (YQcssCreate.Equals("0"))
                        {
                            s = SysFun(LabelModel, TemID, LabelModel.Model_Sys, LabelModel.RunDepth, DataPageCount);
                        }
                        else
                        {
                            s = "";
                        }
                        break;
                    case "get":
                        if (YQcssCreate.Equals("0"))
                        {
                            s = GetFun(LabelModel.Model_Get, DataPageCount);
                        }
                        else
                        {
                            s = "";
                        }
                        break;
                    case "list":
                        s = LabelFun(LabelModel, LabelModel.Model_List, Page, PageI, TemID, LabelModel.RunDepth, DataPageCount);
                        break;
                    case "navigate":
                        if (YQcssCreate.Equals("0"))
                        {
                            s = NavigateFun(LabelModel, TemID, s, LabelModel.RunDepth, DataPageCount);
                        }
                        else
                        {
                            s = "";
                        }
                        break;
                    case "temsys":
                        s = TemSysFun(LabelModel, TemID, LabelModel.RunDepth, DataPageCount);
                        break;
                    case "nav":
                        s = NavFun(LabelModel, TemID, LabelModel.RunDepth, DataPageCount);
                        break;
                    case "seo":
                        if (YQcssCreate.Equals("0"))
                        {
                            s = SeoFun(LabelModel, TemID, s, LabelModel.RunDepth, DataPageCount);
                        }
                        else
                        {
                            s = "";
                        }
                        break;
                    case "basictem":
                        s = BasicTemFun(LabelModel.Model_BasicTem, Page, DataPageCount);
                        break;
                    case "cookie":
                        if (YQcssCreate.Equals("0"))
                        {
                            s = CookieFun(LabelModel.Model_Cookie, DataPageCount);
                        }
                        else
                        {
                            s = "";
                        }
                        break;
                    case "plus":
                        s = PlusFun(LabelModel.Model_Plus, TemID, LabelModel.RunDepth, DataPageCount);
                        break;
                    case "form":
                        s = FormFun(LabelModel.Model_Form, TemID, DataPageCount);
                        break;
                    case "count":
                        s = CountFun(LabelModel.Model_Count, TemID, LabelModel.RunDepth, DataPageCount);
                        break;
                    case "factor_if":
                        s = Factor_IF(s, LabelModel.Model_If, TemID, LabelModel.RunDepth, DataPageCount);
                        break;
                    case "factor_for":
                        s = Factor_FOR(s, LabelModel.Model_For, TemID, LabelModel.RunDepth, DataPageCount);
                        break;
                    case "factor_or":
                        s = Factor_OR(s, LabelModel.Model_Or, TemID, LabelModel.RunDepth, DataPageCount);
                        break;
                    case "varvalue":
                        s = VarValueFun(LabelModel, TemID, s, LabelModel.Model_VarValue, LabelModel.RunDepth, DataPageCount);
                        break;
                    case "var":
                        s = VarFun(LabelModel.Model_Var, LabelModel.RunDepth, DataPageCount);
                        break;
                    case "pagelist":
                        s = PageListFun(s, LabelModel.Model_PageList, Page, PageI, DataPageCount);
                        break;
                    case "user_login":
                        if (YQcssCreate.Equals("0"))
                        {
                            s = UserLoginFun(LabelModel.Model_Login);
                        }
                        else
                        {
                            s = "";
                        }
                        break;
                    case "sys_gotourl":
                        if (YQcssCreate.Equals("0"))
                        {
                            s = SysGoTroUrlFun(LabelModel.Model_GoToUrl);
                        }
                        else
                        {
                            s = "";
                        }
                        break;
                }
                // Stops the timing started before the switch. It is keyed by SqlToMd5Str of the
                // label string, while SaveSqlTime received the raw string.
                StopSqlTime(SqlToMd5Str(LabelModel.LabelString));
            }

            // Every result, including an empty one, passes through UrlHtml with the label's
            // UrlCount.
            return UrlHtml(s, LabelModel.UrlCount);
        }






        //模板解析
        private string TemplateFun(string LabelCon, CmsHtml.Model.Template.Template TemplageModel, int Page, int RunDepth, PageData DataPageCount)
        {
            // RunDepth is raised once here, so labels inside the template resolve one level deeper
            // than the template label itself.
            RunDepth++;
            string ReturnString = "";
            // ReadALL and the Tem flag in WebGetValue are reset for each template, so their values
            // after resolving reflect this template alone.
            ReadALL = false;
            // A null model or a non-numeric ID returns an empty string.
            if (TemplageModel != null)
            {
                if (WebGetValue.ContainsKey("Tem"))
                {
                    WebGetValue["Tem"] = false;
                }
                else
                {
                    WebGetValue.Add("Tem", false);
                }
                string LabelCout = LabelCon;
                string AD_ID = TemplageModel.ID;
                if (fun.pnumeric(AD_ID))
                {
                    // Cache hit: when TimeBad reports the entry's age as at most TemListTimeNum in
                    // the given unit, the stored output is returned without loading or resolving
                    // anything. Entries are written only by the "1" and "2" output modes below.
                    if (TemListTime.ContainsKey(AD_ID))
                    {
                        DateTime dt = TemListTime[AD_ID].DT;
                        if (Base.Time.Time.TimeBad(dt.ToString(), DateTime.Now.ToString(), "分") <= TemListTimeNum)
                        {
                            ReturnString = TemListTime[AD_ID].Content;
                            return ReturnString;
                        }
                    }

                    // Template parameters are applied before the body is loaded. The body, its
                    // IsJs mode and its extra CSS come from the database when FtpLoadData is set,
                    // and otherwise from three .yq files named after the id.
                    TemplateFun_Parameter(TemplageModel.Parameter, RunDepth);
                    string TemDate_IsJs = "";
                    string TemDate_Css = "";
                    if (FtpLoadData)
                    {
                        Web.BLL.Admin.Tem.Tem Tem = new Web.BLL.Admin.Tem.Tem();
                        Web.Model.Admin.Tem.Tem TemModel = Tem.Read(AD_ID);
                        if (TemModel != null)
                        {
                            TemDate_IsJs = TemModel.IsJs;
                            ReturnString = TemModel.Html;
                            TemDate_Css = TemModel.Css;
                        }
                    }
                    else
                    {
                        TemDate_IsJs = ReadFileContent("Tem_Js_" + AD_ID, YQTemDepth + "Template/Velbevio_Tem/IsJs_" + AD_ID + ".yq");
                        ReturnString = ReadFileContent("Tem_Html_" + AD_ID, YQTemDepth + "Template/Velbevio_Tem/Html_" + AD_ID + ".yq");
                        TemDate_Css = ReadFileContent("Tem_Css_" + AD_ID, YQTemDepth + "Template/Velbevio_Tem/Css_" + AD_ID + ".yq");
                    }
                    //记录模板运行时间
                    if (!TemDate_IsJs.Equals("0"))
                    {
                        DhtmlTimeStart();
                    }
                    if (TemDate_IsJs.Equals("2") && IsDemo == 0 && !FileExt.Equals("dhtml"))
                    {
                        // Mode "2" on a non-demo, non-dhtml page sets ReadALL.
                        ReadALL = true;
                    }

                    //记录扩展CSS
                    _ExtCss.Append(TemDate_Css.Length > 0 ? TemDate_Css + "\r\n" : "");

                    //------------ 开始处理这个标签
                    //单个模板进来单后初始化这个参数
                    GetPostString = new Dictionary<string, string>(PublicVarGetPostString);
                    // GetPostString starts as a copy of PublicVarGetPostString. If resolving the
                    // body adds PageContent entries, modes other than "0" mark the page with
                    // IsDhtmlPage, and dhtml files wrap the result through CssAdd with a
                    // VelbeVio_Tem_PageList_ name plus the id.
                    int ListForIf = PageContent.Count;
                    VelbeVioLabel(ref ReturnString, RunDepth, Page, ListForIf, AD_ID, DataPageCount);
                    if (!ListForIf.Equals(PageContent.Count))
                    {                        
                        if (!TemDate_IsJs.Equals("0"))
                        {
                            IsDhtmlPage = true;
                        }
                        if (FileExt.Equals("dhtml"))
                        {
                            ReturnString = CssAdd(ReturnString, "VelbeVio_Tem_PageList_" + AD_ID, "Class");
                        }
                    }
                    //输出格式                    
                    if (IsDemo == 1 && !FileExt.Equals("dhtml"))
                    {
                        // Demo output for non-dhtml files is wrapped by HtmlDemoFor only when
                        // YQcssCreate is "0"; otherwise the resolved body is returned as it is.
                        if (YQcssCreate.Equals("0"))
                        {
                            string endstr = "";
                            ReturnString = HtmlDemoFor(ReturnString, LabelCout, ref endstr);
                        }
                    }
                    else if (TemDate_IsJs.Equals("1"))
                    {
                        //单个模板JS扩展                    
                        if (FileExt.Equals("shtml") || FileExt.Equals("dhtml") && IsDemo.Equals(0))
                        {
                            // || binds looser than &&, so mode "1" writes an include file for
                            // shtml files, or for dhtml files outside demo. The body, with
                            // placeholders substituted, goes to Template/LabelJs/ plus the id plus
                            // .html, and UTF-8 is written without a byte-order mark.
                            if (FileCode.Equals("utf-8", StringComparison.CurrentCultureIgnoreCase))
                            {
                                Base.IO.File.createfile(ReturnString.Replace("{$Path$}",
                                    ContentPath).Replace("[$Path$]", ContentPath).Replace("{$TemPath$}",
                                    TemPath).Replace("[$TemPath$]", TemPath), YQTemDepth + "Template/LabelJs/" + AD_ID + ".html", new UTF8Encoding(false));
                            }
                            else
                            {
                                Base.IO.File.createfile(ReturnString.Replace("{$Path$}",
                                    ContentPath).Replace("[$Path$]", ContentPath).Replace("{$TemPath$}",
                                    TemPath).Replace("[$TemPath$]", TemPath), YQTemDepth + "Template/LabelJs/" + AD_ID + ".html", FileCode);
                            }
                            // The include keeps the /Template/ prefix, which CreateForMatHtml
                            // restores in virtual= attributes even when TemPath differs.
                            ReturnString = "<!--#include virtual=\"/Template/LabelJs/" + AD_ID + ".html\"-->";
                            if (TemListTime.ContainsKey(AD_ID))
                            {
                                TemListTime[AD_ID] = new CmsHtml.Model.Template.TemValue(System.DateTime.Now, ReturnString);
                            }
                            else
                            {
                                TemListTime.Add(AD_ID, new CmsHtml.Model.Template.TemValue(System.DateTime.Now, ReturnString));
                            }
                        }
                        else
                        {
                            // Other file types get the body converted by HtmlJavaScript and
                            // written as a .js file, which the returned script tag loads.
                            Base.IO.File.createfile(HtmlJavaScript(ReturnString.Replace("{$Path$}",
                                ContentPath).Replace("[$Path$]", ContentPath).Replace("{$TemPath$}",
                                TemPath).Replace("[$TemPath$]", TemPath)), YQTemDepth + "Template/LabelJs/" + AD_ID + ".js", FileCode);
                            ReturnString = "<script src=\"/Template/LabelJs/" + AD_ID + ".js\" charset=\"" + FileCode + "\" name=\"VelbeVio_Tem_PageList\" language=\"javascript\"></script>";
                            // The tag is cached with the current time, so the cache check at the
                            // top returns it until the entry ages past TemListTimeNum.
                            if (TemListTime.ContainsKey(AD_ID))
                            {
                                TemListTime[AD_ID] = new CmsHtml.Model.Template.TemValue(System.DateTime.Now, ReturnString);
                            }
                            else
                            {
                                TemListTime.Add(AD_ID, new CmsHtml.Model.Template.TemValue(System.DateTime.Now, ReturnString));
                            }
                        }
                    }
                    else if (TemDate_IsJs.Equals("2") && IsDemo == 0)
                    {
                        if (!FileExt.Equals("dhtml"))
                        {
                            // Mode "2" defers the body to a TemResolve request made by a
                            // document.write script. The URL carries the id, the parameters from
                            // FunGetPostString, ObjI as PageCount minus 1, publicvar 1 when
                            // appvarlist has entries, the charset and a random timecache. The tag
                            // is split as '<scr'+'ipt' so the written text does not close the
                            // enclosing script.
                            string Str = FunGetPostString();
                            // When the Tem flag was set during resolving, the script also forwards
                            // the current page's query string, so a page with ?p=2 adds &p=2. The
                            // base is WebPath when IsOpenSecondDomain is "1", and / otherwise.
                            if (WebGetValue.ContainsKey("Tem") && WebGetValue["Tem"])
                            {
                                ReturnString = "<script language=\"javascript\">var UrlP=\"\";var Url=location.href;if(Url.indexOf('?')!=-1){UrlP=\"&\"+Url.split('?')[1];}" +
                                    "document.write('<scr'+'ipt src=\"" + (Sysdt1.Rows[0]["IsOpenSecondDomain"].ToString().Equals("1") ? WebPath : "/") + 
                                    "TemResolve/?TemPresolveId=" + AD_ID + Str + "&ObjI=" + (PageCount - 1).ToString() + "&publicvar=" + (appvarlist.Count > 0 ? "1" : "0") + "&charset=" + FileCode + "&timecache='+Math.random()+UrlP+'\" " +
                                    "charset=\"" + FileCode + "\" name=\"VelbeVio_Tem_PageList\" language=\"javascript\"></scr'+'ipt>');</script>";
                            }
                            else
                            {
                                ReturnString = "<script language=\"javascript\">" +
                                    "document.write('<scr'+'ipt src=\"" + (Sysdt1.Rows[0]["IsOpenSecondDomain"].ToString().Equals("1") ? WebPath : "/") + 
                                    "TemResolve/?TemPresolveId=" + AD_ID + Str + "&publicvar=" + (appvarlist.Count > 0 ? "1" : "0") + "&ObjI=" + (PageCount - 1).ToString() + "&charset=" + FileCode + "&timecache='+Math.random()+'\" " +
                                    "charset=\"" + FileCode + "\" name=\"VelbeVio_Tem_PageList\" language=\"javascript\"></scr'+'ipt>');</script>";
                            }
                            // Only results without FunGetPostString parameters are cached, because
                            // those parameters are built into the URL.
                            if (Str.Length == 0)
                            {
                                if (TemListTime.ContainsKey(AD_ID))
                                {
                                    TemListTime[AD_ID] = new CmsHtml.Model.Template.TemValue(System.DateTime.Now, ReturnString);
                                }
                                else
                                {
                                    TemListTime.Add(AD_ID, new CmsHtml.Model.Template.TemValue(System.DateTime.Now, ReturnString));
                                }
                            }
                        }
                        else
                        {
                            // For dhtml files the original label text goes to CssAdd with TemId
                            // (the field, not AD_ID) followed by the velbevio="Handle" marker that
                            // CreateForMatHtml later strips.
                            ReturnString = CssAdd(LabelCon, TemId + "\" velbevio=\"Handle", "temid");
                        }
                    }
                    else if (IsZipHtml.Equals("0") && YQcssCreate.Equals("0"))
                    {
                        #region -//标签换行------------------------------
                        // Indents the result to match the label: the tabs and spaces at the start
                        // of the label's line in Content become char2, and char2 is inserted after
                        // each newline in the result. For a label after \r\n\t\t, a\r\nb turns
                        // into a\r\n\t\tb.
                        int LastIndex = Content.IndexOf(LabelCon, StringComparison.OrdinalIgnoreCase);
                        // If the label is not found in Content, or no newline comes before it, the
                        // result is not indented.
                        if (LastIndex != -1)
                        {
                            string LastStr = Content.Substring(0, LastIndex);
                            int ReturnEnterIndex = LastStr.LastIndexOf("\n");
                            if (ReturnEnterIndex != -1)
                            {
                                LastStr = LastStr.Substring(ReturnEnterIndex).Replace("\r", "").Replace("\n", "");
                                string chars = "";
                                string char2 = "";
                                for (int j = 0; j < LastStr.Length; j++)
                                {
                                    chars = LastStr.Substring(j, 1);
                                    if (!chars.Equals("\t") && !chars.Equals(" "))
                                    {
                                        break;
                                    }
                                    else
                                    {
                                        char2 = char2 + chars;
                                    }
                                }
                                ReturnString = fun.Replace(ReturnString, "\n", "\n" + char2);
                                // Lines holding only the added indentation are removed, together
                                // with their line break: a\r\n\r\nb first becomes
                                // a\r\n\t\t\r\n\t\tb and then a\r\n\t\tb.
                                ReturnString = fun.Replace(ReturnString, "\r\n" + char2 + "\r\n", "\r\n");
                            }
                        }
                        #endregion
                    }
                    // Modes other than "0" stop here the timer they started above.
                    if (!TemDate_IsJs.Equals("0"))
                    {
                        DhtmlTimeStop();
                    }
                }
            }
            return ReturnString;
        }
    }
}
