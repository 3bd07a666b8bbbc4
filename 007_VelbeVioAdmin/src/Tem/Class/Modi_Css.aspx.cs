/*
 * Edits an existing stylesheet of a template class and can rename it. ClassID must be numeric and
 * FileName non-empty and free of path characters. The class must have a non-empty path, and
 * <FileName>.css must exist under /Template/<path>/; any failure ends with the same parameter
 * alert. Without the save action, the file content and name are loaded for the form. On save, the
 * content is written as <Title>.css, the old file is removed on a rename, default.yq follows a
 * rename of the default file, the class CSS is rebuilt when the edited file is the default, and a
 * log entry records the change.
 */
using System;
using Base.Fun;
using Web.UI;
using VelbeVio.Window;
using Base.IO;
using Web.Language;
using Web.BLL;
using Web.UI.Admin.Tem;

namespace VelbeVio.Admin.Tem.Class
{
    /// <summary>
    /// Modi_Css
    /// </summary>
    public class Modi_Css : Permissions
    {
        protected string action = "";
        protected string csscontent= "";
        protected string ClassID;
        protected string FileName="";
        protected string Title = "";
        /// <summary>
        /// Page_Load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action"); 
             ClassID = Fetch.getpost("ClassID");
            FileName = Fetch.getpost("FileName");
            // IsFileName keeps separators and drive colons out of the name before it is joined
            // into file paths.
            if (fun.pnumeric(ClassID)&&!string.IsNullOrEmpty(FileName)&&IsFileName(FileName))
            {
                    var BllClass = new Web.UI.Admin.Tem.Class();
                    var Class =BllClass.View(ClassID);
                    if (Class!=null)
                    {
                        string Path = Class.Path;
                        if (Path.Length > 0)
                        {
                            string realpath = Management.RealDirectory("/Template/" + Path + "/");
                            if (Base.IO.File.isexist(realpath + FileName + ".css"))
                            {
                                //添加
                                if (action.Equals("save"))
                                {
                                    csscontent = Fetch.post("csscontent");
                                    Title = Fetch.post("Title");
                                    if (string.IsNullOrEmpty(csscontent.Trim()))
                                    {
                                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：样式内容没有填写。"));
                                        Response.End();
                                        return;
                                    }
                                    // The new name must pass the same character rule as FileName
                                    // before it is used in a path.
                                    if (!IsFileName(Title))
                                    {
                                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                                        Response.End();
                                        return;
                                    }
                                    // On a rename, a file already using the new name ends the
                                    // request; otherwise the old file is deleted, and the content
                                    // is written under the new name below.
                                    if (!Title.Equals(FileName))
                                    {
                                        if (Base.IO.File.isexist(realpath + Title + ".css"))
                                        {
                                            WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：名称已经存在。"));
                                            Response.End();
                                        }
                                        Base.IO.File.DelFileNoDir(realpath + FileName + ".css");
                                    }
                                    // With an unchanged name, this overwrites the existing file in
                                    // place.
                                    Base.IO.File.createfile(csscontent, realpath + Title + ".css");
                                    string df = Base.IO.File.ReadFile(realpath + "default.yq");
                                    // Rebuilds the class CSS when default.yq is empty and this is
                                    // the only stylesheet, or when the edited file was the
                                    // default. Example: default.yq holds "blue", FileName is
                                    // "blue" and Title is "navy"; default.yq becomes "navy" and
                                    // the class CSS is rebuilt from the posted content.
                                    if ((string.IsNullOrEmpty(df) && Base.IO.Dir.ReadDirFileCount(realpath, "*.css") == 1) || df.Equals(FileName))
                                    {
                                        // Rewritten only on a rename; with the same name,
                                        // default.yq already points at this file.
                                        if (!FileName.Equals(Title))
                                        {
                                            Base.IO.File.createfile(Title, realpath + "default.yq");
                                        }
                                        Web.UI.Admin.Tem.Class.CreateClassCss(csscontent, Path);
                                    }
                                    // The log entry records the class id under the prefixed class
                                    // table name.
                                    Base.Log.Log.Add(Base.Log.LogType.Manage, TablePrefix.GetTableName("Tem_Tem_Class"), "ClassCss=" + ClassID);
                                    //返回
                                    WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("模板全局Css样式保存成功。"));
                                    Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("flex1Css", true));
                                    Response.End();
                                    return;
                                }
                                // Non-save requests load the current content into the editor
                                // field.
                                csscontent = Base.IO.File.ReadFile(Management.RealDirectory("Template/" + Path + "/" + FileName + ".css"));
                                // Only the part before the first dot is kept, so "main.v2" gives
                                // "main".
                                Title = FileName.Split('.')[0];
                                return;
                            }
                            WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                            Response.End();
                            return;
                        }
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                        Response.End();
                        return;
                    }
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                    Response.End();
                    return;
            }
            WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
            Response.End();
        }

        /// <summary>
        /// Returns false for any name containing '/', '\' or ':'; every other string passes,
        /// including an empty one.
        /// </summary>
        private static bool IsFileName(string name)
        {
            return name.IndexOfAny(new[] { '/', '\\', ':' }) < 0;
        }
    }
}
