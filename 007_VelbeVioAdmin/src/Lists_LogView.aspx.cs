/*
 * Loads one task log entry into atlModel for display. The page renders only when id is numeric and
 * the record returned by AutoTak_Log.select has a numeric Id. Otherwise it writes an alert and
 * ends the response before any markup.
 */
using System;
using Web.Model.Admin.System;
using Web.UI.Admin.System;

using Base.Fun;

using Web.Language;
using VelbeVio.Window;
using Web.UI;

public partial class Admin_System_Task_Lists_LogView : Permissions
{
    protected Web.Model.Admin.System.AutoTak_Log atlModel = new Web.Model.Admin.System.AutoTak_Log();
    protected void Page_Load(object sender, EventArgs e)
    {
        string atlId = Fetch.getpost("id");
        if (atlId.pnumeric())
        {
            atlModel = Web.UI.Admin.System.AutoTak_Log.select(atlId);
            if (atlModel.Id.pnumeric())
            {

            }
            else
            {
                WindowsReturn.WindowsReturnAlert("未找到相关信息");
                Response.End();
            }
        }
        else
        {
            WindowsReturn.WindowsReturnAlert("参数传递错误");
            Response.End();
        }
    }
}
