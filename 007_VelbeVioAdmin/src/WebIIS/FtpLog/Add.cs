/*
 * Re-issues a stored FTP sync command for one log id by writing its content, with FtpID:"id"
 * appended, as a console file under the site root.
 */
using System;
using System.Web.UI;
using Base.Fun;
using Web.UI;
using Web.UI.Admin.WebIIS;

namespace VelbeVio.Admin.WebIIS.FtpLog
{
    public class Add : Permissions
    {
        #region 加载

        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Fetch.getpost("id");
            if (fun.pnumeric(id))
            {
                var LogModel = Web.UI.Admin.WebIIS.FtpLog.Read(id);
                // A log with empty content writes nothing and the request ends.
                if (LogModel.FtpContent.Length > 0)
                {
                    DoMain.CreateConSoleFile(Management.RealDirectory(), LogModel.FtpContent + "FtpID:\"" + id + "\"");
                    VelbeVio.Window.WindowsReturn.WindowsReturnAlert(true,
                        Web.Language.Language.getKeyValue("成功：已发布同步命令，后台同步中。"));
                }
                Response.End();
            }
            else
                VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("错误：参数传递错误。"));
            Response.End();
        }

        #endregion
    }
}
