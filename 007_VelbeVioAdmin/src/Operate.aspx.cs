/*
 * Toggles the background scheduling process. If any Web.Task processes are running for the site
 * directory, they are killed and the AutoTimePlay setting is removed. Otherwise Web.Task.exe is
 * launched, and web.config records AutoTimePlay and the site's base URL. The config is saved in
 * both cases, and a script relabels the caller's button with the action now available.
 */
using System;
using System.Collections.Generic;
using System.IO;
using VelbeVio.Window;
using Web.Language;
using Web.Install;
using Web.UI;
using Base.Fun;
using Base;
using Base.Xml;
using Base.IO;
using Base.Error;
using VelbeVio.Window.List.Grid;
using Web.Model.Admin.System;
using VelbeVio.Task;
using Web.BLL.Admin.System;
using Base.Process;

public partial class Admin_System_Task_Operate : Web.UI.Permissions
{
    protected void Page_Load(object sender, EventArgs e)
    {
        List<string> runList = new List<string>();
        string dirReal = Base.Fun.Management.RealDirectory();
        // Fills runList with the IDs, as strings, of Web.Task processes running for the site
        // directory.
        ProcessFun.getRuningProcess("Web.Task", dirReal, ref runList);
       
        Base.Xml.Config config = new Base.Xml.Config(dirReal + "web.config");
        string returntxt = Language.getKeyValue("启动定时任务");
        string returnTitle = Language.getKeyValue("启动定时任务");
        if (runList.Count > 0)
        {
            config.removeElement("AutoTimePlay");
            if (runList.Count > 0)
            {
                foreach (string id in runList)
                {
                    // Each entry is parsed as a process ID; an entry that is not an integer would
                    // throw here.
                    ProcessFun.Kill(int.Parse(id));
                }
            }
            returnTitle = Language.getKeyValue("关闭定时任务");
        }
        else
        {
            //定时任务
            ProcessFun task = new ProcessFun();
            // Messages raised by ProcessFun go to the error log; this handler only serves the
            // RunExe path, not the Unix start.
            task.eventHandler += new ProcessFun.ReturnEventHandler(fun_eventHandler);
            string exe = dirReal + "bin/Web.Task.exe";
            // Mono 下由 mono 在 bin/ 中运行 .exe（插件按相对名加载）；参数中的 "\" 会被当作转义，路径改用 "/"。输出不重定向：
            // 本请求改写 web.config 后网站重启，再没有读取者，Web.Task 一输出就会出错退出
            if (Environment.OSVersion.Platform == PlatformID.Unix) System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("mono", ("\"" + exe + "\" \"" + dirReal + "\"").Replace('\\', '/')) { UseShellExecute = false, WorkingDirectory = (dirReal + "bin").Replace('\\', '/') });
            else task.RunExe(exe, dirReal);

            //系统文件启动检查操作
            config.modifyElement("AutoTimePlay", "1");
            string weburl = Server.UrlDecode(Fetch.CurrentUrl_Http);
            string[] weburlArray = weburl.Split('/');
            string webdir = Base.Fun.Management.GetDirectory();
            if (webdir.Equals("/"))
            {
                weburl = weburlArray[0] + "//" + weburlArray[2] + "/";
            }
            else
            {
                weburl = weburlArray[0] + "//" + weburlArray[2] + "/" + weburlArray[3] + "/";
            }
            config.modifyElement("AutoTimePlayUrl", weburl);
            returntxt = Language.getKeyValue("关闭定时任务");
        }
        config.saveConfigDoc();
        Web.UI.File.createfile("/Web.Config");
        WindowsReturn.WindowsReturnAlert(true,
            returnTitle + Language.getKeyValue("成功")
         );
        // returntxt names the next action: after a stop it stays the start label, after a start it
        // becomes the stop label.
        Response.Write("<script type=\"text/javascript\">$('#icon_AutoTaskbutton').val('" + returntxt + "');</script>");
        Response.End();
    }


    /// <summary>
    /// Logs each process event as key=message.
    /// </summary>
    private void fun_eventHandler(string key, string message)
    {
        Base.Error.Error.WriteError(key + "=" + message);
    }
}
