/*
 * MySQL counterpart of the SQL Server full-text helper, mirroring most of its members so callers
 * can switch between them. MySQL keeps full-text indexes on the tables themselves, so the
 * catalog-level methods, TableCreate and TableActivate only return true. The real work is in
 * TableDrop and TableDropColumn, which find FULLTEXT indexes in information_schema.STATISTICS and
 * drop them one by one, and in ListColumn. Each of these three opens and disposes its own
 * Database.
 */
using System;
using System.Data;
using System.Data.Common;
using Base.Conn;

namespace Base.DataBase.MySql
{
    /// <summary>
    /// MySql 全文检索:没有全文目录,每个列一个名为 FT_列名 的 FULLTEXT 索引。
    /// 目录级操作(启用、创建、填充等)无需处理,直接返回true。
    /// </summary>
    public class FullText
    {
        private string sqlstr = "";
        public string TableName { get; set; }
        public string ColumnName { get; set; }

        public FullText(string SqlStr)
        {
            sqlstr = SqlStr ?? "";
        }

        private static string QuoteName(string name)
        {
            // Wraps the name in backquotes and doubles any backquote inside, so a`b becomes
            // `a``b`.
            return "`" + (name ?? "").Replace("`", "``") + "`";
        }

        //InnoDB/MyISAM 均支持 FULLTEXT
        public bool IsOpen()
        {
            return true;
        }
        public bool Enable()
        {
            return true;
        }
        public bool Disable()
        {
            return true;
        }
        public bool Create()
        {
            return true;
        }
        public bool Rebulid()
        {
            return true;
        }
        public bool Start_Full()
        {
            return true;
        }
        public bool Stop()
        {
            return true;
        }
        public bool Drop()
        {
            return true;
        }
        public bool TableCreate()
        {
            return true;
        }
        /// <summary>
        /// 删除表的全部 FULLTEXT 索引
        /// </summary>
        public bool TableDrop()
        {
            // A null or empty table name is treated as nothing to drop and reports success.
            if (string.IsNullOrEmpty(TableName)) return true;
            bool ok = true;
            using (Database db = new Database(sqlstr))
            {
                // DISTINCT is needed because STATISTICS holds one row per indexed column, so a
                // multi-column index would otherwise be dropped twice.
                DataTable dt = db.GetData("SELECT DISTINCT INDEX_NAME FROM information_schema.STATISTICS WHERE TABLE_SCHEMA=DATABASE() AND TABLE_NAME=@t AND INDEX_TYPE='FULLTEXT'", db.CreateParameter("@t", TableName, DbType.String));
                foreach (DataRow r in dt.Rows)
                {
                    // ExeSql comes before && so every drop still runs after an earlier failure. ok
                    // ends false if any drop failed and stays true when there were none.
                    ok = db.ExeSql("ALTER TABLE " + QuoteName(TableName) + " DROP INDEX " + QuoteName(r[0].ToString())) && ok;
                }
                dt.Dispose();
            }
            return ok;
        }
        /// <summary>
        /// 删除包含该列的 FULLTEXT 索引
        /// </summary>
        public bool TableDropColumn()
        {
            bool ok = true;
            using (Database db = new Database(sqlstr))
            {
                // Any FULLTEXT index that includes this column is dropped whole, together with the
                // other columns it covers.
                DataTable dt = db.GetData("SELECT DISTINCT INDEX_NAME FROM information_schema.STATISTICS WHERE TABLE_SCHEMA=DATABASE() AND TABLE_NAME=@t AND COLUMN_NAME=@c AND INDEX_TYPE='FULLTEXT'", db.CreateParameter("@t", TableName, DbType.String), db.CreateParameter("@c", ColumnName, DbType.String));
                foreach (DataRow r in dt.Rows)
                {
                    ok = db.ExeSql("ALTER TABLE " + QuoteName(TableName) + " DROP INDEX " + QuoteName(r[0].ToString())) && ok;
                }
                dt.Dispose();
            }
            return ok;
        }
        public bool TableActivate()
        {
            return true;
        }
        /// <summary>
        /// 表中可全文检索的文本列:Name,IsFullTextIndexed(1/0)
        /// </summary>
        public DataTable ListColumn()
        {
            using (Database db = new Database(sqlstr))
            {
                // IsFullTextIndexed is 1 when the column belongs to any FULLTEXT index of the
                // table.
                return db.GetData("SELECT c.COLUMN_NAME AS Name, CASE WHEN EXISTS (SELECT 1 FROM information_schema.STATISTICS s WHERE s.TABLE_SCHEMA=c.TABLE_SCHEMA AND s.TABLE_NAME=c.TABLE_NAME AND s.COLUMN_NAME=c.COLUMN_NAME AND s.INDEX_TYPE='FULLTEXT') THEN 1 ELSE 0 END AS IsFullTextIndexed FROM information_schema.COLUMNS c WHERE c.TABLE_SCHEMA=DATABASE() AND c.TABLE_NAME=@t AND c.DATA_TYPE IN ('char','varchar','text','tinytext','mediumtext','longtext') ORDER BY c.ORDINAL_POSITION", db.CreateParameter("@t", TableName, DbType.String));
            }
        }
    }
}
