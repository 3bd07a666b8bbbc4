/*
 * Writes one list item per category id in the comma-separated ClassID, using
 * CategorySpecial_AssociateCreate.WriteLi with the posted YClassID and ModelID. The list must pass
 * fun.pnumeric once commas are removed; for example, "3,8" is tested as "38". The response ends
 * whether or not anything was written.
 */
using Base.Fun;
using Web.UI;
using Web.UI.Admin;
using VelbeVio.Window;
using Web.Language;

namespace VelbeVio.Admin.Category
{
    public class Lists_Category : Permissions
    {
        protected void Page_Load(object sender, System.EventArgs e)
        {
            string classs = Fetch.getpost("ClassID");
            string yclassid = Fetch.getpost("YClassID");
            string modelid = Fetch.getpost("ModelID");
            if (fun.pnumeric(classs.Replace(",", "")))
            {
                string[] carr = classs.Split(',');
                foreach (string cs in carr)
                {
                    Response.Write(Web.UI.Admin.CategorySpecial_AssociateCreate.WriteLi("0", yclassid, modelid, cs, "", "", ""));
                }
            }
            Response.End();
        }
    }
}
