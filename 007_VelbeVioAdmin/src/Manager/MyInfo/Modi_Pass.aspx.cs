/*
 * Changes the current user's password when action is "save", then answers with a localized alert
 * and ends the response. Any other action lets the page render normally, with action and newPass
 * readable from the markup.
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
using Web.UI.Admin.Manager;


namespace VelbeVio.Admin.Manager.MyInfo
{
    public partial class Modi_Pass : Web.UI.Permissions
    {
        /// <summary>
        /// Starts empty so the markup sees a string before Page_Load sets it.
        /// </summary>
        protected string action = "";
        protected string newPass;
        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            if (action.Equals("save"))
            {
                newPass = Fetch.post("newPass");
                // UserID is inherited from Web.UI.Permissions, not read from the request, so the
                // form cannot choose which account is changed.
                bool bll = Web.UI.Admin.Manager.Users.ModiPass(UserID, newPass);
                if (bll)
                {
                    WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("修改成功！"));
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("修改失败！"));
                }
                Response.End();
            }
        }
    }
}
