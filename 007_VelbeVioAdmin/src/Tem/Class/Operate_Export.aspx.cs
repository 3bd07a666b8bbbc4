/*
 * Exports a template class to Template.zip in its template directory. If the zip already exists
 * and action is not "create", the response only emits a script calling TemExportFile with the id.
 * Otherwise, any old zip is removed, HtmlExport.ReadSortName is called with the id, and the
 * response alerts success and directs the browser to Operate_Down.aspx to fetch the file. A bad id
 * or missing class gets an alert.
 */
using System;
using Base.Fun;
using Web.UI;
using VelbeVio.Window;
using Web.Language;
using Web.BLL.Admin.Tem;
using Web.UI.Html;
using Web.UI.Admin.Tem;
using Base.IO;

namespace VelbeVio.Admin.Tem.Class
{
    /// <summary>
    /// Operate_export
    /// </summary>
    public class Operate_Export : Permissions
    {
        /// <summary>
        /// Page_Load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            string action = Fetch.getpost("action");
            string id = Fetch.getpost("id");
            if (fun.pnumeric(id))
            {
                var bll=new Web.UI.Admin.Tem.Class();
                var model =bll.View(id);
                if (model!=null)
                {
                    string name = Management.RealDirectory() + "Template/" + model.Path + "/Template.zip";
                    // action "create" forces the zip to be regenerated even when one is present.
                    if (Base.IO.File.isexist(name) && !action.Equals("create"))
                    {
                         Response.Write("<script type=\"text/javascript\">TemExportFile(" + id + ");</script>");
                        Response.End();
                    }
                    else
                    {
                        // The old zip is removed before ReadSortName runs, so Operate_Down does
                        // not serve it afterwards.
                        Base.IO.File.DelFileNoDir(name);
                        var model1 = new HtmlExport();
                        name=model1.ReadSortName(id);
                        WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("成功：模板导出生成成功。"));
                        Response.Write(VelbeVio.Window.DownFile.DownUrlFileName("Tem/Class/Operate_Down.aspx?id=" + id));
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("未找到相关信息。"));
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
            }
            Response.End();
        }
    }
}
