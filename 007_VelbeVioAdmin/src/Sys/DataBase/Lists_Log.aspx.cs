/*
 * Exposes MdbName, the page number and the action to the log list markup. The page is read from
 * the POST only, and it falls back to "1" when fun.pnumeric rejects it.
 */
using System;
using Base.Fun;
using Base.IO;
using Web.Language;

namespace VelbeVio.Admin.Sys.DataBase
{
    public class Lists_Log : Web.UI.Permissions
    {
        protected string page = "";
        protected string action = "";
        protected string MdbName = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            MdbName = Fetch.getpost("MdbName");
            page = Fetch.post("page");
            if (!fun.pnumeric(page))
            {
                page = "1";
            }
            action = Fetch.getpost("action");
        }
    }
}
