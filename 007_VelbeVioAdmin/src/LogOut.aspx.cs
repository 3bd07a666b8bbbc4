/*
 * Logs out the current user by the UserID that Users.GetUserInfo returns, then writes a success
 * alert with an empty message.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Web.UI.Admin.Manager;
using Web.Model.Admin.Manager;
using VelbeVio.Window;
namespace VelbeVio.Admin
{
    public partial class LogOut : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            UserLogin m = Web.UI.Admin.Manager.Users.GetUserInfo();
            Web.UI.Admin.Manager.Users.LogOut(m.UserID);
            WindowsReturn.WindowsReturnAlert(true, "");
        }
    }
}
