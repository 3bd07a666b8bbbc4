/*
 * Password recovery page. When UserID passes fun.pnumeric and PassCode is non-empty, both go to
 * WebLogin.UI.User.EmailSendPassWord_1, and a false result clears isgo for the markup. When either
 * value is missing, isgo stays true and nothing is called.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using WebLogin.DAL;
using WebLogin.Model;
using System.Web.Security;

using Base.Fun;
using WebLogin.UI;

namespace WebUser.User
{
    public partial class forget : System.Web.UI.Page
    {
        protected String UserID = "";
        protected String PassCode = "";
        protected Boolean isgo = true;
        protected void Page_Load(object sender, System.EventArgs e)
        {
            UserID = Fetch.getpost("UserID");
            PassCode = Fetch.getpost("PassCode");
            if (fun.pnumeric(UserID) && PassCode.Length > 0 )
            {
                if (WebLogin.UI.User.EmailSendPassWord_1(UserID, PassCode) == false)
                {
                    isgo = false;
                }
            }
        }
    }
}
