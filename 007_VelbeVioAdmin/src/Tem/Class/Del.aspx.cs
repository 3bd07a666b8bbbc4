/*
 * Deletes one or more template classes by passing the id string and action to Class.Del and
 * writing whatever it returns. Commas are removed only for the numeric check, so "3,5" passes and
 * the full string goes to Del; any other id gets a delete-failed alert.
 */
using System;
using Base.Fun;
using Web.UI;
using VelbeVio.Window;
using Web.UI.Admin.Tem;
using Web.Language;

namespace VelbeVio.Admin.Tem.Class
{
    /// <summary>
    /// Del
    /// </summary>
    public class Del : Permissions
    {
        /// <summary>
        /// Page_Load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            string Id = Fetch.getpost("id");
            string action = Fetch.getpost("action");
            if (fun.pnumeric(Id.Replace(",", "")))
            {
                // The limit is raised to 9000000 seconds for this request before Del runs.
                Server.ScriptTimeout = 9000000;
                var bll = new Web.UI.Admin.Tem.Class();
                Response.Write(bll.Del(action, Id));
            }
            else
            {
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("删除失败！"));
            }
            Response.End();
        }
    }
}
