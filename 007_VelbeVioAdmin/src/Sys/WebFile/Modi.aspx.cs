/*
 * Edits the automatic backup task. With action "save" and a non-empty DirList, a task of type "1"
 * is stored. Its time field is a small XML fragment holding the encoded schedule and a delete-days
 * value. The save alert adds a script that updates the task button's label when AutoTimePlay
 * passes fun.pnumeric, and a reminder to enable timed tasks otherwise. Without "save", the type
 * "1" task is read back, its XML is parsed, and del defaults to 7.
 */
using System;
using System.Web;
using Base;
using Base.Fun;
using VelbeVio.Window;
using Web.UI.Admin.Manager;
using Web.UI;
using Web.UI.Admin.Content;
using Web.Model;
using Web.Model.Admin.System;
using Web.UI.Admin.System;
using Base.Xml;
using Web.Language;

namespace VelbeVio.Admin.Sys.WebFile
{
    public partial class Modi : Permissions
    {
        protected string action = "";
        protected string DirList = "";
        protected string del="";
        protected string timecontent = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            //--保存开始
            if (action.Equals("save")) {
                //得到数据
                DirList = Fetch.getpost("DirList");
                if (!string.IsNullOrEmpty(DirList)) {
                    timecontent = Fetch.getpost("AutoTime");
                    del = Fetch.getpost("delday");
                    Web.UI.Admin.System.AutoTask autotaskClass = new Web.UI.Admin.System.AutoTask();
                    // The schedule is URL-encoded before it is wrapped, so characters such as < or
                    // & in it become percent codes inside the XML. del is inserted as posted.
                    Web.Model.Admin.System.AutoTask modelInfo = new Web.Model.Admin.System.AutoTask("", "1", "0", DirList, "<timecontent>" + Server.UrlEncode(timecontent) + "</timecontent><del>" + del + "</del>");
                    //保存
                    autotaskClass.Update(modelInfo);
                    // The reply branches on whether the AutoTimePlay setting passes fun.pnumeric.
                    if (fun.pnumeric(fun.getapp("AutoTimePlay"))) {
                        WindowsReturn.WindowsReturnAlert(true,Language.getKeyValue("自动备份功能已经成功保存。"));
                        Response.Write("<script type=\"text/javascript\">$('#icon_AutoTaskbutton').val(\"" + Web.UI.Admin.System.AutoTask.ReadRunTime("1","", Language.getKeyValue("设置自动备份功能")) + "\");</script>");
                    }else {
                        WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("自动备份功能已经成功保存。") + "<br/><font color=\"red\">" + Language.getKeyValue("注：请开启“设置-自动任务-定时任务”中的功能。") + "</font>",true);
                    }
                }else {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("请选择一个要备份的资源信息。"));
                }
                Response.End();
                return;
            }
            //--保存结束

            //获取信息开始
            Web.UI.Admin.System.AutoTask auto = new Web.UI.Admin.System.AutoTask();
            Web.Model.Admin.System.AutoTask autoT = new Web.Model.Admin.System.AutoTask();
            autoT.Type = "1";
            // The lookup uses a model with only Type set to "1". This is the same type the save
            // branch stores.
            autoT = auto.Read(autoT);
            string content = autoT.Content;
            DirList = Web.UI.Admin.NoTable.WebFile.ReadVelbeVioDir(content);
            string timeContent = autoT.AutoTime;
            // An empty AutoTime skips parsing and leaves timecontent and del empty.
            if (!string.IsNullOrEmpty(timeContent)) {
                XmlHelper xmlHelper = new XmlHelper("", timeContent);
                timecontent = Server.UrlDecode(xmlHelper.GetValue("timecontent"));
                del = xmlHelper.GetValue("del");
                xmlHelper.Dispose();
            }
            // A missing or non-numeric del falls back to 7. This covers the case where no schedule
            // has been saved yet.
            if (!fun.pnumeric(del)) {
                del = "7";
            }
            //获取信息结束
        }
    }
}
