/*
 * Returns the option markup for the blocks of one list, with a "please select" entry that has an
 * empty value placed first; a non-numeric id gets an error alert instead.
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
    public partial class Lists_Option : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string ID = Base.Fun.Fetch.getpost("id");
            if (Base.Fun.fun.pnumeric(ID))
            {
                Web.UI.Admin.Tem.Tem t = new Web.UI.Admin.Tem.Tem();
                // ViewOption is called with an empty second argument, and its markup is appended
                // after the placeholder option.
                Response.Write("<option value=\"\">"+Web.Language.Language.getKeyValue("请选择区块")+"</option>"+t.ViewOption(ID, ""));
            }
            else
            {
                VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("错误：参数传递错误。"));
            }
            Response.End();
        }
    }
}
