/*
 * Deletes the item named by the posted FileName through DataBase.Del and alerts success without
 * checking any result. An empty name gets the parameter-error alert. The response ends in both
 * cases.
 */
using System;
using Base.Fun;
using Base.IO;
using Web.Language;
using Web.UI.Admin.System;

namespace VelbeVio.Admin.Sys.DataBase
{
    public class Del : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string mdbname = Fetch.getpost("FileName");
            if (mdbname.Length > 0)
            {
                Web.UI.Admin.System.DataBase.Del(mdbname);
                VelbeVio.Window.WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("删除成功！"));
            }
            else
            {
                VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
            }
            Response.End();
        }
    }
}
