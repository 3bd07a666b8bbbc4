/*
 * Prepares the member model list page: paging, the selected modelID and, for the view action,
 * whether the current admin may view the field and layout list pages of member models.
 */
using System;
using Base.Fun;
using VelbeVio.Window;
using System.Web.UI;
using Web.Model.Admin.Content;
using Web.UI;

namespace WebUser.Admin.User.Model
{
    public partial class Lists : Permissions
    {
        protected string page = "";
        protected string action = "";
        protected string type = "4";
        protected string modelID = "";
        protected bool FieldIsView = false;
        protected bool LayoutView = false;
        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            //权限
            if (action.ToLower().Equals("view"))
            {
                FieldIsView = Web.UI.Admin.Manager.Users.CheckPermission(Base.Fun.Management.GetDirectory() + "User/Model/Field/Lists.aspx", Web.Model.AdminFileType.查看);      //会员字段管理权限
                LayoutView = Web.UI.Admin.Manager.Users.CheckPermission(Base.Fun.Management.GetDirectory() + "User/Model/Layout/Lists.aspx", Web.Model.AdminFileType.查看);      //布局
            }
            page = Fetch.post("page");
            // Page values that fail fun.pnumeric fall back to "1".
            if (!fun.pnumeric(page)) { page = "1"; }
            modelID = Fetch.getpost("modelID");
        }
    }
}
