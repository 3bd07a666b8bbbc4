/*
 * Builds the combined stylesheet text, keeps a cache of file contents, records optional timing and
 * query data, and converts between local paths and addresses on bound domains. Css merges _BaseCss
 * and _ExtCss, fills the path placeholders and rewrites upload url( references. While doing so it
 * normalizes the UploadPath and UploadPathReplace fields in place, and FilePathRemoveWeb and
 * FilePathAddWeb read those same fields. Those two mapping methods also share DoMainList, which
 * whichever of them runs first loads. All timing and logging methods do nothing unless IsSqlTime
 * is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.IO;
using Base.Fun;
using Web.BLL.Admin.Tem;
using CmsHtml.Model.Label;
using CmsHtml.Model.Var;
using Base.IO;

namespace CmsHtml
{
    /// <summary>
    ///各种静态文件的生成工作
    /// </summary>
    public partial class Html : System.Web.UI.Page, IDisposable
    {
        /// <summary>
        /// Detects content that starts with a percent-encoded "&lt;" and reports how many times it
        /// was encoded in lx, which is 0 when the text already starts with "&lt;" or no depth up to
        /// VelbeVioDepthDefault matches. Each extra encoding pass turns the leading "%" into "%25",
        /// so depth i is tested as "%" plus i copies of "25" plus "3C".
        /// </summary>
        public static string ReplaceVelbeVio(out int lx, string LabelContent)
        {
            lx = 0;
            if (!LabelContent.StartsWith("<"))
            {
                for (int i = 0; i < VelbeVioDepthDefault; i++)
                {
                    // Lower depths are tried first and the loop stops at the first match:
                    // "%253Cdiv" fails at i = 0 ("%3C") and matches at i = 1 ("%253C"), so lx = 2
                    // and ToUrlHtml receives that depth.
                    if (LabelContent.StartsWith("%" + fun.RepeatString("25", i) + "3C", StringComparison.OrdinalIgnoreCase))
                    {
                        lx = i + 1;
                        LabelContent = ToUrlHtml(LabelContent, lx);
                        break;
                    }
                }
            }
            return LabelContent;
        }
        //Css压缩整合
        public string Css()
        {
            csscreate.csscreate cssc = new csscreate.csscreate();
            // The _BaseCss text comes before the _ExtCss text, joined by CRLF, and all
            // substitution below works on the joined text.
            string FileText = _BaseCss.ToString() + "\r\n" + _ExtCss.ToString();
            //替换占位符工作
            if (TemPath.Contains("://") || TemPath.StartsWith("//") || !this.IsWebCreate)
            {
                // When the template path is an absolute or protocol-relative address, or output is
                // not for web creation, both the brace and bracket placeholder forms get the real
                // ContentPath and TemPath.
                FileText = FileText.Replace("{$Path$}", ContentPath).Replace("[$Path$]", ContentPath).Replace("{$TemPath$}", TemPath).Replace("[$TemPath$]", TemPath);
            }
            else
            {
                // Otherwise relative prefixes are written, ".." for the content path and "../.."
                // for the template path, so the result depends on where the stylesheet sits
                // relative to those folders.
                FileText = FileText.Replace("{$Path$}", "..").Replace("[$Path$]", "..").Replace("{$TemPath$}", "../..").Replace("[$TemPath$]", "../..");
            }
            // Placeholders are already resolved here, so AllIntegrationStyle receives the final
            // url text.
            FileText = cssc.AllIntegrationStyle(FileText);
            if (UploadPath.Length > 0 && UploadPathReplace.Length > 0)//自定义替换路径
            {
                // These assignments change the fields themselves, so FilePathRemoveWeb and
                // FilePathAddWeb see normalized upload paths only after Css has run.
                UploadPath = UploadPath.Replace("\\", "/");
                UploadPathReplace = UploadPathReplace.Replace("\\", "/");
                if (UploadPath.StartsWith("/") == false)
                {
                    // For example "upload\files" becomes "/upload/files/", while UploadPathReplace
                    // only gains a trailing slash, so "//cdn/files" becomes "//cdn/files/".
                    UploadPath = "/" + UploadPath;
                }
                if (UploadPath.EndsWith("/") == false)
                {
                    UploadPath = UploadPath + "/";
                }
                if (UploadPathReplace.EndsWith("/") == false)
                {
                    UploadPathReplace = UploadPathReplace + "/";
                }
                // Only url( references that begin with the normalized upload prefix are rewritten;
                // the trailing slash on both sides keeps the rest of each file path intact.
                FileText = TextReplace(FileText, "url(" + UploadPath, "url(" + UploadPathReplace);
                if (WebPath.Length > 1)
                {
                    // This runs after the upload rewrite, so it catches the remaining
                    // root-relative references, plus rewritten ones when UploadPathReplace itself
                    // starts with "/". The length test skips "" and "/", and the step is reached
                    // only when both upload settings are non-empty.
                    FileText = TextReplace(FileText, "url(/", "url(" + WebPath);
                }
            }
            return FileText;
        }

        #region 读取缓存文件内容

        /// <summary>
        /// 读取缓存文件内容
        /// </summary>
        private string ReadFileContent(string FileCacheName, string FilePath)
        {
            // Entries are keyed by FileCacheName, not FilePath, and never expire, so the first
            // content read under a name is returned for every later call with that name even when
            // a different path is passed.
            if (!FileContentCacheList.ContainsKey(FileCacheName))
            {
                FileContentCacheList.Add(FileCacheName, Base.IO.File.ReadFile(FilePath));
            }
            return FileContentCacheList[FileCacheName];
        }

        #endregion

        #region 运行时间统计

        /// <summary>
        /// 运行时间统计
        /// </summary>
        private void DhtmlTimeStart()
        {
            if (IsSqlTime)
            {
                DhtmlWebTime.Start();
            }
        }
        private void DhtmlTimeStop()
        {
            if (IsSqlTime)
            {
                DhtmlWebTime.Stop();
                // Resetting after adding makes each Start/Stop pair add only its own span to
                // DhtmlWebRunTime, which keeps accumulating across pairs.
                DhtmlWebRunTime += DhtmlWebTime.ElapsedMilliseconds;
                DhtmlWebTime.Reset();
            }
        }
        private void SaveSqlTime(string Label, int Depth, string TemID)
        {
            if (IsSqlTime)
            {
                // Labels are keyed by SqlToMd5Str, so a repeated label keeps the depth and
                // template ID from its first call.
                SaveSqlTime(Label, Depth, TemID, SqlToMd5Str(Label));
            }
        }
        private void SaveSqlTime(string Label, int Depth, string TemID, string sqlMd5)
        {
            if (IsSqlTime && !SqlTimeList.ContainsKey(sqlMd5))
            {
                // The record is created but not stopped; StopSqlTime with the same hash ends it
                // later.
                Model.SqlTime sqlModel = new Model.SqlTime();
                sqlModel.Label = fun.NoSql(Label);
                sqlModel.TemID = TemID;
                sqlModel.Depth = Depth;
                SqlTimeList.Add(sqlMd5, sqlModel);
            }
        }
        private void SaveSqlTime(string Label, int Depth, string TemID, Int64 Time)
        {
            if (IsSqlTime)
            {
                string sqlMd5 = SqlToMd5Str(Label);
                if (!SqlTimeList.ContainsKey(sqlMd5))
                {
                    Model.SqlTime sqlModel = new Model.SqlTime();
                    // This overload stops the record at once and stores a duration supplied by the
                    // caller, for work that was timed elsewhere.
                    sqlModel.Stop();
                    sqlModel.Depth = Depth;
                    sqlModel.Time = Time;
                    sqlModel.Label = fun.NoSql(Label);
                    sqlModel.TemID = TemID;
                    SqlTimeList.Add(sqlMd5, sqlModel);
                }
            }
        }
        private void StopSqlTime(string sqlMd5)
        {
            // An unknown hash, or timing being off, is ignored rather than raising.
            if (IsSqlTime && SqlTimeList.ContainsKey(sqlMd5))
            {
                SqlTimeList[sqlMd5].Stop();
            }
        }
        public Dictionary<string, Model.SqlTime> SqlRunTimeList()
        {
            // Returns the live dictionary, so callers see later additions and can change its
            // entries.
            return SqlTimeList;
        }
        public void SaveSqlGetPost(string Name, string Value)
        {
            if (IsSqlTime)
            {
                // Names are lowercased before the duplicate check, so "ID" and "id" are one key
                // and only the first value is kept.
                Name = Name.ToLower();
                if (!SqlRunGetPostList.ContainsKey(Name))
                {
                    SqlRunGetPostList.Add(Name, Value);
                }
            }
        }
        public Dictionary<string, string> GetSqlGetPost()
        {
            return SqlRunGetPostList;
        }

        #endregion

        #region 用于解析构建地址

        /// <summary>
        /// 移除域名得到路径并判断是本站资源文件，如果是本站资源就不添加域名了
        /// </summary>
        /// <param name="WebFilePath"></param>
        private string FilePathRemoveWeb(string WebFilePath, ref bool IsWeb)
        {
            // IsWeb ends true only when a bound domain or the upload replacement prefix matched,
            // meaning the returned path now refers into this site.
            IsWeb = false;//默认为网站站外资源
            if (WebFilePath.Contains("://") || WebFilePath.StartsWith("//"))
            {
                //文件地址那么就开始进行域名验证筛选了
                if (DoMainList == null)
                {
                    Web.BLL.Admin.WebIIS.DoMain dmbll = new Web.BLL.Admin.WebIIS.DoMain();
                    // Loaded once on first use and then shared with FilePathAddWeb for the life of
                    // this object.
                    DoMainList = dmbll.ReadList();
                }
                // Candidates are enabled bindings (Status "1") marked as domains (IsDoMain "1")
                // whose name prefixes the address, ignoring case.
                List<Web.Model.Admin.WebIIS.DoMain> NewDoMain = DoMainList.FindAll(dm => dm.Status.Equals("1") && dm.IsDoMain == "1" && WebFilePath.StartsWith(dm.DoMainName, StringComparison.CurrentCultureIgnoreCase));
                if (NewDoMain.Count > 0)
                {
                    Web.Model.Admin.WebIIS.DoMain dmModel = null;
                    if (NewDoMain.Count == 1)
                    {
                        dmModel = NewDoMain[0];
                    }
                    else
                    {
                        int MaxCur = 0; int cur = 0;
                        foreach (Web.Model.Admin.WebIIS.DoMain dm in NewDoMain)
                        {
                            if (WebFilePath.StartsWith(dm.DoMainName, StringComparison.CurrentCultureIgnoreCase))
                            {
                                cur = dm.DoMainName.Split('/').Length;
                                if (cur > MaxCur)
                                {
                                    dmModel = dm;
                                    MaxCur = cur;
                                }
                            }
                        }
                    }
                    if (dmModel != null && dmModel.DoMainName.Length > 0)
                    {
                        IsWeb = true;
                        // fun.Replace is given the matched domain name and that binding's local
                        // Path.
                        WebFilePath = fun.Replace(WebFilePath, dmModel.DoMainName, dmModel.Path);
                    }
                }
                // Checked again because a matched domain may now have been mapped to a local path;
                // only a still-absolute address goes on to the upload-replacement test.
                if (WebFilePath.Contains("://") || WebFilePath.StartsWith("//"))
                {
                    if (UploadPathReplace.Length > 0)//用户附件目录替换分身附件域名
                    {
                        if (WebFilePath.StartsWith(UploadPathReplace, StringComparison.CurrentCultureIgnoreCase))
                        {
                            IsWeb = true;
                            WebFilePath = fun.Replace(WebFilePath, UploadPathReplace, UploadPath);
                        }
                    }
                }
            }
            return WebFilePath;
        }

        /// <summary>
        /// 移除域名得到路径并返回正确的域名
        /// </summary>
        /// <param name="FilePath"></param>
        private string FilePathAddWeb(string FilePath)
        {
            // Only a local path is mapped; an address that already contains "://" or starts with
            // "//" is returned unchanged.
            if (FilePath.Contains("://") == false && FilePath.StartsWith("//") == false)
            {
                //文件地址那么就开始进行域名验证筛选了
                if (DoMainList == null)
                {
                    Web.BLL.Admin.WebIIS.DoMain dmbll = new Web.BLL.Admin.WebIIS.DoMain();
                    DoMainList = dmbll.ReadList();
                }
                // Matching here is on each binding's local Path rather than its domain name, the
                // reverse of FilePathRemoveWeb.
                List<Web.Model.Admin.WebIIS.DoMain> NewDoMain = DoMainList.FindAll(dm => dm.Status.Equals("1") && dm.IsDoMain == "1" && FilePath.StartsWith(dm.Path, StringComparison.CurrentCultureIgnoreCase));
                if (NewDoMain.Count > 0)
                {
                    Web.Model.Admin.WebIIS.DoMain dmModel = null;
                    if (NewDoMain.Count == 1)
                    {
                        dmModel = NewDoMain[0];
                    }
                    else
                    {
                        int MaxCur = 0; int cur = 0;
                        foreach (Web.Model.Admin.WebIIS.DoMain dm in NewDoMain)
                        {
                            if (FilePath.StartsWith(dm.Path, StringComparison.CurrentCultureIgnoreCase))
                            {
                                // The deepest Path wins by '/' count: for "/sub/a.jpg", "/sub/" (3
                                // parts) beats "/" (2 parts).
                                cur = dm.Path.Split('/').Length;
                                if (cur > MaxCur)
                                {
                                    dmModel = dm;
                                    MaxCur = cur;
                                }
                            }
                        }
                    }
                    if (dmModel != null && dmModel.DoMainName.Length > 0)
                    {
                        FilePath = dmModel.DoMainName.TrimEnd('/') + "/" + fun.Replace(FilePath, dmModel.Path, "/").TrimStart('/');
                        //这样替换之后就是一个绝对的域名了不用替换上传目录
                    }
                }
                // A domain-mapped path is absolute by now and skips this, so only unmatched local
                // paths under UploadPath get the UploadPathReplace prefix.
                if (FilePath.Contains("://") == false && FilePath.StartsWith("//") == false)
                {
                    //不是域名进行下面处理
                    if (UploadPathReplace.Length > 0)//用户附件目录替换分身附件域名
                    {
                        if (FilePath.StartsWith(UploadPath, StringComparison.CurrentCultureIgnoreCase))
                        {
                            FilePath = fun.Replace(FilePath, UploadPath, UploadPathReplace);
                        }
                    }
                }
            }
            return FilePath;
        }

        #endregion
    }
}
