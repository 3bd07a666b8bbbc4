/*
 * Reads ClassID, YClassID and ModelID from the request, writes one list-item fragment per
 * comma-separated ClassID entry, then ends the response.
 */
using System;
using Base.Fun;

namespace VelbeVio.Admin.Special
{
    public partial class Lists_Category : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string ClassID = Fetch.getpost("ClassID");
            string YClassID = Fetch.getpost("YClassID");
            string ModelID = Fetch.getpost("ModelID");
            // Commas are stripped so the whole list passes fun.pnumeric as one value; if it fails,
            // nothing is written.
            if (fun.pnumeric(ClassID.Replace(",", "")))
            {
                var calssidArr = ClassID.Split(new char[] { ',' });
                foreach (var t in calssidArr)
                {
                    Response.Write(Web.UI.Admin.CategorySpecial_AssociateCreate.WriteLi("0", YClassID, ModelID, t, "", "", ""));
                }
            }
            // Runs on both branches, so page processing stops here and only the fragments, if any,
            // are sent.
            Response.End();
        }
    }
}
