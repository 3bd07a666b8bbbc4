/*
 * Handles adding a scheduled task. On a "save" post, it checks the chosen task list and the run
 * time, inserts an AutoTask record, sends an add message to the task runner through
 * WebTask.sendMessage and reloads the flex1 grid. On any other request, it loads the available
 * tasks into dllList for the form. A save request always ends the response after its alert, so no
 * page markup follows.
 */
using System;
using System.Collections.Generic;
using Base.Fun;
using VelbeVio.Task;
using Base;
using VelbeVio.Window;
using VelbeVio.Window.List.Grid;
using Web.Language;
using Web.Model.Admin.System;
using Web.UI;
using Web.BLL.Admin.System;
using Web.UI.Admin;

public partial class Admin_System_Task_Add : Permissions
{
    protected string timecontent = "";
    /// <summary>
    /// Filled only on the non-save path, for the form markup to render.
    /// </summary>
    protected List<string> dllList = new List<string>();
    protected void Page_Load(object sender, EventArgs e)
    {
        //-方法
        string action = Fetch.getpost("action");
        //--保存
        if (action.Equals("save"))
        {
            // The task list is checked before the time is read, so an empty selection is reported
            // even when no time was sent.
            string rwCont = Fetch.getpost("rwList");
            if (rwCont.Length > 0)
            {
                string timeCont = Fetch.getpost("AutoTime");
                if (timeCont.Length > 0)
                {
                    // A new record starts with ClassID "0", Run "0", Type "100" and no RunTime.
                    // The Audit page toggles Run between "2" and "0".
                    Web.Model.Admin.System.AutoTask atModel = new Web.Model.Admin.System.AutoTask();
                    atModel.AutoTime = timeCont;
                    atModel.ClassID = "0";
                    atModel.Content = rwCont;
                    atModel.Run = "0";
                    atModel.Type = "100";
                    atModel.RunTime = null;

                    Web.BLL.Admin.System.AutoTask atBLL = new Web.BLL.Admin.System.AutoTask();
                    string flag = atBLL.Insert(atModel);

                    // Insert returns the new ID as a string, and only a numeric result counts as
                    // success. That ID goes to both the task message and the flex1 grid reload.
                    if (flag.pnumeric())
                    {
                        //---通知一条信息
                        WebTask.sendMessage(new TaskMessage(TaskMessageType.add, flag));

                        WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("添加成功！"));
                        Response.Write(GridReload.flexReload("flex1", flag, true));
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("添加失败！"));
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：任务时间没有设置"));
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：定时任务没有选择"));
            }
            Response.End();
        }
        else
        {
            dllList = TaskList.readList();
        }
    }
}
