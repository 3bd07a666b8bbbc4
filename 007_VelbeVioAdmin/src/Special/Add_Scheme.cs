/*
 * Writes the scheme selection markup for the posted ParentId and Type directly to the response,
 * then ends it.
 */
using System;
using Base.Fun;
using Web.UI.Admin.Manager;

namespace VelbeVio.Admin.Special
{
    public partial class Add_Scheme : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string ParentId = Fetch.getpost("ParentId");
            string Type = Fetch.getpost("Type");
            Response.Write(Web.UI.Admin.CategorySpecial_ViewScheme.ReadSelect("1", Type, ParentId));
            Response.End();
        }
    }
}
