/*
 * Runs the admin page that edits the site-wide settings: a request whose "action" is "save" reads
 * the posted form, saves it as a SiteInfo model, and then updates several files to match, while
 * any other request loads the current settings for display. The protected fields are shared by
 * both paths: on save they hold the parsed form values, and on load they hold the stored values,
 * which the page markup then renders. The side effects on save follow a fixed order. The database
 * update through SiteInfo.Modi comes first, and the later steps run only if it succeeds: the
 * CkEditor config.js, then the web.config appSettings and handler or module entries, then
 * CmsHtmlCmd.exe.config, then the Media2Flv config. web.config is written, and CopyWebConfig runs,
 * only when at least one of its values actually changed. The load path also checks that config,
 * the rewrite plugin and IIS to build status text, and it copies a default page template to each
 * configured domain.
 */
using System;

namespace VelbeVio.Admin.Sys.SiteInfo
{
    /// <summary>
    /// Page class for the settings form. Most settings are kept as strings such as "0", "1" or "2",
    /// even numeric ones, and are parsed only when the model is built.
    /// </summary>
    public class Modi : Web.UI.Permissions
    {
        /// <summary>
        /// Read from the request at the start of Page_Load. Only the exact value "save" runs the
        /// save branch; any other value, including an empty one, loads and displays the current
        /// settings.
        /// </summary>
        protected string action = "";
        protected string webName;
        protected string webUrl;
        protected string cacheName = "";
        /// <summary>
        /// The defaults "0" here and on the other switch fields are what the page renders when
        /// GetInfo returns null on load.
        /// </summary>
        protected string IsZipHtml = "0";
        protected string htmlExt;
        protected string webTitle;
        protected string webKeywords;
        protected string webDescription;
        protected string _copyRight;
        protected string icpRecordNumber;
        protected string allowAdminIP;
        protected string adminLoginErrorTimes;
        protected string badWords;
        protected string cutPicPath;
        protected string upFilePath;
        protected string upFileCreatePath;
        protected string upFileCreateFileName;
        protected string upFileExt;
        protected string upFileSize;
        protected string waterMark;
        protected string waterMark_WH;
        protected string waterMark_Word;
        protected string waterMark_Pic;
        protected string waterMark_Pic_1;
        /// <summary>
        /// Two values have their own paths on save: "2" on an IIS version below 7 tries to set up
        /// URL rewriting automatically, and "1" together with IsConsole "1" shows the HouTaiRunDiv
        /// element.
        /// </summary>
        protected string isCreateHtml = "0";
        protected string IsOpenWord;
        protected string GifOpen = "0";
        protected string Watermark_Quality;
        protected string Watermark_websiteurl;
        protected string emailSmtp;
        protected string emailFrom;
        protected string emailName;
        protected string emailCnName;
        protected string emailPass;
        //2级域名
        protected string isOpenSecondDomain;
        protected string modelDomainUrl;
        protected string picDomainUrl;
        protected string jsDomainUrl;
        protected string IsConsole = "0";
        protected string IsAutoCreate = "0";
        protected string DefaultPageType = "0";
        protected string DhtmlCacheTime = "0";
        /// <summary>
        /// Filled only on load, by splitting waterMark_Word on '|' into its text, font, size and
        /// colour parts.
        /// </summary>
        protected string[] waterMark_WordArr;
        /// <summary>
        /// Holds two different things: on save, the posted skin name; on load, the radio-button
        /// HTML built from the CkEditor skins folder.
        /// </summary>
        protected string EditorStyle = "";
        //系统参数设置
        protected string PageSize = "";
        protected string editorfont = "";
        /// <summary>
        /// "1" on load when web.config's system.web httpHandlers has an ImgProtectHadler entry. On
        /// save it holds the posted value compared against OldImgProtectHadler.
        /// </summary>
        protected string ImgProtectHadler = "0";
        /// <summary>
        /// HTML status notice about the "ReWriter" plugin and IIS rights, built only on load. Each
        /// later check overwrites the earlier text.
        /// </summary>
        protected string CreateSiteMapStr = "";
        protected string AppErrorLog = "0";
        protected string MediaToFlv = "0";
        protected string FlvNum = "1";
        protected string widthSize = "";
        protected string heightSize = "";
        protected string FlvTime = "";
        protected string CatchFlvImgSize = "";
        protected string LogoUrl = "";
        protected string DeleSourceFile = "0";
        /// <summary>
        /// Rendered from the RunCount key of bin/CmsHtmlCmd.exe.config. Any value that fails
        /// pnumeric, or no value at all, falls back to "5".
        /// </summary>
        protected string VelbeVioRunCount = "";
        /// <summary>
        /// When the posted value differs from Old_UploadFileType, "flash" removes the
        /// BigFileUploadModuleHandle module entries from web.config, and any other value adds or
        /// updates them.
        /// </summary>
        protected string UploadFileType = "input";
        protected string DhtmlNoFileUrl = "";
        protected string DhtmlErrorFileUrl = "";
        /// <summary>
        /// True only when the ReWriter plugin is installed with a version above 1. It also gates
        /// the IIS-rights check on load.
        /// </summary>
        protected bool CreateSiteBo = false;
        protected bool GlobalIsExist = false;
        protected bool isAutoTask=false;
        /// <summary>
        /// Set to true on load only when Is2Flv finds the conversion tool under the web root.
        /// </summary>
        protected bool IsMediaToFlv;
        /// <summary>
        /// Single entry point for both GET display and POST save, chosen by "action". Each failed
        /// validation on save shows an alert and then calls Response.End, which stops the request
        /// so that no later step runs.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            action = Base.Fun.Fetch.getpost("action");
            // Both roots are joined directly with relative names such as "CkEditor/config.js" and
            // "web.config", so they are used as directory prefixes that already end in a
            // separator.
            string management = Base.Fun.Management.RealManagementDirectory();
            string hdInfo_web = Base.Fun.Management.RealDirectory();
            if (action.Equals("save"))
            {
                webName = Base.Fun.fun.NoCon(Base.Fun.Fetch.getpost("webName"));
                cacheName = Base.Fun.fun.NoCon(Base.Fun.Fetch.getpost("cacheName"));
                webUrl = Base.Fun.fun.NoCon(Base.Fun.Fetch.getpost("webUrl"));
                // Fields passed through IsZero are those later given to int.Parse or compared with
                // fixed digits. Free-text fields go through NoCon instead.
                isCreateHtml = Base.Fun.fun.IsZero(Base.Fun.Fetch.getpost("isCreateHtml"));
                IsZipHtml = Base.Fun.fun.IsZero(Base.Fun.Fetch.getpost("IsZipHtml"));
                htmlExt = Base.Fun.fun.NoCon(Base.Fun.Fetch.getpost("htmlExt"));
                webTitle = Base.Fun.fun.NoCon(Base.Fun.Fetch.getpost("webTitle"));
                webKeywords = Base.Fun.fun.NoCon(Base.Fun.Fetch.getpost("webKeywords"));
                webDescription = Base.Fun.fun.NoCon(Base.Fun.Fetch.getpost("webDescription"));
                _copyRight = Base.Fun.fun.NoCon(Server.UrlDecode(Base.Fun.Fetch.getpost("copyRight")));
                icpRecordNumber = Base.Fun.fun.NoCon(Base.Fun.Fetch.getpost("icpRecordNumber"));
                allowAdminIP = Base.Fun.fun.NoCon(Base.Fun.Fetch.getpost("allowAdminIP"));
                adminLoginErrorTimes = Base.Fun.fun.NoCon(Base.Fun.Fetch.getpost("adminLoginErrorTimes"));
                badWords = Base.Fun.fun.NoCon(Base.Fun.Fetch.getpost("badWords"));
                cutPicPath = Base.Fun.fun.NoCon(Base.Fun.Fetch.getpost("cutPicPath"));
                upFilePath = Base.Fun.fun.NoCon(Base.Fun.Fetch.getpost("upFilePath"));
                upFileCreatePath = Base.Fun.fun.NoCon(Base.Fun.Fetch.getpost("upFileCreatePath"));
                upFileCreateFileName = Base.Fun.fun.NoCon(Base.Fun.Fetch.getpost("upFileCreateFileName"));
                // Lowercased before it is stored and before it is passed to UpFile.upFile as the
                // allowed extensions.
                upFileExt = Base.Fun.fun.NoCon(Base.Fun.Fetch.getpost("upFileExt")).ToLower();
                upFileSize = Base.Fun.fun.NoCon(Base.Fun.Fetch.getpost("upFileSize"));
                waterMark = Base.Fun.fun.IsZero(Base.Fun.Fetch.getpost("waterMark"));
                waterMark_WH = Base.Fun.fun.IsZero(Base.Fun.Fetch.getpost("waterMark_WH"));
                waterMark_Word = Base.Fun.fun.NoCon(Base.Fun.Fetch.getpost("waterMark_Word"));
                // The order of the two replacements matters. "Demo,Arial,12,#FF0000" becomes
                // "Demo,Arial,12,FF0000" and then "Demo|Arial|12|FF0000", which is the same
                // four-part layout rebuilt from appSettings further down. Swapping the two calls
                // would leave "|#" in the colour part.
                waterMark_Word = waterMark_Word.Replace(",#", ",").Replace(",", "|");
                emailSmtp = Base.Fun.fun.NoCon(Base.Fun.Fetch.getpost("emailSmtp"));
                emailFrom = Base.Fun.fun.NoCon(Base.Fun.Fetch.getpost("emailFrom"));
                emailName = Base.Fun.fun.NoCon(Base.Fun.Fetch.getpost("emailName"));
                emailCnName = Base.Fun.fun.NoCon(Base.Fun.Fetch.getpost("emailCnName"));
                emailPass = Base.Fun.fun.NoCon(Base.Fun.Fetch.getpost("emailPass"));
                //2级域名
                isOpenSecondDomain = Base.Fun.fun.IsZero(Base.Fun.Fetch.getpost("isOpenSecondDomain"));
                modelDomainUrl = Base.Fun.fun.NoCon(Base.Fun.Fetch.getpost("modelDomainUrl"));
                picDomainUrl = Base.Fun.fun.NoCon(Base.Fun.Fetch.getpost("picDomainUrl"));
                jsDomainUrl = Base.Fun.fun.NoCon(Base.Fun.Fetch.getpost("jsDomainUrl"));
                IsConsole = Base.Fun.fun.IsZero(Base.Fun.Fetch.getpost("IsConsole"));
                IsAutoCreate = Base.Fun.fun.IsZero(Base.Fun.Fetch.getpost("IsAutoCreate"));
                DefaultPageType = Base.Fun.fun.IsZero(Base.Fun.Fetch.getpost("DefaultPageType"));
                DhtmlCacheTime = Base.Fun.fun.IsZero(Base.Fun.Fetch.getpost("DhtmlCacheTime"));
                IsOpenWord = Base.Fun.fun.IsZero(Base.Fun.Fetch.getpost("IsOpenWord"));
                Watermark_Quality = Base.Fun.fun.IsZero(Base.Fun.Fetch.getpost("Watermark_Quality"));
                Watermark_websiteurl = Base.Fun.Fetch.getpost("Watermark_websiteurl");
                PageSize = Base.Fun.fun.IsZero(Base.Fun.Fetch.getpost("PageSize"));
                AppErrorLog = Base.Fun.fun.IsZero(Base.Fun.Fetch.getpost("AppErrorLog"));
                EditorStyle = Base.Fun.fun.NoCon(Base.Fun.Fetch.getpost("EditorStyle"));
                GifOpen = Base.Fun.fun.IsZero(Base.Fun.Fetch.getpost("GifOpen"));
                UploadFileType = Base.Fun.Fetch.getpost("UploadFileType");
                isAutoTask = Base.Fun.Fetch.getpost("isAutoTask").Equals("1");
                // Normalises the upload folder to forward slashes with a leading and a trailing
                // '/'. For example, "upload\files" becomes "upload/files" and then
                // "/upload/files/". An empty value is left empty.
                if (upFilePath.Length > 0)
                {
                    upFilePath = upFilePath.Replace("\\", "/").Replace("//", "/");
                    if (!upFilePath.StartsWith("/"))
                    {
                        upFilePath = "/" + upFilePath;
                    }
                    if (!upFilePath.EndsWith("/"))
                    {
                        upFilePath = upFilePath + "/";
                    }
                }
                //2级域名
                if (isOpenSecondDomain.Equals("1"))
                {
                    // With second-level domains switched on, the model, JS and upload-image URLs
                    // are all required. If any of them is missing, the save stops before anything
                    // is written.
                    if (jsDomainUrl.Length == 0 || modelDomainUrl.Length == 0 || picDomainUrl.Length == 0)
                    {
                        Window.WindowsReturn.WindowsReturnAlert(false, Web.Language.Language.getKeyValue("请填写【模板访问地址】【上传图片访问地址】【JS访问地址】地址。"), true);
                        Response.End();
                    }
                }
                else
                {
                    //关闭2级域名的话，预防特殊情况
                    jsDomainUrl = "";
                    // With the option off, all three URLs are blanked. The saved model, the
                    // flv_path rewrite and the cluster branch below then see empty values rather
                    // than stale ones.
                    modelDomainUrl = "";
                    picDomainUrl = "";
                }
                // When GetDirectory returns "/", saving needs the second-domain option switched on
                // with all three URLs filled. With the option off, such a save is always refused.
                // The same dir value later decides whether FCKeditor:UserFilesWebPath is set or
                // removed.
                string dir = Base.Fun.Management.GetDirectory();
                if (dir.Equals("/"))
                {
                    if (isOpenSecondDomain.Equals("1"))
                    {
                        if (jsDomainUrl.Length == 0 || modelDomainUrl.Length == 0 || picDomainUrl.Length == 0)
                        {
                            Window.WindowsReturn.WindowsReturnAlert(false, Web.Language.Language.getKeyValue("后台单独域名了，请设置【访问管理】中访问地址。"), true);
                            Response.End();
                        }
                    }
                    else
                    {
                        Window.WindowsReturn.WindowsReturnAlert(false, Web.Language.Language.getKeyValue("后台单独域名了，请开启单独域名设置并设置【访问管理】中访问地址。"), true);
                        Response.End();
                    }
                }
                // When isH5 is true, the watermark image comes from an uploaded file in the
                // "waterMark_Pic_1" field, using the just-normalised upFilePath, upFileExt and
                // upFileSize. Otherwise the posted "waterMark_Pic_1" text is taken as the image
                // path.
                if (Web.UI.Admin.System.SiteInfo.isH5())
                {
                    string updesc = "";
                    string returnFileUrl = Web.UI.Admin.UpFile.upFile("waterMark_Pic_1", upFilePath, upFileExt, int.Parse(Base.Fun.fun.IsZero(upFileSize)), false, "", "", "", ref updesc);
                    // A non-empty updesc means the upload helper rejected the file. That message
                    // is shown after the watermark label, and the request ends.
                    if (updesc.Length > 0)
                    {
                        Window.WindowsReturn.WindowsReturnAlert(false, Web.Language.Language.getKeyValue("【图片水印】") + updesc, true);
                        Response.End();
                    }
                    if (returnFileUrl.Length > 0)
                    {
                        // A non-empty uploaded path gets the "{app}" prefix; the load branch
                        // strips it again. For example, "/upload/wm.png" is stored as
                        // "{app}/upload/wm.png".
                        returnFileUrl = "{app}" + returnFileUrl;
                    }
                    // Stored as "image|position". For example, "{app}/upload/wm.png" with a posted
                    // waterMark_Pic of "3" becomes "{app}/upload/wm.png|3". The load branch splits
                    // the value on '|' at the same positions.
                    waterMark_Pic = Base.Fun.fun.NoCon(returnFileUrl) + "|" + Base.Fun.fun.NoCon(Base.Fun.Fetch.getpost("waterMark_Pic"));
                }
                else
                {
                    waterMark_Pic = Base.Fun.fun.NoCon(Base.Fun.Fetch.getpost("waterMark_Pic_1")) + "|" + Base.Fun.fun.NoCon(Base.Fun.Fetch.getpost("waterMark_Pic"));
                }

                // The constructor takes its arguments in a fixed order. The switch strings are
                // converted with int.Parse here, and the run key is taken from appSettings rather
                // than from the form.
                Web.UI.Admin.System.SiteInfo webSiteInfo = new Web.UI.Admin.System.SiteInfo();
                //获取数据
                Web.Model.Admin.System.SiteInfo switchInfo = new Web.Model.Admin.System.SiteInfo(
                    0,
                    webName,
                    cacheName,
                    webUrl,
                    int.Parse(isCreateHtml),
                    IsZipHtml,
                    htmlExt,
                    webTitle,
                    webKeywords,
                    webDescription,
                    _copyRight,
                    icpRecordNumber,
                    Base.Fun.fun.getapp("VelbeVio_RunKey"),
                    allowAdminIP,
                    int.Parse(adminLoginErrorTimes),
                    badWords,
                    cutPicPath,
                    upFilePath,
                    upFileExt,
                    upFileSize,
                    int.Parse(waterMark),
                    int.Parse(waterMark_WH),
                    waterMark_Word,
                    waterMark_Pic,
                    emailSmtp,
                    emailFrom,
                    emailName,
                    emailCnName,
                    emailPass,
                    int.Parse(isOpenSecondDomain),
                    modelDomainUrl,
                    picDomainUrl,
                    jsDomainUrl,
                    IsConsole, IsAutoCreate, DefaultPageType, IsOpenWord, PageSize, EditorStyle);
                // Every file and config change below depends on this database update succeeding.
                // If it returns false, only the failure alert is shown.
                bool isModi = webSiteInfo.Modi(switchInfo);
                string Message = "";
                if (isModi)
                {
                    //修改编辑器风格
                    string editorConfig = Base.IO.File.ReadFile(management + "CkEditor/config.js");
                    // Both values are taken from between the quote and the "';" of the matching
                    // statement in config.js. They are then used as search text, so the Replace
                    // calls below only match a statement written exactly in that form.
                    string yearner = Base.Fun.Regxp.RegExpValue(editorConfig, "config.font_names = '", "", "';");
                    string editorFlashUrl = Base.Fun.Regxp.RegExpValue(editorConfig, "config.flv_path = '", "", "';");
                    //修改编辑器字体
                    editorfont = Base.Fun.Fetch.getpost("editorfont");
                    bool configIsCreateFile = false;
                    // Leading and trailing semicolons are removed, so "Arial;SimSun;" becomes
                    // "Arial;SimSun". JavaScriptStringEncode then escapes quotes and backslashes
                    // so the list stays inside the single-quoted JS literal.
                    editorfont = editorfont.Trim(';');
                    string editorfontLiteral = System.Web.HttpUtility.JavaScriptStringEncode(editorfont);
                    // An empty font list, or one equal to the current text in the file, leaves
                    // font_names unchanged.
                    if (editorfontLiteral.Length > 0 && (!editorfontLiteral.Equals(yearner)))
                    {
                        editorConfig = editorConfig.Replace("config.font_names = '" + yearner + "';", "config.font_names = '" + editorfontLiteral + "';");
                        configIsCreateFile = true;
                    }
                    //修改编辑器播放URL
                    if (isOpenSecondDomain.Equals("1") && jsDomainUrl.Length > 0)
                    {
                        // jsDomainUrl is joined directly before "flvplay/", so it needs a trailing
                        // '/' for the path to form correctly. Both this branch and the else branch
                        // set configIsCreateFile, so config.js is rewritten on every successful
                        // save.
                        editorConfig = editorConfig.Replace("config.flv_path = '" + editorFlashUrl + "';", "config.flv_path = '" + System.Web.HttpUtility.JavaScriptStringEncode(jsDomainUrl) + "flvplay/';");
                        configIsCreateFile = true;
                    }
                    else
                    {
                        editorConfig = editorConfig.Replace("config.flv_path = '" + editorFlashUrl + "';", "config.flv_path = '/js/flvplay/';");
                        configIsCreateFile = true;
                    }
                    if (configIsCreateFile)
                    {
                        // Writes the whole edited text back over config.js.
                        Base.IO.File.createfile(editorConfig, management + "CkEditor/config.js");
                    }
                    //开启伪静态后，自动建站
                    if (isCreateHtml.Equals("2") && (Base.IIS.getiisinfo.GetIISVersion() < 7))
                    {
                        // Applies only to IIS versions below 7 with isCreateHtml "2". It runs only
                        // when the stored IIS setup has IsCreate "1", and it uses that setup's
                        // account and domain for beginIMP.
                        Web.UI.Admin.WebIIS.Setup iissetup = new Web.UI.Admin.WebIIS.Setup();
                        Web.Model.Admin.WebIIS.Setup iissetupinfo = iissetup.view();
                        if (iissetupinfo.IsCreate.Equals("1"))
                        {
                            Base.IIS.imp iisClass = new Base.IIS.imp(iissetupinfo.UserName, iissetupinfo.UserPassWord, iissetupinfo.DoMain);
                            if (iisClass.beginIMP())
                            {
                                string iisDomainUrl = Base.Fun.fun.Replace(Base.Fun.fun.Replace(Server.UrlDecode(Base.Fun.Fetch.CurrentUrl_Http), "http://", ""), "https://", "");
                                int iisUrlPoint = iisDomainUrl.IndexOf("/");
                                if (iisUrlPoint != -1)
                                {
                                    iisDomainUrl = iisDomainUrl.Substring(0, iisUrlPoint);
                                }
                                try
                                {
                                    // A failure here is logged and appended to Message, but it
                                    // does not undo the save. The final alert still reports
                                    // success, with the note added.
                                    Base.IIS.getiisinfo.SetWebSiteDhtml(iisDomainUrl, "localhost");
                                }
                                catch (Exception ex)
                                {
                                    Base.Error.Error.WriteError(ex);
                                    Message = Message + "<br/>" + Web.Language.Language.getKeyValue("自动开启伪静态失败。");
                                }
                            }
                            // Called whether beginIMP returned true or false.
                            iisClass.endIMP();
                        }
                    }
                    //修改WEB相关设置
                    Base.Xml.Config xmlClass = new Base.Xml.Config(hdInfo_web + "web.config");
                    bool isModiXml = false;
                    //修改程序异常日志
                    if (!Base.Fun.fun.getapp("AppErrorLog").Equals(AppErrorLog))
                    {
                        isModiXml = true;
                        xmlClass.modifyElement("AppErrorLog", AppErrorLog);
                    }
                    //上传模式
                    string up_UploadFileType = Base.Fun.Fetch.getpost("Old_UploadFileType");
                    if (!UploadFileType.Equals(up_UploadFileType))
                    {
                        System.Collections.Generic.Dictionary<string, string> upDic = new System.Collections.Generic.Dictionary<string, string>();
                        isModiXml = true;
                        xmlClass.modifyElement("UploadFileType", UploadFileType);
                        //如果选择flash，那么清空httpModules
                        if (UploadFileType.Equals("flash"))
                        {
                            //清空httpModules
                            upDic.Add("name", "BigFileUploadModuleHandle");
                            // The entry is removed by name from both the system.web httpModules
                            // section and the system.webServer modules section, so IIS classic and
                            // integrated pipelines stay in step.
                            xmlClass.removeElement("//configuration//system.web//httpModules", "add", upDic);
                            xmlClass.removeElement("//configuration//system.webServer//modules", "add", upDic);
                        }
                        else
                        {
                            upDic.Add("type", "HelpSoft.BigFileUploadModuleHandle,BigFileUploadHandle");
                            // Adds or updates the add element keyed by
                            // name="BigFileUploadModuleHandle" in both sections, with the type
                            // attribute taken from upDic.
                            xmlClass.modifyElement("//configuration//system.web//httpModules", "add", "name", "BigFileUploadModuleHandle", upDic);
                            xmlClass.modifyElement("//configuration//system.webServer//modules", "add", "name", "BigFileUploadModuleHandle", upDic);
                        }
                    }
                    //临时存储路径
                    if (!Base.Fun.fun.getapp("FCKeditor:UserFilesPath").Equals(upFilePath))
                    {
                        isModiXml = true;
                        // Receives the normalised upFilePath, so it always has slashes at both
                        // ends when not empty.
                        xmlClass.modifyElement("FCKeditor:UserFilesPath", upFilePath);
                    }
                    //文件夹规范
                    if (!Base.Fun.fun.getapp("FCKeditor:FolderPattern").Equals(upFileCreatePath))
                    {
                        isModiXml = true;
                        xmlClass.modifyElement("FCKeditor:FolderPattern", upFileCreatePath);
                    }
                    //文件名是否使用时间文件命名
                    if (!Base.Fun.fun.getapp("FCKeditor:FilePattern").Equals(upFileCreateFileName))
                    {
                        isModiXml = true;
                        xmlClass.modifyElement("FCKeditor:FilePattern", upFileCreateFileName);
                    }
                    //上传图片水印
                    if (!Base.Fun.fun.getapp("Watermark").Equals(waterMark))
                    {
                        isModiXml = true;
                        // Stored as the IsZero result. "1" and "2" select the text and image
                        // branches below.
                        xmlClass.modifyElement("Watermark", waterMark);
                    }
                    //文字水印是否图片化
                    if (!Base.Fun.fun.getapp("Watermark_WH").Equals(waterMark_WH))
                    {
                        isModiXml = true;
                        xmlClass.modifyElement("Watermark_WH", waterMark_WH);
                    }
                    //生成HTML的缓存时间
                    if (!Base.Fun.fun.getapp("DhtmlCacheTime").Equals(DhtmlCacheTime))
                    {
                        isModiXml = true;
                        // DhtmlCacheTime has no model field; it is saved and loaded only through
                        // web.config.
                        xmlClass.modifyElement("DhtmlCacheTime", DhtmlCacheTime);
                    }
                    //开启GIF动画保存
                    if (!Base.Fun.fun.getapp("GifOpen").Equals(GifOpen))
                    {
                        isModiXml = true;
                        xmlClass.modifyElement("GifOpen", GifOpen);
                    }

                    //添加图片质量
                    if (!Base.Fun.fun.getapp("Watermark_Quality").Equals(Watermark_Quality))
                    {
                        isModiXml = true;
                        xmlClass.modifyElement("Watermark_Quality", Watermark_Quality);
                    }
                    //添加水印网址（网址原链）
                    if (!Base.Fun.fun.getapp("Watermark_websiteurl").Equals(Watermark_websiteurl))
                    {
                        isModiXml = true;
                        // Like Watermark_Quality and GifOpen, this value lives only in web.config.
                        xmlClass.modifyElement("Watermark_websiteurl", Watermark_websiteurl);
                    }
                    //添加iis伪静态的转移地址
                    DhtmlNoFileUrl = Base.Fun.Fetch.getpost("DhtmlNoFileUrl");
                    if (!Base.Fun.fun.getapp("DhtmlNoFileUrl").Equals(DhtmlNoFileUrl))
                    {
                        isModiXml = true;
                        // The two rewrite fallback URLs are posted as-is and are not passed
                        // through NoCon.
                        xmlClass.modifyElement("DhtmlNoFileUrl", DhtmlNoFileUrl);
                    }
                    //错误模板
                    DhtmlErrorFileUrl = Base.Fun.Fetch.getpost("DhtmlErrorFileUrl");
                    if (!Base.Fun.fun.getapp("DhtmlErrorFileUrl").Equals(DhtmlErrorFileUrl))
                    {
                        isModiXml = true;
                        xmlClass.modifyElement("DhtmlErrorFileUrl", DhtmlErrorFileUrl);
                    }
                    //文字水印编辑
                    if (waterMark.Equals("1"))
                    {
                        // Rebuilt in the same four-part order as waterMark_Word so that a plain
                        // string comparison detects any change.
                        string oldwaterMark_Word = Base.Fun.fun.getapp("Watermark_Cont") + "|" + Base.Fun.fun.getapp("Watermark_Font") + "|" + Base.Fun.fun.getapp("Watermark_FontSize") + "|" + Base.Fun.fun.getapp("Watermark_FontColor");
                        if (!oldwaterMark_Word.Equals(waterMark_Word))
                        {
                            isModiXml = true;
                            // Only the parts that are present are written. For example,
                            // "Demo|Arial" updates Watermark_Cont and Watermark_Font and leaves
                            // the size and colour keys as they were.
                            string[] waterMark_WordNewArr = waterMark_Word.Split('|');
                            if (waterMark_WordNewArr.Length > 0)
                            {
                                xmlClass.modifyElement("Watermark_Cont", waterMark_WordNewArr[0]);
                            }
                            if (waterMark_WordNewArr.Length > 1)
                            {
                                xmlClass.modifyElement("Watermark_Font", waterMark_WordNewArr[1]);
                            }
                            if (waterMark_WordNewArr.Length > 2)
                            {
                                xmlClass.modifyElement("Watermark_FontSize", waterMark_WordNewArr[2]);
                            }
                            if (waterMark_WordNewArr.Length > 3)
                            {
                                xmlClass.modifyElement("Watermark_FontColor", waterMark_WordNewArr[3]);
                            }
                        }
                    }
                    //图片文件编辑
                    if (waterMark.Equals("2"))
                    {
                        // Image mode compares "Watermark_Pic|Watermark_Position" with the
                        // "image|position" string built above. Index 0 goes to the image key and
                        // index 1 to the position key.
                        string oldwaterMark_Pic = Base.Fun.fun.getapp("Watermark_Pic") + "|" + Base.Fun.fun.getapp("Watermark_Position");
                        if (!oldwaterMark_Pic.Equals(waterMark_Pic))
                        {
                            isModiXml = true;
                            string[] waterMark_PicNewArr = waterMark_Pic.Split('|');
                            if (waterMark_PicNewArr.Length > 0)
                            {
                                xmlClass.modifyElement("Watermark_Pic", waterMark_PicNewArr[0]);
                            }
                            if (waterMark_PicNewArr.Length > 1)
                            {
                                xmlClass.modifyElement("Watermark_Position", waterMark_PicNewArr[1]);
                            }
                        }
                    }
                    // Read with post rather than getpost, and compared with the posted hidden old
                    // value, not with web.config.
                    ImgProtectHadler = Base.Fun.Fetch.post("ImgProtectHadler");
                    //图片文件夹保护
                    string OldImgProtectHadler = Base.Fun.Fetch.post("OldImgProtectHadler");
                    if (!OldImgProtectHadler.Equals(ImgProtectHadler))
                    {
                        isModiXml = true;
                        System.Collections.Generic.Dictionary<string, string> hydic = new System.Collections.Generic.Dictionary<string, string>();
                        if (ImgProtectHadler.Equals("1"))
                        {
                            hydic.Add("verb", "*");
                            hydic.Add("path", "*.jpg,*.jpeg,*.gif,*.png,*.bmp");
                            // The system.web entry gets only the verb and path attributes. The
                            // integrated-mode entry below reuses the same dictionary after name
                            // and preCondition are added to it. Adding those two keys before this
                            // call would put them on the classic handler as well.
                            xmlClass.modifyElement("//configuration//system.web//httpHandlers", "add", "type", "HttpHandler.ImgProtectHadler", hydic);
                            hydic.Add("name", "ImgProtectHadler");
                            hydic.Add("preCondition", "integratedMode");
                            xmlClass.modifyElement("//configuration//system.webServer//handlers", "add", "type", "HttpHandler.ImgProtectHadler", hydic);
                        }
                        else
                        {
                            // Removal matches the add elements by their type attribute in both
                            // handler sections.
                            hydic.Add("type", "HttpHandler.ImgProtectHadler");
                            xmlClass.removeElement("//configuration//system.web//httpHandlers", "add", hydic);
                            xmlClass.removeElement("//configuration//system.webServer//handlers", "add", hydic);
                        }
                    }
                    //修改集群部署方案
                    if (dir.Equals("/"))
                    {
                        // For the "/" case, picDomainUrl was required to be non-empty above, so
                        // this key always gets a value there. In every other directory setup, an
                        // existing key is removed.
                        if (!Base.Fun.fun.getapp("FCKeditor:UserFilesWebPath").Equals(picDomainUrl))
                        {
                            isModiXml = true;
                            xmlClass.modifyElement("FCKeditor:UserFilesWebPath", picDomainUrl);
                        }
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(Base.Fun.fun.getapp("FCKeditor:UserFilesWebPath")))
                        {
                            isModiXml = true;
                            xmlClass.removeElement("FCKeditor:UserFilesWebPath");
                        }
                    }

                    if (isModiXml)
                    {
                        // Saved only when some value changed.
                        xmlClass.saveConfigDoc();
                        Web.UI.File.createfile("/Web.Config");
                    }
                    xmlClass = null;
                    //修改CmsHtmlCmd.exe.config运算次数
                    VelbeVioRunCount = Base.Fun.Fetch.getpost("VelbeVioRunCount");
                    // bin/CmsHtmlCmd.exe.config is opened only when the posted run count differs
                    // from the posted old value. That file is saved on its own, separately from
                    // web.config.
                    if (!VelbeVioRunCount.Equals(Base.Fun.Fetch.getpost("OldVelbeVioRunCount")))
                    {
                        Base.Xml.Config xmlClass_CmsHtml = new Base.Xml.Config(hdInfo_web + "bin/CmsHtmlCmd.exe.config");
                        xmlClass_CmsHtml.modifyElement("RunCount", VelbeVioRunCount);
                        xmlClass_CmsHtml.saveConfigDoc();
                        xmlClass_CmsHtml = null;
                    }
                    //判断是否需要刷新web.config文件
                    if (isModiXml)
                    {
                        // Runs only when web.config was saved above.
                        Web.UI.Admin.WebIIS.DoMain.CopyWebConfig();
                    }

                    //修改Media2Flv.exe.config数据
                    if (Web.UI.Admin.System.SiteInfo.Is2Flv(hdInfo_web))
                    {
                        // Only evaluated when Is2Flv finds the tool. "1" creates
                        // Bin/Web.Media2Flv.exe.config if it is missing, with an empty appSettings
                        // and the site's "Velbevio" connection string and provider, and then
                        // writes the posted conversion settings into it. Any other value deletes
                        // the file.
                        MediaToFlv = Base.Fun.Fetch.getpost("MediaToFlv");
                        if (MediaToFlv.Equals("1"))
                        {
                            if (!Web.UI.Admin.System.SiteInfo.Is2FlvConfig(hdInfo_web))
                            {
                                Base.IO.File.createfile("<?xml version=\"1.0\"?>\r\n<configuration>\r\n\t<appSettings>\r\n\t</appSettings>\r\n  <connectionStrings>\r\n    <add name=\"VelbeVio\" connectionString=\"" + Base.Fun.fun.GetConnectionstrings("Velbevio") + "\" providerName=\"" + Base.Fun.fun.GetProviderName("Velbevio") + "\" />\r\n  </connectionStrings>\r\n</configuration>", hdInfo_web + "Bin/Web.Media2Flv.exe.config");
                            }
                            Base.Xml.Config xmlClass_Media2Flv = new Base.Xml.Config(hdInfo_web + "Bin/Web.Media2Flv.exe.config");
                            xmlClass_Media2Flv.modifyElement("MediaToFlv", MediaToFlv);
                            // The numeric settings go through IsZero. FlvTime, CatchFlvImgSize,
                            // LogoUrl and DeleSourceFile are written as posted.
                            xmlClass_Media2Flv.modifyElement("FlvNum", Base.Fun.fun.IsZero(Base.Fun.Fetch.getpost("FlvNum")));
                            xmlClass_Media2Flv.modifyElement("widthSize", Base.Fun.fun.IsZero(Base.Fun.Fetch.getpost("widthSize")));
                            xmlClass_Media2Flv.modifyElement("heightSize", Base.Fun.fun.IsZero(Base.Fun.Fetch.getpost("heightSize")));
                            xmlClass_Media2Flv.modifyElement("FlvTime", Base.Fun.Fetch.getpost("FlvTime"));
                            xmlClass_Media2Flv.modifyElement("CatchFlvImgSize", Base.Fun.Fetch.getpost("CatchFlvImgSize"));
                            xmlClass_Media2Flv.modifyElement("LogoUrl", Base.Fun.Fetch.getpost("LogoUrl"));
                            xmlClass_Media2Flv.modifyElement("DeleSourceFile", Base.Fun.Fetch.getpost("DeleSourceFile"));
                            xmlClass_Media2Flv.saveConfigDoc();
                        }
                        else
                        {
                            Base.IO.File.DelFileNoDir(hdInfo_web + "Bin/Web.Media2Flv.exe.config");
                        }
                    }
                    if ((isCreateHtml.Equals("1") && IsConsole.Equals("1")))
                    {
                        // Switches the page's HouTaiRunDiv element to match the new settings
                        // without a reload: it is shown only when isCreateHtml and IsConsole are
                        // both "1".
                        Response.Write("<script type=\"text/javascript\">$('#HouTaiRunDiv').show();</script>");
                    }
                    else
                    {
                        Response.Write("<script type=\"text/javascript\">$('#HouTaiRunDiv').hide();</script>");
                    }
                    // Message is empty unless the automatic rewrite setup failed. In that case its
                    // note follows the success text.
                    Window.WindowsReturn.WindowsReturnAlert(true, Web.Language.Language.getKeyValue("修改成功！") + Message);
                }
                else
                {
                    Window.WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("修改失败！"));
                }
            }
            else
            {
                //获取信息
                Web.UI.Admin.System.SiteInfo webSiteInfo = new Web.UI.Admin.System.SiteInfo();
                // If GetInfo returns null, nothing below runs and the fields keep their declared
                // defaults.
                Web.Model.Admin.System.SiteInfo siteInfo = webSiteInfo.GetInfo();
                if (siteInfo != null)
                {
                    //自动加载
                    webName = siteInfo.WebName;
                    webUrl = siteInfo.WebUrl;
                    cacheName = siteInfo.CacheName;
                    isCreateHtml = Base.Fun.fun.IsZero(siteInfo.IsCreateHtml.ToString());
                    IsZipHtml = Base.Fun.fun.IsZero(siteInfo.IsZipHtml.ToString());
                    htmlExt = siteInfo.HtmlExt;
                    webTitle = siteInfo.WebTitle;
                    webKeywords = siteInfo.WebKeywords;
                    webDescription = siteInfo.WebDescription;
                    _copyRight = siteInfo.CopyRight;
                    icpRecordNumber = siteInfo.ICPRecordNumber;
                    allowAdminIP = siteInfo.AllowAdminIP;
                    adminLoginErrorTimes = Base.Fun.fun.IsZero(siteInfo.AdminLoginErrorTimes.ToString());
                    badWords = siteInfo.BadWords;
                    cutPicPath = siteInfo.CutPicPath;
                    upFilePath = siteInfo.UpFilePath;
                    upFileExt = siteInfo.UpFileExt;
                    upFileSize = siteInfo.UpFileSize;
                    waterMark = Base.Fun.fun.IsZero(siteInfo.WaterMark.ToString());
                    waterMark_WH = Base.Fun.fun.IsZero(siteInfo.WaterMark_WH.ToString());
                    waterMark_Word = siteInfo.WaterMark_Word;
                    waterMark_WordArr = waterMark_Word.Split('|');
                    // WaterMark_Pic is stored as "image|position". For example,
                    // "{app}/upload/wm.png|3" gives a waterMark_Pic of "3" and a waterMark_Pic_1
                    // of "/upload/wm.png", which matches the two form fields that the save branch
                    // joins back together.
                    waterMark_Pic = siteInfo.WaterMark_Pic.Split('|')[1];
                    waterMark_Pic_1 = siteInfo.WaterMark_Pic.Split('|')[0].Replace("{app}", "");
                    emailSmtp = siteInfo.EmailSmtp;
                    emailFrom = siteInfo.EmailFrom;
                    emailName = siteInfo.EmailName;
                    emailCnName = siteInfo.EmailCnName;
                    emailPass = siteInfo.EmailPass;
                    //2级域名
                    isOpenSecondDomain = siteInfo.IsOpenSecondDomain.ToString();
                    modelDomainUrl = siteInfo.ModelDomainUrl;
                    picDomainUrl = siteInfo.PicDomainUrl;
                    jsDomainUrl = siteInfo.JsDomainUrl;
                    IsConsole = siteInfo.IsConsole;
                    IsAutoCreate = siteInfo.IsAutoCreate;
                    DefaultPageType = siteInfo.DefaultPageType;
                    // These four values come from web.config appSettings, because the model does
                    // not carry them.
                    DhtmlCacheTime = Base.Fun.fun.getapp("DhtmlCacheTime");
                    Watermark_Quality = Base.Fun.fun.getapp("Watermark_Quality");
                    Watermark_websiteurl = Base.Fun.fun.getapp("Watermark_websiteurl");
                    GifOpen = Base.Fun.fun.getapp("GifOpen");
                    IsOpenWord = siteInfo.IsOpenWord;
                    PageSize = siteInfo.PageSize;
                    //取出编辑器的风格
                    System.Collections.Generic.List<string> EditorStyles = Base.IO.Dir.ReadDir(management + "CkEditor/skins/");
                    int idCount = 0;
                    foreach (string Editor_Style in EditorStyles)
                    {
                        idCount++;
                        // Builds one radio button per skin folder, numbered from 1. With two
                        // folders the ids are EditorStyle_1 and EditorStyle_2, and the one equal
                        // to the saved style is checked.
                        EditorStyle = EditorStyle + "<input type=\"radio\" name=\"EditorStyle\" id=\"EditorStyle_" + idCount + "\" value=\"" + Editor_Style + "\"" + (siteInfo.EditorStyle.Equals(Editor_Style) ? " checked=\"checked\"" : "") + " /><label for=\"EditorStyle_" + idCount + "\">" + Editor_Style + "</label>";
                    }
                    //没有编辑器风格可选时，表单带回原风格
                    if (EditorStyles.Count == 0)
                    {
                        // With no skins found, a hidden field carries the saved style, so the next
                        // save posts it back unchanged.
                        EditorStyle = "<input type=\"hidden\" name=\"EditorStyle\" value=\"" + siteInfo.EditorStyle + "\" />";
                    }
                    // A PageSize that fails pnumeric is shown as "15".
                    if (!Base.Fun.fun.pnumeric(PageSize))
                    {
                        PageSize = "15";
                    }
                    // A quality that is not numeric, or is outside 50 to 100, is shown as "99".
                    // For example, "40" becomes "99", while "80" is kept.
                    if (!Base.Fun.fun.IsNumeric(Watermark_Quality))
                    {
                        Watermark_Quality = "99";
                    }
                    else if (int.Parse(Watermark_Quality) < 50 || int.Parse(Watermark_Quality) > 100)
                    {
                        Watermark_Quality = "99";
                    }
                    Base.Xml.Config xmlClass = new Base.Xml.Config(hdInfo_web + "web.config");
                    //检测是否开启图片文件文件夹
                    bool isImgProtectHadler = xmlClass.GetValue("//configuration//system.web//httpHandlers", "add", "type", "HttpHandler.ImgProtectHadler", "path");
                    if (isImgProtectHadler)
                    {
                        ImgProtectHadler = "1";
                    }
                    xmlClass = null;
                    Base.Xml.Config xmlClass_Html = new Base.Xml.Config(hdInfo_web + "bin/CmsHtmlCmd.exe.config");
                    // GetValue reports success as a bool and puts the value found in Message.
                    if (xmlClass_Html.GetValue("RunCount"))
                    {
                        VelbeVioRunCount = xmlClass_Html.Message;
                    }
                    if (!Base.Fun.fun.pnumeric(VelbeVioRunCount))
                    {
                        VelbeVioRunCount = "5";
                    }
                    xmlClass_Html = null;
                    //是否创建了伪静态
                    CreateSiteBo = false;
                    Web.BLL.Admin.Plus.Management plusBLL = new Web.BLL.Admin.Plus.Management();
                    Web.Model.Admin.Plus.Management plusInfo = new Web.Model.Admin.Plus.Management();
                    plusInfo.PlusID = "ReWriter";
                    CreateSiteMapStr = "&nbsp;<font color=red>" + Web.Language.Language.getKeyValue("需要安装插件“伪静态管理”") + "</font>";
                    if (plusBLL.isexist(ref plusInfo))
                    {
                        plusInfo = plusBLL.View(plusInfo.ID);
                        if (double.Parse(plusInfo.Version) > 1)
                        {
                            CreateSiteBo = true;
                        }
                        else
                        {
                            CreateSiteMapStr = "&nbsp;<font color=red>" + Web.Language.Language.getKeyValue("请升级插件“伪静态管理”。") + "</font>";
                        }
                    }
                    // On IIS versions below 7, the notice first asks for the rights setup. It
                    // changes to the automatic-support notice only when the stored setup has
                    // IsCreate "1" and beginIMP succeeds.
                    if (CreateSiteBo && Base.IIS.getiisinfo.GetIISVersion() < 7)
                    {
                        CreateSiteMapStr = "&nbsp;<font color=red>" + Web.Language.Language.getKeyValue("请配置“域名管理”中的“配置权限”功能。") + "</font>";
                        Web.UI.Admin.WebIIS.Setup iissetup = new Web.UI.Admin.WebIIS.Setup();
                        Web.Model.Admin.WebIIS.Setup iissetupinfo = iissetup.view();
                        if (iissetupinfo.IsCreate.Equals("1"))
                        {
                            Base.IIS.imp iisClass = new Base.IIS.imp(iissetupinfo.UserName, iissetupinfo.UserPassWord, iissetupinfo.DoMain);
                            if (iisClass.beginIMP())
                            {
                                CreateSiteMapStr = "&nbsp;<font color=red>" + Web.Language.Language.getKeyValue("系统可以自动建立伪静态支持") + "</font>";
                                iisClass.endIMP();
                            }
                        }
                    }

                    //获取编辑器的配置说明
                    editorfont = Base.IO.File.ReadFile(management + "CkEditor/config.js");
                    // On load, editorfont shows the current font_names text from config.js, not a
                    // model value.
                    editorfont = Base.Fun.Regxp.RegExpValue(editorfont, "config.font_names = '", "", "';");
                    //生成相关

                    if (Base.Fun.fun.pnumeric(DefaultPageType))
                    {
                        //复制模板至bin下Default.xml模板
                        Base.IO.File.CopyFile(hdInfo_web + "Template/System/Page/" + DefaultPageType + ".yq", hdInfo_web + "bin/DefaultPage.xml");
                        // Runs on every load when DefaultPageType passes pnumeric. Template
                        // "<n>.yq" is copied to bin/DefaultPage.xml, and that file is then copied
                        // to each domain from DoMain.ViewDataTable, with the target given as the
                        // domain's path ending in '/'.
                        System.Collections.Generic.List<Web.Model.Admin.WebIIS.DoMain> listInfo = Web.UI.Admin.WebIIS.DoMain.ViewDataTable();
                        foreach (Web.Model.Admin.WebIIS.DoMain iishdinfo in listInfo)
                        {
                            Base.IO.File.CopyFile(hdInfo_web + "bin/DefaultPage.xml", hdInfo_web + iishdinfo.Path.TrimEnd('/') + "/");
                        }
                    }
                    // The upload and rewrite settings saved only to web.config are read back here
                    // with getapp.
                    AppErrorLog = Base.Fun.fun.getapp("AppErrorLog");
                    upFileCreatePath = Base.Fun.fun.getapp("FCKeditor:FolderPattern");
                    upFileCreateFileName = Base.Fun.fun.getapp("FCKeditor:FilePattern");
                    UploadFileType = Base.Fun.fun.getapp("UploadFileType");
                    DhtmlNoFileUrl = Base.Fun.fun.getapp("DhtmlNoFileUrl");
                    DhtmlErrorFileUrl = Base.Fun.fun.getapp("DhtmlErrorFileUrl");
                    // An empty appSettings value falls back to "input", the same default as the
                    // field.
                    if (UploadFileType.Length == 0)
                    {
                        UploadFileType = "input";
                    }

                    //视频flv
                    if (Web.UI.Admin.System.SiteInfo.Is2Flv(hdInfo_web))
                    {
                        IsMediaToFlv = true;
                        // The conversion settings are read only when the config file exists;
                        // otherwise the declared defaults are rendered, such as MediaToFlv "0" and
                        // FlvNum "1".
                        if (Web.UI.Admin.System.SiteInfo.Is2FlvConfig(hdInfo_web))
                        {
                            Base.Xml.Config xmlClass_Media2Flv = new Base.Xml.Config(hdInfo_web + "Bin/Web.Media2Flv.exe.config");
                            if (xmlClass_Media2Flv.GetValue("MediaToFlv"))
                            {
                                // Each key is copied only when GetValue finds it. The numeric keys
                                // go through IsZero, and the text keys are copied from Message as
                                // found.
                                MediaToFlv = Base.Fun.fun.IsZero(xmlClass_Media2Flv.Message);
                            }
                            if (xmlClass_Media2Flv.GetValue("FlvNum"))
                            {
                                FlvNum = Base.Fun.fun.IsZero(xmlClass_Media2Flv.Message);
                            }
                            if (xmlClass_Media2Flv.GetValue("DeleSourceFile"))
                            {
                                DeleSourceFile = Base.Fun.fun.IsZero(xmlClass_Media2Flv.Message);
                            }
                            if (xmlClass_Media2Flv.GetValue("widthSize"))
                            {
                                widthSize = Base.Fun.fun.IsZero(xmlClass_Media2Flv.Message);
                            }
                            if (xmlClass_Media2Flv.GetValue("heightSize"))
                            {
                                heightSize = Base.Fun.fun.IsZero(xmlClass_Media2Flv.Message);
                            }
                            if (xmlClass_Media2Flv.GetValue("FlvTime"))
                            {
                                FlvTime = xmlClass_Media2Flv.Message;
                            }
                            if (xmlClass_Media2Flv.GetValue("CatchFlvImgSize"))
                            {
                                CatchFlvImgSize = xmlClass_Media2Flv.Message;
                            }
                            if (xmlClass_Media2Flv.GetValue("LogoUrl"))
                            {
                                LogoUrl = xmlClass_Media2Flv.Message;
                            }
                            xmlClass_Media2Flv = null;
                        }
                    }
                }
            }
        }
    }
}
