/*
 * Builds a category page from a queued request in two ways. The first test calls CreateArti.Create
 * in the test process. It registers a content table, inserts a Category row whose ClassUrl sets
 * the output path and whose Index_Tem names the stored list template, and writes a request under
 * RunFile/. It then checks how ActionName reads the request and repeats the runner's read, delete,
 * mark, build and unmark sequence. The second test copies the real CmsHtmlCmd.exe into a site bin
 * folder, queues through Arti.CreateConSole, finds the started process through /proc and polls for
 * the page. Both tests delete their Category row and the site folder in finally.
 */
using System;
using System.Data;
using System.IO;
using System.Web;
using Xunit;
using static Tests.TestNames;

namespace Tests
{
    // Web.UI.Admin.CreateArti.Create builds a queued request ("action=class&Classid=...", a
    // RunFile/*.txt written by the admin) to static HTML, the way CmsHtmlCmd runs it: the request
    // is read and removed, a .run marker holds the job, and the site folder is the build root.
    public class CreateArtiTests
    {
        [Fact]
        public void QueuedCategoryRequestIsBuiltToAnHtmlFile()
        {
            string table = Unique("uicat_news_");
            string n = Unique("N");
            string dir = Unique("cat");
            string site = Path.Combine(Path.GetTempPath(), Unique("createarti_")) + "/";
            Base.Conn.Database db = new Base.Conn.Database();
            // classId starts empty so the finally block deletes a Category row only if the insert
            // got as far as returning an id.
            string classId = "";
            try
            {
                // The category's content table, registered as a model table with its fields.
                CmsHtmlTests.RegisterTable(db, table, n);

                // The category, whose page is built from list template temId to /dir/index.html.
                string temId = new Random().Next(100000, 999999).ToString();
                // GetNewID runs the insert and returns the new key. ClassUrl "/dir/index.html" is
                // where the page is written, and Index_Tem "List:<temId>;" selects the stored
                // template.
                classId = db.GetNewID("INSERT INTO [Category] ([ClassName],[ClassUrl],[Index_Tem],[ListUrl],[List_Tem],[Type],[ParentID],[DoMainId],[OrderID]) VALUES (@Name,@Url,@Tem,'','',0,0,0,0)",
                    db.CreateParameter("@Name", "News " + n, DbType.String),
                    db.CreateParameter("@Url", "/" + dir + "/index.html", DbType.String),
                    db.CreateParameter("@Tem", "List:" + temId + ";", DbType.String)).ToString();
                Assert.Matches("^[1-9][0-9]*$", classId);
                // The row with ClassID 0 belongs to no category and must not appear on the page.
                foreach (object[] r in new[] { new object[] { classId, "First & one" }, new object[] { "0", "Other class" }, new object[] { classId, "Second" } })
                {
                    db.RunSql("INSERT INTO [" + table + "] ([ClassID],[Title]) VALUES (@ClassID,@Title)",
                        db.CreateParameter("@ClassID", r[0], DbType.Int32), db.CreateParameter("@Title", r[1], DbType.String));
                }

                Directory.CreateDirectory(site + "Template/Velbevio_List");
                Directory.CreateDirectory(site + "Template/" + dir);
                // RunFile has to exist before the request can be queued there.
                Directory.CreateDirectory(site + "RunFile");
                File.WriteAllText(site + "Template/Velbevio_List/Path_" + temId + ".yq", dir);
                File.WriteAllText(site + "Template/Velbevio_List/ParentPath_" + temId + ".yq", dir);
                string item = "<li><velbevio type=\"Word\" name=\"" + n + ".Title\" /></li>";
                // Unlike the CmsHtml tests, the filter uses the new category's id rather than a
                // fixed number.
                File.WriteAllText(site + "Template/" + dir + "/Index.html", "<!DOCTYPE html>\r\n<html>\r\n<head><meta charset=\"utf-8\" /><title>News</title></head>\r\n<body>\r\n<ul class=\"news\">"
                    + "<velbevio type=\"List\" name=\"" + n + "\" at=\"::" + n + ".ClassID:=:" + classId + ";\" order=\"" + n + ".ID:Asc;\">"
                    + HttpUtility.UrlEncode(item).Replace("+", "%20") + "</velbevio></ul>\r\n</body>\r\n</html>");

                // The admin queues the request in RunFile/; the queue list names the category.
                string queued = site + "RunFile/[1]" + Unique("class_") + ".txt";
                // The request text is a query string naming the action and the category id.
                File.WriteAllText(queued, "action=class&Classid=" + classId);
                Base.Cache.Cache.RemoveAllCache();
                string type = "", names = "";
                // ActionName reads the request and returns, by ref, type "0" for a category build
                // and a list that contains "[id]" followed by the class name.
                Web.UI.Admin.CreateArti.ActionName(File.ReadAllText(queued), ref type, ref names);
                Assert.Equal("0", type);
                Assert.Contains("[" + classId + "]News " + n, names);

                // As CmsHtmlCmd: take the request, hold it as a .run job, build, drop the marker.
                string request = Base.IO.File.ReadFile(queued);
                // The order matches the runner: the .txt file is removed before the build, and a
                // "_1.run" file holding the same request exists while Create runs. Deleting that
                // marker afterwards is what leaves RunFile empty, which the last assertion checks.
                Base.IO.File.DelFileNoDir(queued);
                string run = queued.Replace(".txt", "_1.run");
                Base.IO.File.createfile(request, run);
                Web.UI.Admin.CreateArti.Create(request, run, site);
                Base.IO.File.DelFileNoDir(run);

                Assert.True(File.Exists(site + dir + "/index.html"), "page not built");
                string page = File.ReadAllText(site + dir + "/index.html");
                // The items appear as First then Second because of the ID Asc order, and the "&"
                // is written unescaped.
                Assert.Contains("<ul class=\"news\"><li>First & one</li><li>Second</li></ul>", page);
                Assert.DoesNotContain("Other class", page);
                Assert.DoesNotContain("velbevio", page);
                Assert.StartsWith("<!DOCTYPE html>", page);
                Assert.Empty(Directory.GetFiles(site + "RunFile"));
            }
            finally
            {
                // This is skipped when the Category insert never returned an id.
                if (classId.Length > 0)
                {
                    db.RunSql("DELETE FROM [Category] WHERE [ClassID]=@id", db.CreateParameter("@id", classId, DbType.Int32));
                }
                CmsHtmlTests.Unregister(db, table, site);
            }
        }

        // The admin's build page with IsConsole on: Arti.CreateConSole queues the request under the
        // site path as Management.RealDirectory gives it (backslashed) and starts bin/CmsHtmlCmd.exe on
        // that request, not on another waiting one, which builds the category page and empties the queue.
        [Fact]
        public void ConsoleBuildIsQueuedAndRunByCmsHtmlCmdFromTheSiteBin()
        {
            // n names the site folder, the template folder and the category, so cleanup can find
            // the category by ClassName.
            string n = Unique("con");
            string site = Path.Combine(Path.GetTempPath(), n) + "/";
            string temId = new Random().Next(100000, 999999).ToString();
            Base.Conn.Database db = new Base.Conn.Database();
            try
            {
                // The site's bin/: the program, its assemblies and a config naming the test database.
                Directory.CreateDirectory(site + "bin");
                // The assemblies, the program and the test process's own config are copied, so the
                // child process reaches the same database as the test.
                foreach (string f in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll")) File.Copy(f, site + "bin/" + Path.GetFileName(f));
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CmsHtmlCmd.exe"), site + "bin/CmsHtmlCmd.exe");
                File.Copy(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile, site + "bin/CmsHtmlCmd.exe.config");
                Directory.CreateDirectory(site + "Template/Velbevio_List");
                Directory.CreateDirectory(site + "Template/" + n);
                File.WriteAllText(site + "Template/Velbevio_List/Path_" + temId + ".yq", n);
                File.WriteAllText(site + "Template/Velbevio_List/ParentPath_" + temId + ".yq", n);
                File.WriteAllText(site + "Template/" + n + "/Index.html", "<!DOCTYPE html>\r\n<html><body><h1>Built " + n + "</h1></body></html>");
                string classId = db.GetNewID("INSERT INTO [Category] ([ClassName],[CateType],[ParentID],[Type],[ClassUrl],[ListUrl],[Index_Tem],[List_Tem],[DoMainId]) VALUES (@Name,0,0,0,@Url,'',@Tem,'',0)",
                    db.CreateParameter("@Name", n, DbType.String),
                    db.CreateParameter("@Url", "/" + n + "/index.html", DbType.String),
                    db.CreateParameter("@Tem", "List:" + temId + ";", DbType.String)).ToString();

                Directory.CreateDirectory(site + "RunFile");
                // Twenty empty requests, "[1]0.txt" to "[1]19.txt", are already waiting. The
                // cmdline check below proves the process was started on the new request rather
                // than on one of these.
                for (int i = 0; i < 20; i++) File.WriteAllText(site + "RunFile/[1]" + i + ".txt", "");
                // The site path is given with backslashes, as Management.RealDirectory would give
                // it. The returned name is the queued file's name, which starts with "[1]".
                string name = Web.UI.Admin.Arti.CreateConSole("1", "action=class&classid=" + classId, site.Replace('/', '\\'));
                Assert.StartsWith("[1]", name);
                string started = "";
                // Each /proc/<pid>/cmdline holds a process's arguments separated by NUL bytes.
                // Entries that vanish or cannot be read throw and are skipped. If several
                // processes match, the last one scanned is kept.
                foreach (string proc in Directory.GetDirectories("/proc"))
                {
                    try { string cmd = File.ReadAllText(proc + "/cmdline"); if (cmd.Contains(site + "RunFile/")) started = cmd; }
                    catch (Exception) { }
                }
                // The trailing NUL ends the last argument, so EndsWith requires that argument to
                // be exactly the queued file under the forward-slash site path.
                Assert.EndsWith(site + "RunFile/" + name + "\0", started);
                // The test polls every 100 ms, up to 600 times, which is about 60 seconds, for the
                // page to appear.
                for (int i = 0; i < 600 && !File.Exists(site + n + "/index.html"); i++) System.Threading.Thread.Sleep(100);
                Assert.Contains("<h1>Built " + n + "</h1>", File.ReadAllText(site + n + "/index.html"));
                // The test waits up to about 10 more seconds. Empty then requires the twenty
                // filler requests to be gone from RunFile as well as the new one.
                for (int i = 0; i < 100 && Directory.GetFiles(site + "RunFile").Length > 0; i++) System.Threading.Thread.Sleep(100);
                Assert.Empty(Directory.GetFiles(site + "RunFile"));
            }
            finally
            {
                // The Category row is deleted by name because classId is local to the try block.
                db.RunSql("DELETE FROM [Category] WHERE [ClassName]=@Name", db.CreateParameter("@Name", n, DbType.String));
                db.Dispose();
                if (Directory.Exists(site))
                {
                    Directory.Delete(site, true);
                }
            }
        }
    }
}
