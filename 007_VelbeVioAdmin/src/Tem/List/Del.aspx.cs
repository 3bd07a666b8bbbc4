/*
 * Deletes one or more template records named by a comma-separated id list and writes back whatever
 * Web.UI.Admin.Tem.List.Del returns. A bad id list gets the failure alert instead, and the
 * response ends in both cases.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Base.Fun;
using Base.Log;
using VelbeVio.Window;
using Web.BLL;
using Web.BLL.Admin.Manager;
using Web.Language;
using Web.Model;
using Web.UI.Admin.Manager;
using Web.UI.Admin.Tem;

namespace VelbeVio.Admin.Tem.List
{
    /// <summary>
    ///     删除数据库
    /// </summary>
    public partial class Del : Web.UI.Permissions
    {
        #region 页面事件

        /// <summary>
        ///     页面加载事件
        /// </summary>
        /// <param name="sender"> 事件源 </param>
        /// <param name="e"> 参数 </param>
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Fetch.getpost("id");
            string action = Fetch.getpost("action");
            // Commas are removed only for this check, so "3,7" is tested as "37" while the full
            // list goes to Del together with action.
            if (fun.pnumeric(id.Replace(",", "")))
            {
                //执行时间
                Server.ScriptTimeout = 90000;
                Web.UI.Admin.Tem.List ulist = new Web.UI.Admin.Tem.List();
                Response.Write(ulist.Del(action, id));
            }
            else
            {
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("删除失败！"));
            }
            Response.End();
        }

        #endregion
    }
}
