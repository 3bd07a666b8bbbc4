/*
 * Deletes one or more page records named by the id parameter, answers with an alert, and ends the
 * response in every case.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Web.UI;
using Web.Language;
using VelbeVio.Window;
using Base.Fun;

namespace VelbeVio.Admin.Manager.Page
{
    public class Del : Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string ids = Fetch.getpost("id");
            // Commas are removed only for the check, so "3,7,12" is tested as "3712" by
            // fun.pnumeric, while the original comma list is what goes to Del.
            if (fun.pnumeric(ids.Replace(",", "")))
            {
                Web.UI.Admin.Manager.Page pageBll = new Web.UI.Admin.Manager.Page();
                if (pageBll.Del(ids))
                {
                    WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("删除成功！"));
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("删除失败！"));
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
            }
            Response.End();
        }
    }
}
