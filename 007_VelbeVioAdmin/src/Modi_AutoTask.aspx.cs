/*
 * On a "save" request, stores the posted AutoTime text as the type "99" auto-task record, then
 * alerts success. When the AutoTimePlay application value passes fun.pnumeric, it also refreshes
 * the #icon_AutoTaskbutton label from AutoTask.ReadRunTime; otherwise it adds a red note to the
 * alert. Any other request reads the type "99" record back and URL-decodes its timecontent into
 * the field the page renders.
 */
using System;
using Base.Fun;
using Base.Xml;
using Web.Language;
using Web.UI.Admin.System;
using Web.Model.Admin.System;

public class Admin_System_Files_Modi_AutoTask : Web.UI.Permissions
{
    protected string action = "";
    protected string timecontent = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        action = Fetch.getpost("action");
        if (action.Equals("save"))
        {
            timecontent = Fetch.getpost("AutoTime");
            Web.UI.Admin.System.AutoTask AutoTask = new Web.UI.Admin.System.AutoTask();
            // An empty time stores an empty AutoTime, not an empty element, so the read branch
            // skips parsing. For example, "02:00" is stored as
            // "<timecontent>02%3a00</timecontent>".
            Web.Model.Admin.System.AutoTask Type = new Web.Model.Admin.System.AutoTask("", "99", "0", "", string.IsNullOrEmpty(timecontent) ? "" : "<timecontent>" + Server.UrlEncode(timecontent) + "</timecontent>");
            AutoTask.Update(Type);
            if (fun.pnumeric(fun.getapp("AutoTimePlay")))
            {
                VelbeVio.Window.WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("自动删除功能已经成功保存。"));
                Response.Write("<script type=\"text/javascript\">$('#icon_AutoTaskbutton').val(\"" + Web.UI.Admin.System.AutoTask.ReadRunTime("99", "", Language.getKeyValue("设置自动删除功能")) + "\");</script>");
            }
            else
            {
                VelbeVio.Window.WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("自动删除功能已经成功保存。") + "<br/><font color=\"red\">" + Language.getKeyValue("注：请开启“设置-自动任务-定时任务”中的功能。") + "</font>", true);
            }
            // The response ends here so that only the alert output reaches the client.
            Response.End();
        }
        else
        {
            Web.UI.Admin.System.AutoTask AutoTask = new Web.UI.Admin.System.AutoTask();
            Web.Model.Admin.System.AutoTask Manager_AutoTask_Model = new Web.Model.Admin.System.AutoTask();
            Manager_AutoTask_Model.Type = "99";
            // Read returns the stored record, looked up by the Type set just above.
            Manager_AutoTask_Model = AutoTask.Read(Manager_AutoTask_Model);
            string autotimecontent = Manager_AutoTask_Model.AutoTime;
            if (!string.IsNullOrEmpty(autotimecontent))
            {
                XmlHelper xmlHelper = new XmlHelper("", autotimecontent);
                timecontent = Server.UrlDecode(xmlHelper.GetValue("timecontent"));
                xmlHelper.Dispose();
            }
        }
    }
}
