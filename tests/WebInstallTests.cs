using System;
using System.Collections.Generic;
using System.IO;
using Base.Fun;
using Xunit;

namespace Tests
{
    // The install wizard's administrator step (Install/Setup4.aspx), and the updater's version check
    // (System/Update/Version.aspx): the installed version against the shipped "version" setting and
    // against a release server's reply.
    public class WebInstallTests : WebTest
    {
        [Fact]
        public void Setup4AddsTheAdministratorInRoleOne()
        {
            string name = TestNames.Unique("inst_");
            StringWriter output = NewContext("http://127.0.0.1/Install/Setup4.aspx", form: new Dictionary<string, string> {
                { "set", "1" }, { "UserName", name }, { "UserPass", "chief-pass" }, { "UserPass2", "chief-pass" }, { "Email", name + "@example.org" } });
            new VelbeVio.Install.Setup4().ProcessRequest(System.Web.HttpContext.Current);
            Assert.Contains("Setup_End.aspx?error=false", output.ToString());
            // The new manager logs in with the password given, in role 1 (the super administrator).
            string message;
            Assert.True(Web.UI.Admin.Manager.Users.Login(name, "chief-pass", out message), message);
            Assert.Equal("1", Web.UI.Admin.Manager.Users.GetUserInfo().RoleIDS);
        }

        private static string Reply(string version)
        {
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?><root><message>有新版本</message><isonline>1</isonline><url>http://127.0.0.1/VelbeVio.zip</url><version>" + version + "</version></root>";
        }

        [Fact]
        public void InstalledVersionIsTheShippedOne()
        {
            string shipped = fun.getapp("version");
            Assert.Equal("3.0", shipped);
            // The first-start data records the shipped version, so no upgrade step is pending.
            Assert.Equal(shipped, Web.Install.Update.GetVersion());
        }

        [Fact]
        public void OnlyANewerReleaseIsOffered()
        {
            string installed = Web.Install.Update.GetVersion();
            Assert.Equal("", Web.Install.Update.LiveContent(Reply(fun.getapp("version")), installed, false));
            Assert.Equal("", Web.Install.Update.LiveContent(Reply("2.9"), installed, false));
            string offer = Web.Install.Update.LiveContent(Reply("3.1"), installed, false);
            Assert.StartsWith("有新版本<br/>版本：3.0-->3.1", offer);
            Assert.Contains("href=\"http://127.0.0.1/VelbeVio.zip\"", offer);
            // A reply that is not a version message offers nothing.
            Assert.Equal("", Web.Install.Update.LiveContent("not found", installed, false));
        }

        // An update's webconfig section: each of its lists adds its own element to web.config.
        [Fact]
        public void UpdateAddsEveryListOfItsWebConfigSection()
        {
            string file = Path.Combine(Path.GetTempPath(), "vbupd" + Guid.NewGuid().ToString("N") + ".config");
            File.WriteAllText(file, "<?xml version=\"1.0\"?><configuration><appSettings></appSettings></configuration>");
            string lists = "";
            foreach (string key in new[] { "a", "b", "c" })
            {
                lists += "<list type=\"add\" wz=\"/configuration/appSettings\" name=\"add\"><con name=\"key\">" + key + "</con><con name=\"value\">v" + key + "</con></list>";
            }
            Base.Xml.XmlHelper reply = new Base.Xml.XmlHelper("", "<?xml version=\"1.0\"?><velbevio><webconfig>" + lists + "</webconfig></velbevio>");
            typeof(Web.Install.Update).GetMethod("UpdateWebConfig", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, new object[] { reply, file });
            string config = File.ReadAllText(file);
            foreach (string key in new[] { "a", "b", "c" })
            {
                Assert.Contains("key=\"" + key + "\" value=\"v" + key + "\"", config);
            }
        }
    }
}
