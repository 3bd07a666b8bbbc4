/*
 * Sets up the content model list with paging and model type. When action is view, it also records
 * whether the current user may view the field, sort and layout list pages.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Base.Fun;
using Web.Model;
using Web.Model.Admin;
using Web.UI;
using Web.UI.Admin;
using Web.UI.Admin.Content;
using Web.UI.Admin.Manager;

namespace VelbeVio.Admin.Content.Model
{
    public partial class Lists : Permissions
    {
        protected string page = "";
        protected string action = "";
        protected string type = "0";
        protected bool FieldIsView = false;
        protected bool SortIsView = false;
        protected bool LayoutIsView = false;
        protected string modelID = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            // Compared case-insensitively; other actions leave the three view flags false.
            if (action.ToLower().Equals("view"))
            {
                // Each flag is a view permission check on a sibling page path built from
                // Management.GetDirectory().
                FieldIsView = Users.CheckPermission(
                    Management.GetDirectory() + "Content/Model_Field/Lists.aspx", AdminFileType._btype_view);
                SortIsView = Users.CheckPermission(Management.GetDirectory() + "Content/Model_Sort/Lists.aspx",
                    AdminFileType._btype_view);
                LayoutIsView = Users.CheckPermission(Management.GetDirectory() + "Content/Model_Layout/Lists.aspx",
                    AdminFileType._btype_view);
            }
            type = fun.IsZero(Fetch.getpost("type"));
            page = Fetch.post("page");
            // A page value that fails fun.pnumeric falls back to page "1".
            if (fun.pnumeric(page) == false)
            {
                page = "1";
            }
            modelID = Fetch.getpost("modelID");
        }
    }
}
