/*
 * Drives the CmsHtml builder from end to end, using the test database and a temporary site folder.
 * RegisterTable creates a content table and records it and its fields in the model tables. Row
 * fills the table. Each test writes a list template under Template/, keyed by a random id through
 * a Path_ and a ParentPath_ file, then calls Create. Create sets up a CmsHtml.Html, runs
 * CreateHtml, reads what the test needs and disposes the builder. Cleanup runs in finally blocks,
 * so a failed assertion still drops the table, the model rows, the cache and the site folder.
 */
using System;
using System.Data;
using System.IO;
using System.Web;
using Xunit;
using static Tests.TestNames;

namespace Tests
{
    // CmsHtml renders a stored list template to a static page the way Web.UI.Admin.CreateArti
    // (through Category.CreateClass) drives it, over a content table registered in Tem_Mdb_List.
    public class CmsHtmlTests
    {
        // The data table of a content model, registered as a model table with its fields, as the
        // admin's Tem/Mdb pages do.
        internal static string RegisterTable(Base.Conn.Database db, string table, string shortName)
        {
            // The table name is spliced into the SQL text, so callers pass names from Unique. ID
            // is auto-numbered, so Row only has to supply ClassID and Title.
            db.RunSql("CREATE TABLE [" + table + "] ([ID] INT NOT NULL AUTO_INCREMENT PRIMARY KEY, [ClassID] INT NOT NULL, [Title] VARCHAR(200) NULL)");
            Web.Model.Admin.Tem.Mdb mdb = new Web.Model.Admin.Tem.Mdb();
            mdb.Title = shortName;
            mdb.SqlLink = "";
            mdb.Mdbname = table;
            mdb.Shortname = shortName;
            mdb.IsSetup = "1";
            mdb.IsView = "1";
            mdb.IsSys = "0";
            // Insert returns the stored model carrying its new id. The Matches check stops the
            // test here if that id is not a positive integer, because every field row inserted
            // below points at it.
            mdb = new Web.BLL.Admin.Tem.Mdb().Insert(mdb);
            Assert.Matches("^[1-9][0-9]*$", mdb.Id);
            // Each triple is the field name, the type code stored in Type, and the Iscolstat flag.
            // Only ID has the flag set to "1". The values are passed through unchanged.
            string[][] fields = { new[] { "ID", "1", "1" }, new[] { "ClassID", "1", "0" }, new[] { "Title", "2", "0" } };
            foreach (string[] f in fields)
            {
                Web.Model.Admin.Tem.Word word = new Web.Model.Admin.Tem.Word();
                word.Title = f[0];
                word.Wordname = f[0];
                word.Type = f[1];
                word.Iscolstat = f[2];
                word.Mdbid = mdb.Id;
                word.IsProperty = "0";
                word.Show = "1";
                word.Search = "0";
                word.Sort = "0";
                word.Get = "0";
                word.IsFullSearch = "0";
                word.IsDefault = "0";
                word.DefaultValue = "";
                // This repeats the id check made for the model, so a field that failed to store
                // stops the test here rather than during rendering.
                word = new Web.BLL.Admin.Tem.Word().Insert(word);
                Assert.Matches("^[1-9][0-9]*$", word.Id);
            }
            return mdb.Id;
        }

        // Undoes RegisterTable, drops the table and removes the built site folder.
        internal static void Unregister(Base.Conn.Database db, string table, string site)
        {
            // The Word rows are deleted first because they are found through the ids of the
            // Tem_Mdb_List rows. If the list rows went first, the subquery would match nothing and
            // the word rows would stay behind.
            db.RunSql("DELETE FROM [Tem_Mdb_Word] WHERE [MdbId] IN (SELECT [id] FROM [Tem_Mdb_List] WHERE [MdbName]=@t)", db.CreateParameter("@t", table, DbType.String));
            db.RunSql("DELETE FROM [Tem_Mdb_List] WHERE [MdbName]=@t", db.CreateParameter("@t", table, DbType.String));
            // IF EXISTS lets cleanup run even when RegisterTable failed on its first statement and
            // never created the table.
            db.RunSql("DROP TABLE IF EXISTS [" + table + "]");
            // The connection is disposed here, so a caller must not use db after Unregister
            // returns.
            db.Dispose();
            // The cache is cleared after the deletes so that later tests do not see the dropped
            // model from the cache.
            Base.Cache.Cache.RemoveAllCache();
            if (Directory.Exists(site))
            {
                Directory.Delete(site, true);
            }
        }

        /// <summary>
        /// Inserts one content row. classId decides whether the list label's ClassID filter matches
        /// the row.
        /// </summary>
        static void Row(Base.Conn.Database db, string table, int classId, string title)
        {
            db.RunSql("INSERT INTO [" + table + "] ([ClassID],[Title]) VALUES (@ClassID,@Title)",
                db.CreateParameter("@ClassID", classId, DbType.Int32), db.CreateParameter("@Title", title, DbType.String));
        }

        [Fact]
        public void ListTemplateWithFieldLabelsIsRenderedOverDatabaseRows()
        {
            // Every name is made unique so that parallel or repeated runs do not share a table, a
            // model short name or a site folder.
            string table = Unique("cms_news_");
            string n = Unique("N");
            Base.Conn.Database db = new Base.Conn.Database();
            // The trailing "/" matters because every later path is built by concatenating onto
            // site.
            string site = Path.Combine(Path.GetTempPath(), Unique("cmshtml_")) + "/";
            try
            {
                string mdbId = RegisterTable(db, table, n);
                // Three rows go into class 5 and one into class 6, so the filter must keep exactly
                // three. The expected string below carries "First & one" unescaped, so the
                // ampersand must reach the page as written.
                Row(db, table, 5, "First & one");
                Row(db, table, 6, "Other class");
                Row(db, table, 5, "Second");
                Row(db, table, 5, "Third");

                // A stored list template: Template/Velbevio_List/Path_<id>.yq names its folder,
                // whose Index.html holds the labels. The list label's body is the URL-encoded item,
                // with a field (Word) label for each column it shows.
                string temId = new Random().Next(100000, 999999).ToString();
                Directory.CreateDirectory(site + "Template/Velbevio_List");
                Directory.CreateDirectory(site + "Template/News");
                // The Path_ file's content is the folder name under Template/ that holds
                // Index.html for this template id.
                File.WriteAllText(site + "Template/Velbevio_List/Path_" + temId + ".yq", "News");
                File.WriteAllText(site + "Template/Velbevio_List/ParentPath_" + temId + ".yq", "News");
                // The Word label for ID sits inside the href attribute's quotes. That only works
                // because the whole item is URL-encoded before it becomes the list body.
                string item = "<li><a href=\"/news/<velbevio type=\"Word\" name=\"" + n + ".ID\" />.html\"><velbevio type=\"Word\" name=\"" + n + ".Title\" /></a></li>";
                // The at attribute filters on n.ClassID = 5 and order sorts by ID ascending.
                // UrlEncode writes a space as "+", so the Replace turns it into "%20". For
                // example, "<li><a href" contains a space that would otherwise become "+".
                string template = "<!DOCTYPE html>\r\n<html>\r\n<head><meta charset=\"utf-8\" /><title>News</title></head>\r\n<body>\r\n<ul class=\"news\">"
                    + "<velbevio type=\"List\" name=\"" + n + "\" at=\"::" + n + ".ClassID:=:5;\" order=\"" + n + ".ID:Asc;\">"
                    + HttpUtility.UrlEncode(item).Replace("+", "%20") + "</velbevio></ul>\r\n</body>\r\n</html>";
                File.WriteAllText(site + "Template/News/Index.html", template);

                // Other tests may have cached the model list; CreateHtml must see the new table.
                Base.Cache.Cache.RemoveAllCache();
                // The file list is copied into a new List inside the read delegate, because the
                // builder is disposed as soon as Create returns.
                Assert.Contains("/news/index.html", Create(site, temId, "?Classid=5", "/news/index.html", h => new System.Collections.Generic.List<string>(h.CreateFileList)));

                string page = File.ReadAllText(site + "news/index.html");
                // The expected markup is rebuilt from the database because the IDs are
                // auto-assigned. If the rows got IDs 1 to 4, it lists IDs 1, 3 and 4 in that
                // order.
                DataTable rows = db.GetData("SELECT [ID],[Title] FROM [" + table + "] WHERE [ClassID]=5 ORDER BY [ID]");
                Assert.Equal(3, rows.Rows.Count);
                string expected = "<ul class=\"news\">";
                foreach (DataRow r in rows.Rows)
                {
                    expected += "<li><a href=\"/news/" + r["ID"] + ".html\">" + r["Title"] + "</a></li>";
                }
                expected += "</ul>";
                Assert.Contains(expected, page);
                Assert.DoesNotContain("Other class", page);
                // No velbevio text may survive, which shows that every label, including those
                // inside the encoded item, was replaced.
                Assert.DoesNotContain("velbevio", page);
                Assert.StartsWith("<!DOCTYPE html>", page);
                Assert.Contains("<title>News</title>", page);
            }
            finally
            {
                Unregister(db, table, site);
            }
        }

        // Stores body as a list template and builds it to fileName; returns the files written.
        static string Build(string site, string body, string fileName)
        {
            // A random six-digit id names this template's Path_ and ParentPath_ files.
            string temId = new Random().Next(100000, 999999).ToString();
            string dir = Unique("T");
            Directory.CreateDirectory(site + "Template/Velbevio_List");
            Directory.CreateDirectory(site + "Template/" + dir);
            File.WriteAllText(site + "Template/Velbevio_List/Path_" + temId + ".yq", dir);
            File.WriteAllText(site + "Template/Velbevio_List/ParentPath_" + temId + ".yq", dir);
            File.WriteAllText(site + "Template/" + dir + "/Index.html", body);
            // The written files are joined with commas, so a single-file build can be compared
            // directly with its file name.
            return Create(site, temId, "", fileName, h => string.Join(",", h.CreateFileList));
        }

        // Builds the stored list template temId to fileName with the query; returns what read takes
        // from the builder before it is disposed.
        static T Create<T>(string site, string temId, string query, string fileName, Func<CmsHtml.Html, T> read)
        {
            // The builder is rooted at site. All template and output paths resolve under that
            // folder.
            CmsHtml.Html html = new CmsHtml.Html(site);
            try
            {
                // The query is passed as the page's query string, for example "?Classid=5". Build
                // passes an empty one.
                html.SetQuerystring = query;
                html.TemId = temId;
                // FilePath is left empty, so the output lands at site plus FileName. FileName
                // starts with "/".
                html.FilePath = "";
                html.FileName = fileName;
                html.CreateHtml();
                // read runs before Dispose so that it can still use builder state such as
                // CreateFileList or Css().
                return read(html);
            }
            finally
            {
                html.Dispose();
            }
        }

        // With second domains on and a picture domain for the upload folder, an uploaded file's path
        // that a field shows, and one in the template's stylesheet, point at the picture domain.
        [Fact]
        public void UploadedFilesAreServedFromThePictureDomain()
        {
            // Table, short name and template folder are each unique per run.
            string table = Unique("cms_pic_"), n = Unique("P"), dir = Unique("T");
            string temId = new Random().Next(100000, 999999).ToString();
            Base.Conn.Database db = new Base.Conn.Database();
            string site = Path.Combine(Path.GetTempPath(), Unique("cmshtml_")) + "/";
            try
            {
                RegisterTable(db, table, n);
                // The Title holds an upload path, so the Word label writes a path that the
                // picture-domain rewrite should change.
                Row(db, table, 5, "/UpLoadFile/2024/a.jpg");
                Directory.CreateDirectory(site + "Template/Velbevio_List");
                Directory.CreateDirectory(site + "Template/" + dir + "/Style");
                File.WriteAllText(site + "Template/Velbevio_List/Path_" + temId + ".yq", dir);
                File.WriteAllText(site + "Template/Velbevio_List/ParentPath_" + temId + ".yq", dir);
                // The stylesheet goes under the template's Style folder, from which Css() returns
                // the rewritten text.
                File.WriteAllText(site + "Template/" + dir + "/Style/All.css", ".a{background:url(/UpLoadFile/bg.png)}");
                string item = "<li><velbevio type=\"Word\" name=\"" + n + ".Title\" /></li>";
                File.WriteAllText(site + "Template/" + dir + "/Index.html", "<html><body><ul><velbevio type=\"List\" name=\"" + n + "\" at=\"::" + n + ".ClassID:=:5;\">"
                    + HttpUtility.UrlEncode(item).Replace("+", "%20") + "</velbevio></ul></body></html>");
                // This changes the shared WebSiteInfo row. The finally block resets both columns,
                // and the cache is cleared next so the builder reads the new values.
                db.RunSql("UPDATE [WebSiteInfo] SET [IsOpenSecondDomain]=1,[PicDomainUrl]='http://pic.example.org/'");
                Base.Cache.Cache.RemoveAllCache();
                // The /UpLoadFile prefix is replaced by the picture domain. For example,
                // "/UpLoadFile/bg.png" becomes the domain followed by "bg.png", and
                // "/UpLoadFile/2024/a.jpg" keeps "2024/a.jpg" after the domain.
                Assert.Contains("url(http://pic.example.org/bg.png)", Create(site, temId, "?Classid=5", "/pic/index.html", h => h.Css()));
                Assert.Contains("<li>http://pic.example.org/2024/a.jpg</li>", File.ReadAllText(site + "pic/index.html"));
            }
            finally
            {
                db.RunSql("UPDATE [WebSiteInfo] SET [IsOpenSecondDomain]=0,[PicDomainUrl]=''");
                Unregister(db, table, site);
            }
        }

        // Cases of the builder that need no content table: count expressions, factor labels
        // whose items are self-closing, and an article paged in dhtml mode.
        [Fact]
        public void CountsFactorItemsAndPagedDhtmlAreBuiltAsWritten()
        {
            // The evaluator respects operator precedence: 1+2*3 computes 2*3=6 first and gives 7.
            // Subtraction groups left to right, so 1-2-3 is (1-2)-3 = -4, whereas grouping from
            // the right would give 2. Parentheses come first: (1+2*3)*2 is 7*2 = 14.
            Assert.Equal("7", CmsHtml.Number.RunStringHtml("1+2*3", false, 0));
            Assert.Equal("26", CmsHtml.Number.RunStringHtml("2*3+4*5", false, 0));
            Assert.Equal("-4", CmsHtml.Number.RunStringHtml("1-2-3", false, 0));
            Assert.Equal("14", CmsHtml.Number.RunStringHtml("(1+2*3)*2", false, 0));

            string site = Path.Combine(Path.GetTempPath(), Unique("cmsbuild_")) + "/";
            try
            {
                // The first item is empty and self-closing, so the Or label must fall through to
                // the second item's text.
                Build(site, "<html><body><p><velbevio type=\"Factor_Or\"><item/><item>Second</item></velbevio></p></body></html>", "/or/index.html");
                Assert.Contains("<p>Second</p>", File.ReadAllText(site + "or/index.html"));

                // This page-break div is the marker that splits an article into pages between the
                // YQPAGE tags.
                string page = "<div style=\"page-break-after: always\"><span style=\"display: none\">&nbsp;</span></div>";
                // Even though the article has two pages, the file list holds only the requested
                // .dhtml file.
                Assert.Equal("/paged/5.dhtml", Build(site, "<html><body><YQPAGE>One" + page + "Two<YQPAGE></body></html>", "/paged/5.dhtml"));
                Assert.Contains("One", File.ReadAllText(site + "paged/5.dhtml"));
            }
            finally
            {
                // No table was created here, so cleanup only clears the cache and removes the
                // folder.
                Base.Cache.Cache.RemoveAllCache();
                if (Directory.Exists(site))
                {
                    Directory.Delete(site, true);
                }
            }
        }
    }
}
