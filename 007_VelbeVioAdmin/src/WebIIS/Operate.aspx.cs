/*
 * Handles the property action for one or more site ids. The ids go to DoMain.StatusFun, and its
 * non-empty reply is written back unchanged. Any other action, a bad id or an empty reply gives a
 * read-error alert, and every path ends the response.
 */
using System;
using Base.Fun;
using Web.UI.Admin.WebIIS;
using Web.Language;
using Base.IIS;
using VelbeVio.Window;

namespace VelbeVio.Admin.WebIIS
{
    public partial class Operate : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Fetch.getpost("id");
            string action = Fetch.getpost("action");
            //修改站点状态
            if (action.Equals("property"))
            {
                //判断ID是否是正常的.
                if (fun.pnumeric(id.Replace(",", "")))
                {
                    DoMain dm = new DoMain();
                    string msg = dm.StatusFun(id);
                    if (msg.Length > 0)
                    {
                        Response.Write(msg);
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("读取出错！"));
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("读取出错！"));
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("读取出错！"));
            }
            Response.End();
        }
    }
}
