/*
 * Serves the admin page that creates a member account, and on ordinary loads builds the radio list
 * of member models for that form. When action is "save", the posted fields are checked in a fixed
 * order: account name, then password, then email. Account-name and email clashes are then checked
 * through WebLogin.DAL.User before a WebLogin.Model.User is filled and passed to dm.Add. After a
 * successful add, if the member type is numeric and its model table type is 会员模型, the extra model
 * fields are also stored through Web.UI.Admin.Arti.Add, keyed by the new UserID. Every save path
 * writes an alert and then ends the response, so the page markup is not rendered for a save.
 */
using System.Text;
using System.Collections.Generic;
using System.Web.UI;
using VelbeVio.Window;
using Base.Fun;
using Base.IO;
using Web.UI.Admin.Manager;
using Web.UI;
using Web.UI.Admin.Content;
using Web.Model.Admin.Content;

namespace WebUser.Admin.User
{
    public partial class Add : Permissions
    {
        /// <summary>
        /// Radio-button HTML for the member model choices. It stays empty unless the setup flag
        /// IsUserType is "1" and at least one open 会员模型 model exists.
        /// </summary>
        protected StringBuilder UserTypeStr = new StringBuilder();
        protected void Page_Load(object sender, System.EventArgs e)
        {
            string action = Fetch.getpost("action");
            if (action.Equals("save"))
            {
                //会员信息
                string username = Fetch.getpost("UserName");
                if (username.Length > 0)
                {
                    string name = Fetch.getpost("Name");
                    // The display name falls back to the account name when left blank; for
                    // example, UserName "abc" with an empty Name stores Name "abc".
                    if (name.Length == 0) { name = username; }
                    string password = Fetch.getpost("PassWord");
                    if (password.Length > 0)
                    {
                        string useremail = Fetch.getpost("UserEmail");
                        if (useremail.Length > 0)
                        {
                            // The posted member type goes through fun.IsZero once, and that same
                            // value is used for both the stored UserType and the model check after
                            // the add.
                            string utype = fun.IsZero(Fetch.getpost("UserType"));
                            WebLogin.DAL.User dm = new WebLogin.DAL.User();
                            // The account-name clash is tested before the email clash, so a
                            // request that repeats both gets only the account-name alert.
                            if (fun.pnumeric(dm.IsExitUserName(username)))
                            {
                                WindowsReturn.WindowsReturnAlert("错误：帐号已经存在。");
                            }
                            else if (fun.pnumeric(dm.IsExitEmail(useremail)))
                            {
                                WindowsReturn.WindowsReturnAlert("错误：信箱已经存在。");
                            }
                            else
                            {
                                WebLogin.Model.User m = new WebLogin.Model.User();
                                m.UserName = username;
                                m.UserSex = fun.IsZero(Fetch.getpost("UserSex"));
                                m.Name = name.Length > 0 ? name : username;
                                m.UserPassword = password;
                                m.UserEmail = useremail;
                                m.UserType = utype;
                                m.Status = "1";
                                m.RegisterIP = fun.GetRealIP();
                                m.RegisterTime = System.DateTime.Now.ToString();
                                WebLogin.DAL.UserRank mcr = new WebLogin.DAL.UserRank();
                                // The new member starts at the rank returned by ReadOnDef, passed
                                // through fun.IsZero.
                                m.UserRank = fun.IsZero(mcr.ReadOnDef().id);
                                // dm.Add hands back the model, and its UserID is tested next to
                                // tell success from failure.
                                m = dm.Add(m);
                                if (fun.pnumeric(m.UserID))
                                {
                                    // Extra model fields are saved only when utype passes
                                    // fun.pnumeric and that model's table type is 会员模型. The
                                    // imagepath ref value starts empty and is not read afterwards.
                                    if (fun.pnumeric(utype) && Web.UI.Admin.Content.Model.GetModelTableType(utype).Equals(Web.Model.Admin.Content.Model.TypeEnum.会员模型))
                                    {
                                        string imagepath = "";
                                        Web.UI.Admin.Arti.Add(utype, m.UserID, ref imagepath);
                                    }
                                    WindowsReturn.WindowsReturnAlert(true, "成功：添加会员成功。");
                                    // Writes the flexReload script for grid flex1 with the new
                                    // UserID, so the list reflects the added member.
                                    Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", m.UserID, true));
                                }
                                else
                                {
                                    WindowsReturn.WindowsReturnAlert("错误：添加失败。");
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
                        WindowsReturn.WindowsReturnAlert("错误：密码没有填写。");
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("错误：帐号必须填写。");
                }
                // Every save request stops here, so only the alert and script output reach the
                // client.
                Response.End();
            }
            else
            {
                WebLogin.Model.Setup set = WebLogin.UI.Setup.Read();
                // The member-type choice is offered only when the site setup flag IsUserType
                // equals "1".
                if (set.IsUserType.Equals("1"))
                {
                    List<Web.Model.Admin.Content.Model> models = Web.UI.Admin.Content.Model.GetModelValue(m =>
                        m.Type.Equals(Web.Model.Admin.Content.Model.TypeEnum.会员模型) && m.IsOpen.Equals("1"));
                    if (models.Count > 0)
                    {
                        // iii counts the rendered models so that only the first radio is marked
                        // checked, which gives the form a default type. For example, three open
                        // models yield one checked radio and two unchecked ones.
                        int iii = 0;
                        foreach (Web.Model.Admin.Content.Model m in models)
                        {
                            // Each radio is followed by that model's add-page field HTML from
                            // GetAddStrModel.
                            UserTypeStr.Append("<input type=\"radio\" value=\"" + m.ModelID + "\"" + (iii == 0 ? " checked=\"checked\"" : "") + " name=\"UserType\"/>&nbsp;" + m.ModelName
                                + Web.UI.Admin.Arti.GetAddStrModel(m.ModelID, Web.Model.Admin.Content.Model_Layout.TypeLayout.添加页, "0", true, "0", true));
                            iii++;
                        }
                    }
                }
            }
        }
    }
}
