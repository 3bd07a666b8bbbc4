/*
 * Changes a member's password and prepares the member edit form. The posted ID must pass
 * fun.pnumeric, otherwise the request ends with an alert. On save, only the password changes,
 * through SetUserPassWord, and an empty password is refused; the response then ends. Otherwise the
 * member is read with View, and its name and email fill the protected fields; the request ends
 * when no member is found.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Base.Fun;
using WebLogin.DAL;
using WebLogin.Model;
using Web.UI;
using WebLogin.UI;

namespace WebUser.Admin.User
{
    public partial class Modi : Web.UI.Permissions
    {
        protected string UserName = "";
        protected string UserEmail = "";
        protected string ID = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            ID = Fetch.getpost("ID");
            if (fun.pnumeric(ID))
            {
                string action = Fetch.getpost("action");
                if (action.Equals("save"))
                {
                    string password = Fetch.getpost("PassWord");
                    if (password.Length > 0)
                    {
                        new WebLogin.DAL.User().SetUserPassWord(ID, password);
                        VelbeVio.Window.WindowsReturn.WindowsReturnAlert(true, "成功：用户密码修改成功。");
                        // Reloads grid flex1 for this ID so the list shows the change.
                        Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", ID, true));
                    }
                    else
                    {
                        VelbeVio.Window.WindowsReturn.WindowsReturnAlert("错误：密码没有填写。");
                    }
                    Response.End();
                }
                WebLogin.DAL.User dm = new WebLogin.DAL.User();
                WebLogin.Model.User m = dm.View(ID);
                // A member counts as found only when the returned UserID passes fun.pnumeric.
                if (fun.pnumeric(m.UserID))
                {
                    UserName = m.UserName;
                    UserEmail = m.UserEmail;
                }
                else
                {
                    VelbeVio.Window.WindowsReturn.WindowsReturnAlert("错误：未找到相关用户信息。");
                    Response.End();
                }
            }
            else
            {
                VelbeVio.Window.WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
                Response.End();
            }
        }
    }
}
