/*
 * Runs a database backup through DataBase.BackUp with the posted Type and mdbname and writes the
 * text it returns; an empty mdbname gets a parameter error instead.
 */
using System;
using Web.UI;
using Base.Fun;
using Web.Language;
using VelbeVio.Window;
using Web.UI.Admin.System;

namespace VelbeVio.Admin.Sys.DataBase
{
    public partial class Add : Permissions
    {
        #region [ Page Load]

        protected void Page_Load(object sender, EventArgs e)
        {
            string type = fun.IsZero(Fetch.getpost("Type"));
            string mdbname = Fetch.getpost("mdbname");
            // ScriptTimeout is in seconds, so the request may run up to 900000 seconds before the
            // server ends it.
            Server.ScriptTimeout = 900000;

            if (mdbname.Length > 0)
            {
                Response.Write(Web.UI.Admin.System.DataBase.BackUp(type,mdbname));
            }
            else
            {
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
            }
            Response.End();
        }

        #endregion
    }
}
