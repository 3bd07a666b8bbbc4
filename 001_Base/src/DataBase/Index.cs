/*
 * Sends unique-key removal and creation to a SQL Server or MySQL implementation, picked by the
 * type that db.GetSQL() reports. Both methods share the same switch. Removal hides every error,
 * while creation passes errors back to the caller.
 */
using System;
using Base.Conn;

namespace Base.DataBase
{
    public class Index
    {
        /// <summary>
        /// 删除唯一键
        /// </summary>
        public static void Del(Database db, string TableName, string IndexName)
        {
            // Every exception from the provider call is caught and dropped, so the caller cannot
            // tell whether the index was removed.
            try
            {
                // Any other database type matches no case, so nothing runs and no error is raised.
                switch (db.GetSQL())
                {
                    case DataBaseType.SqlDataBaseType.SqlServer:
                        Base.DataBase.MsSql.Index.Del(db, TableName, IndexName);
                        break;
                    case DataBaseType.SqlDataBaseType.MySql:
                        Base.DataBase.MySql.Index.Del(db, TableName, IndexName);
                        break;
                }
            }
            catch (Exception) { }
        }
        /// <summary>
        /// 创建唯一键
        /// </summary>
        public static void Add(Database db, string TableName, string IndexName, string Column1, string Column2)
        {
            // The catch only rethrows, so provider failures reach the caller unchanged.
            try
            {
                switch (db.GetSQL())
                {
                    case DataBaseType.SqlDataBaseType.SqlServer:
                        // Both columns are passed through as given, and the provider class decides
                        // how they form the key.
                        Base.DataBase.MsSql.Index.Add(db, TableName, IndexName, Column1, Column2);
                        break;
                    case DataBaseType.SqlDataBaseType.MySql:
                        Base.DataBase.MySql.Index.Add(db, TableName, IndexName, Column1, Column2);
                        break;
                }
            }
            catch (Exception) { throw; }
        }
    }
}
