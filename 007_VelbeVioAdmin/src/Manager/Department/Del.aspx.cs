/*
 * Deletes one or more departments. The id parameter may be a comma-separated list; it is checked
 * by removing commas and passing the rest to fun.pnumeric, then handed whole to Department.Del.
 * Success and failure each show an alert, and the response ends either way.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Web.UI.Admin.Manager;
using Base.Fun;
using Web.Language;
using VelbeVio.Window;
namespace VelbeVio.Admin.Manager.Department
{
    public partial class Del : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Fetch.getpost("id");
            // For example, "4,9" is checked as "49" but passed to Del as "4,9".
            if (fun.pnumeric(id.Replace(",", "")))
            {
                 Web.UI.Admin.Manager.Department BLL = new Web.UI.Admin.Manager.Department();
                 if (BLL.Del(id))
                {
                    WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("删除成功！"));
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("删除失败！"));
                }
                 Response.End();
                 return;
            }
            else
            {
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                Response.End();
                return;
            }
        }
    }
}
