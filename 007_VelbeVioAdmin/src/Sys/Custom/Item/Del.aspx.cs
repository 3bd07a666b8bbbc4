/*
 * Deletes one custom item through Web.UI.Admin.System.Custom_Item.Del when the posted id passes
 * fun.pnumeric; this page writes nothing itself before ending the response.
 */
using System;
using Base.Fun;
using Web.UI;
using Web.BLL.Admin.System;
using Web.UI.Admin.System;

namespace VelbeVio.Admin.Sys.Custom.Item
{
    public partial class Del : Permissions
    {
        #region [ page load ]
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Fetch.getpost("id");
            if (fun.pnumeric(id))
            {
                Web.UI.Admin.System.Custom_Item.Del(id);
            }
            Response.End();
        }

        #endregion
    }
}
