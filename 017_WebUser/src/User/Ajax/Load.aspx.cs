/*
 * Serves as the user area's AJAX endpoint: the posted "action" value picks one branch, which
 * writes its own reply and then the response ends. Those branches cover model form markup, login,
 * password recovery and reset, registration, extra profile records, activation mail resends,
 * password and profile changes, and avatar upload; most replies are hand-built JSON strings
 * carrying "start" and "message". The session key "CmsUserGetCode" holds the verification code
 * checked by login, forget, reg and field validation. When the action is not recognised and
 * validateError is "ajaxLogin", a single field is validated instead and a jsonValidateReturn array
 * is written.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using WebLogin.DAL;

using Base.Fun;

using WebLogin.Model;
using WebLogin.UI;
using Web.UI.Admin.Content;
using Web.UI.Admin;
using Base.UpFiles;
using Base.IO;
using Web.UI.Admin.System;

namespace WebUser.User.Ajax
{
    public partial class Load : System.Web.UI.Page
    {
        /// <summary>
        /// Every branch writes straight to Response and then breaks. Only the default branch clears
        /// isAction, so the field-validation block after the switch runs just for unrecognised or
        /// empty actions. Response.End at the end stops the page so none of its own markup is added
        /// to these replies.
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            String action = Fetch.getpost("action");
            // Stays true for every known action. It is read after the switch to decide whether the
            // field-validation block may run.
            Boolean isAction = true;
            switch (action)
            {
                case "model":

                    // ModelID must be numeric, and its model's table type must be User. Otherwise
                    // nothing is written and the reply is empty.
                    String ModelID = Fetch.getpost("ModelID");
                    if (fun.pnumeric(ModelID) && Web.UI.Admin.Content.Model.GetModelTableType(ModelID).Equals(Web.Model.Admin.Content.Model.TypeEnum.User))
                    {
                        // Writes the add-form markup for the model using the Add layout. The
                        // remaining arguments are passed as they stand.
                        Response.Write(Arti.GetAddStrModel(ModelID, Web.Model.Admin.Content.Model_Layout.TypeLayout.Add, "0", true, "0"));
                    }
                    break;
                case "login":
                    String userName = Fetch.getpost("username");
                    String password = Fetch.getpost("password");
                    String getCode = Fetch.getpost("verifycode");
                    // The expected code is the value stored in session under CmsUserGetCode; the
                    // posted verifycode is compared with it.
                    String verifyCode = Base.Fun.Session.GetSession("CmsUserGetCode");
                    WebLogin.Model.Setup sModel = WebLogin.UI.Setup.Read();
                    // IsOpenLoginCode "0" skips the code check. "1" needs a non-empty posted code
                    // equal to the session value. Any other setting, or a failed check, writes
                    // nothing at all.
                    if (sModel.IsOpenLoginCode.Equals("0")
                        || (sModel.IsOpenLoginCode.Equals("1") && getCode.Length > 0 && getCode.Equals(verifyCode)))
                    {
                        // Removes the stored code once the check passes and before the credentials
                        // are examined, so the code is used up even if the login below fails.
                        Base.Fun.Session.ClearSession("CmsUserGetCode");
                        // The user name must pass fun.AscAZ19 with bounds 6 and 18, and the
                        // password length must be 6 to 18 inclusive. Otherwise the reply stays
                        // empty.
                        if (fun.AscAZ19(userName, 6, 18) && password.Length >= 6 && password.Length <= 18)
                        {
                            // The password is hashed with Md5.MD5 before LoginIn sees it. The
                            // returned status number becomes the "start" value and picks the
                            // message below.
                            Int32 start = WebLogin.UI.User.LoginIn(userName, Md5.MD5(password));
                            String message = "";
                            // Status 1 is success, 0 is a general failure, 2 is a wrong account or
                            // password, 3 is not yet activated, 4 is locked and 5 is a password
                            // recovery in progress. Any other number leaves message empty.
                            switch (start)
                            {
                                case 0:
                                    message = "登录失败，请重新登录。";
                                    break;
                                case 1:
                                    message = "登录成功。";
                                    break;
                                case 2:
                                    message = "帐号或密码错误，请检查。";
                                    break;
                                case 3:
                                    message = "您的帐号还未激活。";
                                    break;
                                case 4:
                                    message = "您的帐号已被锁定，请联系管理员。";
                                    break;
                                case 5:
                                    message = "您的帐号正在找回密码，请登录信箱。";
                                    break;
                            }
                            // ViewDiv goes through fun.NoSql. A non-empty value switches the reply
                            // to a LoginWebOk call that carries the escaped JSON text and that div
                            // id.
                            String divID = fun.NoSql(Fetch.getpost("ViewDiv"));
                            string isurl = Fetch.getpost("isurl");
                            if (divID.Length > 0)
                            {
                                // isurl "1" wraps the call in a script element. Any other value
                                // writes the bare statement.
                                if (isurl.Equals("1"))
                                {
                                    Response.Write("<script type=\"text/javascript\">LoginWebOk(\""
                                + JScript.htmltojavascriptNoD(
                                 "{\"start\":\""
                                 + start.ToString()
                                 + "\",\"message\":\""
                                 + message
                                 + "\"}")
                                +"\",'"+ divID +"');</script>");
                                }
                                else { 
                            Response.Write("LoginWebOk(\""
                                + JScript.htmltojavascriptNoD(
                                 "{\"start\":\""
                                 + start.ToString()
                                 + "\",\"message\":\""
                                 + message
                                 + "\"}")
                                 +"\",'"+ divID +"');");
                                }
                            }
                            else
                            {
                                // With no ViewDiv, plain JSON is written. For example, status 2
                                // gives {"start":"2","message":...} with the wrong-account text.
                                Response.Write(
                            "{\"start\":\""
                            + start.ToString()
                            + "\",\"message\":\""
                            + message
                            + "\"}");
                            }
                        }
                    }
                    break;

                // Both inputs pass through fun.NoCon. Unlike login and reg, this branch leaves the
                // session code in place. If any condition fails, nothing is written.
                case "forget":
                            String username = fun.NoCon(Fetch.getpost("username"));
                            String forVerifyCode = fun.NoCon(Fetch.getpost("verifycode"));
                            if (username.Length > 0
                                && forVerifyCode.Length > 0
                                && forVerifyCode.Equals(Base.Fun.Session.GetSession("CmsUserGetCode"))
                                && fun.AscAZ19(username, 6, 18)
                            )
                            {
                                WebLogin.DAL.User uBll = new WebLogin.DAL.User();
                                // IsExitUserName returns an id as a string. A numeric result means
                                // the name was found.
                                String uid=  uBll.IsExitUserName(fun.NoCon(username));

                                if (fun.pnumeric(uid))
                                {
                                    WebLogin.Model.User uModel = uBll.View(uid);
                                    // Status "0" or "1" may receive the reset mail and status "2"
                                    // gets the locked message. Any other status writes nothing.
                                    if (uModel.Status.Equals("1") || uModel.Status.Equals("0"))
                                    {
                                        // The boolean result of sending the mail decides between
                                        // start "1" and start "0".
                                        if (WebLogin.UI.User.EmailSendPassWord(uModel.UserID, uModel.UserName, uModel.UserEmail))
                                        {
                                            Response.Write("{\"start\":\"1\",\"message\":\"邮件已经发送，请登录您的信箱查看信息，重设您的密码。\"}");
                                        }
                                        else
                                        {
                                            Response.Write("{\"start\":\"0\",\"message\":\"找回密码失败，请联系管理员。\"}");
                                        }
                                    }
                                    else if(uModel.Status.Equals("2")){
                                        Response.Write("{\"start\":\"0\",\"message\":\"您的帐号已被锁定。\"}");
                                    }
                                }
                                else
                                {
                                    // Reached when no numeric id was found for the user name.
                                    Response.Write("{\"start\":\"0\",\"message\":\"出错\"}");
                                }
                            }
                            break;
                // Finishes a reset. It needs a numeric UserID, a non-empty passcode and a new
                // password of 6 to 18 characters, and each failure has its own reply. The two
                // parameter failures share one text. EmailSendPassWord_2 decides success.
                case "forgetpass":
                            String UserID = Fetch.getpost("UserID");
                            if (fun.pnumeric(UserID))
                            {
                                String passCode = Fetch.getpost("passcode");
                                if (passCode.Length > 0)
                                {
                                    String userpass = Fetch.getpost("userpass");
                                    if (userpass.Length >= 6 && userpass.Length <= 18)
                                    {
                                        if (WebLogin.UI.User.EmailSendPassWord_2(UserID, passCode, userpass))
                                        {
                                            Response.Write("{\"start\":\"1\",\"message\":\"成功：密码修改成功。\"}");
                                        }
                                        else
                                        {
                                            Response.Write("{\"start\":\"0\",\"message\":\"错误：密码修改失败。\"}");
                                        }
                                    }
                                    else
                                    {
                                        Response.Write("{\"start\":\"0\",\"message\":\"错误：密码没有填写或不正确。\"}");
                                    }
                                }
                                else
                                {
                                    Response.Write("{\"start\":\"0\",\"message\":\"错误：参数传递错误。\"}");
                                }
                            }
                            else
                            {
                                Response.Write("{\"start\":\"0\",\"message\":\"错误：参数传递错误。\"}");
                            }
                            break;
                // Needs a logged-in session UserID and a numeric UserType whose model table type
                // is User. Otherwise the reply is empty.
                case "threereg":
                            String uType = Fetch.getpost("UserType");
                            String uID = Base.Fun.Session.GetSession("UserID");
                            if( fun.pnumeric(uType)&&fun.pnumeric(uID)&& Web.UI.Admin.Content.Model.GetModelTableType(uType).Equals(Web.Model.Admin.Content.Model.TypeEnum.User))
                            {
                               
                               
                                String strReMessage = "";
                                // Adds the model record for this user. strReMessage is filled by
                                // reference but never written out, and only a numeric new id
                                // continues.
                                String addID = Arti.Add(uType,  uID, ref strReMessage);
                                if(fun.pnumeric(addID))
                                {
                                    WebLogin.DAL.User threeBLL = new WebLogin.DAL.User();
                                    // After the record is added, the user's type is set. Then the
                                    // record is read again and passed to LoginInfo, so the stored
                                    // login data carries the new type.
                                    threeBLL.SetUserType(uID, uType);
                                    WebLogin.UI.User.LoginInfo(threeBLL.View(uID));
                                    // The return address is the session value ThreeUrl,
                                    // URL-decoded, when present. Otherwise it comes from the
                                    // current URL with its query removed and "/Ajax/Load.aspx"
                                    // replaced by "/"; for example a path /User/Ajax/Load.aspx?x=1
                                    // becomes /User/.
                                    String threeUrl = Base.Fun.Session.GetSession("ThreeUrl");
                                    if (threeUrl.Length > 0)
                                    {
                                        threeUrl = Server.UrlDecode(threeUrl);
                                    }
                                    else
                                    {
                                        String urlF = Server.UrlDecode(Fetch.CurrentUrl_Http).Split(new Char[] { '?' })[0];
                                        threeUrl = fun.Replace(urlF,"/Ajax/Load.aspx","/");
                                    }
                                    // The reply here is the bare address, not JSON.
                                    Response.Write(threeUrl);
                                }
                            }
                            break;
                // UserType passes through fun.IsZero. The checks run in order: code, user name,
                // password, then email. The first failure writes its own error.
                case "reg":
                           String userNameReg = Fetch.getpost("UserName"),
                           nameReg = Fetch.getpost("Name"),
                           passwordReg = Fetch.getpost("Password"),
                           emailReg = Fetch.getpost("Email"),
                           userTypeReg = fun.IsZero(Fetch.getpost("UserType")),
                           validateCodeReg = Fetch.getpost("ValidateCode"),
                           SessionCodeReg=Base.Fun.Session.GetSession("CmsUserGetCode");
                            if(validateCodeReg.Length > 0 && validateCodeReg.Equals(SessionCodeReg))
                            {
                                // The code is consumed as soon as it matches, even if a later
                                // format check rejects the request.
                                Base.Fun.Session.ClearSession("CmsUserGetCode");
                                if (fun.AscAZ19(userNameReg, 6, 18))
                                {
                                    if (passwordReg.Length >= 6 && passwordReg.Length <= 18)
                                    {
                                            if (Regxp.IsEmail(emailReg))
                                            {
                                                WebLogin.Model.User UserM = new WebLogin.Model.User();
                                                UserM.UserName = userNameReg;
                                                // An empty display name falls back to the user name.
                                                UserM.Name = nameReg.Length>0?nameReg:userNameReg;
                                                UserM.UserPassword = passwordReg;
                                                UserM.UserEmail = emailReg;
                                                UserM.UserType = userTypeReg;
                                                // Whatever WebLogin.UI.User.Add returns is written
                                                // as the reply. UserM.UserID is read only after this
                                                // call.
                                                Response.Write(WebLogin.UI.User.Add(UserM));//添加用户
                                                // The extra model record is added only when the type
                                                // is numeric, UserM.UserID is numeric by then and
                                                // the type's table is User. Its result and message
                                                // are not written, so the reply is just Add's
                                                // output.
                                                if (fun.pnumeric(userTypeReg) && fun.pnumeric(UserM.UserID)
                                                     && Web.UI.Admin.Content.Model.GetModelTableType(userTypeReg).Equals(Web.Model.Admin.Content.Model.TypeEnum.User))
                                                {
                                                    String strReMessage = "";
                                                    Arti.Add(userTypeReg,  UserM.UserID,  ref strReMessage);//添加信息
                                                }
                                            }
                                            else
                                            {
                                                Response.Write("{\"start\":\"0\",\"message\":\"错误：信箱格式不正确。\"}");
                                            }
                                    }
                                    else
                                    {
                                        Response.Write("{\"start\":\"0\",\"message\":\"错误：密码格式不正确。\"}");
                                    }
                                }
                                else
                                {
                                    Response.Write("{\"start\":\"0\",\"message\":\"错误：用户名格式未验证通过。\"}");
                                }
                            }
                            else
                            {
                                Response.Write("{\"start\":\"0\",\"message\":\"错误：验证码错误。\"}");
                            }
                            break;
                case "regresendEmail":
                            String UserIDRes = Fetch.getpost("UserID");
                            String UserEmail = Fetch.getpost("UserEmail");
                            // A numeric UserID and a non-empty email are required, or nothing is
                            // written.
                            if(fun.pnumeric(UserIDRes)&& UserEmail.Length>0)
                            {
                                // PreventRefresh with 60 and the key "regresendEmail" gates the
                                // resend. When it returns false, the once-per-minute error below
                                // is written.
                                if(Base.Fun.Session.PreventRefresh(60,"regresendEmail"))
                                {
                                WebLogin.DAL.User UserBLL = new WebLogin.DAL.User();
                                WebLogin.Model.User UserModel = UserBLL.View(UserIDRes);
                                // Only a not-yet-activated account (status "0") whose stored email
                                // equals the posted one gets a mail. Otherwise the reply is empty.
                                if (UserModel.Status.Equals("0") && UserModel.UserEmail.Equals(UserEmail))
                                {
                                    // Sends the activation mail with the current setup. Its
                                    // boolean result picks the blue success or red failure reply.
                                    if(WebLogin.UI.User.EmailSend(UserIDRes, WebLogin.UI.Setup.Read(),"会员注册激活"))
                                    {
                                        Response.Write("{\"start\":\"1\",\"message\":\"<font color=\\\"blue\\\">成功：激活邮件发送成功。</font>\"}");
                                    }else
                                    {
                                        Response.Write("{\"start\":\"0\",\"message\":\"<font color=\\\"red\\\">错误：发送邮件失败。</font>\"}");
                                    }
                                    }
                                }else
                                {
                                    Response.Write("{\"start\":\"0\",\"message\":\"<font color=\\\"red\\\">错误：1分钟内只能发送一次。</font>\"}");
                                    }
                            }
                            break;
                case "modipass":
                            String thislongID="";
                            // LoginJudge fills thislongID with the current user's id when it
                            // returns true. Without a login, the red please-log-in error is
                            // written.
                            if(WebLogin.Login.LoginJudge(ref thislongID)==true)
                            {
                                String tbOldPassword = Fetch.getpost("tbOldPassword"),
                                tbPassword = Fetch.getpost("tbPassword");
                                // The new password must be 6 to 18 characters. The old one is not
                                // length-checked.
                                if (tbPassword.Length >= 6 && tbPassword.Length <= 18)
                                {
                                    WebLogin.DAL.User UserBLL = new WebLogin.DAL.User();
                                    WebLogin.Model.User UserModel = UserBLL.View(thislongID);
                                    // The loaded record must carry the same id, and its stored
                                    // password must equal the MD5 of the posted old password.
                                    if (UserModel.UserID.Equals(thislongID) && UserModel.UserPassword.Equals(Md5.MD5(tbOldPassword)))
                                    {
                                        UserBLL.SetUserPassWord(thislongID, tbPassword);
                                        // The model is given the MD5 of the new password, the same
                                        // form the old one was compared in, before it is passed to
                                        // LoginInfo.
                                        UserModel.UserPassword = Md5.MD5(tbPassword);
                                        WebLogin.UI.User.LoginInfo(UserModel);
                                        Response.Write("{\"start\":\"1\",\"message\":\"<font color='blue'>成功，密码修改成功。</font>\"}");
                                    }
                                    else
                                    {
                                        Response.Write("{\"start\":\"0\",\"message\":\"<font color='red'>错误：原密码错误。</font>\"}");
                                    }
                                }
                                else
                                {
                                    Response.Write("{\"start\":\"0\",\"message\":\"错误：密码格式不正确。\"}");
                                }
                                }
                            else
                            {
                                Response.Write( "{\"start\":\"0\",\"message\":\"<font color='red'>错误：请先登录，再进行此操作。</font>\"}");
                            }
                            break;
                case "upload_avatar":
                            String thisIDavatar = "";
                            // Requires a login. Without one nothing is written.
                            if (WebLogin.Login.LoginJudge(ref thisIDavatar) == true)
                            {
                                 UpFiles up = new UpFiles();
                                 // The uploader is limited to images, with the folder and size
                                 // limit taken from site info. int.Parse throws if UpFileSize is
                                 // not an integer.
                                 up.UpFileType = (Int32)UpFiles.UpEnum.image;
                                 Web.Model.Admin.System.SiteInfo siteModel = new Web.UI.Admin.System.SiteInfo().GetInfo();
                                 up.UpFilePath = siteModel.UpFilePath;
                                 up.MaxFileSize = int.Parse(siteModel.UpFileSize);
                                 WebLogin.DAL.User UserBLL = new WebLogin.DAL.User();
                                 WebLogin.Model.User   UserModel = UserBLL.View(thisIDavatar);
                                 // An existing face URL is reused, so the new file is saved under
                                 // the old name and keeps the old extension. Only when it is empty
                                 // is a name built: UpFilePath, "UserFace/", the user id, a dot
                                 // and the extension of the posted Filedata name.
                                 String userFaceUrlSave = UserModel.UserFaceUrl;
                                 if (userFaceUrlSave.Length==0)
                                 {
                                     userFaceUrlSave = siteModel.UpFilePath+"UserFace/" + thisIDavatar + "."
                                        + Base.IO.File.FileExt(Request.Files["Filedata"].FileName);
                                 }
                                 // The site root's physical path is prepended. CheckDir is given
                                 // the folder part before the upload so the target directory is
                                 // handled first.
                                 String path = Server.MapPath("~");
                                 Dir.CheckDir(Dir.ReMoveFileName(path+ userFaceUrlSave));
                                 up.UploadFile(Request.Files["Filedata"], "",path+ userFaceUrlSave);
                                 // ExceptionID 0 means the upload worked. Then the URL is saved,
                                 // the model updated, LoginInfo refreshed and
                                 // picfun.picfun.DelFile called with the root and URL.
                                 if(up.ExceptionID==0)
                                 {
                                     UserBLL.SetUserFaceUrl(thisIDavatar, userFaceUrlSave);
                                     UserModel.UserFaceUrl = userFaceUrlSave;
                                     WebLogin.UI.User.LoginInfo(UserModel);
                                     picfun.picfun.DelFile(path, userFaceUrlSave);
                                     String jsonPram =  WebLogin.UI.User.UserFaceUrl(userFaceUrlSave,path);
                                      
                                     
                                     // WebLogin.UI.User.UserFaceUrl returns a fragment that is
                                     // placed after "start":"1" inside the braces.
                                     Response.Write("{\"start\":\"1\"," +jsonPram + "}");
                                 }
                                 else
                                  {
                                            // On a failed upload, the uploader's Message is
                                            // embedded inside a red font element.
                                            Response.Write("{\"start\":\"0\",\"message\":\"<font color='red'>"+up.Message+"</font>\"}");
                                        }
                                    
                                    }
                            break;
                case "modiinfo":
                            String thisInfo = "";
                            if (WebLogin.Login.LoginJudge(ref thisInfo) == true)
                            {
                                WebLogin.DAL.User uBLL = new WebLogin.DAL.User();
                                WebLogin.Model.User uModel = uBLL.View(thisInfo);
                                // ddlSex passes through fun.IsZero, and an empty display name
                                // falls back to the user name. Both values are set on the model
                                // before any branch is taken.
                                String nickname = Fetch.getpost("tbDisplayName"),
                                email = Fetch.getpost("tbEmail"),
                                sex = fun.IsZero(Fetch.getpost("ddlSex"));
                                nickname = nickname.Length > 0 ? nickname : uModel.UserName;
                                uModel.Name = nickname;
                                uModel.UserSex = sex;
                                // An unchanged email only updates sex and name plus the model
                                // record. A changed one must first be unused.
                                if (email.Equals(uModel.UserEmail))
                                {
                                    uBLL.Update(sex, nickname, thisInfo);
                                    UpdateInfo(uModel.UserType,  thisInfo);
                                    Response.Write("{\"start\":\"1\",\"message\":\"<font color='blue'>资料修改成功。</font>\"}");
                                }
                                else
                                {
                                    //检查新信箱的唯一性
                                    WebLogin.DAL.User UserBLL = new WebLogin.DAL.User();
                                    // A numeric id from IsExitEmail means another account already
                                    // has this address, so nothing is updated.
                                    if (fun.pnumeric(UserBLL.IsExitEmail(email)))
                                    {
                                        Response.Write("{\"start\":\"0\",\"message\":\"<font color='red'>错误：你修改的信箱已经存在。</font>\"}");
                                    }
                                    else
                                    {
                                        UserBLL.Update(sex, nickname, thisInfo);
                                        UpdateInfo(uModel.UserType,  thisInfo);
                                        WebLogin.Model.Setup sModelRM = WebLogin.UI.Setup.Read();
                                        // IsEmail "1" saves the new address with status "0" and
                                        // sends an activation mail. Any other setting saves it
                                        // with the user's current status.
                                        if (sModelRM.IsEmail.Equals("1"))
                                        {
                                            UserBLL.SetEmailStatus(thisInfo, email, "0");
                                            WebLogin.UI.User.EmailSend(thisInfo, sModelRM, "会员修改信箱激活");
                                            Response.Write("{\"start\":\"1\",\"message\":\"<font color='blue'>资料修改成功：激活邮件已经发送，为了不影响你的正常使用，请尽快激活。</font>\"}");

                                        }
                                        else
                                        {
                                            UserBLL.SetEmailStatus(thisInfo, email, uModel.Status);
                                            Response.Write("{\"start\":\"1\",\"message\":\"<font color='blue'>资料修改成功。</font>\"}");
                                        }
                                    }
                                }
                                // Runs for every logged-in outcome, including a rejected email,
                                // with the model's Name and UserSex already changed.
                                WebLogin.UI.User.LoginInfo(uModel);
                                
                            }
                            break;
                default:
                            isAction = false;
                            break;

            }
            // Field validation runs only when no action matched and validateError is "ajaxLogin".
            // validateId and validateValue must also be non-empty, or nothing is written.
            String validateError = fun.NoCon(Fetch.getpost("validateError"));
            if (!isAction && validateError.Equals("ajaxLogin"))
            {
                String validateId = fun.NoCon(Fetch.getpost("validateId")),
                validateValue = fun.NoCon(Fetch.getpost("validateValue"));
                Boolean isv = false;
                String msg = "";
                if (validateError.Length > 0 && validateId.Length > 0 && validateValue.Length > 0)
                {
                    // An unrecognised validateId still gets a reply, with isv false and an empty
                    // message.
                    switch (validateId)
                    {
                        // For login the check passes when the name exists, the opposite of
                        // RegUserName below.
                        case "login_username":
                            {
                                WebLogin.DAL.User ubll = new WebLogin.DAL.User();
                                if (fun.pnumeric(ubll.IsExitUserName(validateValue)))
                                {
                                    msg = "此帐号可以使用。";
                                    isv = true;
                                }
                                else
                                {
                                    msg = "错误，请重新输入。";
                                }
                            }
                            break;
                        case "RegUserName":
                            {
                                // Registration needs the fun.AscAZ19 6 to 18 format and a name
                                // that no account uses yet.
                                if (fun.AscAZ19(validateValue, 6, 18))
                                {
                                    WebLogin.DAL.User ubll = new WebLogin.DAL.User();
                                    if (fun.pnumeric(ubll.IsExitUserName(validateValue)))
                                    {
                                        msg = "此帐号已经被注册使用。";
                                    }
                                    else
                                    {
                                        isv = true;
                                        msg = "此帐号可以注册。";
                                    }
                                }
                                else
                                {
                                    msg = "此帐号不符合注册规则。";
                                }
                            }
                            break;
                        case "login_verifyCode":
                            // Compares with the session code without clearing it, so checking a
                            // field does not use the code up.
                            if (validateValue.Equals(Base.Fun.Session.GetSession("CmsUserGetCode")))
                            {
                                msg = "验证码正确";
                                isv = true;
                            }
                            else
                            {
                                msg = "验证码错误";
                            }
                            break;
                        case "RegEmail":
                            {
                                WebLogin.DAL.User ubll = new WebLogin.DAL.User();
                                // The check passes when no account has this email. No format check
                                // is made here.
                                if (fun.pnumeric(ubll.IsExitEmail(validateValue)))
                                {
                                    msg = "此信箱已经被注册过。";
                                }
                                else
                                {
                                    isv = true;
                                    msg = "此信箱可以使用。";
                                }
                            }
                            break;
                    }
                    // Only validateId is escaped with JavaScriptStringEncode, and isv is written
                    // lower-case. For example, a free email gives
                    // ["RegEmail","ajaxLogin","true",...].
                    Response.Write("{\"jsonValidateReturn\":[\"" + HttpUtility.JavaScriptStringEncode(validateId) + "\",\"" + validateError +
                    "\",\"" + isv.ToString().ToLower() + "\",\"" + msg + "\"]}");
                }
            }
            Response.End();

        }

        /// <summary>
        /// Uses the same gate as the other branches: both ids must be numeric and the type's table
        /// must be User. Only then does Arti.Modi update the user's model record, using the user id
        /// as both the key and the owner with the Add layout.
        /// </summary>
        protected void UpdateInfo(String UserType, String UserID)
        {
            if (fun.pnumeric( UserType)&&fun.pnumeric(UserID)
                && Web.UI.Admin.Content.Model.GetModelTableType(UserType).Equals(Web.Model.Admin.Content.Model.TypeEnum.User))
            {
                Arti.Modi( UserType,  UserID, UserID, Web.Model.Admin.Content.Model_Layout.TypeLayout.Add);
            }
        }
    }
}
