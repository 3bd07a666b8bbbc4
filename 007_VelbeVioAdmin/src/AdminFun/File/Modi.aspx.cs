/*
 * Loads or saves the text of one site file for the admin editor. FileName is mapped by
 * Web.UI.File.FilePath, must not contain :// or .. or start with //, and must exist under
 * Management.RealDirectory(), and only the listed text extensions are accepted. With action save,
 * the URL-decoded posted content is written and logged; otherwise the file is read into
 * FileContent for the page.
 */
using System;
using System.Linq;
using Base.Fun;
using VelbeVio.Window;
using Web.Language;
using Web.UI.Admin.Tem;
using Base.IO;
using Web.Model.Admin.Tem;
using Web.UI.Admin.Manager;
using Web.UI;

namespace VelbeVio.Admin.AdminFun.File
{
    public partial class Modi : Web.UI.Permissions
    {
        protected string FileContent = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            string FileName = Fetch.getpost("FileName");
            string action = Fetch.getpost("action");
            if (!string.IsNullOrEmpty(FileName))
            {
                FileName = Web.UI.File.FilePath(FileName);
                // A name that fails these checks falls through with FileContent empty and no
                // alert.
                if (!FileName.Contains("://") && !FileName.StartsWith("//") && !FileName.Contains(".."))
                {
                    string RealDirPath = Management.RealDirectory();
                    if (!Base.IO.File.isexist(RealDirPath + FileName))
                    {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                        Response.End();
                    }
                    else
                    {
                        string FileType = Base.IO.File.FileExt(FileName);
                        // The extension is trimmed of any dot and given one back, so FileExt
                        // results with or without a dot both compare against the list.
                        if (new[] { ".txt", ".js", ".xml", ".css", ".html", ".htm", ".json" }.Contains("." + FileType.TrimStart('.')))
                        {
                            if (action.Equals("save"))
                            {
                                //保存文件
                                FileContent = Server.UrlDecode(Fetch.post("FileContent"));
                                // createfile receives the mapped FileName, not the physical path
                                // used for the existence check and the read.
                                Web.UI.File.createfile(FileContent, FileName);
                                Base.Log.Log.Add(Base.Log.LogType.Save, "文件内容修改");
                                WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("成功：修改文件内容成功。"));
                                Response.End();
                            }
                            else
                            {
                                //读取文件
                                FileContent = Base.Fun.fun.ReplaceHtmlStartEnd(Base.IO.File.ReadFile(RealDirPath + FileName));
                            }
                        }
                        else
                        {
                           WindowsReturn.WindowsReturnAlert(false, Language.getKeyValue("错误：只能修改txt,js,xml,css,html,htm,json文件格式。"), true);
                           Response.End();
                        }
                    }
                }
            }
            else
            {
                // A missing FileName ends with the parameter-error alert.
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                Response.End();
            }
        }
    }
}
