/*
 * Sets the action and page fields for the custom group list. page is read with Fetch.post rather
 * than Fetch.getpost, and falls back to "1" when fun.pnumeric rejects it.
 */
using System;
using Web.UI;
using Base.Fun;
using Web.Model.Admin.System;
using Web.BLL.Admin.System;
using Web.UI.Admin.System;
using VelbeVio.Window;
using Web.Language;

namespace VelbeVio.Admin.Sys.Custom
{
    public partial class Lists : Permissions
    {
        #region [ Page Load]

        protected string page = "";
        protected string action = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            page = Fetch.post("page");
            if (!fun.pnumeric(page))
            {
                page = "1";
            }
        }
        #endregion
    }
}
