/*
 * Deletes the roles whose ids arrive in the "id" parameter. The id must pass fun.pnumericArray
 * before Roles.Del is called, and the alert then reports success, failure or a parameter error.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using VelbeVio.Window;
using Base.Fun;
using Web.Language;
using Web.UI.Admin.Manager;
namespace VelbeVio.Admin.Manager.Roles
{
    public partial class Del : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Fetch.getpost("id");
            if (fun.pnumericArray(id))
            {
                Web.UI.Admin.Manager.Roles rs = new Web.UI.Admin.Manager.Roles();
                if (rs.Del(id))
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
            // Every path ends the response here, so only the alert output is sent.
            Response.End();
        }
    }
}
