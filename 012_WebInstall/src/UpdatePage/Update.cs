/*
 * Drives a site upgrade in steps chosen by the posted action. A plain POST writes a progress
 * dialog whose hidden iframe calls this page again with action=update. The update step runs the
 * upgrade and closes that dialog, and the install step deletes the post-upgrade Install.aspx.
 * Nothing runs unless the request passes the self-referral and login checks.
 */
using System;
using System.IO;
using Base.IO;
using Web.UI;
using Web.Model.Admin.System;
using System.Xml.Serialization;
using System.Data.SqlClient;
using CmsHtml;
using System.Web.UI;

namespace Web.Install.UpdatePage
{
    public class Update : System.Web.UI.Page
    {
        private void Page_Load(object sender, EventArgs e)
        {
            if (Base.Fun.fun.IsSelfRefer() && Web.UI.Admin.Manager.Users.CheckLogin())
            {
                // The upgrade runs inside this request, so the script timeout is raised far above
                // the default to keep a long upgrade from being cut off.
                Server.ScriptTimeout = 9000000;
                string action = Base.Fun.Fetch.getpost("action");
                if (action.Equals("update"))
                {
                    string sMessages = "";
                    // On failure the returned messages go into a script for the parent window's
                    // dialog, because this step runs inside the hidden iframe.
                    if (!Web.Install.Update.Upgrade("Velbevio", ref sMessages))
                    {
                        Response.Write("<script type=\"text/javascript\">parent.LoadWarting(\"错误\", \"" + sMessages + "\", \"error\", 0, null,null,null,400,100);</script>");
                    }
                    // Runs whether or not the upgrade succeeded, closing the progress dialog that
                    // the POST branch opened.
                    Response.Write("<script type=\"text/javascript\">if(window.parent.UploadFileMess){window.parent.UploadFileMess.close();window.parent.UploadFileMess=null;}</script>");
                }
                else if (action.Equals("install"))
                {
                    string sPath = Base.Fun.Management.RealManagementDirectory() + "System/Update/Install.aspx";
                    Base.IO.File.DelFile(sPath);
                    VelbeVio.Window.WindowsReturn.WindowsReturnAlert(true, "升级整理工作已经完成，你可以使用后台功能了", true, true);
                }
                else if (Base.Fun.fun.ispost())
                {
                    Response.Write("<script type=\"text/javascript\">UploadFileMess = LoadWarting(\"\", \"<div style='width:420px;'><div style='float:right;width:160px;'><div style='text-align:left;width:160px;' align='left' id='UpdateVelbevio_View'></div></div><div style='float:left;'>升级网站程序，请稍候...<iframe src='SysTem/Update/Update.aspx?action=update&NewVerSion="
                        + Server.UrlEncode(Base.Fun.Fetch.getpost("NewVerSion")) + "&OldVerSion=" + Server.UrlEncode(Base.Fun.Fetch.getpost("OldVerSion")) + "' id='CreateAllContentSearch' name='CreateAllContentSearch' style='height:0px;width:0px;display:none;'></iframe></div></div><div style='clear:left;height:20px;width:420px;' id='Createspaceused1'>正在获取升级文件列表，根据网速情况可能需要一段时间...</div>\",null,null,null,null,null,500,60);</script>");
                    Response.Flush();
                }
            }
            // Every path ends the response here, including requests that fail the checks, so no
            // page markup follows the written scripts.
            Response.End();
        }
    }
}
