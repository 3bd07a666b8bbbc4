/*
 * Writes the content keyword list returned by ContentKeyword.View, passing it the IsAdd, IsModi,
 * IsOperate and IsDel flags inherited from Permissions.
 */
using System;
using Web.UI;
using Web.UI.Admin.System;

namespace VelbeVio.Admin.Sys.ContentKeywords
{
    public partial class Lists : Permissions
    {
        #region [ Page Load]

        protected void Page_Load(object sender, EventArgs e)
        {
            ContentKeyword contentKeyword = new ContentKeyword();
            Response.Write(contentKeyword.View(IsAdd,IsModi,IsOperate,IsDel));
        }

        #endregion
    }
}
