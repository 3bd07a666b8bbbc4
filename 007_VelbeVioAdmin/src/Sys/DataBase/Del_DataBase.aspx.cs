/*
 * Removes the named connection from web.config through DelWebConfigDataBase, then reloads the
 * database list into .Rnr. Without an mdbname it writes nothing and just ends the response.
 */
using System;
using Base.Fun;
using Base.IO;
using Web.UI.Admin.System;

namespace VelbeVio.Admin.Sys.DataBase
{
    public class Del_DataBase : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string mdbname = Fetch.getpost("mdbname");
            if (!string.IsNullOrEmpty(mdbname))
            {
                Web.UI.Admin.System.DataBase.DelWebConfigDataBase(mdbname);
                Response.Write("<script type=\"text/javascript\">AjaxFun(\"System/DataBase/Lists.aspx\",\"\",\"\",\".Rnr\");</script>");
            }
            Response.End();
        }
    }
}
