/*
 * Deletes one or more style modules named by id and writes back the message string that UList.Del
 * returns for the given action.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using VelbeVio.Window;
using Web.Language;
using Base.Fun;
using Web.UI;
using Web.UI.Admin.Tem;

namespace VelbeVio.Admin.Tem.StyleModule
{
    /// <summary>
    /// Del 的摘要说明
    /// </summary>
    public partial class Del : Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Fetch.getpost("id");
            string action = Fetch.getpost("action");

            // Commas are removed only for the check, so a list such as "3,7,12" is tested as
            // "3712". The original comma-separated id is what Del receives.
            if (fun.pnumeric(id.Replace(",", "")))
            {
                Web.UI.Admin.Tem.StyleModule UList = new Web.UI.Admin.Tem.StyleModule();
                string mess = UList.Del(action,id);


                Response.Write(mess);
            }
            else
            {
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("删除失败！"));
            }

            // Response.End keeps the page markup from following the message.
            Response.End();

        }
    }
}
