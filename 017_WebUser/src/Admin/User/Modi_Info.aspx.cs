/*
 * Runs an admin page that edits one user record, chosen by the posted ID. When the post carries
 * action "save", it checks the account name and email and rejects either one if another user
 * already holds it. It then updates the record through WebLogin.DAL.User, may save extra model
 * fields, writes a grid reload script and ends the response. Otherwise it loads the user into
 * uModel, and when the setup enables user types it builds UserTypeString from the user's model. An
 * unknown ID gets an alert and ends the response.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using VelbeVio.Window;
using Base.Fun;
using Web.Model.Admin.Content;
using Web.UI.Admin.Content;
using Web.UI.Admin.Manager;
using WebLogin.Model;
using WebLogin.DAL;
using WebLogin.UI;
using Web.UI;

namespace WebUser.Admin.User
{
    public partial class Modi_Info : Web.UI.Permissions
    {
        /// <summary>
        /// Replaced by the record from dm1.View when the ID passes the check; otherwise it stays an
        /// empty User.
        /// </summary>
        protected WebLogin.Model.User uModel = new WebLogin.Model.User();
        /// <summary>
        /// Stays empty unless the setup's IsUserType is "1" and the user has a numeric UserType.
        /// </summary>
        protected string UserTypeString = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Fetch.getpost("ID");
            // Nothing runs for an ID that fails fun.pnumeric, and the fields keep their defaults.
            if (fun.pnumeric(id))
            {
                string action = Fetch.getpost("action");
                if (action.Equals("save"))
                {
                    //会员信息
                    string username = Fetch.getpost("UserName");
                    if (username.Length > 0)
                    {
                        string name = Fetch.getpost("Name");
                        // An empty display name falls back to the account name, so UserName "li"
                        // with a blank Name stores Name "li".
                        if (name.Length == 0) { name = username; }
                        string password = Fetch.getpost("PassWord");
                        string useremail = Fetch.getpost("UserEmail");
                        if (useremail.Length > 0)
                        {
                            WebLogin.DAL.User dm = new WebLogin.DAL.User();
                            string ii = dm.IsExitUserName(username);
                            // A match counts as a conflict only when it belongs to another user,
                            // so a user keeping their own name passes: with ID "7", a lookup that
                            // returns "7" goes on.
                            if (fun.pnumeric(ii) && !ii.Equals(id))
                            {
                                WindowsReturn.WindowsReturnAlert("错误：帐号已经存在。");
                            }
                            else
                            {
                                ii = dm.IsExitEmail(useremail);
                                if (fun.pnumeric(ii) && !ii.Equals(id))
                                {
                                    WindowsReturn.WindowsReturnAlert("错误：信箱已经存在。");
                                }
                                else
                                {
                                    // The stored record is loaded first, so fields not posted
                                    // here, such as UserType, keep their values.
                                    WebLogin.Model.User m = dm.View(id);
                                    m.UserID = id;
                                    m.UserName = username;
                                    m.Name = name.Length > 0 ? name : username;
                                    m.UserSex = fun.IsZero(Fetch.getpost("UserSex"));
                                    m.UserPassword = password;
                                    m.UserEmail = useremail;
                                    dm.Update(m);
                                    // Extra content fields are saved only when UserType is numeric
                                    // and its model table has the member model type; both branches
                                    // show the same success alert.
                                    if (fun.pnumeric(m.UserType) && Web.UI.Admin.Content.Model.GetModelTableType(m.UserType).Equals(Web.Model.Admin.Content.Model.TypeEnum.会员模型))
                                    {
                                        Web.UI.Admin.Arti.Modi(m.UserType, m.UserID, m.UserID, Web.Model.Admin.Content.Model_Layout.TypeLayout.添加页);
                                        WindowsReturn.WindowsReturnAlert(true, "成功：修改会员成功。");
                                    }
                                    else
                                    {
                                        WindowsReturn.WindowsReturnAlert(true, "成功：修改会员成功。");
                                    }
                                    // Writes the GridReload.flexReload script for grid "flex1"
                                    // with this user's ID after the alert.
                                    Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", m.UserID, true));
                                }
                            }
                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert("错误：信箱没有填写。");
                        }
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert("错误：帐号必须填写。");
                    }
                    // Ends the response after every save outcome, so the loading code below never
                    // runs on a save post.
                    Response.End();
                }
                WebLogin.DAL.User dm1 = new WebLogin.DAL.User();
                uModel = dm1.View(id);
                // The user counts as not found when the returned UserID differs from the requested
                // ID.
                if (uModel.UserID.Equals(id))
                {
                    WebLogin.Model.Setup set = WebLogin.UI.Setup.Read();
                    if (set.IsUserType.Equals("1") && fun.pnumeric(uModel.UserType))
                    {
                        // Builds the edit-page layout of the user's model for this ID.
                        UserTypeString = Web.UI.Admin.Arti.GetAddStrModel(uModel.UserType, Web.Model.Admin.Content.Model_Layout.TypeLayout.修改页, id, true, "0", true);
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("错误：未找到相关用户信息。");
                    Response.End();
                }
            }
        }
    }
}
