/*
 * Adds a member rank from the posted name and picture, always as non-default, and then calls
 * RankJurisdiction.Update with the new rank ID. A blank name is refused, and a non-numeric ID from
 * Insert counts as failure. Every save request ends the response.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using VelbeVio.Window;
using Base.Fun;
using WebLogin.UI;
using WebLogin.Model;
using WebLogin.DAL;
using Web.UI;

namespace WebUser.Admin.User.Rank
{
    public partial class Add : Web.UI.Permissions
    {
        protected string action = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            if (action.Equals("save"))
            {
                string rankname = Fetch.getpost("rankname");
                string rankpic = Fetch.getpost("rankpic");
                if (rankname.Length > 0)
                {
                    WebLogin.Model.UserRank mcr = new WebLogin.Model.UserRank();
                    mcr.rankName = rankname;
                    mcr.rankPic = rankpic;
                    // New ranks are not made the default here; the member add page assigns new
                    // members the rank from ReadOnDef.
                    mcr.isDef = "0";
                    WebLogin.DAL.UserRank dcr = new WebLogin.DAL.UserRank();
                    string cid = dcr.Insert(mcr);
                    if (fun.pnumeric(cid))
                    {
                        // Runs only after Insert returns a numeric ID, because the call is keyed
                        // by that ID.
                        WebLogin.UI.RankJurisdiction.Update(cid);
                        Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", cid, true));
                        WindowsReturn.WindowsReturnAlert(true, "添加等级成功。");
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert("错误：添加等级失败。");
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("错误：等级名称必须填写。");
                }
                Response.End();
            }
        }
    }
}
