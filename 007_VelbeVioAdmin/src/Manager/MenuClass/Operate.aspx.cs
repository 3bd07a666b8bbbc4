/*
 * Calls SetShow for the menu class named by the posted ID. A non-empty result is written straight
 * into the response, and an empty one becomes a localized failure alert.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Base.Fun;
using VelbeVio.Window;
using Web.Language;

namespace VelbeVio.Admin.Manager.MenuClass
{
    public partial class Operate : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Fetch.post("ID");
            if (fun.pnumeric(id))
            {
                Web.UI.Admin.Manager.MenuClass bll = new Web.UI.Admin.Manager.MenuClass();
                string _state = bll.SetShow(id);
                // SetShow reports failure with an empty string, not an exception.
                if (_state.Length > 0)
                {
                    Response.Write(_state);
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：修改状态失败。"));
                }
            }
            // Reached on every path, so a non-numeric ID gets an empty reply.
            Response.End();
        }
    }
}
