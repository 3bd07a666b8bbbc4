/*
 * Shows one log record: a numeric id loads it through Web.UI.Admin.WebIIS.FtpLog.Read; any other
 * id sends an error alert and ends the response.
 */
using System;
using Base.Fun;
using Web.Language;
using VelbeVio.Window;

namespace VelbeVio.Admin.WebIIS.FtpLog
{
    public partial class Lists_View : Web.UI.Permissions
    {
        protected Web.Model.Admin.WebIIS.FtpLog flModel = new Web.Model.Admin.WebIIS.FtpLog();

        protected void Page_Load(object sender, EventArgs e)
        {
            string idstr = Fetch.getpost("id");//获取ID
            if (fun.pnumeric(idstr))
            {
                flModel = Web.UI.Admin.WebIIS.FtpLog.Read(idstr);
                // A line break is added after each ";" for HTML display, so "a;b" becomes
                // "a;<br/>b".
                flModel.FtpContent = flModel.FtpContent.Replace(";", ";<br/>");
            }
            else
            {
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                Response.End();
            }
        }
    }
}
