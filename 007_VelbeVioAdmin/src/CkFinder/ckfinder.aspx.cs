/*
 * Page_Load is empty, so this page adds no load-time logic beyond what its Web.UI.Permissions base
 * class does.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace VelbeVio.Admin.CkFinder
{
    public partial class ckfinder :Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
