/*
 * Serves the menu class list page, which Order reloads with action=view. Page_Load is empty, so
 * content comes from the markup and base class.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Web.Language;
using VelbeVio.Window;
using Base.Fun;
using Web.Model.Admin.Manager;
using Web.UI;

namespace VelbeVio.Admin.Manager.MenuClass
{
    public partial class Lists : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            
        }
    }
}
