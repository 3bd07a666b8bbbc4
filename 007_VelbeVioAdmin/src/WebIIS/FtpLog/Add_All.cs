/*
 * Writes one console command file per stored FTP log, each tagged with its own id, then reports
 * success once, even when the list is empty.
 */
using System;
using System.Web.UI;
using Web.UI;
using Web.UI.Admin.WebIIS;

namespace VelbeVio.Admin.WebIIS.FtpLog
{
    public class Add_All : Permissions
    {
        #region 加载

        protected void Page_Load(object sender, EventArgs e)
        {
            var bll = new Web.BLL.Admin.WebIIS.FtpLog();
            var list = bll.ReadList();
            string _webIIS = Base.Fun.Management.RealDirectory();
            foreach (var LogModel in list)
            {
                DoMain.CreateConSoleFile(_webIIS, LogModel.FtpContent + "FtpID:\"" + LogModel.id + "\"");
            }
            VelbeVio.Window.WindowsReturn.WindowsReturnAlert(true, Web.Language.Language.getKeyValue("成功：已发布同步命令，后台同步中。"));
            Response.End();
        }

        #endregion
    }
}
