/*
 * Toggles a scheduled task between stopped and waiting. It reads a numeric id, loads the record,
 * flips its Run state, sends the matching stop or run message to the task runner and writes the
 * new state's label as the response body.
 */
using System;
using Base.Fun;
using VelbeVio.Task;
using Web.Language;
using Web.Model.Admin.System;
using Web.UI;
using Web.BLL.Admin.System;

public partial class Admin_System_Task_Audit : Permissions
{
    protected void Page_Load(object sender, EventArgs e)
    {
        string id = Fetch.getpost("id");
        if (id.pnumeric())
        {
            Web.BLL.Admin.System.AutoTask atBll = new Web.BLL.Admin.System.AutoTask();
            Web.Model.Admin.System.AutoTask atModel = atBll.Read(id);
            if (atModel.ID.pnumeric())
            {
                string returnstr = "";
                // Any state other than "2" becomes stopped, including "0" for a new task. Only "2"
                // goes back to "0".
                if (atModel.Run != "2")
                {
                    returnstr = Language.getKeyValue("停止");
                    atBll.SetRun(atModel.ID, 2);
                    //---通知一条信息
                    WebTask.sendMessage(new TaskMessage(TaskMessageType.stop, atModel.ID));
                }
                else
                {
                    returnstr = Language.getKeyValue("等待");
                    atBll.SetRun(atModel.ID, 0);
                    //---通知一条信息
                    WebTask.sendMessage(new TaskMessage(TaskMessageType.run, atModel.ID));
                }
                Response.Write(returnstr);
            }
        }
        // This is also reached when the id is not numeric or no record is found, and then the body
        // stays empty.
        Response.End();
    }
}
