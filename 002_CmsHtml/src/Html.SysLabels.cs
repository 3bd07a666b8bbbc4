/*
 * Resolves several kinds of template label into text while a page is being generated: system
 * labels, request (GET/POST) values, count labels, plug-in labels and session or cookie labels.
 * Each method takes a parsed label model and returns its replacement string. SysFun, CountFun and
 * PlusFun increment RunDepth and pass it on to VelbeVioLabel or ReadDataStr, so nested labels are
 * expanded one level deeper. Page fields carry state between labels. Velbevio_ParentID and
 * Velbevio_PathString cache database lookups, WebGetValue and GetPostString record request values,
 * and IsSession is set when output depends on per-visitor data. _BaseCss collects plug-in CSS.
 * Labels of a non-"0" genre produce JavaScript expressions for the browser instead of values.
 */
#region 引用
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Base.DataBase;
using Base.Fun;
using Base.IO;
using Base.Xml;
using CmsHtml.Model.Cookie;
using CmsHtml.Model.Get;
using CmsHtml.Model.Label;
using CmsHtml.Model.Plus;
using Winista.Text.HtmlParser;
using Winista.Text.HtmlParser.Util;
using Web.Model.Admin;
using System.Web.Hosting;
using CmsHtml.Model;
using Web.Model.Admin.Tem;
using System.Text.RegularExpressions;
#endregion

namespace CmsHtml
{
    /// <summary>
    /// Html生成基类
    /// </summary>
    public partial class Html : System.Web.UI.Page, System.IDisposable
    {
        /// <summary>
        /// SYCMS公共标签
        /// <useragent>用户浏览器类型</useragent>
        /// <softname>操作系统类型</softname> 
        /// <browser>浏览器版本</browser>
        /// <ip>访问者IP</ip>
        /// <url>访问链接地址</url>
        /// <higherurl>内部访问来源地址</higherurl>
        /// <Time Add="0">当前年月日时分秒</Time>
        /// </summary>
        private string SysFun(HtmlLabel LabelHtml, string TemID, Model.Sys.Sys SysModel, int RunDepth, PageData DataPageCount)
        {
            // RunDepth is a local copy, so this increment only affects the nested VelbeVioLabel
            // and ReadDataStr calls made for this label, never the caller's counter.
            RunDepth++;
            string ReturnString = "";
            // Genre "0" resolves the value on the server at generation time; any other genre takes
            // the else branch below and emits a client-side JavaScript expression instead.
            if (SysModel.Genre.Equals("0"))
            {
                // Built-in names carry the VELBEVIO_ prefix; the prefix is stripped and the rest
                // is matched case-sensitively, so for example "VELBEVIO_IP" matches no case and
                // yields an empty string.
                if (SysModel.Name.StartsWith("VELBEVIO_"))
                {
                    switch (SysModel.Name.Replace("VELBEVIO_", ""))
                    {
                        case "useragent":
                            ReturnString = fun.UserAgent();
                            break;
                        case "softname":
                            ReturnString = fun.SysSortName();
                            break;
                        case "browser":
                            ReturnString = fun.Browser();
                            break;
                        case "ip":
                            ReturnString = Fetch.UserIp;
                            break;
                        case "url":
                            // The current URL is URL-decoded and appended to the result of
                            // Fetch.GetUrl(), then the whole string is HTML-encoded so it can be
                            // placed directly into markup.
                            ReturnString = System.Web.HttpUtility.HtmlEncode(Fetch.GetUrl() + System.Web.HttpUtility.UrlDecode(Fetch.CurrentUrl));
                            break;
                        case "higherurl":
                            ReturnString = Fetch.GetUrl() + Fetch.CurrentPath;
                            break;
                        case "Time":
                            // The base time is the server's local clock, not the visitor's.
                            DateTime NewTime = System.DateTime.Now;
                            // The offset is applied only when Add passes fun.pnumeric and Type is
                            // non-empty; an unrecognised Type leaves the time unchanged. Example:
                            // Add "2" with Type "Hour" gives the time two hours from now.
                            if (fun.pnumeric(SysModel.Style.Add) && SysModel.Style.Type.Length > 0)
                            {
                                switch(SysModel.Style.Type)
                                {
                                    case "Year":
                                        NewTime = NewTime.AddYears(int.Parse(SysModel.Style.Add));
                                        break;
                                    case "Month":
                                        NewTime = NewTime.AddMonths(int.Parse(SysModel.Style.Add));
                                        break;
                                    case "Day":
                                        NewTime = NewTime.AddDays(int.Parse(SysModel.Style.Add));
                                        break;
                                    case "Hour":
                                        NewTime = NewTime.AddHours(int.Parse(SysModel.Style.Add));
                                        break;
                                    case "Minute":
                                        NewTime = NewTime.AddMinutes(int.Parse(SysModel.Style.Add));
                                        break;
                                }
                            }
                            if (SysModel.Style.Format.Length > 0)
                            {
                                ReturnString = fun.Get_Date(NewTime, SysModel.Style.Format);
                            }
                            else
                            {
                                ReturnString = fun.Get_Date(NewTime, "YY04-MM-DD HH:MI:SS");
                            }
                            break;
                        case "ID":
                            // ID and ClassID are read by building a Get label with novarget set
                            // and running it back through VelbeVioLabel, so they follow the same
                            // request-value path as a Get label written in the template.
                            ReturnString = VelbeVioLabel("<velbevio type=\"Get\" novarget=\"True\" name=\"ID\"/>", RunDepth, TemID, DataPageCount);
                            break;
                        case "ClassID":
                            ReturnString = VelbeVioLabel("<velbevio type=\"Get\" novarget=\"True\" name=\"ClassID\"/>", RunDepth, TemID, DataPageCount);
                            break;
                        case "ParentID":
                            string ClassID1 = VelbeVioLabel("<velbevio type=\"Get\" novarget=\"True\" name=\"ClassID\"/>", RunDepth, TemID, DataPageCount);
                            // Velbevio_ParentID is filled at most once per page instance; once
                            // non-null it is returned for every later ParentID label even if
                            // ClassID or Style.Type differ. The query runs only when fun.pnumeric
                            // accepts ClassID; otherwise the field stays null and null is
                            // returned.
                            if (Velbevio_ParentID == null && SysModel.Style != null && fun.pnumeric(ClassID1))
                            {
                                switch (SysModel.Style.Type)
                                {
                                    // Style.Type "Special" reads the Special table by SpecialID;
                                    // any other Type, including an empty one, reads the Category
                                    // table by ClassID.
                                    case "Special":
                                        // Table names come from Web.BLL.TablePrefix.GetTableName,
                                        // and WithNOLOCK is given the default connection from
                                        // ReadDataLink("") to produce its hint text.
                                        Velbevio_ParentID = ReadDataStr("", "Select [ParentID] from [" + Web.BLL.TablePrefix.GetTableName("Special") + "]" + WithNOLOCK(ReadDataLink("")) + " Where [SpecialID]=" + ClassID1, TemID, RunDepth);
                                        break;
                                    default:
                                        Velbevio_ParentID = ReadDataStr("", "Select [ParentID] from [" + Web.BLL.TablePrefix.GetTableName("Category") + "]" + WithNOLOCK(ReadDataLink("")) + " Where [ClassID]=" + ClassID1, TemID, RunDepth);
                                        break;
                                }
                            }
                            ReturnString = Velbevio_ParentID;
                            break;
                        case "Category":
                            string ClassID3 = VelbeVioLabel("<velbevio type=\"Get\" novarget=\"True\" name=\"ClassID\"/>", RunDepth, TemID, DataPageCount);
                            if (SysModel.Style != null && fun.pnumeric(ClassID3))
                            {
                                string PathStr1 = "";
                                // Category, ParentPath and ClassSelect share the
                                // Velbevio_PathString cache, so whichever of them runs first fixes
                                // the path, and the table it came from, for the rest of the page.
                                if (Velbevio_PathString == null)
                                {
                                    switch (SysModel.Style.Type)
                                    {
                                        case "Special":
                                            Velbevio_PathString = ReadDataStr("", "Select [ParentPath] from [" + Web.BLL.TablePrefix.GetTableName("Special") + "]" + WithNOLOCK(ReadDataLink("")) + " Where [SpecialID]=" + ClassID3, TemID, RunDepth);
                                            break;
                                        default:
                                            Velbevio_PathString = ReadDataStr("", "Select [ParentPath] from [" + Web.BLL.TablePrefix.GetTableName("Category") + "]" + WithNOLOCK(ReadDataLink("")) + " Where [ClassID]=" + ClassID3, TemID, RunDepth);
                                            break;
                                    }
                                    // The current ClassID is appended to the stored ParentPath, so
                                    // the cached string lists the ancestors and then the class
                                    // itself. Example: ParentPath "0,3" with ClassID 7 gives
                                    // "0,3,7"; an empty query result gives ",7".
                                    Velbevio_PathString = Velbevio_PathString + "," + ClassID3;
                                }
                                PathStr1 = Velbevio_PathString;

                                // Depth picks one entry of the comma-separated path by zero-based
                                // index; an index at or past the end, or a non-numeric Depth,
                                // leaves the result empty. Example: path "0,3,7" with Depth 1
                                // gives "3", and Depth 3 gives "".
                                if (fun.pnumeric(SysModel.Style.Depth))
                                {
                                    int Depth = int.Parse(SysModel.Style.Depth);
                                    string[] PathValue = PathStr1.Split(',');
                                    if (PathValue.Length > Depth)
                                    {
                                        ReturnString = PathValue[Depth];
                                    }
                                    PathValue = null;
                                }
                            }
                            break;
                        case "ParentPath":
                            string ClassID4 = VelbeVioLabel("<velbevio type=\"Get\" novarget=\"True\" name=\"ClassID\"/>", RunDepth, TemID, DataPageCount);
                            if (SysModel.Style != null && fun.pnumeric(ClassID4))
                            {
                                if (Velbevio_PathString == null)
                                {
                                    switch (SysModel.Style.Type)
                                    {
                                        case "Special":
                                            Velbevio_PathString = ReadDataStr("", "Select [ParentPath] from [" + Web.BLL.TablePrefix.GetTableName("Special") + "]" + WithNOLOCK(ReadDataLink("")) + " Where [SpecialID]=" + ClassID4, TemID, RunDepth);
                                            break;
                                        default:
                                            Velbevio_PathString = ReadDataStr("", "Select [ParentPath] from [" + Web.BLL.TablePrefix.GetTableName("Category") + "]" + WithNOLOCK(ReadDataLink("")) + " Where [ClassID]=" + ClassID4, TemID, RunDepth);
                                            break;
                                    }
                                    Velbevio_PathString = Velbevio_PathString + "," + ClassID4;
                                }
                                // The whole cached path is returned, including the current class,
                                // e.g. "0,3,7".
                                ReturnString = Velbevio_PathString;
                            }
                            break;
                        case "ClassSelect":
                            string ClassID5 = VelbeVioLabel("<velbevio type=\"Get\" novarget=\"True\" name=\"ClassID\"/>", RunDepth, TemID, DataPageCount);
                            // A Word starting with "<" is never compared. In that case, and when
                            // ClassID is not numeric, the result is an empty string rather than
                            // "0".
                            if (SysModel.Style != null && fun.pnumeric(ClassID5) && !SysModel.Style.Word.StartsWith("<"))
                            {
                                string WordStr1 = "";
                                if (Velbevio_PathString == null)
                                {
                                    switch (SysModel.Style.Type)
                                    {
                                        case "Special":
                                            Velbevio_PathString = ReadDataStr("", "Select [ParentPath] from [" + Web.BLL.TablePrefix.GetTableName("Special") + "]" + WithNOLOCK(ReadDataLink("")) + " Where [SpecialID]=" + ClassID5, TemID, RunDepth);
                                            break;
                                        default:
                                            Velbevio_PathString = ReadDataStr("", "Select [ParentPath] from [" + Web.BLL.TablePrefix.GetTableName("Category") + "]" + WithNOLOCK(ReadDataLink("")) + " Where [ClassID]=" + ClassID5, TemID, RunDepth);
                                            break;
                                    }
                                    Velbevio_PathString = Velbevio_PathString + "," + ClassID5;
                                }
                                // Appending a trailing comma and searching for ",Word," makes the
                                // test match whole entries only. Example: path "0,3,17" becomes
                                // "0,3,17,", so Word "17" gives "1" while Word "7" gives "0". The
                                // first entry has no leading comma, so it matches only if the
                                // stored ParentPath itself began with one.
                                WordStr1 = Velbevio_PathString + ",";
                                if (WordStr1.Contains("," + SysModel.Style.Word + ","))
                                {
                                    ReturnString = "1";
                                }
                                else
                                {
                                    ReturnString = "0";
                                }
                            }
                            break;
                        default:
                            break;
                    }
                }
                else if (SysModel.Name.Contains("."))//判断用户扩展字段
                {
                    // Names of the form "short.field" read a field of a user-defined table. The
                    // part before the dot is matched against the Mdb Shortname and the part after
                    // against that table's Word list. Only the first two parts are used.
                    var OtherType = new Predicate<Word>(w => false);
                    string[] NameStr = SysModel.Name.Split('.');
                    Mdb MdbModel = ReadRowsValue_Mdb(m => m.Shortname == NameStr[0]);
                    // The lookup goes on only when the Mdb Id is numeric; otherwise the label
                    // resolves to an empty string.
                    if (fun.pnumeric(MdbModel.Id))
                    {
                        List<Word> SysWordList2 = this.ReadWordList(MdbModel.Id);
                        OtherType = w => (w.Mdbid == MdbModel.Id && w.Wordname == NameStr[1]);
                        if (this.ReadRowsBool_Word(SysWordList2, OtherType) && MdbModel.Mdbname.Length > 0)
                        {
                            // The field is read only when it is a declared word of that table and
                            // the table has a name. Difference.SelectTop adapts the "top 1" query
                            // to the model's SqlLink, and WithNOLOCK is given the same link. No
                            // ordering is applied, so the database decides which row supplies the
                            // value.
                            ReturnString = this.ReadDataStr(MdbModel.SqlLink, Difference.SelectTop(MdbModel.SqlLink, "Select top 1 [" + NameStr[1] + "] From [" + MdbModel.Mdbname + "]" + WithNOLOCK(MdbModel.SqlLink)), TemID, RunDepth);
                        }
                    }
                    NameStr = null;
                }
                else if (SysModel.Name.Length > 0 && Sysdt1.Rows.Count > 0)//收录属性
                {
                    // Any other non-empty name is treated as a column of the first row of Sysdt1.
                    // A missing column throws inside the try, is logged through
                    // Base.Error.Error.WriteError, and leaves the result empty; an empty Sysdt1
                    // also gives "".
                    try
                    {
                        ReturnString = Sysdt1.Rows[0][SysModel.Name].ToString();
                    }
                    catch (Exception exc) { Base.Error.Error.WriteError(exc, YQTemDepth); }
                }
            }
            else//Tag类标签
            {
                // For non-"0" genres, ip is still filled in on the server from Fetch.UserIp. url
                // and higherurl become the browser expressions location.href and
                // document.referrer, and any other VELBEVIO_ name gives an empty string.
                if (SysModel.Name.StartsWith("VELBEVIO_"))
                {
                    switch (SysModel.Name.Replace("VELBEVIO_", ""))
                    {
                        case "ip":
                            ReturnString = Fetch.UserIp;
                            break;
                        case "url":
                            ReturnString = "location.href";
                            break;
                        case "higherurl":
                            ReturnString = "document.referrer";
                            break;
                    }
                }
                else
                {
                    // Other names become a property of a Setup_Config script object with dots
                    // replaced by underscores, e.g. "news.title" becomes
                    // "Setup_Config.news_title".
                    ReturnString = "Setup_Config." + SysModel.Name.Replace(".", "_");
                }
            }
            return ReturnString;
        }

        /// <summary>
        /// GET赋值方法
        /// </summary>
        /// <param name="GetModel"></param>
        /// <param name="DataPageCount">RefreshCount(0)自动刷新次数 UrlNum(1)动态URL信息传递个数</param>
        private string GetFun(Model.Get.Get GetModel, PageData DataPageCount)
        {
            // The value is built in one StringBuilder that is cleared and refilled at each stage:
            // request lookup, type check, ActionGet, Format splitting, HTML formatting and Trans.
            StringBuilder ReturnStringBuilder = new StringBuilder();
            if (GetModel != null)
            {
                // When the label is not marked IsNoVarGet, every key already in WebGetValue is
                // flagged true. The keys are copied to a list first, because assigning through the
                // indexer while enumerating Keys can invalidate the enumerator.
                if (GetModel.IsNoVarGet == false && WebGetValue.Count > 0)
                {
                    List<string> WebGetKeyList = new List<string>();
                    WebGetKeyList.AddRange(WebGetValue.Keys.ToArray());
                    foreach (string WebGetKeyItem in WebGetKeyList)
                    {
                        WebGetValue[WebGetKeyItem] = true;
                    }
                    WebGetKeyList = null;
                }
                string NameStr = GetModel.Name;
                string ValueStr = GetModel.Value;
                string ConFirmStr = GetModel.ConFirm;

                // A dotted name "short.field" is reduced to its field part for the request lookup.
                // If ConFirm is empty, the field's declared Type from the Word list becomes the
                // type used for the value check. Names with no dot or several dots are used
                // unchanged and keep ConFirm as their type.
                string[] SplitName = NameStr.Split('.');
                string SqlType = ConFirmStr;
                if (SplitName.Length == 2)
                {
                    NameStr = SplitName[1];

                    //自动数据判断
                    if (ConFirmStr.Length == 0)
                    {
                        var OtherType = new Predicate<Word>(w => false);

                        string GetModelMdbId = ReadRowsValue_Mdb(m => m.Shortname == SplitName[0]).Id;
                        if (fun.pnumeric(GetModelMdbId))
                        {
                            List<Word> SysWordList2 = this.ReadWordList(GetModelMdbId);
                            OtherType = w => (w.Mdbid == GetModelMdbId && w.Wordname == SplitName[1]);
                            SqlType = ReadRowsValue_Word(SysWordList2, OtherType).Type;
                            SysWordList2.Clear();
                            SysWordList2 = null;
                        }
                    }
                }
                SplitName = null;

                // The query string is tried first through fun.GetRequest with SetQuerystring, and
                // posted data through Fetch.getpost only when that gives nothing.
                ReturnStringBuilder.Append(fun.GetRequest(NameStr, SetQuerystring));
                if (ReturnStringBuilder.Length == 0)
                {
                    ReturnStringBuilder.Append(Base.Fun.Fetch.getpost(NameStr));
                }
                if (ReturnStringBuilder.Length > 0)
                {
                    //值类型检测
                    if (SqlType.Length > 0)
                    {
                        // Types "1", "5" and "6" need a value fun.pnumeric accepts; type "3"
                        // accepts a number or a date. A value that fails is discarded, so the
                        // label yields "" and the later stages are skipped. Other types are not
                        // checked. Example: type "1" with "12abc" gives "".
                        switch (SqlType)
                        {
                            case "1":
                            case "5":
                            case "6":
                                if (!fun.pnumeric(ReturnStringBuilder.ToString()))
                                {
                                    ReturnStringBuilder.Clear();
                                }
                                break;
                            case "3":
                                if (!fun.pnumeric(ReturnStringBuilder.ToString()) && !fun.IsDate(ReturnStringBuilder.ToString()))
                                {
                                    ReturnStringBuilder.Clear();
                                }
                                break;
                        }
                    }

                    // A non-empty Value is applied to the request text through fun.ActionGet, and
                    // its result replaces the text.
                    if (ValueStr.Length > 0)
                    {
                        string pname1 = fun.ActionGet(ReturnStringBuilder.ToString(), ValueStr);
                        ReturnStringBuilder.Clear();
                        ReturnStringBuilder.Append(pname1);
                    }
                }
                if (ReturnStringBuilder.Length > 0)
                {
                    if (GetModel.Style != null)
                    {
                        if (GetModel.Style.Format.Length > 0)
                        {
                            // Style.Format is used as a regular expression to split the value. The
                            // same string is also written back literally as the separator when
                            // pieces are rejoined, so a pattern containing regex syntax is
                            // rejoined with that syntax as plain text.
                            string[] sp = System.Text.RegularExpressions.Regex.Split(ReturnStringBuilder.ToString(), GetModel.Style.Format);
                            if (sp.Length > 0)
                            {
                                // With no Added range but a Fill, the pieces are rejoined with
                                // Fill in place of the separator. Example: "a,b,c" split on ","
                                // with Fill "|" gives "a|b|c".
                                if (GetModel.Style.Added.Length == 0 && GetModel.Style.Fill.Length > 0)
                                {
                                    ReturnStringBuilder.Clear();
                                    for (int statrnum = 0; statrnum < sp.Length; statrnum++)
                                    {
                                        ReturnStringBuilder.Append(sp[statrnum] + (statrnum + 1 != sp.Length ? GetModel.Style.Fill : ""));
                                    }
                                }
                                else
                                {
                                    int statrnum = 0;
                                    int entnum = 0;
                                    // Added selects a zero-based piece range "start-end" or a
                                    // single index, and each part goes through fun.IsZero before
                                    // int.Parse. An end below zero or past the last piece becomes
                                    // the last index, and start is then clamped into 0..last.
                                    // Example: four pieces with Added "1-9" give start 1 and end
                                    // 3.
                                    if (GetModel.Style.Added.Contains("-"))
                                    {
                                        string[] spstr = GetModel.Style.Added.Split('-');
                                        statrnum = int.Parse(fun.IsZero(spstr[0]));
                                        entnum = int.Parse(fun.IsZero(spstr[1]));
                                        if (entnum < 0 || entnum > sp.Length - 1)
                                        {
                                            entnum = sp.Length - 1;
                                        }
                                    }
                                    else
                                    {
                                        statrnum = entnum = int.Parse(fun.IsZero(GetModel.Style.Added));
                                    }

                                    if (statrnum < 0)
                                    {
                                        statrnum = 0;
                                    }
                                    if (statrnum > sp.Length - 1)
                                    {
                                        statrnum = sp.Length - 1;
                                    }
                                    if (entnum > sp.Length - 1)
                                    {
                                        entnum = sp.Length - 1;
                                    }
                                    ReturnStringBuilder.Clear();
                                    // With Fill, pieces outside the range are replaced by Fill and
                                    // the Format separator is kept between every position.
                                    // Example: "a,b,c,d" with Added "1-2" and Fill "*" gives
                                    // "*,b,c,*".
                                    if (GetModel.Style.Fill.Length > 0)
                                    {
                                        if (statrnum != entnum)
                                        {
                                            for (int i = 0; i < statrnum; i++)
                                            {
                                                ReturnStringBuilder.Append(GetModel.Style.Fill + (i + 1 != sp.Length ? GetModel.Style.Format : ""));
                                            }
                                            for (int i = statrnum; i <= entnum; i++)
                                            {
                                                ReturnStringBuilder.Append(sp[i] + (i + 1 != sp.Length ? GetModel.Style.Format : ""));
                                            }
                                            for (int i = entnum + 1; i < sp.Length; i++)
                                            {
                                                ReturnStringBuilder.Append(GetModel.Style.Fill + (i + 1 != sp.Length ? GetModel.Style.Format : ""));
                                            }
                                        }
                                        else
                                        {
                                            // For a single index with Fill, every piece from 0
                                            // through the index is kept and only later ones become
                                            // Fill, unlike the range case. Example: "a,b,c" with
                                            // Added "1" and Fill "*" gives "a,b,*".
                                            for (int i = 0; i <= statrnum; i++)
                                            {
                                                ReturnStringBuilder.Append(sp[i] + ((i == statrnum && (statrnum + 1) == sp.Length) ? "" : GetModel.Style.Format));
                                            }
                                            for (int i = statrnum + 1; i < sp.Length; i++)
                                            {
                                                ReturnStringBuilder.Append(GetModel.Style.Fill + (i + 1 != sp.Length ? GetModel.Style.Format : ""));
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Without Fill, only the selected pieces are output,
                                        // joined by the Format separator. Example: "a,b,c,d" with
                                        // Added "1-2" gives "b,c", and Added "3" gives "d".
                                        if (statrnum != entnum)
                                        {
                                            for (int i = statrnum; i <= entnum; i++)
                                            {
                                                ReturnStringBuilder.Append(sp[i] + (i != entnum ? GetModel.Style.Format : ""));
                                            }
                                        }
                                        else
                                        {
                                            ReturnStringBuilder.Append(sp[statrnum]);
                                        }
                                    }
                                }
                            }
                            sp = null;
                        }
                        // HtmlFormatResponse, and then Transformation when Trans is set, run
                        // whenever a Style exists, even when Format is empty.
                        string NewHtmlContent = HtmlFormatResponse(ReturnStringBuilder.ToString(), GetModel.Style.htmlFormat);

                        if (GetModel.Style.Trans.Length > 0)
                        {
                            NewHtmlContent = Transformation(NewHtmlContent, GetModel.Style.Trans);
                        }
                        ReturnStringBuilder.Clear();
                        ReturnStringBuilder.Append(NewHtmlContent);
                    }

                    // The first value seen for each lower-cased name is stored URL-encoded in
                    // GetPostString; later labels with the same name do not overwrite it.
                    string lowNameStr = NameStr.ToLower();
                    if (!GetPostString.ContainsKey(lowNameStr))
                    {
                        GetPostString.Add(lowNameStr, System.Web.HttpUtility.UrlEncode(ReturnStringBuilder.ToString()));
                    }
                }
                // SaveSqlGetPost runs for every non-null label, even when the final value is
                // empty, using the possibly shortened field name.
                SaveSqlGetPost(NameStr, ReturnStringBuilder.ToString());
            }
            return ReturnStringBuilder.ToString();
        }

        /// <summary>
        /// Count数据统计标签
        /// </summary>
        private string CountFun(Count CountModel, string TemID, int RunDepth, PageData DataPageCount)
        {
            // The Content is first expanded through VelbeVioLabel one level deeper. It is then
            // passed to Number.RunStringHtml with a flag that is true only when Max is "1", and
            // with Num read by int.Parse, so a non-numeric Num throws here.
            RunDepth++;
            return Number.RunStringHtml(
                VelbeVioLabel(CountModel.Content, RunDepth, TemID, DataPageCount), CountModel.Max.Equals("1"), int.Parse(CountModel.Num));
        }

        /// <summary>
        /// 插件扩展
        /// </summary>
        private string PlusFun(Plus PlusModel, string TemID, int RunDepth, PageData DataPageCount)
        {
            RunDepth++;
            string ReturnString = "";
            string WebPageStr = "";
            if (PlusModel != null)
            {
                int ListCount = PlusModel.Item.Count;

                string ValueStr = "";
                string ItemStr = "";
                bool PassBol = true;
                int PlusLen2 = 0;
                string LoadPageStylePath = "";
                string LoadCssStylePath = "";

                List<Plus_RunPar> Plus_RunParValue = new List<Plus_RunPar>();

                // Plug-in settings come from Plus/PlusName/ReadName.xml under YQTemDepth.
                // isautojs/return gives the default output text, and the url attribute of runaspx
                // names a page to execute. Each runaspx/word entry becomes a Plus_RunPar holding
                // its name, its get flag and its text; the entry count comes from
                // GetNodeLength("runaspx").
                if (PlusModel.PlusName.Length > 0 && Base.IO.File.isexist(YQTemDepth + "Plus/" + PlusModel.PlusName + "/ReadName.xml"))
                {
                    XmlHelper cjstr = new XmlHelper(YQTemDepth + "Plus/" + PlusModel.PlusName + "/ReadName.xml", "");
                    ReturnString = cjstr.GetValue("isautojs/return");
                    WebPageStr = cjstr.GetAttributeValue("runaspx", "url");
                    if (WebPageStr.Length > 0)
                    {
                        int PlusRunCount = cjstr.GetNodeLength("runaspx");
                        for (int i = 0; i < PlusRunCount; i++)
                        {
                            Plus_RunPar PlusPar = new Plus_RunPar();
                            PlusPar.Name = cjstr.GetAttributeValue("runaspx/word", i, "name");
                            PlusPar.Get = cjstr.GetAttributeValue("runaspx/word", i, "get");
                            PlusPar.Word = cjstr.GetValue("runaspx/word", i);
                            Plus_RunParValue.Add(PlusPar);
                        }
                    }
                    cjstr.Dispose();
                }
                Dictionary<string, string> PlusWordValue = new Dictionary<string, string>();
                foreach (Plus_Item PlusItem in PlusModel.Item)
                {
                    // PlusLen2 counts only non-url items, because url items undo the increment, so
                    // each remaining item's zero-based position forms its placeholder key. The
                    // first ten get "$0" to "$9", later ones "$" plus fun.Chr(55 + position).
                    // Example: items [url, a, b] give "$0" for a and "$1" for b.
                    PlusLen2++;
                    ItemStr = PlusItem.Item;
                    ValueStr = PlusItem.Value;
                    PassBol = PlusItem.Pass;
                    // When YQcssCreate is "1", an item whose Value is PageStyle or CssStyle
                    // (case-insensitive) records its Item text as a style path. That item is still
                    // expanded and given a placeholder like any other.
                    if (YQcssCreate.Equals("1"))
                    {
                        if (ValueStr.Equals("PageStyle", StringComparison.OrdinalIgnoreCase))
                        {
                            LoadPageStylePath = ItemStr;
                        }
                        else if (ValueStr.Equals("CssStyle", StringComparison.OrdinalIgnoreCase))
                        {
                            LoadCssStylePath = ItemStr;
                        }
                    }
                    // A "url" item gets no placeholder; its text becomes the output only when
                    // ReadName.xml is absent or supplied no return text.
                    if (ValueStr.Equals("url"))
                    {
                        PlusLen2--;
                        if (ReturnString.Length == 0)
                        {
                            ReturnString = ItemStr;
                        }
                    }
                    else
                    {
                        ItemStr = VelbeVioLabel(ItemStr, RunDepth, TemID, DataPageCount);
                        // Each item's text is expanded through VelbeVioLabel, passed through
                        // Encrypt.Basic_Encrypt when Pass is true, then URL-encoded before being
                        // stored under its key.
                        PlusWordValue.Add("$" + (PlusLen2 - 1 > 9 ? fun.Chr(55 + (PlusLen2 - 1)) : (PlusLen2 -1).ToString()), System.Web.HttpUtility.UrlEncode((PassBol == true ? Encrypt.Basic_Encrypt(ItemStr) : ItemStr)));
                    }
                }

                // The configured page is executed only when IsDemo is 1, FileName contains
                // ".dhtml" and runaspx gave a url; otherwise the placeholders are substituted into
                // the return text.
                if (IsDemo == 1 && FileName.Contains(".dhtml") && WebPageStr.Length > 0)
                {
                    StringBuilder RunRead = new StringBuilder();
                    string PlusRunReadStr = "";

                    foreach (Plus_RunPar PlusPar in Plus_RunParValue)
                    {
                        PlusRunReadStr = PlusPar.Word;
                        // A Word without "$" is either literal text or, when Get is "1", the name
                        // of a request value read through Fetch.getpost. A Word with "$" must
                        // equal a placeholder key, and an unmatched one adds nothing. A matched
                        // value with Get other than "1" is appended as is, because it was already
                        // URL-encoded when stored.
                        if (!PlusPar.Word.Contains("$"))
                        {
                            if (PlusPar.Get.Equals("1"))
                            {
                                RunRead.Append("&" + PlusPar.Name + "=" + HttpUtility.UrlEncode(Fetch.getpost(PlusRunReadStr)));
                            }
                            else
                            {
                                RunRead.Append("&" + PlusPar.Name + "=" + HttpUtility.UrlEncode(PlusRunReadStr));
                            }
                        }
                        else
                        {
                            if (PlusWordValue.ContainsKey(PlusPar.Word))
                            {
                                PlusRunReadStr = PlusWordValue[PlusPar.Word];
                                if (PlusPar.Get.Equals("1"))
                                {
                                    RunRead.Append("&" + PlusPar.Name + "=" + HttpUtility.UrlEncode(Fetch.getpost(PlusRunReadStr)));
                                }
                                else
                                {
                                    RunRead.Append("&" + PlusPar.Name + "=" + (PlusRunReadStr));
                                }
                            }
                        }
                    }
                    StringWriter RunStrHef = new StringWriter();
                    // The parameter string, followed by WebPath set to the current URL, is placed
                    // in the "PlusHtmlRead" session entry for the executed page to read. The page
                    // runs through Server.Execute into a StringWriter, the entry is cleared, and
                    // the captured output becomes the label's result. If Execute throws, the clear
                    // is not reached.
                    Base.Fun.Session.AddSession("PlusHtmlRead", RunRead.ToString() + "&WebPath=" + Fetch.CurrentUrl);
                    HttpContext.Current.Server.Execute(WebPageStr, RunStrHef, false);
                    Base.Fun.Session.ClearSession("PlusHtmlRead");
                    ReturnString = RunStrHef.ToString();
                    RunStrHef.Dispose();
                }
                else if (ReturnString.Length > 0)
                {
                    // Each "$n" key is replaced with its encoded value by plain string replacement
                    // across the whole return text.
                    foreach (string attName in PlusWordValue.Keys)
                    {
                        ReturnString = ReturnString.Replace(attName, PlusWordValue[attName]);
                    }
                }
                if (YQcssCreate.Equals("1"))
                {
                    // ReadPageCss receives the recorded PageStyle path, which is empty if none was
                    // given. A CssStyle file is read from Plus/PlusName/Css/path/Style.css through
                    // ReadFileContent under a "Plus_Name_path" key. Its "[$Path$]/" markers are
                    // rewritten to the plug-in folder under WebPath, with WebPath dropped when its
                    // length is 1 or less, such as "/", and the result is appended to _BaseCss.
                    ReadPageCss(LoadPageStylePath);
                    if (LoadCssStylePath.Length > 0)
                    {
                        string CssStyleContent = ReadFileContent("Plus_" + PlusModel.Name + "_" + LoadCssStylePath, this.YQTemDepth + "Plus/" + PlusModel.PlusName + "/Css/" + LoadCssStylePath + "/Style.css");
                        if (CssStyleContent.Length > 0)
                        {
                            CssStyleContent = CssStyleContent.Replace("[$Path$]/", (WebPath.Length > 1 ? WebPath : "") + "/Plus/" + PlusModel.PlusName + "/");
                        }
                        _BaseCss.Append(CssStyleContent);
                    }
                }
            }
            return ReturnString;
        }

        /// <summary>
        /// 解析cookie类标签
        /// </summary>
        private string CookieFun(Cookie CookieModel, PageData DataPageCount)
        {
            string ReturnString = "";
            if (CookieModel != null && CookieModel.Name.Length > 0)
            {
                // Range "0" reads the session; any other range reads a cookie. IsSession is set
                // whenever the result is read from per-visitor data on the server.
                if (CookieModel.Range.Equals("0"))
                {
                    IsSession = true;
                    // A numeric Array treats the session entry as a string array and returns that
                    // index. An index past the end gives "", and a stored value that is not a
                    // string array fails the cast, which is logged and leaves the result empty.
                    if (fun.pnumeric(CookieModel.Array))
                    {
                        object arraySessionObj = Base.Fun.Session.GetObjSession(CookieModel.Name);
                        try
                        {
                            if (arraySessionObj != null)
                            {
                                string[] arraySession = (string[])arraySessionObj;
                                if (arraySession.Length > int.Parse(CookieModel.Array))
                                {
                                    ReturnString = arraySession[int.Parse(CookieModel.Array)];
                                }
                            }
                        }
                        catch (Exception exc) { Base.Error.Error.WriteError(exc, YQTemDepth); }
                    }
                    else
                    {
                        ReturnString = Base.Fun.Session.GetSession(CookieModel.Name);
                    }
                }
                else
                {
                    // Genre "1" emits a getCookie JavaScript call on the cacheName + "_mice"
                    // cookie for the browser to evaluate, and leaves IsSession unchanged since
                    // nothing is read on the server. Other genres read the cookie immediately
                    // through Cookies.RequestCookies.
                    if (CookieModel.Genre.Equals("1"))
                    {
                        ReturnString = "getCookie(\"" + cacheName + "_mice\",\"" + CookieModel.Name + "\")";
                    }
                    else
                    {
                        IsSession = true;
                        ReturnString = Cookies.RequestCookies(CookieModel.Name, cacheName);
                    }
                }
            }            
            return ReturnString;
        }
    }
}
