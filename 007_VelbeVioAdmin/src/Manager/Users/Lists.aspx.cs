/*
 * Reads the paging, action and user-name filter values that the list markup uses through these
 * protected fields.
 */
using System;
using Web.UI;
using Web.UI.Admin.Manager;
using Base.Fun;
using VelbeVio.Window;

namespace VelbeVio.Admin.Manager.Users
{
    public partial class Lists : Permissions
    {
        protected string page = "";
        protected string action = "";
        protected string UserName = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            //判断是否分页
            page = Fetch.post("page");
            // The page number is read with Fetch.post, while the other values use Fetch.getpost.
            // Any value failing fun.pnumeric, including an empty one, falls back to page 1.
            if (!fun.pnumeric(page))
            {
                page = "1";
            }
            //操作类型
            action = Fetch.getpost("action");
            //用户名称
            UserName = fun.NoCon(Server.UrlDecode(Fetch.getpost("UserName")));
        }//end fun

    }//end class
}
