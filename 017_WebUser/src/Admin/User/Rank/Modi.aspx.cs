/*
 * Edits a rank's name and picture. The rank is read by id on every request so the form can show
 * it. Only when action is "save" and rankname is non-empty does it update the record, refresh
 * jurisdiction through WebLogin.UI.RankJurisdiction.Update, and write a reload script for row id
 * in grid flex1. An id that fails fun.pnumeric gets an error alert and ends the response.
 */
using System;
using WebLogin.DAL;
using WebLogin.Model;
using Base.Fun;
using VelbeVio.Window;
using VelbeVio.Window.List.Grid;
using Web.UI.Admin.Content;
using WebLogin.UI;

namespace WebUser.Admin.User.Rank
{
    public partial class Modi : Web.UI.Permissions
    {
        protected String id = "";
        protected String action = "";
        protected WebLogin.Model.UserRank urModel = new WebLogin.Model.UserRank();
        protected void Page_Load(object sender, System.EventArgs e)
        {
            action = Fetch.getpost("action");
            id = Fetch.getpost("id");
            if (fun.pnumeric(id))
            {
                WebLogin.DAL.UserRank urBLL = new WebLogin.DAL.UserRank();
                urModel = urBLL.Read(id);
                if (action.Equals("save"))
                {
                    String rankName = Fetch.getpost("rankname");
                    String rankPic = Fetch.getpost("rankpic");
                    // An empty rank name skips the save with no message, and the page renders with
                    // the values already read.
                    if (rankName.Length > 0)
                    {
                        
                        urModel.id = id;
                        urModel.rankName = rankName;
                        urModel.rankPic = rankPic;
                        // Every save writes isDef as "0", so editing a rank clears its default
                        // flag; Operate is the page that sets it.
                        urModel.isDef = "0";
                        if (urBLL.Update(urModel))
                        {
                            WebLogin.UI.RankJurisdiction.Update(id);
                            Response.Write(GridReload.flexReload("flex1", id, true));
                            WindowsReturn.WindowsReturnAlert(true, "修改等级成功。");
                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert("错误：修改等级失败。");
                        }
                    }
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
                Response.End();
            }
        }
    }
}
