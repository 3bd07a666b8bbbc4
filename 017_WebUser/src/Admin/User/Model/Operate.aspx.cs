using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Base.Fun;
using Web.UI.Admin.Content;
using Web.UI.Admin.Collection;
using Web.UI.Admin.System;
using Web.UI.Admin.Model;
using Web.UI.Admin.Template;
using VelbeVio.Window;
using Web.UI.Admin.Advertisement;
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
