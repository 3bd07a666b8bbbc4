/*
 * Writes the help content from Web.Install.Update.Help for a logged-in user, and only when
 * fun.IsSelfRefer passes. Every path ends the response, so no page markup is rendered.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Base.Fun;
using Web.UI;
using Base.Xml;
using Web.Language;
using Web.UI.Admin.Manager;
using VelbeVio.Window;
namespace VelbeVio.Admin.Help
{
    public partial class Lists : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!fun.IsSelfRefer())
            {
                Response.End();
                return;
            }
            // A user who is not logged in gets an empty response, not a login prompt.
            if (Users.CheckLogin())
            {
                Response.Write(Web.Install.Update.Help("VelbeVio"));
            }
            Response.End();
        }
    }
}
