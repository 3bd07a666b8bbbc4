/*
 * Writes the add-page field HTML of one member model, chosen by the posted ModelID. Nothing is
 * written when ModelID fails fun.pnumeric, and the response always ends afterwards.
 */
using System;
using Web.Model.Admin.Content;
using Web.UI.Admin.Content;
using Web.UI.Admin.Manager;
using Web.UI;
using Base.Fun;
using Web.UI.Admin.System;
using System.Data.SqlClient;
using Web.Model.Admin.System;
using Web.Model.Admin.Manager;

namespace WebUser.Admin.User
{
    public partial class LoadUserModel : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string modelID = Fetch.getpost("ModelID");
            if (fun.pnumeric(modelID))
            {
                Response.Write(Web.UI.Admin.Arti.GetAddStrModel(modelID, Web.Model.Admin.Content.Model_Layout.TypeLayout.添加页, "0", true, "0"));
            }
            Response.End();
        }
    }
}
