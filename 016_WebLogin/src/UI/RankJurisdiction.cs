/*
 * Handles member rank permissions. Update rewrites a rank's menu grants from the posted menuid
 * list. ReadMenu renders the logged-in member's grants as a three-level HTML menu. It emits a
 * level-1 group only when that group has granted level-2 links, and a level-0 item only when it
 * has such a group, so empty branches vanish.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Base.Fun;

namespace WebLogin.UI
{
    /// <summary>
    /// 会员等级权限
    /// </summary>
    public class RankJurisdiction
    {
        /// <summary>
        /// 按提交的菜单编号（表单menuid，逗号分隔）重写等级的权限
        /// </summary>
        /// <param name="UserRankID">会员等级编号</param>
        public static void Update(string UserRankID)
        {
            DAL.RankJurisdiction rjDAL = new DAL.RankJurisdiction();
            // Deleting first makes the post the complete new set: IDs left out lose access, and an
            // empty post leaves the rank with no grants.
            rjDAL.DeleteOnRank(UserRankID);
            foreach (string menuID in Fetch.getpost("menuid").Split(','))
            {
                if (fun.pnumeric(menuID.Trim()))
                {
                    // A menu ID that appears twice in the post is inserted twice.
                    rjDAL.Insert(new WebLogin.Model.RankJurisdiction { userRankID = UserRankID, menuID = menuID.Trim() });
                }
            }
        }

        /// <summary>
        /// 会员首页菜单：oneMenu为一级菜单，twoMenu为各一级菜单下的二级菜单及其有权限的链接
        /// </summary>
        public static void ReadMenu(WebLogin.Model.Login LoginModel, ref StringBuilder oneMenu, ref StringBuilder twoMenu)
        {
            // A grant counts when its UserType is empty or lists the member's type. Wrapping both
            // sides in commas makes "1,12" match 12 but not 2.
            List<WebLogin.Model.RankJurisdiction> rjList = LoginModel.UserMenu.FindAll(rj =>
                rj.UserType.Length == 0 || ("," + rj.UserType + ",").Contains("," + LoginModel.UserType + ","));
            DAL.UserMenu MenuDAL = new DAL.UserMenu();
            List<WebLogin.Model.UserMenu> Menu1 = MenuDAL.ReadList("1");
            List<WebLogin.Model.UserMenu> Menu2 = MenuDAL.ReadList("2").FindAll(m => rjList.Exists(rj => rj.menuID == m.id));
            foreach (WebLogin.Model.UserMenu m0 in MenuDAL.ReadList("0"))
            {
                StringBuilder two = new StringBuilder();
                foreach (WebLogin.Model.UserMenu m1 in Menu1.FindAll(m => m.parentID == m0.id))
                {
                    List<WebLogin.Model.UserMenu> m2List = Menu2.FindAll(m => m.parentID == m1.id);
                    if (m2List.Count == 0) continue;
                    two.Append("<dl id=\"menu_" + m1.id + "\"><dt>" + m1.title + "</dt>\n");
                    foreach (WebLogin.Model.UserMenu m2 in m2List)
                    {
                        // An isframe value of "1" opens the link in the frame named main; any
                        // other value opens a new window.
                        two.Append("<dd><a href=\"" + m2.url + "\" target=\"" + (m2.isframe.Equals("1") ? "main" : "_blank") + "\">" + m2.title + "</a></dd>\n");
                    }
                    two.Append("</dl>\n");
                }
                if (two.Length == 0) continue;
                oneMenu.Append("<li id=\"onemenu_" + m0.id + "\"><a href=\"#\" onclick=\"return ShowMenu(" + m0.id + ");\">" + m0.title + "</a></li>\n");
                twoMenu.Append("<div id=\"twomenu_" + m0.id + "\">\n" + two.ToString() + "</div>\n");
            }
        }
    }
}
