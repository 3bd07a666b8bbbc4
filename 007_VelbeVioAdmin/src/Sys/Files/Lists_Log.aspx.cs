/*
 * Exposes the requested id to the markup, and ends the response with no output when fun.pnumeric
 * rejects it.
 */
using System;
using Base.Fun;
using Base.IO;
using Web.Language;

namespace VelbeVio.Admin.Sys.Files
{
    public class Lists_Log : Web.UI.Permissions
    {
        protected string id = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            id = Fetch.getpost("id");
            if (!fun.pnumeric(id))
            {
                Response.End();
            }
        }
    }
}
