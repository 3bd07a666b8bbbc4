/*
 * Deletes a member menu entry, together with what lies under it according to the entry's depth,
 * and clears the RankJurisdiction rows tied to the removed child menu IDs. At depth "1" it removes
 * the entry and its direct children. At depth "0" it also walks each child and removes that
 * child's own children. At depth "2" it removes just the entry and its permission rows. The
 * deletion is logged before any removal, and the client tree row is then removed by script.
 */
using System;
using System.Collections.Generic;
using Web.Model.Admin.Content;
using Web.UI.Admin.Content;
using Web.UI.Admin.Manager;
using Web.UI;
using Base.Fun;
using Web.UI.Admin.System;
using System.Data.SqlClient;
using Web.Model.Admin.System;
using Web.Model.Admin.Manager;
using WebLogin.Model;
using WebLogin.DAL;
using VelbeVio.Window;

namespace WebUser.Admin.User.Menu
{
    public partial class Del : Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            string id = Fetch.getpost("ID");
            if (fun.pnumeric(id))
            {
                WebLogin.DAL.RankJurisdiction drj = new WebLogin.DAL.RankJurisdiction();
                WebLogin.DAL.UserMenu dm = new WebLogin.DAL.UserMenu();
                WebLogin.Model.UserMenu m = dm.Read(id);
                Base.Log.Log.Add(Base.Log.LogType.删除操作, "All_UserMenu", id);
                // Only depths "0", "1" and "2" lead to deletion; any other depth value deletes
                // nothing but still logs and shows the alert.
                if (m.depth == "1")
                {
                    dm.Delete(id);
                    // The children are listed before DeleteOnParentID removes them, because their
                    // IDs are still needed afterwards to clear their permission rows.
                    List<WebLogin.Model.UserMenu> lm = dm.ReadListOnParent(id);
                    dm.DeleteOnParentID(id);
                    foreach (WebLogin.Model.UserMenu mm in lm)
                    {
                        drj.DeleteOnMenuID(mm.id);
                    }
                }
                else if (m.depth == "2")
                {
                    dm.Delete(id);
                    drj.DeleteOnMenuID(m.id);
                }
                else if (m.depth == "0")
                {
                    dm.Delete(id);
                    List<WebLogin.Model.UserMenu> zl = dm.ReadListOnParent(id);
                    foreach (WebLogin.Model.UserMenu m1 in zl)
                    {
                        dm.Delete(m1.id);
                        // Grandchildren of a top-level entry are listed before deletion for the
                        // same reason.
                        List<WebLogin.Model.UserMenu> lm = dm.ReadListOnParent(m1.id);
                        dm.DeleteOnParentID(m1.id);
                        foreach (WebLogin.Model.UserMenu mm in lm)
                        {
                            drj.DeleteOnMenuID(mm.id);
                        }
                    }
                }
                WindowsReturn.WindowsReturnAlert("删除成功。");
                // The tree row id combines depth and ID; for example, depth "1" with ID "7"
                // targets #node-1-7.
                Response.Write("<script type=\"text/javascript\">TreeGridDel('.treeTable', '#node-" + m.depth + "-" + id + "');</script>");
                Response.End();
            }
        }
    }
}
