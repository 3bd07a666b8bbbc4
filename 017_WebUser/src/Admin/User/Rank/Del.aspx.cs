/*
 * Deletes the user rank named by the id request value unless its isDef flag is "1". After a
 * successful Delete, it moves users of that rank to the rank returned by ReadOnDef, passed through
 * fun.IsZero. It then removes the rank's RankJurisdiction rows. Every path writes an alert and
 * ends the response.
 */
using System;
using System.Web;
using Base.Fun;
using VelbeVio.Window;
using WebLogin.DAL;
using WebLogin.Model;
namespace WebUser.Admin.User.Rank
{
    public partial class Del : Web.UI.Permissions
    {
        protected void Page_Load(object sender, System.EventArgs e)
        {
            String id = Fetch.getpost("id");
            if (fun.pnumeric(id))
            {
                WebLogin.DAL.UserRank BLL = new WebLogin.DAL.UserRank();
                WebLogin.Model.UserRank model = BLL.Read(id);
                // Refusing here keeps a default rank in place, because users of a deleted rank are
                // reassigned to the default rank below.
                if (model.isDef.Equals("1"))
                {
                    WindowsReturn.WindowsReturnAlert("默认等级不能删除，请先选择其它为默认等级。");
                }
                else
                {
                    if (BLL.Delete(id))
                    {
                        String onDef = fun.IsZero(BLL.ReadOnDef().id);
                        //为空值默认为0   0是一个用户为空的等级
                        WebLogin.DAL.User uBll = new WebLogin.DAL.User();
                        // Reassignment and jurisdiction cleanup run only after Delete returns
                        // true, so a failed delete leaves users and permissions unchanged.
                        uBll.SetUserRank(id, onDef);
                        //删除对应的权限
                        WebLogin.DAL.RankJurisdiction rjBLL = new WebLogin.DAL.RankJurisdiction();
                        rjBLL.DeleteOnRank(id);
                        WindowsReturn.WindowsReturnAlert(true, "删除成功。");
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert("删除失败");
                    }
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
            }
            Response.End();
        }
    }
}
