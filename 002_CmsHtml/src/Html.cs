/*
 * Turns a page template into finished HTML, either writing files under the YQTemDepth folder or
 * returning the markup. Construction sets the root folder and loads the template database list and
 * site path settings from cache. CreateHtml resets all per-run fields, picks the template body (a
 * stored list template when TemId is numeric, otherwise TemContent), finds the output encoding and
 * runs the VelbeVioLabel label pass. The fields that pass leaves behind (PageContent, PageMessage,
 * IsGoStop, GoToUrl) then choose between paged label output, splitting content at <YQPAGE> markers
 * into numbered files, a redirect, or a plain single page. AddCssTwo and AddScriptTwo put link and
 * script tags into the document head.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Text;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.IO;
using System.Security.Principal;
using System.Management;
using Microsoft.Win32;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Base;
using Base.Page;
using Base.Cache;
using Base.Xml;
using Base.Conn;
using Base.IO;
using Base.Fun;
using System.Xml.Serialization;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Web.SessionState;
using Web.BLL.Admin.Manager;
using Web.BLL.Admin.Content;
using Web.BLL.Admin.Tem;
using Web.BLL.Admin.System;
using Web.BLL.Admin.WebIIS;
using CmsHtml.Model;
using CmsHtml.Model.Template;
using CmsHtml.Model.Var;
using CmsHtml.Model.Label;
using System.Collections.Generic;

/// <summary>
/// 标签解析类
/// </summary>
/// 

namespace CmsHtml
{
    /// <summary>
    ///HTML类
    /// </summary>
    [Serializable]
    public partial class Html : System.Web.UI.Page, IDisposable
    {

        /// <summary>
        ///默认标签识别深度
        /// </summary>
        public const int VelbeVioDepthDefault = 10;
        private const string SqlFun = ",avg,max,count,sum,min,distinct,";
        /// <summary>
        /// Set at the end of CreateHtml to the elapsed milliseconds of that run, and only when
        /// IsSqlTime is true.
        /// </summary>
        public long WebRunTime = 0;
        public long DhtmlWebRunTime = 0;
        public bool IsSqlTime = false;
        public bool IsPreview = false;
        /// <summary>
        /// Decides how a list template's parent All.css is imported: by the bare name "All.css"
        /// when true, by its full /Template/ path when false.
        /// </summary>
        public bool IsWebCreate = true;
        public bool IsNoGoUrl = true;
        public bool IsTwoWebpath = false;
        /// <summary>
        /// Emptied at the start of each CreateHtml run.
        /// </summary>
        public List<string> _BaseFileJs = new List<string>();
        public bool IsSession = false;
        public bool IsPage = false;
        public bool PageJs = false;
        /// <summary>
        /// Each entry is turned into a VarItem in appvarlist at the start of CreateHtml, keyed by
        /// the dictionary key.
        /// </summary>
        public string SetQuerystring = "";
        public Dictionary<string, string> SetAppVarList = new Dictionary<string, string>();
        public bool IsDefaultAt = true;
        /// <summary>
        /// Relative path of each file written by CreateHtml. It is cleared at the start of every
        /// run, so it lists only the last run's files.
        /// </summary>
        public List<string> CreateFileList = new List<string>();
        /// <summary>
        /// Relative folder prefix joined to FileName or PageFileName; any "//" in the joined path
        /// is collapsed to "/".
        /// </summary>
        public string FilePath = "";
        /// <summary>
        /// When empty, CreateHtml returns the markup instead of writing a file. The run with
        /// YQcssCreate "1" clears it for the same effect.
        /// </summary>
        public string FileName = "";
        /// <summary>
        /// Fallback encoding. CreateHtml overwrites it with the charset or XML encoding found in
        /// the template and only keeps the earlier value when none is found.
        /// </summary>
        public string FileCode = "UTF-8";
        /// <summary>
        /// A numeric value selects a stored list template read from .yq files. Any other value
        /// makes CreateHtml use TemContent and TemContentPath.
        /// </summary>
        public string TemId = "";
        public string TemContent = "";
        public string TemContentPath = "";
        /// <summary>
        /// Physical root folder. Every template file read and every output file written is
        /// addressed as this prefix plus a relative path.
        /// </summary>
        public string YQTemDepth = "";
        /// <summary>
        /// "1" clears FileName so nothing is written. "0" allows the extra numbered pages and the
        /// in-memory formatting of paged output.
        /// </summary>
        public string YQcssCreate = "0";
        public string ContentPath = "";
        public string DefaultPageType = "";
        private Stopwatch WebTime = new Stopwatch();
        private Stopwatch DhtmlWebTime = new Stopwatch();
        /// <summary>
        /// Per-run timing data; not touched in the code shown here.
        /// </summary>
        private Dictionary<string, SqlTime> SqlTimeList = new Dictionary<string, SqlTime>();
        private StringBuilder _BaseCss = new StringBuilder();
        private Dictionary<string, TemValue> TemListTime = new Dictionary<string, TemValue>();
        private int TemListTimeNum = 60;
        /// <summary>
        ///模板专用CSS
        /// </summary>
        private StringBuilder _ExtCss = new StringBuilder();
        /// <summary>
        /// Output name for paged label content. Its "_$$" placeholder becomes "" for the first file
        /// and "_N" for page N.
        /// </summary>
        private string PageFileName = "";
        private List<VarItem> appvarlist = new List<VarItem>();
        private string FileExt = "";
        /// <summary>
        /// Lifetime passed to each cache lookup made in initialize.
        /// </summary>
        private int CacheTime = 6000;
        /// <summary>
        /// Working copy of the cached template database list; Dispose clears this copy, not the
        /// cached list.
        /// </summary>
        private List<Web.Model.Admin.Tem.Mdb> MdbList = new List<Web.Model.Admin.Tem.Mdb>();
        private DataTable Sysdt1 = new DataTable();
        /// <summary>
        /// Default URL prefixes. initialize replaces them from the site settings when second
        /// domains are enabled.
        /// </summary>
        private string JsPath = "/Js/";
        private string TemPath = "/Template/";
        private string PicCitUrl = "";
        private string UploadPath = "";
        private string UploadPathReplace = "";
        private string PlusPath = "/Plus/";
        private string PlusPathReplace = "";
        private string WebPath = "/";
        private string Content = "";
        /// <summary>
        /// Copied from site settings; reset to "0" when reading the settings fails.
        /// </summary>
        private string IsZipHtml = "1";
        private string cacheName = "";
        private string IsFormLanguage = "";
        private string CreateContentPath = "";
        private Dictionary<string, bool> WebGetValue = new Dictionary<string, bool>();
        private Dictionary<string, string> GetPostString = new Dictionary<string, string>();
        private Dictionary<string, string> SqlRunGetPostList = new Dictionary<string, string>();
        private Dictionary<string, string> PublicVarGetPostString = new Dictionary<string, string>();
        private Dictionary<string, DataTable> ReadDataTableList = new Dictionary<string, DataTable>();
        private Dictionary<string, string> ReadDataStrList = new Dictionary<string, string>();
        private Dictionary<string, Database> DataList = new Dictionary<string, Database>();
        /// <summary>
        /// Seven fixed strings addressed by index, one of which is the time at which this instance
        /// was created.
        /// </summary>
        private string[] HtmlValue = new string[7] { "", "123456789", "[测试数据]示例科技发展有限公司CMS内容管理系统", System.DateTime.Now.ToString(), "1997年，示例科技的前身，示例工作室成立。是专注于网络应用，具有研究性质，推崇原创的组织。两年后核心成员成立公司，并一直将对互联网前沿的设计，技术，理念的研究作为传统延续至今。<br />2001年获得adobe合办的网页原创设计奖，开始受到媒体关注。并被收录在畅销书《新工作室浪潮》中，被称为中国最具设计实力的网页设计工作室。", "12345.890", "true" };
        /// <summary>
        /// Paged labels found by the label pass. Each holds the placeholder text (LabelPosition)
        /// that CreateHtml replaces and the RunDepth used for the follow-up pass.
        /// </summary>
        private List<HtmlLabel> PageContent = new List<HtmlLabel>();
        private List<string> PageTemId = new List<string>();
        private List<Web.Model.Admin.WebIIS.DoMain> DoMainList = null;
        /// <summary>
        /// Keyed by the index into PageContent; PageMax gives how many pages that label produces.
        /// </summary>
        private Dictionary<int, PageData> PageMessage = new Dictionary<int, PageData>();
        private bool IsDhtmlPage = false;
        /// <summary>
        /// True when the "FtpFile" app setting is "1". ContentPageList then loads the pager style
        /// from the database instead of a .yq file.
        /// </summary>
        private bool FtpLoadData = false;
        private string PageFormat = "";
        private string PageString = "";
        private string GoToUrl = "";
        private bool IsContentHead = false;
        private StyleModule_Word SMWord = new StyleModule_Word();
        private string AtString = "";
        private string OrderString = "";
        private string IndexString = "";
        private Dictionary<string, string> FileContentCacheList = new Dictionary<string, string>();
        private Dictionary<string, StyleModule_Word> StyleModuleWordList = new Dictionary<string, StyleModule_Word>();
        private Dictionary<string, string> StyleModuleWordListFormString = new Dictionary<string, string>();
        private bool ReadALL = false;
        private string Velbevio_ParentID = null;
        private string Velbevio_PathString = null;
        private int PageCount = 0;
        /// <summary>
        /// Checked after the label pass. When true, no page is produced and GoToUrl decides between
        /// returning a script or redirecting.
        /// </summary>
        private bool IsGoStop = false;
        /// <summary>
        /// 1 marks a preview run. For dhtml output only the requested page is built and returned,
        /// and added link and script tags get an auto='true' attribute when no file name is set.
        /// </summary>
        public int IsDemo = 0;
        /// <summary>
        /// 1 replaces the pager placeholder of split content pages with an empty string.
        /// </summary>
        public int WriteDemo = 0;
        /// <summary>
        /// Takes the root folder as given and then loads cached settings.
        /// </summary>
        public Html(string TemDepth)
        {
            YQTemDepth = TemDepth;
            initialize();
        }
        public Html()
        {
            // YQTemDepth still holds its empty initial value here, so this constructor always
            // derives the root from the application base folder.
            if (YQTemDepth.Length == 0)
            {
                // The "HtmlPathDepth" app setting is parsed as an int; a value such as 2 passes
                // the base folder and 2 to ParentPath, and 0 keeps the base folder itself.
                int Depth = int.Parse(Base.Fun.fun.IsZero(Base.Fun.fun.getapp("HtmlPathDepth")));
                YQTemDepth = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
                if (Depth > 0)
                {
                    YQTemDepth = Base.Fun.Management.ParentPath(YQTemDepth, Depth);
                }
                if (Base.Fun.fun.getapp("FtpFile").Equals("1"))
                {
                    FtpLoadData = true;
                }
            }
            initialize();
        }
        /// <summary>
        /// Fills MdbList and the site path fields from the cache. It must run before CreateHtml,
        /// because the paths it sets shape every URL the run writes.
        /// </summary>
        private void initialize()
        {
            Cache cachel = new Cache();
            // A null value makes GetObject a read. The same key with a list is used to store it
            // when the read yields nothing.
            object MdbListCache = cachel.GetObject("VelbeVioMdb_List", null, CacheTime);
            List<Web.Model.Admin.Tem.Mdb> MdbModel = MdbListCache as List<Web.Model.Admin.Tem.Mdb>;
            if (MdbModel == null)
            {
                Web.BLL.Admin.Tem.Mdb MdbBll = new Web.BLL.Admin.Tem.Mdb();
                MdbList = MdbBll.ReadlistAll();
                cachel.GetObject("VelbeVioMdb_List", new List<Web.Model.Admin.Tem.Mdb>(MdbList), CacheTime);
            }
            else
            {
                MdbList = new List<Web.Model.Admin.Tem.Mdb>(MdbModel);
            }
            SiteInfo SiteInfoBll = new SiteInfo();

            // Only the first row of the site settings table is used; an empty table leaves every
            // path at its default.
            Sysdt1 = cachel.getrows("WebSitePage", SiteInfoBll.FieldList(), CacheTime);
            cachel.Dispose();
            if (Sysdt1.Rows.Count > 0)
            {
                try
                {
                    UploadPath = Sysdt1.Rows[0]["UpFilePath"].ToString();
                    PicCitUrl = Sysdt1.Rows[0]["CutPicPath"].ToString();
                    // With second domains on, JS, template, picture and site URLs come from
                    // settings. For example, a WebUrl of "abc" becomes "abc/", and PlusPathReplace
                    // becomes "abc/Plus/".
                    if (Sysdt1.Rows[0]["IsOpenSecondDomain"].ToString().Equals("1"))
                    {
                        if (Sysdt1.Rows[0]["JsDomainUrl"].ToString().Length > 0)
                        {
                            JsPath = Sysdt1.Rows[0]["JsDomainUrl"].ToString();
                        }
                        if (Sysdt1.Rows[0]["ModelDomainUrl"].ToString().Length > 0)
                        {
                            TemPath = Sysdt1.Rows[0]["ModelDomainUrl"].ToString();
                        }
                        UploadPathReplace = Sysdt1.Rows[0]["PicDomainUrl"].ToString();
                        if (Sysdt1.Rows[0]["WebUrl"].ToString().Length > 0)
                        {
                            WebPath = Sysdt1.Rows[0]["WebUrl"].ToString();
                            if (!WebPath.EndsWith("/"))
                            {
                                WebPath = WebPath + "/";
                            }
                        }
                        PlusPathReplace = WebPath + "Plus/";
                    }
                    IsZipHtml = Sysdt1.Rows[0]["IsZipHtml"].ToString();
                    cacheName = Sysdt1.Rows[0]["cacheName"].ToString();
                }
                catch (Exception errString)
                {
                    Base.Error.Error.WriteError(errString, YQTemDepth);
                    JsPath = "/Js/";
                    TemPath = "/Template/";
                    UploadPath = "";
                    UploadPathReplace = "";
                    PlusPathReplace = "";
                    IsZipHtml = "0";
                    cacheName = "";
                }
            }
        }
        /// <summary>
        /// Empties every per-run collection and disposes the settings table, then forces a garbage
        /// collection.
        /// </summary>
        public override void Dispose()
        {
            PageCount = 0;
            _BaseFileJs.Clear();
            PageContent.Clear();
            PageMessage.Clear();
            Sysdt1.Dispose();
            MdbList.Clear();
            CreateFileList.Clear();
            GetPostString.Clear();
            SqlRunGetPostList.Clear();
            PublicVarGetPostString.Clear();
            FileContentCacheList.Clear();
            StyleModuleWordList.Clear();
            StyleModuleWordListFormString.Clear();
            WebGetValue.Clear();
            DisposeReadData();
            appvarlist.Clear();
            if (DoMainList != null)
            {
                DoMainList.Clear();
            }
            System.GC.Collect();
        }
        /// <summary>
        /// 生成HTML
        /// </summary>
        public string CreateHtml()
        {
            if (IsSqlTime)
            {
                WebTime.Start();
            }
            // Holds the returned markup. It stays empty when files are written and the last buffer
            // has been cleared, or when a redirect happens.
            string FilePathArray = "";
            DisposeDataList();
            Velbevio_ParentID = null;
            Velbevio_PathString = null;
            _BaseFileJs.Clear();
            PageContent.Clear();
            PageTemId.Clear();
            PageMessage.Clear();
            WebGetValue.Clear();
            GetPostString.Clear();
            SqlRunGetPostList.Clear();
            PublicVarGetPostString.Clear();
            appvarlist.Clear();
            this.PageFormat = "";
            this.PageString = "";
            PageCount = 0;
            this.PageFileName = "";
            AtString = "";
            OrderString = "";
            IndexString = "";
            // SMWord is set to null here even though its field starts with an instance.
            SMWord = null;
            IsPage = false;
            IsFormLanguage = "";
            Content = "";
            IsContentHead = false;
            ContentPath = "";
            CreateContentPath = "";
            _BaseCss.Remove(0, _BaseCss.Length);
            _ExtCss.Remove(0, _ExtCss.Length);
            CreateFileList.Clear();
            System.GC.Collect();
            if (YQcssCreate.Equals("1"))
            {
                FileName = "";
            }
            // FileExt is lower-cased, so "PAGE.DHTML" yields "dhtml" and takes the dynamic-page
            // branches below.
            if (FileName.Length > 0)
            {
                FileExt = Base.IO.File.FileExt(FileName).ToLower();
            }
            if (Base.Fun.fun.pnumeric(TemId))
            {
                // A numeric TemId means a stored list template, whose folder, body and parent
                // folder are read from the .yq files under Template/Velbevio_List and cached under
                // keys that include TemId.
                ContentPath = "Template/" + ReadFileContent("List_Path_" + TemId, YQTemDepth + "Template/Velbevio_List/Path_" + TemId + ".yq");
                string LabelModelFile = this.YQTemDepth + ContentPath + "/Index.html";
                Content = ReadFileContent("List_Content_" + TemId, LabelModelFile);
                CreateContentPath = ReadFileContent("List_ParentPath_" + TemId, YQTemDepth + "Template/Velbevio_List/ParentPath_" + TemId + ".yq");
                // The parent template's All.css is imported only when it exists and no NoClassCss
                // marker file exists for this TemId.
                if (Base.IO.File.isexist(YQTemDepth + "Template/" + CreateContentPath + "/Style/All.css") && !Base.IO.File.isexist(YQTemDepth + "Template/Velbevio_List/NoClassCss_" + TemId + ".yq"))
                {
                    if (IsWebCreate)
                    {
                        _BaseCss.Append("@import url(All.css);\r\n");
                    }
                    else
                    {
                        _BaseCss.Append("@import url(/Template/" + CreateContentPath + "/Style/All.css);\r\n");
                    }
                }
                // The list template's own All.css text is then appended after any import line.
                _BaseCss.Append(ReadFileContent("List_Style_All_" + TemId, YQTemDepth + ContentPath + "/Style/All.css"));
                // From here ContentPath is a URL (TemPath plus parent folder) used for {$Path$},
                // and CreateContentPath is the site-relative /Template/ path.
                ContentPath = TemPath + CreateContentPath;
                CreateContentPath = "/Template/" + CreateContentPath;
            }
            else
            {
                Content = TemContent;
                ContentPath = TemPath + TemContentPath;
            }
            // The template's own XML encoding or HTML charset value wins, lower-cased. An empty
            // result falls back to the earlier FileCode, or to "UTF-8" when that is empty too.
            string colpaeCode = FileCode;
            if (Content.Contains("<?xml "))
            {
                FileCode = Base.Fun.Regxp.RegExpValue(Content, "encoding", "=", "\"").Trim().ToLower();
            }
            else
            {
                FileCode = Base.Fun.Regxp.RegExpValue(Content, "charset", "=", "\"").Trim().ToLower();
            }
            if (FileCode.Length == 0)
            {
                if (colpaeCode.Length > 0)
                {
                    FileCode = colpaeCode;
                }
                else
                {
                    FileCode = "UTF-8";
                }
            }
            if (SetAppVarList != null && SetAppVarList.Count > 0)
            {
                foreach (string key in SetAppVarList.Keys)
                {
                    appvarlist.Add(new VarItem(key, 0, "0", SetAppVarList[key], null));
                }
            }
            // Main label pass at depth 0. The fields read after it (IsGoStop, PageContent,
            // PageMessage, GoToUrl) decide which output branch follows.
            Content = VelbeVioLabel(Content, 0, "", null);
            if (!IsGoStop)
            {
                if (IsDhtmlPage)
                {
                    DhtmlTimeStart();
                }
                // Both the brace and the bracket form of each path placeholder are replaced, so
                // either spelling in a template works.
                Content = Content.Replace("{$Path$}", ContentPath).Replace("[$Path$]", ContentPath).Replace("{$TemPath$}", TemPath).Replace("[$TemPath$]", TemPath);
                // Paged labels are rendered one at a time into Content1, so every label
                // placeholder is filled in the same buffer before the file is written.
                if (PageContent.Count > 0)
                {
                    string Content1 = Content;
                    string Content2 = "";
                    for (int PageI = 0; PageI < PageContent.Count; PageI++)
                    {
                        // The requested page comes from the "Page" request value; anything
                        // non-numeric counts as page 1.
                        string PageCur = Base.Fun.fun.IsZero(Base.Fun.Fetch.getpost("Page"));
                        if (!Base.Fun.fun.pnumeric(PageCur))
                        {
                            PageCur = "1";
                        }
                        Content2 = Label2Html(PageContent[PageI], 0, PageI, "", null);
                        // In a dhtml preview, the placeholder is filled here only when page 1 was
                        // requested; other pages are rebuilt below from the original Content.
                        if (FileExt.Equals("dhtml"))
                        {
                            if (IsDemo == 0)
                            {
                                Content1 = Content1.Replace(PageContent[PageI].LabelPosition, Content2);
                            }
                            else if (IsDemo.Equals(1) && PageCur.Equals("1"))
                            {
                                Content1 = Content1.Replace(PageContent[PageI].LabelPosition, Content2);
                            }
                        }
                        else
                        {
                            Content1 = Content1.Replace(PageContent[PageI].LabelPosition, Content2);
                        }
                        if (FileName.Length > 0)
                        {
                            if (FileExt.Equals("dhtml"))
                            {
                                if (IsDemo == 0)
                                {
                                    // The follow-up label pass runs at the label's RunDepth for
                                    // page 1. The file is written only after the last paged label,
                                    // so every label is already filled in.
                                    VelbeVioLabel(ref Content1, PageContent[PageI].RunDepth, 1, PageI, "");
                                    if (PageI + 1 == PageContent.Count)
                                    {
                                        // For the first page "_$$" is dropped; for example
                                        // "list_$$.html" becomes "list.html".
                                        string ContentFilePath = (FilePath + PageFileName).Replace("//", "/").Replace("_$$", "");
                                        CreateFileList.Add(ContentFilePath);
                                        Base.IO.File.createfile(CreateForMatHtml(Content1), YQTemDepth + ContentFilePath, FileCode);
                                        Content1 = "";
                                    }
                                }
                                else
                                {
                                    // For a later preview page, the page is rebuilt from the
                                    // untouched Content with the requested page number, replacing
                                    // what page 1 had put in Content1.
                                    if (!PageCur.Equals("1"))
                                    {
                                        Content2 = Label2Html(PageContent[PageI], int.Parse(PageCur), PageI, "", null);
                                        Content1 = Content.Replace(PageContent[PageI].LabelPosition, Content2);
                                    }
                                    VelbeVioLabel(ref Content1, PageContent[PageI].RunDepth, int.Parse(PageCur), PageI, "");
                                    if ((PageI + 1).Equals(PageContent.Count))
                                    {
                                        Content1 = CreateForMatHtml(Content1);
                                    }
                                }
                            }
                            else
                            {
                                VelbeVioLabel(ref Content1, PageContent[PageI].RunDepth, 1, PageI, "");
                                if (PageI + 1 == PageContent.Count)
                                {
                                    string ContentFilePath = (FilePath + PageFileName).Replace("//", "/").Replace("_$$", "");
                                    CreateFileList.Add(ContentFilePath);
                                    Base.IO.File.createfile(CreateForMatHtml(Content1), YQTemDepth + ContentFilePath, FileCode);
                                    Content1 = "";
                                }
                                // Extra numbered files are written only when there is a single
                                // paged label. With PageMax 3, pages 2 and 3 become "list_2.html"
                                // and "list_3.html", each built from the original Content.
                                if (PageContent.Count <= 1 && YQcssCreate.Equals("0"))
                                {
                                    for (int PageI1 = 2; PageI1 <= PageMessage[PageI].PageMax; PageI1++)
                                    {
                                        Content2 = Label2Html(PageContent[PageI], PageI1, PageI, "", null);
                                        Content1 = Content.Replace(PageContent[PageI].LabelPosition, Content2);
                                        VelbeVioLabel(ref Content1, PageContent[PageI].RunDepth, PageI1, PageI, "");
                                        string ContentFilePath = (FilePath + PageFileName).Replace("//", "/").Replace("_$$", "_" + PageI1.ToString());
                                        CreateFileList.Add(ContentFilePath);
                                        Base.IO.File.createfile(CreateForMatHtml(Content1), YQTemDepth + ContentFilePath, FileCode);
                                    }
                                }
                            }
                        }
                        else if (YQcssCreate.Equals("0"))
                        {
                            // With no file name and YQcssCreate "0", the page-1 result is only
                            // formatted in memory and returned.
                            VelbeVioLabel(ref Content1, PageContent[PageI].RunDepth, 1, PageI, "");
                            Content1 = CreateForMatHtml(Content1);
                        }
                        // PageString is cleared between labels so one label's pager text does not
                        // carry into the next.
                        PageString = "";
                    }
                    FilePathArray = ReturnStr(Content1);
                }
                else if (FileName.Length > 0)
                {
                    // Content pages: the template must contain exactly two <YQPAGE> markers,
                    // giving head, body and tail; any other count falls to the single-file branch.
                    if (Content.Contains("<YQPAGE>"))
                    {
                        //分页
                        string[] PageYList = System.Text.RegularExpressions.Regex.Split(Content, "<YQPAGE>");
                        if (PageYList.Length == 3)
                        {
                            string[] PageList = null;
                            // Takes the optional navigation block out of the body and collects its
                            // page titles into PageList, which stays null when there is none.
                            PageYList[1] = ContentPageRead(PageYList[1], ref PageList);
                            // The body is split at the editor's page-break div, compared without
                            // regard to case; each piece becomes one page.
                            string[] YPage1 = System.Text.RegularExpressions.Regex.Split(PageYList[1], "<div style=\"page-break-after: always\"><span style=\"display: none\">&nbsp;</span></div>", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                            string FileContent = "";
                            int FileName1I = FileName.LastIndexOf(".");
                            // The numbering placeholder goes before the extension; for example
                            // "news.html" becomes "news_$$.html".
                            string ContentFileName = FileName.Substring(0, FileName1I) + "_$$." + FileName.Substring(FileName1I + 1);
                            if (IsDemo == 1 && FileExt.Equals("dhtml"))
                            {
                                string PageI = Base.Fun.Fetch.getpost("Page");
                                if (!Base.Fun.fun.pnumeric(PageI))
                                {
                                    PageI = "1";
                                }
                                // The requested page is capped at the page count; for example
                                // Page=9 with 4 pages yields page 4.
                                if (int.Parse(PageI) > YPage1.Length)
                                {
                                    PageI = YPage1.Length.ToString();
                                }
                                FileContent = ContentPageList(int.Parse(PageI) - 1, YPage1, PageYList, FileContent, ContentFileName, PageList);
                                FilePathArray = ReturnStr(CreateForMatHtml(FileContent));
                            }
                            else
                            {
                                if (IsDemo == 0)
                                {
                                    if (FileExt.Equals("dhtml"))
                                    {
                                        // The other pages come from the Page request value at run
                                        // time, so only the first page is written here.
                                        FileContent = ContentPageList(0, YPage1, PageYList, FileContent, ContentFileName, PageList);
                                        // For dhtml only the first page is written, and replacing
                                        // "_$$" with "_1" and then "_1." with "." gives the
                                        // unnumbered name; the other pages come from the Page
                                        // request value at run time.
                                        string ContentFilePath = (FilePath + ContentFileName).Replace("//", "/").Replace("_$$", "_1").Replace("_1.", ".");
                                        CreateFileList.Add(ContentFilePath);
                                        Base.IO.File.createfile(CreateForMatHtml(FileContent), YQTemDepth + ContentFilePath, FileCode);
                                    }
                                    else
                                    {
                                        // Each page becomes its own file; with 3 pages they are
                                        // "news.html", "news_2.html" and "news_3.html", because
                                        // "_1." is folded back to ".".
                                        for (int PageI = 0; PageI < YPage1.Length; PageI++)
                                        {
                                            FileContent = ContentPageList(PageI, YPage1, PageYList, FileContent, ContentFileName, PageList);
                                            string ContentFilePath = (FilePath + ContentFileName).Replace("//", "/").Replace("_$$", "_" + (PageI + 1).ToString()).Replace("_1.", ".");
                                            CreateFileList.Add(ContentFilePath);
                                            Base.IO.File.createfile(CreateForMatHtml(FileContent), YQTemDepth + ContentFilePath, FileCode);
                                        }
                                    }
                                    FileContent = "";
                                }
                                else
                                {
                                    // In preview mode without dhtml, only the first page is built
                                    // and returned, and nothing is written.
                                    FileContent = ContentPageList(0, YPage1, PageYList, FileContent, ContentFileName, PageList);
                                }
                                FilePathArray = ReturnStr(CreateForMatHtml(FileContent));
                            }
                        }
                        else
                        {
                            // With the wrong marker count, the markers and page-break divs are
                            // stripped and the whole content is handled as one page.
                            Content = TextReplace(Content, "<YQPAGE>", "");
                            Content = TextReplace(Content, "<div style=\"page-break-after: always\"><span style=\"display: none\">&nbsp;</span></div>", "");
                            if (IsDemo == 1 && FileExt.Equals("dhtml"))
                            {
                                FilePathArray = ReturnStr(CreateForMatHtml(Content));
                            }
                            else
                            {
                                Content = CreateForMatHtml(Content);
                                string ContentFilePath = (FilePath + FileName).Replace("//", "/");
                                CreateFileList.Add(ContentFilePath);
                                Base.IO.File.createfile(Content, YQTemDepth + ContentFilePath, FileCode);
                            }
                        }
                    }
                    else if (IsDemo == 1 && FileExt.Equals("dhtml"))
                    {
                        FilePathArray = ReturnStr(CreateForMatHtml(Content));
                    }
                    else
                    {
                        Content = CreateForMatHtml(Content);
                        string ContentFilePath = (FilePath + FileName).Replace("//", "/");
                        CreateFileList.Add(ContentFilePath);
                        Base.IO.File.createfile(Content, YQTemDepth + ContentFilePath, FileCode);
                    }
                }
                else
                {
                    // With no file name, the collected CSS is added to the content and the markup
                    // is returned without writing a file.
                    FilePathArray = ReturnStr(CreateForMatHtml(AddCss(Content)));
                }
                DisposeDataList();
                if (IsDhtmlPage)
                {
                    DhtmlTimeStop();
                }
            }
            else
            {
                // The stop path. A GoToUrl containing "<script " is returned as the page output,
                // while any other non-empty value redirects the current response.
                DisposeDataList();
                if (GoToUrl.Length > 0)
                {
                    IsSession = true;
                    if (GoToUrl.Contains("<script "))
                    {
                        FilePathArray = GoToUrl;
                    }
                    else
                    {
                        HttpContext.Current.Response.Redirect(GoToUrl);
                    }
                }
            }
            if (IsSqlTime)
            {
                WebRunTime = WebTime.ElapsedMilliseconds;
                WebTime.Stop();
            }
            return FilePathArray;
        }
        /// <summary>
        /// Removes the navigation block from the page body and fills PageContent with the page
        /// titles found in it. PageContent is left untouched when the block is absent.
        /// </summary>
        private string ContentPageRead(string Content, ref string[] PageContent)
        {
            if (Content.Contains("<Contentnavigation>"))
            {
                string ContentPageStr = "";
                ContentPageStr = Base.Fun.Regxp.RegExpValue(Content, "<contentnavigation>", "", "</contentnavigation>");
                Content = Base.Fun.fun.Replace(Content, "<contentnavigation>" + ContentPageStr + "</contentnavigation>", "");
                PageContent = ContentPageList(ContentPageStr);
                ContentPageStr = "";
            }
            return Content;
        }
        /// <summary>
        /// 解析分页导航列表
        /// </summary>
        public static string[] ContentPageList(string Contentstr)
        {
            System.Text.RegularExpressions.MatchCollection ma;
            System.Text.RegularExpressions.Regex rg = new System.Text.RegularExpressions.Regex(@"<page>([\S\s]*?)<\/page>", RegexOptions.IgnoreCase);
            ma = rg.Matches(Contentstr);
            if (ma.Count > 0)
            {
                string[] PageList = new string[ma.Count];
                for (int PageII = 0; PageII < ma.Count; PageII++)
                {
                    // Running the same pattern over a single match leaves only its captured inner
                    // text.
                    PageList[PageII] = rg.Replace(ma[PageII].Value, "$1");
                }
                ma = null;
                rg = null;
                return PageList;
            }
            return null;
        }

        /// <summary>
        ///与ContentPageList配合使用
        /// </summary>
        private string ContentPageWrite(string[] PageContent, string ContentFileName, int PageI)
        {
            StringBuilder PageContentSb = new StringBuilder();
            if (PageContent != null)
            {
                PageContentSb.Append("<div class=\"Contentnavigation\"><div class=\"ContentnavigationTitle\">&nbsp;</div><div class=\"ContentnavigationPageList\"><ul>");
                string ContentChildFileName = "";
                for (int PageII = 0; PageII < PageContent.Length; PageII++)
                {
                    // For example "news_$$.html" with PageII 0 gives "news_1.html", which the link
                    // then folds to "news.html".
                    ContentChildFileName = ContentFileName.Replace("_$$.", "_" + (PageII + 1).ToString() + ".");
                    PageContentSb.Append("<li class=\"current\"><span>" + (PageII + 1).ToString() + "：</span>");
                    if (PageI.Equals(PageII + 1))
                    {
                        PageContentSb.Append(PageContent[PageII]);
                    }
                    else
                    {
                        PageContentSb.Append("<a href=\"" + ContentChildFileName.Replace("_1.", ".") + "\" target=\"_self\">" + PageContent[PageII] + "</a>");
                    }
                    PageContentSb.Append("</li>");
                }
                PageContentSb.Append("</ul></div></div>");
            }
            return PageContentSb.ToString();
        }
        /// <summary>
        /// Builds page i (counted from 0) as head + page body + tail, together with the NPage pager
        /// HTML and the navigation list, which go where the pagestring label is or else after the
        /// body.
        /// </summary>
        private string ContentPageList(int i, string[] YPage1, string[] PageYList, string FileContent, string ContentFileName, string[] PageList)
        {
            NPage PageClass = new NPage();
            PageClass.MaxPage = PageClass.Count = YPage1.Length;
            PageClass.Page = i + 1;
            // A numeric DefaultPageType selects a custom pager style: its database record when
            // FtpLoadData is set, otherwise the matching .yq file under Template/System/Page.
            if (Base.Fun.fun.pnumeric(DefaultPageType))
            {
                if (FtpLoadData)
                {
                    Web.BLL.Admin.Manager.Page PageBll = new Web.BLL.Admin.Manager.Page();
                    Web.Model.Admin.Manager.Page PageModel = PageBll.View(DefaultPageType);
                    PageClass.PageFileName = PageModel.Content;
                }
                else
                {
                    PageClass.PageFileName = YQTemDepth + "Template/System/Page/" + DefaultPageType + ".yq";
                }
            }
            PageClass.PageUrl = ContentFileName;
            // "_1." is folded to "." so the pager links page 1 to the unnumbered file name that
            // CreateHtml writes.
            string PageHtmlList = PageClass.PageList().Replace("_1.", ".") + ContentPageWrite(PageList, ContentFileName, i + 1);
            _BaseCss.Append(PageClass.PageCss);
            // The body is normalised in place, so the caller's YPage1 array holds the changed text
            // afterwards.
            YPage1[i] = Base.EditorCode.EditorCode.HtmlWhole(YPage1[i]);
            FileContent = PageYList[0] + YPage1[i] + PageYList[2];
            // Without a pagestring element, the pager goes between the page body and the tail.
            if (!FileContent.Contains("name=\"pagestring\""))
            {
                FileContent = PageYList[0] + YPage1[i] + PageHtmlList + PageYList[2];
            }
            else
            {
                List<HtmlLabel> L2H = GetHtmlArray(ref FileContent, "pagelist", Html.VelbeVioDepthDefault);
                foreach (HtmlLabel hm in L2H)
                {
                    if (hm.Model_PageList != null)
                    {
                        switch (hm.Model_PageList.Name)
                        {
                            case "pagestring":
                                // PageHtmlList is emptied after the first pagestring label, so
                                // only that label gets the pager; any later one gets "". WriteDemo
                                // 1 blanks it everywhere.
                                FileContent = FileContent.Replace(hm.LabelPosition, WriteDemo.Equals(1) ? "" : PageHtmlList);
                                PageHtmlList = "";
                                break;
                        }
                    }
                }
            }
            return FileContent;
        }
        /// <summary>
        /// 增加Html上级节点
        /// </summary>
        /// <param name="Content">内容</param>
        /// <param name="FilePath">文件路径</param>
        /// <param name="wz">是否在前位置</param>
        /// <returns></returns>
        public string AddCssTwo(string Content, string FilePath, bool wz)
        {
            if (IsContentHead || Content.Contains("</head>"))
            {
                IsContentHead = true;
                // Only the text before the first "</head>" is searched for a style tag, so tags in
                // the body are never chosen as the insertion point.
                string[] ContentSpace = System.Text.RegularExpressions.Regex.Split(Content, "</head>");
                string Content2String = ContentSpace[0];
                int Content2String1 = Content2String.IndexOf("<style", System.StringComparison.OrdinalIgnoreCase);
                if (Content2String1 != -1 && wz != false)
                {
                    Content2String = Content2String.Substring(0, Content2String1) + "\r\n\t<link type=\"text/css\" rel=\"stylesheet\"" + (IsDemo == 1 && string.IsNullOrEmpty(FileName) ? " auto='true'" : "") + " href=\"" + FilePath + "\" />\r\n" + Content2String.Substring(Content2String1);
                    Content = TextReplace(Content, ContentSpace[0], Content2String);
                }
                else
                {
                    Content = TextReplace(Content, "</head>", "\r\n\t<link type=\"text/css\" rel=\"stylesheet\"" + (IsDemo == 1 && string.IsNullOrEmpty(FileName) ? " auto='true'" : "") + " href=\"" + FilePath + "\" />\r\n</head>");
                }
                ContentSpace = null;
            }
            return Content;
        }
        /// <summary>
        /// 增加Html上级节点
        /// </summary>
        /// <param name="Content">内容</param>
        /// <param name="FilePath">文件路径</param>
        /// <param name="wz">是否在前位置</param>
        /// <returns></returns>
        public string AddScriptTwo(string Content, string FilePath, bool wz)
        {
            if (IsContentHead || Content.Contains("</head>"))
            {
                IsContentHead = true;
                string[] ContentSpace = System.Text.RegularExpressions.Regex.Split(Content, "</head>");
                string Content2String = ContentSpace[0];
                int Content2String1 = Content2String.IndexOf("<script", System.StringComparison.OrdinalIgnoreCase);
                if (Content2String1 != -1 && wz != false)
                {
                    Content2String = Content2String.Substring(0, Content2String1) + "\r\n\t<script src=\"" + FilePath + "\"" + (IsDemo == 1 && string.IsNullOrEmpty(FileName) ? " auto='true'" : "") + " type=\"text/javascript\"></script>\r\n" + Content2String.Substring(Content2String1);
                    Content = TextReplace(Content, ContentSpace[0], Content2String);
                }
                else
                {
                    Content = TextReplace(Content, "</head>", "\r\n\t<script src=\"" + FilePath + "\"" + (IsDemo == 1 && string.IsNullOrEmpty(FileName) ? " auto='true'" : "") + " type=\"text/javascript\"></script>\r\n</head>");
                }
                ContentSpace = null;
            }
            return Content;
        }

    }
}
