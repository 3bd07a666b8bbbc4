/*
 * Builds the paged log list HTML from the name, table and time-range filters, and keeps those
 * filters for the page markup.
 */
using System;
using Base.Fun;
using Web.UI.Admin.System;
namespace VelbeVio.Admin.Manager.Log
{
    public partial class Lists : Web.UI.Permissions
    {
        protected string Name = "";
        protected string TableName = "";
        protected string Stime = "";
        protected string Etime = "";
        protected string LogList = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            Name = fun.NoCon(Fetch.getpost("Name"));
            TableName = fun.NoCon(Fetch.getpost("TableName"));
            Stime = Fetch.getpost("Stime");
            Etime = Fetch.getpost("Etime");
            Base.Log.Log log = new Base.Log.Log();
            log.Name = Name;
            log.TableName = TableName;
            // The hour values go through fun.IsZero before being passed with the dates. The page
            // size comes from site settings.
            LogList = log.ShowPageLists(SiteInfo.GetPageSize(), Stime, fun.IsZero(Fetch.getpost("StimeH")), Etime, fun.IsZero(Fetch.getpost("EtimeH")));
        }
    }
}
