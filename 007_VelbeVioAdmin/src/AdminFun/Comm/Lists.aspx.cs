/*
 * On a self-referred request from a logged-in user, a posted OrderID, when present, is passed to
 * FastBar.SetOrder and the user's menu markup is written out. The posted page number and the
 * action value are then stored in protected fields, which the page's markup can read.
 */
using System;
using Base.Fun;
using VelbeVio.Window;
using Web.UI;
using Web.UI.Admin.Manager;
using Base.Page;
using Base.Web;
using Base.IO;



namespace VelbeVio.Admin.AdminFun.Comm
{
    public partial class Lists : System.Web.UI.Page
    {
        protected string page = "";
        protected string action = "";
        protected string OrderID = "";
        protected string Sql = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (fun.IsSelfRefer() && Users.CheckLogin())
            {
      
                OrderID = fun.NoCon(Fetch.post("OrderID"));
                if (!string.IsNullOrEmpty(OrderID))
                {
                    FastBar.SetOrder(OrderID);
                    Response.Write(Web.UI.Admin.Manager.UserMenu.UserMenuStr(Users.GetUserInfo().UserName));
                }
                page = Fetch.post("page");
                // A missing or non-numeric page value falls back to "1", so page always holds a
                // number after a checked request.
                if (!fun.pnumeric(page))
                {
                    page = "1";
                }
              
                action = Fetch.getpost("action");
            }
        }
    }
}
