/*
 * Shows the add-administrator form with department and role choices. On action "save" it validates
 * the posted fields, inserts the user and answers with script. The save path ends the response
 * after one alert, so the markup is rendered only for the form view. On success, the grid reload
 * uses model.UserID after the insert.
 */
using System;
using System.Text;
using System.Web;
using Web.UI;
using Base.Fun;
using Web.Language;
using VelbeVio.Window;
using VelbeVio.Window.List.Grid;

namespace VelbeVio.Admin.Manager.Users
{
    public partial class Add : Permissions
    {
        protected string action = "";
        protected string DepartmentOption = "";
        protected string RoleOption = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            if (action.Equals("save"))
            {
                Web.Model.Admin.Manager.Users model = new Web.Model.Admin.Manager.Users();
                model.UserName = fun.NoSql(Fetch.post("UserName"));
                // The password is taken as typed and is not passed through NoSql like the name and
                // email.
                model.UserPass = Fetch.post("UserPass");
                model.Email = fun.NoSql(Fetch.post("Email"));
                model.DepartmentID = fun.IsZero(Fetch.post("DepartmentID"));
                // Spaces are removed so that "1, 2" becomes "1,2" before pnumericArray checks it.
                model.RoleIDS = Fetch.post("RoleIDS").Replace(" ", "");
                model.AdminDepartmentID = Fetch.post("AdminDepartmentID").Replace(" ", "");
                if (model.UserName.Length == 0)
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：管理员名称没有填写。"), "UserName");
                }
                else if (model.UserPass.Length == 0)
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：管理员密码没有填写。"), "UserPass");
                }
                else if (!fun.pnumericArray(model.RoleIDS) || (model.AdminDepartmentID.Length > 0 && !fun.pnumericArray(model.AdminDepartmentID)))
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                }
                else
                {
                    Web.UI.Admin.Manager.Users us = new Web.UI.Admin.Manager.Users();
                    // The duplicate-name lookup runs only after all form checks pass.
                    if (us.IsUserName(model.UserName))
                    {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：名称已经存在。"), "UserName");
                    }
                    else if (us.Add(model))
                    {
                        WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("添加成功！"));
                        Response.Write(GridReload.flexReload("flex1", model.UserID.ToString(), true));
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("添加失败！"));
                    }
                }
                Response.End();
            }
            else
            {
                DepartmentOption = Web.UI.Admin.Manager.Department.ViewSelect("");
                StringBuilder sb = new StringBuilder();
                foreach (Web.Model.Admin.Manager.Roles r in Web.UI.Admin.Manager.Roles.GetRoleLists())
                {
                    // Role names are HTML-encoded, while the Id is written into the value
                    // attribute as it is.
                    sb.Append("<option value=\"" + r.Id + "\">" + HttpUtility.HtmlEncode(r.RoleName) + "</option>");
                }
                RoleOption = sb.ToString();
            }
        }
    }
}
