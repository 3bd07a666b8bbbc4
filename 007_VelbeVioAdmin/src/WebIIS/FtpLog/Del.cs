/*
 * Deletes the FTP log entries named by the posted ID and, on success, writes a grid reload.
 */
using System;
using System.Web.UI;
using Base.Fun;
using VelbeVio.Window;
using Web.UI;
using Web.UI.Admin.WebIIS;
using Web.Language;

namespace VelbeVio.Admin.WebIIS.FtpLog
{
    /// <summary>
    /// 删除链接
    /// </summary>
    public class Del : Permissions
    {
        /// <summary>
        /// 页面加载调用事件;处理页面
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">属性</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Fetch.getpost("ID");
            // Commas are removed only for the check, so "3,7" passes and the original string goes
            // to Del; a failed check writes nothing.
            if (fun.pnumeric(id.Replace(",", "")))
            {
                if (Web.UI.Admin.WebIIS.FtpLog.Del(id))
                {
                    WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("删除成功！"));
                    Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", true));
                }
                else
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("删除失败！"));
            }
            Response.End();
        }
    }
}
