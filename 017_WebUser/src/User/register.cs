/*
 * Handles two cases on one page: an email activation link, which carries a numeric UserID and a
 * non-empty EmailCode, or the plain registration form. For activation it sets IsActive and records
 * in IsActiveReturn whether EmailReg accepted the code. Otherwise it reads the setup and, when
 * user types are enabled, builds radio inputs for each open user-type model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Base.Fun;
using Web.Model.Admin.Content;
using Web.UI.Admin;
using WebLogin.UI;

namespace WebUser.User
{
    public partial class register : System.Web.UI.Page
    {
        protected WebLogin.Model.Setup sModel = new WebLogin.Model.Setup();
        protected StringBuilder UserTypeStr = new StringBuilder();
        protected bool IsActive;
        protected bool IsActiveReturn;
        protected void Page_Load(object sender, EventArgs e)
        {
            string userid = Fetch.getpost("UserID");
            string EmailCode = Fetch.getpost("EmailCode");
            // Both parts are required: UserID=12 with an empty EmailCode falls through to the
            // registration branch.
            if (fun.pnumeric(userid) && EmailCode.Length > 0)
            {
                IsActive = true;
                // IsActiveReturn stays false when EmailReg rejects the code, so the page can tell
                // an attempted activation from a successful one.
                if (WebLogin.UI.User.EmailReg(userid, EmailCode))
                {
                    IsActiveReturn = true;
                }
            }
            else
            {
                // Only the registration branch loads the setup, so activation requests keep a
                // default Setup.
                sModel = WebLogin.UI.Setup.Read();

                if (sModel.IsUserType.Equals("1"))
                {
                    List<Model> ModelList = Web.UI.Admin.Content.Model.GetModelValue(m => m.Type == global::Web.Model.Admin.Content.Model.TypeEnum.UserType && m.IsOpen.Equals("1"));
                    if (ModelList.Count > 0)
                    {
                        var i = 0;
                        foreach (Model model in ModelList)
                        {
                            // The first model is pre-checked, and each input is followed by the
                            // model name and its Register-layout fields from GetAddStrModel.
                            UserTypeStr.Append("<input type=\"radio\" value=\"" + model.ModelID + "\"" + (i == 0 ? " checked=\"checked\"" : "") + " name=\"UserType\"/>&nbsp;" + model.ModelName
                                + global::Web.UI.Admin.Arti.GetAddStrModel(model.ModelID, global::Web.Model.Admin.Content.Model_Layout.TypeLayout.Register, "0", true, "0", true));
                            i++;
                        }
                    }
                }
            }
        }
    }
}
