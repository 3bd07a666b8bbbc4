/*
 * Reads the top banner through MenuClass.ReadTopBanner into str for a logged-in user on a
 * self-referred POST; any other request ends early.
 */
using System;
using Web.Language;
using Web.UI.Admin.Manager;
using Web.Model.Admin.System;
using Web.UI.Admin.System;
using Web.Model.Admin.Manager;
using Web.UI.Admin;
using Base.Fun;
using System.Web.UI;
using VelbeVio.Window;

namespace VelbeVio.Admin
{
    /// <summary>
    /// 菜单类
    /// </summary>
    public partial class Banner : System.Web.UI.Page
    {
        protected string str = "";
        protected void Page_Load(object sender, EventArgs e)
        {

            if (!fun.IsSelfRefer() || !fun.ispost())
            {
                Response.End();
                return;
            }

            if (Web.UI.Admin.Manager.Users.CheckLogin())
            {
                str = Web.UI.Admin.Manager.MenuClass.ReadTopBanner("");
                // Returning lets the page render str. Without a login, WindowsReturn.Login is
                // written and the response ends.
                return;

            }
            WindowsReturn.Login();
            Response.End();
        }
    }
}
