/*
 * Reorders specials from a posted OrderID list. The list is passed through NoCon and ignored when
 * empty. The permission check runs against Specialid with all the permission flags passed by
 * reference. SetOrder runs before Specialid is tested with pnumeric. The RunFileName output for
 * "order" and the CreateClass script are written only when that test passes. The response always
 * ends.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace VelbeVio.Admin.Special
{
    /// <summary>
    /// 表格 的摘要说明。
    /// </summary>
    public class Order : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string orderid = Base.Fun.fun.NoCon(Request.Form["OrderID"]);
            string specialid = Base.Fun.Fetch.getpost("Specialid");
            // An empty or missing OrderID skips all work, but the response still ends below.
            if (!string.IsNullOrEmpty(orderid))
            {
                //判断管理员操作权限
                if (Web.UI.Admin.Manager.CatagroyPermissions.AddContent(specialid, "1", false, ref IsOperate, ref IsAdd, ref IsModi, ref IsDel, ref IsAudit, ref IsOrder))
                {
                    // Ordering has already been applied at this point, even when the follow-up
                    // output below is skipped because Specialid is not numeric.
                    Web.UI.Admin.Special.SetOrder(orderid);
                    if (Base.Fun.fun.pnumeric(specialid))
                    {
                        Response.Write(Web.UI.Admin.Content.Model.RunFileName("Special", "1", "order", specialid));
                        Response.Write("<script type=\"text/javascript\">" + Web.UI.Admin.CategorySpecial_AssociateCreate.CreateClass(specialid, "1") + "</script>");
                    }
                }
                else { VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("错误：您没有此栏目权限。")); }
            }
            Response.End();
        }
    }
}
