/*
 * Prepares the left menu page. Requests must pass fun.IsSelfRefer and fun.ispost. A logged-in user
 * then gets id from the posted value, or from Users.GetFirstBMenuID when that value fails
 * fun.pnumeric; anyone else is sent to WindowsReturn.Login.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Base.Fun;
using Web.UI.Admin.Manager;
using VelbeVio.Window;
using Web.UI;
using Web.UI.Admin.System;
namespace VelbeVio.Admin
{
    public partial class Left : System.Web.UI.Page
    {
        protected string id = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Base.Fun.fun.IsSelfRefer() || !Base.Fun.fun.ispost())
            {
                Response.End();
                return;
            }
            if (Users.CheckLogin())
            {
                id = Fetch.getpost("id");
                if (!fun.pnumeric(id))
                {
                    id = Users.GetFirstBMenuID();
                }
                // Returning without Response.End lets the page markup render using id.
                return;
            }
            WindowsReturn.Login();
            Response.End();
        }
    }
}
