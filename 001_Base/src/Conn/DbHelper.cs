/*
 * Picks an ADO.NET provider from a single link string and builds connections, commands, parameters
 * and data adapters for it through one DbProviderFactory. The constructors all funnel into
 * DbHelperCreate, which fixes the connection string, provider name, factory and MySql flag once.
 * Every later method reads that state. Parameter builders turn null into DBNull and, for MySql,
 * rename '@' prefixes to '?'. The execute methods run commands the caller has already built:
 * ExecuteNonQuery, ExecuteScalar and ExecuteReader need the command's Connection assigned and
 * open, while the adapter-based methods let Fill open and close a closed connection itself.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using System.Data.OleDb;
using Base.Fun;
using Base.DataBase;
using System.Data.SQLite;
using Base.Error;

namespace Base.Conn
{
    public class DbHelper
    {
        /// <summary>
        /// Every path through DbHelperCreate overwrites this value, so the default is only seen
        /// before construction finishes.
        /// </summary>
        private string providerName = "MySql.Data.MySqlClient";
        private string connectionString = "";
        /// <summary>
        /// Used when a constructor receives null or empty. It contains no ';', so it is resolved as
        /// a name through fun rather than used as a connection string.
        /// </summary>
        private string sqlLinkStr = "VelbeVio";
        public string ConnectionString
        {
            get { return this.connectionString; }
        }

        public string SqlLinkStr
        {
            get
            {
                return this.sqlLinkStr;
            }
        }
        /// <summary>
        /// Converted from the stored provider name on each read, so it reflects what DbHelperCreate
        /// resolved, not the enum passed to the constructor.
        /// </summary>
        public DataBaseType.SqlDataBaseType ProviderName
        {
            get
            {
                return DataBaseType.GetDataBaseType(this.providerName);
            }
        }

        public string getProviderName
        {
            get
            {
                return this.providerName;
            }
        }


        /// <summary>
        /// Set once at construction; it drives the '@'-to-'?' parameter renaming and the MySql
        /// branch of date handling.
        /// </summary>
        private bool IsMySql = false;
        private DbProviderFactory dbfactory;

        public DbHelper()
        {
            DbHelperCreate("", DataBaseType.SqlDataBaseType.Auto);
        }
        public DbHelper(string SqlLinkStr)
        {
            DbHelperCreate(SqlLinkStr, DataBaseType.SqlDataBaseType.Auto);
        }

        public DbHelper(string SqlLinkStr, DataBaseType.SqlDataBaseType sqlDataBaseType)
        {
            DbHelperCreate(SqlLinkStr, sqlDataBaseType);
        }

        /// <summary>
        /// Example with Auto: "Data Source=C:\db\a.db;" contains ';', no Jet and ":\" and becomes
        /// SQLite. "Data Source=host;Database=x" becomes MySql. "Server=.;Database=x" has no "Data
        /// Source=" and becomes SqlServer.
        /// </summary>
        private void DbHelperCreate(string SqlLinkStr, DataBaseType.SqlDataBaseType sqlDataBaseType)
        {
            if (!string.IsNullOrEmpty(SqlLinkStr))
            {
                this.sqlLinkStr = SqlLinkStr;
            }
            // A ';' marks a literal connection string. Anything else is treated as a name whose
            // connection string and provider are looked up through fun.
            if (sqlLinkStr.Contains(";"))
            {
                connectionString = sqlLinkStr;
                if (sqlDataBaseType == DataBaseType.SqlDataBaseType.Auto)
                {
                    // The Jet test runs first because Jet strings also contain "Data Source=" and
                    // would otherwise fall into the SQLite/MySql split.
                    if (connectionString.Contains("Microsoft.Jet.OLEDB"))
                    {
                        providerName = "System.Data.OleDb";
                        sqlDataBaseType = DataBaseType.SqlDataBaseType.Access;
                    }
                    else
                    {
                        if (connectionString.Contains("Data Source="))
                        {
                            // A "{app}" placeholder or a drive-style path means a local file, so
                            // SQLite is chosen; any other Data Source is assumed to be a MySql
                            // host.
                            if (connectionString.Contains("{app}") || connectionString.Contains(":/") || connectionString.Contains(":\\"))
                            {
                                providerName = "System.Data.SQLite";
                                sqlDataBaseType = DataBaseType.SqlDataBaseType.SqLite;
                            }
                            else
                            {
                                providerName = "MySql.Data.MySqlClient";
                                sqlDataBaseType = DataBaseType.SqlDataBaseType.MySql;
                            }
                        }
                        else
                        {
                            providerName = "System.Data.SqlClient";
                            sqlDataBaseType = DataBaseType.SqlDataBaseType.SqlServer;
                        }
                    }
                }
                else
                {
                    // With an explicit type, the enum member's name becomes the provider name.
                    // GetFactory below throws if that name is not a registered provider.
                    providerName = EnumHelper.GetEnumName<DataBaseType.SqlDataBaseType>(sqlDataBaseType);
                }
            }
            else
            {
                // In the lookup path the type only matters as the fallback when fun returns no
                // provider name; Auto then falls back to SqlServer's enum name.
                if (sqlDataBaseType == DataBaseType.SqlDataBaseType.Auto)
                {
                    sqlDataBaseType = DataBaseType.SqlDataBaseType.SqlServer;
                }
                connectionString = fun.GetConnectionstrings(sqlLinkStr);
                providerName = fun.GetProviderName(sqlLinkStr);
                if (string.IsNullOrEmpty(providerName))
                {
                    providerName = EnumHelper.GetEnumName<DataBaseType.SqlDataBaseType>(sqlDataBaseType);
                }
            }

            // The placeholder is replaced only after provider detection, so the SQLite test above
            // still sees "{app}". The result points at the application base directory.
            connectionString = connectionString.Replace("{app}", AppDomain.CurrentDomain.SetupInformation.ApplicationBase);
            // GetFactory throws for an unknown provider name, and nothing here catches it, so the
            // constructor fails instead of leaving the factory null.
            dbfactory = DbProviderFactories.GetFactory(providerName);
            IsMySql = providerName.Equals("MySql.Data.MySqlClient", StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// 创建数据库连接
        /// </summary>
        /// <returns></returns>
        public DbConnection CreateConnection()
        {
            
            try
            {
                DbConnection cnn = dbfactory.CreateConnection();
                cnn.ConnectionString = connectionString;

                return cnn;
            }
            catch (Exception e)
            {
                Error.Error.WriteError(e);
                return null;
            }
        }

        /// <summary>
        /// 创建Command对象
        /// </summary>
        /// <returns></returns>
        public DbCommand CreateCommand()
        {
            return dbfactory.CreateCommand();
        }

        /// <summary>
        /// 创建SQL命令
        /// </summary>
        /// <param name="sqls"></param>
        /// <returns></returns>
        public DbCommand CreateSqlsCommand(string sqls)
        {
            DbCommand cmd = CreateCommand();
            cmd.CommandText = sqls;
            cmd.CommandType = CommandType.Text;
            return cmd;
        }

        /// <summary>
        /// 创建执行存储过程
        /// </summary>
        /// <param name="proc"></param>
        /// <returns></returns>
        public DbCommand CreateProcCommand(string proc)
        {
            DbCommand cmd = CreateCommand();
            cmd.CommandText = proc;
            cmd.CommandType = CommandType.StoredProcedure;
            return cmd;
        }
        /// <summary>
        /// 创建参数对象
        /// </summary>
        /// <returns></returns>
        public DbParameter CreateParameter()
        {
            return dbfactory.CreateParameter();
        }
        private string ParNameOnMySql(string name)
        {
            if (IsMySql)
                name = name.Replace("@", "?");

            return name;
        }
        public DbParameter CreateParameter(string name, object value)
        {
            DbParameter par = CreateParameter();
            par.ParameterName = ParNameOnMySql(name);
            par.SourceColumnNullMapping = true;
            par.IsNullable = true;
            if (value == null)
            {
                par.Value = DBNull.Value;
            }
            else
            {
                par.Value = value;
            }
            par.Direction = ParameterDirection.Input;
            return par;
        }

        /// <summary>
        /// 获取Command参数
        /// </summary>
        /// <param name="name">参数名</param>
        /// <param name="value">参数值</param>
        /// <param name="dbType">参数类型</param>
        /// <returns></returns>
        public DbParameter CreateParameter(string name, object value, DbType dbType)
        {
            DbParameter par = CreateParameter();
            par.ParameterName = ParNameOnMySql(name);
            par.DbType = dbType;
            par.SourceColumnNullMapping = true;
            par.IsNullable = true;
            // For date types, an empty string is turned into null so it is stored as DBNull
            // instead of failing date conversion.
            if (dbType.Equals(DbType.DateTime) || dbType.Equals(DbType.DateTime2) || dbType.Equals(DbType.DateTimeOffset))
            {
                if (value != null && value.ToString() == "")
                {
                    value = null;
                }
            }
            if (value == null)
            {
                par.Value = DBNull.Value;
            }
            else if (providerName == "System.Data.SQLite" || IsMySql)
            {
                // Date values that fun.IsDate accepts are parsed with the current culture and
                // passed to SQLite as text in the sortable pattern yyyy-MM-ddTHH:mm:ss, to MySql
                // as a DateTime. Values it rejects pass through unchanged.
                if (dbType.Equals(DbType.DateTime) || dbType.Equals(DbType.DateTime2) || dbType.Equals(DbType.DateTimeOffset))
                {
                    if (fun.IsDate(value.ToString()))
                    {
                        par.Value = IsMySql ? (object)DateTime.Parse(value.ToString()) : DateTime.Parse(value.ToString()).ToString("s");
                    }
                    else
                    {
                        par.Value = value;
                    }
                }
                else
                {
                    par.Value = value;
                }
            }
            else
            {
                par.Value = value;
            }
            par.Direction = ParameterDirection.Input;
            return par;
        }

        /// <summary>
        /// 获取Command参数
        /// </summary>
        /// <param name="name">参数名</param>
        /// <param name="value">参数值</param>
        /// <param name="dbType">参数类型</param>
        /// <param name="size">长度</param>
        /// <returns></returns>
        public DbParameter CreateParameter(string name, object value, DbType dbType, int size)
        {
            DbParameter par = CreateParameter();
            par.ParameterName = ParNameOnMySql(name);
            par.DbType = dbType;
            if (value == null)
            {
                par.Value = DBNull.Value;
            }
            else
            {
                par.Value = value;
            }
            par.SourceColumnNullMapping = true;
            par.IsNullable = true;
            par.Size = size;
            par.Direction = ParameterDirection.Input;
            return par;
        }

        /// <summary>
        /// 获取Command参数
        /// </summary>
        /// <param name="name">参数名</param>
        /// <param name="value">参数值</param>
        /// <param name="dbType">参数类型</param>
        /// <param name="size">长度</param>
        /// <param name="Direction">方向</param>
        /// <returns></returns>
        public DbParameter CreateParameter(string name, object value, DbType dbType, int size, ParameterDirection Direction)
        {
            DbParameter par = CreateParameter();
            par.ParameterName = ParNameOnMySql(name);
            par.DbType = dbType;
            par.SourceColumnNullMapping = true;
            par.IsNullable = true;
            if (value == null)
            {
                par.Value = DBNull.Value;
            }
            else
            {
                par.Value = value;
            }
            par.Size = size;
            par.Direction = Direction;
            return par;
        }

        /// <summary>
        /// 返回DataSet
        /// </summary>
        /// <param name="cmd"></param>
        /// <returns></returns>
        public DataSet ExecuteDataSet(DbCommand cmd)
        {

            // The adapter comes from the same factory as the commands, so it matches the provider.
            // Only the adapter is disposed; the command and its connection stay with the caller.
            DbDataAdapter oda = dbfactory.CreateDataAdapter();

            oda.SelectCommand = cmd;
            DataSet ds = new DataSet();
            oda.Fill(ds);
            oda.Dispose();
            return ds;
        }

        /// <summary>
        /// 返回DataTable
        /// </summary>
        /// <param name="cmd"></param>
        /// <returns></returns>
        public DataTable ExecuteDataTable(DbCommand cmd)
        {
            DbDataAdapter oda = dbfactory.CreateDataAdapter();
            oda.SelectCommand = cmd;
            DataTable dt = new DataTable();
            oda.Fill(dt);
            oda.Dispose();
            return dt;
        }

        /// <summary>
        /// 返回DataReader
        /// </summary>
        /// <param name="cmd"></param>
        /// <returns></returns>
        public DbDataReader ExecuteReader(DbCommand cmd)
        {
            // The connection must already be open. Closing the returned reader also closes the
            // command's connection.
            return cmd.ExecuteReader(CommandBehavior.CloseConnection);
        }

        /// <summary>
        /// 执行命令并返回受影响行数
        /// </summary>
        /// <param name="cmd"></param>
        /// <returns></returns>
        public int ExecuteNonQuery(DbCommand cmd)
        {
            return cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// 执行ScalarCommand命令
        /// </summary>
        /// <param name="cmd"></param>
        /// <returns></returns>
        public object ExecuteScalar(DbCommand cmd)
        {
            return cmd.ExecuteScalar();
        }

        /// <summary>
        /// Any exception is caught and its message written to ErrMessage. Because get_id is
        /// assigned last, a failure at any step returns null.
        /// </summary>
        public object returnID(DbCommand cmd, ref string ErrMessage)
        {
            object get_id = null;
            try
            {
                DbTransaction trans = cmd.Connection.BeginTransaction(IsolationLevel.ReadCommitted);
                trans.Commit();
                cmd.ExecuteNonQuery();
                cmd.CommandText = "select @@identity as id";
                get_id = cmd.ExecuteScalar();
            }
            catch (Exception ex)
            {
                ErrMessage = ex.Message;
            }
            return get_id;
        }
    }
}
