/*
 * Handles editing the schedule of one automatic task. The request's id selects a record through
 * the task business layer, and only records of type "100" can be changed. A "save" action takes
 * the posted AutoTime, recomputes the next run time, updates the record, then notifies the task
 * runner and reloads the grid row. Every failure path shows an alert and ends the response.
 */
using System;
using Base.Fun;
using VelbeVio.Window;
using VelbeVio.Window.List.Grid;
using Web.Language;
using Web.UI.Admin;
using Web.Model.Admin.System;
using Web.BLL.Admin.System;
using VelbeVio.Task;
using Web.UI.Admin.System;

public partial class Admin_System_Task_Modi : Web.UI.Permissions
{
    /// <summary>
    /// Holds the task being edited; Page_Load replaces it with the record read for the posted id.
    /// </summary>
    protected Web.Model.Admin.System.AutoTask atModel = new Web.Model.Admin.System.AutoTask();

    protected void Page_Load(object sender, EventArgs e)
    {
        string id = Fetch.getpost("id");

        if (id.pnumeric())
        {
            Web.BLL.Admin.System.AutoTask atBll = new Web.BLL.Admin.System.AutoTask();
            atModel = atBll.Read(id);
            // A numeric id is not enough: the record returned by Read must itself carry a numeric
            // ID before it is treated as found.
            if (atModel.ID.pnumeric())
            {
                if (atModel.Type == "100")
                {
                    //方法
                    string action = Fetch.getpost("action");
                    //---表单保存
                    if (action.Equals("save"))
                    {
                        string timeCont = Fetch.getpost("AutoTime");
                        if (timeCont.Length > 0)
                        {
                            atModel.AutoTime = timeCont;
                            // AutoTime is assigned first because SetNextTime receives the whole
                            // model, so RunTime is derived from the new schedule.
                            atModel.RunTime = Web.UI.Admin.System.AutoTask.SetNextTime(atModel);
                            if (atBll.Update(atModel) > 0)
                            {
                                //---通知一条信息
                                WebTask.sendMessage(new TaskMessage(TaskMessageType.modi, id));

                                WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("修改成功！"));
                                // Refreshes the row for this ID in the grid named flex1 of the
                                // calling window.
                                Response.Write(GridReload.flexReload("flex1", atModel.ID, true));
                            }
                            else
                            {
                                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("修改失败！"));
                            }
                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：任务时间没有设置"));
                        }
                        // Ends the response after any save attempt. Without the save action, a
                        // type "100" task falls through to normal page rendering.
                        Response.End();
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("未找到相关信息。"));
                    Response.End();
                }
            }

            else
            {
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("未找到相关信息。"));
                Response.End();
            }
        }
        else
        {
            WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
            Response.End();
        }
    }
}
