/*
 * Handles the admin login form post: it checks the one-time captcha, then the user name and
 * password, and redirects to the admin home on success.
 */
using System;
using Base.Fun;
using Web.UI.Admin.Manager;

namespace VelbeVio.Admin
{
    /// <summary>
    /// 管理员登录：验证码(ValidateCode.aspx 存于会话 CmsGetCode)正确后以用户名、密码登录，成功后进入后台首页
    /// </summary>
    public partial class Login : System.Web.UI.Page
    {
        protected string Message = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!fun.ispost())
            {
                return;
            }
            string code = Base.Fun.Session.GetSession("CmsGetCode");
            // A code is good for one try.
            Base.Fun.Session.ClearSession("CmsGetCode");
            // An empty stored code also fails, so a post without a fresh captcha cannot pass. The
            // comparison ignores case.
            if (code.Length == 0 || !code.Equals(Fetch.post("ValidateCode"), StringComparison.OrdinalIgnoreCase))
            {
                Message = Web.Language.Language.getKeyValue("错误：验证码不正确。");
                return;
            }
            // On failure, Users.Login fills Message, which the page then shows.
            if (Users.Login(Fetch.post("UserName"), Fetch.post("PassWord"), out Message))
            {
                Base.Fun.Management.SetDirectory();
                Response.Redirect("Default.aspx");
            }
        }
    }
}
