/*
 * Saves new order values for several custom items sent in one request and then reloads grid flex1.
 */
using System;
using Base.Fun;
using Web.UI;
using VelbeVio.Window;
using Web.BLL.Admin.System;
using System.Collections.Generic;
using Web.Model.Admin.System;

namespace VelbeVio.Admin.Sys.Custom.Item
{
    public partial class Order : Permissions
    {
        #region [ Page Load]

        protected void Page_Load(object sender, EventArgs e)
        {
            string OrderID = Fetch.getpost("OrderID");
            // OrderID alternates item id and order value, separated by commas; with the commas
            // removed, the whole string must pass fun.pnumeric.
            if (fun.pnumeric(OrderID.Replace(",", "")))
            {
                string[] OrderIDarray = OrderID.Split(new char[] { ',' });
                
                List<Web.Model.Admin.System.Custom_Item> list = new List<Web.Model.Admin.System.Custom_Item>();
                Web.BLL.Admin.System.Custom_Item item = new Web.BLL.Admin.System.Custom_Item();
                // Pairs are read starting at even indexes: "5,1,8,2" gives item 5 order 1 and item
                // 8 order 2.
                for (int i = 0; i < OrderIDarray.Length; i += 2)
                {
                    Web.Model.Admin.System.Custom_Item modi = new Web.Model.Admin.System.Custom_Item();
                    modi.id = OrderIDarray[i];
                    modi.orderid = OrderIDarray[i + 1];
                    list.Add(modi);
                }
                // All pairs go to SetOrderID in a single call.
                item.SetOrderID(list);
                Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", true));
            }
            Response.End();
        }

        #endregion
    }
}
