/*
 * Code-behind for the third-party login list page: it only copies the action request value into a
 * field that the markup can read.
 */
using System;
using Base.Fun;
using VelbeVio.Window.List.Grid;
using WebLogin.DAL;

namespace WebUser.Admin.User.Three
{
    public partial class Lists : Web.UI.Permissions
    {
        protected String action = "";
        protected void Page_Load(object sender, System.EventArgs e)
        {
            action = Fetch.getpost("action");
        }
    }
}
