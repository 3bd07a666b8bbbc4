using System;
using System.IO;
using System.Web;
using System.Web.SessionState;
using Base.Fun;
using Xunit;

namespace Tests
{
    // A member registers and then logs in through the member pages' Ajax handler (User/Ajax/Load.aspx),
    // the way the register and login pages post to it.
    public class WebUserTests : WebTest
    {
        // Runs the page for one request with its own session, in which CheckCode.aspx left the code "K7Q2".
        private static string Post(string query, out HttpSessionState session)
        {
            StringWriter output = NewContext("http://127.0.0.1/User/Ajax/Load.aspx", query);
            HttpContext context = HttpContext.Current;
            session = context.Session;
            session["CmsUserGetCode"] = "K7Q2";
            ((IHttpHandler)new WebUser.User.Ajax.Load()).ProcessRequest(context);
            context.Response.Flush();
            return output.ToString();
        }

        [Fact]
        public void RegisterThenLogin()
        {
            string name = "mb" + Guid.NewGuid().ToString("N").Substring(0, 12);
            HttpSessionState session;
            string reg = Post("action=reg&UserName=" + name + "&Password=secret123&Email=" + name + "%40example.com&ValidateCode=K7Q2", out session);
            Assert.Contains("\"start\":\"1\"", reg);
            // Registration without mail activation logs the new member in and uses up the code.
            WebLogin.Model.Login logged = session["UserInfo"] as WebLogin.Model.Login;
            Assert.NotNull(logged);
            Assert.Equal(name, logged.UserName);
            Assert.Null(session["CmsUserGetCode"]);
            WebLogin.Model.User stored = WebLogin.UI.User.readOnUserId(logged.UserID);
            Assert.Equal(Md5.MD5("secret123"), stored.UserPassword);
            Assert.Equal("1", stored.Status);

            // The login form (with its verify code) in a new session.
            string wrong = Post("action=login&username=" + name + "&password=wrong1234&verifycode=K7Q2", out session);
            Assert.Equal("{\"start\":\"2\",\"message\":\"帐号或密码错误，请检查。\"}", wrong);
            Assert.Null(session["UserInfo"]);
            string login = Post("action=login&username=" + name + "&password=secret123&verifycode=K7Q2", out session);
            Assert.Equal("{\"start\":\"1\",\"message\":\"登录成功。\"}", login);
            logged = session["UserInfo"] as WebLogin.Model.Login;
            Assert.NotNull(logged);
            Assert.Equal(stored.UserID, logged.UserID);
        }
    }
}
