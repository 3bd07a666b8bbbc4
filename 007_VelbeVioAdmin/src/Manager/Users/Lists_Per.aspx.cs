/*
 * Collects the per-user listing parameters that the markup reads: action, ID, the Stime/Etime
 * range, TableName and the site page size.
 */
using System;
using Web.UI;
using Web.UI.Admin.Manager;
using Web.UI.Admin.System;
using Base.Fun;

namespace VelbeVio.Admin.Manager.Users
{
    public partial class Lists_Per : Permissions
    {
        protected string action = "";
        protected string UserID = "";
        /// <summary>
        /// 15 is only the starting value; Page_Load replaces it with SiteInfo.GetPageSize() once ID
        /// is valid.
        /// </summary>
        protected int PageSize = 15;
        protected string Stime = "";
        protected string Etime = "";
        protected string TableName = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            UserID = Fetch.getpost("ID");
            // A non-numeric ID ends the response at once, so the page size, time range and table
            // name keep their defaults and nothing renders.
            if (!fun.pnumeric(UserID))
            {
                Response.End();
            }
            PageSize = SiteInfo.GetPageSize();
            Stime = Fetch.getpost("Stime");
            Etime = Fetch.getpost("Etime");
            TableName = fun.NoCon(Fetch.getpost("TableName"));
        }//end fun

    }//end class
}
