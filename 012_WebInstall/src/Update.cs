/*
 * Checks for, downloads and applies product upgrades for the site, and also serves help text.
 * GetVersion reads the stored site version. Live sends that version, with the domain and host, to
 * the vendor version service, and LiveContent turns the XML reply into an HTML notice with upgrade
 * buttons. Upgrade(Products, ref ErrMess) is the online path: it refuses while a recent upgrade
 * folder exists or a console program in bin is running, runs the vendor SQL, and patches
 * Web.config files; ReadFile then lists, downloads, size-checks and installs the files through
 * CopyFileToSys before the new version is recorded. Upgrade(Products, FilePath, ref ErrMess)
 * unpacks an uploaded package and copies it in the same way. Progress is streamed by writing and
 * flushing script snippets to the current HTTP response, so these methods need a live HttpContext.
 */
using System;
using Web.Model.Admin.Manager;
using System.Collections.Generic;
using System.Web;
using Base.DataBase;
using System.Data.SqlClient;
using Web.UI.Admin.NoTable;
using Base.IO;
using Base.Fun;
using Web.UI.Admin.System;
using Base.Conn;
using Base.Xml;
using Base.Error;
using System.Net;
using System.Data;
using System.Xml;
using System.Text.RegularExpressions;
using Web.Model.Admin.WebIIS;
using Web.UI.Admin.Manager;
using Web.UI.Admin.WebIIS;

namespace Web.Install
{
    /// <summary>
    /// 安装功能
    /// </summary>
    public class Update
    {
        /// <summary>
        /// 获取当前版本
        /// </summary>
        /// <returns>当前版本</returns>
        public static string GetVersion()
        {
            // The version comes from SiteInfo. Any value containing "tz" becomes an empty string,
            // which makes Live skip the check entirely. Otherwise everything after the first space
            // is dropped, e.g. "5.2 beta" becomes "5.2".
            string Ver=new SiteInfo().GetInfo().VerSion;
            if (!Ver.Contains("tz"))
            {
                if (Ver.Contains(" "))
                {
                    Ver = Ver.Split(' ')[0];
                }
            }
            else
            {
                Ver = "";
            }
            return Ver;
        }
        /// <summary>
        /// 返回信息
        /// </summary>
        /// <param name="str">升级信息</param>
        /// <param name="version">当前版本</param>
        /// <param name="Auto">是否自动更新</param>
        /// <returns></returns>
        public static string LiveContent(string str,string version,bool Auto)
        {
            // The reply is treated as upgrade XML only when it contains all three words message,
            // url and version. Any other reply, including an empty one, yields an empty string.
            if (str.Contains("message") && str.Contains("url") && str.Contains("version"))
            {
                // XmlHelper parses the reply text in memory. The four values are read out and the
                // helper is disposed before the HTML is built.
                XmlHelper xh = new XmlHelper("", str);
                str = xh.GetValue("message");
                string isnlive = xh.GetValue("isonline");
                string url = xh.GetValue("url");
                string nv = xh.GetValue("version");
                xh.Dispose();
                // Both versions pass through fun.IsZero and are then compared as doubles. A notice
                // is built only when a current version is given and is lower than the reply's,
                // e.g. 5.1 against 5.2. Equal or higher versions clear the text. double.Parse
                // throws if the value it receives is not a number.
                if (!string.IsNullOrEmpty(version) && double.Parse(fun.IsZero(version)) < double.Parse(fun.IsZero(nv)))
                {
                    // The logged-in user's role list decides below who is offered the install
                    // buttons.
                    UserLogin info = Web.UI.Admin.Manager.Users.GetUserInfo();
                    // An isonline value of "1" means the new version can be installed from the
                    // page. Any other value shows only the old and new version numbers.
                    if (isnlive.Equals("1"))
                    {
                        // Auto is true when the call comes from Live. In that case administrators
                        // get an online-upgrade button and a package-upgrade button, both posting
                        // NewVerSion and OldVerSion, which Upgrade(Products, ref ErrMess) reads
                        // back.
                        if (Auto)
                        {
                            // Commas are added around the role list so that only a whole entry 1
                            // matches. For example, "3,1" matches but "11,21" does not.
                            if (("," + info.RoleIDS + ",").Contains(",1,"))
                            {
                                str += "<br/>版本：" + version + "-->" + nv + "<div style=\"clear:both;padding:5px;height:25px;\"><a href=\"#\" class=\"InstallButton\" onclick=\"AjaxFun('System/Update/Update.aspx','NewVerSion=" + nv + "&OldVerSion=" + version + "');return false;\" style=\"float:right;color:#fff;\">线上升级</a><a href=\"#\" class=\"InstallButton\" onclick=\"AjaxFun('System/Update/WebInstall.aspx','NewVerSion=" + nv + "&OldVerSion=" + version + "');return false;\" style=\"float:right;color:#fff;\">升级包升级</a></div>";
                            }
                            else
                            {
                                // Users without role 1 only see a message asking them to tell an
                                // administrator, plus the version change.
                                str += "<br/>请通知管理员升级，版本：" + version + "-->" + nv;
                            }
                        }
                        else
                        {
                            // When Auto is false, a download link to url is added only if the
                            // reply gave a non-empty url.
                            if (string.IsNullOrEmpty(url))
                            {
                                str += "<br/>版本：" + version + "-->" + nv;
                            }
                            else
                            {
                                str += "<br/>版本：" + version + "-->" + nv + "<div style=\"clear:both;padding:5px;height:25px;\"><a href=\"" + url + "\" class=\"InstallButton\" target=\"_blank\">单击下载</a><a href=\"#\" class=\"InstallButton\" onclick=\"AjaxFun('System/Update/WebInstall.aspx','NewVerSion=" + nv + "&OldVerSion=" + version + "');return false;\" style=\"float:right;color:#fff;\">升级包升级</a></div>";
                            }
                        }
                    }
                    else
                    {
                        str += "<br/>版本：" + version + "-->" + nv;
                    }
                }
                else
                {
                    str = "";
                }
            }
            else
            {
                str = "";
            }
            return str;
        }
        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="Products">产品版本</param>
        /// <param name="Error">验证信息</param>
        /// <returns></returns>
        public static string Live(string Products,ref string Error)
        {
            // RevStr stays empty when GetVersion returns an empty string, so no request is sent
            // and the caller receives an empty string.
            string RevStr = "";
            string srt = GetVersion();
            if (!string.IsNullOrEmpty(srt))
            {
                string DoMain = Fetch.GetDoMain();
                // The port is removed by keeping only the text before the first colon, e.g.
                // "site.test:8080" becomes "site.test". A trailing slash is then trimmed.
                DoMain = DoMain.Split(':')[0];
                DoMain = DoMain.TrimEnd('/');
                string CurrentPath = HttpUtility.UrlDecode(Base.Fun.Fetch.CurrentUrl_Http);
                string[] path = CurrentPath.Split('/');
                string CurrentPath1 = "";
                if (path.Length >= 3)
                {
                    CurrentPath1 = path[2];
                }
                // The query carries the cleaned version, the bare domain and the host. Any
                // download failure text comes back through Error.
                RevStr = Base.Network.Down.DownloadContent("http://version.vendor.example/" + Products + "/?Version=" + System.Web.HttpContext.Current.Server.UrlEncode(fun.IsZero(srt)) + "&DoMain=" + System.Web.HttpContext.Current.Server.UrlEncode(DoMain) + "&CurrentPath=" + HttpUtility.UrlEncode(CurrentPath1), ref Error);
                if (RevStr.Length > 0)
                {
                    // A non-empty reply is converted to HTML by LiveContent with Auto set to true.
                    RevStr = LiveContent(RevStr, srt, true);
                }
                else
                {
                    // When nothing comes back, the return value is a jQuery $.getScript call to
                    // the same URL plus LoadJs. This lets the browser request the version info
                    // itself.
                    Error = "未请求到新版本信息";
                    RevStr = "$.getScript(\"http://version.vendor.example/" + Products + "/?Version=" + System.Web.HttpContext.Current.Server.UrlEncode(fun.IsZero(srt)) + "&DoMain=" + System.Web.HttpContext.Current.Server.UrlEncode(DoMain) + "&CurrentPath=" + HttpUtility.UrlEncode(CurrentPath1) + "&LoadJs=velbevio\")";
                }
            }
            return RevStr;
        }

        /// <summary>
        /// 帮助信息
        /// </summary>
        /// <param name="Products">产品版本</param>
        /// <returns></returns>
        public static string Help(string Products)
        {
            string Help = "";
            // The posted action field is URL-decoded and lowercased, then matched against the
            // built-in help texts below.
            string action = HttpUtility.UrlDecode(Fetch.getpost("action")).ToLower();
            switch (action)
            {
                case "temhtml-loadnum":
                    Help = "设置调用数量为0调用全部。";
                    break;
                case "temhtml-pagestyle":
                    Help = "分页样式可在“系统设置-分页样式”中管理。";
                    break;
                case "temhtml-picwidth":
                    Help = "把宽设置为0即不限制宽。";
                    break;
                case "temhtml-picheight":
                    Help = "把高设置为0即不限制高。";
                    break;
                case "temhtml-piccuttype":
                    Help = "普通切法：把图片缩至设置的宽高大小，之后根据设置的宽高左上角开始计算切图。<br />切取中间：把图片缩至设置的宽高大小，之后根据设置的宽高从中间开始计算切图。<br />高宽比例：按宽高绽放，一个条件满足即结束。<br />限制宽度：即按限定的宽度大小切取图片。<br />限制高度：即按限定的高度大小切取图片。";
                    break;
                case "temhtml-piclogo":
                    Help = "根据“系统设置-网站信息设置-图片设置”中的水印设置给图片打水印。";
                    break;
                case "temhtml-atspace":
                    Help = "1.使用空值时，请使用一个空格（英文状态下）。<br/>2.要包含一个字符串值时，依逗号和空格分隔是或者、加号分隔是并且。<br/>3.数字（字段为数值时）包含的时候只能使用逗号分隔。<br/>4.字段为逗号分隔的数字串时包含的时候使用逗号为并且、空格为或者。";
                    break;
                case "temhtml-ifspace":
                    Help = "1.使用空值时，请使用一个空格（英文状态下）。<br/>2.使用包含并且是数字包含的时候，“对比值”和“则”都应在前后加逗号。<br/>3.支持“+ - * / % ()”的简单计算。";
                    break;
                case "tem-loadtype":
                    Help = "1.标准：输出HTML代码及标签转换之后的HTML代码信息。<br/>2.静态调用：区块生成一个静态的.JS文件让模板调用。<br/>3.动态调用：<br/>&nbsp;&nbsp;&nbsp;(1).页面为.html时：区块内容通过“&lt;script src=\".aspx?参数\"&gt;&lt;/script&gt;”的方式显示内容。<br/>&nbsp;&nbsp;&nbsp;(2).页面为.dhtml时：区块是在页面被访问的时候执行html代码输出。";
                    break;
                case "system-database-lists-zip":
                    Help = "<p>备份数据库自己的备份文件(bak)。</p><p>如数据库与Web同服务器时可在【备份日志】中查看，如不同则会出现备份路径。</p>";
                    break;
                case "system-database-lists-backup-zip":
                case "system-database-lists-backup-rar":
                    Help = "<p>备份SyCms系统自己的备份格式zip。</p><p>最好不要备份大于40m的文件，因为备份会很慢。</p>";
                    break;
                case "system-database-lists-compression":
                    Help = "<p>对数据库的日志文件进行压缩。</p>";
                    break;
                case "system-database-lists-restore-zip":
                case "system-database-lists-restore-rar":
                    Help = "<p>还原系统自备份文件zip，可能需要一段时间，请等待。</p>";
                    break;
                case "system-files-lists-modi":
                    Help = "<p>开启或关闭自动删除关联文件功能，此关联功能只开发了栏目、专题及内容内的文件记录。</p>";
                    break;
                case "temhtml-timemess":
                    Help = "年：YY(YY02代表2位，YY04代表4位)<br/>月：MM(MEJ英文简写，MEA英文全写)<br/>日：DD；时：HH；分：MI；秒：SS；星期：WE<br/>特殊格式：[12个月样式依逗号分隔],";
                    break;
                default:
                    // Any action not listed is forwarded, together with the whole query string, to
                    // the vendor help service. Its reply is returned unchanged.
                    Help = Base.Network.Down.DownloadContent("http://docs.vendor.example/" + Products + "?" + Fetch.QueryString());
                    break;
            }
            return Help;
        }

        /// <summary>
        /// 升级
        /// </summary>
        /// <param name="Products">版本</param>
        /// <param name="FilePath">文件路径</param>
        /// <param name="ErrMess">返回信息</param>
        /// <returns></returns>
        public static bool Upgrade(string Products,string FilePath,ref string ErrMess)
        {
            bool isout = false;
            // Each upload is unpacked into its own folder under Template/System, named Products,
            // an underscore and a random part from fun.GetGuidRandom.
            ZipClass zip = new ZipClass();
            string SavePath = Management.RealDirectory("Template/System/");
            SavePath = SavePath + Products + "_" + fun.GetGuidRandom(5,"1") + "/";
            Dir.CheckDir(SavePath);
            // If the unzip fails, only the error message is set and nothing is copied.
            if (zip.UnZipFile(FilePath, SavePath,"",true))
            {
                // CopyFileToSys copies the whole folder onto the site root. A package carrying a
                // root Web.config is therefore rejected, because it would otherwise replace the
                // site's own config.
                if (File.isexist(SavePath + "Web.config"))
                {
                    ErrMess = "错误：此文件不是系统升级文件。";
                }
                else
                {
                    // An accepted package must contain Install/lock.config and must have no
                    // .config files in Bin. Both failures give the same message.
                    if (File.isexist(SavePath + "Install/lock.config"))
                    {
                        if (Dir.ReadDirFileCount(SavePath + "Bin/", "*.config") > 0)
                        {
                            ErrMess = "错误：此文件不是系统升级文件。";
                        }
                        else
                        {
                            isout = CopyFileToSys(SavePath);
                        }
                    }
                    else
                    {
                        ErrMess = "错误：此文件不是系统升级文件。";
                    }
                }
            }
            else
            {
                ErrMess = "错误：解压文件失败。";
            }
            // The uploaded archive and the temporary folder are deleted whatever the outcome. The
            // result is true only when CopyFileToSys ran and returned true.
            File.DelFileNoDir(FilePath);
            Dir.DelDir(SavePath);
            return isout;
        }

        /// <summary>
        /// 升级
        /// </summary>
        /// <param name="Products">产品版本</param>
        /// <param name="ErrMess">验证信息</param>
        /// <returns></returns>
        public static bool Upgrade(string Products,ref string ErrMess)
        {
            // IsReturn starts as true. So when the posted versions are not numeric, or NewVerSion
            // is not greater than OldVerSion, nothing is done and true is returned.
            bool IsReturn = true;
            string RootPath = Management.RealDirectory();
            string NewVer = Fetch.getpost("NewVerSion");
            string OldVer = Fetch.getpost("OldVerSion");
            if (fun.IsNumeric(NewVer)&&fun.IsNumeric(OldVer) && double.Parse(NewVer) > double.Parse(OldVer))
            {
                // Leftover folders for this product under Template/SysTem are checked. One younger
                // than 30 minutes is taken as an upgrade still in progress.
                string SavePath = RootPath + "Template/SysTem/";
                //创建目录
                Base.IO.Dir.CheckDir(SavePath);
                List<string> list = Base.IO.Dir.ReadDir(SavePath);
                foreach (string str in list)
                {
                    if (str.StartsWith(Products + "_"))
                    {
                        //查找间隔
                        int TimS = Base.Time.Time.TimeBad(Base.IO.Dir.ReadDirDate(SavePath + str).ToString(), DateTime.Now.ToString());
                        //如果小于30分钟提示等待指定的分钟后重新升级
                        if (TimS < 30)
                        {
                            // The wait shown is 30 minus the age, e.g. a folder 12 minutes old
                            // asks for 18 more minutes. Older folders are deleted instead.
                            ErrMess = "存在升级目录，请" + (30 - TimS).ToString() + "分钟后再试。";
                            return false;
                        }
                        //删除
                        Base.IO.Dir.DelDir(SavePath + str);
                    }
                }

                //检查控制台程序状态是否为关闭
                List<string> strlist = Base.IO.Dir.ReadDirFile(RootPath + "bin/", "", true, "*.exe");
                // Each .exe in bin is looked up as a running process by the part of its file name
                // before the first dot. The first running one stops the upgrade with its name in
                // the message.
                int Statis = 0;
                foreach (string str in strlist)
                {
                    Statis = Base.Process.ProcessFun.getRuningProcess(str.Split('.')[0], RootPath + "bin/");
                    if (Statis > 0)
                    {
                        ErrMess = "控制台程序" + str + "正在运行，请稍候再试。";
                        return false;
                    }
                }

                // The domain is again cut at the first colon, but here no trailing slash is
                // trimmed.
                string DoMain = Fetch.GetDoMain();
                DoMain = DoMain.Split(':')[0];
                //本地数据库版本号
                Base.DataBase.DataBase datasql = new Base.DataBase.DataBase();
                // The local database version is sent along with the old site version and the
                // domain, so the vendor can answer with the SQL for this step.
                string SqlVersion = datasql.GetVersion();
                datasql.Dispose();

                // Every status line is a script that sets innerHTML of Createspaceused1 in the
                // parent frame. Flush sends it right away, so the user sees progress while this
                // long request runs.
                System.Web.HttpContext.Current.Response.Write("<script type=\"text/javascript\">parent.document.getElementById(\"Createspaceused1\").innerHTML=\"正在获取升级信息...\";</script>");
                System.Web.HttpContext.Current.Response.Flush();
                string RevStr = Base.Network.Down.DownloadContent("http://files.vendor.example/" + Products + "/Sql/?Version=" + System.Web.HttpContext.Current.Server.UrlEncode(OldVer) + "&SqlVersion=" + System.Web.HttpContext.Current.Server.UrlEncode(SqlVersion) + "&DoMain=" + System.Web.HttpContext.Current.Server.UrlEncode(DoMain));
                // issql records whether the database step succeeded. An empty reply counts as
                // success with nothing to run.
                bool issql = false;
                if (RevStr.Trim().Length > 0)
                {
                    // A reply that looks like an XML document is parsed per database type. Any
                    // other non-empty text is run as a single SQL batch.
                    if (RevStr.Contains("<") && RevStr.Contains(">") && RevStr.Contains("<?xml "))
                    {
                        XmlHelper xh = new XmlHelper("", RevStr);
                        string Sql = "";
                        // The configured database type selects the node to read: access, oracle,
                        // sqlite, mysql, or sql for every other type.
                        switch (DataBaseType.GetDataBaseType(""))
                        {
                            //access
                            case DataBaseType.SqlDataBaseType.Access:
                                // For Access, each access/sql node is run as its own statement, so
                                // issql ends up with the result of the last non-empty one. Sql is
                                // then cleared so the shared step below does not run that text
                                // again.
                                int childnum = xh.GetNodeListLength("access/sql");
                                if (childnum > 0)
                                {
                                    for (int i = 0; i < childnum; i++)
                                    {
                                        Sql = xh.GetValue("access/sql", i);
                                        if (!string.IsNullOrEmpty(Sql))
                                        {
                                            issql = UpdateData(Sql);
                                        }
                                    }
                                    Sql = "";
                                }
                                break;
                            //oracle
                            case DataBaseType.SqlDataBaseType.Oracle:
                                Sql = xh.GetValue("oracle");
                                break;
                            //sqlite
                            case DataBaseType.SqlDataBaseType.SqlLite:
                                Sql = xh.GetValue("sqlite");
                                break;
                            //mysql
                            case DataBaseType.SqlDataBaseType.MySql:
                                Sql = xh.GetValue("mysql");
                                break;
                            //mssql
                            default:
                                Sql = xh.GetValue("sql");
                                break;
                        }
                        // The other database types run their single node's text in one UpdateData
                        // call.
                        if (Sql.Length > 0)
                        {
                            issql = UpdateData(Sql);
                        }
                        // Web.config edits from the same XML are applied only after the SQL
                        // succeeded. They go to the Web.Config under RootPath and, when the
                        // management directory is "/", also to the application root's and to each
                        // bound domain folder's.
                        if (issql)
                        {
                            UpdateWebConfig(xh, RootPath + "Web.Config");
                            if (Management.GetDirectory().Equals("/"))
                            {
                                UpdateWebConfig(xh, System.Web.HttpContext.Current.Server.MapPath("~/Web.Config"));
                                List<Web.Model.Admin.WebIIS.DoMain> domainlists = Web.UI.Admin.WebIIS.DoMain.ViewDataTable();
                                if (domainlists.Count > 0)
                                {
                                    foreach (Web.Model.Admin.WebIIS.DoMain last in domainlists)
                                    {
                                        UpdateWebConfig(xh, RootPath + last.Path.TrimEnd('/').TrimStart('/') + "/Web.Config");
                                    }
                                }
                            }
                        }
                        xh.Dispose();
                    }
                    else
                    {
                        issql = UpdateData(RevStr);
                    }
                }
                else {
                    issql = true;
                }
                // Files are fetched and installed only after the database step. The stored version
                // moves from OldVer to NewVer only when ReadFile reports success.
                if (issql)
                {
                    if (ReadFile(Products))
                    {
                        SiteInfo.UpdateVersion(NewVer, OldVer);
                    }
                    else
                    {
                        ErrMess = "升级网站程序出错，请重试或联系开发公司。";
                        IsReturn = false;
                    }
                }
                else
                {
                    ErrMess = "升级数据库出错，请重试或联系开发公司。";
                    IsReturn = false;
                }
            }
            return IsReturn;
        }

        /// <summary>
        /// 更新web.config文件
        /// </summary>
        /// <param name="xml">记录信息</param>
        /// <param name="FileConFig">更新的文件</param>
        private static void UpdateWebConfig(XmlHelper xml, string FileConFig)
        {
            // A config file that does not exist is skipped without any message.
            if (File.isexist(FileConFig))
            {
                Base.Xml.Config config = new Base.Xml.Config(FileConFig);

                Dictionary<string, string> attributelist = new Dictionary<string, string>();

                // Each webconfig/list node is one edit. It has wz, name and type attributes and
                // con children that carry a name attribute and a text value.
                int Child = xml.GetNodeListLength("webconfig/list");
                if (Child > 0)
                {
                    string addname = "";
                    string addvalue = "";
                    for (int i = 0; i < Child; i++)
                    {
                        // The dictionary is cleared for each list node so that keys from an
                        // earlier edit are not carried over. Dictionary.Add throws if two con
                        // nodes in one list share a name.
                        attributelist.Clear();
                        int ConChild = xml.GetNodeList("webconfig/list")[i].SelectNodes("con").Count;
                        for (int j = 0; j < ConChild; j++)
                        {
                            // The first con node is also passed separately to modifyElement as
                            // addname and addvalue, in addition to being in attributelist.
                            if (j == 0)
                            {
                                addname = xml.GetAttributeValue("webconfig/list", i, "con", j, "name");
                                addvalue = xml.GetValue("webconfig/list", i, "con", j);
                            }
                            attributelist.Add(xml.GetAttributeValue("webconfig/list", i, "con", j, "name"), xml.GetValue("webconfig/list", i, "con", j));
                        }
                        // A type of "add" goes to modifyElement. Any other type, including a
                        // missing one, removes the element named by wz and name.
                        if (xml.GetAttributeValue("webconfig/list", i, "type") == "add")
                        {
                            config.modifyElement(xml.GetAttributeValue("webconfig/list", i, "wz"), xml.GetAttributeValue("webconfig/list", i, "name"), addname, addvalue, attributelist);
                        }
                        else
                        {
                            config.removeElement(xml.GetAttributeValue("webconfig/list", i, "wz"), xml.GetAttributeValue("webconfig/list", i, "name"), null);
                        }
                    }
                }
                // The config is saved even when there were no list nodes.
                config.saveConfigDoc();
            }
        }

        /// <summary>
        /// 执行更新数据库
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private static bool UpdateData(string str)
        {
            // The text is run through Database.ExeSql. Any exception is logged through
            // Error.WriteError and reported as false rather than thrown, and the database object
            // is disposed in finally on both paths.
            bool isout = false;
            Database data = new Database();
            try
            {
                data.ExeSql(str);
                isout = true;
            }
            catch (Exception ex)
            {
                Error.WriteError(ex);
            }
            finally
            {
                data.Dispose();
            }
            return isout;
        }

        /// <summary>
        /// 复制文件至系统目录
        /// </summary>
        /// <param name="SavePath">源目录</param>
        /// <returns></returns>
        private static bool CopyFileToSys(string SavePath)
        {
            // The order of steps matters. Bin is copied to the root and domain bins first, then
            // NoFileList files are removed from the package. Admin and Bin are then copied to
            // their targets and deleted from the package, so the last copy of the whole folder
            // onto the root does not place them there again.
            string RootPath = Management.RealDirectory();
            if (Management.GetDirectory().Equals("/"))
            {
                // When the management directory is "/", the package Bin also goes to the
                // application's own ~/bin.
                Base.IO.Dir.CopyDir(SavePath + "/Bin", System.Web.HttpContext.Current.Server.MapPath("~/bin"));
            }
            //更新Bin目录
            List<Web.Model.Admin.WebIIS.DoMain> domainlists = Web.UI.Admin.WebIIS.DoMain.ViewDataTable();
            if (domainlists.Count > 0)
            {
                foreach (Web.Model.Admin.WebIIS.DoMain last in domainlists)
                {
                    // Each bound domain folder receives the package Bin. Then
                    // DelFile.CreateDoMainDelFile and DoMain.CreateConSole are run for that
                    // folder's Bin.
                    Base.IO.Dir.CopyDir(SavePath + "/Bin", RootPath + last.Path + "Bin");
                    DelFile.CreateDoMainDelFile(RootPath + last.Path + "Bin");
                    //創建文件夾下的控制台防問文件
                    Web.UI.Admin.WebIIS.DoMain.CreateConSole(last.ID, true, true,last.Path + "Bin");
                }
            }
            // The NoFileList setting is comma-separated and empty entries are skipped. Entries
            // starting with "1|" name files under the package's Admin folder, e.g. "1|a.aspx"
            // deletes Admin/a.aspx; the other entries are relative to the package root.
            string NoFileList = fun.getapp("NoFileList");
            if (!string.IsNullOrEmpty(NoFileList))
            {
                string[] filelist = NoFileList.Split(',');
                for (int i = 0; i < filelist.Length; i++)
                {
                    if (!string.IsNullOrEmpty(filelist[i]))
                    {
                        if (filelist[i].StartsWith("1|"))
                        {
                            File.DelFile(SavePath + "/Admin/" + filelist[i].Substring(2));
                        }
                        else
                        {
                            File.DelFile(SavePath + filelist[i]);
                        }
                    }
                }
            }
            // Copy errors are logged by Error.WriteError and are not passed on to the caller.
            try
            {
                string AdminPath = Management.RealManagementDirectory();
                //更新Admin目录
                Base.IO.Dir.CopyDir(SavePath + "/Admin/", AdminPath);
                Base.IO.Dir.DelDir(SavePath + "/Admin/");
                //更新Bin目录：包内的 Bin 复制到网站的 bin
                Base.IO.Dir.CopyDir(SavePath + "/Bin/", RootPath + "bin/");
                Base.IO.Dir.DelDir(SavePath + "/Bin/");
                //更新跟目录
                Base.IO.Dir.CopyDir(SavePath, RootPath);
            }
            catch (Exception ex) {
                Error.WriteError(ex);
            }
            return true;
        }

        /// <summary>
        /// 读取升级文件
        /// </summary>
        /// <param name="Products">产品版本</param>
        /// <returns></returns>
        private static bool ReadFile(string Products)
        {
            // This is the online file step. It gets the file list, downloads every file into a new
            // temporary folder, rechecks the sizes, unzips a one-entry list, and copies the result
            // into the site only when every file passed. If the list is empty, IsOut stays false.
            bool IsOut = false;
            List<UpdateFileMessage> File = new List<UpdateFileMessage>();
            string SavePath = "";
            string mess = "";
            try
            {
                // The two-argument overload fills File with folder entries (IsFile false) and file
                // entries with their expected sizes.
                ReadFile(Products, ref File);
                System.Web.HttpContext.Current.Response.Write("<script type=\"text/javascript\">parent.document.getElementById(\"Createspaceused1\").innerHTML=\"正在下载升级文件...\";</script>");
                System.Web.HttpContext.Current.Response.Flush();
                int n=File.Count;
                if(n>0){
                    SavePath = Management.RealDirectory("Template/SysTem/");
                    Base.IO.Dir.CheckDir(SavePath);
                    SavePath= SavePath + Products + "_" + fun.GetGuidRandom(5, "1") + "/";
                    Base.IO.Dir.CheckDir(SavePath);
                    // This raises the process-wide per-host connection limit of
                    // ServicePointManager before the many downloads begin.
                    System.Net.ServicePointManager.DefaultConnectionLimit = 512;
                    for (int i = 0; i < n; i++)
                    {
                        // Folder entries are created in list order, in the same pass that
                        // downloads the files.
                        if (File[i].IsFile==false)
                        {
                            if(!Dir.IsDir(SavePath + File[i].Name)){
                                Dir.CheckDir(SavePath + File[i].Name);
                            }
                        }
                        else
                        {
                            string[] file = File[i].Name.Split('/');
                            //输出response
                            System.Web.HttpContext.Current.Response.Write("<script type=\"text/javascript\">parent.document.getElementById(\"Createspaceused1\").innerHTML=\"<div style='float:left;'>下载文件：</div><div style='float:left;width:200px;'>" + System.Web.HttpUtility.UrlDecode(file[file.Length-1]) + "</div><div style='float:left;'>[" + (i+1).ToString() + "/" + n.ToString() + "]</div>\";parent.ProgressShow('#UpdateVelbevio_View'," + (((i+1)*100)/n).ToString() + ");</script>");
                            System.Web.HttpContext.Current.Response.Flush();
                            Base.Network.Down.Download("http://files.vendor.example/" + Products + "/Web/" + File[i].Name, SavePath, File[i].Name);
                        }
                    }
                    // In this second pass, k counts retries for the current file and z caps them
                    // at 3.
                    int k = 0;
                    int z = 3;
                    List<string> files = new List<string>();
                    for (int i = 0; i < n; i++)
                    {
                        if (File[i].IsFile == true)
                        {
                            k = 0;
                            string[] file = File[i].Name.Split('/');
                            //输出response
                            System.Web.HttpContext.Current.Response.Write("<script type=\"text/javascript\">parent.document.getElementById(\"Createspaceused1\").innerHTML=\"<div style='float:left;'>验证文件：</div><div style='float:left;width:200px;'>" + System.Web.HttpUtility.UrlDecode(file[file.Length-1]) + "</div><div style='float:left;'>[" + (i + 1).ToString() + "/" + n.ToString() + "]</div>\";parent.ProgressShow('#UpdateVelbevio_View'," + (((i+1) * 100) / n).ToString() + ");</script>");
                            System.Web.HttpContext.Current.Response.Flush();

                            // FileSize returns text, which is compared with the expected size from
                            // the list after trimming.
                            string length = Base.IO.File.FileSize(SavePath + File[i].Name);
                            if (!File[i].FileSize.Trim().Equals(length.Trim()))
                            {
                                // On a mismatch, each round re-reads the size and then downloads
                                // the file again, for at most four rounds (k from 1 to 4). A file
                                // whose last read size still differs is added to files.
                                while (k <= z && !length.Trim().Equals(File[i].FileSize))
                                {
                                    k++;
                                    System.Web.HttpContext.Current.Response.Write("<script type=\"text/javascript\">parent.document.getElementById(\"Createspaceused1\").innerHTML=\"<div style='float:left;'>验证文件：</div><div style='float:left;width:200px;'>" + System.Web.HttpUtility.UrlDecode(file[file.Length-1]) + "</div><div style='float:left;'>[" + (i + 1).ToString() + "/" + n.ToString() + "]&nbsp;[" + (k + 1).ToString() + "/" + z.ToString() + "]</div>\";</script>");
                                    System.Web.HttpContext.Current.Response.Flush();

                                    length = Base.IO.File.FileSize(SavePath + File[i].Name);

                                    Base.Network.Down.Download("http://files.vendor.example/" + Products + "/Web/" + File[i].Name, SavePath, HttpUtility.UrlDecode(File[i].Name));
                                }
                                if (k > z && !length.Trim().Equals(File[i].FileSize))
                                {
                                    files.Add(File[i].Name);
                                }
                            }
                        }
                    }
                    // A list with exactly one entry is treated as a zip package. If that entry is
                    // a file, it is unpacked into the same folder and the archive is deleted.
                    if (n == 1)
                    {
                        System.Web.HttpContext.Current.Response.Write("<script type=\"text/javascript\">parent.document.getElementById(\"Createspaceused1\").innerHTML=\"正在解压升级文件...\";</script>");
                        System.Web.HttpContext.Current.Response.Flush();
                        if (File[0].IsFile)
                        {
                            ZipClass zip = new ZipClass();
                            if (zip.UnZipFile(SavePath + File[0].Name, SavePath,"",true))
                            {
                                Base.IO.File.DelFileNoDir(SavePath + File[0].Name);
                            }
                        }
                    }
                    //释放空间
                    File = null;
                    // Only when no file failed its size check is CopyFileToSys run and the top
                    // page reloaded, after parent.fenlerexCheckUnload is cleared. Otherwise the
                    // failing names are shown in an error dialog.
                    if (files.Count == 0)
                    {
                        System.Web.HttpContext.Current.Response.Write("<script type=\"text/javascript\">parent.document.getElementById(\"Createspaceused1\").innerHTML=\"覆盖网站程序，重新加载各配置文件，可能会需要一小段时间，请稍候...\";</script>");
                        System.Web.HttpContext.Current.Response.Flush();
                        CopyFileToSys(SavePath);
                        System.Web.HttpContext.Current.Response.Write("<script type=\"text/javascript\">parent.fenlerexCheckUnload=false;top.location.reload();</script>");
                        System.Web.HttpContext.Current.Response.Flush();
                        IsOut = true;
                    }
                    else
                    {
                        System.Web.HttpContext.Current.Response.Write("<script type=\"text/javascript\">parent.LoadWarting(\"错误\", \"错误：检验文件大小未通过。" + string.Join(",", files.ToArray()) + "\", \"error\", 0, null,null,null,400,100);window.parent.UploadFileMess.close();</script>");
                        System.Web.HttpContext.Current.Response.Flush();
                        IsOut = false;
                    }
                }
            }
            catch (Exception ex) {
                // The exception message is kept so the finally block can show it in the parent
                // page.
                mess = ex.Message;
                //返回消息
                Error.WriteError(ex);
            }
            finally
            {
                // Once created, the temporary folder is deleted on every path. The closing script
                // is always written, adding an error dialog only when an exception occurred.
                if (SavePath.Length > 0)
                {
                    Dir.DelDir(SavePath);
                }
                System.Web.HttpContext.Current.Response.Write("<script type=\"text/javascript\">"+(mess.Length>0?"parent.LoadWarting(\"错误\", \"" + mess + "\", \"error\", 0, null,null,null,400,100);":"") +"window.parent.UploadFileMess.close();</script>");
                System.Web.HttpContext.Current.Response.Flush();
            }
            return IsOut;
        }

        /// <summary>
        /// 读取升级文件
        /// </summary>
        /// <param name="Products">产品版本</param>
        /// <param name="FileList">文件列表</param>
        private static void ReadFile(string Products,ref List<UpdateFileMessage> FileList)
        {
            //获取文件列表
            string str = Base.Network.Down.DownloadContent("http://files.vendor.example/" + Products + "/sql/FileList.aspx");
            // FileList.aspx is expected to return XML whose root children are entries. An empty
            // reply falls back to crawling the directory listing under Products/web.
            if (string.IsNullOrEmpty(str.Trim()))
            {
                ReadFile(Products + "/web", Products + "/web/", ref FileList);
            }
            else
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(str);
                XmlElement root = doc.DocumentElement;
                foreach (XmlNode objNode in root.ChildNodes)
                {
                    // Every child needs a Type attribute, and file entries also need a Size
                    // attribute. If one is missing, the .Value access throws, and the calling
                    // ReadFile catches and reports it. Type "0" marks a folder.
                    if (objNode.Attributes["Type"].Value.ToString().Equals("0"))
                    {
                        FileList.Add(new UpdateFileMessage(false, objNode.ChildNodes[0].Value, ""));
                    }
                    else
                    {
                        FileList.Add(new UpdateFileMessage(true, objNode.ChildNodes[0].Value, objNode.Attributes["Size"].Value.ToString()));
                    }
                }
            }
        }

        /// <summary>
        /// 读取升级文件
        /// </summary>
        /// <param name="Products">产品版本</param>
        /// <param name="Path">更新文件</param>
        /// <param name="FileList">返回文件列表</param>
        private static void ReadFile(string Products, string Path,ref List<UpdateFileMessage> FileList)
        {
            // The listing page for Path is read as an HTML directory listing, and folders found in
            // it are crawled by recursion.
            string RevStr = Base.Network.Down.DownloadContent("http://files.vendor.example/" + Path.TrimStart('/'));
            // The product prefix is cut off to give the local name. For example, Products "P/web"
            // with Path "P/web/css/" gives "/css/", which is added as a folder. The top call gives
            // "/", which has length 1 and is not added.
            string NamePath = Path.TrimStart('/').Substring(Products.Length);
            if (NamePath.Length > 1)
            {
                FileList.Add(new UpdateFileMessage(false, NamePath, ""));
            }
            if (RevStr.Length > 0)
            {
                // The text after the first <pre> is split on <br> into entries. Index 1 exists
                // only if the page contains a <pre> tag.
                RevStr = Regex.Split(RevStr, "<pre>")[1];
                string[] searchs = Regex.Split(RevStr, "<br>", RegexOptions.Multiline | RegexOptions.IgnoreCase);
                if (searchs.Length > 0)
                {
                    for (int i = 0; i < searchs.Length; i++)
                    {
                        // Only entries with a link, and not the parent-directory link, are used.
                        // Runs of whitespace are collapsed to single spaces so the tokens can be
                        // split on spaces.
                        if (Regex.IsMatch(searchs[i], "a href=", RegexOptions.IgnoreCase) && !searchs[i].Contains("[转到父目录]"))
                        {
                            searchs[i] = Regex.Replace(searchs[i], @"\s{2,}", " ").Trim();
                            if (searchs[i].Contains("&lt;目录&gt;"))
                            {
                                // For folder entries, the href match loses its first six
                                // characters and any trailing double quote, and becomes the next
                                // Path. Matches of eight characters or fewer are ignored.
                                Path = fun.RegexGet(searchs[i], "href=(\\\"|\\'|)([^\\\"\\'<>]+)(\\1)");
                                if (Path.Length > 8)
                                {
                                    Path = Path.Substring(6).TrimEnd('"');
                                    ReadFile(Products, Path, ref FileList);
                                }
                            }
                            else
                            {
                                // For file entries, the last space-separated token holds the link
                                // and the third token from the end is taken as the size. The link
                                // is cut like a folder link, loses its leading slashes and the
                                // product prefix, and gives the name that ReadFile(Products) later
                                // appends to download URLs.
                                string[] list = searchs[i].Split(' ');
                                string lasturl = list[list.Length - 1];
                                lasturl = fun.RegexGet(lasturl, "href=(\\\"|\\'|)([^\\\"\\'<>]+)(\\1)");
                                if (lasturl.Length > 8)
                                {
                                    lasturl = lasturl.Substring(6).TrimEnd('"').TrimStart('/');
                                    lasturl = lasturl.Substring(Products.Length);
                                    FileList.Add(new UpdateFileMessage(true, lasturl, list[list.Length - 3]));
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
