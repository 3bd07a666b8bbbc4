/*
 * Saves a new stylesheet into a template class's directory. A numeric ClassID is required on every
 * request. On save, the posted content is written as <Title>.css under /Template/<class path>/. If
 * that leaves exactly one .css file there, it becomes the class default: its name is written to
 * default.yq, and the class CSS, the CSS time and the list CSS are regenerated. The response then
 * alerts success and reloads the flex1Css grid.
 */
using System;
using Base.Fun;
using Web.UI;
using VelbeVio.Window;
using Base.IO;
using Web.Language;
using Web.UI.Admin.Tem;

namespace VelbeVio.Admin.Tem.Class
{
    /// <summary>
    /// Add_Css
    /// </summary>
    public class Add_Css : Permissions
    {
        protected string action = "";
        protected string ClassID;
        /// <summary>
        /// Page_Load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            ClassID = Fetch.getpost("ClassID");
            if (fun.pnumeric(ClassID))
            {
                //添加
                if (action.Equals("save"))
                {
                    string csscontent = Fetch.post("csscontent");
                    string FileName = Fetch.post("Title");
                    // Whitespace-only content is rejected before any lookup or file write.
                    if (string.IsNullOrEmpty(csscontent.Trim()))
                    {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：样式内容没有填写。"));
                        Response.End();
                        return;
                    }
                    var BllClass = new Web.UI.Admin.Tem.Class();
                    var Class =BllClass.View(ClassID);
                    if (Class!=null)
                    {
                        string Path = Class.Path;
                        // The posted title goes through FileNameSpecial before it becomes part of
                        // the file path.
                        FileName = Base.IO.File.FileNameSpecial(FileName);
                        string realpath = Management.RealDirectory("/Template/" + Path + "/");
                        Base.IO.File.createfile(csscontent, realpath + FileName + ".css");
                        // A count of 1 means the file just written is the only stylesheet, so a
                        // class's first CSS becomes its default; later additions leave default.yq
                        // unchanged.
                        if (Base.IO.Dir.ReadDirFileCount(realpath, "*.css")==1)
                        {
                            Base.IO.File.createfile(FileName, realpath + "default.yq");
                            Web.UI.Admin.Tem.Class.CreateClassCss(csscontent, Path);
                            Web.UI.Admin.Tem.Class.ModiCssTime(ClassID);
                            Web.UI.Admin.Tem.List.CreateCss("4", ClassID);
                        }
                        //返回
                        WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("模板全局Css样式添加成功。"));
                        Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("flex1Css",true));
                        Response.End();
                        return;
                    }
                    // Reached when View finds no class for the ClassID.
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                    Response.End();
                    return;
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                Response.End();
            }
        }
    }
}
