/*
 * Writes the scheme select markup from ReadSelect as the whole response. Type and ParentId are
 * passed from the request unchanged, the first argument is fixed at "0", and then the response
 * ends.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Base.Fun;
using Web.UI.Admin;

namespace VelbeVio.Admin.Category
{
    public partial class Add_Scheme : Web.UI.Permissions
    {
        #region 页面处理
        /// <summary>
        /// 加载方法
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            string parentId = Fetch.getpost("ParentId");
            string type = Fetch.getpost("Type");
            Response.Write(CategorySpecial_ViewScheme.ReadSelect("0", type, parentId));
            Response.End();
        }
        #endregion
    }
}
