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
            Assert.Equal("http://news.example.com/a/b.html", Domain.AddDomainName("http://news.example.com/", "a/b.html"));
            Assert.Equal("http://other.example.com/a.html", Domain.AddDomainName("http://news.example.com", "http://other.example.com/a.html"));
            Assert.Equal("", Domain.AddDomainName("http://news.example.com", ""));
        }

        [Fact]
        public void DomainIsStrippedToFileUnderDomainFolder()
        {
            string depth = "x";
            Assert.Equal("/a/b.html", Domain.DelDomainName("//NEWS.example.com/a/b.html", "http://news.example.com", "/news/", ref depth));
            Assert.Equal("/news/", depth);
            Assert.Equal("http://news.example.com.cn/a.html", Domain.DelDomainName("http://news.example.com.cn/a.html", "http://news.example.com", "/news/", ref depth));
            Assert.Equal("", depth);
        }

        [Fact]
        public void KeywordLinksSkipTagsAndExistingLinksUpToCount()
        {
            string html = CmsHtml.Html.Replace("<p title=\"kw\">kw kw</p><a href=\"x\">kw</a> kw", "kw", "/k?ID=1", true, "", 1, true);
            Assert.Equal("<p title=\"kw\"><a href=\"/k?ID=1\" target=\"_blank\">kw</a> kw</p><a href=\"x\">kw</a> kw", html);
        }
    }
}
