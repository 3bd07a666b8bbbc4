/*
 * Deletes one or more template blocks named by id and writes whatever Tem.Del returns, or an error
 * alert when the id is not numeric.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace VelbeVio.Admin.Tem.Tem
{
    public partial class Del : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string Id = Base.Fun.Fetch.getpost("id");
            string action = Base.Fun.Fetch.getpost("action");
            // Commas are removed only for the check, so "3,7,12" passes as "3712". Del still
            // receives the original comma-separated string along with the action.
            if (Base.Fun.fun.pnumeric(Id.Replace(",", "")))
            {
                Web.UI.Admin.Tem.Tem Sv = new Web.UI.Admin.Tem.Tem();
                Response.Write(Sv.Del(action,Id));
            }
            else
            {
                VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("错误：参数传递错误。"));
            }
            Response.End();
        }
    }
}
