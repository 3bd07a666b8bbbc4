/*
 * Saves one role's file permissions. When the request carries a numeric id and the action "save",
 * the posted chk_3 value goes to Manager_FilePermissions.Update, and its result is written to the
 * response. An empty chk_3 writes nothing, and a bad id shows an alert and ends the response.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Base.Fun;
using Web.Language;
using Web.UI.Admin.Manager;
namespace VelbeVio.Admin.Manager.Roles
{
    public partial class Operate : Web.UI.Permissions
    {
        public string roleid = "";
        public string action = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            roleid = Fetch.getpost("id");
            action = Fetch.getpost("action");
            if (fun.pnumeric(roleid))
            {
                if (action.Equals("save"))
                {
                    string chk_3 = Fetch.post("chk_3");
                    if (!string.IsNullOrEmpty(chk_3))
                    {
                        // The string returned by Update is written unchanged as the response body.
                        Response.Write(Manager_FilePermissions.Update(roleid,chk_3));
                    }
                }
            }
            else
            {
                VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                Response.End();
            }
        }
    }
}
