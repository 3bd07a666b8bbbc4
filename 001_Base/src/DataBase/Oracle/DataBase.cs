/*
 * Implements DataBaseInterface for Oracle by answering every call with a fixed value that does not
 * depend on the arguments: empty strings, new empty lists, null, true or false, while the void
 * members return at once. The constructor keeps the given Database in a field, but no member body
 * here queries it. The only calls between members are in the DataTable2SQL family, where the
 * three-argument overload and DataTable2SQLOne both forward to the four-argument overload.
 */
using System.Collections.Generic;
using Base.Conn;
using Base.DataBase.Model;
using Base.DataBase;
using System.Data;

namespace Base.DataBase.Oracle
{
    public class DataBase:DataBaseInterface
    {
        private Database db;
        public DataBase(Database db)
        {
            this.db = db;
        }
        //读数据库名
        public string GetMdbDbo()
        {
            return "";
        }

        //数据文件
        public string CreateDataBase(string LocalFilePath)
        {
            return "";
        }

        //公共方法
        //获取索引名
        public string MdbIndex(string TableName)
        {
            return "";
        }
        //新建表
        public void CreateMdb(string mname)
        {
        }

        public void CreateMdbID(string mname)
        {

        }

        //删除表
        public void DeleteMdb(string mname)
        {

        }

        //修改表名
        public void ModiMdbName(string OldName, string NewName)
        {

        }
        //修改列名
        public void ModiWordName(string TableName, string OldWordName, string NewWordName)
        {

        }

        //创建默认值
        public void CreateWordDefault(string tableName, string fieldName, string DefaultValue)
        {

        }
        //还原数据库
        public bool RestoreDataBase(string databasename, string databasefile, ref string errormessage, bool forceRestore)
        {

            // Returns true for any database name, file or forceRestore flag and never assigns
            // errormessage, so the caller gets back the same message string it passed in.
            return true;
        }
        //复制DataTable
        public void CopyDataTable(string TableName, DataTable dt)
        {

        }
        //存在表否
        public bool ExistsMdb(string Mname)
        {
            // Returns false for every name, including null or an empty string, so a table never
            // counts as existing.
            return false;
        }
        //读数据库名称
        public string ReadName()
        {
            return "";
        }
        //备份数据库
        public bool BackupDatabase(string TableName, string filename)
        {
            // Reports success without writing any file, whatever TableName and filename hold.
            return true;
        }
        //创建列
        public bool CreateWord(string mname, string wid, string dataType, string Default)
        {
            // Returns true for any table, column id, type and default, and changes nothing.
            return true;
        }
        //删除列
        public bool DeleteWord(string mname, string wid)
        {
            // Returns true even when the table or column named does not exist.
            return true;
        }
        //修改类型
        public void LengthWord(string mname, string wid, string wtype)
        {

        }
        //读数据表选项
        public string ReadDataBaseOption(string s)
        {
            return "";
        }
        //读表
        public List<Table> ReadDataBase()
        {
            // A new list is built on every call, so a caller may add to or clear the result
            // without affecting later calls.
            List<Table> tList = new List<Table>();
            return tList;
        }

        //读列
        public string ReadDataItem(string DataBase, string s)
        {
            return "";
        }
        //读列
        public List<Word> ReadDataBase(string TableName)
        {
            // Always an empty column list, so a caller that loops over the columns of any table
            // runs zero times.
            List<Word> wordlist = new List<Word>();
            return wordlist;

        }

        public string ReadDataDescription(string DataBase, string Wid)
        {
          return "";
        }
        public List<WordDes> ReadDataDescription(string DataBase)
        {
            return new List<WordDes>();
        }
        public void AddDataDescription(string DataBase, string Wid, string Des)
        {
        }
        public void DelConstraint(string DataBase, string Wid)
        {
        }
        public void ModiyDataDescription(string DataBase, string Wid, string Des)
        {

        }
        public void DelDataDescription(string DataBase, string Wid)
        {
        }
        public void DelDataDescription(string DataBase)
        {

        }

        public MdbMessage ReadMdbMessage()
        {
            // Returns null rather than an empty MdbMessage, so callers must check for null before
            // reading any member of the result.
            return null;
        }

        public MdbMessage ReadLogMessage()
        {
            // Returns null in the same way as ReadMdbMessage.
            return null;
        }

        public bool Compression()
        {
            // Reports that compression succeeded while doing no work.
            return true;
        }


        public List<TableIndex> ReadIndex(string TableName)
        {
            return new List<TableIndex>();
        }

        public List<IndexWord> ReadIndexRow(string TableName, string IndexName)
        {
            return new List<IndexWord>();
        }

        public void DeleteIndex(string TableName, string IndexName)
        {

        }

        public List<FunMessage> ReadTableValuedFunction()
        {
            return new List<FunMessage>();
        }

        public List<FunMessage> ReadScalarValuedFunction()
        {
            return new List<FunMessage>();
        }

        public List<FunMessage> ReadAggregateFunction()
        {
            return new List<FunMessage>();
        }


        public List<FunMessage> ReadStoredProcedure()
        {
            return new List<FunMessage>();
        }

        //读取存储过程/函数脚步
        public string ReadStoreFunctionContent(string StoreName)
        {
            return "";
        }

        //读取数据库全部函数、过程、等SQL脚本
        public string ReadAllStoreFunction()
        {
            return "";
        }

        public void DelStore(string StoreName)
        {

        }

        public void DelFunction(string FunctionName)
        {

        }

        public string GetVersion()
        {
            return "";
        }

        public string GetVersionMess()
        {
            return "";
        }

        //DataTable插入

        /// <summary>
        /// DataTable到数据库
        /// </summary>
        /// <param name="dt">DataTable</param>
        /// <param name="TableName">表名</param>
        /// <param name="TableValue">指定值(key为小写)</param>
        /// <returns></returns>
        public List<string> DataTable2SQL(System.Data.DataTable dt, string TableName, System.Collections.Hashtable TableValue)
        {
            // Passes row index 0 to the four-argument overload, so this form starts from the first
            // row of dt.
            return DataTable2SQL(dt, TableName, 0, TableValue);
        }
        //一行
        public string DataTable2SQLOne(System.Data.DataTable dt, string TableName, int DataRow_i, System.Collections.Hashtable TableValue)
        {
            // Asks the four-argument overload for the statements built from row DataRow_i.
            List<string> sqlList = DataTable2SQL(dt, TableName, DataRow_i, TableValue);
            // Takes only the first statement and turns an empty list into ""; since the overload
            // below always returns an empty list, this method always returns "".
            return sqlList.Count > 0 ? sqlList[0] : "";
        }

        /// <summary>
        /// DataTable到数据库
        /// </summary>
        /// <param name="dt">DataTable</param>
        /// <param name="TableName">表名</param>
        /// <param name="TableValue">指定值(key为小写)</param>
        /// <returns></returns>
        public List<string> DataTable2SQL(System.Data.DataTable dt, string TableName, int DataRow_i, System.Collections.Hashtable TableValue)
        {
            // Returns a new empty list for any dt, TableName, row index and TableValue, including
            // null arguments, so no statement is produced and nothing in the table is inserted.
            return new List<string>();
        }
    }
}
