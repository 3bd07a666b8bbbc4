/*
 * Prepares the avatar page. After the same login guard as the other member pages, it derives
 * large, middle and small avatar URLs from the logged-in user's UserFaceUrl. Each URL comes from
 * one UserFaceUrlCut call with its own size setting.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Base.Fun;
using WebLogin.UI;

namespace WebUser.User
{
    public partial class MyUserFaceUrl : Permissions
    {
        protected string Large = "";
        protected string Middle = "";
        protected string Small = "";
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
            // LoginModel is read after the guard, so a visitor who failed either check never
            // reaches this point.
            string UserFaceUrl = LoginModel.UserFaceUrl;
            // Each call passes the stored face URL, a size-specific path under userface/ and the
            // matching Cut_Model value.
            Large = WebLogin.UI.User.UserFaceUrlCut(UserFaceUrl, "userface/atavar_large_10.jpg", WebLogin.UI.User.Cut_Model.Large);
            Middle = WebLogin.UI.User.UserFaceUrlCut(UserFaceUrl, "userface/atavar_middle_10.jpg", WebLogin.UI.User.Cut_Model.Middle);
            Small = WebLogin.UI.User.UserFaceUrlCut(UserFaceUrl, "userface/atavar_small_10.jpg", WebLogin.UI.User.Cut_Model.Small);

        }
    }
}
