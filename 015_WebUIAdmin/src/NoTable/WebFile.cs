/*
 * Backs up chosen top-level entries of the site root into timestamped zip archives under
 * SystemWebZip/, lists those archives as HTML table rows with download, restore and delete links,
 * prunes or deletes them, and streams one for download. It also renders the checkbox list used to
 * choose what to back up, and restores either a file archive or a database backup. Entry names are
 * filtered by IsSiteEntryName before reaching the zipping tool. Archive names coming from requests
 * are checked by IsBakFileName or by a full-path prefix test before any disk access. Creating or
 * removing an archive is followed by a DoMain.CreateConSoleMainSite call that receives the archive
 * path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DataBase = Web.UI.Admin.System.DataBase;
using sFileInfo = Web.UI.Admin.System.DataBase.sFileInfo;
using System.IO;
using System.Text;
using Base.Fun;
using Web.UI.Admin.WebIIS;
using Base.IO;
using Base.Network;
using Base.Process;
using Web.Language;
using Web.Model.Admin.System;

namespace Web.UI.Admin.NoTable
{
    using Dir = global::Base.IO.Dir;

    using Language = Web.Language.Language;

    /// <summary>
    /// 描述：网站文件类
    /// </summary>
    public class WebFile
    {
        /// <summary>
        /// Relative folder, with trailing slash, that holds every archive; it is appended to the
        /// site root, passed to Management.RealDirectory, and compared with TrimEnd('/') against
        /// directory names.
        /// </summary>
        private const string WebFileDir = "SystemWebZip/";

        #region 备份网站
        /// <summary>
        /// 备份网站
        /// </summary>
        /// <param name="DirList">目录列表</param>
        /// <param name="WebPath">网站目录</param>
        public static void WebBak(string DirList, string WebPath)
        {
            // Passes yb as false, so the outcome of the external process is never checked and the
            // returned bool is discarded.
            WebBak(DirList, WebPath, false);
        }
        /// <summary>
        /// 备份网站
        /// </summary>
        /// <param name="DirList">目录列表</param>
        /// <param name="WebPath">网站目录</param>
        /// <param name="yb">是否移本</param>
        public static bool WebBak(string DirList, string WebPath, bool yb)
        {
            // Stays true when DirList is null or empty, so having nothing to back up counts as
            // success.
            bool stu = true;
            if (!string.IsNullOrEmpty(DirList))
            {
                // Drops empty names, "." and "..", names with whitespace, and names with
                // characters from Path.GetInvalidFileNameChars, so each kept value is a single
                // root entry; for example "bin, js" keeps only "bin".
                string[] ArrDir = DirList.Split(',').Where(IsSiteEntryName).ToArray();
                if (ArrDir.Length == 0)
                {
                    // Every name was filtered out: reports false when yb is true and true
                    // otherwise.
                    return !yb;
                }
                // Names become separate command-line arguments, which is why names containing
                // whitespace were rejected above.
                string newDirList = String.Join(" ", ArrDir);
                ProcessFun process = new ProcessFun();
                // The timestamp has one-second resolution, so two backups started in the same
                // second get the same archive name.
                string ZipFileName = WebFileDir + "VelbeVio_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".zip";
                // Arguments are the site root, the archive path relative to it, and then the entry
                // names.
                process.RunExe(WebPath + "bin/FileZip.exe", WebPath + " " + ZipFileName + " " + newDirList, true);
                // Only when yb is true does a non-empty process.Message count as failure.
                if (yb)
                {
                    if (!string.IsNullOrEmpty(process.Message))
                    {
                        stu = false;
                    }
                }
            }
            return stu;
        }
        /// <summary>
        /// 备份网站
        /// </summary>
        /// <param name="DirList">目录列表</param>
        /// <param name="WebPath">网站目录</param>
        public static bool WebBakWeb(string DirList, string WebPath)
        {
            bool stu = true;
            string ZipFileName = WebFileDir + "VelbeVio_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".zip";
            string ZipFileFull = WebPath + ZipFileName;

            // DirList must not be null here, because Split is called without the emptiness check
            // that WebBak performs.
            string[] ArrDir = DirList.Split(',').Where(IsSiteEntryName).ToArray();
            var ZipFile = new List<string>();
            for (int i = 0; i < ArrDir.Length; i++)
            {
                // Full paths are built by plain concatenation, so WebPath must end with a
                // separator.
                ZipFile.Add(WebPath + ArrDir[i]);
            }
            // ZipFileFull always contains WebFileDir, so this condition is always true.
            if (ZipFileFull.Length > 0)
            {
                try
                {
                    var Zip = new Base.IO.ZipClass();
                    // The archive is registered through CreateConSoleMainSite only when Compress
                    // returns true; a false return just sets the result to false.
                    if (!Zip.Compress(ZipFile, ZipFileFull))
                    {
                        stu = false;
                    }
                    else
                    {
                        //添加网站
                        DoMain.CreateConSoleMainSite(WebPath, "/" + WebFileDir + "", false, true, ZipFileName);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from compressing or registering is logged and reported as
                    // false.
                    Base.Error.Error.WriteError(ex);
                    stu = false;
                }
            }
            return stu;
        }
        /// <summary>
        /// 是否为网站根目录下的单个目录或文件名
        /// </summary>
        private static bool IsSiteEntryName(string name)
        {
            // "." and ".." are rejected so a name can never point at the root itself or at its
            // parent.
            if (string.IsNullOrEmpty(name) || name == "." || name == "..")
            {
                return false;
            }
            if (name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                return false;
            }
            // Whitespace is rejected so one name cannot split into several arguments when WebBak
            // builds the command line.
            return !name.Any(char.IsWhiteSpace);
        }
        /// <summary>
        /// 是否为备份目录下的单个文件名
        /// </summary>
        private static bool IsBakFileName(string name)
        {
            // Same rules as IsSiteEntryName without the whitespace rule, plus an explicit
            // backslash check, so only a bare file name inside the backup folder is accepted.
            return !string.IsNullOrEmpty(name) && name != "." && name != ".." && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0 && name.IndexOf('\\') < 0;
        }
        #endregion

        #region 读取网站备份列表
        /// <summary>
        /// 读取网站备份列表
        /// </summary>
        /// <param name="IsDel">有删除权限</param>
        /// <param name="IsModi">有还原权限</param>
        /// <param name="IsOperate">有下载权限</param>
        /// <returns>字符串</returns>
        public static string WebBakList(bool IsDel, bool IsModi, bool IsOperate)
        {
            sFileInfo[] arrFile;
            int tmpArr;
            var str = new StringBuilder();
            int n = 0;
            // The listing folder is resolved by Management.RealDirectory(WebFileDir), the same
            // folder the backup methods write to.
            var directoryInfo = new DirectoryInfo(Management.RealDirectory(WebFileDir));
            try
            {
                // Only *.zip files are listed; a failure here, such as a missing folder, is caught
                // below and produces an empty string.
                var fileInfoArr = directoryInfo.GetFiles("*.zip");
                arrFile = new sFileInfo[fileInfoArr.Length];
                foreach (FileInfo fileInfo in fileInfoArr)
                {
                    arrFile[n].FileName = fileInfo.Name;
                    arrFile[n].FileCreateTime = fileInfo.CreationTime;
                    // Size is formatted by fun.ByteSize from the byte count passed as a string.
                    arrFile[n].FileSize = fun.ByteSize(fileInfo.Length.ToString());
                    n++;
                }
                tmpArr = arrFile.Length;
                //按文件生成时间由近到远排序
                for (int i = 0; i < tmpArr; i++)
                {
                    for (int j = i + 1; j < tmpArr; j++)
                    {
                        if (DateTime.Compare(arrFile[i].FileCreateTime, arrFile[j].FileCreateTime) < 0)
                        {
                            sFileInfo ft = arrFile[i];
                            arrFile[i] = arrFile[j];
                            arrFile[j] = ft;
                        }
                    }
                }
                // n restarts so the visible numbering counts only rows with a name, while the row
                // id keeps the sorted index i.
                n = 0;
                for (int i = 0; i < tmpArr; i++)
                {
                    if (arrFile[i].FileName != null && arrFile[i].FileName.Length > 0)
                    {
                        // File names are URL-encoded in links, and each link appears only when its
                        // permission flag is true. Restore posts "/SystemWebZip/" plus the name
                        // with nodel=1, so WebFileReduction keeps the archive. The delete callback
                        // removes the row with id WebFile_i.
                        str.Append("<tr id=\"WebFile_" + i + "\"><td>" + (n + 1) + "</td><td style=\"text-align:left;padding-left:5px;\">" + arrFile[i].FileName + "&nbsp;&nbsp;[" + arrFile[i].FileSize + "]</td><td>" + arrFile[i].FileCreateTime + "</td><td>" + (IsOperate ? "<a href=\"#\" onclick=\"$('#DownFileWin').attr('src','System/WebFile/Operate.aspx?FileName=" + HttpContext.Current.Server.UrlEncode(arrFile[i].FileName) + "');return false;\">" + Language.getKeyValue("下载") + "</a> | " : "") + "" + (IsModi ? "<a href=\"\" onclick=\"Dialog.confirm('" + Language.getKeyValue("确定还原此文件吗？注：请保证您空间足够大，要不会还原失败。") + "', function() {AjaxFun('System/WebFile/Modi_Reduction.aspx?action=one&nodel=1','WebFile=" + HttpContext.Current.Server.UrlEncode("/SystemWebZip/" + arrFile[i].FileName) + "','" + Language.getKeyValue("正在还原网站备份，可能需要一段时间，请稍候...") + "');});return false;\">" + Language.getKeyValue("还原") + "</a> | " : "") + (IsDel ? "<a href=\"\" onclick=\"Dialog.confirm('" + Language.getKeyValue("警告：您确认要删除所选吗？") + "', function() {AjaxFun('System/WebFile/Del.aspx','FileName=" + HttpContext.Current.Server.UrlEncode(arrFile[i].FileName) + "',' ',function(){$('#WebFile_" + i + "').remove();});});return false;\">" + Language.getKeyValue("删除") + "</a>" : "") + "</td></tr>");
                        n++;
                    }
                }
            }
            catch (Exception ex)
            {
                Base.Error.Error.WriteError(ex);
            }
            finally
            {
                directoryInfo = null;
                // Runs on every call, whether or not listing succeeded.
                GC.Collect();
            }
            return str.ToString();
        }
        #endregion

        #region 删除指定天前的备份文件
        /// <summary>
        /// 删除指定天前的备份文件
        /// </summary>
        /// <param name="Day">天数</param>
        /// <param name="Path">网站目录</param>
        public static void DelDay(string Day, string Path)
        {
            // Path must end with a separator because WebFileDir is appended directly.
            string PathDir = Path + WebFileDir;
            // Returned entries are appended to PathDir below, so they are names relative to the
            // backup folder.
            List<string> list = Base.IO.Dir.ReadDirFile(PathDir, true);
            foreach (string file in list)
            {
                // The creation date comes back as a string and is parsed; a value that cannot be
                // parsed throws and stops the remaining deletions.
                DateTime CreateDate = DateTime.Parse(Base.IO.File.ReadFileCreateDate(PathDir + file));
                // Day is parsed on every pass, so a non-numeric Day throws. With Day "7", a file
                // whose age measured in 天 units is 7 or more is deleted.
                if (Base.Time.Time.TimeBad(CreateDate.ToString("yyyy-MM-dd HH:mm:ss"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "天") >= Int32.Parse(Day))
                {
                    Base.IO.File.DelFileNoDir(PathDir + file);
                    // Called for each deleted file with the path of the removed archive.
                    DoMain.CreateConSoleMainSite(Path, "/" + WebFileDir + "", false, false, "/" + WebFileDir + "/" + file);
                }
            }
        }
        #endregion

        #region 删除备份文件
        /// <summary>
        /// 删除备份文件
        /// </summary>
        /// <param name="FileName">文件名</param>
        public static void Del(string FileName)
        {
            // Invalid names are ignored silently, so callers get no signal that nothing was
            // deleted.
            if (!IsBakFileName(FileName))
            {
                return;
            }
            // With no argument, RealDirectory gives the site root, to which WebFileDir and the
            // name are appended.
            string Path = Management.RealDirectory();
            Base.IO.File.DelFileNoDir(Path + WebFileDir + FileName);
            DoMain.CreateConSoleMainSite(Path, "/" + WebFileDir + "", false, false, "/" + WebFileDir + "/" + FileName);
        }
        #endregion

        #region 下载备份文件
        /// <summary>
        /// 下载备份文件
        /// </summary>
        /// <param name="FileName">文件名</param>
        public static void Down(string FileName)
        {
            if (!IsBakFileName(FileName))
            {
                return;
            }
            string FilePath = Management.RealDirectory(WebFileDir) + FileName;
            // The download is named after the file's creation date formatted by fun.Get_Date, not
            // after the stored file name.
            Base.IO.File.DownFile(FilePath, "VelbeVio_Bak_" + fun.Get_Date(DateTime.Parse(Base.IO.File.ReadFileCreateDate(FilePath)), "YY04MMDDHHMISS") + ".zip", false);
        }
        #endregion

        #region 读取SyCms系统文件,目录
        /// <summary>
        /// 读取SyCms系统文件,目录
        /// </summary>
        /// <param name="DirListString">已选目录列表</param>
        /// <returns>字符串</returns>
        public static string ReadVelbeVioDir(string DirListString)
        {
            string VelbeVioPath = Management.RealDirectory();
            StringBuilder Str = new StringBuilder();

            // Directories are listed before files, each group under its own heading.
            List<string> list = Dir.ReadDir(VelbeVioPath);
            if (list.Count > 0)
            {
                Str.Append("<li style=\"height:25px;line-height:25px;clear:both;\"><b>" + Language.getKeyValue("目录") + "</b></li>");
                foreach (string dir in list)
                {
                    // The backup folder itself is never offered, so a backup cannot include
                    // earlier archives.
                    if (!dir.Equals(WebFileDir.TrimEnd('/'), StringComparison.InvariantCulture))
                    {
                        // With no saved selection, SysTemDir picks the defaults. Otherwise
                        // membership is tested with commas on both sides: "bin,js" becomes
                        // ",bin,js,", so ",js," matches but ",j," does not.
                        Str.Append("<li style=\"height:25px;line-height:25px;float:left;width:180px;overflow:hidden;text-overflow:ellipsis;white-space:nowrap;\"><input type=\"checkbox\"" + (string.IsNullOrEmpty(DirListString) ? SysTemDir(dir) : ((("," + DirListString + ",").Contains("," + dir + ",")) ? " checked=\"checked\"" : "")) + " value=\"" + dir + "\" name=\"DirList\">" + dir + "</li>");
                    }
                }
            }
            list.Clear();
            // Files in the root are listed without any exclusion.
            list = Dir.ReadDirFile(VelbeVioPath, true);
            if (list.Count > 0)
            {
                Str.Append("<li style=\"height:25px;line-height:25px;clear:both;\"><b>" + Language.getKeyValue("文件") + "</b></li>");
                foreach (string dir in list)
                {
                    Str.Append("<li style=\"height:25px;line-height:25px;float:left;width:180px;overflow:hidden;text-overflow:ellipsis;white-space:nowrap;\"><input type=\"checkbox\"" + (string.IsNullOrEmpty(DirListString) ? SysTemDir(dir) : ((("," + DirListString + ",").Contains("," + dir + ",")) ? " checked=\"checked\"" : "")) + " value=\"" + dir + "\" name=\"DirList\">" + dir + "</li>");
                }
            }
            list.Clear();
            return Str.ToString();
        }
        #endregion

        #region 开始还原文件
        /// <summary>
        /// 解压备份文件到临时目录
        /// </summary>
        /// <param name="WebPath">网站目录</param>
        /// <param name="FileName">文件路径</param>
        /// <param name="ReductionWebPath">临时目录</param>
        private static void WebFileRed(string WebPath, string FileName, string ReductionWebPath)
        {
            SiteInfo SiteInfoModel = new Web.UI.Admin.System.SiteInfo().GetInfo();
            // When IsConsole is "1", the external tool is tried first.
            if (SiteInfoModel.IsConsole.Equals("1"))
            {
                ProcessFun process = new ProcessFun();
                // Arguments are the destination folder and then the archive, the reverse of the
                // backup call.
                process.RunExe(WebPath + "bin/FileZip.exe", ReductionWebPath + " " + WebPath + FileName, true);
                //外部解压失败时使用内置解压
                if (!string.IsNullOrEmpty(process.Message))
                {
                    // The built-in extractor runs only when the external tool left a non-empty
                    // message.
                    var zip = new Base.IO.ZipClass();
                    zip.UnZipFile(WebPath + FileName, ReductionWebPath, "", true);
                }
            }
            else
            {
                // Without console mode, only the built-in extractor is used.
                var zip = new Base.IO.ZipClass();
                zip.UnZipFile(WebPath + FileName, ReductionWebPath, "", true);
            }
        }
        /// <summary>
        /// 开始还原文件
        /// </summary>
        /// <param name="FileName">文件路径</param>
        public static bool WebFileReduction(string FileName)
        {
            bool stu = true;
            string RootWebPath = Management.RealDirectory();
            // FileName is relative to the root, for example "/SystemWebZip/a.zip" from the listing
            // link. Its resolved full path must start with the resolved backup folder, so a value
            // such as "/SystemWebZip/../web.config" is rejected.
            if (string.IsNullOrEmpty(FileName) || !Path.GetFullPath(RootWebPath + FileName).StartsWith(Path.GetFullPath(RootWebPath + WebFileDir), StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            // Read from the request: "1" keeps the archive after restoring, and any other value
            // deletes it in the finally block.
            string nodel = Fetch.getpost("nodel");
            //临时目录
            string ReductionWebPath = RootWebPath + "Template/VelbeVio_" + fun.GetGuidRandom(5, "1") + "/";
            // The temporary folder sits under Template/ with a random suffix from
            // fun.GetGuidRandom, so concurrent restores use separate folders.
            Dir.CheckDir(ReductionWebPath);
            try
            {
                //还原文件到临时目录
                WebFileRed(RootWebPath, FileName, ReductionWebPath);
                //删除网站核心文件，不做覆盖
                Dir.DelDir(ReductionWebPath + "admin");
                // These removals must come before CopyDir; together with admin above, they keep
                // the running site's own copies of these entries.
                Dir.DelDir(ReductionWebPath + "bin");
                Dir.DelDir(ReductionWebPath + "DataBase");
                Base.IO.File.DelFileNoDir(ReductionWebPath + "web.config");
                Base.IO.File.DelFileNoDir(ReductionWebPath + "Global.asax");
                //替换目录，还原成功
                Dir.CopyDir(ReductionWebPath, RootWebPath);
            }
            catch (Exception)
            {
                // The exception is neither logged nor rethrown; the caller only sees false.
                stu = false;
            }
            finally
            {
                // The temporary folder is removed after both success and failure, and the archive
                // is deleted even after a failed restore unless nodel is "1".
                Dir.DelDir(ReductionWebPath);
                //是否删除备份文件
                if (!nodel.Equals("1"))
                {
                    Base.IO.File.DelFileNoDir(RootWebPath + FileName);
                }
            }
            return stu;
        }
        /// <summary>
        /// 开始还原文件
        /// </summary>
        /// <param name="FileName">文件路径</param>
        public static bool WebFileReduction_2(string FileName)
        {
            SiteInfo SiteInfoModel = new Web.UI.Admin.System.SiteInfo().GetInfo();
            string RealDir = Management.RealDirectory();
            //备份文件所在目录
            FileName = "DbBack/" + FileName;
            //记录已安装的插件
            var PlusManager = new Web.BLL.Admin.Plus.Management();
            // Installed plugin IDs are captured before the restore so that plugins appearing in
            // the restored data can be recognised afterwards.
            var PlusManagerList = PlusManager.ReadList();
            var PlusManagerUser = new Web.UI.Admin.Plus.Management();
            var PlusManagerDictionary = new Dictionary<string, string>();
            foreach (var PlusManagerModel in PlusManagerList)
            {
                // Add throws if ReadList returns the same PlusID twice.
                PlusManagerDictionary.Add(PlusManagerModel.PlusID, "");
            }
            //检查文件类型
            string DbString = "VelbeVio";
            // The extension picks the restore path: "bak" goes through the database object, and
            // anything else through DataBase.Restore.
            string ExtFile = Base.IO.File.FileExt(RealDir + FileName);
            bool state = false;
            string error = "";
            if (ExtFile.Equals("bak", StringComparison.CurrentCultureIgnoreCase))
            {
                //还原数据库
                var dbbll = new Base.DataBase.DataBase(DbString);
                // The target database name is read through the connection named by DbString.
                string dbname = dbbll.ReadName();
                try
                {
                    // Failures are reported through error, either set by RestoreDataBase or taken
                    // from an exception message.
                    state = dbbll.RestoreDataBase(dbname, RealDir + FileName, ref error, true);
                }
                catch (Exception exp)
                {
                    state = false;
                    error = exp.Message;
                }
                finally
                {
                    // Disposed whether or not the restore succeeded.
                    dbbll.Dispose();
                }
            }
            else
            {
                //还原数据库
                state = DataBase.Restore(DbString, "",
                    Base.DataBase.DataBaseType.GetDataBaseType(DbString),
                    FileName,
                    RealDir,
                    "Manager_Users");
            }

            // RestoreVelbeVio runs only after a successful restore, and its failure turns the
            // whole result false.
            if (state)
            {
                //数据库参数替换            
                if (DataBase.RestoreVelbeVio(RealDir, DbString, ref error))
                {
                    // Re-read from the restored data; only IDs missing from the earlier snapshot
                    // are processed.
                    var PlusManagerNewList = PlusManager.ReadList();
                    if (PlusManagerNewList.Count > 0)
                    {
                        string strHtml = "";
                        string path = "";
                        string sql = "";
                        string PacPath = "";
                        string message = "";
                        //插件更新处理
                        foreach (var PlusManagerNewModel in PlusManagerNewList)
                        {
                            //是否已经安装过
                            if (!PlusManagerDictionary.ContainsKey(PlusManagerNewModel.PlusID))
                            {
                                // Fetches a plugin descriptor from the remote plugin service,
                                // keyed by PlusID; an empty response skips that plugin.
                                strHtml = Base.Network.Down.DownloadContent("http://plugins.vendor.example/VelbeVio/?Action=" + PlusManagerNewModel.PlusID);
                                if (!string.IsNullOrEmpty(strHtml))
                                {
                                    Base.Xml.XmlHelper Xml = new Base.Xml.XmlHelper("", strHtml);
                                    path = Xml.GetValue("list/path");
                                    sql = Xml.GetValue("list/sql");
                                    Xml = null;
                                    // The package is downloaded and installed only when
                                    // IsSqlVersion accepts the sql value from the descriptor.
                                    if (Web.UI.Admin.Plus.Management.IsSqlVersion(sql, ""))
                                    {
                                        // The package path comes from the upload path with a zip
                                        // extension, and its directory is created before
                                        // downloading.
                                        PacPath = Base.UpFiles.UpFiles.FileUploadPath(SiteInfoModel.UpFilePath, "zip");
                                        Dir.CheckDir(Dir.ReMoveFileName(RealDir + PacPath));
                                        // The install message is ignored, so plugin failures never
                                        // change the returned state.
                                        Base.Network.Down.Download("http://plugins.vendor.example/VelbeVio/" + path, "", RealDir + PacPath);
                                        //插件自动安装
                                        PlusManagerUser.Install(PacPath, ref message);
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    state = false;
                }
            }
            return state;
        }
        #endregion

        #region 默认选中的关键系统目录及文件
        /// <summary>
        /// 默认选中的关键系统目录及文件
        /// </summary>
        private static string SysTemDir(string dir)
        {
            // Site info is loaded on every call, and ReadVelbeVioDir calls this once per listed
            // entry.
            SiteInfo SiteInfoModel = new Web.UI.Admin.System.SiteInfo().GetInfo();
            string WuPath = SiteInfoModel.UpFilePath.Trim('/');
            // First segment of the upload path, lowercased: "/Upload/Files/" gives "upload", so
            // the upload folder is preselected too.
            string DirTmp = WuPath.Split('/')[0].ToLower();
            // Matching is case-insensitive because both sides are lowercased.
            switch (dir.ToLower())
            {
                case "admin":
                case "bin":
                case "js":
                case "pic":
                case "plus":
                case "template":
                case "temresolve":
                case "user":
                case "log":
                case "dbback":
                case "database":
                case "web.config":
                case "global.asax":
                    return " checked=\"checked\"";
                default:
                    if (dir.ToLower().Equals(DirTmp))
                    {
                        return " checked=\"checked\"";
                    }
                    break;
            }
            // Any other entry starts unchecked.
            return "";
        }
        #endregion

    }
}
