/*
 * Edits one custom item by id. On action "save" only title, order and id are sent to Update, so
 * parent, depth and group are not taken from the request. Otherwise the item is read, and its
 * title, order and parent name fill the protected fields.
 */
using System;
using Web.UI;
using Base.Fun;
using Web.UI.Admin.System;
using Web.Language;
using VelbeVio.Window;
using Web.BLL.Admin.System;
using System.Collections.Generic;
using Web.Model.Admin.System;
using Web.Model.Admin.Manager;
using Web.UI.Admin.Manager;

namespace VelbeVio.Admin.Sys.Custom.Item
{
    public partial class Modi : Permissions
    {
        #region [ Page Load]

        protected string OrderID = "";
        protected string Title = "";
        protected string ParentName = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Fetch.getpost("id");
            if (!fun.pnumeric(id))
            {
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                Response.End();
                return;
            }
            string action = Fetch.getpost("action");

            Web.BLL.Admin.System.Custom_Item item = new Web.BLL.Admin.System.Custom_Item();
            if (action.Equals("save"))
            {
                // This local Title hides the field of the same name; the save path ends the
                // response, so the field is left unset on save.
                string Title = Fetch.getpost("Title");
                OrderID = fun.IsZero(Fetch.getpost("OrderID"));
                if (Title.Length > 0)
                {
                    Web.Model.Admin.System.Custom_Item modi = new Web.Model.Admin.System.Custom_Item();
                    modi.orderid = OrderID;
                    modi.title = Title;
                    modi.id = id;
                    // Update must report more than zero rows to count as success; the reload then
                    // selects this id.
                    if (item.Update(modi) > 0)
                    {
                        WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("修改成功！"));
                        Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", id, true));
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("修改失败！"));
                    }
                }
                // An empty Title ends here with no alert.
                Response.End();
            }
            else
            {
                Web.Model.Admin.System.Custom_Item read = item.Read(id);
                Title = read.title;
                OrderID = read.orderid;
                // An item whose parent id fun.pnumeric rejects shows the top-level text instead of
                // a parent title.
                ParentName = Language.getKeyValue("作为一级选项");
                if (fun.pnumeric(read.parentid))
                {
                    ParentName = Web.UI.Admin.System.Custom_Item.GetTitle(read.parentid);
                }
            }
        }

        #endregion
    }
}
