/*
 * Reads and writes rows of the prefixed Tem_Mdb_Word table, where each row is a field that belongs
 * to a model through its MdbId column. Every method opens its own Database, runs one statement and
 * disposes it, so the class holds no state between calls. Values go in as typed parameters, or,
 * where an id is placed straight into the SQL text, through CheckIds first. The IsBeing column is
 * written as 0 by Insert and Update and as 1 by the single-argument SetIsBeing, and
 * Read(WordModel) and Delete_IsBeing act only on rows where it is 1. Rows from the database are
 * turned into models by DataRowToModel, while the XML reader maps columns one by one and skips
 * absent ones.
 */
using System;
using System.Data;
using System.Xml;
using Base.Conn;
using Base.DataBase;
using Base.Fun;
using System.Data.Common;
using Web.Model.Admin.Tem;
using System.Collections.Generic;

namespace Web.DAL.Admin.Tem
{
    /// <summary>
    /// Stateless data-access class, so one instance can be shared or a new one made per call with
    /// the same result.
    /// </summary>
    public class Word
    {
        /// <summary>
        /// 获取字段ID
        /// </summary>
        /// <param name="MdbID">模型ID</param>
        /// <param name="WordName">字段名</param>
        /// <returns>字段ID</returns>
        public string Read_ID(string MdbID, string WordName)
        {
            // The table name comes from TablePrefix and is put into the text by replacing {0},
            // because a table name cannot be a parameter.
            string sql = "select top 1 [id] From [{0}] where [MdbID]=@MdbID and [WordName]=@WordName".Replace("{0}", TablePrefix.GetTableName("Tem_Mdb_Word"));
            Database Db = new Database();
            DbParameter[] Param ={
                                 Db.CreateParameter("@MdbID",MdbID, DbType.Int32),
                                 Db.CreateParameter("@WordName",WordName, DbType.String)
                             };
            // Unlike Read(WordModel), this lookup does not filter on IsBeing, so it can return a
            // field in either state; the scalar is returned as text.
            string StrID = (Db.GetValue(Difference.SelectTop(string.Empty, sql), Param)).ToString();
            Db.Dispose();
            return StrID;
        }

        /// <summary>
        /// 读取正在处理的字段ID
        /// </summary>
        /// <returns>Word实体</returns>
        public Web.Model.Admin.Tem.Word Read(Web.Model.Admin.Tem.Word WordModel)
        {
            Database Db = new Database();
            DbParameter[] DbParams = {
                                 Db.CreateParameter("@WordName",WordModel.Wordname, DbType.String),
                                 Db.CreateParameter("@MdbID",WordModel.Mdbid, DbType.Int32)
                             };
            // Matches only rows flagged IsBeing=1 for the same model and name, then writes the
            // found id into the passed model, so the caller's instance is changed and returned
            // rather than a copy.
            WordModel.Id = (Db.GetValue(Difference.SelectTop(string.Empty, "select top 1 [id] From [" + TablePrefix.GetTableName("Tem_Mdb_Word") + "] where [Mdbid]=@MdbID and [IsBeing]=1 and [WordName]=@WordName"), DbParams)).ToString();
            Db.Dispose();
            return WordModel;
        }

        /// <summary>
        /// 修改表字段
        /// </summary>
        /// <param name="WordModel">Model</param>
        /// <returns>影响行数</returns>
        public int Update(Web.Model.Admin.Tem.Word WordModel)
        {
            Database Db = new Database();
            // IsBeing is set to 0 by the statement itself, whatever the model holds, and MdbId is
            // updated as well, so a field can be moved to another model by changing Mdbid.
            string strSql = string.Concat("UPDATE [", TablePrefix.GetTableName("Tem_Mdb_Word"), "] SET [IsBeing]=0, [Title] = @Title,[WordName] = @WordName,[Type] = @Type,[Show] = @Show,[Search] = @Search,[Sort] = @Sort,[Get] = @Get,[MdbId] = @MdbId,[Iscolstat]=@Iscolstat,[IsProperty]=@IsProperty,[IsFullSearch]=@IsFullSearch,[IsDefault]=@IsDefault,[DefaultValue]=@DefaultValue WHERE [id]=@Id");
            DbParameter[] Params ={
                                     Db.CreateParameter("@Title",WordModel.Title, DbType.String),
                                     Db.CreateParameter("@WordName",WordModel.Wordname, DbType.String),
                                     Db.CreateParameter("@Type",WordModel.Type, DbType.Int32),
                                     Db.CreateParameter("@Show",WordModel.Show, DbType.Int32),
                                     Db.CreateParameter("@Search",WordModel.Search, DbType.Int32),
                                     Db.CreateParameter("@Sort",WordModel.Sort, DbType.Int32),
                                     Db.CreateParameter("@Get",WordModel.Get, DbType.Int32),
                                     Db.CreateParameter("@MdbId",WordModel.Mdbid, DbType.Int32),
                                     Db.CreateParameter("@Iscolstat",WordModel.Iscolstat,DbType.Int32),
                                     Db.CreateParameter("@IsProperty",WordModel.IsProperty,DbType.Int32),
                                     Db.CreateParameter("@IsFullSearch",WordModel.IsFullSearch,DbType.Int32),
                                     Db.CreateParameter("@IsDefault",WordModel.IsDefault,DbType.Int32),
                                     Db.CreateParameter("@DefaultValue",WordModel.DefaultValue,DbType.String),
                                     Db.CreateParameter("@Id",WordModel.Id,DbType.Int32)
                                 };
            // The returned count is 0 when no row has the given Id, so callers can tell a missing
            // row from a successful update.
            int Num = Db.GetRowCount(strSql, Params);
            Db.Dispose();
            return Num;
        }

        /// <summary>
        /// 写入表字段
        /// </summary>
        /// <param name="WordModel">Model</param>
        /// <returns>含ID的Word实体</returns>
        public Web.Model.Admin.Tem.Word Insert(Web.Model.Admin.Tem.Word WordModel)
        {
            Database Db = new Database();
            // New rows always start with IsBeing 0, written as a literal rather than taken from
            // the model.
            string strSql = string.Concat("INSERT INTO [", TablePrefix.GetTableName("Tem_Mdb_Word"), "]([Title],[WordName],[Type],[Show],[Search],[Sort],[Get],[MdbId],[IsBeing],[Iscolstat],[IsProperty],[IsFullSearch],[IsDefault],[DefaultValue])VALUES(@Title,@WordName,@Type,@Show,@Search,@Sort,@Get,@MdbId,0,@Iscolstat,@IsProperty,@IsFullSearch,@IsDefault,@DefaultValue)");
            DbParameter[] Params ={
                                     Db.CreateParameter("@Title",WordModel.Title, DbType.String),
                                     Db.CreateParameter("@WordName",WordModel.Wordname, DbType.String),
                                     Db.CreateParameter("@Type",WordModel.Type, DbType.Int32),
                                     Db.CreateParameter("@Show",WordModel.Show, DbType.Int32),
                                     Db.CreateParameter("@Search",WordModel.Search, DbType.Int32),
                                     Db.CreateParameter("@Sort",WordModel.Sort, DbType.Int32),
                                     Db.CreateParameter("@Get",WordModel.Get, DbType.Int32),
                                     Db.CreateParameter("@MdbId",WordModel.Mdbid, DbType.Int32),
                                     Db.CreateParameter("@Iscolstat",WordModel.Iscolstat,DbType.Int32),
                                     Db.CreateParameter("@IsProperty",WordModel.IsProperty,DbType.Int32),
                                     Db.CreateParameter("@IsFullSearch",WordModel.IsFullSearch,DbType.Int32),
                                     Db.CreateParameter("@IsDefault",WordModel.IsDefault,DbType.Int32),
                                     Db.CreateParameter("@DefaultValue",WordModel.DefaultValue,DbType.String)
                                 };
            // The value from GetNewID is stored as text in Id, so the returned instance is the
            // same object the caller passed in, now carrying its new id.
            WordModel.Id = (Db.GetNewID(strSql, Params)).ToString();
            Db.Dispose();
            return WordModel;
        }

        /// <summary>
        /// 删除表字段
        /// </summary>
        /// <param name="id">字段id</param>
        /// <returns>影响行数</returns>
        public int Delete(string id)
        {
            Database Db = new Database();
            DbParameter[] Params ={
                                     Db.CreateParameter("@ID",id,DbType.Int32)
                                 };
            // Deletes by primary key only; the count is 0 if the id does not exist.
            int Num = Db.GetRowCount("Delete From [" + TablePrefix.GetTableName("Tem_Mdb_Word") + "] Where [ID]=@ID", Params);
            Db.Dispose();
            return Num;
        }

        /// <summary>
        /// 删除表某模型下的所有字段
        /// </summary>
        public void DeleteMdb(string mdbid)
        {
            Database Db = new Database();
            // The ids go into an IN list, so a comma list such as "3,7" deletes the fields of both
            // models; CheckIds turns a rejected value into "0", and it returns null or empty input
            // as is, which leaves the list empty.
            Db.ExeSql(string.Format("Delete From [" + TablePrefix.GetTableName("Tem_Mdb_Word") + "] Where [MdbId] in ({0})", CheckIds(mdbid)));
            Db.Dispose();
        }

        /// <summary>
        /// 删除模型处理中的字段
        /// </summary>
        public void Delete_IsBeing(string mdbid)
        {
            Database Db = new Database();
            DbParameter[] Params ={
                                     Db.CreateParameter("@MdbId",mdbid,DbType.Int32)
                                 };
            // Removes only the fields of this model that are still flagged IsBeing=1; rows written
            // by Insert or Update, which carry 0, stay.
            Db.ExeSql("Delete From [" + TablePrefix.GetTableName("Tem_Mdb_Word") + "] where [IsBeing]=1 and [Mdbid]=@MdbId", Params);
            Db.Dispose();
        }

        /// <summary>
        /// 修改表字段正在处理的状态
        /// </summary>
        /// <param name="id">字段id</param>
        /// <param name="IsBeing">是否正在处理</param>
        public void SetIsBeing(string id, string IsBeing)
        {
            // IsBeing is passed as a string but bound as Int32, so it must hold a number such as
            // "0" or "1".
            Database Db = new Database();
            DbParameter[] Params ={
                                     Db.CreateParameter("@IsBeing",IsBeing,DbType.Int32),
                                     Db.CreateParameter("@Id",id,DbType.Int32)
                                 };
            Db.ExeSql("Update [" + TablePrefix.GetTableName("Tem_Mdb_Word") + "] set [IsBeing]=@IsBeing where [id]=@Id", Params);
            Db.Dispose();
        }

        /// <summary>
        /// 修改表某模型下的所有字段正在处理的状态
        /// </summary>
        /// <param name="mdbid">模型ID</param>
        public void SetIsBeing(string mdbid)
        {
            // Flags every field of the model with IsBeing=1 in one statement; paired with
            // Delete_IsBeing, rows not reset to 0 by Update in between are then deleted.
            Database Db = new Database();
            DbParameter[] Params ={
                                     Db.CreateParameter("@MdbId",mdbid,DbType.Int32)
                                 };
            Db.ExeSql("Update [" + TablePrefix.GetTableName("Tem_Mdb_Word") + "] set [IsBeing]=1 where [Mdbid]=@MdbId", Params);
            Db.Dispose();
        }

        /// <summary>
        /// 读取指定表字段
        /// </summary>
        /// <param name="id">表字段id</param>
        /// <returns>Word实体</returns>
        public Web.Model.Admin.Tem.Word Read(string id)
        {
            Web.Model.Admin.Tem.Word Model = null;
            Database Db = new Database();
            // id goes through CheckIds before being appended; a value with any other character
            // becomes "0", so the query then looks for ID 0 and normally finds nothing.
            DataTable Dt = Db.GetData("Select [ID],[Title],[WordName],[Type],[Show],[Search],[Sort],[Get],[MdbId],[IsBeing],[Iscolstat],[IsProperty],[IsFullSearch],[IsDefault],[DefaultValue] From [" + TablePrefix.GetTableName("Tem_Mdb_Word") + "] Where [ID]=" + CheckIds(id));
            // The table is read after the connection is disposed, so the rows returned by GetData
            // are already held in the DataTable.
            Db.Dispose();
            // Returns null when no row matches, so callers must check before using the model.
            if (Dt.Rows.Count > 0)
            {
                Model = DataRowToModel(Dt.Rows[0]);
            }
            Dt.Dispose();
            return Model;
        }

        /// <summary>
        /// 读取模型及其关联模型的所有表字段
        /// </summary>
        /// <param name="MdbId">模型ID</param>
        /// <returns>DataTable</returns>
        public DataTable ReadListALL_DataTable(string MdbId)
        {
            Database Db = new Database();
            // Checked once and reused in both places in the query, so the model and its relation
            // lookup use the same value.
            string SafeMdbId = CheckIds(MdbId);
            // Takes the model's own fields plus those of every model listed as a RelationId for it
            // in Tem_Mdb_Relation; there is no ORDER BY, so row order is left to the database.
            DataTable Dt = Db.GetData("SELECT [Id],[Title],[WordName],[Type],[Show],[Search],[Sort],[Get],[Iscolstat],[IsProperty],[MdbId],[IsFullSearch],[IsDefault],[DefaultValue] FROM [" + TablePrefix.GetTableName("Tem_Mdb_Word") + "] Where [MdbId] =" + SafeMdbId + " or [MdbId] in(select [RelationId] From [" + TablePrefix.GetTableName("Tem_Mdb_Relation") + "] Where [MdbId]=" + SafeMdbId + ")");
            Db.Dispose();
            return Dt;
        }
        /// <summary>
        /// Builds models from the same query as ReadListALL_DataTable; its column set holds every
        /// column DataRowToModel reads, and the column lookup ignores case, so Id matches ID.
        /// </summary>
        public List<Web.Model.Admin.Tem.Word> ReadListALL(string MdbId)
        {
            // The table is disposed after mapping, so only the list outlives this call.
            DataTable dt = ReadListALL_DataTable(MdbId);
            List<Web.Model.Admin.Tem.Word> list = new List<Web.Model.Admin.Tem.Word>();   
            foreach (DataRow dr in dt.Rows)
            {
                list.Add(DataRowToModel(dr));
            }
            dt.Dispose();
            return list;

        }
        /// <summary>
        /// 读取指定模型的表字段
        /// </summary>
        /// <param name="mdbid">模型ID</param>
        /// <returns>Word实体list</returns>
        public List<Web.Model.Admin.Tem.Word> ReadList(string mdbid)
        {
            Database Db = new Database();
            // The model id is checked by CheckIds and placed into the text; results come back
            // ordered by id, which keeps fields in insertion order.
            DataTable Dt = Db.GetData(string.Format("Select [ID],[Title],[WordName],[Type],[Show],[Search],[Sort],[Get],[MdbId],[IsBeing],[Iscolstat],[IsProperty],[IsFullSearch],[IsDefault],[DefaultValue] From [" + TablePrefix.GetTableName("Tem_Mdb_Word") + "] where [mdbid]={0} order by [id]", CheckIds(mdbid)));
            Db.Dispose();
            List<Web.Model.Admin.Tem.Word> list = new List<Web.Model.Admin.Tem.Word>();
            foreach (DataRow dr in Dt.Rows)
            {
                list.Add(DataRowToModel(dr));
            }
            Dt.Dispose();
            return list;

        }

        /// <summary>
        /// 读取所有表字段
        /// </summary>
        /// <returns>Word实体list</returns>
        public List<Web.Model.Admin.Tem.Word> ReadList()
        {
            Database Db = new Database();
            // Reads every field of every model, ordered by id, with no filter.
            DataTable Dt = Db.GetData("Select [ID],[Title],[WordName],[Type],[Show],[Search],[Sort],[Get],[MdbId],[IsBeing],[Iscolstat],[IsProperty],[IsFullSearch],[IsDefault],[DefaultValue] From [" + TablePrefix.GetTableName("Tem_Mdb_Word") + "] order by [id]");
            Db.Dispose();
            List<Web.Model.Admin.Tem.Word> list = new List<Web.Model.Admin.Tem.Word>();
            foreach (DataRow dr in Dt.Rows)
            {
                list.Add(DataRowToModel(dr));
            }
            Dt.Dispose();
            return list;
        }

        /// <summary>
        /// 从XML文件读取表字段
        /// </summary>
        /// <param name="FileNameSchema">架构文件</param>
        /// <param name="FileName">数据文件</param>
        /// <returns>Word实体list</returns>
        public List<Web.Model.Admin.Tem.Word> ReadTableFileNameToModel(string FileNameSchema, string FileName)
        {
            // Reads a field list from a schema file and a data file instead of the database, for
            // loading field definitions from XML.
            List<Web.Model.Admin.Tem.Word> list = new List<Web.Model.Admin.Tem.Word>();
            DataTable Dt = new DataTable();
            XmlReaderSettings Settings = new XmlReaderSettings();
            // A file that contains a DTD makes XmlReader throw here, and with no resolver set,
            // external resources named in the files are not fetched.
            Settings.DtdProcessing = DtdProcessing.Prohibit;
            Settings.XmlResolver = null;
            using (XmlReader SchemaReader = XmlReader.Create(FileNameSchema, Settings))
            {
                // The schema is loaded before the data because DataTable.ReadXml needs the columns
                // defined first; reading the data alone would fail.
                Dt.ReadXmlSchema(SchemaReader);
            }
            using (XmlReader DataReader = XmlReader.Create(FileName, Settings))
            {
                Dt.ReadXml(DataReader);
            }
            // An empty data file gives no rows, and the method then returns an empty list.
            if (Dt != null && Dt.Rows.Count > 0)
            {
                // Maps each column name in lower case to its real name and is used only to test
                // which columns exist; two columns whose names differ only by case would make Add
                // throw.
                Dictionary<string, string> CN = new Dictionary<string, string>(); ;
                foreach (DataColumn cn in Dt.Columns)
                {
                    CN.Add(cn.ColumnName.ToLower(), cn.ColumnName);
                }
                Web.Model.Admin.Tem.Word Model;
                foreach (DataRow dr in Dt.Rows)
                {
                    // A new model per row; a field whose column is absent from the file keeps the
                    // model's default value.
                    Model = new Web.Model.Admin.Tem.Word();
                    if (CN.ContainsKey("id"))
                    {
                        // The row is read with a fixed casing such as "ID", which works because
                        // DataRow column lookup ignores case when names do not clash.
                        Model.Id = dr["ID"].ToString();
                    }
                    if (CN.ContainsKey("title"))
                    {
                        Model.Title = dr["Title"].ToString();
                    }
                    if (CN.ContainsKey("wordname"))
                    {
                        Model.Wordname = dr["Wordname"].ToString();
                    }
                    if (CN.ContainsKey("type"))
                    {
                        Model.Type = dr["Type"].ToString();
                    }
                    if (CN.ContainsKey("show"))
                    {
                        Model.Show = dr["Show"].ToString();
                    }
                    if (CN.ContainsKey("search"))
                    {
                        Model.Search = dr["Search"].ToString();
                    }
                    if (CN.ContainsKey("sort"))
                    {
                        Model.Sort = dr["Sort"].ToString();
                    }
                    if (CN.ContainsKey("get"))
                    {
                        Model.Get = dr["Get"].ToString();
                    }
                    if (CN.ContainsKey("mdbid"))
                    {
                        Model.Mdbid = dr["Mdbid"].ToString();
                    }
                    if (CN.ContainsKey("iscolstat"))
                    {
                        Model.Iscolstat = dr["Iscolstat"].ToString();
                    }
                    if (CN.ContainsKey("isproperty"))
                    {
                        Model.IsProperty = dr["IsProperty"].ToString();
                    }
                    if (CN.ContainsKey("isfullsearch"))
                    {
                        Model.IsFullSearch = dr["IsFullSearch"].ToString();
                    }
                    if (CN.ContainsKey("isdefault"))
                    {
                        // IsDefault is copied as raw text here, while DataRowToModel passes it
                        // through fun.IsZero, so the two paths can give different values for the
                        // same data.
                        Model.IsDefault = dr["IsDefault"].ToString();
                    }
                    if (CN.ContainsKey("defaultvalue"))
                    {
                        Model.DefaultValue = dr["DefaultValue"].ToString();
                    }
                    // Each row adds one model, so the list keeps the file's row order.
                    list.Add(Model);
                }
            }
            // Only the table is disposed; the readers were already closed by their using blocks.
            Dt.Dispose();
            return list;
        }

        /// <summary>
        /// 数据转换
        /// </summary>
        /// <param name="dr">数据行</param>
        /// <returns>Word实体</returns>
        public Web.Model.Admin.Tem.Word DataRowToModel(DataRow dr)
        {
            // Every listed column must be present in the row, or the indexer throws; IsBeing is
            // selected by some queries but never mapped.
            Web.Model.Admin.Tem.Word Model = new Web.Model.Admin.Tem.Word();
            Model.Id = dr["ID"].ToString();
            Model.Title = dr["Title"].ToString();
            Model.Wordname = dr["Wordname"].ToString();
            Model.Type = dr["Type"].ToString();
            Model.Show = dr["Show"].ToString();
            Model.Search = dr["Search"].ToString();
            Model.Sort = dr["Sort"].ToString();
            Model.Get = dr["Get"].ToString();
            Model.Mdbid = dr["Mdbid"].ToString();
            Model.Iscolstat = dr["Iscolstat"].ToString();
            Model.IsProperty = dr["IsProperty"].ToString();
            Model.IsFullSearch = dr["IsFullSearch"].ToString();
            // IsDefault alone is passed through fun.IsZero before being stored; the other fields
            // are plain ToString of the column value.
            Model.IsDefault = fun.IsZero(dr["IsDefault"].ToString());
            Model.DefaultValue = dr["DefaultValue"].ToString();
            return Model;
        }

        /// <summary>
        /// 只允许数字、负号和逗号分隔的ID
        /// </summary>
        private static string CheckIds(string ids)
        {
            // Null or empty input is returned unchanged, so callers that put it into SQL get an
            // empty value there.
            if (string.IsNullOrEmpty(ids))
            {
                return ids;
            }
            // Any double minus, as in "5--1", rejects the whole string and yields "0".
            if (ids.Contains("--"))
            {
                return "0";
            }
            // Only digits, commas and minus signs pass: "12,15" and "-3" are returned as is, while
            // "12 15" or "12;15" become "0".
            foreach (char c in ids)
            {
                if ((c < '0' || c > '9') && c != ',' && c != '-')
                {
                    return "0";
                }
            }
            return ids;
        }
    }
}
