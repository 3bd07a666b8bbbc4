/*
 * Builds and serves the Template.zip export for one template class, read from the site's Template
 * folder under the directory named by the class's Path. With action "down" the zip is sent to the
 * browser as a download. Otherwise, if the zip already exists and action is not "create", the page
 * writes a script that calls TemExportFile(id) and stops. In the remaining cases the old zip is
 * deleted and HtmlExport.ReadSortName(id) is called. The page then alerts success and points the
 * browser back to itself with action=down.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using Base.Fun;
using Web.Language;
using Base.IO;
using Base.NetFramework40;
using Web.UI.Html;
using Web.UI.Admin.Tem;
using Web.Model.Admin.System;
using Web.Model.Admin.Tem;
using Web.BLL.Admin.Tem;
using Web.UI.Admin.System;
using VelbeVio.Window;

namespace VelbeVio.Admin.Tem.List
{
    public partial class Operate_Export : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string action = Fetch.getpost("action");
            string id = Fetch.getpost("id");
            if (fun.pnumeric(id))
            {
                Web.UI.Admin.Tem.Class _Class = new Web.UI.Admin.Tem.Class();
                Web.Model.Admin.Tem.Class cla = _Class.View(id);
                if (cla != null)
                {
                    // For example, a class whose Path is "Blue" resolves to RealDirectory() +
                    // "Template/Blue/Template.zip".
                    string filepath = Management.RealDirectory() + "Template/" + cla.Path + "/Template.zip";
                    if (action.Equals("down"))
                    {
                        File.DownFile(filepath, cla.Title + "_模板", false);
                    }
                    else
                    {
                        // Response.End here stops the request, so the delete and rebuild below run
                        // only when the zip is absent or action is "create".
                        if (File.isexist(filepath) && !action.Equals("create"))
                        {
                            Response.Write("<script type=\"text/javascript\">TemExportFile(" + id + ");</script>");
                            Response.End();
                        }

                        File.DelFileNoDir(filepath);

                        HtmlExport Export = new HtmlExport();
                        filepath = Export.ReadSortName(id);

                        WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("成功：模板导出生成成功。"));
                        // The download address reuses this page with action=down, which takes the
                        // first branch and sends the zip to the browser.
                        VelbeVio.Window.DownFile.DownUrlFileName("Tem/List/Operate_Export.aspx?action=down&id=" + id);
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
