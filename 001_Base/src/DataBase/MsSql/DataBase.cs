/*
 * Carries out SQL Server schema and maintenance work for the surrounding program by building T‑SQL
 * text and running it through the shared `db` connection wrapper. It creates, backs up, restores
 * and shrinks databases; creates, renames and drops tables, columns, defaults, indexes and column
 * descriptions; reads catalog metadata; scripts out functions and procedures; and turns DataTable
 * rows into INSERT statements. Several methods depend on others in this class:
 * ReadDataBase(TableName) supplies column metadata to DataTable2SQL, GetVersion chooses between
 * catalog queries, and ReadMdbMessage/ReadLogMessage provide the file names that RestoreDataBase
 * and Compression use. No state is held besides `db`, so the order of calls matters only where one
 * method reads what another writes, such as a description added before it is updated.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Data;
using Base.Conn;
using Base.DataBase.Model;
using System.Data.Common;
using Base.Fun;
using Base.Cache;

namespace Base.DataBase.MsSql
{
    /// <summary>
    /// SQL Server implementation of DataBaseInterface; every member runs its SQL on the single
    /// connection wrapper passed to the constructor.
    /// </summary>
    public class DataBase : DataBaseInterface
    {
        /// <summary>
        /// Connection wrapper used for every query and command; it is set once in the constructor
        /// and never replaced.
        /// </summary>
        private Database db;

        /// <summary>
        /// Stores the given wrapper without opening it; only CreateDataBase calls Open itself,
        /// while the other methods call ExeSql, GetValue or GetData directly.
        /// </summary>
        public DataBase(Database db)
        {
            this.db = db;
        }

        /// <summary>
        /// 创建数据库
        /// </summary>
        /// <param name="DataBaseName"></param>
        /// <returns></returns>
        public string CreateDataBase(string DataBaseName)
        {
            // The returned text is the outcome: whatever db.ErrMessage holds after ExeSql, an
            // exception message, or a fixed connection-failure message when Open returns false.
            string error = "";
            try
            {
                if (db.Open())
                {
                    try
                    {
                        // The SYSDATABASES check makes a repeat call with the same name do
                        // nothing. The name is put into the SQL unchanged, once inside N'...' and
                        // once bare after CREATE DATABASE.
                        string sql = string.Format("IF NOT EXISTS ( SELECT * FROM SYSDATABASES WHERE NAME=N'{0}') CREATE DATABASE {0}", DataBaseName);
                        db.ExeSql(sql);
                        // ExeSql's own error text is passed on, so a SQL failure that does not
                        // throw still reaches the caller.
                        error = db.ErrMessage;
                    }
                    catch (Exception ex)
                    {
                        error = ex.Message;
                    }
                }
                else
                {
                    // The outer try catches exceptions thrown by Open itself; the inner try covers
                    // only building and running the CREATE statement.
                    error = "未连接成功，请检查你输入的信息。";
                }
            }
            catch (Exception ex)
            {
                error = ex.Message;
            }

            return error;
        }

        /// <summary>
        /// 获取DBO
        /// </summary>
        /// <returns></returns>
        public string GetMdbDbo()
        {
            // The prefix is kept under the key "MdbDataBaseDBO" so that later calls can skip both
            // database queries.
            Base.Cache.Cache cache = new Base.Cache.Cache();
            object o = "";
            // The first call passes the key, null and 0. A null result means the prefix has to be
            // worked out from the database.
            o = cache.GetObject("MdbDataBaseDBO", null, 0);
            if (o == null)
            {
                // When dbo.GetTableName('WebSiteInfo') returns non-empty text, the prefix is the
                // literal "dbo.". Only when it returns empty text is the login name used below.
                string dbo = db.GetValue("select dbo.GetTableName('WebSiteInfo')").ToString();
                if (string.IsNullOrEmpty(dbo))
                {
                    // Reads SYSTEM_USER into a char(30) variable and returns it. For example, a
                    // login "web" becomes the prefix "web.", and an empty result falls back to
                    // "dbo.".
                    dbo = db.GetValue("DECLARE @sys_usr char(30);SET @sys_usr = SYSTEM_USER;SELECT @sys_usr;").ToString();
                    if (!string.IsNullOrEmpty(dbo))
                    {
                        o = dbo + ".";
                    }
                    else
                    {
                        o = "dbo.";
                    }
                }
                else
                {
                    o = "dbo.";
                }
                // Hands the computed prefix back to the cache under the same key, with 1000000 as
                // the third argument, before the cache object is disposed.
                cache.GetObject("MdbDataBaseDBO", o, 1000000);
            }
            cache.Dispose();
            return o.ToString();
        }

        /// <summary>
        /// 读取是否是ID字段
        /// </summary>
        /// <param name="TableName"></param>
        /// <returns></returns>
        public string MdbIndex(string TableName)
        {
            // Matches case-insensitively by comparing upper-cased names. A table with an identity
            // column gives "1"; CopyDataTable decides whether to switch IDENTITY_INSERT from this
            // text.
            return db.GetValue("Select top 1 1 from sysobjects Where objectproperty(id, 'TableHasIdentity') = 1 and upper(name) = upper('" + TableName + "')").ToString();
        }

        /// <summary>
        /// 还原数据库
        /// </summary>
        public bool RestoreDataBase(string databasename, string databasefile, ref string errormessage, bool forceRestore)
        {
            // b stays true unless an exception is caught, so the method also returns true when it
            // skips the restore because file info is missing or the backup lists fewer than two
            // files.
            bool b = true;
            string sql = "";
            MdbMessage mdbMessage = new MdbMessage();
            MdbMessage logMessage = new MdbMessage();
            // A second DataBase object built from db.ViewSQL() reads the data and log file info,
            // and it is disposed in the finally block whether or not reading fails.
            Base.DataBase.DataBase database = new Base.DataBase.DataBase(db.ViewSQL());
            try
            {
                //获取数据文件信息
                mdbMessage = database.ReadMdbMessage();
                //获取日志文件信息
                logMessage = database.ReadLogMessage();
            }
            catch (System.Exception ex)
            {
                errormessage = ex.Message;
                b = false;
            }
            finally
            {
                database.Dispose();
            }
            // The restore runs only when both file records exist; ReadMdbMessage and
            // ReadLogMessage return null when sysfiles has no matching row.
            if (mdbMessage != null && logMessage != null)
            {
                // The script switches to master first, because a database cannot be restored while
                // the connection is using it.
                sql = "use master;\r\n";
                //获取备份文件的逻辑名
                DataTable dt = new DataTable();
                // RESTORE FILELISTONLY lists the logical files stored in backup set 1. The code
                // treats row 0 as the data file and row 1 as the log file, and reads column 0, the
                // logical name, from each.
                dt = db.GetData("RESTORE FILELISTONLY FROM  DISK = N'" + databasefile + "' WITH  NOUNLOAD,  FILE = 1");
                // Fewer than two rows means there is no data/log pair to map, so nothing is run.
                if (dt.Rows.Count > 1)
                {
                    // With forceRestore, sessions attached to the target database are killed
                    // first, because RESTORE needs exclusive access to it.
                    if (forceRestore)
                    {
                        // A cursor over sysprocesses walks every spid whose dbid matches the
                        // target name and runs KILL on each one through dynamic SQL.
                        sql += string.Format(@"declare @dbname nvarchar(500)
set @dbname='{0}'
declare @sql nvarchar(500)
declare @spid int
set @sql='declare getspid cursor for select spid from sysprocesses where dbid=db_id('''+@dbname+''')'
exec (@sql)
open getspid
fetch next from getspid into @spid
while @@fetch_status <> -1
begin
exec('kill '+@spid)
fetch next from getspid into @spid
end
close getspid
deallocate getspid
", databasename);
                    }
                    // MOVE puts the backup's logical files onto the physical paths read from the
                    // current database's sysfiles, and REPLACE overwrites any existing database
                    // with that name. STATS = 10 reports progress every ten percent.
                    sql += string.Format("RESTORE DATABASE [{0}] FROM  DISK = N'{1}' WITH  FILE = 1,  MOVE N'" + dt.Rows[0][0].ToString() + "' TO N'" + mdbMessage.FileName + "',  MOVE N'" + dt.Rows[1][0].ToString() + "' TO N'" + logMessage.FileName + "',  NOUNLOAD,  REPLACE,  STATS = 10;\r\n", databasename, databasefile);
                    // After the restore, the logical names still come from the backup. For
                    // example, backup names A_Data/A_Log with current names B/B_log produce two
                    // MODIFY FILE renames; names that already match are left alone.
                    if (!dt.Rows[0][0].ToString().Equals(mdbMessage.Name))
                    {
                        sql += "ALTER DATABASE [" + databasename + "] MODIFY FILE (NAME=N'" + dt.Rows[0][0].ToString() + "', NEWNAME=N'" + mdbMessage.Name + "')\r\n";
                    }
                    if (!dt.Rows[1][0].ToString().Equals(logMessage.Name))
                    {
                        sql += "ALTER DATABASE [" + databasename + "] MODIFY FILE (NAME=N'" + dt.Rows[1][0].ToString() + "', NEWNAME=N'" + logMessage.Name + "')\r\n";
                    }
                    // The whole script runs as one ExeSql call. Only a thrown exception sets
                    // errormessage and returns false.
                    try
                    {
                        //修改还原备份文件
                        db.ExeSql(sql);
                    }
                    catch (System.Exception ex)
                    {
                        errormessage = ex.Message;
                        b = false;
                    }
                }
            }
            return b;
        }

        /// <summary>
        /// 复制整个表
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="dt"></param>
        public void CopyDataTable(string TableName, DataTable dt)
        {
            // Both strings stay empty unless the table has an identity column, so tables without
            // one get plain INSERTs.
            string setidentity_insert_on = "";
            string setidentity_insert_off = "";
            Base.DataBase.DataBase database = new Base.DataBase.DataBase(db.ViewSQL());
            // The "1" or other text from MdbIndex is passed through fun.pnumeric to decide whether
            // explicit identity values must be allowed.
            if (fun.pnumeric(database.MdbIndex(TableName)))
            {
                setidentity_insert_on = "SET IDENTITY_INSERT [" + TableName + "] ON\r\n";
                setidentity_insert_off = "SET IDENTITY_INSERT [" + TableName + "] OFF\r\n";
            }
            // The helper object is disposed before any rows are sent, so it is no longer needed
            // while inserting.
            database.Dispose();

            int rowsCount = dt.Rows.Count;
            int cellsCount = dt.Columns.Count;


            string insertKeys = "";
            string insertValues = "";
            // Builds the column list and a matching placeholder list once. For three columns the
            // placeholders are @v0@,@v1@,@v2@.
            for (int c = 0; c < cellsCount; c++)
            {
                insertKeys += "[" + dt.Columns[c].ColumnName.ToString() + "]" + (!(c + 1).Equals(cellsCount) ? "," : "");
                // The closing @ keeps placeholders distinct: replacing "@v1@" does not touch
                // "@v10@" or "@v11@" in a table with twelve columns.
                insertValues += "@v" + c + "@" + (!(c + 1).Equals(cellsCount) ? "," : "");
            }

            // Every row starts from a copy of this template, and its placeholders are replaced
            // with literal values.
            string insertSql = "insert into [" + TableName + "](" + insertKeys + ") values (" + insertValues + ")\r\n";

            string tmpSql = "";
            string dataType = "";

            StringBuilder sb = new StringBuilder();
            // An empty table runs the loop zero times, so no SQL is executed at all.
            for (int r = 0; r < rowsCount; r++)
            {
                tmpSql = insertSql;

                for (int c = 0; c < cellsCount; c++)
                {
                    // The CLR type name is lower-cased and matched by substring, so "int" matches
                    // System.Int16, Int32, Int64 and the unsigned forms.
                    dataType = dt.Columns[c].DataType.ToString().ToLower();
                    if (dataType.Contains("boolean"))
                    {
                        // Only the text "false" maps to 0; anything else maps to 1, including a
                        // DBNull cell, whose text is empty.
                        tmpSql = tmpSql.Replace("@v" + c + "@", dt.Rows[r][c].ToString().ToLower().Equals("false") ? "0" : "1");
                    }
                    else if (dataType.Contains("decimal") || dataType.Contains("double") || dataType.Contains("numeric") || dataType.Contains("int"))
                    {
                        // Numeric text is written unquoted; anything fun.IsNumeric rejects, such
                        // as an empty DBNull cell, becomes SQL null.
                        tmpSql = tmpSql.Replace("@v" + c + "@", fun.IsNumeric(dt.Rows[r][c].ToString()) ? dt.Rows[r][c].ToString() : "null");
                    }
                    else
                    {
                        // All other types, dates included, are written as N'...' literals after
                        // the cell text passes through NoCon().
                        tmpSql = tmpSql.Replace("@v" + c + "@", "N'" + dt.Rows[r][c].ToString().NoCon() + "'");
                    }
                }
                sb.Append(tmpSql);
                // Statements are sent in batches of 1000 rows plus one final partial batch. For
                // 2500 rows, ExeSql runs after rows 1000, 2000 and 2500.
                if ((r + 1) % 1000 == 0 || r + 1 == rowsCount)
                {
                    // IDENTITY_INSERT is switched on and off around each batch because every
                    // ExeSql call is a separate batch; a setting from an earlier call is not
                    // relied on.
                    db.ExeSql(setidentity_insert_on + sb.ToString() + setidentity_insert_off);
                    sb.Remove(0, sb.Length);
                }
            }
        }

        /// <summary>
        /// 创建表
        /// </summary>
        public void CreateMdb(string mname)
        {
            // Delegates entirely to CreateMdbID, so any table created here is first dropped if it
            // exists.
            CreateMdbID(mname);
        }

        /// <summary>
        /// 创建表，加入ID
        /// </summary>
        /// <param name="tableName"></param>
        public void CreateMdbID(string tableName)
        {
            // Any existing table with this name is dropped first, so its data is lost.
            DeleteMdb(tableName);
            // The new table holds only an ID column of type decimal(18,0) with IDENTITY(1,1);
            // other columns are added later through CreateWord.
            string sql = "Create TABLE [" + tableName + "]" +
                          "([ID] [decimal](18, 0) IDENTITY(1,1) NOT NULL) ON [PRIMARY]" + "\r\n";
            // Adds a clustered primary key on ID named "PK_" plus the table name; for table News
            // this is PK_News.
            sql += "ALTER TABLE [" + tableName + "] ADD CONSTRAINT" + "\r\n" +
            "PK_" + tableName + " PRIMARY KEY CLUSTERED" + "\r\n" +
            "(" + "\r\n" + "ID" + "\r\n" + ") ON [PRIMARY]" + "\r\n";
            db.ExeSql(sql);
        }

        /// <summary>
        /// 删除表
        /// </summary>
        public void DeleteMdb(string mname)
        {
            // The existence check resolves the bracketed name, but the DROP uses the name as
            // given, so names with spaces or special characters differ between the two parts.
            db.ExeSql("IF EXISTS (SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N'[" + mname + "]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1) drop table " + mname);
        }

        /// <summary>
        /// 修改表名
        /// </summary>
        /// <param name="OldName"></param>
        /// <param name="NewName"></param>
        public void ModiMdbName(string OldName, string NewName)
        {
            // The only method here that passes names as parameters to sp_rename instead of
            // splicing them into the SQL.
            DbParameter[] parms = {
                                    db.CreateParameter("@tableNameOld",OldName,DbType.String),
                                    db.CreateParameter("@tableNameNew",NewName,DbType.String)
                                  };
            db.ExeSql("EXEC sp_rename @tableNameOld,@tableNameNew", parms);
        }

        /// <summary>
        /// 修改字段名称
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="OldWordName"></param>
        /// <param name="NewWordName"></param>
        public void ModiWordName(string TableName, string OldWordName, string NewWordName)
        {
            // sp_rename receives "Table.OldColumn" as the object and 'Column' as the type. For
            // example, News, Title, Heading renames News.Title to Heading.
            db.ExeSql("exec sp_rename N'" + TableName + "." + OldWordName + "',N'" + NewWordName + "',N'Column'");
        }

        /// <summary>
        /// 创建字段默认值
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="fieldName"></param>
        /// <param name="DefaultValue"></param>
        public void CreateWordDefault(string tableName, string fieldName, string DefaultValue)
        {
            // DefaultValue is inserted as raw SQL, so text defaults must come with their own
            // quotes. For example, News, Hits, "0" gives ALTER TABLE dbo.News ADD CONSTRAINT
            // DF_News_Hits DEFAULT 0 FOR Hits.
            db.ExeSql("ALTER TABLE dbo." + tableName + " ADD CONSTRAINT DF_" + tableName + "_" + fieldName + " DEFAULT " + DefaultValue + " FOR " + fieldName);
        }

        /// <summary>
        /// 查询表是否存在
        /// </summary>
        /// <param name="Mname"></param>
        /// <returns></returns>
        public bool ExistsMdb(string Mname)
        {
            bool b = false;
            // Existence is judged by whether the returned id has non-empty text; only user tables
            // (IsUserTable = 1) count.
            string id = db.GetValue("SELECT id FROM dbo.sysobjects WHERE id = OBJECT_ID(N'[" + Mname + "]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1").ToString();
            if (id.Length > 0)
            {
                b = true;
            }
            return b;
        }

        /// <summary>
        /// 读取当前数据库名称
        /// </summary>
        /// <returns></returns>
        public string ReadName()
        {
            // Returns the name of the database the connection currently uses; Compression builds
            // its statements from it.
            return db.GetValue("select DB_NAME()").ToString();
        }

        /// <summary>
        /// 备份数据库
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="filename"></param>
        /// <returns></returns>
        public bool BackupDatabase(string TableName, string filename)
        {
            // The first parameter is used as the database name. NOINIT appends this backup set to
            // any already in the file instead of overwriting them, and STATS = 10 reports progress
            // every ten percent.
            string sql = "BACKUP DATABASE [" + TableName + "] TO  DISK = N'" + filename + "'"
                + " WITH  NOINIT ,  NOUNLOAD ,  NAME = N'数据库备份',  NOSKIP ,  STATS = 10,  NOFORMAT";
            return db.ExeSql(sql);
        }

        public bool CreateWord(string mname, string wid, string dataType, string Default)
        {
            // When the column is missing it is added with the given type, plus a DEFAULT clause
            // only if Default is non-empty. When it exists, only its type is changed and Default
            // is not used.
            return db.ExeSql("if not exists(select name from syscolumns where id=object_id('" + mname + "') and name='" + wid + "') alter table " + mname + " add [" + wid + "] " + dataType + (Default.Length > 0 ? " DEFAULT " + Default : "")
                + " else ALTER TABLE " + mname + " ALTER COLUMN [" + wid + "] " + dataType);
        }

        public bool DeleteWord(string mname, string wid)
        {
            // A column cannot be dropped while constraints depend on it. This script first
            // collects the constraints that reference the column into a numbered temp table #t,
            // dropping any #t left over in the session.
            string sql = @"if object_id(N'#t', N'TB') is not null
drop table #t
select ROW_NUMBER() over(order by CONSTRAINT_NAME) id, CONSTRAINT_NAME into #t from INFORMATION_SCHEMA.CONSTRAINT_COLUMN_USAGE where TABLE_CATALOG=DB_NAME() and TABLE_NAME='" + mname + "' and COLUMN_NAME='" + wid + "'" + @"
declare @cdefault int, @cname varchar(128)
select @cdefault=cdefault from syscolumns where name='" + wid + "' and id=object_id(N'" + mname + @"')
select @cname=name from sysobjects where id=@cdefault
if @cname is not null
	insert into #t select coalesce(max(id), 0)+1, @cname from #t
declare @i int, @imax int  
select @i=1, @imax=max(id) from #t
while @i <= @imax
begin
	select @cname=CONSTRAINT_NAME from #t where id=@i
	exec('alter table " + mname + @" drop constraint ' + @cname)
	set @i = @i + 1
end
drop table #t";
            // The constraint-dropping script runs first; its result is not checked, and the column
            // drop below runs either way.
            db.ExeSql(sql);
            // Drops the column only if syscolumns still lists it; the returned bool is the result
            // of this second statement.
            sql = "if exists (select 1 from syscolumns where id=object_id('" + mname + "') and name='" + wid + "') alter table " + mname + " drop column " + wid;
            return db.ExeSql(sql);
        }

        /// <summary>
        /// 修改字段长度
        /// </summary>
        /// <param name="mname"></param>
        /// <param name="wid"></param>
        /// <param name="wtype"></param>
        public void LengthWord(string mname, string wid, string wtype)
        {
            // wtype must be the full type text, for example "nvarchar(200)", because it replaces
            // the column's whole type definition.
            db.ExeSql("ALTER TABLE [" + mname + "] alter column [" + wid + "] " + wtype);
        }

        /// <summary>
        /// 数据库下拉列表
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public string ReadDataBaseOption(string s)
        {
            // Builds HTML option tags for every user table, marking the one whose name matches s
            // case-insensitively as selected.
            StringBuilder sb = new StringBuilder();
            List<Table> list = ReadDataBase();
            foreach (Table table in list)
            {
                sb.Append("<option value=\"" + table.Name + "\"" + (s.Equals(table.Name, StringComparison.InvariantCultureIgnoreCase) ? " selected" : "") + ">" + table.Name + "</option>");
            }
            return sb.ToString();
        }

        /// <summary>
        /// 查询数据库中的所有表
        /// </summary>
        /// <returns></returns>
        public List<Table> ReadDataBase()
        {
            List<Table> list = new List<Table>();
            // xtype 'U' limits the list to user tables, sorted by name.
            string sql = "SELECT name FROM sysobjects where xtype='U' order by name";
            DataTable dt = db.GetData(sql);
            foreach (DataRow r in dt.Rows)
            {
                Table table = new Table();
                table.Name = r["Name"].ToString();
                list.Add(table);
            }
            dt.Dispose();
            return list;
        }


        /// <summary>
        /// 数据库字段下拉列表
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public string ReadDataItem(string DataBase, string s)
        {
            // Option values are bracketed column names, so s must be bracketed too: s = "[Title]"
            // selects the Title column.
            StringBuilder sb = new StringBuilder();
            List<Word> list = ReadDataBase(DataBase);
            foreach (Word word in list)
            {
                sb.Append("<option value=\"[" + word.ColName + "]\"" + (s.Equals("[" + word.ColName + "]", StringComparison.InvariantCultureIgnoreCase) ? " selected" : "") + ">" + word.ColName + "</option>");
            }
            return sb.ToString();
        }
        /// <summary>
        /// 查询表中的所有字段
        /// </summary>
        /// <param name="TableName"></param>
        /// <returns></returns>
        public List<Word> ReadDataBase(string TableName)
        {
            string sql = "";
            // GetVersion's major number picks the catalog. For "8" the table is looked up in
            // dbo.sysobjects; for any other value it is looked up in sys.tables.
            if (GetVersion().Equals("8"))
            {
                // Both queries return the same columns: the column name, colstat, type name,
                // scale, full-text flag, length, default text from syscomments, default constraint
                // name and nullability.
                sql = @"select a.name as colname,a.colstat as colstat,b.name as typename,a.xscale as xscale,CAST(COLUMNPROPERTY(a.id, a.name, N'IsFulltextIndexed') AS bit) AS [IsFullTextIndexed],a.length,(select SM.TEXT from syscomments as sm where a.cdefault = SM.id) AS DefaultValue,(select top 1 sb.name from sysobjects sb where sb.id=a.cdefault) as defaultkeyname,a.isnullable from syscolumns a,systypes b,dbo.sysobjects AS tbl where tbl.name=N'" + TableName + "' and a.id=tbl.id and a.xusertype=b.xusertype and tbl.xtype='U'";
            }
            else
            {
                sql = @"select a.name as colname,a.colstat as colstat,b.name as typename,a.xscale as xscale,CAST(COLUMNPROPERTY(a.id, a.name, N'IsFulltextIndexed') AS bit) AS [IsFullTextIndexed],a.length,(select SM.TEXT from syscomments as sm where a.cdefault = SM.id) AS DefaultValue,(select top 1 sb.name from sysobjects sb where sb.id=a.cdefault) as defaultkeyname,a.isnullable from syscolumns a,systypes b,sys.tables AS tbl where tbl.name=N'" + TableName + "' and a.id=tbl.object_id and a.xusertype=b.xusertype";
            }
            DataTable dt = db.GetData(sql);
            List<Word> list = new List<Word>();
            foreach (DataRow r in dt.Rows)
            {
                Word word = new Word();
                word.ColName = r["colname"].ToString();
                // ColStat is true only when colstat reads "1"; DataTable2SQL leaves the first
                // column with ColStat true out of its INSERT statements.
                word.ColStat = r["colstat"].ToString().Equals("1");
                word.TypeName = r["typename"].ToString();
                word.Xscale = int.Parse(r["xscale"].ToString().IsZero());
                // The CAST AS bit column can arrive as a .NET Boolean whose text is "True", so
                // both "1" and "True" are accepted.
                word.IsFulltextindexed = (r["isfulltextindexed"].ToString().Equals("1") || r["isfulltextindexed"].ToString().Equals("True"));
                // The length and scale text are run through IsZero() before int.Parse; int.Parse
                // throws if the result is not an integer.
                word.Length = int.Parse(r["length"].ToString().IsZero());
                word.DefaultValue = r["defaultvalue"].ToString();
                word.DefaultKeyName = r["defaultkeyname"].ToString();
                word.IsNullable = r["isnullable"].ToString().Equals("1");
                list.Add(word);
            }
            dt.Dispose();
            return list;
        }

        /// <summary>
        /// 读取字段描述
        /// </summary>
        /// <param name="Wid"></param>
        /// <returns></returns>
        public string ReadDataDescription(string DataBase, string Wid)
        {
            string error = "";
            try
            {
                // The first parameter is used as the table name. Exceptions are swallowed, so a
                // failure returns the empty string the method started with.
                error = db.GetValue("SELECT value FROM ::fn_listextendedproperty (NULL, 'user', 'dbo', 'table', '" + DataBase + "', 'column', default) where objname='" + Wid + "'").ToString();
            }
            catch (Exception) { }
            return error;
        }

        /// <summary>
        /// 查询表中所有字段描述
        /// </summary>
        /// <param name="TableName"></param>
        /// <returns></returns>
        public List<WordDes> ReadDataDescription(string TableName)
        {
            List<WordDes> list = new List<WordDes>();
            // Lists the extended properties of every column of the table. Any exception leaves the
            // list as filled so far, possibly empty.
            string sql = "SELECT objtype,objname,name,value FROM ::fn_listextendedproperty (NULL, 'user', 'dbo', 'table', '" + TableName + "', 'column', default)";
            try
            {
                DataTable dt = db.GetData(sql);
                foreach (DataRow r in dt.Rows)
                {
                    WordDes word = new WordDes();
                    word.ObjType = r["objtype"].ToString();
                    word.ObjName = r["objname"].ToString();
                    word.Name = r["name"].ToString();
                    word.Value = r["value"].ToString();
                    list.Add(word);
                }
                dt.Dispose();
            }
            catch (Exception) { }
            return list;
        }

        /// <summary>
        /// 判断字段描述有没有
        /// </summary>
        /// <param name="Wid"></param>
        /// <returns></returns>
        public bool DataDescriptionExist(string DataBase, string Wid)
        {
            // Returns true when the MS_Description lookup for the column gives empty text, and
            // false when a description is found.
            return string.IsNullOrEmpty(db.GetValue("SELECT objname FROM ::fn_listextendedproperty(N'MS_Description', N'SCHEMA',N'dbo', N'TABLE',N'" + DataBase + "', N'COLUMN',N'" + Wid + "')").ToString());
        }

        /// <summary>
        /// 添加字段描述
        /// </summary>
        /// <param name="Wid"></param>
        public void AddDataDescription(string DataBase, string Wid, string Des)
        {
            // Calls sp_addextendedproperty only when DataDescriptionExist returns true. Single
            // quotes in Des are doubled so that the text stays inside its N'...' literal, and a
            // null Des becomes empty.
            if (DataDescriptionExist(DataBase, Wid))
            {
                db.ExeSql("exec sp_addextendedproperty N'MS_Description', N'" + (Des ?? "").Replace("'", "''") + "', N'user', N'dbo', N'table', N'" + DataBase + "', N'column', N'" + Wid + "'");
            }
        }

        /// <summary>
        /// 删除字段约束
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="fieldName"></param>
        public void DelConstraint(string tableName, string fieldName)
        {
            // Finds the default constraint bound to the column through syscolumns.cdefault and
            // drops it with dynamic SQL; when there is none, len(@conName) is null and nothing
            // runs.
            db.ExeSql(string.Format(@"declare @conName varchar(100)
                select @conName =b.name from sysobjects b join syscolumns a on b.id = a.cdefault
                where a.id = object_id(N'{0}')
                and a.name =N'{1}'
                IF (len(@conName)>0)
                exec('alter table {0} drop constraint ' + @conName)", tableName, fieldName));
        }

        /// <summary>
        /// 修改字段描述
        /// </summary>
        /// <param name="Des"></param>
        public void ModiyDataDescription(string DataBase, string Wid, string Des)
        {
            try
            {
                // A true result from DataDescriptionExist sends the call to AddDataDescription; a
                // false result runs sp_updateextendedproperty. Errors are swallowed.
                if (DataDescriptionExist(DataBase, Wid))
                {
                    AddDataDescription(DataBase, Wid, Des);
                }
                else
                {
                    db.ExeSql("exec sp_updateextendedproperty N'MS_Description', N'" + (Des ?? "").Replace("'", "''") + "', N'user', N'dbo',N'table',N'" + DataBase + "', N'column', N'" + Wid + "'");
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// 删除字段描述
        /// </summary>
        /// <param name="Wid"></param>
        public void DelDataDescription(string DataBase, string Wid)
        {
            try
            {
                // sp_dropextendedproperty runs only when DataDescriptionExist returns false.
                // Errors are swallowed.
                if (!DataDescriptionExist(DataBase, Wid))
                {
                    db.ExeSql("EXEC sp_dropextendedproperty N'MS_Description',N'user', N'dbo',N'table', N'" + DataBase + "', N'column', N'" + Wid + "'");
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// 删除表所有字段描述
        /// </summary>
        /// <param name="DataBase"></param>
        public void DelDataDescription(string DataBase)
        {
            try
            {
                // Runs sp_dropextendedproperty at column level without naming a column; any error
                // is swallowed.
                db.ExeSql("EXEC sp_dropextendedproperty N'MS_Description',N'user', N'dbo',N'table', N'" + DataBase + "', N'column'");
            }
            catch (Exception) { }
        }

        /// <summary>
        /// 读取数据库文件信息
        /// </summary>
        /// <returns></returns>
        public MdbMessage ReadMdbMessage()
        {
            MdbMessage mdbMessage = null;
            string sql = "";
            // groupid 1 selects the primary data file. sysfiles reports size in 8-KB pages, so
            // multiplying by 8 gives kilobytes: 1280 pages give 10240. UsedSpace is computed with
            // the same expression as Size.
            sql = "select [name],[filename],[size]*8 as size,[size]*8 as UsedSpace,[fileid] from [sysfiles] where [groupid]=1";
            DataTable dt = db.GetData(sql);
            // Only the first matching row is read, and null is returned when there is none;
            // RestoreDataBase checks for that null.
            if (dt.Rows.Count > 0)
            {
                mdbMessage = new MdbMessage();
                mdbMessage.Name = dt.Rows[0][0].ToString();
                mdbMessage.FileName = dt.Rows[0][1].ToString();
                mdbMessage.Size = dt.Rows[0][2].ToString();
                mdbMessage.UsedSpace = dt.Rows[0][3].ToString();
                mdbMessage.FileID = dt.Rows[0][4].ToString();
            }
            dt.Dispose();
            return mdbMessage;
        }

        /// <summary>
        /// 读取日志文件信息
        /// </summary>
        /// <returns></returns>
        public MdbMessage ReadLogMessage()
        {
            MdbMessage mdbMessage = null;
            string sql = "";
            // Same as ReadMdbMessage, but groupid 0 selects the log file.
            sql = "select [name],[filename],[size]*8 as size,[size]*8 as UsedSpace,[fileid] from [sysfiles] where [groupid]=0";
            DataTable dt = db.GetData(sql);
            if (dt.Rows.Count > 0)
            {
                mdbMessage = new MdbMessage();
                mdbMessage.Name = dt.Rows[0][0].ToString();
                mdbMessage.FileName = dt.Rows[0][1].ToString();
                mdbMessage.Size = dt.Rows[0][2].ToString();
                mdbMessage.UsedSpace = dt.Rows[0][3].ToString();
                mdbMessage.FileID = dt.Rows[0][4].ToString();
            }
            dt.Dispose();
            return mdbMessage;
        }

        /// <summary>
        /// 压缩数据库
        /// </summary>
        /// <returns></returns>
        public bool Compression()
        {
            // The current database name is spliced into the statements unbracketed.
            string dbName = ReadName();
            string sql = "";
            // int.Parse throws if the text before the first dot of the product version is not a
            // number. "11" takes the first branch and "9" the second.
            if (int.Parse(GetVersion()) >= 10)
            {
                // Switches to SIMPLE recovery and back to FULL to release the log, then shrinks
                // the whole database with no target free space.
                sql = "ALTER DATABASE " + dbName + " SET RECOVERY SIMPLE\r\nALTER DATABASE " + dbName + " SET RECOVERY FULL\r\nDBCC SHRINKDATABASE(" + dbName + ", 0)";
            }
            else
            {
                // Older servers empty the log with DUMP TRANSACTION ... WITH NO_LOG, then shrink
                // the log file and then the data file by logical name using TRUNCATEONLY. This
                // calls ReadLogMessage and ReadMdbMessage, which must both find a row.
                sql = "DUMP TRANSACTION " + dbName + " WITH NO_LOG\r\nDBCC SHRINKFILE (N'" + ReadLogMessage().Name + "' , 0, TRUNCATEONLY)\r\nDBCC SHRINKFILE (N'" + ReadMdbMessage().Name + "' , 0, TRUNCATEONLY)";
            }
            return db.ExeSql(sql);
        }

        /// <summary>
        /// 读取数据表索引
        /// </summary>
        /// <param name="TableName"></param>
        /// <returns></returns>
        public List<TableIndex> ReadIndex(string TableName)
        {
            List<TableIndex> list = new List<TableIndex>();
            // Returns index names on the table that are in filegroup 1 and have rows > 0; errors
            // are swallowed and yield an empty list.
            string sql = "SELECT name FROM sysindexes where id=OBJECT_ID(N'[" + TableName + "]') and groupid=1 and rows>0";
            try
            {
                DataTable dt = db.GetData(sql);
                foreach (DataRow r in dt.Rows)
                {
                    TableIndex indexs = new TableIndex();
                    indexs.Name = r["Name"].ToString();
                    list.Add(indexs);
                }
            }
            catch (Exception) { }
            return list;
        }

        /// <summary>
        /// 读取数据表索引字段
        /// </summary>
        /// <param name="TableName"></param>
        /// <returns></returns>
        public List<IndexWord> ReadIndexRow(string TableName, string IndexName)
        {
            List<IndexWord> list = new List<IndexWord>();
            // Joins each table's indexes to their key columns. The clustered index (indid 1) is
            // excluded. keyno 0 marks an included column, reported with IsIncluded 0 and
            // Descending '0'; key columns get IsIncluded 1 and their isdescending property.
            string sql = "select d.name as 'Name'," +
"'Descending'=case d.keyno when 0 then '0' else indexkey_property(c.id, c.indid, d.keyno, 'isdescending') end," +
"'IsIncluded'=case d.keyno when 0 then 0 else 1 end,\r\n" +
"'Type'=case c.indid when 1 then 1 else 0 end\r\n" +
"from" + "\r\n" +
"(select a.name name1,a.id as id,b.indid,b.name\r\n" +
"from sysobjects a,sysindexes b" + "\r\n" +
"where a.id = b.id" + "\r\n" +
") C," + "\r\n" +
"(select c.id,d.name,c.colid,c.keyno,c.indid" + "\r\n" +
"from sysindexkeys c, syscolumns d" + "\r\n" +
"where c.colid = d.colid" + "\r\n" +
"and c.id = d.id" + "\r\n" +
"group by c.colid ,d.name,c.id,c.keyno,c.indid" + "\r\n" +
") D" + "\r\n" +
"where c.id = d.id" + "\r\n" +
"and c.name1 = '" + TableName + "'" + "\r\n" +
"and c.indid = d.indid" + "\r\n" +
"and c.name='" + IndexName + "'" + "\r\n" +
"and c.indid<>1" + "\r\n" +
"order by name,C.indid,d.keyno";
            try
            {
                // Only Name, Descending and IsIncluded are copied into IndexWord; the computed
                // Type column is not read. Errors are swallowed and the list is returned as filled
                // so far.
                DataTable dt = db.GetData(sql);
                foreach (DataRow r in dt.Rows)
                {
                    IndexWord word = new IndexWord();
                    word.Name = r["Name"].ToString();
                    word.Descending = r["Descending"].ToString();
                    word.IsIncluded = r["IsIncluded"].ToString();
                    list.Add(word);
                }
                dt.Dispose();
            }
            catch (Exception) { }
            return list;
        }

        /// <summary>
        /// 删除索引
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="IndexName"></param>
        public void DeleteIndex(string TableName, string IndexName)
        {
            // The drop runs only if sysindexes has an index with that name on the table, so
            // calling it for a missing index does nothing.
            string sql = "IF EXISTS (SELECT id FROM sysindexes WHERE id = OBJECT_ID(N'[" + TableName + "]') AND name = N'" + IndexName + "')" + "\r\n" +
"DROP INDEX [" + IndexName + "] ON [" + TableName + "] WITH ( ONLINE = OFF )";
            db.ExeSql(sql);
        }

        /// <summary>
        /// 读取字段类型
        /// </summary>
        /// <param name="TypeName"></param>
        /// <param name="Length"></param>
        /// <param name="Xlength"></param>
        /// <returns></returns>
        private string ReadType(string TypeName, string Length, string Xlength)
        {
            string r = "";
            // Builds a type declaration from a type name and catalog lengths; the name is matched
            // case-insensitively but written back as given.
            switch (TypeName.ToLower())
            {
                case "binary":
                case "char":
                case "varbinary":
                case "varchar":
                    {
                        // A length of -1 is turned into (MAX), so varchar with length -1 becomes
                        // varchar(MAX).
                        if (Length.Equals("-1"))
                        {
                            r = TypeName + "(MAX)";
                        }
                        else
                        {
                            r = TypeName + "(" + Length + ")";
                        }
                        break;
                    }
                case "nvarchar":
                    {
                        if (Length.Equals("-1"))
                        {
                            r = TypeName + "(MAX)";
                        }
                        else
                        {
                            // The catalog length of nvarchar is in bytes at two bytes per
                            // character, so it is halved: a length of 100 gives nvarchar(50).
                            r = TypeName + "(" + (int.Parse(Length) / 2).ToString() + ")";
                        }
                        break;
                    }
                case "decimal":
                case "numeric":
                    {
                        // Precision is Length times 2 and scale is Xlength after IsZero(). For
                        // example, Length "9" gives decimal(18, scale).
                        r = TypeName + "(" + ((int.Parse(Length)) * 2).ToString() + ", " + Xlength.IsZero() + ")";
                        break;
                    }
                default:
                    {
                        r = TypeName;
                        break;
                    }
            }
            return r;
        }

        /// <summary>
        /// 读取内联表值数据库函数
        /// </summary>
        /// <returns></returns>
        public List<FunMessage> ReadTableValuedFunction()
        {
            List<FunMessage> list = new List<FunMessage>();
            string sql = "";
            // With major version "8" the old sysobjects query is used; it returns every function
            // type listed, scalar functions included.
            if (GetVersion().Equals("8"))
            {
                sql = "select o.name,'Server[@Name=' + quotename(CAST(serverproperty(N'Servername') AS sysname),'''') + ']' + '/Database[@Name=' + quotename(db_name(),'''') + ']' + '/UserDefinedAggregate[@Name=' + quotename(o.name,'''') + ' and @Schema=' + quotename(user_name(o.uid),'''') + ']' AS [Urn], user_name(o.uid) as [Schema],(case when 'FN' = o.type then 1 when 'FS' = o.type then 1 when 'IF' = o.type then 3 when 'TF' = o.type then 2 when 'FT' = o.type then 2 else 0 end) AS [FunctionType], o.crdate as CreateDate from dbo.sysobjects o where (o.xtype in ('TF', 'FN', 'IF', 'FS', 'FT')) and o.name not like N'#%%'  order by o.name";

            }
            else
            {
                // On later versions only inline (FunctionType 3) and table-valued (FunctionType 2)
                // functions are returned. Objects shipped with the server or marked with the
                // microsoft_database_tools_support property are excluded.
                sql = @"SELECT
udf.name AS [Name],
'Server[@Name=' + quotename(CAST(serverproperty(N'Servername') AS sysname),'''') + ']' + '/Database[@Name=' + quotename(db_name(),'''') + ']' + '/UserDefinedFunction[@Name=' + quotename(udf.name,'''') + ' and @Schema=' + quotename(SCHEMA_NAME(udf.schema_id),'''') + ']' AS [Urn],
SCHEMA_NAME(udf.schema_id) AS [Schema],
(case when 'FN' = udf.type then 1 when 'FS' = udf.type then 1 when 'IF' = udf.type then 3 when 'TF' = udf.type then 2 when 'FT' = udf.type then 2 else 0 end) AS [FunctionType],
udf.create_date AS [CreateDate]
FROM
sys.all_objects AS udf
WHERE
(udf.type in ('TF', 'FN', 'IF', 'FS', 'FT'))and(((case when 'FN' = udf.type then 1 when 'FS' = udf.type then 1 when 'IF' = udf.type then 3 when 'TF' = udf.type then 2 when 'FT' = udf.type then 2 else 0 end)=3 or (case when 'FN' = udf.type then 1 when 'FS' = udf.type then 1 when 'IF' = udf.type then 3 when 'TF' = udf.type then 2 when 'FT' = udf.type then 2 else 0 end)=2) and CAST(
case 
    when udf.is_ms_shipped = 1 then 1
    when (
        select 
            major_id 
        from 
            sys.extended_properties 
        where 
            major_id = udf.object_id and 
            minor_id = 0 and 
            class = 1 and 
            name = N'microsoft_database_tools_support') 
        is not null then 1
    else 0
end          
             AS bit)=0)
ORDER BY
[Schema] ASC,[Name] ASC";
            }
            DataTable dt = db.GetData(sql);
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow row in dt.Rows)
                {
                    FunMessage fm = new FunMessage();
                    // Columns are read by position, which matches in both queries: name, Urn,
                    // schema, function type, create date.
                    fm.Name = row[0].ToString();
                    fm.Urn = row[1].ToString();
                    fm.Schema = row[2].ToString();
                    fm.FunType = row[3].ToString();
                    fm.CreateData = row[4].ToString();
                    list.Add(fm);
                }
            }
            dt.Dispose();
            return list;
        }

        /// <summary>
        /// 读取标量值数据库函数
        /// </summary>
        /// <returns></returns>
        public List<FunMessage> ReadScalarValuedFunction()
        {
            List<FunMessage> list = new List<FunMessage>();
            string sql = "";
            // On major version "8" sql stays empty, so no query runs and an empty list is
            // returned; the version-8 query in ReadTableValuedFunction already includes scalar
            // functions.
            if (!GetVersion().Equals("8"))
            {
                sql = @"SELECT
udf.name AS [Name],
'Server[@Name=' + quotename(CAST(serverproperty(N'Servername') AS sysname),'''') + ']' + '/Database[@Name=' + quotename(db_name(),'''') + ']' + '/UserDefinedFunction[@Name=' + quotename(udf.name,'''') + ' and @Schema=' + quotename(SCHEMA_NAME(udf.schema_id),'''') + ']' AS [Urn],
SCHEMA_NAME(udf.schema_id) AS [Schema],
(case when 'FN' = udf.type then 1 when 'FS' = udf.type then 1 when 'IF' = udf.type then 3 when 'TF' = udf.type then 2 when 'FT' = udf.type then 2 else 0 end) AS [FunctionType],
udf.create_date AS [CreateDate]
FROM
sys.all_objects AS udf
WHERE
(udf.type in ('TF', 'FN', 'IF', 'FS', 'FT'))and((case when 'FN' = udf.type then 1 when 'FS' = udf.type then 1 when 'IF' = udf.type then 3 when 'TF' = udf.type then 2 when 'FT' = udf.type then 2 else 0 end)=1 and CAST(
 case 
    when udf.is_ms_shipped = 1 then 1
    when (
        select 
            major_id 
        from 
            sys.extended_properties 
        where 
            major_id = udf.object_id and 
            minor_id = 0 and 
            class = 1 and 
            name = N'microsoft_database_tools_support') 
        is not null then 1
    else 0
end          
             AS bit)=0)
ORDER BY
[Schema] ASC,[Name] ASC";
            }
            if (sql.Length > 0)
            {

                DataTable dt = db.GetData(sql);
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow row in dt.Rows)
                    {
                        FunMessage fm = new FunMessage();
                        fm.Name = row[0].ToString();
                        fm.Urn = row[1].ToString();
                        fm.Schema = row[2].ToString();
                        fm.FunType = row[3].ToString();
                        fm.CreateData = row[4].ToString();
                        list.Add(fm);
                    }
                }
                dt.Dispose();
            }
            return list;
        }

        /// <summary>
        /// 读取聚合
        /// </summary>
        /// <returns></returns>
        public List<FunMessage> ReadAggregateFunction()
        {
            List<FunMessage> list = new List<FunMessage>();
            string sql = "";
            // Aggregates are listed only on versions other than "8"; type AF selects CLR aggregate
            // functions.
            if (!GetVersion().Equals("8"))
            {
                sql = @"SELECT
obj.name AS [Name],
'Server[@Name=' + quotename(CAST(serverproperty(N'Servername') AS sysname),'''') + ']' + '/Database[@Name=' + quotename(db_name(),'''') + ']' + '/UserDefinedAggregate[@Name=' + quotename(obj.name,'''') + ' and @Schema=' + quotename(SCHEMA_NAME(obj.schema_id),'''') + ']' AS [Urn],
SCHEMA_NAME(obj.schema_id) AS [Schema],
obj.create_date AS [CreateDate]
FROM
sys.objects AS obj
WHERE
(obj.type=N'AF')
ORDER BY
[Schema] ASC,[Name] ASC";
            }
            if (sql.Length > 0)
            {

                DataTable dt = db.GetData(sql);
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow row in dt.Rows)
                    {
                        FunMessage fm = new FunMessage();
                        fm.Name = row[0].ToString();
                        fm.Urn = row[1].ToString();
                        fm.Schema = row[2].ToString();
                        // This query returns four columns, so the create date is read by name
                        // instead of position 4.
                        fm.CreateData = row["CreateDate"].ToString();
                        list.Add(fm);
                    }
                }
                dt.Dispose();
            }
            return list;
        }

        /// <summary>
        /// 读取存储过程
        /// </summary>
        /// <returns></returns>
        public List<FunMessage> ReadStoredProcedure()
        {
            List<FunMessage> list = new List<FunMessage>();
            string sql = "";
            // Version "8" lists procedures (xtype P) from sysobjects. Later versions also include
            // RF and PC objects and exclude shipped or tools-support objects.
            if (GetVersion().Equals("8"))
            {
                sql = "select o.name,'Server[@Name=' + quotename(CAST(serverproperty(N'Servername') AS sysname),'''') + ']' + '/Database[@Name=' + quotename(db_name(),'''') + ']' + '/UserDefinedAggregate[@Name=' + quotename(o.name,'''') + ' and @Schema=' + quotename(user_name(o.uid),'''') + ']' AS [Urn], user_name(o.uid) as [Schema], o.crdate as CreateDate from dbo.sysobjects o where (o.xtype = N'P') and o.name not like N'#%%'  order by o.name";
            }
            else
            {
                sql = @"SELECT
sp.name AS [Name],
'Server[@Name=' + quotename(CAST(serverproperty(N'Servername') AS sysname),'''') + ']' + '/Database[@Name=' + quotename(db_name(),'''') + ']' + '/StoredProcedure[@Name=' + quotename(sp.name,'''') + ' and @Schema=' + quotename(SCHEMA_NAME(sp.schema_id),'''') + ']' AS [Urn],
SCHEMA_NAME(sp.schema_id) AS [Schema],
CAST(CASE WHEN ISNULL(smsp.definition, ssmsp.definition) IS NULL THEN 1 ELSE 0 END AS bit) AS [IsEncrypted],
CASE WHEN sp.type = N'P' THEN 1 WHEN sp.type = N'PC' THEN 2 ELSE 1 END AS [ImplementationType],
sp.create_date AS [CreateDate]
FROM
sys.all_objects AS sp
LEFT OUTER JOIN sys.sql_modules AS smsp ON smsp.object_id = sp.object_id
LEFT OUTER JOIN sys.system_sql_modules AS ssmsp ON ssmsp.object_id = sp.object_id
WHERE
(sp.type = N'P' OR sp.type = N'RF' OR sp.type='PC')and(CAST(
 case 
    when sp.is_ms_shipped = 1 then 1
    when (
        select 
            major_id 
        from 
            sys.extended_properties 
        where 
            major_id = sp.object_id and 
            minor_id = 0 and 
            class = 1 and 
            name = N'microsoft_database_tools_support') 
        is not null then 1
    else 0
end          
             AS bit)=0)
ORDER BY
[Schema] ASC,[Name] ASC";
            }
            DataTable dt = db.GetData(sql);
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow row in dt.Rows)
                {
                    FunMessage fm = new FunMessage();
                    fm.Name = row[0].ToString();
                    fm.Urn = row[1].ToString();
                    fm.Schema = row[2].ToString();
                    // The create date is read by name because it is the fourth column in the
                    // version-8 query but the sixth in the other query.
                    fm.CreateData = row["CreateDate"].ToString();
                    list.Add(fm);
                }
            }
            dt.Dispose();
            return list;
        }

        /// <summary>
        /// 读取数据库函数
        /// </summary>
        /// <param name="StoreName"></param>
        /// <returns></returns>
        public string ReadStoreFunctionContent(string StoreName)
        {
            // sp_helptext returns the object's definition as rows of text; the name is spliced in
            // unquoted.
            string sql = "exec sp_helptext " + StoreName;
            StringBuilder sb = new StringBuilder();
            DataTable dt = db.GetData(sql);
            foreach (DataRow row in dt.Rows)
            {
                // Single quotes are doubled so that ReadAllStoreFunction can wrap the text in an
                // N'...' literal, and "[dbo]." is removed from the text.
                sb.Append(row[0].ToString().Replace("'", "''").Replace("[dbo].", "") + "\r\n");
            }
            dt.Dispose();
            return sb.ToString();
        }

        /// <summary>
        /// 读取全部数据库函数
        /// </summary>
        public string ReadAllStoreFunction()
        {
            // Produces one script that recreates every listed function and procedure, in this
            // order: table-valued, scalar, aggregate, procedures.
            StringBuilder sb = new StringBuilder();
            List<FunMessage> list = null;
            // Objects whose definition comes back empty are skipped.
            list = ReadTableValuedFunction();
            string wulist = "";
            if (list != null && list.Count > 0)
            {
                foreach (FunMessage fm in list)
                {
                    wulist = ReadStoreFunctionContent(fm.Name);
                    if (wulist.Length > 0)
                    {
                        sb.Append("\r\n\r\n");
                        sb.Append("IF  EXISTS (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N'[" + fm.Name + "]') AND type in (N'FN', N'IF', N'TF', N'FS', N'FT'))\r\n");
                        sb.Append("DROP FUNCTION [" + fm.Name + "]\r\n");
                        // The definition is run through sp_executesql because CREATE FUNCTION and
                        // CREATE PROCEDURE must start their own batch; as dynamic SQL it can
                        // follow the IF EXISTS/DROP in the same batch.
                        sb.Append("EXEC sp_executesql @statement = N'");
                        sb.Append(wulist);
                        sb.Append("'");
                    }
                }
            }
            // On version "8" this list is empty, so scalar functions appear only once, from the
            // earlier table-valued list.
            list = ReadScalarValuedFunction();
            if (list != null && list.Count > 0)
            {
                foreach (FunMessage fm in list)
                {
                    wulist = ReadStoreFunctionContent(fm.Name);
                    if (wulist.Length > 0)
                    {
                        sb.Append("\r\n\r\n");
                        sb.Append("IF  EXISTS (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N'[" + fm.Name + "]') AND type in (N'FN', N'IF', N'TF', N'FS', N'FT'))\r\n");
                        sb.Append("DROP FUNCTION [" + fm.Name + "]\r\n");
                        sb.Append("EXEC sp_executesql @statement = N'");
                        sb.Append(wulist);
                        sb.Append("'");
                    }
                }
            }
            // Aggregates are written with the same DROP FUNCTION wrapper as the function blocks
            // above.
            list = ReadAggregateFunction();
            if (list != null && list.Count > 0)
            {
                foreach (FunMessage fm in list)
                {
                    wulist = ReadStoreFunctionContent(fm.Name);
                    if (wulist.Length > 0)
                    {
                        sb.Append("\r\n\r\n");
                        sb.Append("IF  EXISTS (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N'[" + fm.Name + "]') AND type in (N'FN', N'IF', N'TF', N'FS', N'FT'))\r\n");
                        sb.Append("DROP FUNCTION [" + fm.Name + "]\r\n");
                        sb.Append("EXEC sp_executesql @statement = N'");
                        sb.Append(wulist);
                        sb.Append("'");
                    }
                }
            }
            // Procedures differ only in the existence check types (P, PC) and in using DROP
            // PROCEDURE.
            list = ReadStoredProcedure();
            if (list != null && list.Count > 0)
            {
                foreach (FunMessage fm in list)
                {
                    wulist = ReadStoreFunctionContent(fm.Name);
                    if (wulist.Length > 0)
                    {
                        sb.Append("\r\n\r\n");
                        // Each block opens with two line breaks, so separate objects stay apart in
                        // the returned script.
                        sb.Append("IF  EXISTS (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N'[" + fm.Name + "]') AND type in (N'P', N'PC'))\r\n");
                        sb.Append("DROP PROCEDURE [" + fm.Name + "]\r\n");
                        sb.Append("EXEC sp_executesql @statement = N'");
                        sb.Append(wulist);
                        sb.Append("'");
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// 删除存储过程
        /// </summary>
        /// <param name="StoreName"></param>
        public void DelStore(string StoreName)
        {
            // Uses sys.objects, so this check depends on that catalog view being present; it drops
            // only when a P or PC object with that name exists.
            string sql = "IF  EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[" + StoreName + "]') AND type in (N'P', N'PC'))" + "\r\n" +
"DROP PROCEDURE [" + StoreName + "]";
            db.ExeSql(sql);
        }

        /// <summary>
        /// 删除函数
        /// </summary>
        /// <param name="FunctionName"></param>
        public void DelFunction(string FunctionName)
        {
            // Drops only when an object of one of the five function types with that name exists.
            string sql = "IF  EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[" + FunctionName + "]') AND type in (N'FN', N'IF', N'TF', N'FS', N'FT'))" + "\r\n" +
"DROP FUNCTION [" + FunctionName + "]";
            db.ExeSql(sql);
        }

        /// <summary>
        /// 获取版本
        /// 2005：9   2000：8  2008：10  2012：11
        /// </summary>
        /// <returns></returns>
        public string GetVersion()
        {
            string sql = "select serverproperty('productversion')";
            // Keeps the text before the first dot of the product version, for example
            // "11.0.2100.60" gives "11". The result is compared as text with "8" elsewhere and
            // parsed as an int in Compression.
            return db.GetValue(sql).ToString().Split('.')[0];
        }
        /// <summary>
        /// 获取版本信息
        /// </summary>
        /// <returns></returns>
        public string GetVersionMess()
        {
            // Returns the full @@version text unchanged.
            string sql = "select @@version";
            return db.GetValue(sql).ToString();
        }

        /// <summary>
        /// 获取SQL数据
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="TableName"></param>
        /// <returns></returns>
        public List<string> DataTable2SQL(DataTable dt, string TableName, Hashtable TableValue)
        {
            // DataRow_i 0 means every row, so this overload always scripts the whole table.
            return DataTable2SQL(dt, TableName, 0, TableValue);
        }
        /// <summary>
        /// 获取SQL数据,只一条
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="TableName"></param>
        /// <returns></returns>
        public string DataTable2SQLOne(DataTable dt, string TableName, int DataRow_i, Hashtable TableValue)
        {
            // Returns the first statement produced. With DataRow_i 0 this is the first row's
            // INSERT, so row 0 cannot be chosen on its own; an empty dt gives an empty list and
            // indexing it throws.
            return DataTable2SQL(dt, TableName, DataRow_i, TableValue)[0].ToString();
        }
        /// <summary>
        /// 获取SQL数据
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="TableName"></param>
        /// <param name="DataRow_i">0：所有，其他为序列号</param>
        /// <returns></returns>
        public List<string> DataTable2SQL(DataTable dt, string TableName, int DataRow_i, Hashtable TableValue)
        {
            // Returns no statements when dt has no rows; column metadata is read only after that
            // check.
            List<string> sqlList = new List<string>();
            if (dt.Rows.Count > 0)
            {
                // Reads the live table's columns to find the first one with ColStat true; that
                // column is left out of every INSERT.
                List<Word> wlist = ReadDataBase(TableName);
                string id = "";
                // If no column has ColStat true, id stays empty, no column name equals it, and
                // every column is included.
                foreach (Word word in wlist)
                {
                    if (word.ColStat)
                    {
                        id = word.ColName.ToLower();
                        break;
                    }
                }
                wlist = null;
                // The column list is built once from dt and reused for every statement, so the
                // value order must follow dt's column order with the same column skipped.
                StringBuilder sbk = new StringBuilder();
                foreach (DataColumn column in dt.Columns)
                {
                    if (!column.ColumnName.ToLower().Equals(id))
                    {
                        sbk.Append("[" + column.ColumnName + "],");
                    }
                }
                string keys = sbk.ToString().TrimEnd(',');
                if (!string.IsNullOrEmpty(keys))
                {
                    // 0 scripts every row; any other value scripts only the row at that index.
                    if (DataRow_i == 0)
                    {
                        string values;
                        string datatype;

                        // Example: columns ID (identity), Name, Age and the row 5, O'Neil, 30 give
                        // INSERT INTO [T] ([Name],[Age])VALUES(N'O''Neil',30).
                        foreach (DataRow row in dt.Rows)
                        {
                            values = "";
                            for (int i = 0; i < dt.Columns.Count; i++)
                            {
                                if (!dt.Columns[i].ColumnName.ToLower().Equals(id))
                                {
                                    datatype = dt.Columns[i].DataType.ToString().ToLower();
                                    // TableValue is keyed by the trimmed, lower-cased column name;
                                    // an entry overrides the row's own value for that column in
                                    // every row.
                                    if (TableValue.ContainsKey(dt.Columns[i].ColumnName.Trim().ToLower()))
                                    {
                                        if (datatype.Contains("boolean"))
                                        {
                                            // Trailing 'N' characters are trimmed from an override
                                            // before use; only the exact text "false" maps to 0,
                                            // and anything else maps to 1.
                                            values += (TableValue[dt.Columns[i].ColumnName.Trim().ToLower()].ToString().TrimEnd('N').Equals("false") ? "0" : "1") + ",";
                                        }
                                        else if (datatype.Contains("decimal") || datatype.Contains("numeric") || datatype.Contains("int"))
                                        {
                                            values += TableValue[dt.Columns[i].ColumnName.Trim().ToLower()].ToString().TrimEnd('N') + ",";
                                        }
                                        else
                                        {
                                            // String overrides get an "N" prefix but no quotes, so
                                            // the override must carry its own: "'abc'" becomes
                                            // N'abc'.
                                            values += "N" + TableValue[dt.Columns[i].ColumnName.Trim().ToLower()].ToString().TrimEnd('N') + ",";
                                        }
                                    }
                                    else
                                    {
                                        if (datatype.Contains("boolean"))
                                        {
                                            values += (row[i].ToString().ToLower().Equals("false") ? "0" : "1") + ",";
                                        }
                                        else if (datatype.Contains("decimal") || datatype.Contains("numeric") || datatype.Contains("int"))
                                        {
                                            // Row values that fun.IsNumeric rejects, such as
                                            // DBNull, become SQL null; double is not in this type
                                            // list, so double columns take the quoted-string
                                            // branch.
                                            values += (fun.IsNumeric(row[i].ToString()) ? row[i].ToString() : "null") + ",";
                                        }
                                        else
                                        {
                                            // Single quotes are doubled so that the value stays
                                            // inside its N'...' literal.
                                            values += "N'" + row[i].ToString().Replace("'", "''") + "',";
                                        }
                                    }
                                }
                            }
                            if (!string.IsNullOrEmpty(values))
                            {
                                // The trailing comma is removed before the VALUES list is closed.
                                sqlList.Add("INSERT INTO [" + TableName + "] (" + keys + ")VALUES(" + values.TrimEnd(',') + ")");
                            }
                        }
                    }
                    else
                    {
                        // Single-row mode reads dt.Rows[DataRow_i]; an index past the last row
                        // throws.
                        string values = "";
                        string datatype;
                        for (int i = 0; i < dt.Columns.Count; i++)
                        {
                            if (!dt.Columns[i].ColumnName.ToLower().Equals(id))
                            {
                                if (TableValue.ContainsKey(dt.Columns[i].ColumnName.Trim().ToLower()))
                                {
                                    // In single-row mode an override is inserted exactly as given,
                                    // with no trimming or type handling.
                                    values += TableValue[dt.Columns[i].ColumnName.Trim().ToLower()].ToString() + ",";
                                }
                                else
                                {
                                    datatype = dt.Columns[i].DataType.ToString().ToLower();
                                    if (datatype.Contains("boolean"))
                                    {
                                        values += (dt.Rows[DataRow_i][i].ToString().ToLower().Equals("false") ? "0" : "1") + ",";
                                    }
                                    else if (datatype.Contains("decimal") || datatype.Contains("numeric") || datatype.Contains("int"))
                                    {
                                        values += (fun.IsNumeric(dt.Rows[DataRow_i][i].ToString()) ? dt.Rows[DataRow_i][i].ToString() : "null") + ",";
                                    }
                                    else
                                    {
                                        values += "N'" + dt.Rows[DataRow_i][i].ToString().Replace("'", "''") + "',";
                                    }
                                }
                            }
                        }
                        // At most one statement is added in this mode.
                        if (!string.IsNullOrEmpty(values))
                        {
                            sqlList.Add("INSERT INTO [" + TableName + "] (" + keys + ")VALUES(" + values.TrimEnd(',') + ")");
                        }
                    }
                }
            }
            return sqlList;
        }
    }
}
