/*
 * Finds the model id for the posted ClassId for the tree page. When Type is "0", it asks Category;
 * for any other Type, it asks Special. ModeiId stays "0" when ClassId does not pass fun.pnumeric.
 * AllClassid is passed to the page as posted.
 */
using Base.Fun;
using Web.UI;
using Web.UI.Admin;
using System;

namespace VelbeVio.Admin.Category
{
    public class Lists_Tree : Permissions
    {
        protected string ClassId = "";
        protected string AllClassid = "";
        protected string ModeiId = "0";

        protected void Page_Load(object sender, EventArgs e)
        {
            ClassId = Fetch.getpost("ClassId");
            string type = fun.IsZero(Fetch.getpost("Type"));
            AllClassid = Fetch.getpost("AllClassid");
            if (fun.pnumeric(ClassId))
            {
                // Type goes through fun.IsZero before this comparison.
                if (type.Equals("0"))
                {
                    ModeiId = Web.UI.Admin.Category.GetModelId(ClassId);
                }
                else
                {
                    ModeiId = Web.UI.Admin.Special.GetModelId(ClassId);
                }
            }
        }
    }
}
