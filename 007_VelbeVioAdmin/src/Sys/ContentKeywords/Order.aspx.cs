/*
 * Calls ContentKeyword.SetOrderID with no arguments and reports the result in an alert. The flex1
 * grid reload script is written only on success, so after a failed ordering the grid is not
 * refreshed.
 */
using System;
using Web.UI;
using Web.UI.Admin.System;
using VelbeVio.Window;
using Web.Language;

namespace VelbeVio.Admin.Sys.ContentKeywords
{
    public partial class Order : Permissions
    {
        #region [ PageLoad ]
        protected void Page_Load(object sender, EventArgs e)
        {
            ContentKeyword contentKeyword = new ContentKeyword();
            if (contentKeyword.SetOrderID())
            {
                WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("成功：排序成功。"));
                Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", true));
            }
            else
            {
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：排序失败。"));
            }
            Response.End();
        }
        #endregion
    }
}
