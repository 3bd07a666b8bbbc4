/*
 * Uninstalls the plugin with a numeric ID, then writes a script that reloads the left navigation
 * for the plugin menu, whether or not the ID was valid.
 */
using System;
using Web.UI;
using Web.UI.Admin.Plus;
using Web.UI.Admin.Manager;
using Base.Fun;

namespace VelbeVio.Admin.Plus.Management
{
    public partial class Del : Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {            
            //插件ID
            string ID = Fetch.getpost("ID");
            if (fun.pnumeric(ID))
            {
                Web.UI.Admin.Plus.Management pa = new Web.UI.Admin.Plus.Management();
                // The result of UnInstall is not checked; the navigation refresh below runs either
                // way.
                pa.UnInstall(ID);
            }
            Response.Write("<script type=\"text/javascript\">AjaxFun(\"Left.aspx\", \"id=" + MenuClass.GetPlusID() + "\", \"\", \".l_nav\");</script>");
            Response.Write("  ");
            Response.End();
        }//end Page_Load

    }//end calss
}
