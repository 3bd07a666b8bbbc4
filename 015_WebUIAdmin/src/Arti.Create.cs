/*
 * Builds static HTML pages and runs background jobs for the admin content area. CreateContent
 * picks the IDs of one category or special and calls CreateOne for each. CreateOne resolves a
 * site-relative file name with UrlFileName and drives the shared CmsHtml.Html instance through the
 * content template and each of its paging templates. VideoFileToFlv runs an external converter and
 * writes the new address back to the record. CreateConSole drops a request file under RunFile/ and
 * starts the generator through RunNewConSole, and RemoveRunFileOotRun prunes .run marker files
 * whose process is gone.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Threading;
using System.Web;
using Base.Conn;
using Base.Fun;
using MF = Web.Model.Admin.Content.Model_Field;

namespace Web.UI.Admin
{
    public partial class Arti
    {
        #region 地址
        /// <summary>
        /// 去掉地址前面的域名（"http://域名"、"https://域名"、"//域名" 或 "域名"），得到站内路径；
        /// 不是这个域名的地址原样返回
        /// </summary>
        public static string UrlDoMain(string Url, string DoMain)
        {
            // A null Url gives an empty string. An empty domain returns Url unchanged.
            if (string.IsNullOrEmpty(Url) || string.IsNullOrEmpty(DoMain)) return Url ?? "";
            string d = DoMain.Trim().TrimEnd('/');
            foreach (string p in new string[] { "https://", "http://", "//" })
            {
                if (d.StartsWith(p, StringComparison.OrdinalIgnoreCase)) { d = d.Substring(p.Length); break; }
            }
            if (d.Length == 0) return Url;
            // Tries the host with http, https, protocol-relative and no scheme.
            foreach (string p in new string[] { "http://" + d, "https://" + d, "//" + d, d })
            {
                if (Url.StartsWith(p, StringComparison.OrdinalIgnoreCase) && (Url.Length == p.Length || "/?#".IndexOf(Url[p.Length]) >= 0))
                {
                    Url = Url.Substring(p.Length);
                    return Url.StartsWith("/") ? Url : "/" + Url;
                }
            }
            return Url;
        }

        /// <summary>
        /// 生成文件的文件名：反斜杠换为“/”，去掉参数与非法字符，以“/”结尾时补上默认首页文件名
        /// </summary>
        public static string UrlFileName(string Url)
        {
            // Null becomes empty, and Windows separators become '/' before any other step looks
            // for slashes.
            Url = (Url ?? "").Replace("\\", "/");
            // Cuts the query string and fragment, so "/a/b.html?x=1#t" becomes "/a/b.html".
            int q = Url.IndexOfAny(new char[] { '?', '#' });
            if (q >= 0) Url = Url.Substring(0, q);
            Url = Base.IO.File.FileNameSpecialNoX(Url);
            while (Url.Contains("//")) Url = Url.Replace("//", "/");
            // An empty path or a directory path gets a default page. The site's HtmlExt is used
            // without its leading dot, with "html" as the fallback. "/news/" with ".shtml" becomes
            // "/news/Index.shtml", and "" with no extension becomes "/Index.html".
            if (Url.Length == 0 || Url.EndsWith("/"))
            {
                string ext = (new System.SiteInfo().GetInfo().HtmlExt ?? "").Trim().TrimStart('.');
                Url = (Url.Length == 0 ? "/" : Url) + "Index." + (ext.Length > 0 ? ext : "html");
            }
            return Url;
        }
        #endregion

        #region 生成内容页
        /// <summary>
        /// 生成栏目(CateType=0)或专题(CateType=1)中已审核、正常、未删除信息的内容页。
        /// Type：1 最新 Str[0] 条，2 添加时间在 Str[0]～Str[1] 之间，3 ID 在 Str[0]～Str[1] 之间，4 ID 为 Str[0]，其他为全部。
        /// 进度写到页面（ResponseFileName 为空时）或进度文件
        /// </summary>
        public static void CreateContent(CmsHtml.Html html, string ResponseFileName, string ClassID, string DoMainID, string WebPath, string DomainName, string ModelID, string Type, string[] Str, string CateType, int Num, int Count)
        {
            // Every failure is caught so that the finally block always reports progress for batch
            // Num of Count.
            try
            {
                // The table depends on both the model and CateType, and cat is the column of the
                // model's "catid" field.
                List<MF> fields = Fields(ModelID);
                string table = TableName(ModelID, CateType), cat = Col(fields, "catid");
                // Without a table, a category column or a positive numeric ClassID, nothing is
                // generated, but progress is still reported.
                if (table.Length > 0 && cat.Length > 0 && fun.pnumeric(ClassID))
                {
                    List<string> where = new List<string>();
                    where.Add("[" + cat + "]=" + long.Parse(ClassID));
                    // Each filter is added only when the model defines that field. A NULL in the
                    // delete or status column counts as not deleted and normal.
                    string del = Col(fields, "isdel"), status = Col(fields, "status"), audit = Col(fields, "isaudit"), addtime = Col(fields, "addtime");
                    if (del.Length > 0) where.Add("([" + del + "]=0 or [" + del + "] is null)");
                    if (status.Length > 0) where.Add("([" + status + "]=0 or [" + status + "] is null)");
                    if (audit.Length > 0) where.Add("[" + audit + "]=1");
                    // Newest IDs come first, so the top N of Type 1 are the N highest IDs.
                    string top = "", order = " Order by [ID] desc";
                    List<DbParameter> ps = new List<DbParameter>();
                    using (Database db = new Database())
                    {
                        // Arguments that fail their checks add no filter, so all rows of the class
                        // are generated. For example, Type "2" with an unparsable date gets no
                        // time filter.
                        switch (Type)
                        {
                            case "1":
                                // With Str[0] = "20", the query becomes "Select top 20 [ID] …".
                                if (Str.Length > 0 && fun.pnumeric(Str[0])) top = "top " + int.Parse(Str[0]) + " ";
                                break;
                            case "2":
                                // Both bounds are inclusive and are bound as DateTime parameters.
                                // ps stays empty for every other Type.
                                if (Str.Length > 1 && addtime.Length > 0 && fun.IsDate(Str[0]) && fun.IsDate(Str[1]))
                                {
                                    where.Add("[" + addtime + "]>=@Time1 and [" + addtime + "]<=@Time2");
                                    ps.Add(db.CreateParameter("@Time1", DateTime.Parse(Str[0]), DbType.DateTime));
                                    ps.Add(db.CreateParameter("@Time2", DateTime.Parse(Str[1]), DbType.DateTime));
                                }
                                break;
                            case "3":
                                // Inclusive ID range. Both ends are parsed as longs before being
                                // concatenated.
                                if (Str.Length > 1 && fun.pnumeric(Str[0]) && fun.pnumeric(Str[1])) where.Add("[ID]>=" + long.Parse(Str[0]) + " and [ID]<=" + long.Parse(Str[1]));
                                break;
                            case "4":
                                if (Str.Length > 0 && fun.pnumeric(Str[0])) where.Add("[ID]=" + long.Parse(Str[0]));
                                break;
                        }
                        DataTable dt = db.GetData_List("Select " + top + "[ID] From [" + table + "] Where " + string.Join(" and ", where.ToArray()) + order, ps);
                        // Set once for the whole batch: a non-empty WebPath marks a second web
                        // path.
                        html.IsTwoWebpath = (WebPath ?? "").Length > 0;
                        foreach (DataRow dr in dt.Rows)
                        {
                            CreateOne(html, ResponseFileName, ModelID, table, CateType, dr[0].ToString(), DoMainID, WebPath, DomainName);
                        }
                        dt.Dispose();
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are logged only in page mode. In progress-file mode they are swallowed.
                if (ResponseFileName.Length == 0) Base.Error.Error.WriteError(e);
            }
            finally
            {
                if (ResponseFileName.Length == 0)
                {
                    // Calls parent.CreateHtmlTree(Num, Count) in the parent frame and flushes, so
                    // the page shows progress while the request runs.
                    if (HttpContext.Current != null)
                    {
                        HttpContext.Current.Response.Write("<script type=\"text/javascript\">parent.CreateHtmlTree(" + Num + "," + Count + ");</script>");
                        HttpContext.Current.Response.Flush();
                    }
                }
                else if (Num < Count)
                {
                    // Appends a progress line for every batch except the last, where Num equals
                    // Count.
                    Base.IO.File.addFileCon("进度：当前：" + Num + "，总：" + Count, ResponseFileName);
                }
            }
        }

        /// <summary>
        /// 生成一条信息的内容页及其分页模板页
        /// </summary>
        static void CreateOne(CmsHtml.Html html, string ResponseFileName, string ModelID, string Table, string CateType, string ID, string DoMainID, string WebPath, string DomainName)
        {
            // ArtiCreateUrl supplies the stored URL, template, class and the create flag of the
            // record.
            Web.Model.Admin.Arti a = ArtiCreateUrl(ModelID, Table, CateType, ID);
            if (!a.IsCreate || a.Url.Length == 0) return;
            string siteUrl = "";
            // Returns the file part of the URL and sets siteUrl through ref. siteUrl becomes the
            // output folder (FilePath) for every page below.
            string fileName = NoTable.Domain.DelDomainName(a.Url, WebPath, DomainName, ref siteUrl);
            // A URL that is still absolute points outside this site, so no file is written.
            if (fileName.Contains("://") || fileName.StartsWith("//")) return;
            if (!fileName.StartsWith("/")) fileName = "/" + fileName;
            fileName = UrlFileName(fileName);
            try
            {
                // The generated page sees ClassID and id, plus SpecialID when the record belongs
                // to a special.
                html.SetQuerystring = "?ClassID=" + a.ClassID + (CateType.Equals("1") ? "&SpecialID=" + a.ClassID : "") + "&id=" + ID;
                html.TemId = a.TemPlate;
                html.FilePath = siteUrl;
                html.FileName = fileName;
                html.CreateHtml();
                // Passes the template depth and the created file list of the page just built to
                // WebIIS.DoMain.CreateConSole for domain DoMainID.
                WebIIS.DoMain.CreateConSole(html.YQTemDepth, DoMainID, html.CreateFileList);
                // Each paging template of the record's template gets its own file name, derived by
                // Tem.List.TemUrl from the main file name. FilePath and FileName are set again
                // because the same html object is reused.
                foreach (Web.Model.Admin.Tem.List t in Tem.List.TemList(a.TemPlate))
                {
                    html.TemId = t.Id;
                    html.FilePath = siteUrl;
                    html.FileName = Tem.List.TemUrl(fileName, t.FileName);
                    html.CreateHtml();
                    WebIIS.DoMain.CreateConSole(html.YQTemDepth, DoMainID, html.CreateFileList);
                }
            }
            catch (Exception e)
            {
                // A failure stops the remaining templates of this record only. CreateContent goes
                // on with the next ID.
                if (ResponseFileName.Length == 0) Base.Error.Error.WriteError(e);
            }
        }
        #endregion

        #region 视频转换
        /// <summary>
        /// 用安装在 Bin 下的转换器（Web.Media2flv.exe）把视频转为 flv，完成后把字段改为新地址。
        /// VideoList 每项为“字段名|文件地址”；IsThread 为 "1" 时在后台转换；没有安装转换器时不做处理
        /// </summary>
        public static void VideoFileToFlv(List<string> VideoList, string WebPath, string Type, string ModelID, string IsThread, string ID)
        {
            // An empty WebPath falls back to the site's real directory.
            if (string.IsNullOrEmpty(WebPath)) WebPath = Management.RealDirectory();
            // Does nothing for an empty list, a non-numeric ID, or when SiteInfo.Is2Flv reports no
            // converter.
            if (VideoList.Count == 0 || !fun.pnumeric(ID) || !System.SiteInfo.Is2Flv(WebPath)) return;
            string table = Content.Model.GetModelTableName(ModelID);
            if (table.Length == 0) return;
            // The key column depends on the table: Category uses ClassID, Special uses SpecialID,
            // and content tables use ID.
            string key = table.Equals("Category", StringComparison.OrdinalIgnoreCase) ? "ClassID" : table.Equals("Special", StringComparison.OrdinalIgnoreCase) ? "SpecialID" : "ID";
            // Content of a special (Type "1") lives in the "_Special" variant of the table.
            if (key.Equals("ID") && Type.Equals("1")) table += "_Special";
            // The copy lets the background thread work on its own list even if the caller changes
            // VideoList afterwards.
            List<string> list = new List<string>(VideoList);
            ThreadStart run = delegate
            {
                foreach (string item in list)
                {
                    int i = item.IndexOf('|');
                    // Items with no '|' or an empty field name are skipped. "Video|/up/a.avi"
                    // gives field "Video" and url "/up/a.avi".
                    if (i <= 0) continue;
                    string field = item.Substring(0, i), url = item.Substring(i + 1);
                    // Cuts off the length of the extension returned by Base.IO.File.FileExt and
                    // appends "flv", keeping the same folder and base name.
                    string flv = url.Substring(0, url.Length - Base.IO.File.FileExt(url).Length) + "flv";
                    // Source and target are passed as quoted full paths under WebPath.
                    new Base.Process.ProcessFun().RunExe(WebPath + "Bin/Web.Media2flv.exe", "\"" + Base.IO.Dir.Combine(WebPath, url) + "\" \"" + Base.IO.Dir.Combine(WebPath, flv) + "\"", true);
                    // The record is changed only when the .flv file exists, so a failed conversion
                    // leaves the original address.
                    if (Base.IO.File.isexist(Base.IO.Dir.Combine(WebPath, flv)))
                    {
                        using (Database db = new Database())
                        {
                            db.ExeSql("Update [" + table + "] set [" + field + "]=@Url Where [" + key + "]=@ID", db.CreateParameter("@Url", flv, DbType.String), db.CreateParameter("@ID", ID, DbType.Int64));
                        }
                    }
                }
            };
            // With "1" the conversion runs on a background thread, which does not keep the process
            // alive. Otherwise the caller waits for it.
            if (IsThread.Equals("1")) new Thread(run) { IsBackground = true }.Start(); else run();
        }
        #endregion

        #region 后台生成任务
        /// <summary>
        /// 把生成请求写入 RunFile 目录（“[用户ID]时间.txt”）并启动生成程序，返回请求文件名
        /// </summary>
        public static string CreateConSole(string UserID, string QueryString, string Path)
        {
            if (string.IsNullOrEmpty(Path)) Path = Management.RealDirectory();
            Base.IO.Dir.CheckDir(Path + "RunFile/");
            // The name is "[user]" plus a millisecond timestamp and four random characters, for
            // example "[5]20xx…123ab3f.txt". Two requests in the same millisecond are unlikely to
            // clash.
            string name = "[" + fun.IsZero(UserID) + "]" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + fun.GetGuidRandom(4, "1") + ".txt";
            // The query string is the content of the request file that the generator reads.
            Base.IO.File.createfile(QueryString, Path + "RunFile/" + name);
            RunNewConSole(Path, name);
            return name;
        }

        /// <summary>
        /// 有等待的生成请求时启动生成程序 bin/CmsHtmlCmd.exe 处理请求 FileName（为空时处理最早的等待请求）
        /// </summary>
        public static void RunNewConSole(string Path, string FileName = null)
        {
            if (string.IsNullOrEmpty(Path)) Path = Management.RealDirectory();
            List<string> waits = Base.IO.Dir.ReadDirFile(Path + "RunFile/", "*.txt");
            string exe = Path + "bin/CmsHtmlCmd.exe";
            // Nothing is started when no .txt request is waiting or bin/CmsHtmlCmd.exe is not
            // installed.
            if (waits.Count == 0 || !Base.IO.File.isexist(exe)) return;
            // Arguments are the quoted site root and the quoted request file. Without FileName,
            // the first entry ReadDirFile returns is used.
            string args = "\"" + Path + "\" \"" + Path + "RunFile/" + (FileName ?? waits[0]) + "\"";
            new Base.Process.ProcessFun().RunExe(exe, args);
        }

        /// <summary>
        /// 正在执行的生成任务（RunFile 中的“名称_进程ID.run”）；进程已经结束的任务文件被删除，不在返回列表中
        /// </summary>
        public static List<string> RemoveRunFileOotRun(string Path)
        {
            if (string.IsNullOrEmpty(Path)) Path = Management.RealDirectory();
            List<string> list = new List<string>();
            foreach (string file in Base.IO.Dir.ReadDirFile(Path + "RunFile/", "*.run"))
            {
                // "Job_1234.run" loses ".run" and keeps the text after the last '_', giving
                // "1234". A name with no '_' keeps the whole name.
                string pid = file.Substring(0, file.Length - 4);
                pid = pid.Substring(pid.LastIndexOf('_') + 1);
                bool alive = false;
                if (fun.pnumeric(pid))
                {
                    // GetProcessById throws when no process has that ID, which counts as finished.
                    try { alive = !global::System.Diagnostics.Process.GetProcessById(int.Parse(pid)).HasExited; }
                    catch (Exception) { alive = false; }
                }
                // Dead jobs and names whose process ID is not numeric are deleted, so only running
                // jobs remain.
                if (alive) list.Add(file);
                else Base.IO.File.DelFileNoDir(Path + "RunFile/" + file);
            }
            return list;
        }
        #endregion
    }
}
