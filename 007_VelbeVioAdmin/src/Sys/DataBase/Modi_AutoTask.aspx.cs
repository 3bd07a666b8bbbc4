/*
 * Saves and loads the automatic backup task, stored as auto-task type "0". Save needs both a
 * backup source (MdbLink) and a baktype, checked in that order. The source and baktype go into the
 * Content fragment, and the time text and delday go into AutoTime. The alert then follows the same
 * AutoTimePlay rule as the other auto-task page. Load decodes both fragments into the protected
 * fields, which the page renders.
 */
using System;
using Base.DataBase;
using Base.Fun;
using Base.Xml;
using Web.Language;
using Web.Model.Admin.System;
using Web.UI.Admin.System;

namespace VelbeVio.Admin.Sys.DataBase
{
    public class Modi_AutoTask : Web.UI.Permissions
    {
        protected string action = "";
        /// <summary>
        /// On load this ends up holding the value from DataBase.AutoTaskList, not the raw stored
        /// link.
        /// </summary>
        protected string MdbLink = "";
        /// <summary>
        /// Holds the posted delday. On load it defaults to "7" when missing or not numeric.
        /// </summary>
        protected string del = "";
        protected string timecontent = "";
        protected string baktype = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            if (action.Equals("save"))
            {
                MdbLink = Fetch.getpost("MdbLink");
                if (!string.IsNullOrEmpty(MdbLink))
                {
                    timecontent = Fetch.getpost("AutoTime");
                    del = Fetch.getpost("delday");
                    baktype = Fetch.getpost("baktype");
                    if (!string.IsNullOrEmpty(baktype))
                    {
                        Web.UI.Admin.System.AutoTask AutoTask = new Web.UI.Admin.System.AutoTask();
                        // For example, MdbLink "main" with baktype "1" gives the Content
                        // "<mdblink>main</mdblink><baktype>1</baktype>". baktype and del are
                        // written without URL encoding.
                        Web.Model.Admin.System.AutoTask Type = new Web.Model.Admin.System.AutoTask("", "0", "0", "<mdblink>" + Server.UrlEncode(MdbLink) + "</mdblink><baktype>" + baktype + "</baktype>", "<timecontent>" + Server.UrlEncode(timecontent) + "</timecontent><del>" + del + "</del>");
                        AutoTask.Update(Type);
                        if (fun.pnumeric(fun.getapp("AutoTimePlay")))
                        {
                            VelbeVio.Window.WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("自动备份功能已经成功保存。"));
                            Response.Write("<script type=\"text/javascript\">$('#icon_AutoTaskbutton').val(\"" + Web.UI.Admin.System.AutoTask.ReadRunTime("0", "", Language.getKeyValue("设置自动备份功能")) + "\");</script>");
                        }
                        else
                        {
                            VelbeVio.Window.WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("自动备份功能已经成功保存。") + "<br/><font color=\"red\">" + Language.getKeyValue("注：请开启“设置-自动任务-定时任务”中的功能。") + "</font>", true);
                        }
                    }
                    else
                    {
                        VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Language.getKeyValue("请选择一个要备份的类型。"));
                    }
                }
                else
                {
                    VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Language.getKeyValue("请选择一个要备份的资源信息。"));
                }
                Response.End();
            }
            else
            {
                Web.UI.Admin.System.AutoTask AutoTask = new Web.UI.Admin.System.AutoTask();
                Web.Model.Admin.System.AutoTask Manager_AutoTask_Model = new Web.Model.Admin.System.AutoTask();
                Manager_AutoTask_Model.Type = "0";
                // Read replaces the model with the stored record for type "0".
                Manager_AutoTask_Model = AutoTask.Read(Manager_AutoTask_Model);
                string content = Manager_AutoTask_Model.Content;
                if (!string.IsNullOrEmpty(content))
                {
                    XmlHelper xmlHelper = new XmlHelper("", content);
                    MdbLink = Server.UrlDecode(xmlHelper.GetValue("mdblink"));
                    baktype = Server.UrlDecode(xmlHelper.GetValue("baktype"));
                    xmlHelper.Dispose();
                }
                // Runs even when no Content was stored, in which case it receives an empty
                // MdbLink.
                MdbLink = Web.UI.Admin.System.DataBase.AutoTaskList(MdbLink);
                string autotimecontent = Manager_AutoTask_Model.AutoTime;
                if (!string.IsNullOrEmpty(autotimecontent))
                {
                    XmlHelper xmlHelper = new XmlHelper("", autotimecontent);
                    timecontent = Server.UrlDecode(xmlHelper.GetValue("timecontent"));
                    del = Server.UrlDecode(xmlHelper.GetValue("del"));
                    xmlHelper.Dispose();
                }
                // This also triggers when no AutoTime was stored. In that case baktype is cleared
                // too, so a record without a valid del shows no type selected.
                if (!fun.pnumeric(del))
                {
                    del = "7";
                    baktype = "";
                }
            }
        }
    }
}
