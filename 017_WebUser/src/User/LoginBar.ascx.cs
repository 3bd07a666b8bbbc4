/*
 * Login bar control. For a UserID that passes fun.pnumeric, it reads isurl, and viewdiv through
 * fun.NoSql, from the request. Otherwise it ends the response, so nothing renders. After that
 * check it reads the IsOpenLoginCode setup flag for the markup.
 */
using System;

using Base.Fun;
using System.Web.Security;
using WebLogin.Model;
using WebLogin.DAL;

using WebLogin.UI;
namespace WebUser.User
{
    public partial class LoginBar : WebLogin.UI.Permissions
    {
        protected String isurl = "";
        protected String viewdiv = "";
        protected String IsOpenLoginCode = "";
        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (fun.pnumeric(UserID))
            {
                isurl=Fetch.getpost("isurl");
                viewdiv = fun.NoSql(Fetch.getpost("viewdiv"));
            }
            else
            {
                Response.End();
            }
            WebLogin.Model.Setup sModelRM = WebLogin.UI.Setup.Read();
            IsOpenLoginCode = sModelRM.IsOpenLoginCode;
        }
    }
}
