using System;
using System.Data;
using System.IO;
using Base.Conn;
using Base.DataBase;
using Xunit;

namespace Tests
{
    public class BaseRuleTests
    {
        [Fact]
        public void SelectTopBecomesLimitOnMySqlAndSqLite()
        {
            Assert.Equal("Select * from t order by id limit 5", Difference.SelectTop("MySql.Data.MySqlClient", "select top 5 * from t order by id"));
            Assert.Equal("Select [a] from t limit 0,2", Difference.SelectTop("System.Data.SQLite", "SELECT TOP 2 [a] from t"));
            Assert.Equal("select top 5 * from t", Difference.SelectTop("System.Data.SqlClient", "select top 5 * from t"));
        }

        [Fact]
        public void DbHelperChoosesTheProviderFromTheConnectionString()
        {
            Assert.Equal(DataBaseType.SqlDataBaseType.MySql, new DbHelper("Data Source=127.0.0.1;Port=3306;Database=x").ProviderName);
            Assert.Equal(DataBaseType.SqlDataBaseType.SqLite, new DbHelper("Data Source={app}data.db;Version=3").ProviderName);
            Assert.Equal(DataBaseType.SqlDataBaseType.SqlServer, new DbHelper("Server=127.0.0.1;Database=x;User Id=a;Password=b").ProviderName);
            // A plain name is looked up in connectionStrings.
            Assert.Equal(DataBaseType.SqlDataBaseType.MySql, new DbHelper("VelbeVio").ProviderName);
        }

        [Fact]
        public void DatabaseRewritesNamesParamsAndTopForMySql()
        {
            using (Database da = new Database())
            {
                da.RunSql("DROP TABLE IF EXISTS [vb_rule]");
                da.RunSql("CREATE TABLE [vb_rule] ([id] int, [title] varchar(50))");
                da.RunSql("INSERT INTO [vb_rule]([id],[title]) VALUES(@id,@title)", da.CreateParameter("@id", 1, DbType.Int32), da.CreateParameter("@title", "[one]", DbType.String));
                da.RunSql("INSERT INTO [vb_rule]([id],[title]) VALUES(@id,@title)", da.CreateParameter("@id", 2, DbType.Int32), da.CreateParameter("@title", "two", DbType.String));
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
                Assert.Equal(1, da.RunSql("INSERT INTO [vb_date]([d]) VALUES(@d)", da.CreateParameter("@d", when.ToString(), DbType.DateTime)));
                Assert.Equal(when, Convert.ToDateTime(da.GetValue("select [d] from [vb_date]")));
                da.RunSql("DROP TABLE [vb_date]");
            }
        }

        [Fact]
        public void DirListsFilesRecursivelyAndCountsOneFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "vbdir" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "sub"));
            File.WriteAllText(Path.Combine(dir, "a.txt"), "");
            File.WriteAllText(Path.Combine(dir, "x.run"), "");
            File.WriteAllText(Path.Combine(dir, "sub", "b.txt"), "");
            File.WriteAllText(Path.Combine(dir, "sub", "y.run"), "");

            Assert.Equal(new[] { "a.txt", "sub/b.txt" }, Base.IO.Dir.ReadDirFile(dir, "*.txt").ToArray());
            Assert.Equal(1, Base.IO.Dir.ReadDirFileCount(dir, "*.run"));
        }
    }
}
