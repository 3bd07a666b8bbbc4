/*
 * Holds the requested block id for the page markup and ends the response with an error alert when
 * it is not numeric.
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
    public partial class Lists_Code : Web.UI.Permissions
    {
        protected string ID = "";
        protected void Page_Load(object sender, EventArgs e)
        {
        	ID = Base.Fun.Fetch.getpost("id");
        	if(!Base.Fun.fun.pnumeric(ID))
        	{
                VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("错误，参数传递错误。"));
                Response.End();
            }
        }
    }
}
