/*
 * Builds an information form for a user held in session, and ends the response when the session's
 * UserID is not numeric. When the setup flag IsUserType is "1", each open user-type model becomes
 * a radio input named UserType. The model's register-layout fields are appended after its name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using Base.Fun;
using WebLogin.UI;

namespace WebUser.User.Three
{
    public partial class AddInfo : System.Web.UI.Page
    {
        protected bool IsActive;
        protected bool IsActiveReturn;
        protected WebLogin.Model.Setup sModel = new WebLogin.Model.Setup();
        protected StringBuilder UserTypeStr = new StringBuilder();
        protected void Page_Load(object sender, EventArgs e)
        {
            string UserID = Base.Fun.Session.GetSession("UserID");
            if (fun.pnumeric(UserID))
            {
                // The setup is read only for a user already in session, so sModel stays a default
                // instance otherwise.
                sModel = WebLogin.UI.Setup.Read();

                if (sModel.IsUserType.Equals("1"))
                {
                    List<Web.Model.Admin.Content.Model> ModelList = Web.UI.Admin.Content.Model.GetModelValue(m => m.Type == Web.Model.Admin.Content.Model.TypeEnum.UserType && m.IsOpen.Equals("1"));
                    // With no open user-type models, UserTypeStr stays empty and no radios are
                    // shown.
                    if (ModelList.Count > 0)
                    {
                        var i = 0;
                        foreach (Web.Model.Admin.Content.Model model in ModelList)
                        {
                            // Example: with models A and B, only A's input carries
                            // checked="checked", so exactly one type is preselected.
                            UserTypeStr.Append("<input type=\"radio\" value=\"" + model.ModelID + "\"" + (i == 0 ? " checked=\"checked\"" : "") + " name=\"UserType\"/>&nbsp;" + model.ModelName
                                + Web.UI.Admin.Arti.GetAddStrModel(model.ModelID, Web.Model.Admin.Content.Model_Layout.TypeLayout.Register, "0", true, "0", true));
                            i++;
                        }
                    }
                }
            }
            else
            {
                Response.End();
            }
        }
    }
}
