/*
 * Reads an id from the request and, when it passes fun.pnumeric, loads the matching ContentKeyword
 * record. If that record is closed and carries a target, the visitor is redirected there;
 * otherwise the page renders normally.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Base.Fun;
using CmsHtml;
using Web.UI.Admin.Content;
using Web.UI.Admin;
using Web.Model.Admin;
using Web.Model.Admin.System;
using Web.Model.Admin.Content;
using Web.UI.Admin.System;
using Web.BLL;

namespace VelbeVio.Plus.ContentKeywords
{
    public class Default : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Fetch.getpost("id");
            if (fun.pnumeric(id))
            {
                Web.UI.Admin.System.ContentKeyword M = new Web.UI.Admin.System.ContentKeyword();
                Web.Model.Admin.System.ContentKeyword m = M.View(id);
                // The null check comes first, so IsClose and Url are read only from a loaded
                // record. Both IsClose equal to 1 and a non-empty Url are needed to redirect.
                if (m != null && m.IsClose == 1 && m.Url.Length>0)
                {
                    Response.Redirect(m.Url);
                    Response.End();
                }
            }
        }
    }
}
