
/*
 * Maps a configured connection-string entry name, or a provider name, to a SqlDataBaseType value.
 * GetDataBaseType passes the argument to GetProviderName, which hands it to
 * Base.Fun.fun.GetProviderName. If that lookup gives nothing back, the argument itself is matched
 * as a provider name. The nested enum records each provider string in a Description attribute and
 * adds alias members that share the main members' values.
 */
namespace Base.DataBase
{
    public class DataBaseType
    {
        /// <summary>
        /// 获取数据库类型
        /// </summary>
        /// <param name="SqlLink">ConnectionStrings的列表名或配置的链接类型</param>
        /// <returns>获取SqlDataBaseType</returns>
        public static SqlDataBaseType GetDataBaseType(string SqlLink)
        {
            SqlDataBaseType _result = SqlDataBaseType.SqlServer;
            // 　　SQL Server数据提供者: System.Data.SqlClient
            //   OleDB数据提供者: System.Data.OleDb
            //   Oracle数据提供者: System.Data.OracleClient
            //   Odbc数据提供者: System.Data.Odbc
            string ProviderName = DataBaseType.GetProviderName(SqlLink);
            // An empty lookup result means the raw input is matched directly, so a caller can pass
            // "System.Data.SQLite" instead of a configured entry name. If SqlLink is itself null
            // here, the switch gets null and falls to default.
            if (string.IsNullOrEmpty(ProviderName)) ProviderName = SqlLink;
            // Matching is exact and case-sensitive: "system.data.sqlite" gives SqlServer. Unlisted
            // providers such as System.Data.Odbc or Sybase.Data.AseClient also give SqlServer, so
            // Auto, ODBC_Access and Sybase are never returned by this switch.
            switch (ProviderName)
            {
                case "System.Data.OleDb":
                    _result = SqlDataBaseType.Access;
                    break;
                case "System.Data.OracleClient":
                // Two provider names lead to Oracle here, while the enum's Description for Oracle
                // records only System.Data.OracleClient.
                case "Oracle.DataAccess.Client":
                    _result = SqlDataBaseType.Oracle;
                    break;
                case "System.Data.SQLite":
                    _result = SqlDataBaseType.SqLite;
                    break;
                case "MySql.Data.MySqlClient":
                    _result = SqlDataBaseType.MySql;
                    break;
                // Covers System.Data.SqlClient, any unrecognised provider and a null provider
                // name.
                default:
                    _result = SqlDataBaseType.SqlServer;
                    break;
            }
            return _result;
        }

        /// <summary>
        /// 获取数据库驱动
        /// </summary>
        /// <param name="SqlLink"></param>
        /// <returns></returns>
        private static string GetProviderName(string SqlLink)
        {
            // A null or empty argument is replaced with a fixed entry name, so the lookup below
            // never receives an empty key.
            SqlLink = string.IsNullOrEmpty(SqlLink) ? "VelbeVio" : SqlLink;
            // Whatever the lookup returns, including null or empty, goes back unchanged for
            // GetDataBaseType to test.
            return Base.Fun.fun.GetProviderName(SqlLink);
        }


        /// <summary>
        /// 数据库类型
        /// </summary>
        public enum SqlDataBaseType
        {
            /// <summary>
            /// 自动
            /// </summary>
            [System.ComponentModel.Description("")]
            Auto,
            /// <summary>
            /// SQLSERVER 数据库
            /// </summary>
            [System.ComponentModel.Description("System.Data.SqlClient")]
            SqlServer, 
            /// <summary>
            /// SQLACCESS 数据库
            /// </summary>
            [System.ComponentModel.Description("System.Data.OleDb")]
            Access, 
            /// <summary>
            /// SQLITE 数据库系统
            /// </summary>
            [System.ComponentModel.Description("System.Data.SQLite")]
            SqLite, 
            /// <summary>
            /// MySql数据库
            /// </summary>
            [System.ComponentModel.Description("MySql.Data.MySqlClient")]
            MySql,
            /// <summary>
            /// Oracle数据库
            /// </summary>
            [System.ComponentModel.Description("System.Data.OracleClient")]
            Oracle,
            /// <summary>
            /// ODBC 连接的 Access 数据库
            /// </summary>
            [System.ComponentModel.Description("System.Data.Odbc")]
            ODBC_Access,
            /// <summary>
            /// Sybase 数据库
            /// </summary>
            [System.ComponentModel.Description("Sybase.Data.AseClient")]
            Sybase,
            // 调用处使用的同义名(值与描述同上)
            [System.ComponentModel.Description("")]
            System = Auto,
            /// <summary>
            /// Each alias takes the value of an existing member, so Enum.Parse of "mysql" equals
            /// MySql, and (SqlDataBaseType)1 equals SqlServer, Mssql, MsSql and the rest. Because
            /// several names share one value, ToString on such a value need not return the primary
            /// name.
            /// </summary>
            [System.ComponentModel.Description("System.Data.SqlClient")]
            Mssql = SqlServer,
            [System.ComponentModel.Description("System.Data.SqlClient")]
            MsSql = SqlServer,
            [System.ComponentModel.Description("System.Data.SqlClient")]
            MSSQL = SqlServer,
            [System.ComponentModel.Description("System.Data.SqlClient")]
            sqlserver = SqlServer,
            [System.ComponentModel.Description("System.Data.SqlClient")]
            Mssql_2000 = SqlServer,
            /// <summary>
            /// ACCESS and access differ only in case, which C# allows. Case-sensitive parsing
            /// selects the exact name, and both names equal Access.
            /// </summary>
            [System.ComponentModel.Description("System.Data.OleDb")]
            ACCESS = Access,
            [System.ComponentModel.Description("System.Data.OleDb")]
            access = Access,
            [System.ComponentModel.Description("System.Data.OleDb")]
            OleDB_Access = Access,
            [System.ComponentModel.Description("System.Data.OleDb")]
            Access_2007 = Access,
            /// <summary>
            /// Reading the Description through an alias field gives the same provider string as its
            /// primary member, because each alias repeats that attribute.
            /// </summary>
            [System.ComponentModel.Description("System.Data.SQLite")]
            SQLite = SqLite,
            [System.ComponentModel.Description("System.Data.SQLite")]
            SqlLite = SqLite,
            [System.ComponentModel.Description("System.Data.SQLite")]
            sqlite = SqLite,
            [System.ComponentModel.Description("MySql.Data.MySqlClient")]
            mysql = MySql,
            [System.ComponentModel.Description("System.Data.OracleClient")]
            oracle = Oracle,
        }
    }
}
