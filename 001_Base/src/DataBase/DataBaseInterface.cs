/*
 * Declares the schema and maintenance operations each database kind implements: creating, renaming
 * and dropping tables and columns, defaults, column descriptions, indexes, stored routines, backup
 * and restore, file statistics, and turning DataTable rows into INSERT statements. Callers work
 * through this interface so the same code can drive any implementation. The SQLite implementation
 * returns empty results for the features it lacks.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Base.DataBase.Model;

namespace Base.DataBase
{
    /// <summary>
    /// 数据库操作接口(各数据库类型实现)
    /// </summary>
    public interface DataBaseInterface
    {
        string GetMdbDbo();
        string CreateDataBase(string LocalFilePath);
        string MdbIndex(string TableName);
        void CreateMdb(string mname);
        void CreateMdbID(string mname);
        void DeleteMdb(string mname);
        void ModiMdbName(string OldName, string NewName);
        void ModiWordName(string TableName, string OldWordName, string NewWordName);
        void CreateWordDefault(string tableName, string fieldName, string DefaultValue);
        /// <summary>
        /// Success comes back as the bool, and on failure the reason is written into errormessage,
        /// which is why it is passed by ref.
        /// </summary>
        bool RestoreDataBase(string databasename, string databasefile, ref string errormessage, bool forceRestore);
        void CopyDataTable(string TableName, DataTable dt);
        bool ExistsMdb(string Mname);
        string ReadName();
        bool BackupDatabase(string TableName, string filename);
        bool CreateWord(string mname, string wid, string dataType, string Default);
        bool DeleteWord(string mname, string wid);
        void LengthWord(string mname, string wid, string wtype);
        string ReadDataBaseOption(string s);
        /// <summary>
        /// The parameterless overload lists tables; the overload taking a table name lists that
        /// table's columns.
        /// </summary>
        List<Table> ReadDataBase();
        string ReadDataItem(string DataBase, string s);
        List<Word> ReadDataBase(string TableName);
        string ReadDataDescription(string DataBase, string Wid);
        /// <summary>
        /// Overloads read either one column's description by name or all descriptions of a table.
        /// </summary>
        List<WordDes> ReadDataDescription(string DataBase);
        void AddDataDescription(string DataBase, string Wid, string Des);
        void DelConstraint(string DataBase, string Wid);
        void ModiyDataDescription(string DataBase, string Wid, string Des);
        void DelDataDescription(string DataBase, string Wid);
        void DelDataDescription(string DataBase);
        MdbMessage ReadMdbMessage();
        MdbMessage ReadLogMessage();
        bool Compression();
        List<TableIndex> ReadIndex(string TableName);
        List<IndexWord> ReadIndexRow(string TableName, string IndexName);
        void DeleteIndex(string TableName, string IndexName);
        List<FunMessage> ReadTableValuedFunction();
        List<FunMessage> ReadScalarValuedFunction();
        List<FunMessage> ReadAggregateFunction();
        List<FunMessage> ReadStoredProcedure();
        string ReadStoreFunctionContent(string StoreName);
        string ReadAllStoreFunction();
        void DelStore(string StoreName);
        void DelFunction(string FunctionName);
        string GetVersion();
        string GetVersionMess();
        /// <summary>
        /// In the SQLite implementation this overload covers all rows, the overload with a row
        /// index covers one row (0 meaning all), and DataTable2SQLOne returns just the first
        /// statement.
        /// </summary>
        List<string> DataTable2SQL(DataTable dt, string TableName, Hashtable TableValue);
        string DataTable2SQLOne(DataTable dt, string TableName, int DataRow_i, Hashtable TableValue);
        List<string> DataTable2SQL(DataTable dt, string TableName, int DataRow_i, Hashtable TableValue);
    }
}
