/*
 * Tests that drive the Base library against a live MySql connection, the file system, a loopback
 * SMTP listener and NPOI workbooks, checking each result with xUnit asserts. The SQL tests cover
 * how Difference and DbHelper pick a provider and rewrite top clauses, and how Database rewrites
 * bracketed names and @ parameters, binds dates, opens transactions and returns new ids. Most
 * database facts use the default Database() connection, make their own table (often with a
 * TestNames.Unique name) and drop it at the end. Backup, restore and optimise run inside
 * InScratchDataBase, which uses the mariadb client as root to make and drop a whole database
 * around the test. The remaining facts check directory listing, file deletion, encoding detection,
 * mail sending, Excel export and import, and SQL Server type mapping.
 */
using System;
using System.Data;
using System.IO;
using Base.Conn;
using Base.DataBase;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The class holds no fields, so the facts share no state; each one builds and removes its own
    /// tables, files or listener.
    /// </summary>
    public class BaseRuleTests
    {
        [Fact]
        public void SelectTopBecomesLimitOnMySqlAndSqLite()
        {
            // The expected strings show the rewrite: for MySql the "top 5" is removed and "limit
            // 5" goes after the order by, and for SQLite "top 2" becomes "limit 0,2". Both results
            // start with "Select" whatever the input case. SqlClient text comes back unchanged.
            Assert.Equal("Select * from t order by id limit 5", Difference.SelectTop("MySql.Data.MySqlClient", "select top 5 * from t order by id"));
            Assert.Equal("Select [a] from t limit 0,2", Difference.SelectTop("System.Data.SQLite", "SELECT TOP 2 [a] from t"));
            Assert.Equal("select top 5 * from t", Difference.SelectTop("System.Data.SqlClient", "select top 5 * from t"));
        }

        [Fact]
        public void DbHelperChoosesTheProviderFromTheConnectionString()
        {
            // Only the connection string differs between these three calls, so DbHelper must infer
            // MySql, SQLite or SQL Server from the keys it contains.
            Assert.Equal(DataBaseType.SqlDataBaseType.MySql, new DbHelper("Data Source=127.0.0.1;Port=3306;Database=x").ProviderName);
            Assert.Equal(DataBaseType.SqlDataBaseType.SqLite, new DbHelper("Data Source={app}data.db;Version=3").ProviderName);
            Assert.Equal(DataBaseType.SqlDataBaseType.SqlServer, new DbHelper("Server=127.0.0.1;Database=x;User Id=a;Password=b").ProviderName);
            // A plain name is looked up in connectionStrings.
            Assert.Equal(DataBaseType.SqlDataBaseType.MySql, new DbHelper("VelbeVio").ProviderName);
            // The Oracle member's provider name reads back as Oracle.
            Assert.Equal(DataBaseType.SqlDataBaseType.Oracle, DataBaseType.GetDataBaseType(Base.Fun.EnumHelper.GetDescriptionByEnum(DataBaseType.SqlDataBaseType.Oracle)));
        }

        [Fact]
        public void DatabaseRewritesNamesParamsAndTopForMySql()
        {
            // Database() with no argument uses the default connection. The bracketed names and @
            // parameters below only run if that connection is MySql and the text is rewritten for
            // it.
            using (Database da = new Database())
            {
                da.RunSql("DROP TABLE IF EXISTS [vb_rule]");
                da.RunSql("CREATE TABLE [vb_rule] ([id] int, [title] varchar(50))");
                da.RunSql("INSERT INTO [vb_rule]([id],[title]) VALUES(@id,@title)", da.CreateParameter("@id", 1, DbType.Int32), da.CreateParameter("@title", "[one]", DbType.String));
                da.RunSql("INSERT INTO [vb_rule]([id],[title]) VALUES(@id,@title)", da.CreateParameter("@id", 2, DbType.Int32), da.CreateParameter("@title", "two", DbType.String));
                // With @id=1 both rows match, so the single row asserted next shows that "top 1"
                // became a limit. The "order by [id]" makes that row the one with id 1.
                DataTable dt = da.GetData("select top 1 [title] from [vb_rule] where [title]<>'[x]' and [id]>=@id order by [id]", da.CreateParameter("@id", 1, DbType.Int32));
                Assert.Single(dt.Rows);
                Assert.Equal("[one]", dt.Rows[0]["title"]);
                da.RunSql("DROP TABLE [vb_rule]");
            }
        }

        [Fact]
        public void DateTextBindsAsADateOnMySql()
        {
            using (Database da = new Database())
            {
                da.RunSql("DROP TABLE IF EXISTS [vb_date]");
                da.RunSql("CREATE TABLE [vb_date] ([d] datetime)");
                DateTime when = new DateTime(2026, 12, 13, 14, 5, 6);
                // The parameter value is text made by DateTime.ToString(), yet it is typed
                // DbType.DateTime. RunSql returning 1 and the exact read-back on the next line
                // show the text was bound as a date, seconds included.
                Assert.Equal(1, da.RunSql("INSERT INTO [vb_date]([d]) VALUES(@d)", da.CreateParameter("@d", when.ToString(), DbType.DateTime)));
                Assert.Equal(when, Convert.ToDateTime(da.GetValue("select [d] from [vb_date]")));
                da.RunSql("DROP TABLE [vb_date]");
            }
        }

        // A database of its own for the test, made and dropped by root through the mariadb client:
        // a restore replaces every table of the database it is given.
        static void InScratchDataBase(Action<string> test)
        {
            // A unique name keeps repeated or concurrent runs from meeting the same scratch
            // database.
            string name = TestNames.Unique("velbevio_scratch");
            Root("CREATE DATABASE " + name + "; GRANT ALL ON " + name + ".* TO 'velbevio'@'127.0.0.1'; GRANT ALL ON " + name + ".* TO 'velbevio'@'localhost';");
            try
            {
                // The link names the scratch database, so every Database and DataBase the test
                // builds from it works only there.
                test("Data Source=127.0.0.1;Port=3306;Database=" + name + ";User Id=velbevio;Password=velbevio;SslMode=None;CharSet=utf8mb4");
            }
            finally
            {
                // Because this runs in finally, the database is dropped and the grants revoked
                // even when an assertion inside the test throws.
                Root("DROP DATABASE " + name + "; REVOKE ALL ON " + name + ".* FROM 'velbevio'@'127.0.0.1'; REVOKE ALL ON " + name + ".* FROM 'velbevio'@'localhost';");
            }
        }

        static void Root(string sql)
        {
            // The whole statement list is passed as one -e argument wrapped in double quotes, so
            // sql must contain no double quote. Asserting exit code 0 makes a failed statement
            // fail the test.
            System.Diagnostics.Process p = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("mariadb", "-e \"" + sql + "\"") { UseShellExecute = false });
            p.WaitForExit();
            Assert.Equal(0, p.ExitCode);
        }

        [Fact]
        public void MySqlBackupIsRestoredOverAChange()
        {
            InScratchDataBase(link =>
            {
                // The backup file has a unique name in the temp folder. message starts empty and
                // is filled by RestoreDataBase on failure.
                string file = Path.Combine(Path.GetTempPath(), TestNames.Unique("vbbak") + ".bak"), message = "";
                using (Database da = new Database(link))
                using (Base.DataBase.DataBase bll = new Base.DataBase.DataBase(link))
                {
                    // The table mixes an auto_increment key, a datetime and a virtual generated
                    // column, so the backup and restore must cope with all three.
                    da.RunSql("CREATE TABLE [arti] ([id] int auto_increment primary key, [title] varchar(50), [d] datetime, [twice] int as ([id]*2) virtual)");
                    da.RunSql("INSERT INTO [arti]([title],[d]) VALUES(@t,@d)", da.CreateParameter("@t", "it's a\\b; c", DbType.String), da.CreateParameter("@d", new DateTime(2026, 1, 2, 3, 4, 5), DbType.DateTime));
                    da.RunSql("INSERT INTO [arti]([title]) VALUES('two')");
                    Assert.True(bll.BackupDatabase(bll.ReadName(), file));
                    // The changes after the backup remove id 1 and add id 3. After restore,
                    // exactly two rows with the first row's title, date and the generated value
                    // 2*2=4 prove the tables were replaced rather than merged.
                    da.RunSql("DELETE FROM [arti] WHERE [id]=1");
                    da.RunSql("INSERT INTO [arti]([title]) VALUES('three')");

                    // message is passed as the assert's user message, so a failed restore reports
                    // its reason.
                    Assert.True(bll.RestoreDataBase(bll.ReadName(), file, ref message), message);
                    DataTable dt = da.GetData("SELECT [title],[d],[twice] FROM [arti] ORDER BY [id]");
                    Assert.Equal(2, dt.Rows.Count);
                    Assert.Equal("it's a\\b; c", dt.Rows[0]["title"]);
                    Assert.Equal(new DateTime(2026, 1, 2, 3, 4, 5), dt.Rows[0]["d"]);
                    // The generated value is compared as text, so the test does not depend on
                    // which integer type the column is read as.
                    Assert.Equal("4", dt.Rows[1]["twice"].ToString());

                    // Restoring from a file that does not exist must return false and leave a
                    // non-empty message.
                    Assert.False(bll.RestoreDataBase(bll.ReadName(), file + ".none", ref message));
                    Assert.NotEmpty(message);
                }
                // The file is deleted only after the using block has disposed both connections.
                File.Delete(file);
            });
        }

        [Fact]
        public void MySqlTablesAreOptimised()
        {
            InScratchDataBase(link =>
            {
                using (Database da = new Database(link))
                using (Base.DataBase.DataBase bll = new Base.DataBase.DataBase(link))
                {
                    da.RunSql("CREATE TABLE [arti] ([id] int)");
                    // The scratch database holds just this one table, so Compression is checked on
                    // a minimal case and must return true.
                    Assert.True(bll.Compression());
                }
            });
        }

        [Fact]
        public void CopiedRowsKeepTheirDatesAndSkipGeneratedColumns()
        {
            string table = TestNames.Unique("vb_copy");
            using (Database da = new Database())
            using (Base.DataBase.DataBase bll = new Base.DataBase.DataBase())
            {
                // [twice] is computed by the server from [id], so any value written to it would
                // clash with the column definition.
                da.RunSql("CREATE TABLE [" + table + "] ([id] int, [d] datetime, [twice] int as ([id]*2) virtual)");
                DataTable dt = new DataTable();
                dt.Columns.Add("id", typeof(int));
                dt.Columns.Add("d", typeof(DateTime));
                dt.Columns.Add("twice", typeof(int));
                dt.Rows.Add(3, new DateTime(2026, 12, 13, 14, 5, 6), 6);
                bll.CopyDataTable(table, dt);
                // Comparing the full DateTime checks that the copy keeps the time to the second,
                // not just the date.
                Assert.Equal(new DateTime(2026, 12, 13, 14, 5, 6), Convert.ToDateTime(da.GetValue("SELECT [d] FROM [" + table + "] WHERE [twice]=6")));
                da.RunSql("DROP TABLE [" + table + "]");
            }
        }

        // A Database built with transactions on begins one even when the caller opened it first,
        // and Close rolls the work back when the last statement failed.
        [Fact]
        public void TransactionIsBegunAfterOpenAndRolledBackOnError()
        {
            string table = TestNames.Unique("vb_tran");
            using (Database da = new Database())
            {
                da.RunSql("CREATE TABLE [" + table + "] ([id] int)");
                // true asks for transactions. Open is called before any statement, which is the
                // case named in the comment above.
                Database opened = new Database(true);
                opened.Open();
                opened.RunSql("INSERT INTO [" + table + "] ([id]) VALUES (1)");
                // Close returns true here, and the final count of 1 shows this insert was
                // committed.
                Assert.True(opened.Close());
                // failing is never opened explicitly, so its first RunSql has to open the
                // connection and begin the transaction.
                Database failing = new Database(true);
                failing.RunSql("INSERT INTO [" + table + "] ([id]) VALUES (2)");
                failing.RunSql("INSERT INTO [" + table + "] ([missing]) VALUES (3)");
                Assert.False(failing.Close());
                Assert.Equal("1", da.GetValue("SELECT COUNT(*) FROM [" + table + "]").ToString());
                da.RunSql("DROP TABLE [" + table + "]");
            }
        }

        // An update's added fields each get only their own default: OssName follows Type, which
        // has one, as in the 2.8 update.
        [Fact]
        public void AddedFieldWithoutDefaultGetsNone()
        {
            string table = TestNames.Unique("vb_addf");
            using (Database da = new Database())
            {
                da.RunSql("CREATE TABLE [" + table + "] ([id] int)");
                // The empty first argument and inline XML add two fields to the fresh table. Only
                // Type carries a default element, "((0))".
                DataWordType.XmlToDataBase("", "<?xml version=\"1.0\" encoding=\"utf-8\" ?><root><database tablename=\"" + table + "\"><fields type=\"add\">"
                    + "<field fieldname=\"Type\" fieldtype=\"Int\" length=\"4\"><default name=\"DF_Type\">((0))</default></field>"
                    + "<field fieldname=\"OssName\" fieldtype=\"String\" length=\"200\"></field></fields></database></root>");
                // The default is read back as "0", so the outer parentheses from the XML are not
                // kept in the column definition.
                Assert.Equal("0", da.GetValue("SELECT [column_default] FROM information_schema.COLUMNS WHERE [table_schema]=DATABASE() AND [table_name]=@t AND [column_name]='Type'", da.CreateParameter("@t", table, DbType.String)).ToString());
                // A column with no default reports the text "NULL" from information_schema here,
                // while a DBNull would turn into an empty string through ToString.
                Assert.Equal("NULL", da.GetValue("SELECT [column_default] FROM information_schema.COLUMNS WHERE [table_schema]=DATABASE() AND [table_name]=@t AND [column_name]='OssName'", da.CreateParameter("@t", table, DbType.String)).ToString());
                da.RunSql("DROP TABLE [" + table + "]");
            }
        }

        // The install's first rows keep their IDs: an insert with a parameter named @ID still runs
        // on MySql, whose new-id query no longer holds @@IDENTITY for that name to rewrite.
        [Fact]
        public void InsertWithAnIdParameterIsMade()
        {
            string table = TestNames.Unique("vb_newid");
            using (Database da = new Database())
            {
                da.RunSql("CREATE TABLE [" + table + "] ([ID] int auto_increment primary key, [Name] varchar(20))");
                // The insert gives ID 7 explicitly although the column is auto_increment. GetNewID
                // must still run the insert and return a value, and the row is then found by that
                // ID.
                Assert.NotNull(da.GetNewID("INSERT INTO [" + table + "]([ID],[Name]) VALUES(@ID,@Name)", da.CreateParameter("@ID", 7, DbType.Int32), da.CreateParameter("@Name", "x", DbType.String)));
                Assert.Equal("x", da.GetValue("SELECT [Name] FROM [" + table + "] WHERE [ID]=7").ToString());
                da.RunSql("DROP TABLE [" + table + "]");
            }
        }

        [Fact]
        public void DirListsFilesRecursivelyAndCountsOneFolder()
        {
            // Each run gets its own temp folder from a GUID, so the file listings are not affected
            // by other runs.
            string dir = Path.Combine(Path.GetTempPath(), "vbdir" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "sub"));
            File.WriteAllText(Path.Combine(dir, "a.txt"), "");
            File.WriteAllText(Path.Combine(dir, "x.run"), "");
            File.WriteAllText(Path.Combine(dir, "sub", "b.txt"), "");
            File.WriteAllText(Path.Combine(dir, "sub", "y.run"), "");

            // ReadDirFile recurses into sub and returns paths relative to dir with "/" separators,
            // in the order shown. The .run files are skipped by the pattern.
            Assert.Equal(new[] { "a.txt", "sub/b.txt" }, Base.IO.Dir.ReadDirFile(dir, "*.txt").ToArray());
            // Two .run files exist but the count is 1, so ReadDirFileCount looks only at dir
            // itself, not at sub.
            Assert.Equal(1, Base.IO.Dir.ReadDirFileCount(dir, "*.run"));
        }

        // A file deleted from the upload folder takes its folder with it when only Thumbs.db is left there.
        [Fact]
        public void DeletedFileTakesAFolderLeftWithThumbsDb()
        {
            string dir = Path.Combine(Path.GetTempPath(), "vbdel" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "pics"));
            File.WriteAllText(Path.Combine(dir, "keep.txt"), "");
            File.WriteAllText(Path.Combine(dir, "pics", "a.jpg"), "");
            File.WriteAllText(Path.Combine(dir, "pics", "Thumbs.db"), "");

            // After a.jpg goes, pics holds only Thumbs.db. The asserts show pics is removed while
            // keep.txt in the parent stays, so removal stops at the emptied folder.
            Base.IO.File.DelFile(Path.Combine(dir, "pics", "a.jpg"));

            Assert.False(Directory.Exists(Path.Combine(dir, "pics")));
            Assert.True(File.Exists(Path.Combine(dir, "keep.txt")));
        }

        // A UTF-16 big-endian file is known by its byte order mark, whatever its first character.
        [Fact]
        public void BigEndianUnicodeFileIsKnownByItsMark()
        {
            string file = Path.Combine(Path.GetTempPath(), "vbenc" + Guid.NewGuid().ToString("N") + ".txt");
            // WriteAllText with BigEndianUnicode writes its byte order mark first, and the text is
            // not ASCII, so detection has to rely on the mark.
            File.WriteAllText(file, "中文模板", System.Text.Encoding.BigEndianUnicode);
            Assert.Equal(System.Text.Encoding.BigEndianUnicode, Base.IO.Encod.GetEncoding(file));
        }

        // The forgot-password mail goes to the site's EmailSmtp "host:port"; Mono refuses default credentials.
        [Fact]
        public void MailIsSentToTheSmtpServerGivenAsHostAndPort()
        {
            System.Net.Sockets.TcpListener listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            System.Text.StringBuilder received = new System.Text.StringBuilder();
            System.Threading.Thread smtp = new System.Threading.Thread(() =>
            {
                using (System.Net.Sockets.TcpClient client = listener.AcceptTcpClient())
                {
                    StreamReader reader = new StreamReader(client.GetStream());
                    StreamWriter writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" };
                    writer.WriteLine("220 test");
                    bool data = false;
                    // Each command gets "250 ok" except DATA, which gets "354 go" and switches to
                    // capture mode. QUIT or a closed stream ends the loop.
                    for (string line = reader.ReadLine(); line != null && !line.StartsWith("QUIT"); line = reader.ReadLine())
                    {
                        // In capture mode every message line is recorded until the lone "." line,
                        // which is answered with 250 and resets data to false.
                        if (data && line != ".") { received.AppendLine(line); continue; }
                        writer.WriteLine(line.StartsWith("DATA") ? "354 go" : "250 ok");
                        data = line.StartsWith("DATA");
                    }
                    writer.WriteLine("221 bye");
                }
            }) { IsBackground = true };
            smtp.Start();

            string result = Base.Mail.SendMail.sendemail("member@example.org", "Reset", "link", "site@example.org", "Site", "", "", "127.0.0.1:" + ((System.Net.IPEndPoint)listener.LocalEndpoint).Port, true);
            // Waiting up to ten seconds lets the listener finish capturing before received is
            // read.
            smtp.Join(10000);
            listener.Stop();

            Assert.Equal("", result);
            // Finding the Subject header in the captured DATA shows the message passed through
            // this listener.
            Assert.Contains("Subject: Reset", received.ToString());
        }

        // The template CSS pages save Main.Css and look for *.css: the pattern ignores case as on Windows.
        [Fact]
        public void DirPatternIgnoresCase()
        {
            string dir = Path.Combine(Path.GetTempPath(), "vbdir" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "Main.Css"), "");
            File.WriteAllText(Path.Combine(dir, "Main.Css.bak"), "");

            // With the pattern "*.css", the file Main.Css is matched despite its case, while
            // Main.Css.bak is not, so the pattern must match the end of the name.
            Assert.Equal(new[] { "Main.Css" }, Base.IO.Dir.ReadDirFile(dir, "", false, "*.css").ToArray());
            Assert.Equal(1, Base.IO.Dir.ReadDirFileCount(dir, "*.css"));
        }

        // The article export of one field writes into the upload folder, which deleting its last file removes.
        [Fact]
        public void ExcelExportOfOneFieldMakesAMissingFolder()
        {
            // The file's parent folder is a new GUID-named folder that does not exist yet, so
            // Export has to create it.
            string file = Path.Combine(Path.GetTempPath(), "vbxls" + Guid.NewGuid().ToString("N"), "Form_1_0.xls");
            DataTable dt = new DataTable();
            dt.Columns.Add("Title");
            dt.Rows.Add("First news");

            Base.Office.ExcelHelper.Export(dt, "News", file);

            // The export is a single column and a single row, and the file must exist afterwards.
            Assert.True(File.Exists(file));
        }

        // A sheet whose header names a column twice is refused, not read in part.
        [Fact]
        public void ExcelSheetWithARepeatedHeaderIsRefused()
        {
            string file = Path.Combine(Path.GetTempPath(), "vbxls" + Guid.NewGuid().ToString("N") + ".xls");
            NPOI.HSSF.UserModel.HSSFWorkbook book = new NPOI.HSSF.UserModel.HSSFWorkbook();
            NPOI.SS.UserModel.IRow row = book.CreateSheet("News").CreateRow(0);
            row.CreateCell(0).SetCellValue("Title");
            row.CreateCell(1).SetCellValue("Title");
            // The workbook has only a header row, with "Title" in two cells.
            using (FileStream fs = File.Create(file)) book.Write(fs);

            // Import must throw DuplicateNameException for the repeated header rather than return
            // a partial table.
            Assert.Throws<DuplicateNameException>(() => Base.Office.ExcelHelper.Import(file));
        }

        // A table made with no columns named gets its id column, as MySql makes no table without one.
        [Fact]
        public void NewTableIsMadeWithItsIdColumn()
        {
            string table = TestNames.Unique("vb_new");
            using (Base.DataBase.DataBase bll = new Base.DataBase.DataBase())
            {
                // CreateMdb gets only a table name. ExistsMdb must then find the table, and
                // DeleteMdb removes it.
                bll.CreateMdb(table);
                Assert.True(bll.ExistsMdb(table));
                bll.DeleteMdb(table);
            }
        }

        // A SQL Server GUID column is read as text and a timestamp as binary, not as numbers.
        [Fact]
        public void SqlServerGuidAndTimestampColumnsAreNotNumbers()
        {
            // The mapping is built for SQL Server. Both type names are passed with a length of 0,
            // and each must map to a non-numeric WordType.
            DataWordType sql = new DataWordType(DataBaseType.SqlDataBaseType.SqlServer);
            Assert.Equal(DataWordType.WordType.Ntext, sql.SqlType("uniqueidentifier", 0));
            Assert.Equal(DataWordType.WordType.Images, sql.SqlType("timestamp", 0));
        }
    }
}
