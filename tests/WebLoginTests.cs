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
    }
}
