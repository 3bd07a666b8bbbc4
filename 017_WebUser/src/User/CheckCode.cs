/*
 * Serves a captcha image: it draws a code from CreateVerifyCode(4) into the response, clears any
 * earlier "CmsUserGetCode" session value, stores the new code there for later comparison, and ends
 * the response.
 */
using System;
using System.Web;
using System.Web.UI;
using Base.Fun;
using Base.VerifyCode;

namespace WebUser.User
{
    public partial class CheckCode : System.Web.UI.Page
    {
        /// <summary>
        /// 获取验证码
        /// 验证码存于 CmsUserGetCode session
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            var v = new VerifyCode();
            string code = v.CreateVerifyCode(4);
            v.CreateImageOnPage(code, Context);

            Base.Fun.Session.ClearSession("CmsUserGetCode");
            Session["CmsUserGetCode"] = code;

            Response.End();
        }
    }
}
