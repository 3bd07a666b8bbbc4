/*
 * Handles member login, registration, email activation, password recovery and avatar URL building.
 * LoginInfo is the shared final step. LoginIn, EmailReg, Add and LoginOnThree all call it once a
 * user record is found or created. It records the login time and IP, builds the Login object with
 * rank and menu, and, unless the setup rejects users without a numeric type, writes cookies and
 * the "UserInfo" session entry. Registration and both email flows read settings from Setup.Read
 * and SiteInfo record 6000. They return results as status flags or as JSON fragments with "start"
 * and "message" keys.
 */
using System;
using System.Linq;
using System.Text;
using Web.BLL.Admin.System;
using WebLogin.Model;
using Base.Fun;
using Base.Conn;
using Base.Error;
using Base.IO;
using Web.Model.Admin.System;
using Base.Mail;
namespace WebLogin.UI
{
    using Login = WebLogin.Model.Login;
    public partial class User
    {
        /// <summary>
        /// Expects a user record that is already found. The login time and client IP are written
        /// first, so they are updated even when the user is refused cookies and session further
        /// down.
        /// </summary>
        public static Login LoginInfo(WebLogin.Model.User UserModel)
        {
            WebLogin.DAL.User user1 = new WebLogin.DAL.User();
            user1.UpdateLogin(UserModel.UserID, DateTime.Now.ToString(), fun.GetRealIP());
            Login loginuser = new Login();
            loginuser.UserID = UserModel.UserID;
            loginuser.UserName = UserModel.UserName;
            loginuser.UserEmail = UserModel.UserEmail;
            loginuser.UserPassWord = UserModel.UserPassword;
            loginuser.UserFaceUrl = UserModel.UserFaceUrl;
            loginuser.UserType = UserModel.UserType;
            // UserThree is true when ThreeLogin holds any text, which marks accounts tied to a
            // third-party sign-in.
            loginuser.UserThree = UserModel.ThreeLogin.Length > 0;
            //会员等级
            DAL.UserRank userrank = new DAL.UserRank();
            // Rank falls back to ReadOnDef in two cases: when the stored rank fails fun.pnumeric,
            // and when Read returns a record whose id fails it. Either way a rank object is always
            // set before its id is tested below.
            if (fun.pnumeric(UserModel.UserRank))
            {
                loginuser.UserRank = userrank.Read(UserModel.UserRank);
                if (!fun.pnumeric(loginuser.UserRank.id))
                {
                    loginuser.UserRank = userrank.ReadOnDef();
                }
            }
            else
            {
                loginuser.UserRank = userrank.ReadOnDef();
            }
            //会员权限
            if (fun.pnumeric(loginuser.UserRank.id))
            {
                // Menu entries are loaded only when the rank that survived the fallback has an id
                // passing fun.pnumeric. Otherwise UserMenu is left as Login sets it.
                DAL.RankJurisdiction RankJurisdictionModel = new DAL.RankJurisdiction();
                loginuser.UserMenu = RankJurisdictionModel.ReadList(loginuser.UserRank.id);
            }

            bool IsWorker = true;
            WebLogin.Model.Setup WebUserReadModel = Setup.Read();
            // When the setup flag IsUserType is "1", a user whose UserType fails fun.pnumeric is
            // marked "-1" and gets no cookies or session. The Login is still returned, so callers
            // must check UserType to tell this case apart.
            if (WebUserReadModel.IsUserType.Equals("1") && !fun.pnumeric(loginuser.UserType))
            {
                loginuser.UserType = "-1";
                IsWorker = false;
            }

            if (IsWorker)
            {
                //保存Cookies
                Web.BLL.Admin.System.SiteInfo siteinfo = new Web.BLL.Admin.System.SiteInfo();
                Web.Model.Admin.System.SiteInfo siteinfomodel = siteinfo.Read(6000);
                // Both cookies share a name built from the site's CacheName plus "_User", so sites
                // with different CacheName values keep separate login cookies.
                Cookies.ResponseCookies("UserID", UserModel.UserID, 0, siteinfomodel.CacheName + "_User");
                Cookies.ResponseCookies("UserPass", UserModel.UserPassword, 0, siteinfomodel.CacheName + "_User");
                //保存Session
                WebLogin.Model.Login logininfo = loginuser;
                Session.AddObjSession("UserInfo", logininfo);
            }
            return loginuser;
        }
        /// <summary>
        /// Returns a status code: 1 for logged in and 2 for no user matching the name and password.
        /// Status "0", "2" and "3" give 3, 4 and 5. Any other Status counts as active. For example,
        /// an account that Add saved with Status "0" under email activation returns 3 and gets no
        /// session.
        /// </summary>
        public static int LoginIn(string UserName, string UserPass)
        {
            int Flag = 0;

            //查询用户信息
            WebLogin.DAL.User UserView = new WebLogin.DAL.User();
            WebLogin.Model.User UserModel = UserView.View(UserName, UserPass);
            if (fun.pnumeric(UserModel.UserID))
            {
                if (UserModel.Status.Equals("0"))
                {
                    Flag = 3;
                }
                else if (UserModel.Status.Equals("2"))
                {
                    Flag = 4;
                }
                else if (UserModel.Status.Equals("3"))
                {
                    Flag = 5;
                }
                else
                {
                    // Only this branch calls LoginInfo. Its returned Login is discarded; what
                    // matters here is the cookies and session it writes.
                    Flag = 1;
                    //登录信息
                    Login userinfo = LoginInfo(UserModel);
                }
            }
            else
            {
                Flag = 2;
            }
            return Flag;
        }
        /// <summary>
        /// A 32-character code from fun.GetGuidRandom is stored with UserEmailReg before the mail
        /// is sent. The method returns true only when sendemail returns an empty string. A failed
        /// send therefore still leaves the new code stored.
        /// </summary>
        public static bool EmailSend(string UserID, WebLogin.Model.Setup SetModel, string EmailTitle)
        {
            bool flag = false;
            WebLogin.DAL.User User = new WebLogin.DAL.User();
            WebLogin.Model.User UserView = User.View(UserID);
            string PassCode = fun.GetGuidRandom(32, "2");
            User.UserEmailReg(UserView.UserID, PassCode);
            //网站设置
            Web.BLL.Admin.System.SiteInfo siteinfo = new Web.BLL.Admin.System.SiteInfo();
            Web.Model.Admin.System.SiteInfo siteinfomodel = siteinfo.Read(6000);
            string content = SetModel.EmailContent;
            content = content.Replace("[#UserName#]", UserView.UserName);
            //有效期时间
            if (fun.pnumeric(SetModel.EmailTime))
            {
                // EmailTime is read as hours. With EmailTime "24", [#Time#] becomes the current
                // time plus 24 hours. A value failing fun.pnumeric shows the long-term text
                // instead.
                content = content.Replace("[#Time#]", DateTime.Now.AddHours(int.Parse(SetModel.EmailTime)).ToString());
            }
            else
            {
                content = content.Replace("[#Time#]", "长期");
            }
            // The link carries the user ID and the code just stored, which is the pair EmailReg
            // later checks with IsEmailReg.
            content = content.Replace("[#LinkUrl#]", siteinfomodel.WebUrl + "/User/register.aspx?UserID=" + UserView.UserID + "&EmailCode=" + PassCode);
            string sendstr = SendMail.sendemail(UserView.UserEmail, siteinfomodel.WebName + "_" + EmailTitle, content, siteinfomodel.EmailFrom, siteinfomodel.EmailCnName, siteinfomodel.EmailName, siteinfomodel.EmailPass, siteinfomodel.EmailSmtp, true);
            if (sendstr.Length == 0)
            {
                flag = true;
            }
            return flag;
        }
        /// <summary>
        /// When IsEmailReg accepts the ID and code, the email status is set to "1" for the user's
        /// current address. The user is then logged in through LoginInfo with a fresh View of the
        /// record. Returns false without side effects when the pair is rejected.
        /// </summary>
        public static bool EmailReg(string UserID, string EmailCode)
        {
            bool flag = false;
            WebLogin.DAL.User User = new WebLogin.DAL.User();
            flag = User.IsEmailReg(UserID, EmailCode);
            if (flag)
            {
                User.SetEmailStatus(UserID, User.View(UserID).UserEmail, "1");
                //登录信息
                LoginInfo(User.View(UserID));
            }
            return flag;
        }
        /// <summary>
        /// Returns a JSON fragment in which start "1" means success. Checks run in order:
        /// registration open (IsReg "1"), email not taken, mobile not taken. An empty email or
        /// mobile skips its uniqueness check. New users get the default rank through fun.IsZero.
        /// </summary>
        public static string Add(WebLogin.Model.User UserModel)
        {
            string resultStr = "";
            WebLogin.DAL.User User = new WebLogin.DAL.User();
            resultStr = "";
            //网站设置信息
            WebLogin.Model.Setup SetupModel = Setup.Read();
            if (SetupModel.IsReg.Equals("1"))
            {
                if (!string.IsNullOrEmpty(UserModel.UserEmail) && fun.pnumeric(User.IsExitEmail(UserModel.UserEmail)))
                {
                    resultStr = "{\"start\":\"0\",\"message\":\"注册失败：邮件地址已经存在。\"}";
                }
                else if (!string.IsNullOrEmpty(UserModel.Mobile) && fun.pnumeric(User.IsExitMobile(UserModel.Mobile)))
                {
                    resultStr = "{\"start\":\"0\",\"message\":\"注册失败：手机号已经存在。\"}";
                }
                else
                {
                    UserModel.RegisterIP = fun.GetRealIP();
                    UserModel.RegisterTime = DateTime.Now.ToString();
                    DAL.UserRank userrank = new DAL.UserRank();
                    UserModel.UserRank = fun.IsZero(userrank.ReadOnDef().id);
                    //开启邮件验证
                    if (SetupModel.IsEmail.Equals("1"))
                    {
                        // IpTime "0" turns off the throttle. Otherwise Session.PreventRefresh must
                        // allow the attempt for IpTime minutes under the key "website_userreg".
                        // The short-circuit skips PreventRefresh entirely when IpTime is "0".
                        if (SetupModel.IpTime == "0" || Session.PreventRefresh(int.Parse(SetupModel.IpTime), "website_userreg"))
                        {
                            // Status "0" saves the account as inactive, so LoginIn returns 3 until
                            // EmailReg activates it. No session is created on this path.
                            UserModel.Status = "0";
                            UserModel = User.Add(UserModel);
                            if (fun.pnumeric(UserModel.UserID))
                            {
                                // If the mail fails, the account stays saved with Status "0" while
                                // the message reports failure. The user can still be activated by
                                // a later resend.
                                if (!EmailSend(UserModel.UserID, SetupModel, "会员注册激活"))
                                {
                                    resultStr = "{\"start\":\"0\",\"message\":\"注册失败：激活邮件发送失败，请与系统管理员联系。\"}";
                                }
                                else
                                {
                                    // The message embeds UserID and UserEmail in an onclick call
                                    // to RegresendEmail. The triple-escaped quotes keep both the
                                    // JSON string and the HTML attribute intact.
                                    resultStr = "{\"start\":\"1\",\"message\":\"注册成功！请登录您的信箱：" + UserModel.UserEmail + "，激活您的会员信息。<br/>1.未您已经退出了此页面，而没有收到邮件的时候，您可以依找回密码的方式激活帐号。<br/>2.如未收到邮件，请单击此处<a href=\\\"\\\" onclick=\\\"RegresendEmail(" + UserModel.UserID + ",'" + UserModel.UserEmail + "');return false;\\\">重新发送激活邮件</a>。<span id=\\\"RegresendView\\\"></span>\"}";
                                }
                            }
                            else
                            {
                                resultStr = "{\"start\":\"0\",\"message\":\"注册失败：请与系统管理员联系。\"}";
                            }
                        }
                        else
                        {
                            resultStr = "{\"start\":\"0\",\"message\":\"注册失败：同一IP" + SetupModel.IpTime + "分钟内只能注册一次。\"}";
                        }
                    }
                    else
                    {
                        if (SetupModel.IpTime == "0" || Session.PreventRefresh(int.Parse(SetupModel.IpTime), "website_userreg"))
                        {
                            // Without email verification the account is saved as active and the
                            // new user is logged in at once.
                            UserModel.Status = "1";
                            UserModel = User.Add(UserModel);
                            if (fun.pnumeric(UserModel.UserID))
                            {
                                resultStr = "{\"start\":\"1\",\"message\":\"注册成功！\"}";
                                //登录信息
                                Login userinfo = LoginInfo(UserModel);
                            }
                            else
                            {
                                resultStr = "{\"start\":\"0\",\"message\":\"注册失败：请联系网站管理员。\"}";
                            }
                        }
                        else
                        {
                            resultStr = "{\"start\":\"0\",\"message\":\"注册失败：同一IP" + SetupModel.IpTime + "分钟内只能注册一次。\"}";
                        }
                    }
                }
            }
            else
            {
                resultStr = "{\"start\":\"0\",\"message\":\"网站关闭新用户注册。\"}";
            }
            return resultStr;
        }
        /// <summary>
        /// Sends a reset link only when the PassContent template is non-empty. SetPassCode runs
        /// only after sendemail returns an empty string. A failed send returns false and does not
        /// call SetPassCode.
        /// </summary>
        public static bool EmailSendPassWord(string UserID, string UserName, string UserEmail)
        {
            bool flag = false;
            WebLogin.Model.Setup SetupModel = Setup.Read();
            if (SetupModel.PassContent.Length > 0)
            {
                string PassCode = fun.GetGuidRandom(32, "2");
                string content = SetupModel.PassContent;
                //网站设置
                Web.BLL.Admin.System.SiteInfo siteinfo = new Web.BLL.Admin.System.SiteInfo();
                Web.Model.Admin.System.SiteInfo siteinfomodel = siteinfo.Read(6000);
                content = content.Replace("[#UserName#]", UserName);
                // The link carries UserID and PassCode. EmailSendPassWord_1 checks this pair, and
                // EmailSendPassWord_2 uses it to set the new password.
                content = content.Replace("[#LinkUrl#]", siteinfomodel.WebUrl + "/User/forget.aspx?UserID=" + UserID + "&PassCode=" + PassCode);
                string sendstr = SendMail.sendemail(UserEmail, siteinfomodel.WebName + "_找回密码", content, siteinfomodel.EmailFrom, siteinfomodel.EmailCnName, siteinfomodel.EmailName, siteinfomodel.EmailPass, siteinfomodel.EmailSmtp, true);
                if (sendstr.Length == 0)
                {
                    WebLogin.DAL.User SetPassModel = new WebLogin.DAL.User();
                    SetPassModel.SetPassCode(UserID, PassCode);
                    flag = true;
                }
            }
            return flag;
        }
        public static WebLogin.Model.User readOnUserId(string userId)
        {
            DAL.User d = new DAL.User();
            return d.View(userId);
        }
        public static bool IsMobile(string Mobile)
        {
            DAL.User userDal = new DAL.User();
            // Uses the same fun.pnumeric test on IsExitMobile that Add uses to reject a taken
            // mobile number.
            return fun.pnumeric(userDal.IsExitMobile(Mobile));
        }
        public static bool EmailSendPassWord_1(string UserID, string PassCode)
        {
            bool flag = false;
            WebLogin.DAL.User SetPass = new WebLogin.DAL.User();
            // Only checks the pair with IsFilePass and changes nothing.
            flag = SetPass.IsFilePass(UserID, PassCode);
            return flag;
        }
        public static bool EmailSendPassWord_2(string UserID, string PassCode, string PassWord)
        {
            bool flag = false;
            WebLogin.DAL.User SetPass = new WebLogin.DAL.User();
            // The password change is handed entirely to FilePassModiPass along with the code, so
            // this method adds no check of its own.
            flag = SetPass.FilePassModiPass(UserID, PassCode, PassWord);
            return flag;
        }
        public static string UserFaceUrlCut(string Faceurl, string defaulturl, int FaceType)
        {
            string StrImageUrl = "";
            //缩略图
            if (Faceurl.Length > 0)
            {
                StrImageUrl = Faceurl;
                //文件名称
                string FileName = File.GetFileName(Faceurl);
                //文件后缀名
                string FileExt = File.FileExt(Faceurl);
                // The suffix goes in front of the extension. For a .jpg with Cut_Model.Middle,
                // ".jpg" is replaced by "_cen120120.jpg". An unknown FaceType returns Faceurl
                // unchanged, and an empty Faceurl returns defaulturl.
                switch (FaceType)
                {
                    case Cut_Model.Small:
                        StrImageUrl = fun.Replace(Faceurl, "." + FileExt, "_cen4848." + FileExt);
                        break;
                    case Cut_Model.Middle:
                        StrImageUrl = fun.Replace(Faceurl, "." + FileExt, "_cen120120." + FileExt);
                        break;
                    case Cut_Model.Large:
                        StrImageUrl = fun.Replace(Faceurl, "." + FileExt, "_cen160160." + FileExt);
                        break;
                    default:
                        break;
                }
            }
            else
            {
                StrImageUrl = defaulturl;
            }
            return StrImageUrl;
        }
        public static string UserFaceUrl(string FaceUrl, string WebPath)
        {
            StringBuilder strjson = new StringBuilder();
            // Builds three comma-separated JSON properties with no enclosing braces, for the
            // caller to place inside a larger object. The 160, 120 and 48 sizes with "cen" match
            // the suffixes used by UserFaceUrlCut.
            strjson.Append("\"Large\":\"" + picfun.GetSrc.HtmlSrcUrl(WebPath, FaceUrl, "160", "160", "cen", false) + "\",");
            strjson.Append("\"Middle\":\"" + picfun.GetSrc.HtmlSrcUrl(WebPath, FaceUrl, "120", "120", "cen", false) + "\",");
            strjson.Append("\"Small\":\"" + picfun.GetSrc.HtmlSrcUrl(WebPath, FaceUrl, "48", "48", "cen", false) + "\"");
            return strjson.ToString();
        }
        public static string UserSexStr(string UserSex)
        {
            // "1" and "2" map to the male and female texts. Any other value, including an empty
            // string, gives the not-selected text.
            if (UserSex.Equals("1"))
            {
                return "男";
            }
            else if (UserSex.Equals("2"))
            {
                return "女";
            }
            else
            {
                return "未选择";
            }
        }
        /// <summary>
        /// 第三方登录
        /// </summary>
        public static Login LoginOnThree(WebLogin.Model.User tuModel)
        {
            // Callers get this empty Login when an existing name's password does not match or when
            // Add fails to return an ID passing fun.pnumeric.
            Login loginuser = new Login();
            tuModel.RegisterTime = DateTime.Now.ToString();
            tuModel.RegisterIP = Base.Fun.fun.GetRealIP();
            WebLogin.DAL.User user1 = new WebLogin.DAL.User();
            // Accounts are matched by user name alone. The stored password must then equal the one
            // carried in tuModel before LoginInfo is reached.
            string isRegId = user1.IsExitUserName(tuModel.UserName);
            if (Base.Fun.fun.pnumeric(isRegId))
            {
                WebLogin.Model.User UserView = user1.View(isRegId);
                //如果账号存在，登录的密码与第三方授权的密码
                if (UserView.UserPassword.Equals(tuModel.UserPassword))
                    loginuser = LoginInfo(UserView);
            }
            else
            {
                // Registration time and IP were set above so that a newly added third-party
                // account carries them. Rank and Status come only from whatever tuModel already
                // holds.
                tuModel = user1.Add(tuModel);
                if (Base.Fun.fun.pnumeric(tuModel.UserID))
                {

                    loginuser = LoginInfo(tuModel);
                }
            }
            return loginuser;
        }
    }
}
