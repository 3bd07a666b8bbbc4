/*
 * Creates a custom group from the posted Title and UserRoleID when action is "save", and otherwise
 * builds role options for the empty form. Web.BLL.Admin.System.Custom.Insert returns the new id as
 * a string. Only an id that fun.pnumeric accepts leads to the success alert and a flex1 reload
 * focused on that id.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Web.UI;
using Base.Fun;
using Web.UI.Admin.Manager;
using Web.Model.Admin.System;
using Web.Model.Admin.Manager;
using Web.BLL.Admin.System;
using Web.UI.Admin.System;
using VelbeVio.Window;
using Web.Language;

namespace VelbeVio.Admin.Sys.Custom
{
    public partial class Add : Permissions
    {
        #region [ Page Load]

        protected string action = "";
        /// <summary>
        /// Filled only on non-save requests, with one option element per listed role.
        /// </summary>
        protected StringBuilder Rolestr = new StringBuilder();

        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            if (action.Equals("save"))
            {
                string Title = Fetch.getpost("Title");
                string UserRoleID = fun.IsZero(Fetch.getpost("UserRoleID"));
                // An empty Title skips the insert and ends the response with no message.
                if (Title.Length > 0)
                {
                    Web.Model.Admin.System.Custom modi = new Web.Model.Admin.System.Custom();
                    modi.title = Title;
                    modi.userroleid = UserRoleID;
                    Web.BLL.Admin.System.Custom custom = new Web.BLL.Admin.System.Custom();
                    string id = custom.Insert(modi);
                    // A rejected id also ends without a message, since there is no else branch.
                    if (fun.pnumeric(id))
                    {
                        WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("添加成功！"));
                        Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", id, true));
                    }
                }
                Response.End();
            }
            else
            {
                //获取后台用户组
                List<Web.Model.Admin.Manager.Roles> RolesList = Web.UI.Admin.Manager.Roles.GetRoleLists();
                foreach (Web.Model.Admin.Manager.Roles role in RolesList)
                {
                    // Role Id "1" is left out of the choices; for the rest, Id becomes the option
                    // value and RoleName its text.
                    if (!role.Id.Equals("1"))
                    {
                        Rolestr.Append("<option" + " value=\"" + role.Id + "\">" + role.RoleName + "</option>");
                    }
                }
            }
        }

        #endregion
    }
}
