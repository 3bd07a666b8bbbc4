/*
 * Passes the ID, the TableName (run through fun.NoCon) and the Stime/Etime range from the request
 * to UserLogTotal.UserExportExcel. When ID fails fun.pnumeric, an alert reports that there is no
 * data to export. Response.End keeps the page markup out of the output.
 */
using System;
using Web.UI;
using Web.UI.Admin.Manager;
using Base.Fun;
using Web.Language;
using VelbeVio.Window;

namespace VelbeVio.Admin.Manager.Users
{
    public partial class Lists_Excel : Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string ID = Fetch.getpost("ID");
            string Stime = Fetch.getpost("Stime");
            string Etime = Fetch.getpost("Etime");
            string TableName = fun.NoCon(Fetch.getpost("TableName"));
            //判断操作
            if (fun.pnumeric(ID))
            {
                //导出Excel
                UserLogTotal.UserExportExcel(ID, TableName, Stime, Etime);
            }
            else
            {
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("无数据导出。"));
            }
            Response.End();
        }//end fun

    }//end class
}
