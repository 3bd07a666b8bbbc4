/*
 * Deletes one member through WebLogin.DAL.User.Del when the posted ID passes fun.pnumeric; either
 * way it ends the response without rendering page markup.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Base.Fun;
using WebLogin.DAL;
using Web.UI;

namespace WebUser.Admin.User
{
    public partial class Del :Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Fetch.getpost("ID");
            if (fun.pnumeric(id))
            {
                WebLogin.DAL.User dcu = new WebLogin.DAL.User();
                dcu.Del(id);
            }
            Response.End();
        }
    }
}
