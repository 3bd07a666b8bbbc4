/*
 * Edits a department found by a numeric id. With action "save", it takes the posted Title
 * (filtered by fun.NoSql) and Roles. It rejects an empty title or one GetDID reports, then calls
 * Modi and writes an alert and a flex1 grid reload. Any other action loads the department with
 * View and binds Repeater1 and Repeater2 from its stored Roles string. A bad id or a missing
 * record gives an alert and ends the response.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using VelbeVio.Window;
using Web.Language;
using Web.Model.Admin.Manager;
using Base.Fun;
using Base.IO;
using Base.Xml;
using Web.UI.Admin.Manager;
using Web.Model.Admin.Content;
using Web.UI.Admin.Content;
using VelbeVio.Window.List.Grid;
namespace VelbeVio.Admin.Manager.Department
{
    public partial class Modi : Web.UI.Permissions
    {
        protected string action = "";
        /// <summary>
        /// Title and Roles are filled from the post on save or from the stored record on load, so
        /// the markup can show the current values.
        /// </summary>
        protected string Title = "";
        protected string id = "";
        protected string Roles = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            id = Fetch.getpost("id");
            if (fun.pnumeric(id))
            {
               
                if (action.Equals("save"))
                {
                    Title = fun.NoSql(Fetch.post("Title"));
                    // Roles may be empty; only Title is checked before saving.
                    Roles = Fetch.post("Roles");
                    if (Title.Length > 0)
                    {
                        Web.Model.Admin.Manager.Department d = new Web.Model.Admin.Manager.Department();
                        d.ID = id;
                        d.Title = Title;
                        d.Roles = Roles;
                        Web.UI.Admin.Manager.Department dp = new Web.UI.Admin.Manager.Department();
                        // GetDID gets the id as well as the title here, while the add page passes
                        // only the title.
                        if (dp.GetDID(Title,id))
                        {
                            WindowsReturn.WindowsReturnAlert(Language.getKeyValue("部门名称已经存在。"));
                            Response.End();
                            return;
                        }
                        if (dp.Modi(d))
                        {
                            WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("修改成功！"));
                            // The flex1 grid reload is keyed by the edited id.
                            Response.Write(GridReload.flexReload("flex1", id, true));
                            Response.End();
                            return;
                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert(Language.getKeyValue("修改失败！"));
                            Response.End();
                            return;
                        }
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("部门名称必须填写。"), "Title");
                        Response.End();
                        return;
                    }
                }
                else
                {
                    Web.UI.Admin.Manager.Department dp = new Web.UI.Admin.Manager.Department();
                    Web.Model.Admin.Manager.Department d = dp.View(id);
                    if (d != null)
                    {
                        Roles = d.Roles;
                        Title = d.Title;
                        Repeater Repeater1 = (Repeater)this.Page.FindControl("Repeater1");
                        Repeater Repeater2 = (Repeater)this.Page.FindControl("Repeater2");
                        // Both repeaters are built from the same stored Roles string: Repeater1
                        // from GetNoRoleIds and Repeater2 from GetRoleIds.
                        Repeater1.DataSource = Web.UI.Admin.Manager.Roles.GetNoRoleIds(Roles);
                        Repeater1.DataBind();
                        Repeater2.DataSource = Web.UI.Admin.Manager.Roles.GetRoleIds(Roles);
                        Repeater2.DataBind();
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("未找到相关信息。"));
                        Response.End();
                        return;
                    }
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                Response.End();
                return;
            }
        }
    }
}
