/*
 * Page_Load does no work, so no data is prepared on the server side for the menu list page.
 */
using System;
using Web.Model.Admin.Content;
using Web.UI.Admin.Content;
using Web.UI.Admin.Manager;
using Web.UI;
using Base.Fun;
using Web.UI.Admin.System;
using System.Data.SqlClient;
using Web.Model.Admin.System;
using Web.Model.Admin.Manager;
using WebLogin.Model;

namespace WebUser.Admin.User.Menu
{
    public partial class Lists : Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
