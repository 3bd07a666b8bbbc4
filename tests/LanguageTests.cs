/*
 * Writes a two-entry language table into the site folder, clears its cached copy and checks
 * lookups for a key with a value, a key with an empty value and an absent key.
 */
using System.IO;
using System.Text;
using Xunit;

namespace Tests
{
    public class LanguageTests
    {
        [Fact]
        public void KeyWithAValueGivesTheValueAndOneWithoutGivesTheKey()
        {
            // The table is read from language/cn.xml under the site folder (the test's own folder here).
            string dir = Base.Fun.Management.RealDirectory().Replace('\\', Path.DirectorySeparatorChar) + "language";
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "cn.xml"),
                "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<language>\n" +
                "  <item key=\"保存成功\" value=\"Saved\" />\n" +
                "  <item key=\"下载\" value=\"\" />\n</language>\n", new UTF8Encoding(false));
            // The table is cached under "SystemLanguage"; clearing it keeps a table cached by an
            // earlier test from being used.
            new Base.Cache.Cache().clear("SystemLanguage");

            Assert.Equal("Saved", Web.Language.Language.getKeyValue("保存成功"));
            Assert.Equal("下载", Web.Language.Language.getKeyValue("下载"));
            Assert.Equal("没有这个键", Web.Language.Language.getKeyValue("没有这个键"));
        }
    }
}
