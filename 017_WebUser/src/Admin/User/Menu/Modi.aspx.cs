/*
 * Edits one member menu entry identified by the posted ID, and prepares the form with a parent
 * label and model checkboxes. The entry is read first; a non-numeric ID or a missing entry ends
 * the request with an alert. On save, only the title, URL, frame flag and UserType of the loaded
 * entry are overwritten, so depth and parent stay as read. A successful update is logged and
 * followed by a reload of the list area. Otherwise each open 会员模型 model becomes a checkbox,
 * pre-checked when its ID appears in the entry's stored UserType list.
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
using WebLogin.Model;
using WebLogin.DAL;
using VelbeVio.Window;

namespace WebUser.Admin.User.Menu
{
    public partial class Modi : Permissions
    {
        protected string ParentID = "";
        protected string strParent = "顶级菜单";
        protected string action = "";
        protected string ID = "";
        protected bool IsFile = false;
        /// <summary>
        /// The loaded entry; the save branch edits this same instance before passing it to Update.
        /// </summary>
        protected WebLogin.Model.UserMenu umModel = new WebLogin.Model.UserMenu();
        protected StringBuilder UserTypeStr = new StringBuilder();
        protected void Page_Load(object sender, EventArgs e)
        {
            ID = Fetch.getpost("ID");
            if (fun.pnumeric(ID))
            {
                action = Fetch.getpost("action");
                WebLogin.DAL.UserMenu dm = new WebLogin.DAL.UserMenu();
                umModel = dm.Read(ID);
                if (umModel.id.Equals(ID))
                {
                    // The entry's own title is the fallback label. It is replaced by the parent's
                    // title when parentID passes fun.pnumeric.
                    strParent = umModel.title;
                    // IsFile marks an entry at depth "2".
                    if (umModel.depth == "2") { IsFile = true; }
                    if (fun.pnumeric(umModel.parentID))
                    {
                        strParent = dm.Read(umModel.parentID).title;
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("错误：未找到菜单信息。");
                    Response.End();
                }

                // The save runs after the lookup, so an ID that was not found never reaches
                // Update.
                if (action.Equals("save"))
                {
                    string title = Fetch.getpost("title");
                    string pageurl = Fetch.getpost("pageurl");
                    string isframe = fun.IsZero(Fetch.getpost("isframe"));
                    umModel.isframe = isframe;
                    umModel.title = title;
                    umModel.url = pageurl;
                    umModel.UserType = Fetch.getpost("UserType");
                    if (dm.Update(umModel))
                    {
                        Base.Log.Log.Add(Base.Log.LogType.修改操作, "All_UserMenu", ID);
                        WindowsReturn.WindowsReturnAlert(true, "修改成功。");
                        Response.Write("<script type=\"text/javascript\">AjaxFun('User/Menu/Lists.aspx',null, ' ', '.Rnr');</script>");
                        Response.End();
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert("错误：修改失败。");
                    }
                    Response.End();
                }
                List<Web.Model.Admin.Content.Model> models = Web.UI.Admin.Content.Model.GetModelValue(m =>
                        m.Type.Equals(Web.Model.Admin.Content.Model.TypeEnum.会员模型) && m.IsOpen.Equals("1"));
                if (models.Count > 0)
                {
                    foreach (Web.Model.Admin.Content.Model m in models)
                    {
                        // Both sides are wrapped in commas so that only whole IDs match. For
                        // example, stored "1,12" becomes ",1,12,", which contains ",12," but not
                        // ",2,".
                        UserTypeStr.Append("<input type=\"checkbox\" value=\"" + m.ModelID + "\"" + (("," + umModel.UserType + ",").Contains("," + m.ModelID + ",") ? " checked=\"checked\"" : "") + " name=\"UserType\"/>&nbsp;" + m.ModelName + "&nbsp;&nbsp;&nbsp;");
                    }
                }
                else
                {
                    UserTypeStr.Append("适用全部");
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
