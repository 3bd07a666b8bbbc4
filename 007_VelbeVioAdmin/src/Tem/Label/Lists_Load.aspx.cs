/*
 * Takes the "id" request value and passes it to the label Read routine only when fun.pnumeric
 * accepts it, then ends the response either way.
 */
using System;
using Base.Fun;
using Web.UI;
using Base.IO;
using VelbeVio.Window;
using Web.UI.Admin.Manager;
using Web.UI.Admin.Tem;
using System.Web.UI;
using Base.PassKey;

namespace VelbeVio.Admin.Tem.Label
{
    /// <summary>
    /// Lists_Load
    /// </summary>
    public class Lists_Load : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Fetch.getpost("id");
            if (fun.pnumeric(id))
            {
                Web.UI.Admin.Tem.Label.Read(id);
            }
            // Ends the response here, so no page markup follows, even when the id was rejected.
            Response.End();
        }
    }
}
