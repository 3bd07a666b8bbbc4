/*
 * Unpacks an uploaded archive into a folder named after it and moves each extracted file into the
 * site's upload area. Images may be resized, each file is registered in the file table, and script
 * calls are written that show the files in the caller's upload list. FunPara carries objname,
 * modelid, syscutpic and FileSize values, read with Regxp.RegExpValue. Files over the size limit
 * are skipped and listed, the extraction folder is deleted afterwards, and the response always
 * ends.
 */
using System;
using System.Collections.Generic;
using System.Text;
using VelbeVio.Window;
using Base;
using Base.Fun;
using Base.IO;
using Web.Model;
using Web.Model.Admin.System;
using Web.UI;
using Web.UI.Admin.System;
using File = Base.IO.File;
using Dir = Base.IO.Dir;

namespace VelbeVio.Admin.Arti
{
    public class Lists_FileList : Permissions
    {
        protected void Page_Load(object sender, System.EventArgs e)
        {
            string FileUrl = Fetch.getpost("FileUrl");
            string FunPara = Fetch.getpost("FunPara");

            if (FileUrl.Length > 0 && FunPara.Length > 0)
            {
                string objid = Server.UrlDecode(Regxp.RegExpValue(FunPara, "objname"));
                string modelId = Server.UrlDecode(Regxp.RegExpValue(FunPara, "modelid"));
                string syscutpic = Server.UrlDecode(Regxp.RegExpValue(FunPara, "syscutpic"));
                // A missing or zero FileSize means no size limit, since the check below only
                // applies when it is above zero.
                long FileSize = long.Parse(fun.IsZero(Server.UrlDecode(Regxp.RegExpValue(FunPara, "FileSize"))));

                ZipClass zip = new ZipClass();
                string SourcePath = Management.RealDirectory();
                Base.UpFiles.UpFiles.FileUploadPath(SourcePath, "", 1);

                string FileExt = File.FileExt(FileUrl);
                // The extraction folder is the archive path without its extension, e.g. "up/a.zip"
                // becomes "up/a/".
                string FileUrlDir = FileUrl.Replace("." + FileExt, "/");
                // Both the archive and the extraction folder must resolve inside SourcePath;
                // otherwise the request stops with an alert before anything is unpacked.
                if (!IsUnderDirectory(SourcePath, SourcePath + FileUrl) || !IsUnderDirectory(SourcePath, SourcePath + FileUrlDir))
                {
                    VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("错误：没有要解压的文件。"));
                    Response.End();
                    return;
                }
                Dir.CheckDir(SourcePath + FileUrlDir);
                // The archive file is deleted right after extraction, so only the extracted files
                // remain for the loop.
                zip.UnZipFile(SourcePath + FileUrl, SourcePath + FileUrlDir, "", true); File.DelFileNoDir(SourcePath + FileUrl);
                
                List<string> lists = Dir.ReadDirFile(SourcePath + FileUrlDir);
                StringBuilder strs = new StringBuilder();
                string fileid = "";
                string targetfile = "";

                Web.Model.Admin.System.SiteInfo siteinfo = new Web.UI.Admin.System.SiteInfo().GetInfo();
                string filename = "";
                int ErrorCount = 0;
                int allcount = lists.Count;
                StringBuilder ErrorPic = new StringBuilder();

                string targetdir = "";
                string syscutpicType = "";
                string syscutpicWidth = "";
                string syscutpicHeight = "";
                string syscutpicQuality = "";
                // syscutpic is split on "|" into type, width, height and quality, so it needs at
                // least four parts. For the "user" type, numeric height and quality give "hwc",
                // numeric quality alone gives "h", and numeric height alone gives "w"; any other
                // case keeps "user".
                if (syscutpic.Length > 0)
                {
                    string[] Pic = syscutpic.Split('|');
                    syscutpicType = Pic[0];
                    syscutpicWidth = Pic[1];
                    syscutpicHeight = Pic[2];
                    syscutpicQuality = Pic[3];

                    if (syscutpicType.Equals("user"))
                    {
                        if (fun.pnumeric(syscutpicHeight) && fun.pnumeric(syscutpicQuality))
                        {
                            syscutpicType = "hwc";
                        }
                        else if ((fun.pnumeric(syscutpicQuality)))
                        {
                            syscutpicType = "h";
                        }
                        else if ((fun.pnumeric(syscutpicHeight)))
                        {
                            syscutpicType = "w";
                        }
                    }
                }

                foreach (string list in lists)
                {
                    // A file over the limit is counted and listed, then skipped without being
                    // moved or registered.
                    if (FileSize > 0 && long.Parse(File.FileSize(SourcePath + FileUrlDir + list)) > FileSize)
                    {
                        ErrorCount++;
                        ErrorPic.Append("<li>" + list + "</li>");
                        continue;
                    }

                    FileExt = File.FileExt(list);
                    // Each file gets a new upload path based on its extension. The folder is
                    // created first, and then the extracted file and target path go to
                    // File.MdFileName.
                    targetfile = Base.UpFiles.UpFiles.FileUploadPath(siteinfo.UpFilePath, FileExt);
                    targetdir = SourcePath + targetfile;
                    Dir.CheckDir(Dir.ReMoveFileName(targetdir));
                    File.MdFileName(SourcePath + FileUrlDir + list, targetdir);

                    if (".jpg.jpeg.png.bmp.gif".Contains(FileExt))
                    {
                        // SysCutPic receives targetdir and targetfile by ref, so the stored path
                        // used below may change after resizing.
                        FileUpExt.SysCutPic(syscutpicType, syscutpicWidth, syscutpicHeight, syscutpicQuality, ref targetdir, ref targetfile, true);
                    }
                    
                    filename = File.GetFileName(list).Replace("." + FileExt, "");
                    // Only a numeric ID from FileAdd produces a script call. Every string argument
                    // is JavaScript-encoded before it is placed inside the quotes.
                    fileid = Web.UI.Admin.ArtiFun.File.FileAdd("", "0", "0", "0", "0", "0", filename, targetfile);
                    if (fun.pnumeric(fileid)) { strs.Append("FileUploadHtmlView('', '" + fileid + "', '', '', '" + System.Web.HttpUtility.JavaScriptStringEncode(filename) + "', '" + System.Web.HttpUtility.JavaScriptStringEncode(targetfile) + "', '" + System.Web.HttpUtility.JavaScriptStringEncode(objid) + "', '" + System.Web.HttpUtility.JavaScriptStringEncode(modelId) + "');"); }
                }
                // The extraction folder is removed whatever happened to the individual files.
                Dir.DelDir(SourcePath + FileUrlDir);
                
                // There are three outcomes. If some files were added, their script runs, with a
                // skipped-file list when there were errors. If every file was rejected for size, a
                // size alert names the limit. If nothing was added at all, a plain error is shown.
                if (strs.Length > 0)
                {
                    Response.Write("<script type=\"text/javascript\">" + strs.ToString() + "</script>");
                    if (ErrorCount > 0)
                    {
                        VelbeVio.Window.WindowsReturn.WindowsReturnAlert(false, "<ol style=\"height:200px;overflow-y:auto;\">" + ErrorPic.ToString() + "</ol>", false);
                    }
                }
                else if (allcount>0 && ErrorCount == allcount)
                {
                    VelbeVio.Window.WindowsReturn.WindowsReturnAlert(false, string.Format(Web.Language.Language.getKeyValue("上传的压缩包内的图片大小大于"), fun.ByteSize(FileSize.ToString())), true);
                }
                else
                {
                    VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("错误：没有文件要添加。"));
                }
            }
            else
            {
                VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("错误：没有要解压的文件。"));
            }

            Response.End();
        }

        private static bool IsUnderDirectory(string baseDir, string path)
        {
            try
            {
                string root = System.IO.Path.GetFullPath(baseDir);
                if (!root.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                {
                    root += System.IO.Path.DirectorySeparatorChar;
                }
                string full = System.IO.Path.GetFullPath(path);
                return full.Length > root.Length && full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
