/*
 * Deletes menu files named by an id that fun.pnumericArray approves. It replies with a localized
 * alert, plus a TreeGridDel script on success, and ends the response on every path. Unlike class
 * deletion, nothing is loaded first.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using VelbeVio.Window;
using Web.Language;
using Base.Fun;

namespace VelbeVio.Admin.Manager.MenuFiles
{
    public partial class Del : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Fetch.getpost("id");
            if (fun.pnumericArray(id))
            {
                Web.UI.Admin.Manager.MenuFiles bll = new Web.UI.Admin.Manager.MenuFiles();
                
                if (bll.Del(id))
                {
                    WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("删除成功！"));
                    // File rows use the node-3 prefix, apart from the node-1 and node-2 class
                    // rows. For example, id 12 removes #node-3-12.
                    Response.Write("<script type=\"text/javascript\">TreeGridDel('.treeTable', '#node-3-" + id + "');</script>");
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("删除失败！"));
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
            }
            Response.End();
        }
    }
}
