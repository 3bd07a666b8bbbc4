/*
 * Passes a numeric workflow id to Workflow.SetIsOpen and writes its result as the response; a
 * non-numeric id ends the response empty.
 */
using System;
using Web.UI;
using Base.Fun;

namespace VelbeVio.Admin.Sys.WorkFlow
{
    public class Operate:Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Fetch.getpost("id");
            if(fun.pnumeric(id))
                Response.Write(Web.UI.Admin.System.Workflow.SetIsOpen(id));
            Response.End();
        }
    }
}
