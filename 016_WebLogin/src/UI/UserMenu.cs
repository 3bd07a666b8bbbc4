/*
 * Builds the HTML rows of a three-level menu tree table. View loads the items from DAL.UserMenu as
 * three lists, one per level, then walks them depth-first: each top-level item is followed by its
 * second-level children, and each child by its third-level children, matched by parentID.
 * ToTreeDataTable renders one item as a table row whose id and child-of class encode depth and
 * parent, so the rows link up as a tree. The three flags decide whether add, edit and delete links
 * or blank cells are written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Base.Conn;
using Base.Fun;
using WebLogin;
using WebLogin.Model;

namespace WebLogin.UI
{
    public class UserMenu
    {

        public static string View(bool IsAdd, bool IsModi, bool IsDel)
        {
            StringBuilder MenuJson = new StringBuilder();
            DAL.UserMenu MenuDAL = new DAL.UserMenu();
            List<Model.UserMenu> MenuModel1 = MenuDAL.ReadList("0");
            List<Model.UserMenu> MenuModel2 = MenuDAL.ReadList("1");
            List<Model.UserMenu> MenuModel3 = MenuDAL.ReadList("2");
            // Lower-level items whose parentID matches no item of the level above are never
            // reached, so they are never written.
            if (MenuModel1.Count > 0)
            {
                foreach (Model.UserMenu um1 in MenuModel1)
                {
                    //第一级
                    MenuJson.Append(ToTreeDataTable(um1, IsAdd, IsModi, IsDel));

                    //二级
                    List<Model.UserMenu> um2List = MenuModel2.FindAll(um => um.parentID == um1.id);
                    foreach (Model.UserMenu um2 in um2List)
                    {
                        MenuJson.Append(ToTreeDataTable(um2, IsAdd, IsModi, IsDel));

                        //三级
                        List<Model.UserMenu> um3List = MenuModel3.FindAll(um => um.parentID == um2.id);
                        foreach (Model.UserMenu um3 in um3List)
                        {
                            MenuJson.Append(ToTreeDataTable(um3, IsAdd, IsModi, IsDel));
                        }
                    }
                }
            }
            return MenuJson.ToString();
        }
        private static string ToTreeDataTable(Model.UserMenu um, bool IsAdd, bool IsModi, bool IsDel)
        {
            StringBuilder ToTreeStr = new StringBuilder();
            // For example, depth "1", id 7, parentID 3 gives id node-1-7 and class
            // child-of-node-0-3, which is the id of its parent row at depth 0. Padding is depth ×
            // 37, so 37px here and 74px at depth 2. int.Parse throws if depth is not an integer.
            if (fun.pnumeric(um.parentID))
            {
                ToTreeStr.Append("<tr align=\"center\" id=\"node-" + um.depth + "-" + um.id + "\" class=\"child-of-node-" + (int.Parse(um.depth) - 1) + "-" + um.parentID + "\" Depth=\"" + um.depth + "\">\n");
                ToTreeStr.Append("<td align=\"left\"  style=\"padding-left: " + (int.Parse(um.depth) * 37) + "px\">");
            }
            else
            {
                ToTreeStr.Append("<tr align=\"center\" id=\"node-" + um.depth + "-" + um.id + "\" Depth=\"" + um.depth + "\">\n");
                ToTreeStr.Append("<td align=\"left\">");
            }
            // Depth 2 is the leaf level and shows as a file; shallower levels show as folders.
            ToTreeStr.Append("<span class=\"" + (um.depth == "2" ? "file" : "folder") + "\">" + um.title + "</span></td>\n");
            ToTreeStr.Append("<td align=\"left\">&nbsp;" + um.url + "</td>");
            // An empty url leaves this cell blank. Otherwise isframe "1" labels the item as
            // opening in the right pane, and any other value as opening in a new window.
            ToTreeStr.Append("<td>&nbsp;" + (um.url.Length > 0 ? (um.isframe.Equals("1") ? "右侧打开" : "新开窗口") : "") + "</td>");
            // Each branch writes exactly one cell, so every row keeps the same six columns whether
            // or not a link is shown.
            if (um.depth != "2")
            {
                if (IsAdd)
                {
                    // Adding under depth 1 creates a leaf, so that dialog is 230 high with a page
                    // icon; adding under depth 0 uses 140 and a folder icon.
                    ToTreeStr.Append("<td><a href=\"#\" onclick=\"CreateWindow('User/Menu/Add.aspx?ParentID=" + um.id + "', '添加下级','User/Menu/Add.aspx?action=save',400, " + (um.depth == "1" ? "230" : "140") + ",'MenuAdd');return false;\" ><img src='images/icon/" + (um.depth == "1" ? "page" : "folder") + "_add.png' /></a></td>\n");
                }
                else
                {
                    ToTreeStr.Append("<td>&nbsp;</td>\n");
                }
            }
            else 
            {
                ToTreeStr.Append("<td>&nbsp;</td>\n");
            }
            if (IsModi)
            {
                // Leaf items at depth 2 get the taller 230 edit dialog and page icons; other
                // levels get 140 and folder icons.
                ToTreeStr.Append("<td><a href=\"#\" onclick=\"GridModiy('" + um.id + "', 'User/Menu/Modi.aspx','修改', 'User/Menu/Modi.aspx?action=save', 400, " + (um.depth == "2" ? "230" : "140") + ", 'MenuModi');return false\" ><img src='images/icon/" + (um.depth == "2" ? "page" : "folder") + "_edit.png' /></a></td>\n");
            }
            else
            {
                ToTreeStr.Append("<td>&nbsp;</td>\n");
            }
            if (IsDel)
            {
                ToTreeStr.Append("<td><a href=\"#\" onclick=\"GridDel('" + um.id + "','User/Menu/Del.aspx');return false;\" ><img src='images/icon/" + (um.depth == "2" ? "page" : "folder") + "_delete.png' /></a></td>\n");
            }
            else 
            {
                ToTreeStr.Append("<td>&nbsp;</td>\n");
            }
            ToTreeStr.Append("</tr>\n");
            return ToTreeStr.ToString();
        }
    }
}
