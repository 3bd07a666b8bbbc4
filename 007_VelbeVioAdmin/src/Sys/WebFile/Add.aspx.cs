/*
 * Starts a backup of the selected site directories. With action "save", WebBak is tried first. If
 * it returns false, the script timeout is raised and WebBakWeb runs inside the request, and the
 * alert says which route worked or that both failed. An empty DirList only alerts. Without "save",
 * the selectable directory list is loaded for the page.
 */
using System;
using System.Web;
using Base.Fun;
using VelbeVio.Window;
using Web.UI.Admin.Manager;
using Web.UI;
using Web.UI.Admin.NoTable;
using Web.Language;

namespace VelbeVio.Admin.Sys.WebFile
{
    public partial class Add : Permissions
    {
        protected string action = "";
        protected string DirList = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            if (action.Equals("save")) {
                DirList = Fetch.getpost("DirList");
                if (!string.IsNullOrEmpty(DirList)) {
                    if (Web.UI.Admin.NoTable.WebFile.WebBak(DirList, Management.RealDirectory(), true))
                    {
                        WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("备份工作已经完成，重新进入此管理即可看到备份的文件。"), true);
                    }else {
                        // ScriptTimeout is in seconds. 9000000 keeps the in-request fallback
                        // backup from being cut off by the usual request timeout.
                        Server.ScriptTimeout = 9000000;
                        if (Web.UI.Admin.NoTable.WebFile.WebBakWeb(DirList, Management.RealDirectory())) {
                            WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("使用WEB方式备份成功，重新进入此管理即可看到备份的文件；但自动备份是使用的控制台程序，所以不能自动备份。"), true);
                        }else {
                            WindowsReturn.WindowsReturnAlert(false, Language.getKeyValue("备份失败，可能是服务器存在限制，没有备份成功。"), true);
                        }
                    }
                }else {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("请选择一个要备份的资源文件。"));
                }
                Response.End();
                return;
            }
            DirList = Web.UI.Admin.NoTable.WebFile.ReadVelbeVioDir("");
        }
    }
}
