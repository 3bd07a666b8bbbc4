/*
 * Calls Users.SetLock for the UserID and writes the string it returns straight into the response.
 * An empty return counts as failure and is shown as an alert. A UserID that fails fun.pnumeric
 * gets an empty response.
 */
using System;
using Web.UI;
using Web.UI.Admin.Manager;
using Base.Fun;
using Web.BLL.Admin.Manager;
using Web.Model.Admin.Manager;
using Web.UI.Admin.System;
using Web.Language;
using Base.IO;
using Web.Model.Admin.System;
using VelbeVio.Window;

namespace VelbeVio.Admin.Manager.Users
{
    public partial class Operate : Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            //用户ID
            string UserID = Fetch.post("UserID");
            if (fun.pnumeric(UserID))
            {
                Web.UI.Admin.Manager.Users au = new Web.UI.Admin.Manager.Users();
                string LockLink=au.SetLock(UserID);
                // An empty string from SetLock is the only failure signal; any other text is sent
                // to the client unchanged.
                if (LockLink.Length > 0)
                {
                    Response.Write(LockLink);
                }
                else//错误
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：修改状态失败。"));
                }
            }
            Response.End();
        }//end fun

    }//end class
}
