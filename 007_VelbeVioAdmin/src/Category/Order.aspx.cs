/*
 * Moves a category one step down or up in its order. The posted Classid must pass fun.pnumeric,
 * and CatagroyPermissions.AddContent must return true while refreshing the inherited permission
 * flags through its ref arguments. IsOrder must then be set; otherwise a no-permission alert ends
 * the response. The down and up branches differ only in calling DownMove or UpMove and in the
 * success text, and both treat a non-empty result as success.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Base.Fun;
using VelbeVio.Window;
using Web.Language;
using Web.UI;
using Web.UI.Admin;
using Web.UI.Admin.Manager;

namespace VelbeVio.Admin.Category
{
    public partial class Order : Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string action = Fetch.getpost("action");
            string Classid = Fetch.post("Classid");
            // A Classid failing fun.pnumeric skips everything, so the page renders without an
            // alert.
            if (fun.pnumeric(Classid))
            {
                // The ref arguments overwrite the inherited flags before they are tested and
                // passed on; IsLayout isn't among them and keeps whatever value it already had.
                if (
                    CatagroyPermissions.AddContent(Classid, "0", false,
                        ref IsOperate, ref IsAdd, ref IsModi, ref IsDel, ref IsAudit, ref IsOrder))
                {
                    if (IsOrder)
                    {
                        // Actions other than "down" and "up" match no case, so nothing is written
                        // and the page renders normally.
                        switch (action)
                        {
                            case "down":
                                Web.UI.Admin.Category Down = new Web.UI.Admin.Category();
                                string backmsgDown = Down.DownMove(Classid, IsAdd, IsModi, IsLayout, IsDel, IsOperate, IsOrder);
                                if (backmsgDown.Length > 0)
                                {
                                    // Written before the alert and the DownMove result, with
                                    // "updown" as the operation name passed to RunFileName.
                                    Response.Write(Web.UI.Admin.Content.Model.RunFileName("Category", "0", "updown", Classid, "", "", "", "",
                                        ""));
                                    WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("向下移动成功。"));
                                    Response.Write(backmsgDown);
                                    Response.End();
                                }
                                else
                                {
                                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：移动失败。"));
                                    Response.End();
                                }
                                break;
                            case "up":
                                Web.UI.Admin.Category Up = new Web.UI.Admin.Category();
                                string backmsgUp = Up.UpMove(Classid, IsAdd, IsModi, IsLayout, IsDel, IsOperate, IsOrder);

                                if (backmsgUp.Length > 0)
                                {
                                    Response.Write(Web.UI.Admin.Content.Model.RunFileName("Category", "0", "updown", Classid, "", "", "", "",
                                        ""));

                                    WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("向上移动成功。"));
                                    Response.Write(backmsgUp);
                                    Response.End();
                                }
                                else
                                {
                                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：移动失败。"));
                                    Response.End();
                                }
                                break;
                        }
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：您没有此操作权限。"));
                        Response.End();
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
