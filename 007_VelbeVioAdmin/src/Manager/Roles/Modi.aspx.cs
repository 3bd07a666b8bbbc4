/*
 * Edits one role found by a numeric id. On "save", it checks that the name is filled in and not
 * already used, then calls Roles.Modi and reloads the grid; any other action loads the stored name
 * and description for the form. Every save outcome, a missing record and a bad id all end the
 * response.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using VelbeVio.Window;
using Base.Fun;
using Web.Model.Admin.Manager;
using Web.Language;
using Web.UI.Admin.Manager;
namespace VelbeVio.Admin.Manager.Roles
{
    public partial class Modi : Web.UI.Permissions
    {
        public string action = "";
        /// <summary>
        /// Filled either from the posted form on save or from the stored role for display.
        /// </summary>
        public string roleName;
        public string id;
        public string roleDescription;

        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            id = Fetch.getpost("id");
            if (fun.pnumeric(id))
            {
                Web.UI.Admin.Manager.Roles rs = new Web.UI.Admin.Manager.Roles();
                Web.Model.Admin.Manager.Roles info = rs.View(id);
                if (info != null)
                {
                    // Only the exact action "save" writes changes; other requests just show the
                    // stored values.
                    if (action.Equals("save"))
                    {
                        roleName = fun.NoSql(Fetch.post("roleName"));
                        roleDescription = fun.NoSql(Fetch.post("roleDescription"));
                        if (roleName.Length > 0)
                        {
                            // The model is built with the request id, so the role loaded by View
                            // is the one that gets updated.
                            Web.Model.Admin.Manager.Roles rsinfoModi = new Web.Model.Admin.Manager.Roles(id, roleName, roleDescription);
                            // GetRID is given both the name and this id; a true result stops the
                            // save with the name-exists alert before Modi runs.
                            if(rs.GetRID(roleName,id))
                            {
                                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("角色名称已经存在。"));
                                Response.End();
                                return;
                            }
                            // Modi reports failure as false, which shows the failure alert instead
                            // of the grid reload.
                            if (rs.Modi(rsinfoModi))
                            {
                                WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("修改成功！"));
                                //完成操作刷新Grid
                                Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", rsinfoModi.Id, true));
                                Response.End();
                            }
                            else
                            {
                                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("修改失败！"));
                                Response.End();
                            }
                        }
                        else
                        {
                            // The extra "roleName" argument passes the field name along with the
                            // alert when the name is empty.
                            WindowsReturn.WindowsReturnAlert(Language.getKeyValue("名称必须填写"), "roleName");
                            Response.End();
                        }
                    }
                    else
                    {
                        // Display mode copies the stored values so the form opens filled in.
                        roleName = info.RoleName;
                        roleDescription = info.RoleDescription;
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
    }
}
