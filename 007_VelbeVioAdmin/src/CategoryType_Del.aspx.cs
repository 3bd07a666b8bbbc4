/*
 * Deletes one category type group by the posted id. A non-numeric id gives a parameter error, and
 * a delete that affects no rows gives a failure alert. Only a successful delete is logged, and
 * every path ends the response.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Base.Fun;
using Web.BLL.Admin;
using VelbeVio.Window;
using Base.Log;

public partial class Admin_CategoryType_Del : Web.UI.Permissions
{
    #region 相关方法
    protected void Page_Load(object sender, EventArgs e)
    {
        string id = Fetch.getpost("id");

        if (fun.pnumeric(id))
        {
            CategoryType bll = new CategoryType();

            if (bll.delete(id) > 0)
            {
                Log.Add(LogType.Del, "CategoryType", id);
                WindowsReturn.WindowsReturnAlert(true, "删除成功");
            }
            else
            {
                WindowsReturn.WindowsReturnAlert("删除失败");
            }
        }
        else
        {
            WindowsReturn.WindowsReturnAlert("错误参数");
        }
        Response.End();
    }
    #endregion
}
