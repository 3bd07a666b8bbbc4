/*
 * Keeps usage counts for uploaded files referenced by articles. Arti_Related_File holds one record
 * per file URL with a Num count, and Arti_Related_File_Log holds one link row per table, class,
 * article and file. UpdatePic adds, replaces or removes an article's links while raising or
 * lowering Num. When a file is no longer counted and the site's auto-delete setting is "1", it
 * deletes the file and the path picfun.picfun.DelFile derives for it. The copy, move, rename and
 * lookup helpers work on the same records, DelDarbage sweeps leftovers from a pipe-separated list,
 * and DeleteOnTemporaryFile removes timed-out temporary files.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Web.UI.Admin
{
    public class Arti_Pic
    {
        /// <summary>
        /// Walks a pipe-separated list of leftovers and disposes of each entry according to its
        /// form. Entries with the "0," or "-1," prefix are acted on only when IsPicDel is false;
        /// when it is true they fall through to the plain-path test. Returns true in every case,
        /// including an empty PicUrl.
        /// </summary>
        public static bool DelDarbage(string PicUrl, bool IsPicDel)
        {
            if (PicUrl.Length > 0)
            {
                string[] PicUrlList = PicUrl.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);//根据|拆分图片组
                string SrcUrl = "";//下载远程图片存储路径
                string TmpPath = "";//文件相对路径
                Web.UI.Admin.System.SiteInfo SiteGlo = new Web.UI.Admin.System.SiteInfo();//获取网站配置实体
                Web.Model.Admin.System.SiteInfo siteModel = SiteGlo.GetInfo();
                string RealDirectory = "";
                foreach (string _PicUrl in PicUrlList)
                {
                    if (_PicUrl.StartsWith("0,") && !IsPicDel)//没有关联使用的将会被删除
                    {
                        // A "0," entry is removed through ArtiFun.File.Del when the rest is
                        // numeric. Example: "0,15" passes "15".
                        SrcUrl = _PicUrl.Replace("0,", "");
                        if (Base.Fun.fun.pnumeric(SrcUrl))
                        {
                            Web.UI.Admin.ArtiFun.File.Del(SrcUrl);
                        }
                    }
                    else if (_PicUrl.StartsWith("-1,") && !IsPicDel)//远程图片组
                    {
                        // A "-1," entry needs at least four comma-separated parts, with numeric
                        // second and third parts. Example: "-1,3,7,1" passes "7" to
                        // GetFieldIDModelID and, if that gives a numeric ID, calls Arti.Del with
                        // "3" and IsZero("1").
                        string[] phuList = _PicUrl.Split(new char[] { ',' });
                        if ((phuList.Length >= 4) && Base.Fun.fun.pnumeric(phuList[1]) && Base.Fun.fun.pnumeric(phuList[2]))
                        {
                            string programID = Web.UI.Admin.Content.Model_Field.GetFieldIDModelID(phuList[2]);
                            if (Base.Fun.fun.pnumeric(programID))
                            {
                                Web.UI.Admin.Arti.Del(programID, phuList[1], Base.Fun.fun.IsZero(phuList[3]), ref RealDirectory, false, true);
                            }
                        }
                    }
                    else if (_PicUrl.Contains("."))
                    {
                        TmpPath = _PicUrl;
                        // Local paths are normalized with FileNameSpecialNoX. Entries containing
                        // "://" or starting with "//" are checked as given.
                        if (!TmpPath.Contains("://") && !TmpPath.StartsWith("//"))
                        {
                            TmpPath = Base.IO.File.FileNameSpecialNoX(TmpPath);
                        }
                        if (TmpPath.Length > 0)
                        {
                            // The file is deleted only when IsExist finds no Arti_Related_File
                            // record for its web path, so files still recorded for an article
                            // survive.
                            if (!IsExist(File.WebFilePath(TmpPath)))
                            {
                                File.DelFileNoDir(TmpPath);
                            }
                        }
                    }
                }
            }
            return true;
        }
        #region 读取记录是否存在
        /// <summary>
        /// 读取记录是否存在
        /// </summary>
        /// <param name="FileName">文件名</param>
        public static bool IsExist(string FileName)
        {
            // The BLL answers with a string. Any numeric answer counts as the record existing;
            // anything else, including an empty string, counts as absent.
            bool IsExists = false;
            Web.BLL.Admin.Arti_Related_File bll = new Web.BLL.Admin.Arti_Related_File();
            if (Base.Fun.fun.pnumeric(bll.IsExist(FileName)))
            {
                IsExists = true;
            }
            return IsExists;
        }
        #endregion
        #region 根据路径删除文件是否只在一处使用（删除单个处）
        /// <summary>
        /// 根据路径删除文件是否只在一处使用
        /// </summary>
        /// <param name="FileName">文件名</param>
        /// <param name="Num">当有多少处调用文件时删除</param>
        public static void DelFileOne(string FileName, int Num)
        {
            // Removes the file from disk only when its recorded use count equals Num exactly and
            // auto-delete is "1". Example: with Num 1, a file counted once is deleted and one
            // counted twice is kept. The record and its count are not changed here.
            Web.BLL.Admin.Arti_Related_File bll = new Web.BLL.Admin.Arti_Related_File();
            int FindNum = bll.FileUrlNum(FileName);
            if (FindNum == Num)//文件只使用一处
            {
                if (Web.UI.Admin.System.SiteInfo.GetIsAutoDel().Equals("1"))
                {
                    File.DelFileNoDir(FileName);
                }
            }
        }
        #endregion
        #region 修改文件名 UpdateFileName()
        /// <summary>
        /// 修改文件名
        /// </summary>
        /// <param name="FileName">文件名</param>
        public static void UpdateFileName(string OldFileName, string NewFileName)
        {
            Web.BLL.Admin.Arti_Related_File bll = new Web.BLL.Admin.Arti_Related_File();
            // Repoints the record found under OldFileName to NewFileName. When no numeric file ID
            // is found, nothing changes, and no file is moved by this method.
            string fileID = bll.ReadFileID(OldFileName);
            if (Base.Fun.fun.pnumeric(fileID))
            {
                bll.UpdateFileUrl(fileID, NewFileName);
            }
        }
        #endregion
        #region 根据文件路径移除总使用数 DelFileName(FileName)
        /// <summary>
        /// 根据文件路径移除总使用数
        /// </summary>
        /// <param name="FileName">文件名</param>
        public static void DelFileName(string FileName)
        {
            Web.BLL.Admin.Arti_Related_File bll = new Web.BLL.Admin.Arti_Related_File();
            // Lowers the use count through SetNumRemove. An unknown path is ignored, and the file
            // itself is not touched.
            string fileID = bll.ReadFileID(FileName);
            if (Base.Fun.fun.pnumeric(fileID))
            {
                bll.SetNumRemove(fileID);
            }
        }
        #endregion
        #region 查看附件文件
        /// <summary>
        /// 查看附件文件
        /// </summary>
        /// <param name="FileUrl">文件数据</param>
        public static string View(string FileUrl)
        {
            Web.BLL.Admin.Arti_Related_File bll = new Web.BLL.Admin.Arti_Related_File();
            // Paging uses the site's configured page size.
            return bll.View(Web.UI.Admin.System.SiteInfo.GetPageSize(), FileUrl);
        }
        #endregion
        #region ViewLog
        /// <summary>
        /// 查看附件日志
        /// </summary>
        public static string ViewLog(string ID)
        {
            // Renders a file's log rows as HTML. A new fieldset, headed by the table name and its
            // database name, opens whenever a table name first appears, and the previous one is
            // closed before it. Rows of a table seen earlier go into whichever fieldset is open,
            // so the grouping depends on ReadFieldList returning rows ordered by table. An empty
            // list yields an empty string, and after a logged exception the markup built so far is
            // returned.
            StringBuilder EditList = new StringBuilder();
            Dictionary<string, string> TableNameList = new Dictionary<string, string>();
            using (Base.Conn.Database db = new Base.Conn.Database())
            {
                try
                {
                    Web.BLL.Admin.Arti_Related_File_Log bll = new Web.BLL.Admin.Arti_Related_File_Log();
                    List<Web.Model.Admin.Arti_Related_File_Log> logModel = bll.ReadFieldList(ID);
                    for (int i = 0; i < logModel.Count; i++)
                    {
                        if (!TableNameList.ContainsKey(logModel[i].TableName))
                        {
                            // The i > 0 test keeps the first fieldset from being preceded by a
                            // closing tag.
                            if (i > 0)
                            {
                                EditList.Append("</table></div></fieldset>");
                            }
                            TableNameList.Add(logModel[i].TableName, null);
                            EditList.Append("<fieldset style=\"margin-bottom:10px;\"><legend><b>" +
                                Web.Language.Language.getKeyValue("表") + "：" + logModel[i].TableName + Web.UI.Admin.Tem.Mdb.ReadDateBaseName(logModel[i].TableName, db) + "</b></legend><div style=\"padding:5px;\"><table>");
                        }
                        // The class ID is shown only when it is numeric; the target ID is always
                        // shown.
                        EditList.Append("<tr><td>" + (Base.Fun.fun.pnumeric(logModel[i].ClassID) ? Web.Language.Language.getKeyValue("栏目ID") + "：" + logModel[i].ClassID + "&nbsp;&nbsp;&nbsp;" : "") + Web.Language.Language.getKeyValue("目标ID") + "：" + logModel[i].ArtiID + "</td></tr>");
                        // After the last row the open fieldset is closed, so a non-empty list
                        // produces balanced markup.
                        if ((i + 1).Equals(logModel.Count))
                        {
                            EditList.Append("</table></div></fieldset>");
                        }
                    }
                    TableNameList = null;
                }
                catch (Exception ex)
                {
                    Base.Error.Error.WriteError(ex);
                }
            }
            return EditList.ToString();
        }
        #endregion
        #region 删除附件文件 Del()
        /// <summary>
        /// 删除附件文件
        /// </summary>
        /// <param name="FileID"></param>
        public static void Del(string FileID)
        {
            // Deletes each file listed under FileID, together with the path picfun.picfun.DelFile
            // derives for it. It then deletes the records and their log rows, and writes a
            // table-deletion entry to the site log. The files go first because their URLs come
            // from the records about to be deleted.
            Web.BLL.Admin.Arti_Related_File bll = new Web.BLL.Admin.Arti_Related_File();
            string RealDirectory = Base.Fun.Management.RealDirectory();
            List<Web.Model.Admin.Arti_Related_File> list = bll.ReadList(FileID);
            foreach (Web.Model.Admin.Arti_Related_File model in list)
            {
                File.DelFile(model.FileUrl);//删除图片
                File.DelFile(picfun.picfun.DelFile(RealDirectory, model.FileUrl));//删除缩略图
            }
            bll.Del(FileID);
            Web.BLL.Admin.Arti_Related_File_Log log = new Web.BLL.Admin.Arti_Related_File_Log();
            log.DelFileID(FileID);
            Base.Log.Log.Add(Base.Log.LogType.表dell, "Arti_Related_File");
        }
        #endregion
        #region 抓取HTML内容
        public static void ValueFile(string Content, ref List<string> FileList)
        {
            // Collects image and EMBED sources found in editor content into FileList. Local paths
            // are added as found. Remote URLs are kept only when their lowercase form contains the
            // configured picture domain, and they are then rewritten by Base.Fun.fun.Replace with
            // that domain and UpFilePath. With no picture domain configured, every remote URL is
            // skipped.
            Web.Model.Admin.System.SiteInfo siteModel = new Web.UI.Admin.System.SiteInfo().GetInfo();//网站设置
            bool Tag = false;
            string _PicDomainUrl = "";
            if (siteModel.PicDomainUrl.Length > 0)//主域名
            {
                Tag = true;
                _PicDomainUrl = siteModel.PicDomainUrl.ToLower();
            }
            string[] ImgUrlList = Base.EditorCode.EditorCode.GetImgUrl(Content, "[img|EMBED]");
            for (int i = 0; i < ImgUrlList.Length; i++)//遍历内容中的连接
            {
                if (ImgUrlList[i].Contains("://") || ImgUrlList[i].StartsWith("//"))//远程图片
                {
                    // Tag guards the domain test, because an empty _PicDomainUrl would be
                    // contained in every URL.
                    if (Tag && ImgUrlList[i].ToLower().Contains(_PicDomainUrl))//是否有主域名
                    {
                        FileList.Add(Base.Fun.fun.Replace(ImgUrlList[i], _PicDomainUrl, siteModel.UpFilePath));
                    }
                }
                else//本地图片
                {
                    FileList.Add(ImgUrlList[i]);
                }
            }
        }
        #endregion
        #region 更新数据
        /// <summary>
        /// 更新数据
        /// </summary>
        public static void UpdatePic(string TableName, string ClassID, string ArtiID, string FileUrl, int Type)
        {
            // Wraps a single URL in a list and applies it to every ID in the comma-separated
            // ArtiID. Example: ArtiID "5,9" runs the list overload for "5" and then "9" with the
            // same list. An empty FileUrl gives an empty list, and under Type 1 that still runs
            // the count-lowering and link-removal steps.
            List<string> FileList = new List<string>();
            if(FileUrl.Length>0)
            {
                FileList.Add(FileUrl);
            }
            string[] Arti_Id = ArtiID.Split(',');
            foreach (string _ArtiID in Arti_Id)
            {
                UpdatePic(TableName, ClassID, _ArtiID, FileList, Type);
            }
            FileList.Clear();
        }
        #region 更新数据
        /// <summary>
        /// 更新数据
        /// </summary>
        public static void UpdatePic(string TableName, string ClassID, string ArtiID, List<string> FileList, int Type)
        {
            // Type selects the action: 0 adds links for the listed URLs, 1 replaces the article's
            // links with the listed ones, and 2 removes the article's links and ignores FileList.
            // Nothing happens unless ArtiID is numeric, so comma-separated IDs must go through the
            // string overload. A logged exception can leave counts partly updated.
            try
            {
                if (Base.Fun.fun.pnumeric(ArtiID))
                {
                    // ClassID passes through IsZero once here, and that value is used in every
                    // lookup below.
                    ClassID = Base.Fun.fun.IsZero(ClassID);
                    Web.BLL.Admin.Arti_Related_File bllRelated = new Web.BLL.Admin.Arti_Related_File();
                    Web.BLL.Admin.Arti_Related_File_Log bllLog = new Web.BLL.Admin.Arti_Related_File_Log();
                    if (Type.Equals(0))
                    {
                        string fileID = "0";
                        for (int i = 0; i < FileList.Count; i++)
                        {
                            // URLs are cut to 490 characters before lookup and storage, and the
                            // shortened value is written back into the caller's list.
                            if (FileList[i].Length > 490)
                            {
                                FileList[i] = FileList[i].Substring(0, 490);
                            }
                            fileID = bllRelated.ReadFileID(FileList[i]);
                            string logFileID = "";
                            if (Base.Fun.fun.pnumeric(fileID))
                            {
                                // An existing record has its count raised only when this article
                                // has no link row for it yet, so repeating a call with the same
                                // URL does not count it twice.
                                logFileID = bllLog.ReadFileID(TableName, fileID, ClassID, ArtiID);
                                if (!Base.Fun.fun.pnumeric(logFileID))
                                {
                                    bllRelated.SetNumAdd(fileID);//增加总使用数
                                }
                            }
                            else
                            {
                                // An unknown URL takes over the record whose ID GetZeroFileID
                                // supplies, or else gets a new record from Insert. logFileID stays
                                // empty on this path, so a link row is added below.
                                fileID = bllRelated.GetZeroFileID();
                                if (Base.Fun.fun.pnumeric(fileID))
                                {
                                    bllRelated.Update(fileID, FileList[i]);
                                }
                                else
                                {
                                    fileID = bllRelated.Insert(FileList[i], 0, null);
                                }
                            }
                            if (!Base.Fun.fun.pnumeric(logFileID))
                            {
                                // The link lookup is repeated just before Insert, so a link row is
                                // not added twice.
                                if (!Base.Fun.fun.pnumeric(bllLog.ReadFileID(TableName, fileID, ClassID, ArtiID)))
                                {
                                    bllLog.Insert(new Model.Admin.Arti_Related_File_Log(TableName, ClassID, ArtiID, fileID));
                                }
                            }
                        }
                    }
                    else if (Type.Equals(2))
                    {
                        List<Web.Model.Admin.Arti_Related_File> fileList = new List<Model.Admin.Arti_Related_File>();
                        string RealDirectory = Base.Fun.Management.RealDirectory();
                        // Files are read and link rows deleted for the article when ArtiID passes
                        // the check, otherwise for the whole class.
                        if (Base.Fun.fun.pnumeric(ArtiID.Replace(",", "")))
                        {
                            fileList = bllRelated.ReadList(TableName, ClassID, ArtiID);//读取要删除的文件
                            bllLog.Delete(TableName, ClassID, ArtiID);//删除关联
                        }
                        else if (Base.Fun.fun.pnumeric(ClassID.Replace(",", "")))
                        {
                            fileList = bllRelated.ReadList(TableName, ClassID);//根据栏目读取文件
                            bllLog.Delete(TableName, ClassID);//根据栏目删除文件
                        }
                        foreach (Web.Model.Admin.Arti_Related_File model in fileList)
                        {
                            // A file counted at most once has its count set to zero and, when
                            // auto-delete is "1", is removed from disk together with its derived
                            // path. A file counted more often only has its count lowered.
                            if (int.Parse(Base.Fun.fun.IsZero(model.Num)) <= 1)//文件只使用一处
                            {
                                bllRelated.SetNumAero(model.FileID);//设置总使用数为0
                                if (Web.UI.Admin.System.SiteInfo.GetIsAutoDel().Equals("1"))
                                {
                                    File.DelFileNoDir(model.FileUrl);//删除图片
                                    File.DelFile(picfun.picfun.DelFile(RealDirectory, model.FileUrl));//删除缩略图
                                }
                            }
                            else
                            {
                                bllRelated.SetNumRemove(model.FileID);//减少总使用数
                            }
                        }
                    }
                    else if (Type.Equals(1))
                    {
                        // Replacement runs in three phases. First the article's current links are
                        // flagged and their files' counts lowered. Next each listed URL is counted
                        // again and its link reset through SetIsOperZero, or inserted when that
                        // changes no row. Last, files left below one are zeroed and optionally
                        // deleted, and DeleteIsOper drops links still flagged. Example: an article
                        // using a.jpg and c.jpg, each counted once, saved with only a.jpg leaves
                        // a.jpg at 1 and c.jpg at 0.
                        bllLog.SetIsOper(TableName, ClassID, ArtiID);//设置是否操作为0
                        bllRelated.SetNumRemove(TableName, ClassID, ArtiID);//使用数减少
                        string fileID = "0";
                        for (int i = 0; i < FileList.Count; i++)
                        {
                            if (FileList[i].Length > 490)
                            {
                                FileList[i] = FileList[i].Substring(0, 490);
                            }
                            fileID = bllRelated.ReadFileID(FileList[i]);
                            if (Base.Fun.fun.pnumeric(fileID))
                            {
                                bllRelated.SetNumAdd(fileID);//增加总使用数
                            }
                            else
                            {
                                fileID = bllRelated.GetZeroFileID();
                                if (Base.Fun.fun.pnumeric(fileID))
                                {
                                    bllRelated.Update(fileID, FileList[i]);
                                }
                                else
                                {
                                    fileID = bllRelated.Insert(FileList[i], 0, null);
                                }
                            }
                            if (bllLog.SetIsOperZero(TableName, fileID, ClassID, ArtiID) == 0)
                            {
                                bllLog.Insert(new Model.Admin.Arti_Related_File_Log(TableName, ClassID, ArtiID, fileID));
                            }
                        }
                        string RealDirectory = Base.Fun.Management.RealDirectory();
                        List<Web.Model.Admin.Arti_Related_File> unusedList = bllRelated.ReadList_If(TableName, ClassID, ArtiID);//读取要删除的文件
                        foreach (Web.Model.Admin.Arti_Related_File model in unusedList)
                        {
                            // The test is below one here, while Type 2 uses at most one, because
                            // these counts were already lowered in the first phase.
                            if (int.Parse(Base.Fun.fun.IsZero(model.Num)) < 1)//文件只使用一处
                            {
                                bllRelated.SetNumAero(model.FileID);//设置总使用数为0
                                if (Web.UI.Admin.System.SiteInfo.GetIsAutoDel().Equals("1"))
                                {
                                    File.DelFileNoDir(model.FileUrl);//删除图片
                                    File.DelFile(picfun.picfun.DelFile(RealDirectory, model.FileUrl));//删除缩略图
                                }
                            }
                        }
                        bllLog.DeleteIsOper(TableName, ClassID, ArtiID);//删除总使用数为0
                    }
                }
            }
            catch (Exception ex)
            {
                Base.Error.Error.WriteError(ex);
            }
        }
        #endregion
        #endregion
        #region 更新数据 UpdatePic_Copy()
        /// <summary>
        /// 更新数据
        /// </summary>
        public static void UpdatePic_Copy(string TableName, string ClassID, string ArtiID, string NewID)
        {
            List<string> FileList = new List<string>();
            Web.BLL.Admin.Arti_Related_File bllRelated = new Web.BLL.Admin.Arti_Related_File();
            // Reads the files linked to the source article and links them to NewID in the same
            // table and class through the add path (Type 0), which raises each count. Nothing is
            // done when the source has no files.
            List<Web.Model.Admin.Arti_Related_File> fileList = bllRelated.ReadList(TableName, ClassID, ArtiID);
            foreach (Web.Model.Admin.Arti_Related_File file in fileList)
            {
                FileList.Add(file.FileUrl);
            }
            if (FileList.Count > 0)
            {
                UpdatePic(TableName, ClassID, NewID, FileList, 0);
            }
        }
        #endregion
        #region 更新数据 UpdatePic_Move()
        /// <summary>
        /// 更新数据
        /// </summary>
        public static void UpdatePic_Move(string TableName, string ClassID, string ArtiID, string NewClassID)
        {
            StringBuilder FileList = new StringBuilder();
            Web.BLL.Admin.Arti_Related_File bllRelated = new Web.BLL.Admin.Arti_Related_File();
            // Collects the article's file IDs into a comma-separated list and moves their link
            // rows to NewClassID through SetMoveClassID. Example: records 4 and 8 give "4,8,",
            // which is trimmed to "4,8". This method does not change the use counts.
            List<Web.Model.Admin.Arti_Related_File> fileList = bllRelated.ReadList(TableName, ClassID, ArtiID);
            foreach (Web.Model.Admin.Arti_Related_File file in fileList)
            {
                FileList.Append(file.FileID + ",");
            }
            if (FileList.Length > 0)
            {
                Web.BLL.Admin.Arti_Related_File_Log bllRelatedLog = new Web.BLL.Admin.Arti_Related_File_Log();
                bllRelatedLog.SetMoveClassID(TableName, FileList.ToString().TrimEnd(','), ClassID, ArtiID, NewClassID);
            }
        }
        #endregion
        #region 添加一个临时文件
        /// <summary>
        /// 添加一个临时文件
        /// </summary>
        /// <param name="fileUrl">文件地址</param>
        /// <param name="timeOut">超时时间</param>
        [Obsolete]
        public static void insertTemporaryFile(string fileUrl, int timeOut)
        {
            Web.BLL.Admin.Arti_Related_File bllRelated = new Web.BLL.Admin.Arti_Related_File();
            // Stores a record with 1 as its second argument and an expiry timeOut seconds from
            // now; DeleteOnTemporaryFile handles records once they have timed out.
            bllRelated.Insert(fileUrl, 1, DateTime.Now.AddSeconds(timeOut));
        }
        #endregion
        #region 删除超时的临时文件
        /// <summary>
        /// 删除超时的临时文件
        /// </summary>
        /// <param name="RealDirectory">站点物理路径</param>
        public static void DeleteOnTemporaryFile(string RealDirectory)
        {
            Web.BLL.Admin.Arti_Related_File bllRelated = new Web.BLL.Admin.Arti_Related_File();
            // Each timed-out record is kept with a zero count rather than deleted, and its file is
            // removed at RealDirectory plus the stored URL. The auto-delete setting is not checked
            // here.
            List<Web.Model.Admin.Arti_Related_File> fileList = bllRelated.ReadListOnTemporaryFile();//读取超时临时文件
            foreach (Web.Model.Admin.Arti_Related_File file in fileList)
            {
                bllRelated.SetNumAero(file.FileID);//设置总使用数为0
                Base.IO.File.DelFileNoDir(RealDirectory + file.FileUrl);//删除图片
            }
        }
        #endregion
    }
}
