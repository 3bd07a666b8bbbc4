/*
 * Runs a staged restore driven by action. "one" calls WebFileReduction for the chosen file and,
 * when it returns true, emits a script that opens the next stage. "two" lists the .bak and then
 * the .zip files under ~/DbBack/ as radio buttons, all sharing the name MdbName, and appends them
 * to str. "three" passes the chosen name to WebFileReduction_2 and alerts the result. Stages "one"
 * and "three" end the response; stage "two" leaves str for the page.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Base;
using Base.Fun;
using VelbeVio.Window;
using Web.UI.Admin.Manager;
using Web.UI;
using Base.IO;
using Web.UI.Admin.System;
using Web.Model.Admin.System;
using Web.UI.Admin.NoTable;
using Web.Language;

namespace VelbeVio.Admin.Sys.WebFile
{
    public partial class Modi_Reduction : Permissions
    {
        protected string action = "";
        protected StringBuilder str = new StringBuilder(); 
        protected void Page_Load(object sender, System.EventArgs e)
        {
            action = Fetch.getpost("action");

            if (action == "one")
            {
                // 得到数据
                string fileName = Fetch.getpost("WebFile");
                // An empty WebFile value skips the restore and shows a no-file alert.
                if (fileName.Length > 0) {
                    Server.ScriptTimeout = 9000000;
                    //得到服务器的物理路径
                    if (Web.UI.Admin.NoTable.WebFile.WebFileReduction(fileName)) {
                        // The emitted script calls CreateWindow with the action=two page and the
                        // action=three page. This is how the client moves from stage one to stage
                        // two.
                        Response.Write("<script type=\"text/javascript\">CreateWindow('System/WebFile/Modi_Reduction.aspx?action=two', '第二步：选择要还原的数据库【共二步】', 'System/WebFile/Modi_Reduction.aspx?action=three', 500, 300, 'WebFileListReduction');</script>");
                    } else {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("还原失败！"));
                    }
                }else {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("文件没有选择。"));
                }
                Response.End();
            }else if (action.Equals("two")) {


                List<FileMessage> ls = new List<FileMessage>();
                // ReadDirFileArray returns the matching files. If the list is empty, no heading is
                // written for that group.
                ls = Base.IO.Dir.ReadDirFileArray("~/DbBack/", "*.bak");
                if (ls.Count > 0)
                {
                    str.Append("<p><h3>" + Language.getKeyValue("还原数据库文件，Web和数据库同一服务器才能还原。") + "</h3></p>");
                    int i = 0;
                    foreach (FileMessage fm in ls)
                    {
                        // Any "Z" in LastWriteTime is removed before display. The file name is
                        // URL-encoded in the value but shown raw in the label. Ids use MdbName_i
                        // here and MdbName_1_i for zip files, so labels in the two groups never
                        // share an id.
                        str.Append("<p><span style=\"float:right;\">" + fm.LastWriteTime.Replace("Z", "") + "</span><input type=\"radio\" name=\"MdbName\" " + (i == 0 ? "checked" : "") + " id=\"MdbName_" + i.ToString() + "\" value=\"" + Server.UrlEncode(fm.Name) + "\" /><label for=\"MdbName_" + i.ToString() + "\">" + fm.Name + "</label></p>");
                        i += 1;
                    }
                }

                ls = Base.IO.Dir.ReadDirFileArray("~/DbBack/", "*.zip");
                if (ls.Count > 0)
                {
                    str.Append("<p><h3>" + Language.getKeyValue("还原系统备份文件") + "</h3></p>");
                    int i = 0;
                    foreach (FileMessage fm in ls)
                    {
                        str.Append("<p><span style=\"float:right;\">" + fm.LastWriteTime.Replace("Z", "") + "</span><input type=\"radio\" name=\"MdbName\" " + (i == 0 ? "checked" : "") + " id=\"MdbName_1_" + i.ToString() + "\" value=\"" + Server.UrlEncode(fm.Name) + "\" /><label for=\"MdbName_1_" + i.ToString() + "\">" + fm.Name + "</label></p>");
                        i += 1;
                    }
                }
            }else if (action.Equals("three")) {
                string databasename = Fetch.getpost("MdbName");
                // An empty MdbName ends the response with no message.
                if (databasename.Length > 0) {
                    if (Web.UI.Admin.NoTable.WebFile.WebFileReduction_2(databasename)) {
                        WindowsReturn.WindowsReturnAlert(true,Language.getKeyValue("网站文件还原成功，可刷新后台查看。"),true);
                    }else {
                        // A false result from the second stage still reports the web files as
                        // restored, because stage one already succeeded. Only the database step is
                        // reported as failed.
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("网站文件还原成功，数据库还原失败，你可以去数据库管理中继续还原。"));
                    }
                }
                Response.End();
            }
        }
    }
}
