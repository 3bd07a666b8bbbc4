/*
 * Creates and drops ordinary MySQL indexes on a caller-owned Database, storing each under the
 * given name with a PK_ prefix. Every error is swallowed, so neither method reports failure.
 */
using System;
using System.Data;
using Base.Conn;

namespace Base.DataBase.MySql
{
    /// <summary>
    /// 增删 MySql 普通索引。与 MsSql.Index 一样,索引名加 "PK_" 前缀。
    /// MySql 没有 INCLUDE 列,Column2 不参与索引。
    /// </summary>
    public class Index
    {
        private static string QuoteName(string name)
        {
            return "`" + (name ?? "").Replace("`", "``") + "`";
        }
        public static void Del(Database db, string TableName, string IndexName)
        {
            try
            {
                object o = db.GetValue("SELECT COUNT(*) FROM information_schema.STATISTICS WHERE TABLE_SCHEMA=DATABASE() AND TABLE_NAME=@t AND INDEX_NAME=@i",
                    db.CreateParameter("@t", TableName, DbType.String), db.CreateParameter("@i", "PK_" + IndexName, DbType.String));
                // The DROP runs only when the count for the prefixed name is non-zero. For
                // example, Del(db, "Orders", "Date") looks for PK_Date and issues no statement
                // when it is absent.
                if (Convert.ToString(o) != "" && Convert.ToString(o) != "0")
                    db.ExeSql("DROP INDEX " + QuoteName("PK_" + IndexName) + " ON " + QuoteName(TableName));
            }
            catch (Exception)
            { }
        }
        public static void Add(Database db, string TableName, string IndexName, string Column1, string Column2)
        {
            try
            {
                // Column1 is a ready-made column list such as "[A],[B]"; Database rewrites [ ] for MySql.
                db.ExeSql("CREATE INDEX " + QuoteName("PK_" + IndexName) + " ON " + QuoteName(TableName) + " (" + Column1 + ")");
            }
            catch (Exception)
            { }
        }
    }
}
