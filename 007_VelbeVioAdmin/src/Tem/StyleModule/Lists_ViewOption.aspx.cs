/*
 * Loads the style module named by id and exposes its library id as MdbId, alongside id and action,
 * for the option-view page markup.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Web.Language;
using Base.Fun;
using Web.UI.Admin.Tem;

namespace VelbeVio.Admin.Tem.StyleModule
{
    /// <summary>
    /// Lists_ViewOption 的摘要说明
    /// </summary>

    public partial class Lists_ViewOption: Web.UI.Permissions
    {
        protected string id = "";
        protected string action = "";
        protected string MdbId = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            id = Fetch.getpost("id");
            action = Fetch.getpost("action");
            
            if (fun.pnumeric(id))
            {
                Web.UI.Admin.Tem.StyleModule UList = new Web.UI.Admin.Tem.StyleModule();
                Web.Model.Admin.Tem.StyleModule Model = UList.View(id);
                if (Model != null)
                {
                    // MdbId stays empty when id fails fun.pnumeric or no module is found.
                    MdbId = Model.Mdbid;
                }
            }
        }
    }
}
