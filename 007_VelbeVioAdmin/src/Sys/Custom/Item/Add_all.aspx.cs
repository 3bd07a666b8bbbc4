/*
 * Adds many items to one custom group at once. TitleList is split into lines, and each line is
 * inserted under the same group, parent and depth. GroupID is required and ParentID goes through
 * fun.IsZero. Without action "save" only ParentName is prepared, as on the single-item add page.
 */
using System;
using VelbeVio.Window;
using Base.Fun;
using Web.Language;
using Web.UI;
using Web.BLL.Admin.System;
using Web.UI.Admin.System;
namespace VelbeVio.Admin.Sys.Custom.Item
{
    public partial class Add_all : Permissions
    {
        #region [ Page Load ]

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
                string TitleList = Fetch.getpost("TitleList");
                if (TitleList.Length > 0)
                {
                    // Blank lines are dropped, so "a\r\n\r\nb" inserts two items, "a" and "b".
                    string[] TitleListarray = TitleList.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                    Web.BLL.Admin.System.Custom_Item item = new Web.BLL.Admin.System.Custom_Item();
                    // One model serves all inserts; only title changes between them, and every
                    // item gets order "0".
                    Web.Model.Admin.System.Custom_Item modi = new Web.Model.Admin.System.Custom_Item();
                    modi.customid = groupid;
                    modi.depth = Web.UI.Admin.System.Custom_Item.GetDepth(parentid);
                    modi.parentid = parentid;
                    modi.orderid = "0";
                    foreach (string strstr in TitleListarray)
                    {
                        modi.title = strstr;
                        item.Insert(modi);
                    }
                    // The success alert and grid reload follow the loop whatever each Insert
                    // returned.
                    WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("批量添加成功！"));
                    Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", true));
                }
                // A blank TitleList ends here with no message.
                Response.End();
            }
            else
            {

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
