/*
 * Returns HTML option elements for a style-module select: a blank prompt option first, then the
 * options from ViewOption. The response is empty when id fails fun.pnumeric.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Base.Fun;
using Web.Language;

namespace VelbeVio.Admin.Tem.StyleModule
{
    /// <summary>
    /// Lists_Option 的摘要说明
    /// </summary>
    public partial class Lists_Option : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
         

            string id = Fetch.getpost("id");
            string action = Fetch.getpost("action");
            string Temid = Fetch.getpost("Temid");

            if (fun.pnumeric(id))
            {
                Web.UI.Admin.Tem.StyleModule UList = new Web.UI.Admin.Tem.StyleModule();

                Response.Write("<option value=\"\">" + Language.getKeyValue("请选择样式") + "</option>");
                // Temid and id go straight to ViewOption. Action "tem" passes "0" as the third
                // argument, and any other action passes an empty string.
                Response.Write(UList.ViewOption(Temid,id,action.Equals("tem")?"0":""));
            }

            Response.End();

        }

    }
}
