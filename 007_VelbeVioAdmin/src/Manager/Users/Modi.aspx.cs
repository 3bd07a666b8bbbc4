/*
 * Edits an existing administrator by loading the user named by id. On action "save" it saves the
 * posted changes; otherwise it fills fields and option lists for the form. Both paths need the
 * user to exist, and an unknown id ends the request with a parameter error. The save builds a
 * fresh model that keeps the stored UserID and sets no password.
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
    public partial class Modi : Permissions
    {
        protected string action = "";
        protected string id = "";
        protected string UserName = "";
        protected string Email = "";
        protected string AdminDepartmentID = "";
        protected string DepartmentOption = "";
        protected string RoleOption = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            id = Fetch.getpost("id");
            Web.UI.Admin.Manager.Users us = new Web.UI.Admin.Manager.Users();
            Web.Model.Admin.Manager.Users info = us.View(id);
            if (info == null)
            {
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                Response.End();
                return;
            }
            if (action.Equals("save"))
            {
                Web.Model.Admin.Manager.Users model = new Web.Model.Admin.Manager.Users();
                // UserID comes from the loaded record rather than a posted value, so the update
                // targets the user that was found.
                model.UserID = info.UserID;
                model.UserName = fun.NoSql(Fetch.post("UserName"));
                model.Email = fun.NoSql(Fetch.post("Email"));
                model.DepartmentID = fun.IsZero(Fetch.post("DepartmentID"));
                model.RoleIDS = Fetch.post("RoleIDS").Replace(" ", "");
                model.AdminDepartmentID = Fetch.post("AdminDepartmentID").Replace(" ", "");
                if (model.UserName.Length == 0)
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：管理员名称没有填写。"), "UserName");
                }
                else if (!fun.pnumericArray(model.RoleIDS) || (model.AdminDepartmentID.Length > 0 && !fun.pnumericArray(model.AdminDepartmentID)))
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                }
                else if (us.IsUserName(model.UserName, id))
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：名称已经存在。"), "UserName");
                }
                else if (us.Modi(model))
                {
                    WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("修改成功！"));
                    // The grid row to reload is the posted id.
                    Response.Write(GridReload.flexReload("flex1", id, true));
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("修改失败！"));
                }
                Response.End();
            }
            else
            {
                // Name and email are encoded for use inside HTML attributes.
                UserName = HttpUtility.HtmlAttributeEncode(info.UserName);
                Email = HttpUtility.HtmlAttributeEncode(info.Email);
                AdminDepartmentID = info.AdminDepartmentID;
                DepartmentOption = Web.UI.Admin.Manager.Department.ViewSelect(info.DepartmentID);
                StringBuilder sb = new StringBuilder();
                foreach (Web.Model.Admin.Manager.Roles r in Web.UI.Admin.Manager.Roles.GetRoleLists())
                {
                    // Both the stored list and the role id are wrapped in commas so that only
                    // whole ids match. With RoleIDS "11,2", role 1 looks for ",1," in ",11,2," and
                    // is not selected, while role 2 is.
                    sb.Append("<option value=\"" + r.Id + "\"" + (("," + info.RoleIDS + ",").Contains("," + r.Id + ",") ? " selected=\"selected\"" : "") + ">" + HttpUtility.HtmlEncode(r.RoleName) + "</option>");
                }
                RoleOption = sb.ToString();
            }
        }
    }
}
