/*
 * Adds one item to a custom group. GroupID must pass fun.pnumeric or the request stops with a
 * parameter error, and ParentID goes through fun.IsZero. On action "save" a non-empty Title is
 * inserted with the group, parent, OrderID and a depth from Custom_Item.GetDepth. Otherwise only
 * ParentName is set for the form.
 */
using System;
using Web.UI;
using Base.Fun;
using Web.Language;
using VelbeVio.Window;
using Web.BLL.Admin.System;
using Web.UI.Admin.System;
using VelbeVio.Window.List.Grid;
namespace VelbeVio.Admin.Sys.Custom.Item
{
    public partial class Add : Permissions
    {
        #region [ Page Load ]

        /// <summary>
        /// Holds the parent item's title, or the top-level text when there is no usable parent.
        /// </summary>
        protected string ParentName = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            string parentid = fun.IsZero(Fetch.getpost("ParentID"));
            string groupid = Fetch.getpost("GroupID");
            if (!fun.pnumeric(groupid))
            {
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                Response.End();
                return;
            }
            string action = Fetch.getpost("action");
            if (action.Equals("save"))
            {
                string Title = Fetch.getpost("Title");
                string OrderID = fun.IsZero(Fetch.getpost("OrderID"));
                if (Title.Length > 0)
                {
                    Web.BLL.Admin.System.Custom_Item item = new Web.BLL.Admin.System.Custom_Item();
                    Web.Model.Admin.System.Custom_Item modi = new Web.Model.Admin.System.Custom_Item();
                    modi.customid = groupid;
                    // Depth comes from Custom_Item.GetDepth of the parent id rather than from the
                    // request.
                    modi.depth = Web.UI.Admin.System.Custom_Item.GetDepth(parentid);
                    modi.parentid = parentid;
                    modi.orderid = OrderID;
                    modi.title = Title;

                    string id = item.Insert(modi);
                    // Only an id accepted by fun.pnumeric counts as inserted; the reload then
                    // selects that id.
                    if (fun.pnumeric(id))
                    {
                        WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("添加成功！"));
                        Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", id, true));
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("添加失败！"));
                    }
                }
                // An empty Title ends here with no alert.
                Response.End();
            }
            else
            {

                // Defaults to the top-level text, replaced by the parent's title when ParentID
                // passes fun.pnumeric.
                ParentName = Language.getKeyValue("作为一级选项");
                if (fun.pnumeric(parentid))
                {
                    ParentName = Web.UI.Admin.System.Custom_Item.GetTitle(parentid);
                }
            }
        }

        #endregion
    }
}
