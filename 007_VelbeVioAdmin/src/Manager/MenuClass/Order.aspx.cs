/*
 * Saves a new display order for menu classes, menu files or both in one request, each taken from
 * its own posted field. If either was saved, the reply is a script that reloads the class list
 * view into the .Rnr element.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Base.Fun;
using VelbeVio.Window;
using Web.Language;
using Web.UI.Admin.Manager;

namespace VelbeVio.Admin.Manager.MenuClass
{
    public partial class Order : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string ID_1 = fun.NoCon(Fetch.post("OrderID_M"));//后台菜单ID
            string ID = fun.NoCon(Fetch.post("OrderID"));//后台文件ID
            // Set by either branch, so one reload covers both saves. If neither field was posted,
            // the reply stays empty.
            bool order = false;

            if (!string.IsNullOrEmpty(ID_1))
            {
                Web.UI.Admin.Manager.MenuClass.SetOrder(ID_1);
                order = true;
            }

            if (!string.IsNullOrEmpty(ID))
            {
                Web.UI.Admin.Manager.MenuFiles.SetOrder(ID);
                order = true;
            }


            if (order)
            {
                // Reloads Lists.aspx with action=view so the tree shows the new order.
                Response.Write("<script type=\"text/javascript\">AjaxFun('Manager/MenuClass/Lists.aspx', 'action=view', ' ', '.Rnr');</script>");
            }
            Response.End();
        }
    }
}
