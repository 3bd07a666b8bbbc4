/*
 * Exports log totals through UserLogTotal.ExportExcel. It passes the numeric ID, the current
 * UserID, a TableName filtered by fun.NoCon, and the raw Stime and Etime range. A non-numeric ID
 * gives a no-data alert instead.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Web.UI.Admin.Manager;
using Base.Fun;
using VelbeVio.Window;
using Web.Language;
namespace VelbeVio.Admin.Manager.Department
{
    public partial class Lists_Excel : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string ID = Fetch.getpost("ID");
            string Stime = Fetch.getpost("Stime");
            string Etime = Fetch.getpost("Etime");
            string TableName = fun.NoCon(Fetch.getpost("TableName"));
            if (fun.pnumeric(ID))
            {
                UserLogTotal.ExportExcel(ID, base.UserID, TableName, Stime,Etime);
            }
            else
            {
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("无数据导出。"));
            }
            // Ending after the export keeps page markup out of the written output.
            Response.End();
        }
    }
}
