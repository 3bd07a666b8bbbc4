/*
 * Shows the recorded relationship text for one template block inside a fixed-height scrolling box.
 * A non-numeric id or an unknown block ends the response with no output.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace VelbeVio.Admin.Tem.Tem
{
    public partial class Lists_Log : Web.UI.Permissions
    {
        protected string id = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            
            id = Base.Fun.Fetch.getpost("id");
            if (Base.Fun.fun.pnumeric(id))
            {
                Web.UI.Admin.Tem.Tem t = new Web.UI.Admin.Tem.Tem();
                // View returns null when no block has this id.
                Web.Model.Admin.Tem.Tem tM = t.View(id);
                if (tM != null)
                {
                    // The lookup takes both the block id and the list the block belongs to; an
                    // empty result means nothing was recorded.
                    string i=Web.UI.Admin.Tem.Relationship.TemView(id, tM.Listid);
                    
                    // The box is 330px high and scrolls vertically, so long logs stay inside the
                    // window.
                    Response.Write("<div style='height:330px;overflow-y:auto;overflow-x:hidden;text-align:left;padding:10px;'>");
                    if(!string.IsNullOrEmpty(i)){
                    Response.Write(i);
                    }
                    else
                    {
                        Response.Write(Web.Language.Language.getKeyValue("未记录"));
                    }
                    Response.Write("</div>");
                }
                else
                {
                    Response.End();
                }
            }
            else
            {
                Response.End();
            }
        }
    }
}
