/*
 * Drives a stepwise import of an uploaded template package into a directory under Template/.
 * TemFile is the uploaded file's path, joined to the site's real directory. DirName is the target
 * folder, defaulting to a yyyyMMddHHmmss timestamp. Step "two" runs WriteShortNameOne and keeps
 * its HTML in ReturnStr for the page, or shows the error text instead. Step "three" runs
 * WriteShortNameTwo only when returnjx is "1", then regenerates the Mdb JS and reloads the flex1
 * grid. A file with no action ends with the no-upload alert; without a file, the page renders with
 * these defaults.
 */
using System;
using Base.Fun;
using Web.UI;
using VelbeVio.Window;
using Web.Language;
using Web.BLL.Admin.Tem;
using Web.UI.Html;
using Web.UI.Admin.Tem;
using VelbeVio.Window.List.Grid;

namespace VelbeVio.Admin.Tem.Class
{
    /// <summary>
    /// Operate_Import
    /// </summary>
    public class Operate_Import:Permissions
    {
        protected string action = "";
         protected string TemFile= "";
        protected string DirName = "";
        protected string ReturnStr = "";
        /// <summary>
        /// Page_Load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            var SavePath = Management.RealDirectory("Template/");
            TemFile = Fetch.getpost("TemFile");
            DirName = Fetch.getpost("DirName");
            if (DirName.Length == 0)
            {
                // A new timestamp is made on each request unless DirName is posted, so later steps
                // must send back the name used in step two.
                DirName = DateTime.Now.ToString("yyyyMMddHHmmss");
            }
            if (TemFile.Length > 0)
            {
                if (action.Length > 0)
                {
                    if (action.Equals("two"))
                    {
                        var Html=new HtmlImports();
                        string errStr = "";
                        // errStr is filled by reference; a non-empty value replaces the preview
                        // HTML with the error inside a left-aligned paragraph.
                        ReturnStr = Html.WriteShortNameOne(Management.RealDirectory() + TemFile, SavePath + DirName, ref errStr);
                        if (!string.IsNullOrEmpty(errStr))
                        {
                            ReturnStr = "<p style=\"text-align:left;\">" + errStr + "</p>";
                        }
                    }
                    else if (action.Equals("three"))
                    {
                        string returnjx = Fetch.getpost("returnjx");
                        // Any value other than "1" ends with an alert telling the user to check
                        // the items marked in red.
                        if (returnjx.Equals("1"))
                        {
                            var HTmlimp = new HtmlImports();
                            if (HTmlimp.WriteShortNameTwo(Management.RealDirectory() + TemFile, SavePath + DirName))
                            {
                                var bll = new Web.UI.Admin.Tem.Mdb();
                                // JS generation runs only after WriteShortNameTwo reports success.
                                bll.CreateJS();
                                WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("成功，模块导入成功。"));
                                Response.Write(GridReload.flexReload("flex1",true));
                            }
                            else
                            {
                                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误，导入失败。"));
                            }
                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误，请检查红色标识。"));
                        }
                        Response.End();
                        return;
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：未上传模板文件。"));
                    Response.End();
                }
            }
        }
    }
}
