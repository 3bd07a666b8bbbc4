/*
 * Toggles the flag from SiteInfo.GetIsAutoDel. "1" becomes "0", and any other value, including an
 * empty one, becomes "1".
 */
using System;
using Web.UI.Admin.System;

namespace VelbeVio.Admin.Sys.Files
{
    public class Modi : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string AutoTimePlay = Web.UI.Admin.System.SiteInfo.GetIsAutoDel();
            if (AutoTimePlay.Equals("1"))
            {
                Web.UI.Admin.System.SiteInfo.SetIsAutoDel("0");
            }
            else
            {
                Web.UI.Admin.System.SiteInfo.SetIsAutoDel("1");
            }
        }
    }
}
