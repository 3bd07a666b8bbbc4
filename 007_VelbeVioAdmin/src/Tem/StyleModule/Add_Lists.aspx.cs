/*
 * Prepares values that the markup of a style-library listing page reads: page number, action,
 * library id, library title link, objid and iswin.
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
    /// Add_Lists 的摘要说明
    /// </summary>
    public partial class Add_Lists : Web.UI.Permissions
    {
        protected string page = "";
        protected string action="";
        protected string MdbId="";
        protected string MdbName="";
        protected string objid="";
        protected string iswin="";
        protected void Page_Load(object sender, EventArgs e)
        {
            // page is read from posted data only and falls back to "1" when it fails fun.pnumeric.
            page = Fetch.post("page");
            if (!fun.pnumeric(page))
            {
                page = "1";
            }

            action = Fetch.getpost("action");
            MdbId = Fetch.getpost("MdbId");
            iswin = Fetch.getpost("iswin");
            objid = Fetch.getpost("objid");
            
            // A missing or non-numeric MdbId is replaced by Mdb.ViewListOne() for every action,
            // not just "view".
            if (!fun.pnumeric(MdbId))
            {
                MdbId = Web.UI.Admin.Tem.Mdb.ViewListOne();
            }

            if (action.Equals("view"))
            {
                Web.UI.Admin.Tem.Mdb UMdb = new Web.UI.Admin.Tem.Mdb();
                Web.Model.Admin.Tem.Mdb Model = UMdb.View(MdbId);

                // The onclick returns false, so the anchor shows the current library's title
                // without navigating.
                MdbName = "<a href=\"\" onclick=\"return false;\" class=\"dq\">" + Model.Title + "</a>";
            }
        }
    }
}
