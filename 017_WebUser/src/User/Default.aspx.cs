/*
 * Member home page. A request whose UserID fails fun.pnumeric is redirected to login.aspx.
 * Otherwise WebLogin.UI.RankJurisdiction.ReadMenu fills oneMenu and twoMenu from LoginModel for
 * the markup to render.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using WebLogin.DAL;
using WebLogin.Model;
using System.Web.Security;

using System.Text;

using Base.Fun;
using WebLogin.UI;
namespace WebUser.User
{
    public partial class Default : WebLogin.UI.Permissions
    {
        protected StringBuilder oneMenu = new StringBuilder();
        protected StringBuilder twoMenu = new StringBuilder();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!fun.pnumeric(UserID))
            {
                Response.Redirect("login.aspx");
                Response.End();
            }
            else
            {
                // The two builders are passed by ref, so ReadMenu may append to them or replace
                // them.
                WebLogin.UI.RankJurisdiction.ReadMenu(LoginModel, ref oneMenu, ref twoMenu);
            }
        }
    }
}
