/*
 * Deletes one menu class picked by a numeric id from the query or form. It replies with a
 * localized alert and a TreeGridDel script that removes the matching row from the client tree
 * table. The record is loaded before deletion so that its Pid can choose the row's node prefix.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using VelbeVio.Window;
using Web.Language;
using Base.Fun;

namespace VelbeVio.Admin.Manager.MenuClass
{
    public partial class Del : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Fetch.getpost("id");
            if (fun.pnumeric(id))
            {
                Web.UI.Admin.Manager.MenuClass bll = new Web.UI.Admin.Manager.MenuClass();
                // View runs before Del because the Pid used below cannot be read once the row is
                // gone. A null result writes nothing here and leaves the response open.
                Web.Model.Admin.Manager.MenuClass model = bll.View(id);
                if (model != null)
                {
                    if (bll.Del(id))
                    {
                        // A numeric Pid picks the node-2 prefix, otherwise node-1. For example, id
                        // 7 with Pid 3 removes #node-2-7.
                        if (fun.pnumeric(model.Pid))
                        {
                            WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("删除成功！"));
                            Response.Write("<script type=\"text/javascript\">TreeGridDel('.treeTable', '#node-2-" + id + "');</script>");
                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert(Language.getKeyValue("删除成功！"));
                            Response.Write("<script type=\"text/javascript\">TreeGridDel('.treeTable', '#node-1-" + id + "');</script>");
                        }
                        Response.End();
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("删除失败！"));
                        Response.End();
                    }
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                Response.End();
            }
        }
    }
}
