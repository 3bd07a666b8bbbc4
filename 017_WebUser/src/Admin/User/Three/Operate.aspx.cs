/*
 * Toggles the IsOpen flag of the third-party login named by id between "1" and "0". On success it
 * writes the new value followed by an alert. Opening is refused while OpenID or OpenKey is empty;
 * closing has no such check. A non-numeric id just ends the response with no output.
 */
using System;

using Base.Fun;
using VelbeVio.Window;
using WebLogin.DAL;
using WebLogin.Model;
namespace WebUser.Admin.User.Three
{
    public partial class Operate : Web.UI.Permissions
    {
        protected void Page_Load(object sender, System.EventArgs e)
        {
            String id = Fetch.getpost("id");
            if (fun.pnumeric(id))
            {
                WebLogin.DAL.ThreeLogin BLL = new WebLogin.DAL.ThreeLogin();
                WebLogin.Model.ThreeLogin reModel = BLL.View(id);
                // For example, a stored IsOpen of "1" gives isOpen "0", and any other stored value
                // gives "1".
                String isOpen = "1";
                if (reModel.IsOpen.Equals("1"))
                {
                    isOpen = "0";
                }
                if (isOpen.Equals("1") && (reModel.OpenID.Length <= 0 || reModel.OpenKey.Length <= 0))
                {
                    WindowsReturn.WindowsReturnAlert("错误：完善配置才能够打开。");
                }
                else if (BLL.setIsOpen(isOpen, id) > 0)
                {
                    Response.Write(isOpen);
                    WindowsReturn.WindowsReturnAlert(true, "成功：修改状态成功。");
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("错误：修改失败。");
                }
            }
            Response.End();
        }
    }
}
