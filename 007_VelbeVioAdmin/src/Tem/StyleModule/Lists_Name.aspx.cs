/*
 * Writes the title of the style module named by id as the whole response. The response is empty
 * when id fails fun.pnumeric or no module is found. It inherits System.Web.UI.Page directly, and
 * Response.End stops page markup from being appended.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Base.Fun;
using Web.UI.Admin.Tem;

namespace VelbeVio.Admin.Tem.StyleModule
{
    /// <summary>
    /// Lists_Name 的摘要说明
    /// </summary>
    public partial class Lists_Name : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Fetch.getpost("id");

            if (fun.pnumeric(id))
            {
                Web.UI.Admin.Tem.StyleModule UList = new Web.UI.Admin.Tem.StyleModule();
                Web.Model.Admin.Tem.StyleModule Model = UList.View(id);

                if (Model != null)
                {
                    Response.Write(Model.Title);
                
                }
            
            }

            Response.End();

        }
    }
}
