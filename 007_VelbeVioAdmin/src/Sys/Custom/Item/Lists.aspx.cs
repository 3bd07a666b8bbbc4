/*
 * Prepares paging state for the item list of one custom group. GroupID must pass fun.pnumeric or
 * the request stops with a parameter error. The protected fields are set only here.
 */
using System;
using Web.UI;
using Base.Fun;
using Web.UI.Admin.System;
using VelbeVio.Window;
using Web.Language;

namespace VelbeVio.Admin.Sys.Custom.Item
{
    public partial class Lists : Permissions
    {
        #region [ Page Load]

        protected string action = "";
        protected string page = "";
        protected string GroupID = "";
        protected string ParentID = "";
        protected string ItemID = "";
        protected string SelectID = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            GroupID = Fetch.getpost("GroupID");
            ParentID = fun.IsZero(Fetch.getpost("ParentID"));
            SelectID = Fetch.getpost("SelectID");
            if (fun.pnumeric(GroupID))
            {
                action = Fetch.getpost("action");
                page = Fetch.getpost("page");
                // A missing page value, or one that fun.pnumeric rejects, becomes "1".
                if (!fun.pnumeric(page))
                {
                    page = "1";
                }
                // A SelectID overrides the posted page with the page that Custom_Item.getPage
                // finds for that item within the group and parent.
                if (fun.pnumeric(SelectID))
                {
                    page = Web.UI.Admin.System.Custom_Item.getPage(SelectID, GroupID, ParentID);
                }

                // ItemID is filled only when ParentID passes fun.pnumeric, and then comes from
                // Custom_Item.GetParentID.
                if (fun.pnumeric(ParentID))
                {
                    ItemID = Web.UI.Admin.System.Custom_Item.GetParentID(ParentID);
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
