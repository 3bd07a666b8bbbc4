/*
 * Makes the rank named by id the default through two calls on WebLogin.DAL.UserRank. It then
 * writes a success alert and a reload script for row id in grid flex1. A bad id gets an error
 * alert, and every path ends the response.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Base.Fun;
using VelbeVio.Window;
using WebLogin.DAL;
using WebLogin.Model;
using VelbeVio.Window.List.Grid;
namespace WebUser.Admin.User.Rank
{
    public partial class Operate : Web.UI.Permissions
    {
        protected void Page_Load(object sender, System.EventArgs e)
        {
           
            String id = Fetch.getpost("id");
            if (fun.pnumeric(id))
            {
                WebLogin.DAL.UserRank BLL = new WebLogin.DAL.UserRank();

                // UpdateDef runs only after UpdateAllDefToZree returns true; if either returns
                // false, nothing is written.
                if (BLL.UpdateAllDefToZree())
                {
                    if (BLL.UpdateDef(id))
                    {
                        WindowsReturn.WindowsReturnAlert(true, "默认修改成功。");
                        Response.Write(GridReload.flexReload("flex1", id, true));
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
