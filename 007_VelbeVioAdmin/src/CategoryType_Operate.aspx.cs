/*
 * Saves a configuration for one category type group. The posted id must match a stored type. The
 * site's IsCreateHtml setting is read for the page. On action save, Config.Add receives the type
 * record, the posted Type parsed as an int, and ClassId.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Web.Model.Admin;
using Web.BLL.Admin;
using Web.Model.Admin.System;
using Web.UI.Admin.System;
using Base.Fun;
using Web.UI.Admin;

public partial class Admin_CategoryType_Operate : Web.UI.Permissions
{
    /// <summary>
    /// Copied from the site info each time a valid id is loaded.
    /// </summary>
    protected int IsCreateHtml;
    #region 相关方法
    protected Category_Type ctModel = new Category_Type();
    protected string Type = "0";
    /// <summary>
    /// Never reassigned in this class, so Config.Add always receives "0" here.
    /// </summary>
    protected string ClassId = "0";
    protected void Page_Load(object sender, EventArgs e)
    {
        string id = Fetch.getpost("id");
        // Passed through fun.IsZero before the int.Parse below, which throws on non-numeric input.
        Type = fun.IsZero(Fetch.getpost("Type"));
        if (fun.pnumeric(id))
        {
            Web.BLL.Admin.CategoryType ctype = new Web.BLL.Admin.CategoryType();

            ctModel = ctype.select(id);

            if (ctModel != null && fun.pnumeric(ctModel.Id))
            {
                string action = Fetch.getpost("action");
                Web.Model.Admin.System.SiteInfo info = new Web.UI.Admin.System.SiteInfo().GetInfo();
                IsCreateHtml = info.IsCreateHtml;
                if (action.Equals("save"))
                {
                    Web.UI.Admin.Config.Add(ctModel, int.Parse(Type), "0", ClassId);
                    VelbeVio.Window.WindowsReturn.WindowsReturnAlert(true, "配置成功");
                    Response.End();
                    return;
                }
            }
            else
            {
                VelbeVio.Window.WindowsReturn.WindowsReturnAlert("未找到相关信息");
                Response.End();
                return;
            }
        }
        else
        {
            VelbeVio.Window.WindowsReturn.WindowsReturnAlert("参数传递错误");
            Response.End();
        }
    }
    #endregion
}
