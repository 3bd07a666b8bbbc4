/*
 * Tests of the admin layer's domain URL handling, keyword linking, backups, domain deletion,
 * keyword replacement, scheduled tasks and crawl paging. Most tests call static helpers directly
 * with literal inputs, so no database fixtures are built. The backup tests create a throwaway site
 * folder under the temp directory and delete it at the end. The task tests write rows keyed by a
 * random class id and delete them at the end.
 */
using Web.UI.Admin.NoTable;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Domain-bound pages: URLs carry the domain, files go under the domain's folder.
    /// </summary>
    public class UiSystemTests
    {
        [Fact]
        public void DomainIsAddedToSiteUrlsOnly()
        {
            // A relative path is joined to the domain with one slash, even when the domain already
            // ends in a slash.
            Assert.Equal("http://news.example.com/a/b.html", Domain.AddDomainName("http://news.example.com/", "a/b.html"));
            // A URL that already has its own host is returned unchanged.
            Assert.Equal("http://other.example.com/a.html", Domain.AddDomainName("http://news.example.com", "http://other.example.com/a.html"));
            Assert.Equal("", Domain.AddDomainName("http://news.example.com", ""));
        }

        [Fact]
        public void DomainIsStrippedToFileUnderDomainFolder()
        {
            // depth starts as "x" to show that DelDomainName always overwrites it. It becomes the
            // domain's folder on a match and an empty string otherwise.
            string depth = "x";
            // The host is matched case-insensitively, and a protocol-relative URL counts as a
            // match.
            Assert.Equal("/a/b.html", Domain.DelDomainName("//NEWS.example.com/a/b.html", "http://news.example.com", "/news/", ref depth));
            Assert.Equal("/news/", depth);
            // A host that only begins with the domain name is not a match, so the URL is returned
            // unchanged.
            Assert.Equal("http://news.example.com.cn/a.html", Domain.DelDomainName("http://news.example.com.cn/a.html", "http://news.example.com", "/news/", ref depth));
            Assert.Equal("", depth);
        }

        [Fact]
        public void KeywordLinksSkipTagsAndExistingLinksUpToCount()
        {
            // With a count of 1, only the first plain occurrence is linked. The keyword inside the
            // title attribute and the one inside the existing link are skipped, and the later
            // occurrences stay plain.
            string html = CmsHtml.Html.Replace("<p title=\"kw\">kw kw</p><a href=\"x\">kw</a> kw", "kw", "/k?ID=1", true, "", 1, true);
            Assert.Equal("<p title=\"kw\"><a href=\"/k?ID=1\" target=\"_blank\">kw</a> kw</p><a href=\"x\">kw</a> kw", html);
        }

        [Fact]
        public void MySqlBakBackupIsWrittenUnderDbBack()
        {
            string webPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), TestNames.Unique("vbsite")) + "/";
            // On success, the result text starts with ['1'.
            Assert.StartsWith("['1'", Web.UI.Admin.System.DataBase.BackUp("0", "VelbeVio", webPath));
            // Exactly one .bak file, named after the site and the test database, must land under
            // DbBack.
            Assert.Single(System.IO.Directory.GetFiles(webPath + "DbBack", "VelbeVio_velbevio_test_*.bak"));
            System.IO.Directory.Delete(webPath, true);
        }

        // Management.RealDirectory joins the site root with "\": a domain's folder is still found inside it.
        [Fact]
        public void DomainFolderIsCheckedAgainstABackslashSiteRoot()
        {
            // InWebRoot is private and static, so it is reached through reflection.
            System.Reflection.MethodInfo inWebRoot = typeof(Web.UI.Admin.WebIIS.DoMain).GetMethod("InWebRoot", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            // The root is given with backslashes, the way RealDirectory joins it.
            string root = System.IO.Path.GetTempPath().Replace('/', '\\');
            Assert.True((bool)inWebRoot.Invoke(null, new object[] { root, "/news/" }));
            // A folder that climbs out with ".." is not inside the root.
            Assert.False((bool)inWebRoot.Invoke(null, new object[] { root, "/../news/" }));
        }

        // Without IIS auto-creation a domain is deleted without the Windows logon.
        [Fact]
        public void DomainIsDeletedWithoutIisCreation()
        {
            // Insert returns the saved model with its ID. DelSourceFile "0" leaves the domain's
            // files alone.
            Web.Model.Admin.WebIIS.DoMain model = new Web.BLL.Admin.WebIIS.DoMain().Insert(new Web.Model.Admin.WebIIS.DoMain { WebName = TestNames.Unique("site"), DoMainName = TestNames.Unique("d") + ".example.org", Path = "/" + TestNames.Unique("p") + "/", FtpPort = "21", FtpPassive = "0", DelSourceFile = "0" });
            Assert.True(new Web.UI.Admin.WebIIS.DoMain().Del(model.ID));
            // After Del, view finds nothing for that ID.
            Assert.Null(new Web.UI.Admin.WebIIS.DoMain().view(model.ID));
        }

        // The site backup runs the site's bin/FileZip.exe (under Mono through mono) on the "\"-joined site root.
        [Fact]
        public void SiteBackupZipsThroughFileZipInTheSiteBin()
        {
            string site = System.IO.Path.Combine(System.IO.Path.GetTempPath(), TestNames.Unique("vbsite")) + "/";
            System.IO.Directory.CreateDirectory(site + "bin");
            System.IO.Directory.CreateDirectory(site + "SystemWebZip");
            // The site's bin gets the assembly that holds the zip class and the FileZip assembly.
            // WebBak runs FileZip from there.
            foreach (string dll in new[] { typeof(Base.IO.ZipClass).Assembly.Location, System.Reflection.Assembly.Load("FileZip").Location })
            {
                System.IO.File.Copy(dll, site + "bin/" + System.IO.Path.GetFileName(dll));
            }
            System.IO.File.WriteAllText(site + "a.txt", "a");

            // The site root is passed with backslashes, and a.txt is the file to be backed up.
            Assert.True(WebFile.WebBak("a.txt", site.Replace('/', '\\'), true));
            Assert.Single(System.IO.Directory.GetFiles(site + "SystemWebZip", "VelbeVio_*.zip"));
            System.IO.Directory.Delete(site, true);
        }

        [Fact]
        public void DeletedKeywordNoLongerReplaces()
        {
            string word = TestNames.Unique("kw");
            Web.Model.Admin.System.Acquisition_KeyWord kw = new Web.BLL.Admin.System.Acquisition_KeyWord().Insert(new Web.Model.Admin.System.Acquisition_KeyWord { OldTitle = word, NewTitle = "new", OrderID = "0" });
            // The cache is cleared so the new keyword is used by the first replacement.
            Web.UI.Admin.System.Acquisition_KeyWord.ClearCache();
            Assert.Equal("new", Web.UI.Admin.System.Acquisition_KeyWord.ReplaceKeyWords(word));
            Assert.True(Web.UI.Admin.System.Acquisition_KeyWord.Del(kw.ID));
            // Del itself must drop the keyword from the cache, because the cache is not cleared
            // again before this check.
            Assert.Equal(word, Web.UI.Admin.System.Acquisition_KeyWord.ReplaceKeyWords(word));
        }

        [Fact]
        public void AcquisitionPlanGetsItsNextRunAndIsDroppedWithoutError()
        {
            // As Acquisition/Add_Plan saves a plan and Acquisition/Del drops it: Run, and on the drop AutoTime, are left unset.
            // The drop deletes the rule's own row (type 10), not a type 12 row of the same ClassID.
            string id = new System.Random().Next(900000, 999999).ToString();
            // The schedule text is URL-encoded twice before it is wrapped in timecontent. It sets
            // a daily run at 03:00.
            string time = System.Web.HttpUtility.UrlEncode(System.Web.HttpUtility.UrlEncode("<velbevio name=\"day\" daycontent=\"1\" minute=\"time\" minutecontent=\"03:00\"></velbevio>"));
            Web.UI.Admin.System.AutoTask ui = new Web.UI.Admin.System.AutoTask();
            ui.Update(new Web.Model.Admin.System.AutoTask("", "10", id, "<export>0</export>", "<timecontent>" + time + "</timecontent>"));
            ui.Update(new Web.Model.Admin.System.AutoTask("", "12", id, "", "<timecontent>" + time + "</timecontent>"));
            Web.Model.Admin.System.AutoTask saved = ui.Read(new Web.Model.Admin.System.AutoTask("", "10", id, "", ""));
            // The saved RunTime is the next 03:00, tomorrow.
            Assert.Equal(System.DateTime.Today.AddDays(1).AddHours(3), System.DateTime.Parse(saved.RunTime));
            ui.Update(new Web.Model.Admin.System.AutoTask { Type = "10", ClassID = id });
            // After the drop, Read returns an empty ID for the type 10 row.
            Assert.Equal("", ui.Read(new Web.Model.Admin.System.AutoTask("", "10", id, "", "")).ID);
            Web.Model.Admin.System.AutoTask other = ui.Read(new Web.Model.Admin.System.AutoTask("", "12", id, "", ""));
            Assert.NotNull(other.ID);
            // The surviving type 12 row is deleted here, so the test leaves no task rows behind.
            new Web.BLL.Admin.System.AutoTask().Delete(other.ID);
        }

        // A category built by hand (CreateArti action=class) moves its auto-build plan (type 2) to the next run;
        // while Web.Task runs the plan (Run 1) the time that Web.Task gave it stays.
        [Fact]
        public void CategoryBuildKeepsItsPlanNextRun()
        {
            string id = new System.Random().Next(900000, 999999).ToString();
            string time = System.Web.HttpUtility.UrlEncode(System.Web.HttpUtility.UrlEncode("<velbevio name=\"day\" daycontent=\"1\" minute=\"time\" minutecontent=\"03:00\"></velbevio>"));
            Web.UI.Admin.System.AutoTask ui = new Web.UI.Admin.System.AutoTask();
            ui.Update(new Web.Model.Admin.System.AutoTask("", "2", id, "", "<timecontent>" + time + "</timecontent>"));
            // A hand build of the category pushes its type 2 plan's RunTime to the next scheduled
            // time.
            Web.UI.Admin.System.AutoTask.HtmlCreateHtml(0, id);
            Web.Model.Admin.System.AutoTask saved = ui.Read(new Web.Model.Admin.System.AutoTask("", "2", id, "", ""));
            Assert.Equal(System.DateTime.Today.AddDays(1).AddHours(3), System.DateTime.Parse(saved.RunTime));
            Web.BLL.Admin.System.AutoTask bll = new Web.BLL.Admin.System.AutoTask();
            // SetRun marks the plan as running (Run 1) and gives it a fixed time.
            bll.SetRun(saved.ID, 1, "2030-01-02 03:00:00");
            Web.UI.Admin.System.AutoTask.HtmlCreateHtml(0, id);
            // The second build leaves the running plan's time as it was.
            Assert.Equal(new System.DateTime(2030, 1, 2, 3, 0, 0), System.DateTime.Parse(bll.Read(saved.ID).RunTime));
            bll.Delete(saved.ID);
        }

        // The crawl's paging: relative links of a start address that is only a host, and numbered list pages.
        [Fact]
        public void CrawlFindsLinksAndPagingOfItsListPages()
        {
            // A relative link on an address that is only a host gets a slash between the two
            // parts.
            Assert.Equal("http://127.0.0.1/a.html", Web.UI.Admin.System.Acquisition.PageLinkBuQuan("http://127.0.0.1", "a.html"));
            System.Collections.Generic.Dictionary<string, string> links = new System.Collections.Generic.Dictionary<string, string> { { "list_2.html", "" }, { "list_3.html", "" } };
            string maxPage = "", pageUrl = "";
            int digit = 0;
            // From the links to pages 2 and 3 and the current page 1, the numbered part of the
            // address becomes the paging tag in pageUrl, and the highest number becomes maxPage.
            Web.UI.Admin.System.Acquisition.ReadPageMessage(links, "http://127.0.0.1/news/list_1.html", ref maxPage, ref pageUrl, ref digit);
            Assert.Equal("http://127.0.0.1/news/list_[" + Web.Language.Language.getKeyValue("分页") + "].html", pageUrl);
            Assert.Equal("3", maxPage);
        }
    }
}
