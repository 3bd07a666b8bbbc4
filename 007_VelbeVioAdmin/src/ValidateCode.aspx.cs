/*
 * Serves a JPEG image of a new four-character code and keeps the same code in session key
 * CmsGetCode.
 */
using System;
using System.Web.UI;
using Base.Error;
using Base.Fun;
using Base.VerifyCode;

namespace VelbeVio.Admin
{
    public class ValidateCode : Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                Response.ContentType = "image/JPEG";
                var code = new VerifyCode();
                string str = code.CreateVerifyCode(4);

                code.CreateImageOnPage(str, Context);
                // The old session value is cleared before the new one is added, so the stored code
                // matches the image just drawn.
                Base.Fun.Session.ClearSession("CmsGetCode");
                Base.Fun.Session.AddSession("CmsGetCode", str);
                Response.End();
            }
            catch (Exception c)
            {
                Base.Error.Error.WriteError(c);
            }
            finally
            {
                GC.Collect();
            }
        }
    }
}
