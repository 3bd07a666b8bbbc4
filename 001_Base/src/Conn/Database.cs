using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Reflection;
using System.Text;
using Base.Conn.Attribute;
using Base.DataBase;
using Base.Fun;
using SqlDataBaseType = Base.DataBase.DataBaseType.SqlDataBaseType;

namespace Base.Conn
{

    /// <summary>
    /// Wraps one connection and, when built with sqlTransaction true, one transaction that every
    /// command joins until Close commits it. Not thread-safe: conn, sqlTran and ErrMessage
    /// are shared by every call on the instance.
    /// </summary>
    public class Database : IDisposable
    {

        #region 变量
        /// <summary>
        /// Supplies connections, commands, parameters and execution for the chosen provider.
        /// ModiySQL replaces it and Close sets it to null, so every method that reaches it needs it
        /// assigned at that moment.
        /// </summary>
        DbHelper dbHelper;

        /// <summary>
        /// The one connection shared by every command. Open replaces it whenever it is null or not
        /// open, and Close sets it back to null after closing it.
        /// </summary>
        private DbConnection conn = null;
        /// <summary>
        /// 有问题返回Err的字符信息
        /// </summary>
        public string ErrMessage = "";

        /// <summary>
        /// Set once in init from the WriteSqlError setting. When false, caught exceptions are kept
        /// only in ErrMessage and are not passed to Error.WriteError.
        /// </summary>
        private bool WriteError = true;
        /// <summary>
        /// Passed to every Error.WriteError call. It stays empty unless it is given to the
        /// four-argument constructor or set through SetWebPath.
        /// </summary>
        private string WebPath="";
        // SQL语句事物

        private bool _sqlTransaction;

        /// <summary>
        /// Begun lazily by OpenConn and ended only in Close. It is null while transactions are off
        /// or before the first command has run.
        /// </summary>
        private DbTransaction sqlTran = null;


        /// <summary>
        /// Swaps in a helper built only from the given string, through DbHelper's one-argument
        /// constructor, so the provider type passed at construction is not carried over. An open
        /// connection and its pending transaction stay in place until Open next finds the
        /// connection not open.
        /// </summary>
        public void ModiySQL(string str)
        {
            dbHelper = new DbHelper(str);
        }
        /// <summary>
        /// Reports the helper's SqlLinkStr as it was given. ViewSQLConnectionString reports the
        /// helper's ConnectionString, and GetSQL reports the resolved provider type.
        /// </summary>
        public string ViewSQL()
        {
            return dbHelper.SqlLinkStr;
        }
        public string ViewSQLConnectionString()
        {
            return dbHelper.ConnectionString;
        }
        /// <summary>
        /// CreateSql and GetNewID branch on this same value, so it decides whether bracket and
        /// parameter rewriting happens and which identity query is appended.
        /// </summary>
        public SqlDataBaseType GetSQL()
        {
            return dbHelper.ProviderName;
        }
        #endregion

        #region 构造父类

        /// <summary>
        /// 初始化一个new对象
        /// </summary>
        public Database()
        {
            // A call with no arguments binds to this constructor rather than to the bool overload
            // with its default. It passes an empty link string and the Auto provider type to
            // DbHelper, with no web path and no transaction.
            init("", SqlDataBaseType.Auto, "", false);
        }

        /// <summary>
        /// 初始化一个new对象
        /// </summary>
        public Database(bool sqlTransaction = false)
        {
            // This overload is reached only when a bool argument is written out, for example new
            // Database(true) to turn transactions on.
            init("", SqlDataBaseType.Auto, "", sqlTransaction);
        }

        /// <summary>
        /// 初始化一个new对象
        /// </summary>
        /// <param name="SqlLinkStr">🔗字符串</param>
        public Database(string SqlLinkStr, bool sqlTransaction = false)
        {
            init(SqlLinkStr, SqlDataBaseType.Auto, "", sqlTransaction);
        }

        /// <summary>
        /// 初始化一个new对象
        /// </summary>
        /// <param name="SqlLinkStr">🔗字符串</param>
        /// <param name="sqlDataBaseType">🔗数据库类型</param>
        public Database(string SqlLinkStr, SqlDataBaseType sqlDataBaseType, bool sqlTransaction = false)
        {
            init(SqlLinkStr, sqlDataBaseType, "", sqlTransaction);
        }

        /// <summary>
        /// 初始化一个new对象
        /// </summary>
        /// <param name="SqlLinkStr">🔗字符串</param>
        /// <param name="sqlDataBaseType">🔗数据库类型</param>
        public Database(string SqlLinkStr, SqlDataBaseType sqlDataBaseType, string WebPath, bool sqlTransaction = false)
        {
            // The only constructor that sets WebPath. The other constructors leave it empty until
            // SetWebPath is called.
            init(SqlLinkStr, sqlDataBaseType, WebPath, sqlTransaction);
        }

        /// <summary>
        /// Shared by all constructors. The WriteSqlError setting is read once here, so a later
        /// change to that setting does not affect an instance that already exists.
        /// </summary>
        private void init(string SqlLinkStr, SqlDataBaseType sqlDataBaseType,string WebPath, bool sqlTransaction = false)
        {
            _sqlTransaction = sqlTransaction;
            dbHelper = new DbHelper(SqlLinkStr, sqlDataBaseType);
            // Only the exact string "no" turns logging off. Any other value gives 1, which
            // Convert.ToBoolean turns into true.
            WriteError = Convert.ToBoolean(Fun.fun.getapp("WriteSqlError").Equals("no") ? 0 : 1);
            this.WebPath = WebPath;
        }

        /// <summary>
        /// 设定的WEB PHYSICALAPPLICATIONPATH
        /// </summary>
        /// <param name="WebPath"></param>
        public void SetWebPath(string WebPath)
        {
            // Affects only errors that are logged after this call.
            this.WebPath = WebPath;
        }

        private void OpenConn()
        {
            // The transaction is begun on the first command after the connection opens, whether
            // this call or the caller opened it, and again when the connection was replaced. A
            // connection that is already open keeps its existing transaction.
            Open();
            if (_sqlTransaction && (sqlTran == null || sqlTran.Connection != conn))
            {
                sqlTran = conn.BeginTransaction();
            }
        }

        /// <summary>
        /// 打开数据库
        /// </summary>
        /// <returns></returns>
        public bool Open()
        {
            bool ok = false;
            // A fresh connection is created whenever the current one is null or in any state other
            // than Open, such as Closed or Broken. The old object is replaced here, not closed.
            if (conn == null || conn.State != ConnectionState.Open)
            {
                conn = dbHelper.CreateConnection();
                conn.Open();
                ok = conn.State == ConnectionState.Open ? true : false;
            }
            // Returns true only when this call opened a connection. An already open connection
            // yields false, so the result is not a plain is-open check. OpenConn ignores the
            // result.
            return ok;
        }

        /// <summary>
        /// 关闭数据库
        /// </summary>
        /// <returns></returns>
        public bool Close()
        {
            // Returns true only when a pending transaction was committed. Without transactions, or
            // after a rollback, it returns false even though the connection is closed.
            bool ok = false;
            // ErrMessage is cleared after the commit check below, so an error left by the last
            // statement rolls the transaction back.
            // dbHelper is dropped on Close, so any query method called after Close or Dispose
            // fails with a null reference. The same happens after ModiySQL unless a new helper is
            // set first.
            dbHelper = null;
            if (conn != null)
            {
                // When the connection is in any state other than Open, neither it nor sqlTran is
                // touched, although dbHelper has already been dropped.
                if (conn.State == ConnectionState.Open)
                {
                    // When transactions are on, Close is the only place they are committed, so
                    // work done with sqlTransaction true is not durable until Close or Dispose
                    // runs. Stored procedure commands join the same transaction in CreateProc.
                    if (_sqlTransaction && sqlTran != null)
                    {
                        if (ErrMessage.Length > 0)
                            sqlTran.Rollback();
                        else
                        {
                            sqlTran.Commit();
                            ok = true;
                        }
                        sqlTran.Dispose();
                        // Clearing the field lets a later OpenConn start a new transaction, once
                        // ModiySQL has supplied a helper again.
                        sqlTran = null;
                    }
                    conn.Close();
                    conn = null;
                }
            }
            ErrMessage = "";
            return ok;
        }

        /// <summary>
        /// The explicit IDisposable implementation below forwards here, so a using block commits or
        /// rolls back exactly as Close does and returns Close's result.
        /// </summary>
        public bool Dispose()
        {
            return Close();
        }

        /// <summary>
        /// Explicit implementation, so a using statement can call Dispose without the bool result
        /// of the public method.
        /// </summary>
        void IDisposable.Dispose()
        {
            Dispose();
        }
        #endregion

        #region 基础类
        /// <summary>
        /// 执行SQL语句，返回所影响的行数
        /// </summary>
        /// <param name="sql">SQL语句</param>
        /// <param name="ps">可传入的参数</param>
        /// <returns></returns>
        public int RunSql(string sql, params DbParameter[] ps)
        {
            // Cleared before each statement so that it reflects only this call. Because Close
            // reads it to choose between commit and rollback, a successful call made after a
            // failed one erases the failure, and the transaction then commits.
            ErrMessage = "";
            int ok = 0;
            // CreateSql runs before the try block. A failure while opening the connection or
            // rewriting the text therefore propagates to the caller instead of landing in
            // ErrMessage.
            DbCommand cmd = CreateSql(ref sql, ps);
            try
            {
                // Holds the provider's affected-row count, and stays 0 when execution throws.
                ok = dbHelper.ExecuteNonQuery(cmd);
            }
            catch (Exception ex)
            {
                ErrMessage = ex.Message;
                if (WriteError)
                    Error.Error.WriteError(ex, WebPath);
            }
            finally
            {
                // Detaching the parameters lets the caller's DbParameter objects be added to
                // another command; many providers reject a parameter that still belongs to another
                // command's collection.
                clearParameters(cmd);
                cmd.Dispose();
            }
            return ok;
        }

        /// <summary>
        /// 执行SQL语句，返回所影响的行数
        /// </summary>
        /// <param name="sql">SQL语句</param>
        /// <param name="ps">可传入的参数>必须为List<DbParameter>型</param>
        /// <returns></returns>
        public int RunSql_List(string sql, List<DbParameter> ps)
        {
            // A null list becomes a null array, which CreateSql treats as no parameters. The other
            // _List wrappers in this class map a null list the same way.
            return RunSql(sql, ps == null ? null : ps.ToArray());
        }

        /// <summary>
        /// 执行存储过程,并返回DataTable数据集。
        /// </summary>
        /// <param name="procName">存储过程名</param>
        /// <returns>返回DataTable型数据集</returns>
        public DataTable RunProcToDataTable(string procName)
        {
            // The null literal binds to the params array itself, so ps arrives as null rather than
            // as an array holding one null.
            return RunProcToDataTable(procName, null);
        }

        /// <summary>
        /// 执行存储过程,并返回DataTable数据集。
        /// </summary>
        /// <param name="procName">存储过程名</param>
        /// <param name="ps">要传入的参数</param>
        /// <returns>返回DataTable型数据集</returns>
        public DataTable RunProcToDataTable(string procName, params DbParameter[] ps)
        {
            ErrMessage = "";
            DbCommand cmd = CreateProc(procName, ps);
            // Callers get an empty table rather than null when the procedure fails. Only
            // ErrMessage tells a failure apart from a result with no rows.
            DataTable dt = new DataTable();
            try
            {
                dt = dbHelper.ExecuteDataTable(cmd);
            }
            catch (Exception ex)
            {
                ErrMessage = ex.Message;
                if (WriteError)
                    Error.Error.WriteError(ex,WebPath);
            }
            finally
            {
                clearParameters(cmd);
                cmd.Dispose();
            }
            return dt;
        }

        /// <summary>
        /// 执行存储过程,并返回DataTable数据集。
        /// </summary>
        /// <param name="procName">存储过程名</param>
        /// <param name="ps">要传入的参数>必须为List<DbParameter>型</param>
        /// <returns>返回DataTable型数据集</returns>
        public DataTable RunProcToDataTable_List(string procName,List<DbParameter> ps)
        {
            return RunProcToDataTable(procName, ps == null ? null : ps.ToArray());
        }

        /// <summary>
        /// 执行存储过程
        /// </summary>
        /// <param name="procName">存储过程名</param>
        /// <param name="ps">要传入的参数</param>
        public void RunProc(string procName,params DbParameter[] ps)
        {
            // The affected-row count is discarded, so ErrMessage is the only sign of failure.
            ErrMessage = "";
            DbCommand cmd = CreateProc(procName, ps);
            try
            {
                dbHelper.ExecuteNonQuery(cmd);
            }
            catch (Exception ex)
            {
                ErrMessage = ex.Message;
                if (WriteError)
                    Error.Error.WriteError(ex, WebPath);
            }
            finally
            {
                clearParameters(cmd);
                cmd.Dispose();
            }
        }

        /// <summary>
        /// 执行存储过程
        /// </summary>
        /// <param name="procName">存储过程名</param>
        /// <param name="ps">要传入的参数>必须为List<DbParameter>型</param>
        public void RunProc_List(string procName, List<DbParameter> ps)
        {
            RunProc(procName, ps == null ? null : ps.ToArray());
        }

        /// <summary>
        /// 执行存储过程返回单一数据值
        /// </summary>
        /// <param name="procName">存储过程名</param>
        /// <returns>返回首行首列</returns>
        public object RunProcForObject(string procName)
        {
            return RunProcForObject(procName, null);
        }

        /// <summary>
        /// 执行存储过程返回单一数据值
        /// </summary>
        /// <param name="procName">存储过程名</param>
        /// <param name="ps">要传入的参数</param>
        /// <returns>返回首行首列</returns>
        public object RunProcForObject(string procName, params DbParameter[] ps)
        {
            ErrMessage = "";
            DbCommand cmd = CreateProc(procName, ps);
            // Stays null when the call fails. Unlike GetValue, this method returns the null as is
            // instead of turning it into an empty string.
            object rst = null;
            try
            {
                rst = dbHelper.ExecuteScalar(cmd);
            }
            catch (Exception ex)
            {
                ErrMessage = ex.Message;
                if (WriteError)
                    Error.Error.WriteError(ex, WebPath);
            }
            finally
            {
                clearParameters(cmd);
                cmd.Dispose();
            }
            return rst;
        }

        /// <summary>
        /// 执行存储过程返回单一数据值
        /// </summary>
        /// <param name="procName">存储过程名</param>
        /// <param name="ps">要传入的参数>必须为List<DbParameter>型</param>
        /// <returns>返回首行首列</returns>
        public object RunProcForObject_List(string procName, List<DbParameter> ps)
        {
            return RunProcForObject(procName, ps == null ? null : ps.ToArray());
        }

        /// <summary>
        /// 执行存储过程返回Reader状态
        /// </summary>
        /// <param name="procName">存储过程名</param>
        /// <returns>返回DbDataReader</returns>
        public DbDataReader RunProcToReader(string procName)
        {
            return RunProcToReader(procName, null);
        }

        /// <summary>
        /// 执行存储过程返回Reader状态
        /// </summary>
        /// <param name="procName">存储过程名</param>
        /// <param name="ps">要传入的参数</param>
        /// <returns>返回DbDataReader</returns>
        public DbDataReader RunProcToReader(string procName, params DbParameter[] ps)
        {
            ErrMessage = "";
            DbCommand cmd = CreateProc(procName, ps);
            // The reader is returned after its command has been disposed and its parameters
            // cleared. The shared connection stays open for the reader, so output parameter values
            // have to be read from the caller's own DbParameter objects.
            DbDataReader dr = null;

            try
            {
                dr = dbHelper.ExecuteReader(cmd);
            }
            catch (Exception ex)
            {
                ErrMessage = ex.Message;
                if (WriteError)
                    Error.Error.WriteError(ex, WebPath);
            }
            finally
            {
                clearParameters(cmd);
                cmd.Dispose();
            }
            return dr;
        }

        /// <summary>
        /// 执行存储过程返回Reader状态
        /// </summary>
        /// <param name="procName">存储过程名</param>
        /// <param name="ps">要传入的参数>必须为List<DbParameter>型</param>
        /// <returns>返回DbDataReader</returns>
        public DbDataReader RunProcToReader_List(string procName, List<DbParameter> ps)
        {
            return RunProcToReader(procName, ps == null ? null : ps.ToArray());
        }

        /// <summary>
        /// 生成DbCommand对象
        /// </summary>
        /// <param name="procName">存储过程名</param>
        /// <param name="ps">要传入的参数</param>
        /// <returns>返回DbCommand</returns>
        private DbCommand CreateProc(string procName, params DbParameter[] ps)
        {
            // Stored procedure commands are built with the connection and, with transactions on,
            // enlisted in the pending transaction.
            DbCommand cmd = dbHelper.CreateProcCommand(procName);
            // OpenConn has to run before the transaction check below, because it is what begins
            // sqlTran on the first command of a transactional instance.
            OpenConn();
            cmd.Connection = conn;
            // Makes the provider call procName by name instead of running it as SQL text.
            cmd.CommandType = CommandType.StoredProcedure;
            if (_sqlTransaction && sqlTran != null)
            {
                cmd.Transaction = sqlTran;
            }
            if (ps != null)
            {
                // The command's collection is emptied before the caller's parameters are added, so
                // only those parameters remain on it.
                clearParameters(cmd);
                cmd.Parameters.AddRange(ps);
            }
            return cmd;
        }

        /// <summary>
        /// 生成DbCommand对象
        /// </summary>
        /// <param name="sql">SQL语句</param>
        /// <param name="ps">要传入的参数</param>
        /// <returns>返回DbCommand</returns>
        private DbCommand CreateSql(ref string sqlStr, params DbParameter[] ps)
        {
            // The test looks for " top " in the lower-cased text, with a space on both sides.
            // "SELECT TOP 5" matches, but "top(5)", or TOP at the very start or after a line
            // break, does not. Difference.SelectTop receives the helper's provider name, or the
            // link string when that name is empty. Its result replaces the caller's sql through
            // the ref parameter, so the error log shows the rewritten text.
            if (sqlStr.ToLower().Contains(" top "))
                sqlStr = Difference.SelectTop(string.IsNullOrEmpty(dbHelper.getProviderName) ? dbHelper.SqlLinkStr : dbHelper.getProviderName, sqlStr);

            // For MySQL, the text outside string literals is rewritten: bracketed names become
            // backtick names and @ parameter markers become ? markers.
            if (dbHelper.ProviderName == SqlDataBaseType.MySql)
                {
                    // Splitting on single quotes puts the text outside string literals at the even
                    // indexes. For example, "select [a] from [t] where n='[x]'" splits into
                    // "select [a] from [t] where n=", "[x]" and "". Only the first and last pieces
                    // are rewritten, so the bracketed literal survives.
                    String[] aSql = sqlStr.Split(new char[] { '\'' });
                    for (int i = 0; i < aSql.Length; i++)
                    {
                        if (i % 2 == 0)
                        {
                            // Square-bracket identifiers become MySQL backtick identifiers, so
                            // [name] turns into `name`.
                            aSql[i] = aSql[i].Replace("[", "`").Replace("]", "`");
                            if (ps != null && ps.Length > 0)
                            {
                                // The part of each parameter name after its first character gets a
                                // ? prefix in place of @, so @id in the text turns into ?id. The
                                // parameter objects keep their own names. The loop stops early
                                // once the segment has no @ left.
                                foreach (DbParameter p in ps)
                                {
                                    if (!aSql[i].Contains("@")) break;
                                    aSql[i] = aSql[i].Replace("@" + p.ParameterName.Substring(1), "?" + p.ParameterName.Substring(1));
                                }
                            }
                        }
                    }
                    // Rejoining with the same quote character puts the untouched literals back in
                    // place.
                    sqlStr = string.Join("'", aSql);
                }     
            DbCommand cmd = dbHelper.CreateSqlsCommand(sqlStr);
            // OpenConn runs before the transaction check so that the first command of a
            // transactional instance is the one that begins sqlTran and is also enlisted in it.
            OpenConn();
            cmd.Connection = conn;
            cmd.CommandType = CommandType.Text;
            // SQL-text commands are enlisted in the pending transaction.
            if (_sqlTransaction && sqlTran != null)
            {
                cmd.Transaction = sqlTran;
            }
            if (ps != null)
            {
                clearParameters(cmd);
                cmd.Parameters.AddRange(ps);
            }
            return cmd;
        }

        /// <summary>
        /// Returns the first row of GetData's result, or null when the result has no rows.
        /// </summary>
        public DataRow GetRow(string sql, params DbParameter[] ps)
        {
            DataTable dt = GetData(sql, ps);
            // A failed query yields an empty table from GetData, so this method also returns null
            // in that case.
            if (dt != null && dt.Rows.Count > 0)
            {
                return GetData(sql, ps).Rows[0];
            }
            return null;

        }

        /// <summary>
        /// 执行SQL语句,并返回DataRow数据
        /// </summary>
        /// <param name="sql">SQL语句</param>
        /// <param name="ps">要传入的参数>必须为List<DbParameter>型</param>
        /// <returns>返回DataRow型数据集</returns>
        public DataRow GetRow_List(string sql, List<DbParameter> ps)
        {
            return GetRow(sql, ps == null ? null : ps.ToArray());
        }

        /// <summary>
        /// 插入一行数据，并返回新添加行的id值
        /// </summary>
        /// <param name="sql">自行生成的SQL语句</param>
        /// <returns>新添加行的id值</returns>
        public object GetNewID(string sql)
        {
            // The empty returnId sends the call down the identity-query path of the three-argument
            // overload.
            return GetNewID(sql, "", new DbParameter[0]);
        }

        /// <summary>
        /// 插入一行数据，并返回新添加行的id值
        /// </summary>
        /// <typeparam name="T">model类</typeparam>
        /// <param name="tableName">表名</param>
        /// <returns>新添加行的id值</returns>
        public object insert<T>(string tableName, T t) where T : new()
        {
            // The true argument is passed to Model.GetProperties. The dictionary it returns is
            // keyed by name and holds each property's value, dbType and faModel flags; the keys
            // serve as both column names and parameter names.
            Dictionary<string, ModelTypeValue> properties = Model.GetProperties<T>(t, true);
            if (properties != null && properties.Count > 0)
            {
                StringBuilder f = new StringBuilder();
                StringBuilder v = new StringBuilder();
                List<DbParameter> ps = new List<DbParameter>();
                string IdName = "";
                foreach (string name in properties.Keys)
                {
                    // A property marked both IsIndex and IsInsert supplies the caller's own key
                    // value, which GetNewID then returns instead of querying for the identity.
                    // When several properties match, the last one wins.
                    if (properties[name].faModel.IsIndex && properties[name].faModel.IsInsert)
                    {
                        IdName = properties[name].value.ToString();
                    }
                    if (!properties[name].faModel.IsExternal)
                    {
                        // A column is written when it is not external and not a nested model, and
                        // is either not the index or an index flagged IsInsert. An index without
                        // IsInsert is left out of the column list.
                        if (!properties[name].faModel.IsIndex || (properties[name].faModel.IsIndex && properties[name].faModel.IsInsert))
                        {
                            if (!properties[name].faModel.IsModel)
                            {
                                // Each name is bracketed in the column list and prefixed with @ in
                                // the value list. For example, properties Name and Age give
                                // "([Name],[Age])VALUES(@Name,@Age)", with one parameter for each.
                                f.Append("[" + name + "],");
                                v.Append("@" + name + ",");
                                ps.Add(CreateParameter("@" + name, properties[name].value, properties[name].dbType));
                            }
                        }
                    }
                }
                // Trim, then TrimStart and TrimEnd, strip any brackets the caller put on the table
                // name, so "[User]" and " User " both become [User]. Each list then loses its
                // trailing comma.
                string sql = "INSERT INTO [" + tableName.Trim().TrimStart('[').TrimEnd(']') + "](" + f.ToString().TrimEnd(',') + ")VALUES(" + v.ToString().TrimEnd(',') + ")";
                return GetNewID(sql, IdName, ps.ToArray());
            }
            // With no properties, an empty string is returned, the same value GetNewID gives on
            // failure.
            return "";
        }

        /// <summary>
        /// 根据主键值更新一行数据，并返回修改的记录行数量
        /// </summary>
        /// <typeparam name="T">model类</typeparam>
        /// <param name="tableName">表名</param>
        /// <returns>修改的记录行数量</returns>
        public int update<T>(string tableName, T t) where T : new()
        {
            // The properties are fetched with false here, unlike the true that insert passes.
            Dictionary<string, ModelTypeValue> properties = Model.GetProperties<T>(t, false);
            if (properties != null && properties.Count > 0)
            {
                StringBuilder setField = new StringBuilder();
                List<DbParameter> ps = new List<DbParameter>();
                string whereField = "";
                foreach (string name in properties.Keys)
                {
                    // The index column becomes the WHERE key and is kept out of SET. When several
                    // properties are marked IsIndex, the last one decides the key.
                    if (properties[name].faModel.IsIndex)
                    {
                        whereField = properties[name].faModel.FieldName;
                    }
                    else if (!properties[name].faModel.IsModel && !properties[name].faModel.IsExternal)
                    {
                        setField.Append("[" + name + "]=@" + name + ",");
                    }
                    // Every property gets a parameter, including nested-model and external ones
                    // that appear in neither SET nor WHERE, so the command can carry parameters
                    // that its text does not use.
                    ps.Add(CreateParameter("@" + name, properties[name].value, properties[name].dbType));
                }
                // Without an index property, the second branch builds the UPDATE with no WHERE
                // clause.
                if (whereField.Length > 0)
                {
                    string sql = "UPDATE [" + tableName.Trim().TrimStart('[').TrimEnd(']') + "] SET " + setField.ToString().TrimEnd(',') + " WHERE [" + whereField + "]=@" + whereField;
                    // GetRowCount returns the affected-row count, or 0 when the command failed.
                    return GetRowCount(sql, ps.ToArray());
                }
                else
                {
                    string sql = "UPDATE [" + tableName.Trim().TrimStart('[').TrimEnd(']') + "] SET " + setField.ToString().TrimEnd(',');
                    return GetRowCount(sql, ps.ToArray());
                }
            }
            return 0;
        }

        /// <summary>
        /// 根据 where 条件更新一行数据，并返回修改的记录行数量
        /// </summary>
        /// <typeparam name="T">model类</typeparam>
        /// <param name="tableName"></param>
        /// <param name="t"></param>
        /// <param name="where"></param>
        /// <param name="wPs"></param>
        /// <returns></returns>
        public int update<T>(string tableName, T t, string where, params DbParameter[] wPs) where T : new()
        {
            Dictionary<string, ModelTypeValue> properties = Model.GetProperties<T>(t, false);
            if (properties != null && properties.Count > 0)
            {
                StringBuilder setField = new StringBuilder();
                List<DbParameter> ps = new List<DbParameter>();
                Dictionary<string, string> wCol = new Dictionary<string, string>();
                // With no where-parameters, the params array is empty and wCol stays empty. An
                // explicit null for wPs would throw on this line.
                foreach (DbParameter p in wPs)
                {
                    // Keys are lower-cased parameter names without the '@' prefix, for example
                    // "id", so they match the bare property names checked below. Two
                    // where-parameters with the same lower-cased name throw here.
                    wCol.Add(p.ParameterName.ToLower().TrimStart('@'), "");
                }
                foreach (string name in properties.Keys)
                {
                    // The property name is lower-cased so it can match the keys. For example, a
                    // where-parameter named @ID removes property Id from both the SET list and the
                    // model's parameters, so the caller's value is the one sent.
                    if (!wCol.ContainsKey(name.ToLower()))
                    {
                        // Index, nested-model and external properties still get parameters on the
                        // next line, but they are never written into SET.
                        if (!properties[name].faModel.IsIndex && !properties[name].faModel.IsModel && !properties[name].faModel.IsExternal)
                            setField.Append("[" + name + "]=@" + name + ",");
                        ps.Add(CreateParameter("@" + name, properties[name].value, properties[name].dbType));
                    }
                }
                // The where-parameters are added after the model's parameters. Properties that
                // share their names were skipped above.
                foreach (DbParameter p in wPs)
                {
                    ps.Add(p);
                }
                // The where text is inserted verbatim after the WHERE keyword, so it has to refer
                // to parameters by the names used in wPs.
                string sql = "UPDATE [" + tableName.Trim().TrimStart('[').TrimEnd(']') + "] SET " + setField.ToString().TrimEnd(',') + " WHERE " + where;
                return GetRowCount(sql, ps.ToArray());
            }
            return 0;
        }

        /// <summary>
        /// 根据 where 条件更新一行数据，并返回修改的记录行数量
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="setField">要修改的字段</param>
        /// <param name="wPs">参数</param>
        /// <returns></returns>
        public int update(string tableName, string setField, params DbParameter[] wPs)
        {
            // No WHERE is added. Put the condition inside setField or use the four-argument
            // overload.
            return GetRowCount("UPDATE [" + tableName.Trim().TrimStart('[').TrimEnd(']') + "] SET " + setField, wPs);
        }

        /// <summary>
        /// 根据 where 条件更新一行数据，并返回修改的记录行数量
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="setField">要修改的字段</param>
        /// <param name="whereStr">where条件</param>
        /// <param name="wPs">参数</param>
        /// <returns></returns>
        public int update(string tableName, string setField, string whereStr, params DbParameter[] wPs)
        {
            // setField and whereStr are inserted exactly as written. Values belong in wPs,
            // referenced by name from either string.
            string sql = "UPDATE [" + tableName.Trim().TrimStart('[').TrimEnd(']') + "] SET " + setField + " WHERE " + whereStr;
            return GetRowCount(sql, wPs);
        }

        /// <summary>
        /// 删除当前表的所有数据
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <returns>执行成功-返回具体删除的行数;执行失败-返回0</returns>
        public int delete(string tableName)
        {
            // The empty where string makes the two-argument delete leave out the WHERE clause, so
            // every row is deleted.
            return delete(tableName, "", new DbParameter[0]);
        }

        /// <summary>
        /// 根据where条件删除
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="whereStr">where条件</param>
        /// <param name="wPs">参数</param>
        /// <returns>执行成功-返回具体删除的行数;执行失败-返回0</returns>
        public int delete(string tableName, string whereStr, params DbParameter[] wPs)
        {
            // A null or empty whereStr drops the WHERE keyword entirely, whereas the update
            // overloads always write it.
            string sql = "DELETE FROM [" + tableName.Trim().TrimStart('[').TrimEnd(']') + "]" + (!string.IsNullOrEmpty(whereStr) ? " WHERE " + whereStr : "");
            return GetRowCount(sql, wPs);
        }

        /// <summary>
        /// 根据 id 查询一条记录，返回 model对象，读取不出来返回{}
        /// </summary>
        /// <typeparam name="T">model类</typeparam>
        /// <param name="tableName">表名</param>
        /// <returns></returns>
        public T select<T>(string tableName) where T : new()
        {
            // An empty idValue takes the branch with no condition, so the result is whichever row
            // the query returns first, with no ordering applied.
            return select<T>(tableName, "");
        }

        /// <summary>
        /// 根据 id 查询一条记录，返回 model对象，读取不出来返回{}
        /// </summary>
        /// <typeparam name="T">model类</typeparam>
        /// <param name="tableName">表名</param>
        /// <param name="idValue">where条件的id值</param>
        /// <returns></returns>
        public T select<T>(string tableName, string idValue) where T : new()
        {
            // GetIndexIdName supplies the key column, which is used both as the bracketed name and
            // as the parameter name, for example "[Id]=@Id".
            string idName = Model.GetIndexIdName<T>();
            if (!String.IsNullOrEmpty(idValue))
            {
                // The parameter is sent as Int32 when fun.IsNumeric accepts idValue, and as String
                // otherwise.
                return selectWhere<T>(tableName, string.Format("[{0}]=@{0}", idName), CreateParameter(string.Format("@{0}", idName), idValue, ((fun.IsNumeric(idValue) ? DbType.Int32 : DbType.String))));
            }
            else
            {
                return selectWhere<T>(tableName, "");
            }
        }

        /// <summary>
        /// 查询所有记录，返回List<model>对象
        /// </summary>
        /// <typeparam name="T">model类</typeparam>
        /// <param name="tableName">表名</param>
        /// <returns></returns>
        public List<T> selectList<T>(string tableName) where T : new()
        {
            return selectListWhere<T>(tableName, "");
        }

        /// <summary>
        /// 根据 id 查询记录，返回List<model>对象
        /// </summary>
        /// <typeparam name="T">model类</typeparam>
        /// <param name="tableName">表名</param>
        /// <param name="idValue">where条件的id值</param>
        /// <returns></returns>
        public List<T> selectList<T>(string tableName, string idValue) where T : new()
        {
            string idName = Model.GetIndexIdName<T>();
            // When fun.IsNumericArray accepts the value and it contains a comma, the text goes
            // straight into the IN list with no parameters; for example "1,2,3" would give "[Id]
            // in (1,2,3)". A single accepted value goes through an Int32 parameter.
            if (fun.IsNumericArray(idValue))
            {//是数字时
                if (idValue.Contains(","))
                    //是数组时加IN语句
                    return selectListWhere<T>(tableName, string.Format("[{0}] in ({1})", idName, idValue));
                else
                    return selectListWhere<T>(tableName, string.Format("[{0}]=@{0}", idName), CreateParameter(string.Format("@{0}", idName), idValue, DbType.Int32));
            }
            else
            {
                if (idValue.Contains(","))
                {
                    // Other comma lists lose their single quotes and are split. Each item gets its
                    // own String parameter named after the key and its position; for example
                    // "a,'b'" becomes "[Id] in(@Id_0,@Id_1)" with the values "a" and "b". Spaces
                    // next to the commas stay in the values.
                    string[] ids = idValue.Replace("'", "").Split(new char[] { ',' });
                    string[] names = new string[ids.Length];
                    List<DbParameter> inPs = new List<DbParameter>();
                    for (int i = 0; i < ids.Length; i++)
                    {
                        names[i] = string.Format("@{0}_{1}", idName, i);
                        inPs.Add(CreateParameter(names[i], ids[i], DbType.String));
                    }
                    return selectListWhere<T>(tableName, string.Format("[{0}] in({1})", idName, string.Join(",", names)), inPs.ToArray());
                }
                else
                    return selectListWhere<T>(tableName, string.Format("[{0}]=@{0}", idName), CreateParameter(string.Format("@{0}", idName), idValue, DbType.String));
            }
        }

        /// <summary>
        /// 根据条件查询1条记录，返回 model对象，读取不出来返回{}
        /// </summary>
        /// <typeparam name="T">model类</typeparam>
        /// <param name="tableName">表名</param>
        /// <param name="whereStr">查询条件，不带 Where关键字，也不用强制加 prefix</param>
        /// <param name="ps">对应参数</param>
        /// <returns></returns>
        public T selectWhere<T>(string tableName, string whereStr, params DbParameter[] ps) where T : new()
        {
            // The empty orderStr forwards this overload, which is not marked obsolete, through the
            // two overloads that are.
            return selectWhere<T>(tableName, whereStr, "", ps);
        }

        /// <summary>
        /// 根据条件查询1条记录，返回 model对象，读取不出来返回{}
        /// </summary>
        /// <typeparam name="T">model类</typeparam>
        /// <param name="tableName">表名</param>
        /// <param name="whereStr">查询条件，不带 Where关键字，也不用强制加 prefix</param>
        /// <param name="orderStr">排序，带 Order By 关键字，也不用强制加 prefix</param>
        /// <returns></returns>
        [Obsolete]
        public T selectWhere<T>(string tableName, string whereStr, string orderStr, params DbParameter[] ps) where T : new()
        {
            return selectWhere<T>(tableName, whereStr, orderStr, "", ps);
        }

        /// <summary>
        /// 根据条件查询1条记录，返回 model对象，读取不出来返回{}
        /// </summary>
        /// <typeparam name="T">model类</typeparam>
        /// <param name="tableName">表名</param>
        /// <param name="whereStr">查询条件，不带 Where关键字，也不用强制加 prefix</param>
        /// <param name="orderStr">排序，带 Order By 关键字，也不用强制加 prefix</param>
        /// <param name="prefix">查询字段前的前缀，不带有[]方框号，有些如连接查询时，有可能出现重复字段，所以需要指定表名或命别名，如：A.id，系统会自动在字段前加一个英文句号(.)</param>
        /// <returns></returns>
        [Obsolete]
        public T selectWhere<T>(string tableName, string whereStr, string orderStr, string prefix, params DbParameter[] ps) where T : new()
        {
            List<string> properties = Model.GetProperties<T>();
            if (properties != null && properties.Count > 0)
            {
                // The prefix is placed before every bracketed column, so prefix "A." with columns
                // Id and Name gives "A.[Id],A.[Name]"; the code adds no dot of its own. The " top
                // 1 " text also sends the statement through CreateSql's TOP handling.
                string sql = "Select top 1 " + prefix + "[" + string.Join("]," + prefix + "[", properties.ToArray()) + "] From [" + tableName.Trim().TrimStart('[').TrimEnd(']') + "]" + (!string.IsNullOrEmpty(whereStr) ? " WHERE " + whereStr : "") + (string.IsNullOrEmpty(orderStr) ? "" : " " + orderStr);
                // GetModel returns a new T with default values when no row matches or the query
                // fails.
                return GetModel<T>(sql, ps);
            }
            // default(T) is null for reference types, so callers get null only when T has no
            // properties, not when no row matches.
            return default(T);
        }

        public DataTable selectDataTableWhere<T>(string tableName) where T : new()
        {
            // A topNum of 0 means no TOP clause. The chain ends in the five-argument overload with
            // an empty prefix and no parameters.
            return selectDataTableWhere<T>(tableName, 0);
        }

        public DataTable selectDataTableWhere<T>(string tableName, int topNum) where T : new()
        {
            return selectDataTableWhere<T>(tableName, topNum, "");
        }

        public DataTable selectDataTableWhere<T>(string tableName, int topNum, string whereStr) where T : new()
        {
            return selectDataTableWhere<T>(tableName, topNum, whereStr, "");
        }

        public DataTable selectDataTableWhere<T>(string tableName, int topNum, string whereStr, string orderStr) where T : new()
        {
            return selectDataTableWhere<T>(tableName, topNum, whereStr, orderStr, "");
        }

        public DataTable selectDataTableWhere<T>(string tableName, int topNum, string whereStr, string orderStr, string prefix, params DbParameter[] ps) where T : new()
        {
            List<string> properties = Model.GetProperties<T>();
            if (properties != null && properties.Count > 0)
            {
                // A topNum above zero adds "top n " and sends the statement through CreateSql's
                // TOP handling, while zero or a negative value leaves it out. For example, topNum
                // 10 with columns Id and Name on table T gives "Select top 10 [Id],[Name] From
                // [T]".
                string sql = "Select " + (topNum > 0 ? "top " + topNum + " " : "") + prefix + "[" + string.Join("]," + prefix + "[", properties.ToArray()) + "] From [" + tableName.Trim().TrimStart('[').TrimEnd(']') + "]" + (!string.IsNullOrEmpty(whereStr) ? " WHERE " + whereStr : "") + (string.IsNullOrEmpty(orderStr) ? "" : " " + orderStr);
                return GetData(sql, ps);
            }
            // Returns an empty table, not null, when T yields no properties.
            return new DataTable();
        }

        /// <summary>
        /// 根据条件查询一组记录，返回List<model>对象。
        /// </summary>
        /// <typeparam name="T">model类</typeparam>
        /// <param name="tableName">表名</param>
        /// <param name="whereStr">查询条件，不带 Where关键字，也不用强制加 prefix</param>
        /// <param name="ps">对应参数</param>
        /// <returns></returns>
        public List<T> selectListWhere<T>(string tableName, string whereStr, params DbParameter[] ps) where T : new()
        {
            return selectListWhere<T>(tableName, whereStr, "", "", ps);
        }

        /// <summary>
        /// 根据条件查询一组记录，返回List<model>对象。
        /// </summary>
        /// <typeparam name="T">model类</typeparam>
        /// <param name="tableName">表名</param>
        /// <param name="whereStr">查询条件，不带 Where关键字，也不用强制加 prefix</param>
        /// <param name="orderStr">排序，带 Order By 关键字，也不用强制加 prefix</param>
        /// <returns></returns>
        public List<T> selectListWhere<T>(string tableName, string whereStr, string orderStr, params DbParameter[] ps) where T : new()
        {
            return selectListWhere<T>(tableName, whereStr, orderStr, "", ps);
        }

        /// <summary>
        /// 根据条件查询一组记录，返回List<model>对象。
        /// </summary>
        /// <typeparam name="T">model类</typeparam>
        /// <param name="tableName">表名</param>
        /// <param name="whereStr">查询条件，不带 Where关键字，也不用强制加 prefix</param>
        /// <param name="orderStr">排序，带 Order By 关键字，也不用强制加 prefix</param>
        /// <param name="num">最多显示的条数</param>
        /// <returns></returns>
        public List<T> selectListWhere<T>(string tableName, string whereStr, string orderStr, string num, params DbParameter[] ps) where T : new()
        {
            return selectListWhere<T>(tableName, whereStr, orderStr, num, "", ps);
        }

        /// <summary>
        /// 根据条件查询一组记录，返回List<model>对象。
        /// </summary>
        /// <typeparam name="T">model类</typeparam>
        /// <param name="tableName">表名</param>
        /// <param name="whereStr">查询条件，不带 Where关键字，也不用强制加 prefix</param>
        /// <param name="orderStr">排序，带 Order By 关键字，也不用强制加 prefix</param>
        /// <param name="num">最多显示的条数</param>
        /// <param name="prefix">查询字段前的前缀，不带有[]方框号，有些如连接查询时，有可能出现重复字段，所以需要指定表名或命别名，如：A.id，系统会自动在字段前加一个英文句号(.)</param>
        /// <returns></returns>
        public List<T> selectListWhere<T>(string tableName, string whereStr, string orderStr, string num, string prefix, params DbParameter[] ps) where T : new()
        {
            List<string> properties = Model.GetProperties<T>();
            if (properties != null && properties.Count > 0)
            {
                string sql = "";
                // num is copied verbatim after "top ". A null or empty num selects the second
                // statement, which has no TOP clause.
                if (!string.IsNullOrEmpty(num))
                    sql = "Select top " + num + " " + prefix + "[" + string.Join("]," + prefix + "[", properties.ToArray()) + "] From [" + tableName.TrimStart('[').TrimEnd(']') + "]" + (!string.IsNullOrEmpty(whereStr) ? " WHERE " + whereStr : "") + (!string.IsNullOrEmpty(orderStr) ? " " + orderStr : "");
                else
                    sql = "Select " + prefix + "[" + string.Join("]," + prefix + "[", properties.ToArray()) + "] From [" + tableName.TrimStart('[').TrimEnd(']') + "]" + (!string.IsNullOrEmpty(whereStr) ? " WHERE " + whereStr : "") + (!string.IsNullOrEmpty(orderStr) ? " " + orderStr : "");
                // GetModelList maps each row through DataTable2Model, and a failed query gives an
                // empty list.
                return GetModelList<T>(sql, ps);
            }
            return new List<T>();
        }

        /// <summary>
        /// 插入一行数据，并返回新添加行的id值
        /// </summary>
        /// <param name="sql">自行生成的SQL语句</param>
        /// <param name="ps">要传入的参数</param>
        /// <returns>新添加行的id值，如果失败返回"" 建议返回object</returns>
        public object GetNewID(string sql, params DbParameter[] ps)
        {
            return GetNewID(sql, "", ps);
        }

        /// <summary>
        /// 插入一行数据，并返回新添加行的id值
        /// </summary>
        /// <param name="sql">自行生成的SQL语句</param>
        /// <param name="ps">要传入的参数>必须为List<DbParameter>型</param>
        /// <returns>新添加行的id值，如果失败返回""/建议返回Object</returns>
        public object GetNewID_List(string sql, List<DbParameter> ps)
        {
            return GetNewID(sql, ps == null ? null : ps.ToArray());
        }

        /// <summary>
        /// 插入一行数据，并返回新添加行的id值
        /// </summary>
        /// <param name="sql">自行生成的SQL语句</param>
        /// <param name="returnId">返回的ID值</param>
        /// <param name="ps">要传入的参数</param>
        /// <returns>新添加行的id值,如果添加失败,返回值为"" 建议返回Object</returns>
        public object GetNewID(string sql, string returnId, params DbParameter[] ps)
        {
            // cmd stays null when CreateSql throws, which is why the finally block checks it.
            // Unlike RunSql, CreateSql runs inside the try here, so errors from opening the
            // connection are caught and logged too. ErrMessage is not cleared on entry, so an
            // earlier message remains unless this call fails or returnID changes it.
            DbCommand cmd = null;
            object obj = null;
            try
            {
                // With no returnId, the insert is followed by a query for the new identity in the
                // same batch: SCOPE_IDENTITY for SQL Server, last_insert_rowid for SQLite,
                // LAST_INSERT_ID for MySQL (@@IDENTITY there would be rewritten by a parameter named
                // @ID, as @ID becomes ?ID). All three rely on the batch running on one connection.
                // With a returnId, the caller's value is returned only if at least one row was
                // inserted.
                switch (dbHelper.ProviderName)
                {
                    case SqlDataBaseType.SqlServer:
                        if (string.IsNullOrEmpty(returnId))
                        {
                            // The appended select runs in the same batch as the insert.
                            // ExecuteScalar returns its single value, which SQL Server returns as
                            // a numeric type, so it reaches .NET as a decimal.
                            sql += ";select SCOPE_IDENTITY();";
                            cmd = CreateSql(ref sql, ps);
                            obj = dbHelper.ExecuteScalar(cmd);
                        }
                        else
                        {
                            cmd = CreateSql(ref sql, ps);
                            if (dbHelper.ExecuteNonQuery(cmd) > 0)
                            {
                                obj = returnId;
                            }
                        }
                        break;
                    case SqlDataBaseType.SqLite:
                        if (string.IsNullOrEmpty(returnId))
                        {
                            sql += ";select last_insert_rowid();";
                            cmd = CreateSql(ref sql, ps);
                            obj = dbHelper.ExecuteScalar(cmd);
                        }
                        else
                        {
                            cmd = CreateSql(ref sql, ps);
                            if (dbHelper.ExecuteNonQuery(cmd) > 0)
                            {
                                obj = returnId;
                            }
                        }
                        break;
                    // The appended LAST_INSERT_ID query passes through CreateSql's MySQL rewriting
                    // together with the insert, and it contains no brackets or @ for that
                    // rewriting to change.
                    case SqlDataBaseType.MySql:
                        if (string.IsNullOrEmpty(returnId))
                        {
                            sql += ";select LAST_INSERT_ID();";
                            cmd = CreateSql(ref sql, ps);
                            obj = dbHelper.ExecuteScalar(cmd);
                        }
                        else
                        {
                            cmd = CreateSql(ref sql, ps);
                            if (dbHelper.ExecuteNonQuery(cmd) > 0)
                            {
                                obj = returnId;
                            }
                        }
                        break;
                    default:
                        cmd = CreateSql(ref sql, ps);
                        // Other providers leave the identity lookup to dbHelper.returnID, which
                        // receives ErrMessage by reference. returnId is not used on this path.
                        obj = dbHelper.returnID(cmd, ref ErrMessage);
                        break;
                }
            }
            catch (Exception ex)
            {
                ErrMessage = ex.Message;
                if (WriteError)
                {
                    // sql holds the text after any CreateSql rewrite, including the appended
                    // identity query. ErrMessageAdd logs it with each parameter's name and value,
                    // and the exception itself follows.
                    Error.Error.WriteError(ErrMessageAdd(sql, ps), WebPath);
                    Error.Error.WriteError(ex, WebPath);
                }
            }
            finally
            {
                if (cmd != null)
                {
                    clearParameters(cmd);
                    cmd.Dispose();
                }
            }
            // A null result, whether from a failure, an empty scalar, or a zero-row insert with
            // returnId, is turned into an empty string, so callers test for "" rather than null.
            return (obj != null) ? obj : "";
        }

        /// <summary>
        /// 执行SQL语句，返回是否成功
        /// </summary>
        /// <param name="sql">SQL语句</param>
        /// <param name="ps">要传入的参数</param>
        /// <returns></returns>
        public bool ExeSql(string sql, params DbParameter[] ps)
        {
            ErrMessage = "";
            bool ok = false;
            DbCommand cmd = CreateSql(ref sql, ps);
            try
            {
                dbHelper.ExecuteNonQuery(cmd);
                // Reached whenever the command ran without throwing, even if no rows were touched.
                ok = true;
            }
            catch (Exception ex)
            {
                ErrMessage = ex.Message;
                if (WriteError)
                {
                    Error.Error.WriteError(ErrMessageAdd(sql, ps), WebPath);
                    Error.Error.WriteError(ex, WebPath);
                }
            }
            finally
            {
                clearParameters(cmd);
                cmd.Dispose();
            }
            return ok;
        }

        /// <summary>
        /// 执行SQL语句，返回是否成功
        /// </summary>
        /// <param name="sql">SQL语句</param>
        /// <param name="ps">要传入的参数>必须为List<DbParameter>型</param>
        /// <returns></returns>
        public bool ExeSql_List(string sql, List<DbParameter> ps)
        {
            return ExeSql(sql, ps == null ? null : ps.ToArray());
        }

        /// <summary>
        /// 执行SQL语句,并返回DataTable数据集。
        /// </summary>
        /// <param name="sql">SQL语句</param>
        /// <returns>返回DataTable型数据集</returns>
        public DataTable GetData(string sql)
        {
            return GetData(sql, null);
        }

        /// <summary>
        /// 执行SQL语句,并返回DataTable数据集。
        /// </summary>
        /// <param name="sql">SQL语句</param>
        /// <param name="ps">要传入的参数</param>
        /// <returns>返回DataTable型数据集</returns>
        public DataTable GetData(string sql, params DbParameter[] ps)
        {
            // ErrMessage is not cleared here, unlike in the other executors, so an earlier error
            // is still there after this query succeeds. GetRow, GetModel, GetModelList and the
            // select methods all inherit this.
            DbCommand cmd = CreateSql(ref sql, ps);
            DataTable dt = new DataTable();
            try
            {
                dt = dbHelper.ExecuteDataTable(cmd);
            }
            catch (Exception ex)
            {
                // The SQL text is appended straight after the exception message, with no
                // separator.
                ErrMessage = ex.Message + sql;
                if (WriteError)
                {
                    Error.Error.WriteError(ErrMessageAdd(sql, ps), WebPath);
                    Error.Error.WriteError(ex, WebPath);
                }
            }
            finally
            {
                clearParameters(cmd);
                cmd.Dispose();
            }
            return dt;
        }

        /// <summary>
        /// Called in every finally block and before parameters are added. Exceptions from Clear are
        /// swallowed, so this cleanup cannot replace an error that is already being handled.
        /// </summary>
        private void clearParameters(DbCommand cmd)
        {
            try
            {
                if (cmd != null && cmd.Parameters != null)
                {
                    cmd.Parameters.Clear();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 执行SQL语句,并返回DataTable数据集。
        /// </summary>
        /// <param name="sql">SQL语句</param>
        /// <param name="ps">要传入的参数>必须为List<DbParameter>型</param>
        /// <returns>返回DataTable型数据集</returns>
        public DataTable GetData_List(string sql, List<DbParameter> ps)
        {
            return GetData(sql, ps == null ? null : ps.ToArray());
        }

        /// <summary>
        /// 查询 返回List<Model>
        /// </summary>
        /// <typeparam name="T">model类</typeparam>
        /// <param name="sql">SQL语句</param>
        /// <returns></returns>
        public List<T> GetModelList<T>(string sql) where T : new()
        {
            // A typed null list selects the List overload, which maps it to a null array. A bare
            // null literal would be ambiguous between the array overload and the list overload.
            List<DbParameter> ps = null;
            return GetModelList<T>(sql, ps);
        }

        /// <summary>
        /// 查询 返回List<Model>
        /// </summary>
        /// <typeparam name="T">model类</typeparam>
        /// <param name="sql">SQL语句</param>
        /// <param name="ps">参数</param>
        /// <returns></returns>
        public List<T> GetModelList<T>(string sql, params DbParameter[] ps) where T : new()
        {
            DataTable dt = GetData(sql, ps);
            List<T> list = DataTable2Model<T>(dt);
            // DataTable2Model has already copied the values onto new objects, so the table can be
            // disposed before the list is returned.
            dt.Dispose();
            return list;
        }

        /// <summary>
        /// 查询 返回List<Model>
        /// </summary>
        /// <typeparam name="T">model类</typeparam>
        /// <param name="sql">SQL语句</param>
        /// <param name="ps">参数</param>
        /// <returns></returns>
        public List<T> GetModelList<T>(string sql, List<DbParameter> ps) where T : new()
        {
            return GetModelList<T>(sql, ps == null ? null : ps.ToArray());
        }

        /// <summary>
        /// 查询 返回 Model对象,没有返回{}
        /// </summary>
        /// <typeparam name="T">model类</typeparam>
        /// <param name="sql">SQL语句</param>
        /// <returns></returns>
        public T GetModel<T>(string sql) where T : new()
        {
            List<DbParameter> ps = null;
            return GetModel<T>(sql, ps);
        }

        /// <summary>
        /// 查询 返回 Model对象,没有返回{}
        /// </summary>
        /// <typeparam name="T">model类</typeparam>
        /// <param name="sql">SQL语句</param>
        /// <param name="ps">参数</param>
        /// <returns></returns>
        public T GetModel<T>(string sql, params DbParameter[] ps) where T : new()
        {
            DataTable dt = GetData(sql, ps);
            // A new T is created even when rows exist and is then replaced, so an empty or failed
            // result gives an instance with default property values, never null.
            T t = new T();
            if (dt.Rows.Count > 0)
            {
                t = DataRow2Model<T>(dt.Rows[0]);
            }
            dt.Dispose();
            return t;
        }

        /// <summary>
        /// 查询 返回 Model对象,没有返回{}
        /// </summary>
        /// <typeparam name="T">model类</typeparam>
        /// <param name="sql">SQL语句</param>
        /// <param name="ps">参数</param>
        /// <returns></returns>
        public T GetModel<T>(string sql, List<DbParameter> ps) where T : new()
        {
            return GetModel<T>(sql, ps == null ? null : ps.ToArray());
        }

        /// <summary>
        /// 执行SQL语句,并返回sqlDataReader数据集
        /// </summary>
        /// <param name="sql">SQL语句</param>
        /// <returns>返回SqlDataReader型数据集</returns>
        public IDataReader GetDr(string sql)
        {
            return GetDr(sql, null);
        }

        /// <summary>
        /// 执行SQL语句,并返回sqlDataReader数据集
        /// </summary>
        /// <param name="sql">SQL语句</param>
        /// <param name="ps">参数</param>
        /// <returns>返回SqlDataReader型数据集</returns>
        public IDataReader GetDr(string sql, params DbParameter[] ps)
        {
            ErrMessage = "";
            DbCommand cmd = CreateSql(ref sql, ps);
            // Stays null on failure. Unlike ExecuteReader below, a failure here leaves the shared
            // connection open.
            IDataReader dr = null;
            try
            {
                dr = dbHelper.ExecuteReader(cmd);
            }
            catch (Exception ex)
            {
                ErrMessage = ex.Message;
                if (WriteError)
                    Error.Error.WriteError(ex, WebPath);
            }
            finally
            {
                clearParameters(cmd);
                cmd.Dispose();
            }
            return dr;
        }

        /// <summary>
        /// 执行SQL语句,并返回sqlDataReader数据集
        /// </summary>
        /// <param name="sql">SQL语句</param>
        /// <param name="ps">参数>必须为List<DbParameter>型</param>
        /// <returns>返回SqlDataReader型数据集</returns>
        public IDataReader GetDr_List(string sql, List<DbParameter> ps)
        {
            return GetDr(sql, ps == null ? null : ps.ToArray());
        }

        /// <summary>
        /// 执行SQL语句,返回首行首列
        /// </summary>
        /// <param name="sql">SQL语句</param>
        /// <returns>返回首行首列</returns>
        public object GetValue(string sql)
        {
            return GetValue(sql, null);
        }

        /// <summary>
        /// 执行SQL语句,返回首行首列
        /// </summary>
        /// <param name="sql">SQL语句</param>
        /// <param name="ps">要传入的参数</param>
        /// <returns>返回首行首列 建议返回Object</returns>
        public object GetValue(string sql, params DbParameter[] ps)
        {
            ErrMessage = "";
            object rst = null;
            DbCommand cmd = CreateSql(ref sql, ps);
            try
            {
                rst = dbHelper.ExecuteScalar(cmd);
            }
            catch (Exception ex)
            {
                ErrMessage = ex.Message;
                if (WriteError)
                {
                    Error.Error.WriteError(ErrMessageAdd(sql, ps), WebPath);
                    Error.Error.WriteError(ex, WebPath);
                }
            }
            finally
            {
                clearParameters(cmd);
                cmd.Dispose();
            }
            // A null result becomes an empty string, so a failed query and an empty text value
            // look alike; ErrMessage tells them apart.
            return (rst != null) ? rst : "";
        }

        /// <summary>
        /// 执行SQL语句,返回首行首列
        /// </summary>
        /// <param name="sql">SQL语句</param>
        /// <param name="ps">要传入的参数>必须为List<DbParameter>型</param>
        /// <returns>返回首行首列 建议返回Object</returns>
        public object GetValue_List(string sql, List<DbParameter> ps)
        {
            return GetValue(sql, ps == null ? null : ps.ToArray());
        }

        /// <summary>
        /// 执行SQL语句,返回所影响的行数
        /// </summary>
        /// <param name="sql">SQL语句</param>
        /// <returns>返回所影响的行数</returns>
        public int GetRowCount(string sql)
        {
            return GetRowCount(sql, null);
        }

        /// <summary>
        /// 执行SQL语句,返回所影响的行数
        /// </summary>
        /// <param name="sql">SQL语句</param>
        /// <param name="ps">要传入的参数</param>
        /// <returns>返回所影响的行数</returns>
        public int GetRowCount(string sql, params DbParameter[] ps)
        {
            // Every update and delete overload in this class returns through this method, so each
            // of them clears ErrMessage before running.
            ErrMessage = "";
            DbCommand cmd = CreateSql(ref sql, ps);
            int ok = 0;
            try
            {
                ok = dbHelper.ExecuteNonQuery(cmd);
            }
            catch (Exception ex)
            {
                ErrMessage = ex.Message;
                if (WriteError)
                {
                    Error.Error.WriteError(ErrMessageAdd(sql, ps), WebPath);
                    Error.Error.WriteError(ex, WebPath);
                }
            }
            finally
            {
                clearParameters(cmd);
                cmd.Dispose();
            }
            return ok;
        }

        /// <summary>
        /// 执行SQL语句,返回所影响的行数
        /// </summary>
        /// <param name="sql">SQL语句</param>
        /// <param name="ps">要传入的参数>必须为List<DbParameter>型</param>
        /// <returns>返回所影响的行数</returns>
        public int GetRowCount_List(string sql, List<DbParameter> ps)
        {
            return GetRowCount(sql, ps == null ? null : ps.ToArray());
        }

        /// <summary>
        /// 执行SQL语句,返回DbDataReader。
        /// </summary>
        /// <param name="sql">SQL语句</param>
        /// <returns>返回DbDataReader型数据集</returns>
        public DbDataReader ExecuteReader(string sql)
        {
            return ExecuteReader(sql, null);
        }

        /// <summary>
        /// 执行SQL语句,返回DbDataReader。
        /// </summary>
        /// <param name="sql">SQL语句</param>
        /// <param name="ps">要传入的参数</param>
        /// <returns>返回DbDataReader型数据集</returns>
        public DbDataReader ExecuteReader(string sql, params DbParameter[] ps)
        {
            ErrMessage = "";
            DbDataReader rst = null;
            // CreateSql runs outside the try block, so a failure to open the connection is thrown
            // to the caller and is not recorded in ErrMessage.
            DbCommand cmd = CreateSql(ref sql, ps);
            try
            {
                rst = dbHelper.ExecuteReader(cmd);
            }
            catch (Exception ex)
            {
                ErrMessage = ex.Message;
                if (WriteError)
                    Error.Error.WriteError(ex, WebPath);
            }
            finally
            {
                // On failure this closes and disposes the shared connection; the next call opens a
                // fresh connection, and any pending transaction on the old one is lost. On success
                // the connection stays open for the reader, which the caller must close first.
                if (rst == null && cmd.Connection.State != ConnectionState.Closed)
                {
                    cmd.Connection.Close();
                    cmd.Connection.Dispose();
                }

                clearParameters(cmd);
                cmd.Dispose();
            }
            return rst;
        }

        /// <summary>
        /// 执行SQL语句,返回DbDataReader。
        /// </summary>
        /// <param name="sql">SQL语句</param>
        /// <param name="ps">要传入的参数>必须为List<DbParameter>型</param>
        /// <returns>返回DbDataReader型数据集</returns>
        public DbDataReader ExecuteReader_List(string sql, List<DbParameter> ps)
        {
            return ExecuteReader(sql, ps == null ? null : ps.ToArray());
        }

        /// <summary>
        /// 建立一个Parameter对象
        /// </summary>
        /// <returns>返回一个Parameter对象</returns>
        public DbParameter CreateParameter()
        {
            // All parameter factories defer to dbHelper, so the parameter type matches the
            // provider chosen at construction or by ModiySQL. After Close they throw as well,
            // because dbHelper is then null.
            return dbHelper.CreateParameter();
        }

        /// <summary>
        /// 建立一个Parameter对象
        /// </summary>
        /// <param name="name">参数名</param>
        /// <param name="value">参数值</param>
        /// <returns>返回一个Parameter对象</returns>
        public DbParameter CreateParameter(string name, object value)
        {
            return dbHelper.CreateParameter(name, value);
        }

        /// <summary>
        /// 建立一个Parameter对象
        /// </summary>
        /// <param name="name">参数名</param>
        /// <param name="value">参数值</param>
        /// <param name="dbType">参数类型</param>
        /// <returns>返回一个Parameter对象</returns>
        public DbParameter CreateParameter(string name, object value, DbType dbType)
        {
            return dbHelper.CreateParameter(name, value, dbType);
        }

        /// <summary>
        /// 建立一个Parameter对象
        /// <para>默认Direction：System.Data.ParameterDirection.Output</para>
        /// </summary>
        /// <param name="name">参数名</param>
        /// <param name="dbType">参数类型</param>
        /// <param name="size">参数长度</param>
        /// <returns>返回一个Parameter对象</returns>
        public DbParameter CreateParameter(string name, DbType dbType, int size)
        {
            // The null value and Output direction suit a stored procedure output parameter, and
            // size gives the room that variable-length output values need.
            return CreateParameter(name, null, dbType, size, ParameterDirection.Output);
        }

        /// <summary>
        /// 建立一个Parameter对象
        /// </summary>
        /// <param name="name">参数名</param>
        /// <param name="value">参数值</param>
        /// <param name="dbType">参数类型</param>
        /// <param name="size">参数长度</param>
        /// <returns>返回一个Parameter对象</returns>
        public DbParameter CreateParameter(string name, string value, DbType dbType, int size)
        {
            // The cast selects the object overload; without it, this call would resolve back to
            // this same method.
            return CreateParameter(name, (object)value, dbType, size);
        }

        /// <summary>
        /// 建立一个Parameter对象
        /// </summary>
        /// <param name="name">参数名</param>
        /// <param name="value">参数值</param>
        /// <param name="dbType">参数类型</param>
        /// <param name="size">参数长度</param>
        /// <returns>返回一个Parameter对象</returns>
        public DbParameter CreateParameter(string name, object value, DbType dbType, int size)
        {
            return dbHelper.CreateParameter(name, value, dbType, size);
        }

        /// <summary>
        /// 建立一个Parameter对象
        /// </summary>
        /// <param name="name">参数名</param>
        /// <param name="value">参数值</param>
        /// <param name="dbType">参数类型</param>
        /// <param name="size">参数长度</param>
        /// <param name="Direction">参数方向'在存储过程中有用'</param>
        /// <returns>返回一个Parameter对象</returns>
        public DbParameter CreateParameter(string name, object value, DbType dbType, int size, ParameterDirection Direction)
        {
            return dbHelper.CreateParameter(name, value, dbType, size, Direction);
        }

        #endregion

        #region Model类

        /// <summary>
        /// DataTable转换为Model
        /// </summary>
        /// <typeparam name="T">Model</typeparam>
        /// <param name="dt">Datatable</param>
        /// <returns></returns>
        public static List<T> DataTable2Model<T>(DataTable dt) where T : new()
        {
            List<T> list = new List<T>();

            // The column names go into a dictionary with the default case-sensitive comparer, so
            // property Id does not match column ID unless a FieldName spells it that way.
            Dictionary<string, string> columns = new Dictionary<string, string>();
            foreach (DataColumn c in dt.Columns)
            {
                columns.Add(c.ColumnName, c.ColumnName);
            }
            T t;
            foreach (DataRow dr in dt.Rows)
            {
                t = new T();
                // Property reflection and attribute parsing are repeated for every row, and only
                // properties with a setter are filled.
                foreach (PropertyInfo pp in t.GetType().GetProperties())
                {
                    if (pp.CanWrite)
                    {
                        FieldAttribute faModel = null;
                        IList<CustomAttributeData> cusAttributeList = pp.GetCustomAttributesData();
                        // Any attribute that has named arguments is read as a FieldAttribute, and
                        // the last such attribute wins. A named argument that FieldAttribute lacks
                        // is skipped.
                        foreach (CustomAttributeData data in cusAttributeList)
                        {
                            IList<CustomAttributeNamedArgument> cusAttributeArgList = data.NamedArguments;
                            if (cusAttributeArgList != null && cusAttributeArgList.Count > 0)
                            {
                                faModel = new FieldAttribute();
                                foreach (CustomAttributeNamedArgument arg in cusAttributeArgList)
                                {
                                    // Each named argument is copied onto the new FieldAttribute by
                                    // property name and converted to that property's type, or to
                                    // its Nullable underlying type; for example, IsIndex = true
                                    // sets faModel.IsIndex.
                                    PropertyInfo ppp = faModel.GetType().GetProperty(arg.MemberInfo.Name);
                                    object objtemp = arg.TypedValue.Value;
                                    if (ppp != null && objtemp != null)
                                    {
                                        Type t1 = Nullable.GetUnderlyingType(ppp.PropertyType) == null ? ppp.PropertyType : Nullable.GetUnderlyingType(ppp.PropertyType);
                                        ppp.SetValue(faModel, Convert.ChangeType(objtemp, t1), null);
                                    }
                                }
                            }
                        }
                        string fieldName = pp.Name;
                        // A FieldName, when set, replaces the property name as the column to read.
                        if (faModel != null && !string.IsNullOrEmpty(faModel.FieldName))
                            fieldName = faModel.FieldName;
                        if (columns.ContainsKey(fieldName))
                        {
                            object value = dr[fieldName];
                            // Database NULLs leave the property at its default value. Nullable
                            // model properties are converted through their underlying type, because
                            // ChangeType does not unwrap Nullable<T>.
                            if (value != DBNull.Value)
                            {
                                // Conversion uses the current culture. A value that cannot be
                                // converted throws out of this method uncaught, and GetModel and
                                // GetModelList do not catch it either.
                                value = Convert.ChangeType(value, Nullable.GetUnderlyingType(pp.PropertyType) ?? pp.PropertyType, System.Globalization.CultureInfo.CurrentCulture);
                                pp.SetValue(t, value, null);
                            }
                        }
                    }
                }
                list.Add(t);
            }
            return list;
        }

        /// <summary>
        /// DataTable 转换为Model
        /// </summary>
        /// <typeparam name="T">Model</typeparam>
        /// <param name="dr">DataRow</param>
        /// <returns></returns>
        public static T DataRow2Model<T>(DataRow dr) where T : new()
        {
            // Performs the same per-row work as DataTable2Model for a single row, taking the
            // column names from the row's own table.
            T t = new T();
            Dictionary<string, string> columns = new Dictionary<string, string>();
            foreach (DataColumn c in dr.Table.Columns)
            {
                columns.Add(c.ColumnName, c.ColumnName);
            }
            foreach (PropertyInfo pp in t.GetType().GetProperties())
            {
                if (pp.CanWrite)
                {
                    FieldAttribute faModel = null;
                    IList<CustomAttributeData> cusAttributeList = pp.GetCustomAttributesData();
                    foreach (CustomAttributeData data in cusAttributeList)
                    {
                        IList<CustomAttributeNamedArgument> cusAttributeArgList = data.NamedArguments;
                        if (cusAttributeArgList != null && cusAttributeArgList.Count > 0)
                        {
                            faModel = new FieldAttribute();
                            foreach (CustomAttributeNamedArgument arg in cusAttributeArgList)
                            {
                                PropertyInfo ppp = faModel.GetType().GetProperty(arg.MemberInfo.Name);
                                object objtemp = arg.TypedValue.Value;
                                if (ppp != null && objtemp != null)
                                {
                                    Type t1 = Nullable.GetUnderlyingType(ppp.PropertyType) == null ? ppp.PropertyType : Nullable.GetUnderlyingType(ppp.PropertyType);
                                    ppp.SetValue(faModel, Convert.ChangeType(objtemp, t1), null);
                                }
                            }
                        }
                    }
                    string fieldName = pp.Name;
                    if (faModel != null && !string.IsNullOrEmpty(faModel.FieldName))
                        fieldName = faModel.FieldName;
                    if (columns.ContainsKey(fieldName))
                    {
                        object value = dr[fieldName];
                        if (value != DBNull.Value)
                        {
                            // Same conversion as in DataTable2Model: NULL leaves the default value
                            // in place, and Nullable properties are filled through their
                            // underlying type.
                            value = Convert.ChangeType(value, Nullable.GetUnderlyingType(pp.PropertyType) ?? pp.PropertyType, System.Globalization.CultureInfo.CurrentCulture);
                            pp.SetValue(t, value, null);
                        }
                    }
                }
            }
            return t;
        }
        #endregion
        string ErrMessageAdd(string Sql, DbParameter[] ps)
        {
            StringBuilder ErrMessageAdd = new StringBuilder();
            ErrMessageAdd.Append(Sql);
            if (ps != null)
            {
                foreach (DbParameter dp in ps)
                {
                    // A null value prints as an empty string, and DBNull.Value prints through its
                    // ToString, which is also empty.
                    ErrMessageAdd.Append("\r\n" + dp.ParameterName + " = " + (dp.Value == null ? "" : dp.Value.ToString()));
                }
            }
            return ErrMessageAdd.ToString();
        }
    }
}
