/*
 * Reads the action and page index for the category type list page; pageIndex is parsed with
 * int.Parse after fun.IsZero, so a non-numeric value throws.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Base.Fun;

public partial class Admin_CategoryType_Lists : Web.UI.Permissions
{
    protected string action = "";
    protected int pageIndex;
    #region 页面处理
    protected void Page_Load(object sender, EventArgs e)
    {
        action = Fetch.getpost("action");
        pageIndex = int.Parse(fun.IsZero(Fetch.getpost("pageIndex")));

    }
    #endregion
}
