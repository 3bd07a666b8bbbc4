/*
 * Draws a new four-character verification code as a JPEG image and stores the same code in session
 * under CmsPlusGetCode.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Base.VerifyCode;
using Base.Fun;

namespace VelbeVio.Plus
{
    public partial class CheckCode : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            VerifyCode vcode = new VerifyCode();
            Response.ContentType = "image/JPEG";
            string code = vcode.CreateVerifyCode(4);
            vcode.CreateImageOnPage(code, this.Context);
            // Clearing before adding leaves the session holding only the code from the latest
            // image.
            Base.Fun.Session.ClearSession("CmsPlusGetCode");
            Base.Fun.Session.AddSession("CmsPlusGetCode", code);
            Response.End();
        }
    }
}
