/*
 * Carries out database administration on MySQL by sending statements through the wrapped Database
 * object's ExeSql, GetValue and GetData calls. Most queries read information_schema scoped to the
 * schema that ReadName gets from DATABASE(), so they act on whatever database the connection is
 * currently using. Edits that redefine a column, such as renaming, resizing or changing comments,
 * first read the column's type, default, comment and auto_increment state and then restate them,
 * because MySQL's CHANGE and MODIFY clauses replace the whole definition. Backup writes a plain
 * SQL script, RestoreDataBase executes such a script file on its own MySqlConnection, and
 * CopyDataTable and DataTable2SQL turn DataTable rows into INSERT text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using Base.Conn;
using System.Data.Common;
using Base.DataBase.Model;

namespace Base.DataBase.MySql
{
    /// <summary>
    /// All work goes through the single Database instance passed to the constructor, and the class
    /// keeps no other field, so one instance follows that connection's current schema.
    /// </summary>
    public class DataBase : DataBaseInterface
    {
        /// <summary>
        /// Shared connection wrapper used by every member except RestoreDataBase, which opens a
        /// separate MySqlConnection from the wrapper's connection string.
        /// </summary>
        Database db;

        /// <summary>
        /// Only stores the wrapper; no connection is opened here.
        /// </summary>
        public DataBase(Database db)
        {
            this.db = db;
        }

        #region 创建数据库
        /// <summary>
        /// 创建数据库
        /// </summary>
        /// <param name="DataBaseName">数据库名称</param>
        /// <returns></returns>
        public string CreateDataBase(string DataBaseName)
        {
            // The result carries error text: db.ErrMessage after the statement, an exception
            // message, or a fixed not-connected message when Open reports false.
            string strFalse = "";
            try
            {
                // Open has to succeed before the create statement is sent; when it returns false
                // no SQL runs.
                if (db.Open())
                {
                    try
                    {
                        // IF NOT EXISTS means a second call with the same name leaves the existing
                        // database alone instead of raising an error.
                        string strSql = string.Format("create database if not exists {0}; ", DataBaseName);
                        db.ExeSql(strSql, new DbParameter[0]);
                        // The outcome is read from ErrMessage and not from ExeSql's return value,
                        // so whatever the wrapper leaves there becomes the result.
                        strFalse = db.ErrMessage;
                    }
                    catch (Exception ex)
                    {
                        strFalse = ex.Message;
                    }
                }
                else
                {
                    strFalse = "未连接成功，请检查你输入的信息。";
                }
            }
            catch (Exception ex)
            {
                strFalse = ex.Message;
            }
            return strFalse;
        }
        #endregion

        #region 获取 Mdb dbo.
        public string GetMdbDbo()
        {
            // Produces a schema-qualifier prefix from the connected MySQL user name and caches it
            // under the key MdbDataBaseDBO, so the user() query runs only when the first cache
            // lookup returns null.
            Base.Cache.Cache Cache = new Base.Cache.Cache();

            object strMdbDbo = "";
            // The first lookup passes null and 0; a null result leads to computing the prefix
            // below.
            strMdbDbo = Cache.GetObject("MdbDataBaseDBO", null, 0);
            if (strMdbDbo == null)
            {

                string strMdbUserName = "";
                if (string.IsNullOrEmpty(strMdbUserName))
                {
                    // user() returns text in the form name@host, so app@localhost gives the prefix
                    // app. with a trailing dot. The text has to contain @, because IndexOf would
                    // return -1 and Substring would then throw.
                    strMdbUserName = db.GetValue(" select user();").ToString();
                    if (!string.IsNullOrEmpty(strMdbUserName))
                    {
                        strMdbUserName = strMdbUserName.Substring(0, strMdbUserName.IndexOf('@'));
                        strMdbDbo = strMdbUserName + ".";
                    }
                    else
                    {
                        // An empty user() result falls back to the prefix dbo.
                        strMdbDbo = "dbo.";
                    }
                }
                else
                {
                    strMdbDbo = "dbo.";
                }
                // This call passes the computed value and 1000000 and ignores the return value, so
                // it is made only for its effect on the MdbDataBaseDBO entry.
                Cache.GetObject("MdbDataBaseDBO", strMdbDbo, 1000000);
            }
            // The Cache instance is disposed on both the hit path and the miss path before
            // returning.
            Cache.Dispose();
            return strMdbDbo.ToString();
        }
        #endregion

        #region 获取 当前索引号
        /// <summary>
        /// 获取 当前索引号
        /// </summary>
        /// <param name="TableName">表名</param>
        /// <returns></returns>
        public string MdbIndex(string TableName)
        {
            // Finds the auto_increment column of the table in the current schema. MySQL allows at
            // most one such column per table, so a single value is enough. DataTable2SQL uses the
            // result to leave that column out of generated INSERTs.
            string sqlIndex = " SELECT t.COLUMN_NAME FROM information_schema.COLUMNS t WHERE t.extra='auto_increment' AND t.TABLE_SCHEMA='" + ReadName() + "' AND t.TABLE_NAME='" + TableName + "';";
            return db.GetValue(sqlIndex).ToString();
        }
        #endregion

        #region 恢复数据库
        /// <summary>
        /// 恢复数据库
        /// </summary>
        /// <param name="databasename">数据库名称</param>
        /// <param name="databasefile">备份文件物理路径</param>
        /// <param name="errormessage">错误信息</param>
        /// <param name="forceRestore">是否强制还原</param>
        /// <returns>
        /// 数据库恢复成功返回true,否则返回false
        /// </returns>
        public bool RestoreDataBase(string databasename, string databasefile, ref string errormessage, bool forceRestore)
        {
            bool res = false;
            // A missing file is reported through errormessage before any connection is opened.
            if (!System.IO.File.Exists(databasefile))
            {
                errormessage = "备份文件不存在。";
                return res;
            }
            try
            {
                // A separate MySqlConnection built from the wrapper's connection string runs the
                // script, so its current database can be switched without touching db. The using
                // block closes it even when the script fails.
                using (global::MySql.Data.MySqlClient.MySqlConnection conn = new global::MySql.Data.MySqlClient.MySqlConnection(db.ViewSQLConnectionString()))
                {
                    conn.Open();
                    // ChangeDatabase selects the target database, so unqualified table names in
                    // the script, as BackupDatabase writes them, land in databasename. The
                    // database has to exist already.
                    conn.ChangeDatabase(databasename);
                    // The whole file is read into memory and handed to MySqlScript, which splits
                    // it on its statement delimiter and runs the statements in order. A failing
                    // statement ends the restore with its message in errormessage, and the
                    // statements before it stay applied.
                    new global::MySql.Data.MySqlClient.MySqlScript(conn, System.IO.File.ReadAllText(databasefile)).Execute();
                }
                res = true;
            }
            catch (Exception ex)
            {
                errormessage = ex.Message;
            }
            return res;
        }
        #endregion

        #region 拷贝表数据
        /// <summary>
        /// 拷贝表
        /// </summary>
        /// <param name="TableName">需要拷贝的表名</param>
        /// <param name="dt">需要拷贝的数据</param>
        public void CopyDataTable(string TableName, DataTable dt)
        {
            //生成列不能写入
            foreach (DataRow DR in db.GetData("SELECT column_name FROM information_schema.COLUMNS WHERE TABLE_SCHEMA=DATABASE() AND TABLE_NAME=@TableName AND EXTRA LIKE '%GENERATED%'", db.CreateParameter("@TableName", TableName, DbType.String)).Rows)
            {
                // Generated columns are removed from the caller's DataTable itself, so dt no
                // longer has them after the call. MySQL does not accept explicit values for
                // generated columns.
                if (dt.Columns.Contains(DR[0].ToString())) dt.Columns.Remove(DR[0].ToString());
            }
            string strTabS = "";
            string strTabE = "";


            // The counts are taken after the generated columns are removed, so the placeholders
            // match the remaining columns.
            int rowcount = dt.Rows.Count;
            int columncount = dt.Columns.Count;

            string Cname = "";
            string Ctext = "";

            for (int i = 0; i < columncount; i++)
            {
                // Builds the backquoted column list and a matching placeholder list, for example
                // @v0@,@v1@,@v2@ for three columns, with no comma after the last entry.
                Cname = Cname + "`" + dt.Columns[i].ColumnName.ToString() + "`" + (!(i + 1).Equals(columncount) ? "," : "");
                // The closing @ keeps @v1@ distinct from the start of @v10@, so the Replace for
                // column 1 cannot touch column 10.
                Ctext = Ctext + "@v" + i + "@" + (!(i + 1).Equals(columncount) ? "," : "");
            }

            string inserttext = "insert into `" + TableName + "`(" + Cname + ") values (" + Ctext + ")\r\n";

            string inserttext1 = "";

            string DataType = "";

            StringBuilder tempsql = new StringBuilder();

            for (int rowloop = 0; rowloop < rowcount; rowloop++)
            {
                // Each row starts from a fresh copy of the template, and every placeholder is
                // swapped for a literal chosen by the column's .NET type.
                inserttext1 = inserttext;
                for (int colloop = 0; colloop < columncount; colloop++)
                {
                    // The type is matched on the lower-cased .NET type name, such as system.int32
                    // or system.datetime. The boolean test comes first, and any name containing
                    // int, such as int16 or uint64, goes to the numeric branch.
                    DataType = dt.Columns[colloop].DataType.ToString().ToLower();
                    // Booleans become 0 only for the text false; any other text, including the
                    // empty text of DBNull, becomes 1. Dates that IsDate accepts are written as
                    // 'yyyy-MM-dd HH:mm:ss' and numbers that IsNumeric accepts are written bare;
                    // both become null otherwise. All other types are quoted after passing through
                    // Fun.fun.NoCon.
                    if (DataType.Contains("boolean"))
                        inserttext1 = inserttext1.Replace("@v" + colloop.ToString() + "@", (dt.Rows[rowloop][colloop].ToString().ToLower().Equals("false") ? "0" : "1"));
                    else if (DataType.Contains("datetime"))
                        inserttext1 = inserttext1.Replace("@v" + colloop.ToString() + "@", (Fun.fun.IsDate(dt.Rows[rowloop][colloop].ToString()) ? "'" + Convert.ToDateTime(dt.Rows[rowloop][colloop]).ToString("yyyy-MM-dd HH:mm:ss") + "'" : "null"));
                    else if (DataType.Contains("decimal") || DataType.Contains("double") || DataType.Contains("numeric") || DataType.Contains("int"))
                        inserttext1 = inserttext1.Replace("@v" + colloop.ToString() + "@", (Fun.fun.IsNumeric(dt.Rows[rowloop][colloop].ToString()) ? dt.Rows[rowloop][colloop].ToString() : "null"));
                    else
                        inserttext1 = inserttext1.Replace("@v" + colloop.ToString() + "@", "'" + Fun.fun.NoCon(dt.Rows[rowloop][colloop].ToString()) + "'");
                }

                // Row statements are joined with semicolons into one batch.
                tempsql.Append(inserttext1 + ";");

                // A batch is sent every 1000 rows and once more at the last row, so 2500 rows go
                // out as batches of 1000, 1000 and 500. With no rows the loop never runs and
                // nothing is sent.
                if ((rowloop + 1) % 1000 == 0 || rowloop + 1 == rowcount)
                {
                    db.ExeSql(strTabS + tempsql.ToString()+ strTabE, new DbParameter[0]);
                    // Clearing the builder limits each batch to its own rows.
                    tempsql.Remove(0, tempsql.Length);
                }
            }
        }
        #endregion

        #region 创建表
        /// <summary>
        /// Delegates to CreateMdbID, so any existing table of that name is dropped and replaced by
        /// one that has only an auto-increment id key.
        /// </summary>
        public void CreateMdb(string mname)
        {
            CreateMdbID(mname);
        }
        #endregion

        #region 创建表ID
        public void CreateMdbID(string tableName)
        {
            // The drop comes first so the call replaces an existing table, and that table's rows
            // are discarded.
            DeleteMdb(tableName);
            // The new table starts with a single id column: int, primary key, not null and
            // auto_increment.
            string strSql = " create table " + tableName + "( id int primary key not null auto_increment);";
            db.ExeSql(strSql, new DbParameter[0]);
        }
        #endregion

        #region 删除表
        public void DeleteMdb(string mname)
        {
            // IF EXISTS keeps the drop from failing when the table is absent.
            string strSql = " DROP TABLE IF EXISTS " + mname + ";";
            db.ExeSql(strSql, new DbParameter[0]);
        }
        #endregion

        #region 修改表名
        public void ModiMdbName(string OldName, string NewName)
        {
            db.ExeSql(" alter table " + OldName + " rename to " + NewName + ";", new DbParameter[0]);
        }
        #endregion

        #region 修改字段名

        public void ModiWordName(string TableName, string OldWordName, string NewWordName)
        {
            // The full column_TYPE, such as varchar(50) or int(11) unsigned, is read so the
            // renamed column keeps its type.
            string strWordType = db.GetValue(" select  column_TYPE from information_schema.COLUMNS where TABLE_SCHEMA='" + ReadName() + "' and TABLE_NAME='" + TableName + "'and column_name = '" + OldWordName + "';").ToString();
            // CHANGE redefines the column completely, so DefaultAndCommnet appends the old
            // auto_increment, comment and default. Without them the rename would drop those
            // attributes.
            string strSql = DefaultAndCommnet(TableName, OldWordName, "alter table " + TableName + " change " + OldWordName + " " + NewWordName + "  " + strWordType);
            db.ExeSql(strSql, new DbParameter[0]);
        }

        #endregion

        #region 创建字段默认值
        /// <summary>
        /// 创建字段默认值
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="fieldName">字段名</param>
        /// <param name="DefaultValue">字段默认值</param>
        public void CreateWordDefault(string tableName, string fieldName, string DefaultValue)
        {
            
                db.ExeSql(" alter table [" + tableName + "] alter column [" + fieldName + "] drop default; alter table [" + tableName + "] alter column [" + fieldName + "] set default " + DefaultValue + ";", new DbParameter[0]);
         
           
        }
        #endregion

        #region 判断表是否存在
        public bool ExistsMdb(string Mname)
        {
            bool IsExist = false;
            // The count is scoped to DATABASE(), so a table of the same name in another schema is
            // not counted.
            string strSql = " SELECT count( * ) FROM information_schema.TABLES WHERE table_name = '" + Mname + "' AND table_schema = DATABASE();";
            string strResult = db.GetValue(strSql).ToString();
            // Any count other than 0 means the table exists; empty result text counts as absent.
            if (strResult.Length > 0 && !strResult.Equals("0"))
            {
                IsExist = true;
            }
            return IsExist;
        }
        #endregion

        #region 读取数据库名称
        /// <summary>
        /// Returns the connection's current schema. Most information_schema queries in the class
        /// embed this value, and each call costs a round trip.
        /// </summary>
        public string ReadName()
        {
            string strSql = " select DATABASE();";
            return db.GetValue(strSql).ToString();
        }
        #endregion

        #region 备份数据库
        /// <summary>
        /// For each base table of the current schema, writes a script with a DROP, the CREATE
        /// statement and one INSERT per row. Any exception is logged through Error.WriteError and
        /// the method returns false.
        /// </summary>
        public bool BackupDatabase(string TableName, string filename)
        {
            bool res = false;
            try
            {
                // UTF8Encoding(false) writes no byte-order mark, and the append flag false
                // overwrites any existing file.
                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(filename, false, new UTF8Encoding(false)))
                {
                    // Foreign-key checks are turned off at the start of the script so tables can
                    // be dropped and filled in any order; the final line turns them back on.
                    sw.WriteLine("SET FOREIGN_KEY_CHECKS=0;");
                    foreach (Table t in ReadDataBase())
                    {
                        sw.WriteLine("DROP TABLE IF EXISTS `" + t.Name + "`;");
                        // SHOW CREATE TABLE returns the table name in column 0 and the CREATE
                        // TABLE text in column 1, so Rows[0][1] is the statement that recreates
                        // the table.
                        sw.WriteLine(db.GetData("SHOW CREATE TABLE `" + t.Name + "`").Rows[0][1].ToString() + ";");
                        //生成列不能写入
                        List<string> ListWord = new List<string>();
                        // Only non-generated columns are dumped, in ordinal order. The same list
                        // feeds both the SELECT and the INSERT, so values line up with column
                        // names by position.
                        foreach (DataRow DR in db.GetData("SELECT column_name FROM information_schema.COLUMNS WHERE TABLE_SCHEMA=DATABASE() AND TABLE_NAME=@TableName AND EXTRA NOT LIKE '%GENERATED%' ORDER BY ORDINAL_POSITION", db.CreateParameter("@TableName", t.Name, DbType.String)).Rows)
                        {
                            ListWord.Add("`" + DR[0].ToString() + "`");
                        }
                        string Cname = string.Join(",", ListWord.ToArray());
                        DataTable dt = db.GetData("SELECT " + Cname + " FROM `" + t.Name + "`");
                        foreach (DataRow DR in dt.Rows)
                        {
                            string[] Vall = new string[dt.Columns.Count];
                            for (int i = 0; i < Vall.Length; i++)
                            {
                                // SqlValue turns each value into a literal according to its
                                // runtime type.
                                Vall[i] = SqlValue(DR[i]);
                            }
                            sw.WriteLine("INSERT INTO `" + t.Name + "`(" + Cname + ") VALUES(" + string.Join(",", Vall) + ");");
                        }
                        dt.Dispose();
                    }
                    sw.WriteLine("SET FOREIGN_KEY_CHECKS=1;");
                }
                // res is set only after the writer has been disposed, so true means the whole
                // script was written and flushed.
                res = true;
            }
            catch (Exception ex)
            {
                // After a failure the file can hold a partial script, because whatever was written
                // before the exception is flushed when the writer is disposed.
                Error.Error.WriteError(ex);
            }
            return res;
        }

        /// <summary>
        /// 值转为SQL脚本中的写法
        /// </summary>
        string SqlValue(object v)
        {
            // Both null and DBNull become the keyword NULL.
            if (v == null || v == DBNull.Value) return "NULL";
            // Booleans are written as 1 or 0.
            if (v is bool) return (bool)v ? "1" : "0";
            // Dates are quoted in yyyy-MM-dd HH:mm:ss form, which does not depend on the current
            // culture.
            if (v is DateTime) return "'" + ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss") + "'";
            // Byte arrays become a hex literal. Bytes 0A and FF give the BitConverter text 0A-FF,
            // and removing the dashes gives X'0AFF'.
            if (v is byte[]) return "X'" + BitConverter.ToString((byte[])v).Replace("-", "") + "'";
            // Numeric types are formatted with the invariant culture, so the decimal separator is
            // always a dot: 1.5 stays 1.5 even where the current culture would write 1,5.
            if (v is sbyte || v is byte || v is short || v is ushort || v is int || v is uint || v is long || v is ulong || v is decimal || v is double || v is float)
                return Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture);
            // Every other value, such as a string, Guid or TimeSpan, is turned into text and
            // escaped with MySqlHelper.EscapeString before quoting.
            return "'" + global::MySql.Data.MySqlClient.MySqlHelper.EscapeString(Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture)) + "'";
        }
        #endregion

        #region 创建字段
        /// <summary>
        /// 创建字段
        /// </summary>
        /// <param name="mname"></param>
        /// <param name="wid"></param>
        /// <param name="dataType"></param>
        public bool CreateWord(string mname, string wid, string dataType, string Default)
        {
            string strSql = "";
            // The existence check is wrapped in a temporary stored procedure because MySQL allows
            // IF ... THEN only inside stored programs. The procedure drops the column if present
            // and adds it again with the given type, and the same batch calls the procedure and
            // then drops it. The column's existing data is lost. DEFAULT is appended only when
            // Default is non-empty, and Default must not be null because its Length is read.
            strSql = " create procedure add_col_homework() BEGIN IF EXISTS (SELECT 1 FROM information_schema.COLUMNS WHERE TABLE_SCHEMA='" + ReadName() + "' AND table_name='" + mname + "' AND COLUMN_NAME='" + wid + "') THEN  ALTER TABLE [" + mname + "]  DROP COLUMN [" + wid + "]; END IF;  ALTER TABLE [" + mname + "] ADD COLUMN [" + wid + "] " + dataType + (Default.Length > 0 ? " DEFAULT " + Default : "") + ";END;call add_col_homework();drop procedure if exists add_col_homework;";
            return db.ExeSql(strSql, new DbParameter[0]);
        }
        #endregion

        #region 删除字段
        /// <summary>
        /// 删除字段
        /// </summary>
        /// <param name="mname">表名</param>
        /// <param name="wid">列名</param>
        public bool DeleteWord(string mname, string wid)
        {
            // Drops the column together with its data and returns ExeSql's result.
            string strSql = " alter table " + mname + " drop " + wid + ";";
            return db.ExeSql(strSql, new DbParameter[0]);
        }
        #endregion

        #region 修改字段长度

        /// <summary>
        /// 修改字段长度
        /// </summary>
        /// <param name="mname"></param>
        /// <param name="wid"></param>
        /// <param name="wtype"></param>
        public void LengthWord(string mname, string wid, string wtype)
        {
            // MODIFY COLUMN with the new type replaces the whole definition, so DefaultAndCommnet
            // appends auto_increment, comment and default from the column's current state. Whether
            // the default is quoted follows the column's type before the change.
            string strSql = DefaultAndCommnet(mname, wid, " alter table " + mname + " modify column  " + wid + " " + wtype);
            db.ExeSql(strSql, new DbParameter[0]);
        }
        #endregion

        #region 读取数据库列表
        /// <summary>
        /// 读取数据库列表
        /// </summary>
        /// <returns>返回数据库列表下拉项内容</returns>
        public string ReadDataBaseOption(string s)
        {
            // Produces one HTML option per base table and marks as selected the option whose name
            // equals s when case is ignored. s must not be null.
            StringBuilder strRes = new StringBuilder();
            List<Table> ListTable = ReadDataBase();
            foreach (Table bm in ListTable)
            {
                strRes.Append("<option value=\"" + bm.Name + "\"" + (s.Equals(bm.Name, StringComparison.InvariantCultureIgnoreCase) ? " selected" : "") + ">" + bm.Name + "</option>");
            }
            return strRes.ToString();
        }
        #endregion
        #region 读取数据库列表
        /// <summary>
        /// 读取数据库列表
        /// </summary>
        /// <returns>返回数据库列表</returns>
        public List<Table> ReadDataBase()
        {
            List<Table> ListTable = new List<Table>();
            // Only BASE TABLE rows of the current schema are read, so views are left out.
            string strSql = " select table_name as name from information_schema.tables where table_schema='" + ReadName() + "' and table_type='BASE TABLE';";
            DataTable dt = db.GetData(strSql);
            Table t;
            foreach (DataRow DR in dt.Rows)
            {
                t = new Table();
                // The query aliases the column as lower-case name. The lookup by "Name" still
                // finds it, because DataTable column names match case-insensitively when that is
                // unambiguous.
                t.Name = DR["Name"].ToString();
                ListTable.Add(t);
            }
            dt.Dispose();
            return ListTable;
        }
        #endregion
        #region 读取字段
        /// <summary>
        /// 读取字段
        /// </summary>
        /// <param name="DataBase">数据库名称</param>
        /// <returns>返回字段下拉项内容</returns>
        public string ReadDataItem(string DataBase, string s)
        {
            // The DataBase argument is passed to ReadDataBase(string), which treats it as a table
            // name and returns that table's columns.
            StringBuilder strRes = new StringBuilder();
            List<Word> ListWord = ReadDataBase(DataBase);
            foreach (Word w in ListWord)
            {
                // Option values wrap the column name in square brackets, and s is compared in that
                // bracketed form, for example [Title].
                strRes.Append("<option value=\"[" + w.ColName + "]\"" + (s.Equals("[" + w.ColName + "]", StringComparison.InvariantCultureIgnoreCase) ? " selected" : "") + ">" + w.ColName + "</option>");
            }
            return strRes.ToString();
        }
        #endregion
        #region 读取表中字段属性
        /// <summary>
        /// 读取表中字段属性
        /// </summary>
        /// <param name="TableName">表名</param>
        /// <returns></returns>
        public List<Word> ReadDataBase(string TableName)
        {
            string strSql = "";

            // SHOW INDEX returns one row per indexed column; only the columns of FULLTEXT indexes
            // are collected.
            string Index = "show index from " + TableName + ";";
            DataTable dtIndex = db.GetData(Index);
            StringBuilder strIndex = new StringBuilder();
            // The collected text starts and ends with commas, for example ,title,body, which Split
            // turns into an empty entry, title, body and another empty entry.
            strIndex.Append(",");
            foreach (DataRow DR in dtIndex.Rows)
            {
                if (DR["Index_type"].ToString().ToLower().Contains("fulltext"))
                {
                    strIndex.Append(DR["Column_name"].ToString()+",");
                }
            }
            String[] ArrIndex = strIndex.ToString().Split(',');
            



            strSql = " SELECT   COLUMN_name,column_key,column_type,character_octet_length,column_default,is_nullable from INFORMATION_SCHEMA.COLUMNS  WHERE    TABLE_SCHEMA = '" + ReadName() + "' AND    TABLE_NAME = '" + TableName + "' ;";
            DataTable dt = db.GetData(strSql);
            Word w;
            int LeftIndex;//左括号
            int RightIndex;//右括号
            int XIndex;//逗号 
            List<Word> ListWord = new List<Word>();
            foreach (DataRow DR in dt.Rows)
            {
                w = new Word();
                w.ColName = DR["COLUMN_name"].ToString();
                // ColStat is true only when column_key is PRI.
                w.ColStat = DR["column_key"].ToString().ToUpper().Equals("PRI");
                // Types that have a bracket and no quote are split into name, length and scale.
                // enum('a','b') and set(...) contain quotes, so they keep their whole text as
                // TypeName.
                if (DR["column_type"].ToString().Contains("(") && !DR["column_type"].ToString().Contains("'"))
                {
                    LeftIndex = DR["column_type"].ToString().IndexOf("(");
                    RightIndex = DR["column_type"].ToString().IndexOf(")");
                    if (DR["column_type"].ToString().Contains(","))
                    {
                        // decimal(10,2) traces as LeftIndex 7, XIndex 10 and RightIndex 12: Length
                        // is the two characters from position 8, which give 10, TypeName is
                        // decimal, and Xscale is the one character from position 11, which gives
                        // 2.
                        XIndex = DR["column_type"].ToString().IndexOf(",");
                        w.Length = Convert.ToInt32(DR["column_type"].ToString().Substring(LeftIndex + 1, XIndex - LeftIndex - 1));
                        w.TypeName = DR["column_type"].ToString().Substring(0, LeftIndex);
                        w.Xscale = Convert.ToInt32(DR["column_type"].ToString().Substring(XIndex + 1, RightIndex - XIndex - 1));
                    }
                    else
                    {
                        w.Xscale = 0;
                        // varchar(50) gives TypeName varchar, Length 50 and Xscale 0. Text after
                        // the closing bracket is not kept, so int(11) unsigned gives TypeName int.
                        w.TypeName = DR["column_type"].ToString().Substring(0, LeftIndex);
                        w.Length = Convert.ToInt32(DR["column_type"].ToString().Substring(LeftIndex + 1, RightIndex - LeftIndex - 1));
                    }
                }
                else
                {
                    // Types without a bracket, such as text, keep their full text and have Length
                    // and Xscale of 0.
                    w.TypeName = DR["column_type"].ToString();
                    w.Xscale = 0;
                    w.Length = 0;
                }

                // Column names are compared with the FULLTEXT list ignoring case. The flag ends
                // true at the first match and false when nothing matches.
                for (int i = 0; i < ArrIndex.Length; i++)
                {
                    if (ArrIndex[i].ToString().ToLower().Equals(DR["COLUMN_name"].ToString().ToLower()))
                    {
                        w.IsFulltextindexed = true;
                        break;
                    }
                    else
                    {
                        w.IsFulltextindexed = false;
                    }
                }

               

                // column_default is kept as text; a NULL default arrives as DBNull and becomes an
                // empty string.
                w.DefaultValue = DR["column_default"].ToString();
                w.DefaultKeyName = "";
                w.IsNullable = DR["is_nullable"].ToString().Equals("YES") ? true : false;
                ListWord.Add(w);
            }
            dt.Dispose();
            return ListWord;
        }
        #endregion

        #region 读取字段备 注
        /// <summary>
        /// 读取字段备注
        /// </summary>
        /// <param name="DataBase">数据库名</param>
        /// <param name="Wid">字段名</param>
        /// <returns>备注</returns>
        public string ReadDataDescription(string DataBase, string Wid)
        {
            // Reads the comment of one column in the current schema, using DataBase as the table
            // name.
            string strSql = " SELECT    COLUMN_COMMENT  from INFORMATION_SCHEMA.COLUMNS  WHERE    TABLE_SCHEMA = '" + ReadName() + "' AND    TABLE_NAME = '" + DataBase + "' AND    COLUMN_NAME = '" + Wid + "';";
            string strRes = "";
            // Any failure is swallowed and yields an empty string.
            try
            {
                strRes = db.GetValue(strSql).ToString();
            }
            catch (Exception)
            {
            }
            return strRes;
        }
        #endregion
        #region 读取数据库中所有值
        /// <summary>
        /// 读取数据库中所有值
        /// </summary>
        /// <param name="TableName">表名</param>
        /// <returns></returns>
        public List<WordDes> ReadDataDescription(string TableName)
        {
            List<WordDes> ListWordDes = new List<WordDes>();
            string strSql = " SELECT column_comment,column_name FROM Information_schema.columns WHERE table_Name='" + TableName + "';";
            // Errors are swallowed, and the list then holds whatever was added before the failure,
            // which can be nothing.
            try
            {
                DataTable dt = db.GetData(strSql);
                WordDes w;
                foreach (DataRow DR in dt.Rows)
                {
                    // Only columns with a non-empty comment are returned, each as a WordDes with
                    // ObjType COLUMN, Name MS_Description and the comment as Value.
                    if (!string.IsNullOrEmpty(DR["column_comment"].ToString()))
                    {
                        w = new WordDes();
                        w.ObjType = "COLUMN";
                        w.ObjName = DR["column_name"].ToString();
                        w.Name = "MS_Description";
                        w.Value = DR["column_comment"].ToString();
                        ListWordDes.Add(w);
                    }
                }
                dt.Dispose();
            }
            catch (Exception)
            {
            }
            return ListWordDes;
        }
        #endregion
        #region 字段备注是否存在
        /// <summary>
        /// 字段备注是否存在
        /// </summary>
        /// <param name="DataBase">数据库名称</param>
        /// <param name="Wid">字段名称</param>
        /// <returns></returns>
        public bool DataDescriptionExist(string DataBase, string Wid)
        {
            string strSql = " SELECT column_comment FROM Information_schema.columns WHERE table_Name='" + DataBase + "' and column_Name='" + Wid + "';";
            // The result is true when the comment text read back is empty, so it signals a missing
            // comment. AddDataDescription, ModiyDataDescription and DelDataDescription branch on
            // that meaning.
            return string.IsNullOrEmpty(db.GetValue(strSql).ToString());
        }
        #endregion
        #region 添加字段备注
        /// <summary>
        /// 添加字段备注
        /// </summary>
        /// <param name="DataBase">数据库名称</param>
        /// <param name="Wid">字段名称</param>
        /// <param name="Des">备注</param>
        public void AddDataDescription(string DataBase, string Wid, string Des)
        {
            // Runs only when the column has no comment at present; when it already has one, the
            // call does nothing.
            if (DataDescriptionExist(DataBase, Wid))
            {
                // Single quotes in the comment are doubled so the text fits inside the COMMENT
                // '...' literal.
                if (Des != null) Des = Des.Replace("'", "''");
               
                // NOT NULL is appended to the type when is_nullable is NO, because CHANGE COLUMN
                // would otherwise make the column nullable.
                string str = " select  concat(column_TYPE, if(is_nullable='NO',' NOT NULL','')) as column_TYPE,column_default,column_comment from information_schema.COLUMNS where TABLE_SCHEMA='" + ReadName() + "' and TABLE_NAME='" + DataBase + "'and column_name = '" + Wid + "';";

                DataTable dt = db.GetData(str);
                string wordType = "";
                string wordDefault = "";
                string strIsAuto = "";
                foreach (DataRow DR in dt.Rows)
                {
                    // A NULL or missing default leaves wordDefault empty. Surrounding single
                    // quotes are stripped so the value can be quoted again according to type.
                    if (!string.IsNullOrEmpty(DR["column_default"].ToString()) && !DR["column_default"].ToString().Equals("NULL"))
                    {
                        wordDefault = DR["column_default"].ToString().Trim('\'');
                    }
                    wordType = DR["column_TYPE"].ToString();
                }
                dt.Dispose();
                // A non-empty result means the column is auto_increment, and that attribute has to
                // be restated in the CHANGE.
                strIsAuto = db.GetValue("SELECT t.COLUMN_NAME FROM information_schema.COLUMNS t WHERE t.extra='auto_increment' AND t.TABLE_SCHEMA='" + ReadName() + "' AND t.TABLE_NAME='" + DataBase + "' and t.column_name='" + Wid + "';").ToString();

                string sqlTempexec = "";
                // Without a default, only auto_increment is restated. For an auto_increment
                // column, no default is ever written.
                if (string.IsNullOrEmpty(wordDefault))
                {
                    if (!string.IsNullOrEmpty(strIsAuto))
                    {
                        sqlTempexec = " ALTER TABLE " + DataBase + " CHANGE COLUMN `" + Wid + "`  `" + Wid + "`  " + wordType + "  auto_increment  COMMENT '" + Des + "';";
                    }
                    else
                    {
                        sqlTempexec = " ALTER TABLE " + DataBase + " CHANGE COLUMN `" + Wid + "`  `" + Wid + "`  " + wordType + "   COMMENT '" + Des + "';";
                    }
                }
                else if (!string.IsNullOrEmpty(strIsAuto))
                {
                    if (wordType.Contains("int") || wordType.Contains("decimal") || wordType.Contains("datetime"))
                        sqlTempexec = " ALTER TABLE " + DataBase + " CHANGE COLUMN `" + Wid + "`  `" + Wid + "`  " + wordType + "  auto_increment   COMMENT '" + Des + "';";
                    else
                        sqlTempexec = " ALTER TABLE " + DataBase + " CHANGE COLUMN `" + Wid + "`  `" + Wid + "`  " + wordType + "   auto_increment   COMMENT '" + Des + "';";
                }
                else if (wordType.Contains("bit"))
                {
                    // For bit columns, a stored default of b'1' becomes b'1 after the quote trim,
                    // and Substring(2, 1) picks out the digit 1, which is written unquoted.
                    sqlTempexec = " ALTER TABLE " + DataBase + " CHANGE COLUMN `" + Wid + "`  `" + Wid + "`  " + wordType + "   COMMENT '" + Des + "' default " + wordDefault.Substring(2, 1) + ";";
                }
                else if (wordType.Contains("int") || wordType.Contains("decimal") || wordType.Contains("datetime"))
                {
                    // Numeric and datetime defaults are written bare. Contains also matches
                    // tinyint, bigint and similar types.
                    sqlTempexec = " ALTER TABLE " + DataBase + " CHANGE COLUMN `" + Wid + "`  `" + Wid + "`  " + wordType + "   COMMENT '" + Des + "' default " + wordDefault + ";";
                }
                else
                {
                    // Defaults of all other types are written inside single quotes.
                    sqlTempexec = " ALTER TABLE " + DataBase + " CHANGE COLUMN `" + Wid + "`  `" + Wid + "`  " + wordType + "   COMMENT '" + Des + "' default '" + wordDefault + "';";
                }
                db.ExeSql(sqlTempexec, new DbParameter[0]);

            }
        }
        #endregion
        #region 修改 删除表指定字段

        public void DelConstraint(string tableName, string fieldName)
        {
        }


        #endregion
        #region 修改字段备注
        /// <summary>
        /// 修改字段备注
        /// </summary>
        /// <param name="DataBase">数据库名</param>
        /// <param name="Wid">字段名</param>
        /// <param name="Des">备注</param>
        public void ModiyDataDescription(string DataBase, string Wid, string Des)
        {
            // Every error is swallowed, so a failed change is not reported to the caller.
            try
            {
                // When the column has no comment, AddDataDescription handles the call; otherwise
                // the column is redefined below with the new comment.
                if (DataDescriptionExist(DataBase, Wid))
                {
                    AddDataDescription(DataBase, Wid, Des);
                }
                else
                {
                    // Single quotes in the new comment are doubled before it is placed in the
                    // literal.
                    if (Des != null) Des = Des.Replace("'", "''");
                    // NOT NULL is carried into the type text when is_nullable is NO, so the
                    // redefinition keeps the column's nullability.
                    string str = " select  concat(column_TYPE, if(is_nullable='NO',' NOT NULL','')) as column_TYPE,column_default from information_schema.COLUMNS where TABLE_SCHEMA='" + ReadName() + "' and TABLE_NAME='" + DataBase + "'and column_name = '" + Wid + "';";
                    DataTable dt = db.GetData(str);
                    string wordType = "";
                    string wordDefault = "";
                    string strIsAuto = "";
                    foreach (DataRow DR in dt.Rows)
                    {
                        if (!string.IsNullOrEmpty(DR["column_default"].ToString()) && !DR["column_default"].ToString().Equals("NULL"))
                        {
                            wordDefault = DR["column_default"].ToString().Trim('\'');
                        }
                        wordType = DR["column_TYPE"].ToString();
                    }
                    dt.Dispose();


                    string sqlTempexec = "";

                    strIsAuto = db.GetValue("SELECT t.COLUMN_NAME FROM information_schema.COLUMNS t WHERE t.extra='auto_increment' AND t.TABLE_SCHEMA='" + ReadName() + "' AND t.TABLE_NAME='" + DataBase + "' and t.column_name='" + Wid + "';").ToString();
                    // The branches follow AddDataDescription: auto_increment first, then bit, then
                    // numeric or datetime, then quoted defaults.
                    if (string.IsNullOrEmpty(wordDefault))
                    {
                        if (!string.IsNullOrEmpty(strIsAuto))
                        {
                            sqlTempexec = " ALTER TABLE " + DataBase + " CHANGE COLUMN `" + Wid + "`  `" + Wid + "`  " + wordType + "  auto_increment   COMMENT '" + Des + "';";
                        }
                        else
                        {
                            sqlTempexec = " ALTER TABLE " + DataBase + " CHANGE COLUMN `" + Wid + "`  `" + Wid + "`  " + wordType + "   COMMENT '" + Des + "';";
                        }
                    }
                    else if (!string.IsNullOrEmpty(strIsAuto))
                    {
                        sqlTempexec = " ALTER TABLE " + DataBase + " CHANGE COLUMN `" + Wid + "`  `" + Wid + "`  " + wordType + " auto_increment  COMMENT '" + Des + "';";
                    }
                    else if (wordType.Contains("bit"))
                    {
                        // Same bit handling as AddDataDescription: b'1' gives the digit 1, written
                        // unquoted.
                        sqlTempexec = " ALTER TABLE " + DataBase + " CHANGE COLUMN `" + Wid + "`  `" + Wid + "`  " + wordType + "   COMMENT '" + Des + "' default " + wordDefault.Substring(2, 1) + ";";
                    }
                    else if (wordType.Contains("int") || wordType.Contains("decimal") || wordType.Contains("datetime"))
                    {
                        sqlTempexec = " ALTER TABLE " + DataBase + " CHANGE COLUMN `" + Wid + "`  `" + Wid + "`  " + wordType + "   COMMENT '" + Des + "' default " + wordDefault + ";";
                    }
                    else
                    {
                        sqlTempexec = " ALTER TABLE " + DataBase + " CHANGE COLUMN `" + Wid + "`  `" + Wid + "`  " + wordType + "   COMMENT '" + Des + "' default '" + wordDefault + "';";
                    }
                    db.ExeSql(sqlTempexec, new DbParameter[0]);

                }
            }
            catch (Exception)
            {
            }
        }
        #endregion
        #region  删除 字段备注
        /// <summary>
        /// 删除字段备注
        /// </summary>
        /// <param name="DataBase">数据库名</param>
        /// <param name="Wid">字段名</param>
        public void DelDataDescription(string DataBase, string Wid)
        {
            try
            {
                // Acts only when the column has a non-empty comment.
                if (!DataDescriptionExist(DataBase, Wid))
                {
                    // The CHANGE statements below end in COMMENT '', which clears the comment
                    // while restating the type, auto_increment and default.
                    string str = " select  column_TYPE,column_default from information_schema.COLUMNS where TABLE_SCHEMA='" + ReadName() + "' and TABLE_NAME='" + DataBase + "'and column_name = '" + Wid + "';";

                    DataTable dt = db.GetData(str);
                    string wordType = "";
                    string wordDefault = "";
                    string strIsAuto = "";
                    foreach (DataRow DR in dt.Rows)
                    {
                        if (!string.IsNullOrEmpty(DR["column_default"].ToString()) && !DR["column_default"].ToString().Equals("NULL"))
                        {
                            wordDefault = DR["column_default"].ToString().Trim('\'');
                        }
                        wordType = DR["column_TYPE"].ToString();
                    }


                    dt.Dispose();
                    string sqlTempexec = "";
                    strIsAuto = db.GetValue("SELECT t.COLUMN_NAME FROM information_schema.COLUMNS t WHERE t.extra='auto_increment' AND t.TABLE_SCHEMA='" + ReadName() + "' AND t.TABLE_NAME='" + DataBase + "' and t.column_name='" + Wid + "';").ToString();
                    if (string.IsNullOrEmpty(wordDefault))
                    {
                        if (!string.IsNullOrEmpty(strIsAuto))
                        {
                            sqlTempexec = " ALTER TABLE " + DataBase + " CHANGE COLUMN `" + Wid + "`  `" + Wid + "`  " + wordType + "   auto_increment  COMMENT '';";
                        }
                        else
                        {
                            sqlTempexec = " ALTER TABLE " + DataBase + " CHANGE COLUMN `" + Wid + "`  `" + Wid + "`  " + wordType + "   COMMENT '';";
                        }
                    }
                    else if (!string.IsNullOrEmpty(strIsAuto))
                    {
                        sqlTempexec = " ALTER TABLE " + DataBase + " CHANGE COLUMN `" + Wid + "`  `" + Wid + "`  " + wordType + "  auto_increment  COMMENT '';";
                    }
                    else if (wordType.Contains("bit"))
                    {
                        // For bit defaults, the digit after b' is taken in the same way as in
                        // AddDataDescription.
                        sqlTempexec = " ALTER TABLE " + DataBase + " CHANGE COLUMN `" + Wid + "`  `" + Wid + "`  " + wordType + "   COMMENT '' default " + wordDefault.Substring(2, 1) + ";";
                    }
                    else if (wordType.Contains("int") || wordType.Contains("decimal") || wordType.Contains("datetime"))
                    {
                        sqlTempexec = " ALTER TABLE " + DataBase + " CHANGE COLUMN `" + Wid + "`  `" + Wid + "`  " + wordType + "   COMMENT '' default " + wordDefault + ";";
                    }
                    else
                    {
                        sqlTempexec = " ALTER TABLE " + DataBase + " CHANGE COLUMN `" + Wid + "`  `" + Wid + "`  " + wordType + "   COMMENT '' default '" + wordDefault + "';";
                    }
                    db.ExeSql(sqlTempexec, new DbParameter[0]);

                }
            }
            catch (Exception)
            {
            }
        }
        #endregion
        #region  删除数据库备注
        /// <summary>
        /// 删除数据库备注
        /// </summary>
        /// <param name="DataBase">表名</param>
        public void DelDataDescription(string DataBase)
        {
           
            try
            {
                // The literal texts 'alter  table  ' and ' modify  ' are selected as columns next
                // to each column's name and its nullability-aware type. MySQL names a literal
                // column after its text, so the row can be read back with Rows["alter  table  "]
                // and by position with Rows[2].
                string str = " select 'alter  table  ',table_name,' modify  ' ,c.column_name,' ',concat(c.column_type, if(c.is_nullable='NO',' NOT NULL','')) as column_type,c.column_comment from information_schema.columns c where c.table_schema='" + ReadName() + "' and c.table_name='" + DataBase + "';";

                DataTable dt = db.GetData(str);

                // Each column gets one MODIFY statement. MODIFY without a COMMENT clause replaces
                // the definition, so each column's comment is cleared while its type, NOT NULL,
                // auto_increment and default are restated.
                foreach (DataRow Rows in dt.Rows)
                {

                    WordDes w = new WordDes();
                    w.ObjType = "COLUMN";
                    w.ObjName = Rows["column_name"].ToString();
                    w.Name = "MS_Description";
                    w.Value = Rows["column_comment"].ToString();

                    // A second query for each column fetches the default and the raw type used to
                    // decide how the default is written.
                    string strColumn = " select  column_type,column_default from information_schema.COLUMNS where TABLE_SCHEMA='" + ReadName() + "' and TABLE_NAME='" + DataBase + "'and column_name = '" + Rows["column_name"].ToString() + "';";
                    DataTable dt1 = db.GetData(strColumn);
                    string wordType = "";
                    string wordDefault = "";
                    string strIsAuto = "";
                    string sqlTempexec = "";
                    foreach (DataRow DR in dt1.Rows)
                    {
                        if (!string.IsNullOrEmpty(DR["column_default"].ToString()) && !DR["column_default"].ToString().Equals("NULL"))
                        {
                            wordDefault = DR["column_default"].ToString().Trim('\'');
                        }
                        wordType = DR["column_type"].ToString();
                    }
                    dt.Dispose();
                    // An auto_increment column gets only that attribute, with no default.
                    strIsAuto = db.GetValue("SELECT t.COLUMN_NAME FROM information_schema.COLUMNS t WHERE t.extra='auto_increment' AND t.TABLE_SCHEMA='" + ReadName() + "' AND t.TABLE_NAME='" + DataBase + "' and t.column_name='" + Rows["column_name"].ToString() + "';").ToString();
                    if (string.IsNullOrEmpty(wordDefault))
                    {
                        if (!string.IsNullOrEmpty(strIsAuto))
                        {
                            // For column id, type int NOT NULL, in table t, this builds the text
                            // alter  table   t  modify   id int NOT NULL auto_increment;.
                            sqlTempexec = Rows["alter  table  "].ToString() + " " + Rows["table_name"].ToString() + " " + Rows[2].ToString() + " " + Rows["column_name"].ToString() + " " + Rows["column_type"].ToString() + " auto_increment;";
                        }
                        else
                        {
                            sqlTempexec = Rows["alter  table  "].ToString() + " " + Rows["table_name"].ToString() + " " + Rows[2].ToString() + " " + Rows["column_name"].ToString() + " " + Rows["column_type"].ToString() + ";";
                        }
                    }
                    else if (wordType.Contains("bit"))
                    {
                        sqlTempexec = Rows["alter  table  "].ToString() + " " + Rows["table_name"].ToString() + " " + Rows[2].ToString() + " " + Rows["column_name"].ToString() + " " + Rows["column_type"].ToString() + " default " + wordDefault.Substring(2, 1) + ";";
                    }
                    else if (wordType.Contains("int") || wordType.Contains("decimal") || wordType.Contains("datetime"))
                    {
                        sqlTempexec = Rows["alter  table  "].ToString() + " " + Rows["table_name"].ToString() + " " + Rows[2].ToString() + " " + Rows["column_name"].ToString() + " " + Rows["column_type"].ToString() + " default " + wordDefault + ";";
                    }
                    else
                    {
                        sqlTempexec = Rows["alter  table  "].ToString() + " " + Rows["table_name"].ToString() + " " + Rows[2].ToString() + " " + Rows["column_name"].ToString() + " " + Rows["column_type"].ToString() + " default '" + wordDefault + "';";
                    }
                    // Each column's statement runs immediately. An exception at any column ends
                    // the loop and is swallowed, and the columns already processed stay changed.
                    db.ExeSql(sqlTempexec, new DbParameter[0]);


                }
                dt.Dispose();
            }
            catch (Exception)
            {
            }
        }
        #endregion
        #region 读取数据库信息
        /// <summary>
        /// 读取数据库信息
        /// </summary>
        public MdbMessage ReadMdbMessage()
        {
            MdbMessage Message = null;

            string strSql = "";

            // Sums data and index bytes over every table in the current schema. Size carries that
            // byte count as text, and is empty when the sum is NULL because the schema has no
            // tables.
            strSql = "select sum(DATA_LENGTH)+sum(INDEX_LENGTH) from information_schema.tables where table_schema='" + ReadName() + "';";
            DataTable dt = db.GetData(strSql);
            // The aggregate returns one row, so Message is normally created. FileID is fixed at 1,
            // and FileName and UsedSpace stay empty.
            if (dt.Rows.Count > 0)
            {
                Message = new MdbMessage();
                Message.Name = ReadName();
                Message.FileName = "";
                Message.Size = dt.Rows[0][0].ToString();
                Message.UsedSpace = "";
                Message.FileID = Convert.ToString(1);
                
            }
            dt.Dispose();
            return Message;
        }
        #endregion

        #region 读取Log信息
        /// <summary>
        /// 读取Log信息
        /// </summary>
        public MdbMessage ReadLogMessage()
        {
            MdbMessage Message = null;

            string strSql = "";

            // SHOW VARIABLES returns Variable_name and Value columns, and Size takes the Value of
            // the first matching row, the binary log size limit in bytes. FileID is fixed at 0.
            strSql = "show variables like '%max_binlog_size%';";
            DataTable dt = db.GetData(strSql);
            if (dt.Rows.Count > 0)
            {
                Message = new MdbMessage();
                Message.Name = ReadName();
                Message.FileName = "";
                Message.Size = dt.Rows[0][1].ToString();
                Message.UsedSpace = "";
                Message.FileID = Convert.ToString(0);

            }
            dt.Dispose();
            return Message;
        }
        #endregion

        #region 压缩
        public bool Compression()
        {
            List<string> ListName = new List<string>();
            foreach (Table t in ReadDataBase())
            {
                ListName.Add("`" + t.Name + "`");
            }
            // All base tables go into a single OPTIMIZE TABLE statement. With no tables, no SQL
            // runs and the method returns true; otherwise it returns the ExeSql result.
            return ListName.Count == 0 || db.ExeSql("OPTIMIZE TABLE " + string.Join(",", ListName.ToArray()) + ";", new DbParameter[0]);
        }
        #endregion

        #region 表中获取索引
        public List<TableIndex> ReadIndex(string TableName)
        {
            List<TableIndex> ListIndexName = new List<TableIndex>();
            string sql = "show index from " + TableName + ";";
            // Errors are swallowed, leaving an empty or partial list.
            try
            {
                DataTable dt = db.GetData(sql);

                StringBuilder Vall = new StringBuilder();
                TableIndex indexname;
                foreach (DataRow DR in dt.Rows)
                {
                    indexname = new TableIndex();
                    indexname.Name = DR["Key_name"].ToString();
                    // Key_name repeats once for each column of a multi-column index, so a name is
                    // added only if it does not already appear in the comma-joined text of earlier
                    // names.
                    if (!Vall.ToString().Contains(indexname.Name))
                    {
                        ListIndexName.Add(indexname);
                    }
                    Vall.Append(indexname.Name + ",");
                }
            }
            catch (Exception)
            {
            }
            return ListIndexName;
        }
        #endregion

        #region 表中索引行
        public List<IndexWord> ReadIndexRow(string TableName, string IndexName)
        {
            List<IndexWord> ListIndexRow = new List<IndexWord>();
            string strSql = " show index from  " + TableName + ";";
            try
            {
                DataTable dt = db.GetData(strSql);
                IndexWord iw;
                foreach (DataRow DR in dt.Rows)
                {

                    iw = new IndexWord();
                    // Keeps the columns of the index whose name matches exactly, and never returns
                    // the columns of PRIMARY. Each entry gets the fixed texts 0 for Descending and
                    // 1 for IsIncluded.
                    if (DR["Key_name"].ToString().Equals(IndexName) && !DR["Key_name"].ToString().ToUpper().Equals("PRIMARY"))
                    {
                        iw.Name = DR["Column_name"].ToString();
                        iw.Descending = Convert.ToString(0);
                        iw.IsIncluded = Convert.ToString(1);
                        ListIndexRow.Add(iw);
                    }
                }
                dt.Dispose();
            }
            catch (Exception)
            {
            }
            return ListIndexRow;
        }
        #endregion

        #region 删除索引
        public void DeleteIndex(string TableName, string IndexName)
        {
            string strSql = " alter table " + TableName + " drop index " + IndexName + " ;";
            db.ExeSql(strSql, new DbParameter[0]);
        }
        #endregion

        #region 读取类型
        /// <summary>
        /// 读取类型
        /// </summary>
        /// <param name="TypeName"></param>
        /// <param name="Length"></param>
        /// <param name="Xlength"></param>
        /// <returns></returns>
        string ReadType(string TypeName, string Length, string Xlength)
        {
            string strRes = "";
            switch (TypeName.ToLower())
            {
                case "binary":
                case "char":
                case "varbinary":
                case "varchar":
                    if (Length.Equals("-1"))
                    {
                        strRes = TypeName + "(1000)";
                    }
                    else
                    {
                        strRes = TypeName + "(" + Length + ")";
                    }
                    break;
                case "nvarchar":
                    if (Length.Equals("-1"))
                    {
                        strRes = TypeName + "(1000)";
                    }
                    else
                    {
                        strRes = TypeName + "(" + int.Parse(Length) / 2 + ")";
                    }
                    break;
                case "decimal":
                case "numeric":
                    strRes = TypeName + "(" + int.Parse(Length) * 2 + ", " + Fun.fun.IsZero(Xlength) + ")";
                    break;

                default:
                    strRes = TypeName;
                    break;
            }
            return strRes;

        }
        #endregion

        #region 读取表值函数

        public List<FunMessage> ReadTableValuedFunction()
        {
            List<FunMessage> ListFunMessage = new List<FunMessage>();
            return ListFunMessage;
        }
        #endregion
        #region 读取标量值函数
        public List<FunMessage> ReadScalarValuedFunction()
        {
            List<FunMessage> ListFunMessage = new List<FunMessage>();
            return ListFunMessage;
        }
        #endregion
        #region 读取聚合函数

        public List<FunMessage> ReadAggregateFunction()
        {
            List<FunMessage> ListFunMessage = new List<FunMessage>();
            return ListFunMessage;

        }

        #endregion
        #region 读取表存储过程

        public List<FunMessage> ReadStoredProcedure()
        {
            List<FunMessage> ListFunMessage = new List<FunMessage>();
            // SHOW PROCEDURE STATUS without a filter lists procedures from every database the user
            // can see. Its first six columns are Db, Name, Type, Definer, Modified and Created, so
            // Schema takes Db, Name takes Name and CreateData takes Created.
            string strSql = " show procedure status;";
            DataTable dt = db.GetData(strSql);
            if (dt.Rows.Count > 0)
            {
                FunMessage fm;
                foreach (DataRow DR in dt.Rows)
                {
                    fm = new FunMessage();
                    fm.Name = DR[1].ToString();
                    fm.Urn = "";
                    fm.Schema = DR[0].ToString();
                    fm.CreateData = DR[5].ToString();
                    ListFunMessage.Add(fm);
                }
            }
            dt.Dispose();
            return ListFunMessage;

        }
        #endregion
        #region  读取存储过程文件内容

        public string ReadStoreFunctionContent(string StoreName)
        {
            return "";
        }

        /// <summary>
        /// 获取所有存储过程
        /// </summary>
        /// <returns></returns>
        public string ReadAllStoreFunction()
        {
            return "";
        }

        #endregion

        #region 删除存储过程
        public void DelStore(string StoreName)
        {
            // IF EXISTS keeps the drop from failing when no such procedure exists.
            string strSql = " drop procedure  if exists " + StoreName + ";";
            db.ExeSql(strSql, new DbParameter[0]);
        }
        #endregion
        #region 删除函数
        public void DelFunction(string FunctionName)
        {
            // IF EXISTS keeps the drop from failing when no such function exists.
            string strSql = "drop function  if exists " + FunctionName + ";";
            db.ExeSql(strSql, new DbParameter[0]);
        }
        #endregion

        #region 获取mysql版本
        /// <summary>
        /// 获取mysql 版本
        /// </summary>
        /// <returns></returns>
        public string GetVersion()
        {
            string strSql = " select version();";
            // Keeps only the text before the first dot of version(), which is the major version
            // number.
            return db.GetValue(strSql).ToString().Split('.')[0];
        }

        /// <summary>
        /// 获取mysql版本
        /// </summary>
        /// <returns></returns>
        public string GetVersionMess()
        {
            // Returns the full @@version text, suffix included.
            string strSql = " select @@version";
            return db.GetValue(strSql).ToString();
        }



        #endregion
        #region DataTable转换SQL脚本
        /// <summary>
        /// DataTable转换SQL脚本
        /// </summary>
        /// <param name="dt">数据</param>
        /// <param name="TableName">表名</param>
        /// <returns></returns>
        public List<string> DataTable2SQL(DataTable dt, string TableName, System.Collections.Hashtable TableValue)
        {
            // Passes 0, which the main overload treats as all rows.
            return DataTable2SQL(dt, TableName, 0, TableValue);
        }

        /// <summary>
        /// DataTable转换SQL脚本
        /// </summary>
        /// <param name="dt">数据</param>
        /// <param name="TableName">表名</param>
        /// <returns></returns>
        public string DataTable2SQLOne(DataTable dt, string TableName, int DataRow_i, System.Collections.Hashtable TableValue)
        {
            // Returns the first statement: for a non-zero DataRow_i that is the statement for that
            // row, and for 0 it is the statement for row 0. An empty table yields an empty list,
            // and indexing it throws.
            return DataTable2SQL(dt, TableName, DataRow_i, TableValue)[0].ToString();
        }




        /// <summary>
        /// DataTable转换SQL脚本
        /// </summary>
        /// <param name="dt">数据</param>
        /// <param name="TableName">表名</param>
        /// <returns></returns>
        public List<string> DataTable2SQL(DataTable dt, string TableName, int DataRow_i, System.Collections.Hashtable TableValue)
        {
            // Builds one INSERT per row when DataRow_i is 0, or only for row DataRow_i otherwise.
            // The table's auto-increment key is left out so MySQL assigns it, and TableValue
            // entries, keyed by trimmed lower-case column name, take the place of the row's
            // values.
            List<string> ListString = new List<string>();
            if (dt.Rows.Count > 0)
            {

                // The column list comes from the live table's schema, not from dt.
                List<Word> ListWord = ReadDataBase(TableName);

                string strIsAuto = "";
                foreach (Word w in ListWord)
                {
                    // The auto column is the primary-key column whose name matches MdbIndex.
                    // MdbIndex is queried again for each column until a match is found.
                    if (w.ColStat && w.ColName.ToLower().Equals(MdbIndex(TableName).ToLower()))
                    {
                        strIsAuto = w.ColName.ToLower();
                        break;
                    }
                }
                ListWord = null;

                


                StringBuilder strSql = new StringBuilder();

                foreach (DataColumn DC in dt.Columns)
                {
                    // Columns are compared by lower-case name, so the auto column is skipped
                    // whatever its case in dt.
                    if (!DC.ColumnName.ToLower().Equals(strIsAuto))
                    {
                        strSql.Append("`" + DC.ColumnName + "`,");
                    }
                }
                // If the auto column is dt's only column, strVall is empty and no statements are
                // produced.
                string strVall = strSql.ToString().TrimEnd(',');
                if (!string.IsNullOrEmpty(strVall))
                {
                    // DataRow_i 0 means every row, so row 0 on its own cannot be requested. Any
                    // other value selects just that row and has to be a valid row index.
                    if (DataRow_i == 0)
                    {
                        string Vall = "";
                        foreach (DataRow DR in dt.Rows)
                        {
                            Vall = "";

                            for (int k = 0; k < dt.Columns.Count; k++)
                            {
                                if (!dt.Columns[k].ColumnName.ToLower().Equals(strIsAuto))
                                {
                                    string str = dt.Columns[k].DataType.ToString().ToLower();
                                    // Override texts are used as SQL fragments. A trailing N is
                                    // trimmed; booleans are compared against false, numeric types
                                    // go in bare, and other types get an N prefix, so an override
                                    // of 'abc', quotes included, becomes N'abc'.
                                    if (TableValue.ContainsKey(dt.Columns[k].ColumnName.Trim().ToLower()))
                                    {
                                        if (str.Contains("boolean"))
                                            Vall = Vall + (TableValue[dt.Columns[k].ColumnName.Trim().ToLower()].ToString().TrimEnd('N').Equals("false") ? "0" : "1") + ",";
                                        else if (str.Contains("decimal") || str.Contains("numeric") || str.Contains("int"))
                                            Vall = Vall + TableValue[dt.Columns[k].ColumnName.Trim().ToLower()].ToString().TrimEnd('N') + ",";
                                        else
                                            Vall = Vall + "N" + TableValue[dt.Columns[k].ColumnName.Trim().ToLower()].ToString().TrimEnd('N') + ",";
                                    }
                                    else
                                    {
                                        // Row values: booleans become 0 only for the text false,
                                        // and numeric types pass IsNumeric or become null.
                                        // Everything else, dates included, becomes an N'...'
                                        // literal with quotes doubled, in the text ToString gives
                                        // under the current culture.
                                        if (str.Contains("boolean"))
                                            Vall = Vall + (DR[k].ToString().ToLower().Equals("false") ? "0" : "1") + ",";
                                        else if (str.Contains("decimal") || str.Contains("numeric") || str.Contains("int"))
                                            Vall = Vall + (Fun.fun.IsNumeric(DR[k].ToString()) ? DR[k].ToString() : "null") + ",";
                                        else
                                            Vall = Vall + "N'" + (DR[k].ToString().Replace("'", "''")) + "',";
                                    }

                                }
                            }
                            // A row whose columns were all skipped produces no statement.
                            if (!string.IsNullOrEmpty(Vall))
                            {
                                ListString.Add("INSERT INTO `" + TableName + "` (" + strVall + ")VALUES(" + Vall.TrimEnd(',') + ")");
                            }
                        }
                    }
                    else
                    {
                        string Vall = "";
                        for (int k = 0; k < dt.Columns.Count; k++)
                        {
                            if (!dt.Columns[k].ColumnName.ToLower().Equals(strIsAuto))
                            {
                                if (TableValue.ContainsKey(dt.Columns[k].ColumnName.Trim().ToLower()))
                                {
                                    // In single-row mode overrides are inserted exactly as given,
                                    // without the trailing-N trim and N prefix used when all rows
                                    // are converted.
                                    Vall = Vall + TableValue[dt.Columns[k].ColumnName.Trim().ToLower()].ToString() + ",";
                                }
                                else
                                {
                                    string str = dt.Columns[k].DataType.ToString().ToLower();
                                    if (str.Contains("boolean"))
                                        Vall = Vall + (dt.Rows[DataRow_i][k].ToString().ToLower().Equals("false") ? "0" : "1") + ",";
                                    else if (str.Contains("decimal") || str.Contains("numeric") || str.Contains("int"))
                                        Vall = Vall + (Fun.fun.IsNumeric(dt.Rows[DataRow_i][k].ToString()) ? dt.Rows[DataRow_i][k].ToString() : "null") + ",";
                                    else
                                        Vall = Vall + "N'" + (dt.Rows[DataRow_i][k].ToString().Replace("'", "''")) + "',";
                                }

                            }
                        }
                        if (!string.IsNullOrEmpty(Vall))
                        {
                            ListString.Add("INSERT INTO `" + TableName + "` (" + strVall + ")VALUES(" + Vall.TrimEnd(',') + ")");
                        }
                    }
                }
            }
            return ListString;
        }




        /// <summary>
        /// 字段默认值默认值
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="ColumnName"></param>
        /// <returns></returns>
        public string DefaultAndCommnet(string TableName, string ColumnName, string sqlHalf)
        {
            // Completes the column definition in sqlHalf with the column's current auto_increment,
            // comment and default, then adds the closing semicolon. ModiWordName and LengthWord
            // pass their CHANGE or MODIFY text here.
            string str = " select  column_TYPE,column_default,column_comment from information_schema.COLUMNS where TABLE_SCHEMA='" + ReadName() + "' and TABLE_NAME='" + TableName + "'and column_name = '" + ColumnName + "';";
            DataTable dt = db.GetData(str);
            string wordDefault = "";
            string wordDescription = "";
            string strIsAuto = "";
            StringBuilder strSql = new StringBuilder();
            foreach (DataRow DR in dt.Rows)
            {
                // A NULL default leaves wordDefault empty; otherwise surrounding single quotes are
                // stripped so the value can be quoted again by type below.
                if (!string.IsNullOrEmpty(DR["column_default"].ToString()) && !DR["column_default"].ToString().Equals("NULL"))
                {
                    wordDefault = DR["column_default"].ToString().Trim('\'');
                }
                if (!string.IsNullOrEmpty(DR["column_comment"].ToString()))
                {
                    wordDescription = DR["column_comment"].ToString();
                }
            }
            dt.Dispose();
            strIsAuto = db.GetValue("SELECT t.COLUMN_NAME FROM information_schema.COLUMNS t WHERE t.extra='auto_increment' AND t.TABLE_SCHEMA='" + ReadName() + "' AND t.TABLE_NAME='" + TableName + "' and t.column_name='" + ColumnName + "';").ToString();
            // The type read here is the column's current type, before sqlHalf runs, and it decides
            // whether the default is quoted.
            string wordType = db.GetValue(" select  column_TYPE from information_schema.COLUMNS where TABLE_SCHEMA='" + ReadName() + "' and TABLE_NAME='" + TableName + "'and column_name = '" + ColumnName + "';").ToString();
            strSql.Append(sqlHalf);
            if (!string.IsNullOrEmpty(strIsAuto))
            {
                strSql.Append("  auto_increment  ");
            }
            if (!string.IsNullOrEmpty(wordDescription))
            {
                // The existing comment is carried over so the redefinition does not clear it.
                strSql.Append(" comment '" + wordDescription + "' ");
            }
            // A default is written only for columns that are not auto_increment: bare for numeric
            // and datetime types, in single quotes for all others.
            if (string.IsNullOrEmpty(strIsAuto) && !string.IsNullOrEmpty(wordDefault))
            {

                if (wordType.Contains("int") || wordType.Contains("decimal") || wordType.Contains("datetime"))
                {
                    strSql.Append(" default  " + wordDefault);
                }
                else
                {
                    strSql.Append(" default  '" + wordDefault + "'");
                }

            }
            // With sqlHalf alter table t change a b varchar(20), comment name and default x, the
            // result is alter table t change a b varchar(20) comment 'name'  default  'x';.
            return strSql.Append(";").ToString();
        }

        #endregion 

    }
}
