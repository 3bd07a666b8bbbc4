/*
 * Deletes a custom group by ID. Only when Delete reports more than zero rows does it delete that
 * group's items through Custom_Item.DeleteOnCustom and show success. A rejected ID or a zero count
 * ends with an empty response.
 */
using System;
using Base.Fun;
using Web.UI;
using VelbeVio.Window;
using Web.BLL.Admin.System;
using Web.UI.Admin.System;
using Web.Language;

namespace VelbeVio.Admin.Sys.Custom
{
    public partial class Del : Permissions
    {
        #region [ Page Load]

        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Fetch.getpost("ID");
            if (fun.pnumeric(id))
            {
                Web.BLL.Admin.System.Custom custom = new Web.BLL.Admin.System.Custom();
                if (custom.Delete(id) > 0)
                {
                    Web.BLL.Admin.System.Custom_Item item = new Web.BLL.Admin.System.Custom_Item();
                    item.DeleteOnCustom(id);
                    WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("删除成功！"));
                }
            }
            Response.End();
        }

        #endregion
    }
}
