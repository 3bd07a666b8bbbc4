using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using System.Text;
using Base.Conn;
using Base.DataBase.Model;

namespace Base.DataBase.SQLite
{
    /// <summary>
    /// SQLite 数据库操作(无存储过程、函数、字段描述、日志文件)
    /// </summary>
    public class DataBase : DataBaseInterface
    {
        /// <summary>
        /// The caller owns this connection; every statement here runs on it, and this class never
        /// disposes it.
        /// </summary>
        private Database db;

        public DataBase(Database db)
        {
            this.db = db;
        }

        //对象名加方括号
        private static string QuoteName(string name)
        {
            // For example, a]b becomes [a]]b]; SQLite accepts bracketed identifiers.
            return "[" + (name ?? "").Replace("]", "]]") + "]";
        }

        private string DataSource()
        {
            // The file path comes from the Data Source entry of the connection string, and
            // ReadName and ReadMdbMessage build on it.
            return new SQLiteConnectionStringBuilder(db.ViewSQLConnectionString()).DataSource;
        }

        //读数据库名(SQLite无架构)
        public string GetMdbDbo()
        {
            return "";
        }

        //新建数据库文件,成功返回空
        public string CreateDataBase(string LocalFilePath)
        {
            try
            {
                // Failure is reported as the exception's message instead of being thrown.
                SQLiteConnection.CreateFile(LocalFilePath);
                return "";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        //获取主键名
        public string MdbIndex(string TableName)
        {
            // Picks the first column whose pk flag is set. With a composite key only that first
            // column is named, and a table without a key gives "".
            Word w = ReadDataBase(TableName).Find(delegate(Word x) { return x.ColStat; });
            return w == null ? "" : w.ColName;
        }

        //新建表(SQLite的表至少需要一列,因此带自增[id])
        public void CreateMdb(string mname)
        {
            CreateMdbID(mname);
        }

        public void CreateMdbID(string mname)
        {
            // Any existing table of that name is dropped first, along with its data.
            DeleteMdb(mname);
            db.ExeSql("CREATE TABLE " + QuoteName(mname) + "([id] INTEGER PRIMARY KEY AUTOINCREMENT)");
        }

        public void DeleteMdb(string mname)
        {
            db.ExeSql("DROP TABLE IF EXISTS " + QuoteName(mname));
        }

        public void ModiMdbName(string OldName, string NewName)
        {
            db.ExeSql("ALTER TABLE " + QuoteName(OldName) + " RENAME TO " + QuoteName(NewName));
        }

        public void ModiWordName(string TableName, string OldWordName, string NewWordName)
        {
            db.ExeSql("ALTER TABLE " + QuoteName(TableName) + " RENAME COLUMN " + QuoteName(OldWordName) + " TO " + QuoteName(NewWordName));
        }

        //设置默认值(重建表)
        public void CreateWordDefault(string tableName, string fieldName, string DefaultValue)
        {
            // The default is always written as a quoted text literal, so O'Neil becomes 'O''Neil';
            // passing null for the type keeps the column's type.
            RebuildTable(tableName, fieldName, null, "'" + (DefaultValue ?? "").Replace("'", "''") + "'");
        }

        //从备份文件还原整个库
        public bool RestoreDataBase(string databasename, string databasefile, ref string errormessage, bool forceRestore)
        {
            try
            {
                using (SQLiteConnection source = new SQLiteConnection("Data Source=" + databasefile))
                using (SQLiteConnection target = new SQLiteConnection(db.ViewSQLConnectionString()))
                {
                    source.Open();
                    target.Open();
                    // Copies every page of the backup file's main database in one step (-1 pages),
                    // replacing the contents of the live database.
                    source.BackupDatabase(target, "main", "main", -1, null, 0);
                }
                return true;
            }
            catch (Exception ex)
            {
                // The reason goes back through errormessage instead of as an exception.
                errormessage = ex.Message;
                return false;
            }
        }

        //复制DataTable到表
        public void CopyDataTable(string TableName, DataTable dt)
        {
            // A null table, or one without columns, inserts nothing.
            if (dt == null || dt.Columns.Count == 0) return;
            List<string> cols = new List<string>();
            List<string> pars = new List<string>();
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                cols.Add(QuoteName(dt.Columns[i].ColumnName));
                pars.Add("@p" + i);
            }
            // One statement is built once and reused for every row. Values bind by position, so
            // @p0 carries the first column.
            string sql = "INSERT INTO " + QuoteName(TableName) + " (" + string.Join(",", cols.ToArray()) + ") VALUES (" + string.Join(",", pars.ToArray()) + ")";
            foreach (DataRow dr in dt.Rows)
            {
                DbParameter[] ps = new DbParameter[dt.Columns.Count];
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    ps[i] = db.CreateParameter("@p" + i, dr[i]);
                }
                db.ExeSql(sql, ps);
            }
        }

        public bool ExistsMdb(string Mname)
        {
            object o = db.GetValue("SELECT COUNT(*) FROM sqlite_master WHERE type='table' AND name=@name", db.CreateParameter("@name", Mname));
            // A count of "" or "0" means there is no such table.
            return Convert.ToString(o) != "" && Convert.ToString(o) != "0";
        }

        //库名为数据文件名
        public string ReadName()
        {
            // For example, Data Source=data/app.db gives app.
            return Path.GetFileNameWithoutExtension(DataSource());
        }

        //备份整个库到文件
        public bool BackupDatabase(string TableName, string filename)
        {
            try
            {
                using (SQLiteConnection source = new SQLiteConnection(db.ViewSQLConnectionString()))
                using (SQLiteConnection target = new SQLiteConnection("Data Source=" + filename))
                {
                    source.Open();
                    target.Open();
                    // Same single-step page copy as RestoreDataBase but in the other direction:
                    // the live database is written into filename.
                    source.BackupDatabase(target, "main", "main", -1, null, 0);
                }
                return true;
            }
            catch (Exception ex)
            {
                // Failure is logged and reported only as false, unlike RestoreDataBase, which
                // passes the message back.
                Error.Error.WriteError(ex);
                return false;
            }
        }

        public bool CreateWord(string mname, string wid, string dataType, string Default)
        {
            string def = "";
            if (!string.IsNullOrEmpty(Default))
            {
                // Types containing int, decimal or bit, and defaults already starting with a
                // quote, are written as given; anything else is quoted. For example, int with 5
                // gives DEFAULT 5, and varchar with abc gives DEFAULT 'abc'.
                def = (dataType.Contains("int") || dataType.Contains("decimal") || dataType.Contains("bit") || Default.StartsWith("'")) ? " DEFAULT " + Default : " DEFAULT '" + Default.Replace("'", "''") + "'";
            }
            return db.ExeSql("ALTER TABLE " + QuoteName(mname) + " ADD COLUMN " + QuoteName(wid) + " " + dataType + def);
        }

        //删除列(重建表)
        public bool DeleteWord(string mname, string wid)
        {
            // An empty newType tells RebuildTable to leave the column out.
            return RebuildTable(mname, wid, "", null);
        }

        //修改列类型(重建表)
        public void LengthWord(string mname, string wid, string wtype)
        {
            RebuildTable(mname, wid, wtype, null);
        }

        /// <summary>
        /// SQLite 不能删除列或改列类型/默认值:按 pragma table_info 建新表、复制数据、换名。
        /// newType 为空字符串时删去该列,为 null 时不改类型;newDefault 为 null 时不改默认值。
        /// </summary>
        private bool RebuildTable(string table, string column, string newType, string newDefault)
        {
            // table_info gives one row per column in declaration order, with name, type, notnull,
            // dflt_value and pk.
            DataTable info = db.GetData("PRAGMA table_info(" + QuoteName(table) + ")");
            List<string> defs = new List<string>();
            List<string> keep = new List<string>();
            List<string> pk = new List<string>();
            foreach (DataRow r in info.Rows)
            {
                string name = r["name"].ToString();
                // Column names are matched ignoring case.
                bool target = name.Equals(column, StringComparison.OrdinalIgnoreCase);
                if (target && newType == "") continue;
                string type = target && newType != null ? newType : r["type"].ToString();
                // dflt_value holds the default as SQL text, so it is written back as is; an empty
                // value means no DEFAULT clause.
                string dflt = target && newDefault != null ? newDefault : Convert.ToString(r["dflt_value"]);
                defs.Add(QuoteName(name) + " " + type + (Convert.ToString(r["notnull"]) == "1" ? " NOT NULL" : "") + (dflt.Length > 0 ? " DEFAULT " + dflt : ""));
                keep.Add(QuoteName(name));
                // Key columns are gathered into one table-level PRIMARY KEY clause appended after
                // the column definitions.
                if (Convert.ToString(r["pk"]) != "0") pk.Add(QuoteName(name));
            }
            info.Dispose();
            // No kept columns means the table does not exist or its only column was being dropped,
            // so false is returned before anything changes.
            if (keep.Count == 0) return false;
            if (pk.Count > 0) defs.Add("PRIMARY KEY (" + string.Join(",", pk.ToArray()) + ")");
            // For example, Orders is rebuilt as [Orders_rebuild]: create it, copy the kept
            // columns, drop Orders, then rename the copy to Orders.
            string tmp = QuoteName(table + "_rebuild");
            string cols = string.Join(",", keep.ToArray());
            // The && chain stops at the first step that returns false, so the original table is
            // dropped only after the copy succeeded.
            return db.ExeSql("CREATE TABLE " + tmp + " (" + string.Join(",", defs.ToArray()) + ")")
                && db.ExeSql("INSERT INTO " + tmp + " (" + cols + ") SELECT " + cols + " FROM " + QuoteName(table))
                && db.ExeSql("DROP TABLE " + QuoteName(table))
                && db.ExeSql("ALTER TABLE " + tmp + " RENAME TO " + QuoteName(table));
        }

        public string ReadDataBaseOption(string s)
        {
            StringBuilder option = new StringBuilder();
            foreach (Table t in ReadDataBase())
            {
                // Builds an HTML option tag for every table and marks the one equal to s, ignoring
                // case, as selected.
                option.Append("<option value=\"" + t.Name + "\"" + (s.Equals(t.Name, StringComparison.InvariantCultureIgnoreCase) ? " selected" : "") + ">" + t.Name + "</option>");
            }
            return option.ToString();
        }

        public List<Table> ReadDataBase()
        {
            List<Table> tList = new List<Table>();
            // Internal sqlite_ tables are left out, and the rest are sorted by name.
            DataTable dt = db.GetData("SELECT name FROM sqlite_master WHERE type='table' AND name NOT LIKE 'sqlite_%' ORDER BY name");
            foreach (DataRow r in dt.Rows)
            {
                Table t = new Table();
                t.Name = r["name"].ToString();
                tList.Add(t);
            }
            dt.Dispose();
            return tList;
        }

        public string ReadDataItem(string DataBase, string s)
        {
            StringBuilder option = new StringBuilder();
            foreach (Word wm in ReadDataBase(DataBase))
            {
                // Option values carry the bracketed column name, so s must be given in the same
                // [name] form to be selected.
                option.Append("<option value=\"[" + wm.ColName + "]\"" + (s.Equals("[" + wm.ColName + "]", StringComparison.InvariantCultureIgnoreCase) ? " selected" : "") + ">" + wm.ColName + "</option>");
            }
            return option.ToString();
        }

        //读列:类型如 varchar(50) 或 decimal(18,2) 拆为类型名、长度、小数位
        public List<Word> ReadDataBase(string TableName)
        {
            List<Word> wordlist = new List<Word>();
            DataTable dt = db.GetData("PRAGMA table_info(" + QuoteName(TableName) + ")");
            foreach (DataRow r in dt.Rows)
            {
                Word w = new Word();
                w.ColName = r["name"].ToString();
                w.ColStat = Convert.ToString(r["pk"]) != "0";
                string type = r["type"].ToString();
                // For example, decimal(18,2) gives TypeName decimal, Length 18 and Xscale 2;
                // varchar(50) gives 50 and 0; TEXT gives TEXT with 0 and 0. A number that does not
                // parse leaves 0.
                int l = type.IndexOf('(');
                w.TypeName = l >= 0 ? type.Substring(0, l).Trim() : type;
                w.Length = 0;
                w.Xscale = 0;
                if (l >= 0)
                {
                    string[] n = type.Substring(l + 1).TrimEnd(')', ' ').Split(',');
                    int v;
                    if (int.TryParse(n[0].Trim(), out v)) w.Length = v;
                    if (n.Length > 1 && int.TryParse(n[1].Trim(), out v)) w.Xscale = v;
                }
                w.IsFulltextindexed = false;
                w.DefaultValue = Convert.ToString(r["dflt_value"]);
                // The default's name is built as DF_table_column rather than read from the
                // database, and only when a default exists.
                w.DefaultKeyName = w.DefaultValue.Trim().Length > 0 ? "DF_" + TableName + "_" + w.ColName : "";
                w.IsNullable = Convert.ToString(r["notnull"]) != "1";
                wordlist.Add(w);
            }
            dt.Dispose();
            return wordlist;
        }

        /// <summary>
        /// Column descriptions are not kept: reads return empty, and the add, change and delete
        /// members do nothing.
        /// </summary>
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

        //数据文件信息(大小单位KB)
        public MdbMessage ReadMdbMessage()
        {
            MdbMessage m = new MdbMessage();
            string file = DataSource();
            m.Name = ReadName();
            m.FileName = file;
            // Whole KB of the file on disk, so 5000 bytes gives 4; 0 when the path is not an
            // existing file.
            long size = System.IO.File.Exists(file) ? new FileInfo(file).Length / 1024 : 0;
            object pages = db.GetValue("PRAGMA page_count");
            object free = db.GetValue("PRAGMA freelist_count");
            object pageSize = db.GetValue("PRAGMA page_size");
            long used = (Convert.ToInt64(pages ?? 0) - Convert.ToInt64(free ?? 0)) * Convert.ToInt64(pageSize ?? 0) / 1024;
            m.Size = size.ToString();
            m.UsedSpace = used.ToString();
            // The ids are fixed: 1 for the data file and 2 for the log entry.
            m.FileID = "1";
            return m;
        }

        //SQLite 无单独日志文件
        public MdbMessage ReadLogMessage()
        {
            MdbMessage m = new MdbMessage();
            // Placeholder log entry named after the database, with zero sizes.
            m.Name = ReadName() + "_log";
            m.FileName = "";
            m.Size = "0";
            m.UsedSpace = "0";
            m.FileID = "2";
            return m;
        }

        public bool Compression()
        {
            // VACUUM rewrites the file and returns its free pages to the file system.
            return db.ExeSql("VACUUM");
        }

        public List<TableIndex> ReadIndex(string TableName)
        {
            List<TableIndex> list = new List<TableIndex>();
            // Only names are filled in; index_list also lists the indexes SQLite creates
            // automatically for UNIQUE and PRIMARY KEY constraints.
            DataTable dt = db.GetData("PRAGMA index_list(" + QuoteName(TableName) + ")");
            foreach (DataRow r in dt.Rows)
            {
                TableIndex t = new TableIndex();
                t.Name = r["name"].ToString();
                list.Add(t);
            }
            dt.Dispose();
            return list;
        }

        public List<IndexWord> ReadIndexRow(string TableName, string IndexName)
        {
            List<IndexWord> list = new List<IndexWord>();
            DataTable dt = db.GetData("PRAGMA index_xinfo(" + QuoteName(IndexName) + ")");
            foreach (DataRow r in dt.Rows)
            {
                // index_xinfo also returns auxiliary entries such as the rowid, whose name is
                // null, and those are skipped. desc and key are passed on as 1 or 0 text.
                if (r["name"] == DBNull.Value) continue;
                IndexWord w = new IndexWord();
                w.Name = r["name"].ToString();
                w.Descending = Convert.ToString(r["desc"]);
                w.IsIncluded = Convert.ToString(r["key"]);
                list.Add(w);
            }
            dt.Dispose();
            return list;
        }

        public void DeleteIndex(string TableName, string IndexName)
        {
            // IF EXISTS makes dropping a missing index harmless.
            db.ExeSql("DROP INDEX IF EXISTS " + QuoteName(IndexName));
        }

        /// <summary>
        /// The routine members return empty lists or strings, and the deletes do nothing.
        /// </summary>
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
        public string ReadStoreFunctionContent(string StoreName)
        {
            return "";
        }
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

        //主版本号,如 3
        public string GetVersion()
        {
            // Keeps the text before the first dot of sqlite_version().
            return GetVersionMess().Split('.')[0];
        }
        public string GetVersionMess()
        {
            return Convert.ToString(db.GetValue("SELECT sqlite_version()"));
        }

        public List<string> DataTable2SQL(DataTable dt, string TableName, Hashtable TableValue)
        {
            // A row index of 0 means every row.
            return DataTable2SQL(dt, TableName, 0, TableValue);
        }
        public string DataTable2SQLOne(DataTable dt, string TableName, int DataRow_i, Hashtable TableValue)
        {
            // Returns the first generated statement, which is the one for row DataRow_i when that
            // index is non-zero.
            return DataTable2SQL(dt, TableName, DataRow_i, TableValue)[0].ToString();
        }

        /// <summary>
        /// DataTable到INSERT语句(主键列除外)。DataRow_i为0时生成全部行,否则只生成该行。
        /// TableValue 中的值(key为小写列名)按原样写入。
        /// </summary>
        public List<string> DataTable2SQL(DataTable dt, string TableName, int DataRow_i, Hashtable TableValue)
        {
            List<string> SQLList = new List<string>();
            if (dt.Rows.Count == 0) return SQLList;
            // The primary key column, matched by lower-case name, is left out of every statement.
            string idString = MdbIndex(TableName).ToLower();
            List<int> cols = new List<int>();
            StringBuilder s = new StringBuilder();
            for (int j = 0; j < dt.Columns.Count; j++)
            {
                if (dt.Columns[j].ColumnName.ToLower().Equals(idString)) continue;
                cols.Add(j);
                s.Append((s.Length > 0 ? "," : "") + QuoteName(dt.Columns[j].ColumnName));
            }
            // A table whose only column is the key yields no statements.
            if (cols.Count == 0) return SQLList;
            List<DataRow> rows = new List<DataRow>();
            // 0 selects every row; any other value selects just that row by index.
            if (DataRow_i == 0)
                foreach (DataRow dr in dt.Rows) rows.Add(dr);
            else
                rows.Add(dt.Rows[DataRow_i]);
            foreach (DataRow dr in rows)
            {
                List<string> v = new List<string>();
                foreach (int j in cols)
                {
                    // TableValue keys are trimmed lower-case column names, and a matching value is
                    // written raw, such as an SQL expression.
                    string key = dt.Columns[j].ColumnName.Trim().ToLower();
                    string tyname = dt.Columns[j].DataType.ToString().ToLower();
                    // Checks run in order. First comes a TableValue override, then DBNull as null
                    // and booleans as 0 or 1, matched by substrings of names like system.boolean
                    // or system.int32. Numbers use the invariant culture, so 1.5 never becomes
                    // 1,5. DateTime values are quoted as yyyy-MM-dd HH:mm:ss. Anything else is
                    // quoted with ' doubled, so it's becomes 'it''s'.
                    if (TableValue != null && TableValue.ContainsKey(key))
                        v.Add(TableValue[key].ToString());
                    else if (dr[j] == DBNull.Value)
                        v.Add("null");
                    else if (tyname.Contains("boolean"))
                        v.Add(dr[j].ToString().ToLower().Equals("false") ? "0" : "1");
                    else if (tyname.Contains("decimal") || tyname.Contains("int") || tyname.Contains("double") || tyname.Contains("single"))
                        v.Add(Convert.ToString(dr[j], System.Globalization.CultureInfo.InvariantCulture));
                    else if (tyname.Contains("datetime"))
                        v.Add("'" + ((DateTime)dr[j]).ToString("yyyy-MM-dd HH:mm:ss") + "'");
                    else
                        v.Add("'" + dr[j].ToString().Replace("'", "''") + "'");
                }
                // Produces text such as INSERT INTO [T] ([A],[B])VALUES(1,'x').
                SQLList.Add("INSERT INTO " + QuoteName(TableName) + " (" + s + ")VALUES(" + string.Join(",", v.ToArray()) + ")");
            }
            return SQLList;
        }
    }
}
