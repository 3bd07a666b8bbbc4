/*
 * Implements the database interface for OLE DB files, such as Access databases. It sends
 * bracket-quoted DDL through the wrapped Database object and reads table, key and column metadata
 * from OleDbConnection schema tables. Tables come from ReadDataBase() and columns from
 * ReadDataBase(tableName). Existence checks, drops, HTML option lists, primary-key lookup and
 * INSERT generation all build on those two reads. Each schema read opens its own connection and
 * disposes it before returning, so no connection state carries over between calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.Common;
using System.Data;
using System.Data.OleDb;
using Base.Conn;
using Base.DataBase.Model;
using Base.DataBase;
using Base.Fun;


namespace Base.DataBase.OleDb
{
    /// <summary>
    /// Holds only the Database wrapper; every metadata call opens and disposes a fresh
    /// OleDbConnection, so an instance never keeps a connection open.
    /// </summary>
    public class DataBase : DataBaseInterface
    {
        /// <summary>
        /// Used two ways: ExeSql runs the DDL, and ViewSQLConnectionString supplies the connection
        /// string for the schema reads.
        /// </summary>
        private Database db;

        public DataBase(Database db)
        {
            //设置数据库连接
            this.db = db;
        }

        //对象名加方括号
        private static string QuoteName(string name)
        {
            // Brackets every table and column name that goes into SQL here. A name containing ']'
            // is rejected because it would end the bracketed identifier early. A null name
            // concatenates as empty and yields "[]". Example: "Order Detail" becomes "[Order
            // Detail]".
            if (name != null && name.IndexOf(']') >= 0)
            {
                throw new ArgumentException("Invalid object name: " + name);
            }
            return "[" + name + "]";
        }



        //数据文件
        public string CreateDataBase(string LocalFilePath)
        {
            string resultstr = "Access数据库建立失败。";
            return resultstr;
        }

        //公共方法

        //获取索引名
        public string MdbIndex(string TableName)
        {
            string restr = "";
            // Returns the first column that ReadDataBase(TableName) flagged through ColStat as the
            // table's primary key. Returns "" when no column is flagged or the table has no
            // columns.
            List<Base.DataBase.Model.Word> wordlist = ReadDataBase(TableName);
            foreach (Base.DataBase.Model.Word wm in wordlist)
            {
                if (wm.ColStat == true)
                {
                    restr = wm.ColName;
                    break;
                }
            }
            wordlist = null;
            return restr;
        }
        //新建表
        public void CreateMdb(string mname)
        {
            // Any existing table with the same name is dropped first, so calling this on an
            // existing table discards its rows and columns; a missing table is simply created.
            DeleteMdb(mname);
            db.ExeSql("CREATE TABLE " + QuoteName(mname));
        }

        /// <summary>
        /// Like CreateMdb, but the new table starts with an [id] counter column as its primary key.
        /// ReadDataBase reports that column with ColStat set, so MdbIndex returns it and
        /// DataTable2SQL leaves it out of INSERTs.
        /// </summary>
        public void CreateMdbID(string tableName)
        {
            DeleteMdb(tableName);
            db.ExeSql("Create TABLE " + QuoteName(tableName) + "([id] autoincrement(1,1) primary key)");
        }

        //删除表
        public void DeleteMdb(string mname)
        {
            // The name is checked against the schema listing, ignoring case under the current
            // culture, so dropping a table that is not there does nothing instead of issuing a
            // DROP.
            List<Table> tList = ReadDataBase();
            if (tList.Find(delegate(Table t) { return t.Name.Equals(mname, StringComparison.CurrentCultureIgnoreCase); }) != null)
            {
                db.ExeSql("drop table " + QuoteName(mname));
            }
        }

        //修改表名
        public void ModiMdbName(string OldName, string NewName)
        {
            // Renames by copying: SELECT INTO creates NewName with OldName's rows. The old table
            // is dropped only when ExeSql reports that the copy succeeded, so a failed copy leaves
            // the original in place.
            if (db.ExeSql("SELECT * INTO " + QuoteName(NewName) + " FROM " + QuoteName(OldName)))
            {
                db.ExeSql("drop table " + QuoteName(OldName));
            }
        }
        //修改列名
        public void ModiWordName(string TableName, string OldWordName, string NewWordName)
        {

        }
        //存在表否
        public bool ExistsMdb(string Mname)
        {
            // Matches case-insensitively over the names from the schema listing, e.g. "news" finds
            // a table named "News".
            List<Table> tList = ReadDataBase();
            return tList.Find(delegate(Table t) { return t.Name.Equals(Mname, StringComparison.CurrentCultureIgnoreCase); }) != null;
        }
        //创建列
        public bool CreateWord(string mname, string wid, string dataType, string Default)
        {
            // Table and column names are bracketed, but dataType is appended exactly as given, so
            // it must be the full type clause. Returns ExeSql's result.
            return db.ExeSql("ALTER TABLE " + QuoteName(mname) + " ADD COLUMN " + QuoteName(wid) + " " + dataType);
        }
        //删除列
        public bool DeleteWord(string mname, string wid)
        {
           // Returns ExeSql's result, so the caller can tell whether the column was removed.
           return db.ExeSql("ALTER TABLE " + QuoteName(mname) + " DROP COLUMN " + QuoteName(wid));
        }
        //修改类型
        public void LengthWord(string mname, string wid, string wtype)
        {
            // wtype is placed verbatim after the bracketed column name and must be the complete
            // new type definition.
            db.ExeSql("ALTER TABLE " + QuoteName(mname) + " alter column " + QuoteName(wid) + " " + wtype);
        }
        //读数据表选项
        public string ReadDataBaseOption(string s)
        {
            StringBuilder option = new StringBuilder();
            List<Table> tList = ReadDataBase();
            foreach (Table t in tList)
            {
                // Writes one HTML option per table, and the table whose name equals s (ignoring
                // case) gets " selected". s must not be null because Equals is called on it; an
                // empty s selects nothing. Table names are written as they come.
                option.Append("<option value=\"" + t.Name + "\"" + (s.Equals(t.Name, StringComparison.InvariantCultureIgnoreCase) ? " selected" : "") + ">" + t.Name + "</option>");
            }

            return option.ToString();
        }
        //读表
        public List<Table> ReadDataBase()
        {
            List<Table> tList = new List<Table>();
            using (OleDbConnection CN = new OleDbConnection())
            {
                CN.ConnectionString = db.ViewSQLConnectionString();
                CN.Open();
                {
                    // The restriction array gives catalog, schema, table name and table type in
                    // that order. Only the type is fixed to "TABLE", so views and other object
                    // types are left out.
                    DataTable AccessDbSchemaTable = CN.GetOleDbSchemaTable(
                        OleDbSchemaGuid.Tables,
                        new Object[] { null, null, null, "TABLE" });
                    foreach (DataRow row in AccessDbSchemaTable.Rows)
                    {
                        Table t = new Table();
                        t.Name = row["TABLE_NAME"].ToString();
                        tList.Add(t);
                    }
                    AccessDbSchemaTable.Dispose();
                }
            }
            return tList;
        }
        //读列
        public string ReadDataItem(string DataBase, string s)
        {
            StringBuilder option = new StringBuilder();
            List<Word> wordlist = ReadDataBase(DataBase);
            foreach (Word wm in wordlist)
            {
                // Option values wrap each column name in brackets, and s is compared with that
                // bracketed form. A caller must pass "[Title]" rather than "Title" to preselect
                // the Title column.
                option.Append("<option value=\"[" + wm.ColName + "]\"" + (s.Equals("[" + wm.ColName + "]", StringComparison.InvariantCultureIgnoreCase) ? " selected" : "") + ">" + wm.ColName + "</option>");

            }
            wordlist = null;
            return option.ToString();
        }
        //阅读数据类型
        private string DataType(int data_type, string COLUMN_FLAGS)
        {
            // Maps the numeric DATA_TYPE from the Columns schema to the type name written in each
            // case; a code with no case leaves the result as "".
            string restr = "";
            switch (data_type)
            {
                case 20:
                    restr = "adBigInt";
                    break;
                case 128:
                    restr = "adBinary";
                    break;
                case 11:
                    restr = "adBoolean";
                    break;
                case 8:
                    restr = "adBSTR";
                    break;
                case 136:
                    restr = "adChapter";
                    break;
                case 129:
                    restr = "adChar129";
                    break;
                case 6:
                    restr = "adCurrency";
                    break;
                case 7:
                    restr = "adDate";
                    break;
                case 133:
                    restr = "adDBDate";
                    break;
                case 134:
                    restr = "adDBTime";
                    break;
                case 135:
                    restr = "adDBTimeStamp";
                    break;
                case 14:
                    restr = "adDecimal";
                    break;
                case 5:
                    restr = "adDouble";
                    break;
                case 0:
                    restr = "adEmpty";
                    break;
                case 10:
                    restr = "adError";
                    break;
                case 64:
                    restr = "adFileTime";
                    break;
                case 72:
                    restr = "adGUID";
                    break;
                case 9:
                    restr = "adIDispatch";
                    break;
                case 3:
                    restr = "adInteger";
                    break;
                case 13:
                    restr = "adIUnknown";
                    break;
                case 205:
                    restr = "adLongVarBinary";
                    break;
                case 201:
                    restr = "adLongVarChar";
                    break;
                case 203:
                    restr = "adLongVarWChar";
                    break;
                case 131:
                    restr = "adNumeric";
                    break;
                case 138:
                    restr = "adPropVariant";
                    break;
                case 4:
                    restr = "adSingle";
                    break;
                case 2:
                    restr = "adSmallInt";
                    break;
                case 16:
                    restr = "adTinyInt";
                    break;
                case 21:
                    restr = "adUnsignedBigInt";
                    break;
                case 19:
                    restr = "adUnsignedInt";
                    break;
                case 18:
                    restr = "adUnsignedSmallInt";
                    break;
                case 17:
                    restr = "adUnsignedTinyInt";
                    break;
                case 132:
                    restr = "adUserDefined";
                    break;
                case 204:
                    restr = "adVarBinary";
                    break;
                case 200:
                    restr = "adVarChar";
                    break;
                case 12:
                    restr = "adVariant";
                    break;
                case 139:
                    restr = "adVarNumeric";
                    break;
                case 202:
                    restr = "adVarWChar";
                    break;
                case 130:
                    // Code 130 is split by COLUMN_FLAGS: shifting right by 7 gives 1 only for
                    // values 128 through 255. So 234 >> 7 = 1 gives "memo", while 106 >> 7 = 0 and
                    // 256 >> 7 = 2 both give "adWChar". COLUMN_FLAGS must parse as a number, or
                    // Convert.ToInt64 throws.
                    if (Convert.ToInt64(COLUMN_FLAGS) >> 7 == 1)
                    {
                        restr = "memo";
                    }
                    else
                    {
                        restr = "adWChar";
                    }
                    break;
            }

            return restr;
        }
        //读列
        public List<Word> ReadDataBase(string TableName)
        {
            // Builds the column list in two passes over one connection. The first pass finds the
            // primary-key column name in the Primary_Keys schema. The second turns every column of
            // the table, in ordinal order, into a Word.
            List<Word> wordlist = new List<Word>();
            using (OleDbConnection CN = new OleDbConnection())
            {
                CN.ConnectionString = db.ViewSQLConnectionString();
                CN.Open();
                string PRIMARY_KEY = "";
                // Primary keys for the whole database are read unrestricted and filtered here by
                // table name. The loop stops at the first match, so for a multi-column key only
                // one column ends up flagged.
                DataTable dbArr = CN.GetOleDbSchemaTable(OleDbSchemaGuid.Primary_Keys, null);
                if (dbArr.Rows.Count > 0)
                {
                    foreach (DataRow dr in dbArr.Rows)
                    {
                        if (dr["TABLE_NAME"].ToString().Equals(TableName, StringComparison.CurrentCultureIgnoreCase))
                        {
                            PRIMARY_KEY = dr["COLUMN_NAME"].ToString();
                            break;
                        }
                    }
                }
                dbArr.Dispose();
                {
                    DataTable sarr = CN.GetOleDbSchemaTable(
                        OleDbSchemaGuid.Columns,
                        new Object[] { null, null, TableName, null });
                    DataView dv = sarr.DefaultView;
                    // Sorting on ordinal_position returns columns in table-definition order.
                    // ToTable copies the sorted view into a new table that the loop then reads.
                    dv.Sort = "ordinal_position asc";
                    sarr = dv.ToTable();
                    foreach (DataRow dr in sarr.Rows)
                    {
                        Word w = new Word();
                        w.ColName = dr["COLUMN_NAME"].ToString();
                        // Only the column named by the key pass gets ColStat true, compared
                        // ignoring case; with no key found, PRIMARY_KEY stays empty.
                        if (PRIMARY_KEY.Equals(w.ColName, StringComparison.CurrentCultureIgnoreCase))
                        {
                            w.ColStat = true;
                        }
                        else
                        {
                            w.ColStat = false;
                        }
                        // DataType needs both DATA_TYPE and COLUMN_FLAGS, because the flags decide
                        // between two names for code 130.
                        w.TypeName = DataType(Int32.Parse(dr["DATA_TYPE"].ToString()), dr["COLUMN_FLAGS"].ToString());
                        w.Xscale = Int32.Parse(fun.IsZero(dr["NUMERIC_SCALE"].ToString()));
                        w.IsFulltextindexed = false;
                        // Character columns report their maximum length doubled:
                        // CHARACTER_MAXIMUM_LENGTH 50 gives Length 100. When that field is empty,
                        // NUMERIC_PRECISION is used instead.
                        w.Length = dr["CHARACTER_MAXIMUM_LENGTH"].ToString().Length > 0 ? Int32.Parse(fun.IsZero(dr["CHARACTER_MAXIMUM_LENGTH"].ToString())) * 2 : Int32.Parse(fun.IsZero(dr["NUMERIC_PRECISION"].ToString()));
                        w.DefaultValue = dr["COLUMN_DEFAULT"].ToString();
                        if (w.DefaultValue.Trim().Length > 0)
                        {
                            // A non-blank default gets a constructed constraint name, e.g. table
                            // News and column Hits give "DF_News_Hits"; columns without a default
                            // get "".
                            w.DefaultKeyName = "DF_" + TableName + "_" + w.ColName;
                        }
                        else
                        {
                            w.DefaultKeyName = "";
                        }

                        // IS_NULLABLE holds a boolean whose ToString is "True" or "False", so a
                        // case-insensitive comparison with "true" turns it into the flag.
                        w.IsNullable = dr["IS_NULLABLE"].ToString().Equals("true", StringComparison.CurrentCultureIgnoreCase);
                        wordlist.Add(w);
                    }
                    sarr.Dispose();
                }
            }
            return wordlist;

        }


        //DataTable插入

        /// <summary>
        /// DataTable到数据库
        /// </summary>
        /// <param name="dt">DataTable</param>
        /// <param name="TableName">表名</param>
        /// <param name="TableValue">指定值(key为小写)</param>
        /// <returns></returns>
        public List<string> DataTable2SQL(System.Data.DataTable dt, string TableName, Hashtable TableValue)
        {
            // Row index 0 selects the all-rows mode of the main overload, so this yields one
            // INSERT per row.
            return DataTable2SQL(dt, TableName, 0, TableValue);
        }
        //一行
        public string DataTable2SQLOne(System.Data.DataTable dt, string TableName, int DataRow_i, Hashtable TableValue)
        {
            // Index 0 takes the all-rows mode and returns the first row's statement; any other
            // index produces the one statement for that row. When nothing is produced, such as for
            // an empty table, indexing [0] throws ArgumentOutOfRangeException.
            return DataTable2SQL(dt, TableName, DataRow_i, TableValue)[0].ToString();
        }

        /// <summary>
        /// DataTable到数据库
        /// </summary>
        /// <param name="dt">DataTable</param>
        /// <param name="TableName">表名</param>
        /// <param name="TableValue">指定值(key为小写)</param>
        /// <returns></returns>
        public List<string> DataTable2SQL(System.Data.DataTable dt, string TableName, int DataRow_i, Hashtable TableValue)
        {
            // Builds one INSERT text per row. The key column reported by ReadDataBase is left out,
            // values are formatted by each DataColumn's .NET type, and TableValue entries replace
            // row values. DataRow_i 0 means every row and any other value means only that row, so
            // row 0 alone cannot be selected. An empty DataTable returns an empty list without
            // reading the schema.
            List<string> SQLList = new List<string>();
            if (dt.Rows.Count > 0)
            {
                List<Word> wordlist = ReadDataBase(TableName);
                // The key name is lowercased so it can be compared with lowercased DataTable
                // column names. It stays "" when the table has no key column.
                string idString = "";
                foreach (Word wm in wordlist)
                {
                    if (wm.ColStat == true)
                    {
                        idString = wm.ColName.ToLower();
                        break;
                    }
                }
                wordlist = null;

                StringBuilder s = new StringBuilder();
                // The column list and each value list both walk dt.Columns in order and skip the
                // same key column, which keeps every value aligned with its column name.
                foreach (DataColumn dc in dt.Columns)
                {
                    if (!dc.ColumnName.ToLower().Equals(idString))
                    {
                        s.Append(QuoteName(dc.ColumnName) + ",");
                    }
                }
                string ColName = s.ToString().TrimEnd(',');
                // When every column is the key, or dt has no columns, no statement is built.
                if (!string.IsNullOrEmpty(ColName))
                {
                    if (DataRow_i == 0)
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            string v = "";
                            for (int j = 0; j < dt.Columns.Count; j++)
                            {
                                if (!dt.Columns[j].ColumnName.ToLower().Equals(idString))
                                {
                                    // Types are matched by substring of the lowercased full type
                                    // name. "system.int32", "system.uint16" and "system.decimal"
                                    // count as numeric. "system.double" and "system.single"
                                    // contain none of the words, so they are quoted as text.
                                    string tyname = dt.Columns[j].DataType.ToString().ToLower();
                                    // Override keys are looked up by the trimmed, lowercased
                                    // column name, so TableValue must be filled with lowercase
                                    // keys.
                                    if (TableValue.ContainsKey(dt.Columns[j].ColumnName.Trim().ToLower()))
                                    {
                                        if (tyname.Contains("boolean"))
                                        {
                                            // For boolean columns, trailing 'N' characters are
                                            // trimmed from the override. The result becomes 0 only
                                            // when the rest equals "false" ignoring case; any
                                            // other value, including "0", becomes 1.
                                            v += (TableValue[dt.Columns[j].ColumnName.Trim().ToLower()].ToString().TrimEnd('N').Equals("false", StringComparison.OrdinalIgnoreCase) ? "0" : "1") + ",";
                                        }
                                        else if ((tyname.Contains("decimal") || tyname.Contains("numeric") || tyname.Contains("int")))
                                        {
                                            v += TableValue[dt.Columns[j].ColumnName.Trim().ToLower()].ToString().TrimEnd('N') + ",";
                                        }
                                        else
                                        {
                                            // Text overrides get only an N prefix and no quotes,
                                            // so the override must carry its own quotes: "'abc'"
                                            // becomes N'abc'.
                                            v += "N" + TableValue[dt.Columns[j].ColumnName.Trim().ToLower()].ToString().TrimEnd('N') + ",";
                                        }
                                    }
                                    else if (tyname.Contains("boolean"))
                                    {
                                        // Row booleans print as "True" or "False" before
                                        // lowercasing. A DBNull prints as "", so it becomes 1.
                                        v += (dr[j].ToString().ToLower().Equals("false") ? "0" : "1") + ",";
                                    }
                                    else if ((tyname.Contains("decimal") || tyname.Contains("numeric") || tyname.Contains("int")))
                                    {
                                        // Numeric row values are written as-is when fun.IsNumeric
                                        // accepts them; otherwise the SQL keyword null is written.
                                        v += (fun.IsNumeric(dr[j].ToString()) ? dr[j].ToString() : "null") + ",";
                                    }
                                    else
                                    {
                                        // Text is wrapped in N'...' with single quotes doubled,
                                        // e.g. O'Neil becomes N'O''Neil'.
                                        v += "N'" + dr[j].ToString().Replace("'", "''") + "',";
                                    }
                                }
                            }
                            if (!string.IsNullOrEmpty(v))
                            {
                                // Example of the result: INSERT INTO [News]
                                // ([Title],[Hits])VALUES(N'Hello',5).
                                SQLList.Add("INSERT INTO " + QuoteName(TableName) + " (" + ColName + ")VALUES(" + v.TrimEnd(',') + ")");
                            }
                        }
                    }
                    else
                    {
                        // Single-row mode reads dt.Rows[DataRow_i], which must be in range. Unlike
                        // the all-rows mode, an override here is inserted exactly as given, with
                        // no boolean conversion, N prefix or trimming.
                        string v = "";
                        for (int j = 0; j < dt.Columns.Count; j++)
                        {
                            if (!dt.Columns[j].ColumnName.ToLower().Equals(idString))
                            {
                                if (TableValue.ContainsKey(dt.Columns[j].ColumnName.Trim().ToLower()))
                                {
                                    v += TableValue[dt.Columns[j].ColumnName.Trim().ToLower()].ToString() + ",";
                                }
                                else
                                {
                                    string tyname = dt.Columns[j].DataType.ToString().ToLower();
                                    if (tyname.Contains("boolean"))
                                    {
                                        v += (dt.Rows[DataRow_i][j].ToString().ToLower().Equals("false") ? "0" : "1") + ",";
                                    }
                                    else if ((tyname.Contains("decimal") || tyname.Contains("numeric") || tyname.Contains("int")))
                                    {
                                        v += (fun.IsNumeric(dt.Rows[DataRow_i][j].ToString()) ? dt.Rows[DataRow_i][j].ToString() : "null") + ",";
                                    }
                                    else
                                    {
                                        v += "N'" + dt.Rows[DataRow_i][j].ToString().Replace("'", "''") + "',";
                                    }
                                }
                            }
                        }
                        if (!string.IsNullOrEmpty(v))
                        {
                            SQLList.Add("INSERT INTO " + QuoteName(TableName) + " (" + ColName + ")VALUES(" + v.TrimEnd(',') + ")");
                        }
                    }
                }
            }
            return SQLList;
        }

        //读数据库名
        public string GetMdbDbo()
        {
            return "";
        }
        //创建默认值
        public void CreateWordDefault(string tableName, string fieldName, string DefaultValue)
        {

        }
        //还原数据库
        public bool RestoreDataBase(string databasename, string databasefile, ref string errormessage, bool forceRestore)
        {

            return true;
        }
        //复制DataTable
        public void CopyDataTable(string TableName, DataTable dt)
        {

        }
        //读数据库名称
        public string ReadName()
        {
            return "";
        }
        //备份数据库
        public bool BackupDatabase(string TableName, string filename)
        {
            return true;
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
            return null;
        }

        public MdbMessage ReadLogMessage()
        {
            return null;
        }

        public bool Compression()
        {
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
    }
}
