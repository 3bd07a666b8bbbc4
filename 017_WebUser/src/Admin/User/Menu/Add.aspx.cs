/*
 * Creates a member menu entry under an optional parent, and builds the checkbox list of member
 * models the entry applies to. A numeric ParentID is looked up first to get the parent title and
 * to compute the new entry's depth as the parent's depth plus one; an unknown parent ends the
 * request. On save, the posted title, URL, frame flag and UserType are inserted through
 * WebLogin.DAL.UserMenu.Insert, the insert is logged, and the list area is reloaded by script.
 * Otherwise the form gets one checkbox per open 会员模型 model, or the text 适用全部 when there are none.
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
using System.Text;
using WebLogin.DAL;
using WebLogin.Model;
using VelbeVio.Window;

namespace WebUser.Admin.User.Menu
{
    public partial class Add : Permissions
    {
        protected string ParentID = "";
        /// <summary>
        /// Label kept when no parent is found for a numeric ParentID.
        /// </summary>
        protected string strParent = "顶级菜单";
        protected string action = "";
        /// <summary>
        /// Becomes true when the parent is at depth "1", which means the new entry lands at depth
        /// "2".
        /// </summary>
        protected bool IsFile = false;
        protected StringBuilder UserTypeStr = new StringBuilder();
        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            // Entries without a numeric parent keep depth "0"; a parent at depth "1" gives depth
            // "2".
            string depth = "0";
            ParentID = fun.IsZero(Fetch.getpost("ParentID"));
            if (fun.pnumeric(ParentID))
            {
                WebLogin.DAL.UserMenu dm = new WebLogin.DAL.UserMenu();
                WebLogin.Model.UserMenu m = dm.Read(ParentID);
                // The id returned by Read is compared with ParentID to detect a missing row. This
                // lookup runs before the save branch so that the save uses the computed depth.
                if (m.id.Equals(ParentID))
                {
                    strParent = m.title;
                    depth = (int.Parse(m.depth) + 1).ToString();
                    if (m.depth == "1") { IsFile = true; }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("错误：未找到上级菜单。");
                    // Stops here so that no entry is saved under a parent that was not found.
                    Response.End();
                }
            }

            if (action.Equals("save"))
            {
                string title = Fetch.getpost("title");
                string pageurl = Fetch.getpost("pageurl");
                string isframe = fun.IsZero(Fetch.getpost("isframe"));
                WebLogin.Model.UserMenu m = new WebLogin.Model.UserMenu();
                m.depth = depth;
                m.isframe = isframe;
                m.parentID = ParentID;
                m.title = title;
                m.url = pageurl;
                // Stored as posted. Modi.aspx later matches this value as a comma-separated list
                // of model IDs.
                m.UserType = Fetch.getpost("UserType");
                WebLogin.DAL.UserMenu dm = new WebLogin.DAL.UserMenu();
                string nid = dm.Insert(m);
                if (fun.pnumeric(nid))
                {
                    Base.Log.Log.Add(Base.Log.LogType.添加操作, "All_UserMenu", nid);
                    WindowsReturn.WindowsReturnAlert(true, "添加成功。");
                    // Reloads User/Menu/Lists.aspx into the .Rnr element through the page's
                    // AjaxFun script.
                    Response.Write("<script type=\"text/javascript\">AjaxFun('User/Menu/Lists.aspx',null, ' ', '.Rnr');</script>");
                    Response.End();
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("错误：添加失败。");
                }
                Response.End();
            }
            List<Web.Model.Admin.Content.Model> models = Web.UI.Admin.Content.Model.GetModelValue(m =>
                        m.Type.Equals(Web.Model.Admin.Content.Model.TypeEnum.会员模型) && m.IsOpen.Equals("1"));
            if (models.Count > 0)
            {
                foreach (Web.Model.Admin.Content.Model m in models)
                {
                    UserTypeStr.Append("<input type=\"checkbox\" value=\"" + m.ModelID + "\" name=\"UserType\"/>&nbsp;" + m.ModelName + "&nbsp;&nbsp;&nbsp;");
                }
            }
            else
            {
                UserTypeStr.Append("适用全部");
            }
        }
    }
}
