/*
 * Returns the scheme select markup for a parent as the whole response. ParentID passes through
 * fun.IsZero, the other two ReadSelect arguments are fixed at "0", and the response ends before
 * any page rendering.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Base.Fun;
using Web.Model.Admin;
using VelbeVio.Window;
using Web.UI.Admin;
using Web.Language;
using Web.BLL.Admin.System;

namespace VelbeVio.Admin.Category
{
    public partial class Add_FastScheme : Web.UI.Permissions
    {
        #region 页面处理
        /// <summary>
        /// 页面加载时
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            string parentid = Fetch.getpost("ParentID");
            Response.Write(Web.UI.Admin.CategorySpecial_ViewScheme.ReadSelect("0", "0", fun.IsZero(parentid)));
            Response.End();
        }
        #endregion
    }
}
