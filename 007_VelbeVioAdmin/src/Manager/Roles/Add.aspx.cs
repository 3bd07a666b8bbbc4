/*
 * Adds a role when the form posts action "save". It answers with an alert and, on success, a grid
 * reload script; otherwise the page just renders the form.
 */
using System;
using Base.Fun;
using Web.Language;
using VelbeVio.Window;

namespace VelbeVio.Admin.Manager.Roles
{
    public partial class Add : Web.UI.Permissions
    {
        public string action = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            if (action.Equals("save"))
            {
                string roleName = fun.NoSql(Fetch.post("roleName"));
                string roleDescription = fun.NoSql(Fetch.post("roleDescription"));
                Web.UI.Admin.Manager.Roles rs = new Web.UI.Admin.Manager.Roles();
                // Checks run in order: empty name, then a name already taken, then the insert.
                // Only one alert is written per request.
                if (roleName.Length == 0)
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("名称必须填写"), "roleName");
                }
                else if (rs.GetRID(roleName))
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("角色名称已经存在。"));
                }
                else
                {
                    // The new role is built with Id "0" and the posted name and description.
                    Web.Model.Admin.Manager.Roles info = new Web.Model.Admin.Manager.Roles("0", roleName, roleDescription);
                    if (rs.Add(info))
                    {
                        WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("添加成功！"));
                        Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", info.Id, true));
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("添加失败！"));
                    }
                }
                // Ends the response on every save path, so the form markup is not sent after the
                // script.
                Response.End();
            }
        }
    }
}
