/*
 * Deletes a workflow by its numeric id. The workflow row is removed first, then its Workflow_User
 * rows, through the BLL classes. Workflow.Dispose is called, and the "flex1" grid reloads after a
 * success alert. An id that fails fun.pnumeric only shows a parameter-error alert, and the
 * response ends either way.
 */
using System;
using System.Web;
using Base;
using Base.Fun;
using Base.Xml;
using VelbeVio.Window;
using Web.UI.Admin.Manager;
using Web.UI;
using Web.UI.Admin.Content;
using Web.Model;
using Web.Model.Admin.Manager;
using Web.BLL.Admin.System;
using Web.Language;

namespace VelbeVio.Admin.Sys.WorkFlow
{
    public partial class Del:Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Fetch.getpost("id");
            if (fun.pnumeric(id))
            {
                Web.BLL.Admin.System.Workflow bllWorkflow = new Web.BLL.Admin.System.Workflow();
                bllWorkflow.Delete(id);

                Workflow_User bllWorkflow_User = new Workflow_User();
                // The same workflow id is passed to Workflow_User.Delete. It matches the WFID that
                // the add page writes on each participant row.
                bllWorkflow_User.Delete(id);
                Web.UI.Admin.System.Workflow.Dispose();
                WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("删除成功！"));
                Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", true));
            }else
            {
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
            }
            Response.End();
            //--删除结束
        }
    }
}
