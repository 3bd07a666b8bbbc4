/*
 * Writes the result of WebLogin.DAL.User.SetStatus for the posted ID when it passes fun.pnumeric,
 * or an alert when it does not. Either way the response ends right after, so only that output
 * reaches the client.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Base.Fun;
using WebLogin.DAL;
using WebLogin.UI;
using WebLogin.Model;
using VelbeVio.Window;
using Web.UI;

namespace WebUser.Admin.User
{
    public partial class Operate : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Fetch.getpost("ID");
            if (fun.pnumeric(id))
            {
                WebLogin.DAL.User dm = new WebLogin.DAL.User();
                Response.Write(dm.SetStatus(id));
            }
            else
            {
                WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
            }
            Response.End();
        }
    }
}
