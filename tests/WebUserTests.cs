using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using System.Web;
using System.Web.Hosting;
using System.Web.SessionState;
using Base.Fun;
using Xunit;

namespace Tests
{
    // A member registers and then logs in through the member pages' Ajax handler (User/Ajax/Load.aspx),
    // the way the register and login pages post to it.
    public class WebUserTests : WebTest
    {
        // Runs the page for one request with its own session, in which CheckCode.aspx left the code "K7Q2"
        // (or none, when code is empty).
        private static string Post(string query, out HttpSessionState session, string code = "K7Q2")
        {
            StringWriter output = NewContext("http://127.0.0.1/User/Ajax/Load.aspx", query);
            HttpContext context = HttpContext.Current;
            session = context.Session;
            session["CmsUserGetCode"] = code;
            ((IHttpHandler)new WebUser.User.Ajax.Load()).ProcessRequest(context);
            context.Response.Flush();
            return output.ToString();
        }

        [Fact]
        public void RegisterThenLogin()
        {
            string name = "mb" + Guid.NewGuid().ToString("N").Substring(0, 12);
            HttpSessionState session;
            // A session that never showed a code refuses an empty one.
            Assert.Contains("验证码错误", Post("action=reg&UserName=" + name + "&Password=secret123&Email=" + name + "%40example.com&ValidateCode=", out session, ""));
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
            Assert.Equal("", Post("action=login&username=" + name + "&password=secret123&verifycode=", out session, ""));
            Assert.Null(session["UserInfo"]);
            string login = Post("action=login&username=" + name + "&password=secret123&verifycode=K7Q2", out session);
            Assert.Equal("{\"start\":\"1\",\"message\":\"登录成功。\"}", login);
            logged = session["UserInfo"] as WebLogin.Model.Login;
            Assert.NotNull(logged);
            Assert.Equal(stored.UserID, logged.UserID);
        }

        // A form posted to the member pages' Ajax handler in a site folder (dir), as the browser sends it.
        class SiteRequest : SimpleWorkerRequest
        {
            readonly string type;
            readonly byte[] body;
            public SiteRequest(string dir, string type, byte[] body) : base("/", dir, "User/Ajax/Load.aspx", "", new StringWriter())
            {
                this.type = type;
                this.body = body;
            }
            public override string MapPath(string path) { return Path.Combine(GetAppPathTranslated(), path.TrimStart('~', '/')); }
            public override string GetHttpVerbName() { return "POST"; }
            public override string GetKnownRequestHeader(int index)
            {
                return index == HeaderContentType ? type : index == HeaderContentLength ? body.Length.ToString() : base.GetKnownRequestHeader(index);
            }
            public override byte[] GetPreloadedEntityBody() { return body; }
            public override bool IsEntireEntityBodyIsPreloaded() { return true; }
        }

        [Fact]
        public void UploadedAvatarIsInTheLoginAtOnce()
        {
            string name = "av" + Guid.NewGuid().ToString("N").Substring(0, 12), dir = Path.Combine(Path.GetTempPath(), name);
            HttpSessionState session;
            Post("action=reg&UserName=" + name + "&Password=secret123&Email=" + name + "%40example.com&ValidateCode=K7Q2", out session);
            HttpCookie cookie = HttpContext.Current.Response.Cookies[HttpContext.Current.Response.Cookies.AllKeys[0]];
            // The face page's form (User/MyUserFaceUrl.aspx), with a picture, the login cookie and the member's session.
            MemoryStream body = new MemoryStream();
            byte[] head = System.Text.Encoding.ASCII.GetBytes("--b1\r\nContent-Disposition: form-data; name=\"action\"\r\n\r\nupload_avatar\r\n"
                + "--b1\r\nContent-Disposition: form-data; name=\"Filedata\"; filename=\"face.jpg\"\r\nContent-Type: image/jpeg\r\n\r\n");
            body.Write(head, 0, head.Length);
            using (Bitmap bmp = new Bitmap(200, 200)) bmp.Save(body, ImageFormat.Jpeg);
            body.Write(System.Text.Encoding.ASCII.GetBytes("\r\n--b1--\r\n"), 0, 10);
            HttpContext context = new HttpContext(new SiteRequest(dir, "multipart/form-data; boundary=b1", body.ToArray()));
            context.Request.Cookies.Add(cookie);
            SessionStateUtility.AddHttpSessionStateToContext(context, new HttpSessionStateContainer(name, new SessionStateItemCollection(),
                new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            HttpContext.Current = context;
            // Base.IO.Dir takes the site folder from HttpRuntime.AppDomainAppPath.
            AppDomain.CurrentDomain.SetData(".appPath", dir);
            try { ((IHttpHandler)new WebUser.User.Ajax.Load()).ProcessRequest(context); }
            catch (ThreadAbortException) { Thread.ResetAbort(); }
            finally { AppDomain.CurrentDomain.SetData(".appPath", null); }
            string stored = WebLogin.UI.User.readOnUserId(((WebLogin.Model.Login)context.Session["UserInfo"]).UserID).UserFaceUrl;
            Assert.True(File.Exists(dir + stored), stored);
            Directory.Delete(dir, true);
            // MyUserFaceUrl.aspx shows the face of the login kept in the session.
            Assert.Equal(stored, WebLogin.Login.UserLogin().UserFaceUrl);
        }

        [Fact]
        public void ThreeSignInStoresTheChosenTypeAndLogsIn()
        {
            // A member model (Type 4) with one field, as Admin/User/Model/Add and Content/Model_Field/Add leave it.
            string modelID = MemberModel("Company", "Company", "", new[] { "Company", "text", "50|" });
            // A new QQ member whom QQ.aspx left in the session and sent to Three/AddInfo, whose form posts here.
            WebLogin.Model.User member = new WebLogin.Model.User { UserName = TestNames.Unique("QQ_"), UserPassword = "x", Status = "1", ThreeLogin = "QQ",
                RegisterIP = "127.0.0.1", RegisterTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") };
            member = new WebLogin.DAL.User().Add(member);
            StringWriter output = NewContext("http://127.0.0.1/User/Ajax/Load.aspx", "", null,
                new Dictionary<string, string> { { "action", "threereg" }, { "UserType", modelID }, { "Company_" + modelID, "Acme" } });
            Session.AddSession("UserID", member.UserID);
            Session.AddSession("ManagementDirectory", "/");
            ((IHttpHandler)new WebUser.User.Ajax.Load()).ProcessRequest(HttpContext.Current);
            HttpContext.Current.Response.Flush();
            Assert.Equal("http://127.0.0.1/User/", output.ToString());
            Assert.Equal(modelID, WebLogin.UI.User.readOnUserId(member.UserID).UserType);
            Assert.Equal(member.UserID, ((WebLogin.Model.Login)Session.GetObjSession("UserInfo")).UserID);
            Assert.Contains("Acme", Web.UI.Admin.Arti.GetAddStrModel(modelID, Web.Model.Admin.Content.Model_Layout.TypeLayout.修改页, member.UserID, true, "0"));
        }

        [Fact]
        public void MyInfoKeepsTheStoredChoiceOfAnOptionsField()
        {
            // A member model with a select field, and member 7's row holding its third choice.
            string modelID = MemberModel("Shop", "Size", "(UserID, Size) VALUES(7, 'l')", new[] { "Size", "options", "Small$s<br/>Medium$m<br/>Large$l|2||0|" });
            NewContext("http://127.0.0.1/User/MyInfo.aspx");
            Session.AddSession("ManagementDirectory", "/");
            // MyInfo's layout shows the stored choice, so saving the page unchanged keeps it.
            Assert.Contains("<option selected value=\"l\"", Web.UI.Admin.Arti.GetAddStrModel(modelID, Web.Model.Admin.Content.Model_Layout.TypeLayout.UserType, "7", true, "0", true));
        }

        // A member model (Content_Model Type 4) whose table has ID, UserID and one column, with its
        // system fields and the given field (name, type, parameters); row, if given, goes into its table.
        private static string MemberModel(string name, string column, string row, string[] field)
        {
            string modelID, table = TestNames.Unique("VelbeVio_User_" + column.ToLower() + "_");
            using (Base.Conn.Database db = new Base.Conn.Database())
            {
                modelID = db.GetNewID("INSERT INTO [Content_Model]([ModelName],[Description],[TableName],[Type],[FileName],[IsOpen]) VALUES('" + name + "','','" + table + "',4,'',1)").ToString();
                db.ExeSql("CREATE TABLE " + table + " (ID int not null auto_increment primary key, UserID int default 0, " + column + " varchar(200))");
                if (row.Length > 0) db.ExeSql("INSERT INTO " + table + " " + row);
                foreach (string[] f in new string[][] { new[] { "ID", "id", "50|", "1" }, new[] { "UserID", "userid", "50|", "1" }, new[] { field[0], field[1], field[2], "0" } })
                {
                    db.ExeSql("INSERT INTO [Content_Model_Field]([ModelID],[Position],[FieldName],[Description],[Tips],[FieldType],[Parameters],[LongRange],[Regular],[RegularTips],[IsBaseInfo],[IsSearchCondition],[OrderID],[IsSys],[IsAuto],[IsList],[IsDisable],[ParentID],[LikeSearch]) VALUES("
                        + modelID + ",0,'" + f[0] + "','" + f[0] + "','','" + f[1] + "','" + f[2] + "','0|100','','',1,0,0," + f[3] + ",0,0,0,0,'')");
                }
            }
            Web.UI.Admin.Content.Model.ClearCache();
            return modelID;
        }
    }
}
