/*
 * Drives SQL Server full-text search over one fixed catalog, with one full-text index per table
 * keyed on that table's primary key index. Every call opens its own Database from the connection
 * string given to the constructor and disposes it before returning. Table-level methods read
 * TableName, and the column methods also read ColumnName, so both must be set first. The catalog
 * must exist before TableCreate, and a table's index must exist before columns are added or the
 * index is enabled.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Base.Conn;

namespace Base.DataBase.MsSql
{
    /// <summary>
    /// SQL Server 全文检索:一个全文目录(FullTextCatalog),每表一个以主键为键的全文索引。
    /// 各方法成功返回true。
    /// </summary>
    public class FullText
    {
        private const string Catalog = "VelbeVio_FullText";
        private string sqlstr = "";
        public string TableName { get; set; }
        public string ColumnName { get; set; }

        public FullText(string SqlStr)
        {
            sqlstr = SqlStr ?? "";
        }

        private static string QuoteName(string name)
        {
            // Brackets a name and doubles any ] inside, so a]b becomes [a]]b] and stays one
            // identifier; null gives [].
            return "[" + (name ?? "").Replace("]", "]]") + "]";
        }

        private bool Exe(string sql, params System.Data.Common.DbParameter[] ps)
        {
            using (Database db = new Database(sqlstr))
            {
                // Each public method passes back ExeSql's result unchanged.
                return db.ExeSql(sql, ps);
            }
        }

        private string Value(string sql, params System.Data.Common.DbParameter[] ps)
        {
            using (Database db = new Database(sqlstr))
            {
                // Convert.ToString turns a null or DBNull result into "", so callers compare text
                // and lengths without null checks.
                return Convert.ToString(db.GetValue(sql, ps));
            }
        }

        /// <summary>
        /// 数据库是否已启用全文检索
        /// </summary>
        public bool IsOpen()
        {
            // The property is cast to int so the text is "1" exactly when full-text is enabled; a
            // null result gives "" and therefore false.
            return Value("SELECT CAST(DATABASEPROPERTYEX(DB_NAME(), 'IsFulltextEnabled') AS int)") == "1";
        }
        public bool Enable()
        {
            return Exe("EXEC sp_fulltext_database 'enable'");
        }
        public bool Disable()
        {
            return Exe("EXEC sp_fulltext_database 'disable'");
        }
        /// <summary>
        /// 创建全文目录(已存在则不处理)
        /// </summary>
        public bool Create()
        {
            // The IF NOT EXISTS guard makes repeated calls harmless, and AS DEFAULT makes this the
            // database's default catalog.
            return Exe("IF NOT EXISTS (SELECT 1 FROM sys.fulltext_catalogs WHERE name='" + Catalog + "') CREATE FULLTEXT CATALOG " + QuoteName(Catalog) + " AS DEFAULT");
        }
        public bool Rebulid()
        {
            return Exe("ALTER FULLTEXT CATALOG " + QuoteName(Catalog) + " REBUILD");
        }
        public bool Start_Full()
        {
            return Exe("EXEC sp_fulltext_catalog '" + Catalog + "', 'start_full'");
        }
        public bool Stop()
        {
            return Exe("EXEC sp_fulltext_catalog '" + Catalog + "', 'stop'");
        }
        public bool Drop()
        {
            return Exe("IF EXISTS (SELECT 1 FROM sys.fulltext_catalogs WHERE name='" + Catalog + "') DROP FULLTEXT CATALOG " + QuoteName(Catalog));
        }
        /// <summary>
        /// 为表建全文索引,键为表的主键索引
        /// </summary>
        public bool TableCreate()
        {
            // OBJECT_ID receives the bracketed table name as a parameter, while the name reaches
            // the DDL text only through QuoteName.
            string key = Value("SELECT name FROM sys.indexes WHERE object_id=OBJECT_ID(@t) AND is_primary_key=1", P("@t", QuoteName(TableName)));
            // A full-text index needs a unique key index, so without a primary key nothing is
            // executed and false is returned.
            if (key.Length == 0) return false;
            return Exe("IF NOT EXISTS (SELECT 1 FROM sys.fulltext_indexes WHERE object_id=OBJECT_ID(@t)) CREATE FULLTEXT INDEX ON " + QuoteName(TableName) + " KEY INDEX " + QuoteName(key) + " ON " + QuoteName(Catalog), P("@t", QuoteName(TableName)));
        }
        public bool TableDrop()
        {
            return Exe("IF EXISTS (SELECT 1 FROM sys.fulltext_indexes WHERE object_id=OBJECT_ID(@t)) DROP FULLTEXT INDEX ON " + QuoteName(TableName), P("@t", QuoteName(TableName)));
        }
        public bool TableAddColumn()
        {
            // COLUMNPROPERTY gives 0 for an existing column that is not yet indexed and NULL for
            // an unknown one, so the ALTER runs only in the first case. The column goes to
            // COLUMNPROPERTY unquoted because it takes a plain name.
            return Exe("IF COLUMNPROPERTY(OBJECT_ID(@t), @c, 'IsFulltextIndexed')=0 ALTER FULLTEXT INDEX ON " + QuoteName(TableName) + " ADD (" + QuoteName(ColumnName) + ")", P("@t", QuoteName(TableName)), P("@c", ColumnName));
        }
        public bool TableDropColumn()
        {
            return Exe("IF COLUMNPROPERTY(OBJECT_ID(@t), @c, 'IsFulltextIndexed')=1 ALTER FULLTEXT INDEX ON " + QuoteName(TableName) + " DROP (" + QuoteName(ColumnName) + ")", P("@t", QuoteName(TableName)), P("@c", ColumnName));
        }
        public bool TableActivate()
        {
            return Exe("IF EXISTS (SELECT 1 FROM sys.fulltext_indexes WHERE object_id=OBJECT_ID(@t)) ALTER FULLTEXT INDEX ON " + QuoteName(TableName) + " ENABLE", P("@t", QuoteName(TableName)));
        }
        /// <summary>
        /// 表中可全文检索的文本列:Name,IsFullTextIndexed(1/0)
        /// </summary>
        public DataTable ListColumn()
        {
            using (Database db = new Database(sqlstr))
            {
                // Only character, text and xml columns are listed, and ISNULL maps a NULL property
                // to 0.
                return db.GetData("SELECT c.name AS [Name], ISNULL(CAST(COLUMNPROPERTY(c.object_id, c.name, 'IsFulltextIndexed') AS int),0) AS [IsFullTextIndexed] FROM sys.columns c INNER JOIN sys.types t ON c.user_type_id=t.user_type_id WHERE c.object_id=OBJECT_ID(@t) AND t.name IN ('char','varchar','nchar','nvarchar','text','ntext','xml') ORDER BY c.column_id", P("@t", QuoteName(TableName)));
            }
        }

        private static SqlParameter P(string name, string value)
        {
            // Null becomes "" so the parameter always carries a value.
            return new SqlParameter(name, value ?? "");
        }
    }
}
