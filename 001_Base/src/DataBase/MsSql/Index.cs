/*
 * Static helpers that drop or create a SQL Server nonclustered index named PK_ followed by
 * IndexName. Names are escaped before being joined into the SQL text. Both methods swallow any
 * exception from ExeSql, so failures are silent.
 */
using Base.Conn;
using System;
using System.Data.SqlClient;

namespace Base.DataBase.MsSql
{
    public class Index
    {
        /// <summary>
        /// Doubles ] so the name stays inside a [..] identifier; null becomes an empty name.
        /// </summary>
        private static string QuoteName(string name)
        {
            return (name ?? "").Replace("]", "]]");
        }
        /// <summary>
        /// Doubles single quotes for use inside a '..' literal; null becomes empty.
        /// </summary>
        private static string QuoteLiteral(string value)
        {
            return (value ?? "").Replace("'", "''");
        }
        public static void Del(Database db, string TableName, string IndexName)
        {
            try
            {
                // The existence check in sysindexes skips the drop when no such index is found.
                db.ExeSql("if exists (select * from dbo.sysindexes where name='PK_" + QuoteLiteral(IndexName) + "')"
                    + "\r\n" + " drop index [PK_" + QuoteName(IndexName) + "] on [" + QuoteName(TableName) + "] WITH ( ONLINE = OFF )");
            }
            catch (Exception)
            { }
        }
        public static void Add(Database db, string TableName, string IndexName, string Column1, string Column2)
        {
            try
            {
                string sql = "CREATE NONCLUSTERED INDEX [PK_" + QuoteName(IndexName) + "] ON [" + QuoteName(TableName) + "] ("
    + Column1
    + ")"
    + "INCLUDE (" + Column2 + ") WITH (SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, DROP_EXISTING = OFF, ONLINE = OFF) ON [PRIMARY]";
                db.ExeSql(sql);
            }
            catch (Exception)
            { }
        }
    }
}
