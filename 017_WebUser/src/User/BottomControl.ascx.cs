using System;
using Web.UI.Admin;
using Web.UI.Admin.System;
using Web.Model.Admin.System;
namespace WebUser.User
{
    public partial class BottomControl : System.Web.UI.UserControl
    {
        protected string CopyRight = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            Web.Model.Admin.System.SiteInfo sModel = new Web.UI.Admin.System.SiteInfo().GetInfo();
            CopyRight =  sModel.CopyRight;
        }
    }
}
