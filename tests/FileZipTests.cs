/*
 * Runs the FileZip program's non-public Main through reflection, once to pack named files into an
 * archive and once to unpack it, and checks that a missing archive leaves the target untouched.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Xunit;

namespace Tests
{
    public class FileZipTests
    {
        static void RunMain(params string[] args)
        {
            typeof(Base.IO.ZipClass).Assembly.GetType(); // Base is loaded beside FileZip
            var main = System.Reflection.Assembly.Load("FileZip").GetType("FileZip.Program")
                .GetMethod("Main", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            main.Invoke(null, new object[] { args });
        }

        static string NewDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "vbzip" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void ZipsThenUnzipsTheNamedFiles()
        {
            string root = NewDir();
            foreach (string n in new[] { "a.txt", "b.txt", "c.txt" }) File.WriteAllText(Path.Combine(root, n), "text of " + n);

            // Packing takes the folder with a trailing slash, the archive name and then the files
            // to add.
            RunMain(root + "/", "out.zip", "a.txt", "b.txt", "c.txt");

            string zip = Path.Combine(root, "out.zip");
            // Entries are compared by file name only, sorted, so their folder prefix and order in
            // the archive are not checked.
            using (ZipArchive archive = ZipFile.OpenRead(zip))
                Assert.Equal(new[] { "a.txt", "b.txt", "c.txt" }, archive.Entries.Select(e => Path.GetFileName(e.FullName)).OrderBy(n => n).ToArray());

            string target = NewDir();
            RunMain(target, zip);
            // The unpacked file is searched for in all subfolders and must be found exactly once.
            Assert.Equal("text of b.txt", File.ReadAllText(Directory.GetFiles(target, "b.txt", SearchOption.AllDirectories).Single()));
        }

        [Fact]
        public void AMissingArchiveDoesNothing()
        {
            string target = NewDir();
            RunMain(target, Path.Combine(target, "none.zip"));
            Assert.Empty(Directory.GetFileSystemEntries(target));
        }
    }
}
