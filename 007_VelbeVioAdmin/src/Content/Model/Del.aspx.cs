/*
 * Deletes one or more content models named by the id request value and reports the result as an
 * alert.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Base.Fun;
using VelbeVio.Window;
using Web.Language;
using Web.UI;
using Web.UI.Admin.Content;
using Web.UI.Admin.Manager;

namespace VelbeVio.Admin.Content.Model
{
    public partial class Del : Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string ID = Fetch.getpost("id");
            // Commas are removed only for the check, so a list like "3,7,12" is tested as "3712"
            // and handed to Model.Del unchanged.
            if (fun.pnumeric(ID.Replace(",", "")))
            {
                bool flag = Web.UI.Admin.Content.Model.Del(ID);
                if (flag)
                {
                    WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("删除成功！"));
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("删除失败！"));
                }
            }
            // Runs on every path, so an id that fails the check returns an empty response.
            Response.End();
        }
    }
}
