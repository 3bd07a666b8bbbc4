/*
 * Adds a department. With action "save", the posted Title and ObjSelect, each filtered by
 * fun.NoSql, become the new department's title and roles. An empty title, a title GetDID reports
 * as present, or a failed Add each writes an alert and ends the response. On success, it alerts
 * and reloads grid flex1 with DepartmentInfo.ID. Any other action binds the role list to Repeater1
 * for the form.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Web.UI.Admin.Manager;
using VelbeVio.Window;
using Base.Fun;
using Web.Language;
using VelbeVio.Window.List.Grid;
using Web.Model.Admin.Manager;
namespace VelbeVio.Admin.Manager.Department
{
    public partial class Add : Web.UI.Permissions
    {
        protected string action = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            action = Base.Fun.Fetch.getpost("action");
            if (action.Equals("save"))
            {
                string Title = Base.Fun.fun.NoSql(Base.Fun.Fetch.post("Title"));
                // Roles come from the ObjSelect field and may be empty; only Title is required.
                string Roles = Base.Fun.fun.NoSql(Base.Fun.Fetch.post("ObjSelect"));
                if (Title.Length > 0)
                {
                    Web.Model.Admin.Manager.Department DepartmentInfo = new Web.Model.Admin.Manager.Department();
                    DepartmentInfo.Title = Title;
                    DepartmentInfo.Roles = Roles;
                    Web.UI.Admin.Manager.Department dp = new Web.UI.Admin.Manager.Department();
                    // The duplicate-name check runs before Add, so a title already in use is
                    // turned away before anything is written.
                    if (dp.GetDID(Title))
                    {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("部门名称已经存在。"));
                        Response.End();
                        return;
                    }
                    if (dp.Add(DepartmentInfo))
                    {
                        WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("添加成功！"));
                        // DepartmentInfo.ID is not set on this page; the reload uses whatever
                        // value it has after Add.
                        Response.Write(GridReload.flexReload("flex1", DepartmentInfo.ID, true));
                        Response.End();
                        return;
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("添加失败！"));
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
                // FindControl returns null if the markup has no Repeater1, and the next line would
                // then throw.
                Repeater Repeater1 = (Repeater)this.Page.FindControl("Repeater1");
                Repeater1.DataSource = Web.UI.Admin.Manager.Roles.GetRoleLists();
                Repeater1.DataBind();
            }
        }
    }
}
