/*
 * Handles the upgrade check for logged-in POST requests from the same site. A posted SyContent is
 * rendered against the current version and shown in an alert. Otherwise, if the post-upgrade
 * Install.aspx still exists, the page either starts the tidy-up script or deletes the leftover
 * file. Only when no such file exists does it query for a new version with Live. The tidy-up
 * script loads install.aspx and then calls Update.aspx with action=install, which deletes the
 * file, so the tidy-up runs once.
 */
using System;
using System.Web;
using Web.Install;
using Base.Fun;
using Web.Model.Admin.System;
using Web.BLL.Admin.System;
using Web.UI;
using Base.IO;
using VelbeVio.Window;
using Web.UI.Admin.System;
using Web.UI.Admin.Manager;
namespace Web.Install.UpdatePage
{
    public class Version : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Requests that are not referred from this site, or not sent by POST, get an empty
            // response.
            if (!Base.Fun.fun.IsSelfRefer() || !Base.Fun.fun.ispost())
            {
                Response.End();
            }
            else if (!Users.CheckLogin())
            {
                WindowsReturn.WindowsReturnAlert();
            }
            else
            {
                string content = Fetch.getpost("SyContent");
                if (!String.IsNullOrEmpty(content))
                {
                    string oldversion = Web.Install.Update.GetVersion();
                    // Without a known current version, nothing is written for SyContent.
                    if (!String.IsNullOrEmpty(oldversion))
                    {
                        string str = Web.Install.Update.LiveContent(content, oldversion, false);
                        WindowsReturn.WindowsReturnAlert(true, JScript.htmltojavascriptNoS(str), true, true);
                    }
                }
                else
                {
                    string isUpload = Base.Fun.Management.RealManagementDirectory() + "System/Update/Install.aspx";
                    //如果存在升级后的整理文件
                    if (Base.IO.File.isexist(isUpload))
                    {
                        Web.Model.Admin.System.SiteInfo siteinfo = new Web.UI.Admin.System.SiteInfo().GetInfo();
                        // The tidy-up script is written only when VerSion and OldVerSion differ;
                        // when they match, the file is deleted instead.
                        if (!siteinfo.VerSion.Equals(siteinfo.OldVerSion))
                        {
                            //整理网站文件
                            Response.Write("<script type=\"text/javascript\">UploadFileMess = LoadWarting(\"\", \"正在进行升级后的网站数据整理工作，请稍候......\",null,null,null,null,null,400,60); AjaxFun('System/Update/install.aspx', '', '', function(){setTimeout(function() {  AjaxFun('System/Update/Update.aspx','action=install');UploadFileMess.close();UploadFileMess=null;},1500);});</script>");
                        }
                        else
                        {
                            Base.IO.File.DelFile(isUpload);
                        }
                    }
                    else
                    {
                        string mess = "";
                        string str = Web.Install.Update.Live("VelbeVio", ref mess);
                        if (str.Length > 0)
                        {
                            // A result starting with $.getScript is written as raw script, and any
                            // other text is shown in an alert.
                            if (str.StartsWith("$.getScript"))
                            {
                                Response.Write("<script type=\"text/javascript\">" + str + "</script>");
                            }
                            else
                            {
                                VelbeVio.Window.WindowsReturn.WindowsReturnAlert(true, JScript.htmltojavascriptNoS(str), true, true);
                            }
                        }
                        else if (mess.Length > 0)
                        {
                            // An empty result that comes with a message is shown as a failure
                            // alert; when both are empty, no alert is shown.
                            VelbeVio.Window.WindowsReturn.WindowsReturnAlert(false, JScript.htmltojavascriptNoS(mess), true, true);
                        }
                    }

                }
            }
            Response.Write("     ");
            Response.End();
        }
    }
}
