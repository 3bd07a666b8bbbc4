/*
 * Writes the result of Web.UI.Admin.Content.Model.SetIsOpen for the posted modelID when it passes
 * fun.pnumeric; the response always ends afterwards.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Base.Fun;
using Web.UI.Admin.Content;
using Web.UI.Admin.System;
using VelbeVio.Window;
using Web.UI;

namespace WebUser.Admin.User.Model
{
    public partial class Operate : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Fetch.getpost("modelID");
            if (fun.pnumeric(id))
            {
                Response.Write(Web.UI.Admin.Content.Model.SetIsOpen(id));
            }
            Response.End();
        }
    }
}
