/*
 * Exposes the AutoTimePlay application value, the page number and the action to the list markup. A
 * posted page that fails fun.pnumeric becomes "1".
 */
using System;
using Base.Fun;
using Base.IO;

namespace VelbeVio.Admin.Sys.DataBase
{
    public class Lists : Web.UI.Permissions
    {
        protected string page = "";
        protected string action = "";
        protected string AutoTaskPlay = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            AutoTaskPlay = fun.getapp("AutoTimePlay");
            page = Fetch.post("page");
            if (!fun.pnumeric(page))
            {
                page = "1";
            }
            action = Fetch.getpost("action");
        }
    }
}
