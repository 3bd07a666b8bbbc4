/*
 * Deletes task log entries. The id value must pass pnumericArray, so it may name several entries.
 * A success alert is sent when AutoTak_Log.delete reports more than zero rows removed.
 */
using System;
using Web.Model.Admin.System;
using Web.UI.Admin.System;

using Base.Fun;

using Web.Language;
using VelbeVio.Window;
using Web.UI;

public partial class Admin_System_Task_Lists_LogDel : Permissions
{
    protected void Page_Load(object sender, EventArgs e)
    {
        string atlId = Fetch.getpost("id");
        if (atlId.pnumericArray())
        {
            if (Web.UI.Admin.System.AutoTak_Log.delete(atlId) > 0)
            {
                WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("删除成功！"));
            }
            else
            {
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("删除失败！"));
            }
        }
        Response.End();
    }
}
