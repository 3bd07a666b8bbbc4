/*
 * Prepares state for the form-model list page. When action equals "view" in any letter case, three
 * flags record whether the user may open the field, sort and layout list pages. page is read with
 * Fetch.post and falls back to "1" when it fails fun.pnumeric. modelID is copied from the request
 * as given.
 */
using System;
using System.Web;
using Base;
using Base.Fun;
using Web.UI.Admin.Content;
using Web.UI;
using Web.UI.Admin.Manager;
using Web.Model;

namespace VelbeVio.Admin.Sys.UniversalFrom {
    public partial class Lists : Permissions {
        protected string page = "";
        protected string action = ""; 
        protected string type = "2";
        protected string modelID = "";
        protected bool FieldIsView,SortIsView,IsLayoutView;
        protected void Page_Load(object sender, EventArgs e) {
            action = Fetch.getpost("action");
            if (action.ToLower().Equals("view")) {
                //检查自定义表单是否有权限访问
                FieldIsView = Users.CheckPermission(Management.GetDirectory() + "System/UniversalFrom/Field/Lists.aspx", AdminFileType.Files);
                // Each flag is a separate CheckPermission call on a path under
                // Management.GetDirectory(). When action is not "view", all three stay false.
                SortIsView = Users.CheckPermission(Management.GetDirectory() + "System/UniversalFrom/Sort/Lists.aspx", AdminFileType.Files);
                IsLayoutView = Users.CheckPermission(Management.GetDirectory() + "System/UniversalFrom/Layout/Lists.aspx", AdminFileType.Files);
            }
            page = Fetch.post("page");
            if (!fun.pnumeric(page)) {
                page = "1";
            }
            modelID = Fetch.getpost("modelID");
        }
    }
}
