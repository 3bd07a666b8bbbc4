/*
 * Writes the RegMessage text from WebLogin.UI.Setup.Read as the whole response and ends it, so
 * none of the page markup is rendered.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using WebLogin.DAL;

using Base.Fun;
using WebLogin.Model;
using WebLogin.UI;


namespace WebUser.User
{
    public partial class Agreement : System.Web.UI.Page
    {
        protected void Page_Load(object sender, System.EventArgs e)
        {
            WebLogin.Model.Setup setupM = WebLogin.UI.Setup.Read();
            Response.Write(setupM.RegMessage);
            Response.End();
        }
    }
}
