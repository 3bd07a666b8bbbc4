/*
 * Holds the site-wide settings: names and address, HTML output, page metadata, upload limits,
 * watermark, mail, domains and editor options. It can be built empty or filled by the long
 * constructor, which copies each argument to its property without checks. Some flags are ints and
 * others are strings, so callers must compare each one in its own form.
 */
using System;

namespace Web.Model.Admin.System
{
    /// <summary>
    /// 网站信息设置
    /// </summary>
    public class SiteInfo
    {
        public SiteInfo()
        {
        }

        /// <summary>
        /// Arguments map by position. Two neighbouring string parameters swapped at a call site
        /// would still compile and land in the wrong properties. icpRecordNumber goes to
        /// ICPRecordNumber.
        /// </summary>
        public SiteInfo(int id, string webName, string cacheName, string webUrl, int isCreateHtml, string isZipHtml, string htmlExt, string webTitle, string webKeywords, string webDescription, string copyRight, string icpRecordNumber, string webKey, string allowAdminIP, int adminLoginErrorTimes, string badWords, string cutPicPath, string upFilePath, string upFileExt, string upFileSize, int waterMark, int waterMark_WH, string waterMark_Word, string waterMark_Pic, string emailSmtp, string emailFrom, string emailName, string emailCnName, string emailPass, int isOpenSecondDomain, string modelDomainUrl, string picDomainUrl, string jsDomainUrl, string isConsole, string isAutoCreate, string defaultPageType, string isOpenWord, string pageSize, string editorStyle)
        {
            ID = id;
            WebName = webName;
            CacheName = cacheName;
            WebUrl = webUrl;
            IsCreateHtml = isCreateHtml;
            IsZipHtml = isZipHtml;
            HtmlExt = htmlExt;
            WebTitle = webTitle;
            WebKeywords = webKeywords;
            WebDescription = webDescription;
            CopyRight = copyRight;
            ICPRecordNumber = icpRecordNumber;
            WebKey = webKey;
            AllowAdminIP = allowAdminIP;
            AdminLoginErrorTimes = adminLoginErrorTimes;
            BadWords = badWords;
            CutPicPath = cutPicPath;
            UpFilePath = upFilePath;
            UpFileExt = upFileExt;
            // UpFileExt and UpFileSize are strings, so any size check must parse UpFileSize first.
            UpFileSize = upFileSize;
            WaterMark = waterMark;
            WaterMark_WH = waterMark_WH;
            WaterMark_Word = waterMark_Word;
            WaterMark_Pic = waterMark_Pic;
            EmailSmtp = emailSmtp;
            EmailFrom = emailFrom;
            EmailName = emailName;
            EmailCnName = emailCnName;
            EmailPass = emailPass;
            IsOpenSecondDomain = isOpenSecondDomain;
            ModelDomainUrl = modelDomainUrl;
            PicDomainUrl = picDomainUrl;
            JsDomainUrl = jsDomainUrl;
            IsConsole = isConsole;
            IsAutoCreate = isAutoCreate;
            DefaultPageType = defaultPageType;
            IsOpenWord = isOpenWord;
            PageSize = pageSize;
            EditorStyle = editorStyle;
        }

        public int ID { get; set; }
        public string WebName { get; set; }
        public string CacheName { get; set; }
        public string WebUrl { get; set; }
        public int IsCreateHtml { get; set; }
        public string IsZipHtml { get; set; }
        public string HtmlExt { get; set; }
        public string WebTitle { get; set; }
        public string WebKeywords { get; set; }
        public string WebDescription { get; set; }
        public string CopyRight { get; set; }
        public string ICPRecordNumber { get; set; }
        public string WebKey { get; set; }
        public string AllowAdminIP { get; set; }
        public int AdminLoginErrorTimes { get; set; }
        public string BadWords { get; set; }
        public string CutPicPath { get; set; }
        public string UpFilePath { get; set; }
        public string UpFileExt { get; set; }
        public string UpFileSize { get; set; }
        /// <summary>
        /// WaterMark and WaterMark_WH are ints that default to 0, while the watermark word and
        /// picture are strings.
        /// </summary>
        public int WaterMark { get; set; }
        public int WaterMark_WH { get; set; }
        public string WaterMark_Word { get; set; }
        public string WaterMark_Pic { get; set; }
        public string EmailSmtp { get; set; }
        public string EmailFrom { get; set; }
        public string EmailName { get; set; }
        public string EmailCnName { get; set; }
        public string EmailPass { get; set; }
        /// <summary>
        /// IsOpenSecondDomain is an int, while the three domain addresses after it are strings.
        /// </summary>
        public int IsOpenSecondDomain { get; set; }
        public string ModelDomainUrl { get; set; }
        public string PicDomainUrl { get; set; }
        public string JsDomainUrl { get; set; }
        public string IsConsole { get; set; }
        public string IsAutoCreate { get; set; }
        public string DefaultPageType { get; set; }
        public string IsOpenWord { get; set; }
        public string PageSize { get; set; }
        public string EditorStyle { get; set; }
        /// <summary>
        /// VerSion, OldVerSion and IsAutoDel are not constructor parameters, so they stay null
        /// unless they are set afterwards.
        /// </summary>
        public string VerSion { get; set; }
        public string OldVerSion { get; set; }
        public string IsAutoDel { get; set; }
    }
}
