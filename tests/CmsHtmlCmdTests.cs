/*
 * Sets up a throwaway site folder with two templates and a matching Category row, then runs the
 * CmsHtmlCmd program's Main through reflection on a queued request file. It then checks the
 * generated pages and the emptied RunFile folder, and the finally block removes the row, the cache
 * and the folder whatever the outcome.
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;
using Xunit;
using static Tests.TestNames;

namespace Tests
{
    // CmsHtmlCmd run through its own Main on a request queued in RunFile/: the category it names
    // is built to its two pages (category page and list page), and no .run marker is left.
    public class CmsHtmlCmdTests
    {
        /// <summary>
        /// Writes a template folder whose Index.html wraps the given body, plus Path_ and
        /// ParentPath_ .yq files under Velbevio_List that both hold the folder name, all keyed by a
        /// random six-digit id; the category row's template fields name that id, as in
        /// "List:123456;".
        /// </summary>
        static string Template(string site, string folder, string body)
        {
            string temId = new Random().Next(100000, 999999).ToString();
            Directory.CreateDirectory(site + "Template/" + folder);
            File.WriteAllText(site + "Template/Velbevio_List/Path_" + temId + ".yq", folder);
            File.WriteAllText(site + "Template/Velbevio_List/ParentPath_" + temId + ".yq", folder);
            File.WriteAllText(site + "Template/" + folder + "/Index.html", "<!DOCTYPE html>\r\n<html><body>" + body + "</body></html>");
            return temId;
        }

        [Fact]
        public void QueuedClassRequestIsBuiltToItsTwoPages()
        {
            string n = Unique("cmd");
            string site = Path.Combine(Path.GetTempPath(), n) + "/";
            Directory.CreateDirectory(site + "RunFile");
            Directory.CreateDirectory(site + "Template/Velbevio_List");
            Base.Conn.Database db = new Base.Conn.Database();
            try
            {
                string indexTem = Template(site, n + "_index", "<h1>Index of " + n + "</h1>");
                string listTem = Template(site, n + "_list", "<h1>List of " + n + "</h1>");
                string classId = db.GetNewID("INSERT INTO [Category] ([ClassName],[CateType],[ParentID],[Type],[ClassUrl],[ListUrl],[Index_Tem],[List_Tem],[DoMainId]) VALUES (@Name,0,0,0,@ClassUrl,@ListUrl,@IndexTem,@ListTem,0)",
                    db.CreateParameter("@Name", n, DbType.String),
                    db.CreateParameter("@ClassUrl", "/" + n + "/index.html", DbType.String),
                    db.CreateParameter("@ListUrl", "/" + n + "/list.html", DbType.String),
                    db.CreateParameter("@IndexTem", "List:" + indexTem + ";", DbType.String),
                    db.CreateParameter("@ListTem", "List:" + listTem + ";", DbType.String)).ToString();
                // GetNewID must hand back the new row's key: a positive integer without leading
                // zeros.
                Assert.Matches("^[1-9][0-9]*$", classId);
                // Cached data is dropped before the run so nothing held from earlier work stands
                // in for the new row.
                Base.Cache.Cache.RemoveAllCache();

                File.WriteAllText(site + "RunFile/" + n + ".txt", "action=class&classid=" + classId);
                MethodInfo main = Assembly.Load("CmsHtmlCmd").GetType("CmsHtmlCmd.Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
                // Main takes the site root, with its trailing slash, and the full path of the
                // request file.
                main.Invoke(null, new object[] { new string[] { site, site + "RunFile/" + n + ".txt" } });

                // The page paths follow the ClassUrl and ListUrl stored in the row, under the site
                // root.
                Assert.Contains("<h1>Index of " + n + "</h1>", File.ReadAllText(site + n + "/index.html"));
                Assert.Contains("<h1>List of " + n + "</h1>", File.ReadAllText(site + n + "/list.html"));
                Assert.Empty(Directory.GetFiles(site + "RunFile", "*.run"));
                Assert.Empty(Directory.GetFiles(site + "RunFile", "*.txt"));
            }
            finally
            {
                db.RunSql("DELETE FROM [Category] WHERE [ClassName]=@Name", db.CreateParameter("@Name", n, DbType.String));
                db.Dispose();
                Base.Cache.Cache.RemoveAllCache();
                Directory.Delete(site, true);
            }
        }
    }
}
