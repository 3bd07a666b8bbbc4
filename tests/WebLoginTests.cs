using System;
using System.Web;
using Base.Fun;
using Xunit;

namespace Tests
{
    // Member login through WebLogin the way the member login page (User/Ajax/Load.aspx, action=login) calls it.
    public class WebLoginTests : WebTest
    {
        public WebLoginTests()
        {
            NewContext(null);
        }

        // A request with a fresh session, carrying the given cookie.
        private static void NewContext(HttpCookie cookie)
        {
            WebTest.NewContext("http://127.0.0.1/User/Ajax/Load.aspx", "action=login", "weblogintest", cookie: cookie);
        }

        // A member row as registration writes it: WebLogin.DAL.User.Add stores the password as Md5.MD5.
        private static WebLogin.Model.User AddMember(string password)
        {
            WebLogin.Model.User member = new WebLogin.Model.User();
            member.UserName = "wl" + Guid.NewGuid().ToString("N").Substring(0, 12);
            member.UserPassword = password;
            member.UserEmail = member.UserName + "@example.com";
            member.Status = "1";
            member.RegisterIP = "127.0.0.1";
            member.RegisterTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            member = new WebLogin.DAL.User().Add(member);
            Assert.True(fun.pnumeric(member.UserID), "member row not inserted");
            return member;
        }

        [Fact]
        public void LoginWithRightPassword()
        {
            WebLogin.Model.User member = AddMember("secret123");
            // The login page passes Md5.MD5 of the typed password.
            Assert.Equal(1, WebLogin.UI.User.LoginIn(member.UserName, Md5.MD5("secret123")));
            WebLogin.Model.Login logged = Session.GetObjSession("UserInfo") as WebLogin.Model.Login;
            Assert.NotNull(logged);
            Assert.Equal(member.UserID, logged.UserID);
            Assert.Equal(member.UserName, logged.UserName);
            string userID = "";
            Assert.True(WebLogin.Login.LoginJudge(ref userID));
            Assert.Equal(member.UserID, userID);
            // The next request brings the login cookie back with a new session: the member is read again from the row.
            HttpCookie cookie = HttpContext.Current.Response.Cookies[HttpContext.Current.Response.Cookies.AllKeys[0]];
            NewContext(cookie);
            Assert.Equal(member.UserID, WebLogin.Login.UserLogin().UserID);
            Assert.Equal(member.UserName, ((WebLogin.Model.Login)Session.GetObjSession("UserInfo")).UserName);
        }

        [Fact]
        public void LoginWithWrongPassword()
        {
            WebLogin.Model.User member = AddMember("secret123");
            Assert.Equal(2, WebLogin.UI.User.LoginIn(member.UserName, Md5.MD5("wrong123")));
            Assert.Null(Session.GetObjSession("UserInfo"));
            Assert.False(WebLogin.Login.LoginJudge());
        }

        [Fact]
        public void MailLinkActivatesMemberWhoThenLogsIn()
        {
            WebLogin.Model.User member = AddMember("secret123");
            // The activation mail (WebLogin.UI.User.EmailSend) sets Status 0 and stores the link's code.
            new WebLogin.DAL.User().UserEmailReg(member.UserID, "code1");
            Assert.Equal(3, WebLogin.UI.User.LoginIn(member.UserName, Md5.MD5("secret123")));
            Assert.False(WebLogin.UI.User.EmailReg(member.UserID, "wrong"));
            Assert.True(WebLogin.UI.User.EmailReg(member.UserID, "code1"));
            Assert.Equal(1, WebLogin.UI.User.LoginIn(member.UserName, Md5.MD5("secret123")));
        }

        [Fact]
        public void QqAndSinaSignInSettingsAreThere()
        {
            System.Collections.Generic.List<WebLogin.Model.ThreeLogin> list = new WebLogin.DAL.ThreeLogin().ReadList(0);
            Assert.Contains(list, t => t.Code == "QQ" && t.IsOpen == "0");
            Assert.Contains(list, t => t.Code == "Sina" && t.IsOpen == "0");
        }

        [Fact]
        public void QQAuthorizeGoesToTheSetAddress()
        {
            // ThreeLogin.Login sends the visitor on so; the address is the ThreeLogin_QQUrl setting of App.config.
            WebLogin.Three.QQ.oauth2_authorize("101", "http://127.0.0.1/User/Three/QQ.aspx", "abc", "get_user_info", "", "");
            Assert.StartsWith("http://127.0.0.1:8111/oauth2.0/authorize?response_type=code&client_id=101&redirect_uri=http%3a%2f%2f127.0.0.1%2fUser%2fThree%2fQQ.aspx&state=abc", HttpContext.Current.Response.RedirectLocation);
        }
    }
}
