/*
 * Edits a custom group by id. The group is read first and must come back with the same id. Action
 * "save" then updates title and userroleid, while any other action fills Title and the role
 * options for the form. A rejected id or a missing group ends with an error alert.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Base.Fun;
using Web.UI;
using Web.BLL.Admin.System;
using Web.Model.Admin.System;
using Web.Model.Admin.Manager;
using Web.UI.Admin.Manager;
using VelbeVio.Window;
using Web.Language;

namespace VelbeVio.Admin.Sys.Custom
{
    public partial class Modi : Permissions
    {
        #region [ Page Load]

        protected string action = "";
        protected string Title = "";
        protected string UserRoleID = "";
        protected StringBuilder Rolestr = new StringBuilder();

        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Fetch.getpost("id");
            if (fun.pnumeric(id))
            {
                action = Fetch.getpost("action");
                Web.BLL.Admin.System.Custom custom = new Web.BLL.Admin.System.Custom();
                Web.Model.Admin.System.Custom read = custom.Read(id);
                // Comparing the read id with the requested one is how a missing record is detected
                // here.
                if (read.id.Equals(id))
                {
                    if (action.Equals("save"))
                    {
                        Title = Fetch.getpost("Title");
                        UserRoleID = fun.IsZero(Fetch.getpost("UserRoleID"));
                        // An empty Title skips Update and ends without a message, as does an
                        // Update that reports zero rows.
                        if (Title.Length > 0)
                        {
                            // The loaded record is changed in place, so its other stored fields go
                            // back to Update unchanged.
                            read.title = Title;
                            read.userroleid = UserRoleID;
                            if (custom.Update(read) > 0)
                            {
                                WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("修改成功！"));
                                Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", id, true));
                            }
                        }
                        Response.End();
                    }
                    else
                    {
                        Title = read.title;
                        
                        //获取后台用户组
                        List<Web.Model.Admin.Manager.Roles> RolesList = Web.UI.Admin.Manager.Roles.GetRoleLists();
                        foreach(Web.Model.Admin.Manager.Roles role in RolesList)
                        {
                            // Role Id "1" is left out of the choices, as on the add page.
                            if (!role.Id.Equals("1"))
                            {
                                // The option whose Id equals the stored userroleid is marked
                                // selected, so the current role shows as chosen.
                                Rolestr.Append("<option" + (role.Id.Equals(read.userroleid) ? " selected=\"selected\"" : "") + " value=\"" + role.Id + "\">" + role.RoleName + "</option>");
                            }
                        }
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("未找到相关信息。"));
                    Response.End();
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                Response.End();
            }
        }
        #endregion
    }
}
