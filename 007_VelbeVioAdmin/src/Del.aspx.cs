/*
 * Deletes one scheduled task by numeric id. It sends a del message to the task runner only when
 * the delete removed at least one row, then answers with a success or failure alert.
 */
using System;
using Base.Fun;
using VelbeVio.Task;
using VelbeVio.Window;
using Web.Language;
using Web.Model.Admin.System;
using Web.UI;
using Web.BLL.Admin.System;

public partial class Admin_System_Task_Del : Permissions
{
    protected void Page_Load(object sender, EventArgs e)
    {
        string id = Fetch.getpost("id");
        if (id.pnumeric())
        {
            Web.BLL.Admin.System.AutoTask atBll = new Web.BLL.Admin.System.AutoTask();
            if (atBll.Delete(id) > 0)
            {
                //---通知一条信息
                WebTask.sendMessage(new TaskMessage(TaskMessageType.del, id));
                WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("删除成功！"));
            }
            else
            {
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("删除失败！"));
            }
        }
        // A non-numeric id skips all work and ends with an empty response.
        Response.End();
    }
}
