/*
 * Installs an upgrade from an uploaded zip. Without action=zip, the page writes a script that
 * opens an upload dialog limited to zip files. With action=zip, it resolves FileUrl to a real
 * path, runs the upgrade from that file and reports the outcome.
 */
using System;
using System.IO;
using System.Web;
using System.Web.SessionState;
using Base.Fun;
using Base.IO;
using Web.BLL.Admin.System;
using Web.Install;
using Web.Model.Admin.System;
using Web.UI;
using Web.UI.Admin.System;
using System.Data.SqlClient;
using VelbeVio.Window;
using Web.UI.Admin.Manager;
namespace Web.Install.UpdatePage
{
    public class WebInstall : Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string action = Fetch.getpost("action");
            if (action.Equals("zip"))
            {
                string fileurl = Fetch.getpost("FileUrl");
                // An empty FileUrl, or a path with no file behind it, writes nothing before the
                // response ends.
                if (fileurl.Length > 0)
                {
                    string filepath = Management.RealDirectory(fileurl);
                    if (Base.IO.File.isexist(filepath))
                    {
                        string mess = "";
                        if (Web.Install.Update.Upgrade("VelbeVio", filepath, ref mess))
                        {
                            WindowsReturn.WindowsReturnAlert(true, "升级成功，正在重新启动后台，请稍候......", true);
                            // After a successful upgrade, the top window reloads after three
                            // seconds so the whole back end is loaded again.
                            Response.Write("<script type=\"text/javascript\">setTimeout(function(){top.location.reload();},3000);</script>");
                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert(mess);
                        }
                    }
                }
            }
            else
            {
                Response.Write("<script type=\"text/javascript\">UploadFile('WebInstall','|zip|',null,1,null,'上传压缩包更新');</script>");
            }
            Response.End();
        }
    }
}
