/*
 * Prepares the add-child-category form for a parent category. The permission flags are filled by
 * reference. The parent is refused if it already holds content, because a category with content
 * may not also get subcategories. When adding is allowed, the parent's model id is stored for the
 * form.
 */
using System;
using Base.Fun;
using Base.IO;
using VelbeVio.Window;
using Web.UI.Admin.Content;
using Web.UI.Admin.Manager;
using Web.UI.Admin.Tem;
using Web.Language;

namespace VelbeVio.Admin.Special
{
    public partial class Add : Web.UI.Permissions
    {
        protected string ParentId = "";
        protected string modelID = "";
        protected Web.UI.Admin.Special spe = new Web.UI.Admin.Special();

        protected void Page_Load(object sender, EventArgs e)
        {
            ParentId = fun.IsZero(Fetch.getpost("parentid"));
            // A non-numeric parentid skips every check, and the page renders with an empty
            // modelID.
            if (fun.pnumeric(ParentId))
            {
                // The ref arguments set the inherited operation flags that the form markup can
                // read.
                if (Web.UI.Admin.Manager.CatagroyPermissions.AddContent(ParentId, "1", false, ref IsOperate, ref IsAdd, ref IsModi, ref IsDel, ref IsAudit, ref IsOrder))
                {
                    string classID = Web.UI.Admin.Arti.ArtiNum(ParentId, "1");
                    // A numeric result from ArtiNum means the parent already has content, so
                    // adding a child is blocked.
                    if (fun.pnumeric(classID))
                    {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：栏目内有内容，请删除内容再添加子栏目。"));
                        Response.End();
                    }
                    else
                    {
                        modelID = fun.IsZero(Web.UI.Admin.Special.GetModelId(ParentId));
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：您没有此操作权限。"));
                    Response.End();
                }
            }
        }
    }
}
