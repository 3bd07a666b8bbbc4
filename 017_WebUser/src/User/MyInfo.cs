/*
 * Prepares the member profile page. A visitor without a numeric UserID is sent to login.aspx by a
 * script that redirects the top frame, and a failed login check ends the response. The user record
 * is then loaded, and the site setup decides which extra output strings are filled.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Base.DataBase;
using Base.Fun;
using WebLogin.DAL;
using WebLogin.Model;
using WebLogin.UI;

namespace WebUser.User
{
    public partial class MyInfo :Permissions
    {
        /// <summary>
        /// Replaced by the loaded record in Page_Load.
        /// </summary>
        protected WebLogin.Model.User uModel = new WebLogin.Model.User();
        protected string EmailStr = "";
        protected string UserTypeString = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!fun.pnumeric(UserID))
            {
                Response.Write("<script type=\"text/javascript\">top.location.href='login.aspx';</script>");
                Response.End();
            }
            else
            {
                if (!WebLogin.Login.UserLogin(LoginModel))
                {
                    Response.End();
                }
            }
            var bll = new WebLogin.DAL.User();
            uModel = bll.View(UserID);
            if (fun.pnumeric(uModel.UserID))
            {
                WebLogin.Model.Setup sModel = WebLogin.UI.Setup.Read();

                // The user-type field HTML is built only when the user has a numeric type and the
                // setup flag IsUserType is "1".
                if (fun.pnumeric(uModel.UserType) && sModel.IsUserType.Equals("1"))
                {
                    UserTypeString = Web.UI.Admin.Arti.GetAddStrModel(uModel.UserType, Web.Model.Admin.Content.Model_Layout.TypeLayout.UserType, uModel.UserID, true, "0", true);
                }

                // When IsEmail is "1", a notice warns that changing the mailbox deactivates the
                // account until the new mailbox is activated.
                if (sModel.IsEmail.Equals("1"))
                {
                    EmailStr = "信箱需要激活，修改为其它信箱时，帐号进入未激活状态，请激活信箱。";
                }
            }
            else
            {
                // The lookup returned no numeric UserID, so the response ends.
                Response.End();
            }

        }
    }
}
