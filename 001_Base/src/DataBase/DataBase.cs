/*
 * Wraps one backend-specific implementation of DataBaseInterface behind a single class. Each
 * constructor builds a Database connection object, then DataBaseSet reads its SQL type and creates
 * the matching provider: OleDb for Access, SQLite, MySql, or MsSql for anything else. The provider
 * is built from that same Database instance. Every public operation forwards its arguments
 * unchanged to that provider and returns its result; only a few overloads supply default
 * arguments. Dispose releases the Database object held here.
 */
using Base.Conn;
using Base.DataBase.Model;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;


namespace Base.DataBase
{
    /// <summary>
    /// 数据库基类
    /// </summary>
    public class DataBase : DataBaseInterface, IDisposable
    {
        /// <summary>
        /// Connection object created by each constructor; it is handed to the provider's
        /// constructor in DataBaseSet and released by Dispose.
        /// </summary>
        private Database db;
        /// <summary>
        /// Backend-specific implementation chosen by DataBaseSet; every interface member of this
        /// class delegates to it, so it must be assigned before any of them is called.
        /// </summary>
        private DataBaseInterface database;
        /// <summary>
        /// Picks the provider for the current db, so it must run after db is assigned, since each
        /// provider is constructed from it.
        /// </summary>
        private void DataBaseSet()
        {
            // The type is read back from the connection object, not taken from a constructor
            // argument, so all three constructors share this one selection path.
            switch (db.GetSQL())
            {
                case DataBaseType.SqlDataBaseType.Access:
                    database = new OleDb.DataBase(db);
                    return;
                case DataBaseType.SqlDataBaseType.SqLite:
                    database = new SQLite.DataBase(db);
                    return;
                case DataBaseType.SqlDataBaseType.MySql:
                    database = new MySql.DataBase(db);
                    return;
                // Any type not matched above falls back to the MsSql provider, so every path
                // assigns database and it is never left null after construction.
                default:
                    database = new MsSql.DataBase(db);
                    return;
            }
        }
        /// <summary>
        /// 数据库基类
        /// </summary>
        public DataBase()
        {
            // No link string is given here; Database is created with its parameterless constructor
            // before the provider is chosen from it.
            db = new Database();
            DataBaseSet();
        }
        /// <summary>
        /// 数据库基类
        /// </summary>
        public DataBase(string SqlLink)
        {
            // Only the link is supplied; the backend is whatever db.GetSQL() reports for this
            // Database.
            db = new Database(SqlLink, false);
            DataBaseSet();
        }
        /// <summary>
        /// 数据库基类
        /// </summary>
        public DataBase(string SqlLink, DataBaseType.SqlDataBaseType sqlDataBaseType)
        {
            // Even with the type passed explicitly, DataBaseSet still takes the backend from
            // db.GetSQL() rather than from this argument.
            db = new Database(SqlLink, sqlDataBaseType, false);
            DataBaseSet();
        }
        /// <summary>
        /// 读取库ID
        /// </summary>
        public string GetMdbDbo()
        {
            return database.GetMdbDbo();
        }
        /// <summary>
        /// 通过备份文件创建库
        /// </summary>
        public string CreateDataBase(string LocalFilePath)
        {
            return database.CreateDataBase(LocalFilePath);
        }
        /// <summary>
        /// 检查索引名称是否已存在
        /// </summary>
        public string MdbIndex(string TableName)
        {
            return database.MdbIndex(TableName);
        }
        /// <summary>
        /// 创建MDB 
        /// </summary>
        public void CreateMdb(string mname)
        {
            database.CreateMdb(mname);
        }
        /// <summary>
        /// 创建逻辑库ID
        /// </summary>
        public void CreateMdbID(string mname)
        {
            database.CreateMdbID(mname);
        }
        /// <summary>
        /// 删除MDB 
        /// </summary>
        public void DeleteMdb(string mname)
        {
            database.DeleteMdb(mname);
        }
        /// <summary>
        /// 修改表名
        /// </summary>
        public void ModiMdbName(string OldName, string NewName)
        {
            database.ModiMdbName(OldName, NewName);
        }
        /// <summary>
        /// 修改字段名
        /// </summary>
        public void ModiWordName(string TableName, string OldWordName, string NewWordName)
        {
            database.ModiWordName(TableName, OldWordName, NewWordName);
        }
        /// <summary>
        /// 创建字段默认值
        /// </summary>
        public void CreateWordDefault(string tableName, string fieldName, string DefaultValue)
        {
            database.CreateWordDefault(tableName, fieldName, DefaultValue);
        }
        /// <summary>
        /// 恢复数据库
        /// </summary>
        public bool RestoreDataBase(string databasename, string databasefile, ref string errormessage, bool forceRestore)
        {
            // Both the success flag and the error text written back through the ref parameter come
            // from the provider; this class adds no handling of its own.
            return database.RestoreDataBase(databasename, databasefile, ref errormessage, forceRestore);
        }
        /// <summary>
        /// 恢复数据库(强制还原:先断开库上的其它连接)
        /// </summary>
        public bool RestoreDataBase(string databasename, string databasefile, ref string errormessage)
        {
            // The three-argument overload always forces the restore by passing true for
            // forceRestore.
            return RestoreDataBase(databasename, databasefile, ref errormessage, true);
        }
        /// <summary>
        /// 复制数据表
        /// </summary>
        public void CopyDataTable(string TableName, DataTable dt)
        {
            database.CopyDataTable(TableName, dt);
        }
        /// <summary>
        /// 检查MDB是否存在
        /// </summary>
        public bool ExistsMdb(string Mname)
        {
            return database.ExistsMdb(Mname);
        }
        /// <summary>
        /// 读取库名（仅Access MDB使用）
        /// </summary>
        public string ReadName()
        {
            // Forwarded for every backend even though its summary limits it to Access MDB;
            // whatever the current provider returns is passed back as is.
            return database.ReadName();
        }
        /// <summary>
        /// 备份数据表(仅限MDB)
        /// </summary>
        public bool BackupDatabase(string TableName, string filename)
        {
            // Returns the provider's success flag unchanged; the summary restricts this operation
            // to MDB files.
            return database.BackupDatabase(TableName, filename);
        }
        /// <summary>
        /// 创建字段
        /// </summary>
        public bool CreateWord(string mname, string wid, string dataType, string Default)
        {
            return database.CreateWord(mname, wid, dataType, Default);
        }
        /// <summary>
        /// 删除字段
        /// </summary>
        public bool DeleteWord(string mname, string wid)
        {
            return database.DeleteWord(mname, wid);
        }
        /// <summary>
        /// 改变长度
        /// </summary>
        public void LengthWord(string mname, string wid, string wtype)
        {
            database.LengthWord(mname, wid, wtype);
        }
        /// <summary>
        /// 读取数据库选项值
        /// </summary>
        public string ReadDataBaseOption(string s)
        {
            return database.ReadDataBaseOption(s);
        }
        #region 读取表
        /// <summary>
        /// 读取表列表
        /// </summary>
        public List<Table> ReadDataBase()
        {
            return database.ReadDataBase();
        }

        /// <summary>
        /// 读取表列表转换为JSON
        /// </summary>
        public string ReadDataItem(string DataBase, string s)
        {
            return database.ReadDataItem(DataBase, s);
        }

        #endregion

        #region 读取字段
        /// <summary>
        /// 读取字段列表
        /// </summary>
        public List<Word> ReadDataBase(string TableName)
        {
            // Shares its name with the parameterless ReadDataBase, but the table name argument
            // selects that table's field list instead of the list of tables.
            return database.ReadDataBase(TableName);
        }
        #endregion

        #region 字段描述/备注
        /// <summary>
        /// 读取字段描述信息
        /// </summary>
        public string ReadDataDescription(string DataBase, string Wid)
        {
            return database.ReadDataDescription(DataBase, Wid);
        }
        /// <summary>
        /// 读取字段描述信息
        /// </summary>
        public List<WordDes> ReadDataDescription(string DataBase)
        {
            return database.ReadDataDescription(DataBase);
        }

        /// <summary>
        /// 新增表字段描述
        /// </summary>
        public void AddDataDescription(string DataBase, string Wid, string Des)
        {
            database.AddDataDescription(DataBase, Wid, Des);
        }
        /// <summary>
        /// 删除字段 约束
        /// </summary>
        public void DelConstraint(string DataBase, string Wid)
        {
            database.DelConstraint(DataBase, Wid);
        }
        /// <summary>
        ///  修改字段描述
        /// </summary>
        public void ModiyDataDescription(string DataBase, string Wid, string Des)
        {
            database.ModiyDataDescription(DataBase, Wid, Des);
        }

        /// <summary>
        /// 删除字段描述
        /// </summary>
        public void DelDataDescription(string DataBase, string Wid)
        {
            database.DelDataDescription(DataBase, Wid);
        }
        /// <summary>
        /// 删除表
        /// </summary>
        public void DelDataDescription(string DataBase)
        {
            // This one-argument overload is documented as deleting the table, not a single field
            // description; it differs from the other DelDataDescription only in having no Wid.
            database.DelDataDescription(DataBase);
        }
        #endregion

        #region 库/日志信息
        /// <summary>
        /// 获取库信息
        /// </summary>
        public MdbMessage ReadMdbMessage()
        {
            return database.ReadMdbMessage();
        }
        /// <summary>
        /// 获取日志信息
        /// </summary>
        public MdbMessage ReadLogMessage()
        {
            return database.ReadLogMessage();
        }
        /// <summary>
        /// 压缩库
        /// </summary>
        public bool Compression()
        {
            return database.Compression();
        }
        #endregion

        #region 索引
        /// <summary>
        /// 读取索引
        /// </summary>
        public List<TableIndex> ReadIndex(string TableName)
        {
            return database.ReadIndex(TableName);
        }
        /// <summary>
        /// 获取索引字段
        /// </summary>
        public List<IndexWord> ReadIndexRow(string TableName, string IndexName)
        {
            return database.ReadIndexRow(TableName, IndexName);
        }
        /// <summary>
        /// 删除索引
        /// </summary>
        public void DeleteIndex(string TableName, string IndexName)
        {
            database.DeleteIndex(TableName, IndexName);
        }
        #endregion

        #region 读取函数/存储
        /// <summary>
        /// 表值函数
        /// </summary>
        public List<FunMessage> ReadTableValuedFunction()
        {
            return database.ReadTableValuedFunction();
        }
        /// <summary>
        /// 标量函数
        /// </summary>
        public List<FunMessage> ReadScalarValuedFunction()
        {
            return database.ReadScalarValuedFunction();
        }
        /// <summary>
        /// 聚合函数
        /// </summary>
        public List<FunMessage> ReadAggregateFunction()
        {
            return database.ReadAggregateFunction();
        }
        /// <summary>
        /// 存储过程
        /// </summary>
        public List<FunMessage> ReadStoredProcedure()
        {
            return database.ReadStoredProcedure();
        }
        /// <summary>
        /// 读取存储/函数 代码
        /// </summary>
        public string ReadStoreFunctionContent(string StoreName)
        {
            return database.ReadStoreFunctionContent(StoreName);
        }
        /// <summary>
        /// 读取所有存储过程名称
        /// </summary>
        public string ReadAllStoreFunction()
        {
            return database.ReadAllStoreFunction();
        }
        /// <summary>
        /// 删除存储过程
        /// </summary>
        public void DelStore(string StoreName)
        {
            database.DelStore(StoreName);
        }
        /// <summary>
        /// Forwards the function name to the provider's DelFunction, the function counterpart of
        /// DelStore.
        /// </summary>
        public void DelFunction(string FunctionName)
        {
            database.DelFunction(FunctionName);
        }
        #endregion

        #region 公共方法
        /// <summary>
        /// 获取数据库版本
        /// </summary>
        public string GetVersion()
        {
            return database.GetVersion();
        }
        /// <summary>
        /// 获取数据库版本信息
        /// </summary>
        public string GetVersionMess()
        {
            return database.GetVersionMess();
        }
        /// <summary>
        /// 解析DataTable对应的所有字段成SQL
        /// </summary>
        /// <returns></returns>
        public List<string> DataTable2SQL(DataTable dt, string TableName, Hashtable TableValue)
        {
            // Fixes the row index at 0 and forwards to the four-argument overload.
            return DataTable2SQL(dt, TableName, 0, TableValue);
        }
        /// <summary>
        /// 解析DataTable对应下的第几行的所有字段成SQL(返回的第一个值)
        /// </summary>
        /// <returns></returns>
        public string DataTable2SQLOne(DataTable dt, string TableName, int DataRow_i, Hashtable TableValue)
        {
            // Takes the first string of the provider's list; if that list is empty, indexing [0]
            // throws ArgumentOutOfRangeException, and if it is null a NullReferenceException.
            return DataTable2SQL(dt, TableName, DataRow_i, TableValue)[0].ToString();
        }
        /// <summary>
        /// 解析DataTable对应的 第几行 所有字段成SQL
        /// </summary>
        /// <returns></returns>
        public List<string> DataTable2SQL(DataTable dt, string TableName, int DataRow_i, Hashtable TableValue)
        {
            // dt, the row index and TableValue are passed through untouched; the provider decides
            // how the Hashtable entries shape the generated SQL.
            return database.DataTable2SQL(dt, TableName, DataRow_i, TableValue);
        }

        /// <summary>
        /// 销毁
        /// </summary>
        public void Dispose()
        {
            // Only db is disposed here; nothing is called on the provider held in database.
            db.Dispose();
            // Clearing the field drops this object's reference to the disposed connection object.
            db = null;
        }
        void IDisposable.Dispose()
        {
            // Explicit interface implementation forwards to the public Dispose, so a using block
            // and a direct call do the same work.
            Dispose();
        }
        #endregion
    }
}
