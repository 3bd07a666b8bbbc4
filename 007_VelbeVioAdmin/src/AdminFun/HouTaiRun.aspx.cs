/*
 * Shows and stops background generation tasks, each stored as a file in the RunFile folder under
 * Management.RealDirectory(). The class derives from Page, so it checks fun.IsSelfRefer and the
 * login itself, and it acts only when the site has IsCreateHtml 1 and IsConsole 1. A stop request
 * deletes one task file, first killing its process when the name carries a process number, and
 * writes 1 for the client callback. Otherwise it renders running tasks and then waiting .txt tasks
 * into str, each with a stop link for its owner or a super admin.
 */
using System;
using System.Collections.Generic;
using Base.Fun;
using Web.UI.Admin.Manager;
using Web.Language;
using Web.Model.Admin.System;
using Web.UI.Admin.System;
using System.Text;
using Base.Web;
using Web.UI.Admin.Content;
using Web.Model.Admin.Content;
using VelbeVio.Window;
using Base.IO;
using Base.Process;

namespace VelbeVio.Admin.AdminFun
{
    public partial class HouTaiRun : System.Web.UI.Page
    {
        /// <summary>
        /// Collects the task HTML; it stays empty when the site settings fail the console checks.
        /// </summary>
        protected StringBuilder str = new StringBuilder();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Requests for which fun.IsSelfRefer is false end with no output.
            if (!fun.IsSelfRefer())
            {
                Response.End();
                return;
            }

            if (!Users.CheckLogin())
            {
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：未登录。"));
                return;
            }
            Web.Model.Admin.System.SiteInfo SiteMessage = new Web.UI.Admin.System.SiteInfo().GetInfo();
            // IsCreateHtml is compared as a number and IsConsole as a string; when IsCreateHtml is
            // not 1, nothing is written and str stays empty.
            if (SiteMessage.IsCreateHtml.Equals(1))
            {
                if (SiteMessage.IsConsole.Equals("1"))
                {
                    string UserID = "";
                    string FileContent = "";

                    string action = Fetch.getpost("action");
                    bool SuperAdmin = Users.UserSuperAdmin();
                    string NowUserID = Users.GetUserInfo().UserID;
                    string Path = Management.RealDirectory();
                    if (action.Equals("stop"))
                    {
                        string FileName = Server.UrlDecode(Fetch.getpost("FileName"));
                        // The file name must be a bare name (no /, \, : or ..) of an existing file
                        // in RunFile/. A missing file is treated as a finished task and still
                        // answers 1, so the client drops the entry in both cases.
                        if (FileName.IndexOfAny(new char[] { '/', '\\', ':' }) < 0 && !FileName.Contains("..") && Base.IO.File.isexist(Path + "RunFile/" + FileName))
                        {
                            // Task files carry their owner as a bracketed prefix: [12]... gives
                            // UserID 12, and names without it leave UserID empty.
                            if (FileName.StartsWith("[") && FileName.Contains("]"))
                            {
                                UserID = FileName.Substring(1, FileName.IndexOf("]") - 1);
                            }
                            if (SuperAdmin || UserID.Equals(NowUserID))
                            {
                                //存在
                                string riv = "";
                                // The process number is the text between the first _ and the
                                // following dot. For [12]gen_3456.txt it is 3456, which is killed
                                // before Arti.RunNewConSole(Path) runs; a name without a numeric
                                // part counts as a waiting task.
                                if (FileName.Contains("_"))
                                {
                                    string temp = FileName.Split('_')[1];
                                    riv = temp.Split('.')[0];
                                }
                                if (fun.pnumeric(riv))
                                {
                                    //正在运行的生成任务
                                    ProcessFun.Kill(int.Parse(riv));
                                    Web.UI.Admin.Arti.RunNewConSole(Path);
                                    WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("已经成功结束正在执行的生成任务。"));
                                }
                                else
                                {
                                    //等待中的任务
                                    WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("已经成功结束等待生成任务。"));
                                }
                                // The task file is deleted in both cases, and 1 tells the stop
                                // link's callback to remove the task's fieldset.
                                Base.IO.File.DelFileNoDir(Path + "RunFile/" + FileName);
                                Response.Write("1");
                            }
                            else
                            {
                                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：权限不够。"));
                            }
                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("后台任务已经运行完成。"));
                            Response.Write("1");
                        }
                        Response.End();
                        return;
                    }

                    // Running tasks come from Arti.RemoveRunFileOotRun(Path) as file names under
                    // RunFile/; files with empty content are skipped.
                    List<string> FileNameList = Web.UI.Admin.Arti.RemoveRunFileOotRun(Path);
                    string cname = "";
                    string action_name = "";
                    string actionState = "";
                    // ss numbers the fieldsets across both loops, giving unique HouTai_n ids for
                    // the stop callback to remove.
                    int ss = 0;
                    if (FileNameList.Count > 0)
                    {
                        foreach (string file_name in FileNameList)
                        {
                            ss++;
                            FileContent = Base.IO.File.ReadFile(Path + "RunFile/" + file_name);
                            if (FileContent.Length > 0)
                            {
                                if (file_name.StartsWith("[") && file_name.Contains("]"))
                                {
                                    UserID = file_name.Substring(1, file_name.IndexOf("]") - 1);
                                }
                                // CreateArti.ActionName parses the task content, returning the
                                // title shown in the legend and setting actionState, which is
                                // shown below it.
                                cname = Web.UI.Admin.CreateArti.ActionName(FileContent, ref action_name, ref actionState);
                                str.Append("<fieldset style=\"padding:5px;margin:5px;text-align:left;\" id=\"HouTai_" + ss + "\">");
                                // Numeric owner ids are shown by user name; anything else is
                                // labelled as the system.
                                str.Append("<legend><font color=\"blue\">" + Language.getKeyValue("执行") + "：</font>[" +
                                    (fun.pnumeric(UserID) ? Users.GetuName(UserID) : "<font color=\"red\">" + Language.getKeyValue("系统") + "</font>") + "]" + cname + "</legend>");
                                str.Append("<div>" + actionState + "</div>");
                                // Splitting on both \r and \n with empty entries removed yields
                                // the non-blank lines. The last line is shown only when there is
                                // more than one line and it does not contain action.
                                string[] temp_str = FileContent.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                                str.Append("<div>");
                                if (SuperAdmin || UserID.Equals(NowUserID))
                                {
                                    // The stop link posts action=stop with the URL-encoded file
                                    // name back to this page.
                                    str.Append("<span style=\"float:right;\"><a href=\"\" onclick=\"AjaxFun('AdminFun/HouTaiRun.aspx','action=stop&FileName=" + Server.UrlEncode(file_name) + "','" + Language.getKeyValue("正在结束线程，请稍候...") + "',function(html){if(html=='1'){$('#HouTai_" + ss + "').remove();};});return false;\">" + (Language.getKeyValue("结束")) + "</a></span>");
                                }
                                if (temp_str.Length > 1)
                                {
                                    if (!temp_str[temp_str.Length - 1].Contains("action"))
                                    {
                                        str.Append(temp_str[temp_str.Length - 1]);
                                    }
                                }
                                str.Append("</div></fieldset>");
                            }
                        }
                    }
                    // Waiting tasks are the .txt files that Dir.ReadDirFile lists in RunFile/.
                    // They get the same legend and stop link but no content line.
                    FileNameList = Base.IO.Dir.ReadDirFile(Path + "RunFile/", "*.txt");
                    if (FileNameList.Count > 0)
                    {
                        foreach (string file_name in FileNameList)
                        {
                            ss++;
                            FileContent = Base.IO.File.ReadFile(Path + "RunFile/" + file_name);
                            if (FileContent.Length > 0)
                            {
                                if (file_name.StartsWith("[") && file_name.Contains("]"))
                                {
                                    UserID = file_name.Substring(1, file_name.IndexOf("]") - 1);
                                }
                                cname = Web.UI.Admin.CreateArti.ActionName(FileContent, ref action_name, ref actionState);
                                str.Append("<fieldset style=\"padding:5px;margin:5px;text-align:left;\" id=\"HouTai_" + ss + "\">");
                                str.Append("<legend><font color=\"blue\">" + Language.getKeyValue("等待") + "：</font>[" +
                                    (fun.pnumeric(UserID) ? Users.GetuName(UserID) : "<font color=\"red\">" + Language.getKeyValue("系统") + "</font>") + "]" + cname + "</legend>");
                                str.Append("<div>" + actionState + "</div>");
                                str.Append("<div>");
                                if (SuperAdmin || UserID.Equals(NowUserID))
                                {
                                    str.Append("<span style=\"float:right;\"><a href=\"\" onclick=\"AjaxFun('AdminFun/HouTaiRun.aspx','action=stop&FileName=" + Server.UrlEncode(file_name) + "','" + Language.getKeyValue("正在结束线程，请稍候...") + "',function(html){if(html=='1'){$('#HouTai_" + ss + "').remove();};});return false;\">" + (Language.getKeyValue("结束")) + "</a></span>");
                                }
                                str.Append("</fieldset>");
                            }
                        }
                    }
                    // When no tasks were rendered, a placeholder message is shown instead.
                    if (str.Length == 0)
                    {
                        str.Append("<div><br/><br/>" + Language.getKeyValue("暂无后台生成任务列表") + "</div>");
                    }
                }
                else
                {
                    // When console generation is off, the page alerts and ends.
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：非控制台生成，不需要查看。"));
                    Response.End();
                }
            }
        }
    }
}
