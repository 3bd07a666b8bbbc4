/*
 * Reads the department ID, action, time range and table name from the request into fields for the
 * page, ending the response at once when fun.pnumeric rejects the ID.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Web.Language;
using VelbeVio.Window;
using Web.UI.Admin.Manager;
using Base.Fun;
using Web.UI;
using Web.UI.Admin.System;
namespace VelbeVio.Admin.Manager.Department
{
    public partial class Lists_Per : Web.UI.Permissions
    {
        protected string action = "";
        protected string DepID = "";
        /// <summary>
        /// Keeps 15 only if the response ends before SiteInfo.GetPageSize replaces it.
        /// </summary>
        protected int PageSize = 15;
        protected string Stime = "";
        protected string Etime = "";
        protected string TableName = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            action=Fetch.getpost("action");
            DepID = Fetch.getpost("ID");
            if (!fun.pnumeric(DepID))
            {
                // Ending here skips the rest of the loading, so Stime, Etime and TableName stay
                // empty.
                Response.End();
                return;
            }
            PageSize = SiteInfo.GetPageSize();
            Stime = Fetch.getpost("Stime");
            Etime = Fetch.getpost("Etime");
            TableName = fun.NoCon(Fetch.getpost("TableName"));
        }
    }
}
