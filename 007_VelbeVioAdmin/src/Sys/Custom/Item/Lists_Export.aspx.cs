/*
 * Exports the items of a custom group through Custom_Item.Export when GroupID passes fun.pnumeric.
 * A false return means nothing was exported and shows an alert. The response is ended in every
 * case.
 */
using System;
using Web.UI;
using Base.Fun;
using Web.UI.Admin.System;
using System.Web.Services;
using System.Web;
using System.Xml.Serialization;
using VelbeVio.Window;


namespace VelbeVio.Admin.Sys.Custom.Item
{
    public partial class Lists_Export : Permissions
    {
        #region [ page load ]
        protected void Page_Load(object sender, EventArgs e)
        {
            string groupid = Fetch.getpost("GroupID");
            if (fun.pnumeric(groupid))
            {
                if (!Web.UI.Admin.System.Custom_Item.Export(groupid))
                {
                    WindowsReturn.WindowsReturnAlert("没有导出内容");
                }
            }
            Response.End();
        }

        #endregion
    }
}
