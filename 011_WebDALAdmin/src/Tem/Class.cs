/*
 * Data access for template class rows in the prefixed Tem_Tem_Class table: existence counts,
 * insert, update, delete, flag setting, list and paged reads, CSS-time stamps, and import from an
 * XML file pair. Each public method opens its own Database, runs one statement and disposes it
 * before returning, so calls share no state and can come in any order. String ids from callers are
 * reduced by SafeIdList, and flags by SafeFlag, before being concatenated into SQL. Titles, paths
 * and timestamps travel as parameters instead. Rows become model objects through DataRowToModel,
 * which normalises the system flag to "1" or "0".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Web.Model.Admin.Tem;
using System.Data.Odbc;
using Base.Conn;
using System.Data;
using System.Data.Common;
using System.Xml;
using Base.Fun;

namespace Web.DAL.Admin.Tem
{
    /// <summary>
    /// Stateless: it has no fields, so one instance can serve any number of calls.
    /// </summary>
    public class Class
    {
        #region 判断是否有子模版
        /// <summary>
        /// 判断是否有子模版
        /// </summary>
        /// <param name="MdbID">模型ID</param>
        /// <returns></returns>
        public int ExistMdbID(string MdbID)
        {
            Database Db = new Database();
            // The id is filtered through SafeIdList and spliced into the text. GetValue's scalar
            // is turned into an integer with ToString and int.Parse, so a model that no row uses
            // gives zero.
            int i = int.Parse(Db.GetValue("SELECT Count([Id]) FROM [" + TablePrefix.GetTableName("Tem_Tem_Class") + "] Where [MdbID]=" + SafeIdList(MdbID)).ToString());
            Db.Dispose();
            return i;
        }
        #endregion

        #region 判断存在ID
        /// <summary>
        /// 判断存在ID
        /// </summary>
        /// <returns></returns>
        public int ExistID(Web.Model.Admin.Tem.Class CModel)
        {
            Database Db = new Database();
            // Id goes through fun.IsZero before it is bound as Int32.
            DbParameter[] parm ={
                                Db.CreateParameter( "@title", CModel.Title, DbType.String ),
                                Db.CreateParameter( "@path", CModel.Path, DbType.String ),
                                Db.CreateParameter( "@id" , fun.IsZero( CModel.Id ), DbType.Int32 )
                            };
            // Counts rows other than the one being edited that already use the same title or the
            // same path. Example: editing row 5 with a title held by row 8 returns 1, while a
            // match on row 5 alone returns 0 because of the id exclusion.
            int i = int.Parse(Db.GetValue("select Count([Id]) From [" + TablePrefix.GetTableName("Tem_Tem_Class") + "] where ([title]=@title or [path]=@path) and [id]<>@id", parm).ToString());
            Db.Dispose();
            return i;
        }
        #endregion

        #region 判断存在
        /// <summary>
        /// 判断存在
        /// </summary>
        /// <returns></returns>
        public int Exist(Web.Model.Admin.Tem.Class CModel)
        {
            Database Db = new Database();
            DbParameter[] parm ={
								Db.CreateParameter( "@title", CModel.Title, DbType.String ),
								Db.CreateParameter( "@path", CModel.Path, DbType.String )
							};
            // Unlike ExistID there is no id exclusion, so every row sharing the title or the path
            // counts, which fits a row that has no id yet.
            int i = int.Parse(Db.GetValue("select Count([Id]) From [" + TablePrefix.GetTableName("Tem_Tem_Class") + "] where ([title]=@title or [path]=@path)", parm).ToString());
            Db.Dispose();
            return i;
        }
        #endregion

        #region 写入
        /// <summary>
        /// 写入
        /// </summary>
        /// <returns></returns>
        public Web.Model.Admin.Tem.Class Insert(Web.Model.Admin.Tem.Class CModel)
        {
            Database Db = new Database();
            // The model's Isyes value is bound to the IsSys column.
            DbParameter[] parm ={
                                Db.CreateParameter( "@Title", CModel.Title, DbType.String ),
                                Db.CreateParameter( "@IsSys", CModel.Isyes, DbType.Int32 ),
                                Db.CreateParameter( "@Path", CModel.Path, DbType.String ),
                                Db.CreateParameter( "@MdbId", CModel.MdbId, DbType.Int32 )
                            };
            string sqlText = String.Format("INSERT INTO [" + TablePrefix.GetTableName("Tem_Tem_Class") + "]([Title],[IsSys],[Path],[MdbId])VALUES(@Title,@IsSys,@Path,@MdbId)");
            // GetNewID runs the insert with its parameters and yields the new row's id. The id is
            // written back into the same model object that is returned, so the caller's instance
            // carries it afterwards.
            CModel.Id = Db.GetNewID(sqlText, parm).ToString();
            Db.Dispose();
            return CModel;
        }
        #endregion

        #region 更新
        /// <summary>
        /// 更新
        /// </summary>
        /// <returns></returns>
        public int Update(Web.Model.Admin.Tem.Class CModel)
        {
            Database Db = new Database();
            DbParameter[] parm ={
                                Db.CreateParameter( "@Title", CModel.Title, DbType.String ),
                                Db.CreateParameter( "@MdbId", CModel.MdbId, DbType.Int32 ),
                                Db.CreateParameter( "@ID", fun.IsZero( CModel.Id ), DbType.Int32 )
                            };
            // Only Title and MdbId are written. Path and IsSys keep their stored values, and IsSys
            // is changed through SetIsys instead.
            string sqlText = String.Format("UPDATE [" + TablePrefix.GetTableName("Tem_Tem_Class") + "] SET [Title] = @Title,[MdbId]=@MdbId WHERE [ID]=@ID");
            // The method returns whatever count GetRowCount gives back for the statement.
            int i = Db.GetRowCount(sqlText, parm);
            Db.Dispose();
            return i;
        }
        #endregion

        #region 删除模板
        /// <summary>
        /// 按模型删除模板
        /// </summary>
        /// <param name="mdbid">模型ID</param>
        /// <returns></returns>
        public int DeleteMdbID(string mdbid)
        {
            Database Db = new Database();
            // mdbid may be a comma list such as "3,7". SafeIdList keeps only its integer parts,
            // and if none parse it becomes "0", so the IN clause then matches model 0 only.
            int i = Db.GetRowCount(string.Format("DELETE FROM [" + TablePrefix.GetTableName("Tem_Tem_Class") + "] WHERE [MdbID] in({0})", SafeIdList(mdbid)));
            Db.Dispose();
            return i;
        }

        /// <summary>
        /// 删除模板
        /// </summary>
        /// <param name="id">模板ID</param>
        /// <returns></returns>
        public int Delete(string id)
        {
            Database Db = new Database();
            // Uses the same comma-list filtering as DeleteMdbID, applied to row ids: "4, x ,9"
            // becomes "4,9", which deletes rows 4 and 9.
            int i = Db.GetRowCount(string.Format("DELETE FROM [" + TablePrefix.GetTableName("Tem_Tem_Class") + "] WHERE [ID] in({0})", SafeIdList(id)));
            Db.Dispose();
            return i;
        }
        #endregion

        #region 设置系统
        /// <summary>
        /// 设置系统
        /// </summary>
        /// <param name="id">模板ID</param>
        /// <param name="issys">是否系统</param>
        /// <returns></returns>
        public int SetIsys(string id, string issys)
        {
            Database Db = new Database();
            // SafeFlag turns "True" or "false" in any case into true or false and otherwise keeps
            // only integers, so "1" stays 1. The same value is set on every id in the filtered
            // list.
            int i = Db.GetRowCount(string.Format("Update [" + TablePrefix.GetTableName("Tem_Tem_Class") + "] set [Issys]=" + SafeFlag(issys) + " WHERE [ID] in({0})", SafeIdList(id)));
            Db.Dispose();
            return i;
        }
        #endregion

        #region 读取数据
        /// <summary>
        /// 按模型读取数据
        /// </summary>
        /// <param name="mdbid">模型ID</param>
        /// <returns></returns>
        public List<Web.Model.Admin.Tem.Class> ReadMdbID(string mdbid)
        {
            Database Db = new Database();
            // Rows come back newest first by descending ID. The DataTable is filled in memory,
            // which is why the connection can be disposed before the loop reads it.
            DataTable Dt = Db.GetData(string.Format("select [ID],[Title],[Path],[IsSys],[mdbid] from [" + TablePrefix.GetTableName("Tem_Tem_Class") + "] WHERE [MdbID] in({0}) order by [ID] desc", SafeIdList(mdbid)));
            Db.Dispose();
            List<Web.Model.Admin.Tem.Class> Tlist = new List<Web.Model.Admin.Tem.Class>();
            foreach (DataRow Dr in Dt.Rows)
            {
                Tlist.Add(DataRowToModel(Dr));
            }
            Dt.Dispose();
            return Tlist;
        }

        /// <summary>
        /// 读取数据
        /// </summary>
        /// <param name="id">模板ID</param>
        /// <returns></returns>
        public List<Web.Model.Admin.Tem.Class> Read(string id)
        {
            Database Db = new Database();
            // There is no ORDER BY here, so rows arrive in whatever order the database returns
            // them.
            DataTable Dt = Db.GetData(string.Format("select [ID],[Title],[Path],[IsSys],[mdbid] from [" + TablePrefix.GetTableName("Tem_Tem_Class") + "] WHERE [ID] in({0})", SafeIdList(id)));
            Db.Dispose();
            List<Web.Model.Admin.Tem.Class> Tlist = new List<Web.Model.Admin.Tem.Class>();
            foreach (DataRow Dr in Dt.Rows)
            {
                Tlist.Add(DataRowToModel(Dr));
            }
            Dt.Dispose();
            return Tlist;
        }
        /// <summary>
        /// 读取全部
        /// </summary>
        /// <returns></returns>
        public List<Web.Model.Admin.Tem.Class> Read()
        {
            Database Db = new Database();
            // Reads every row, with no filter or ordering.
            DataTable Dt = Db.GetData("select [ID],[Title],[Path],[IsSys],[mdbid] from [" + TablePrefix.GetTableName("Tem_Tem_Class") + "]");
            Db.Dispose();
            List<Web.Model.Admin.Tem.Class> Tlist = new List<Web.Model.Admin.Tem.Class>();
            foreach (DataRow Dr in Dt.Rows)
            {
                Tlist.Add(DataRowToModel(Dr));
            }
            Dt.Dispose();
            return Tlist;
        }
        #endregion

        #region 读取数据
        /// <summary>
        /// 添加模型读取数据
        /// </summary>
        /// <returns></returns>
        public List<ClassAndMdb> ReadMdbList()
        {
            Database Db = new Database();
            // The left join keeps class rows whose MdbId matches no model row; for them mdbname is
            // DBNull, and ToString gives an empty string. Ordering by mdbid and then by id
            // descending keeps the rows of one model together.
            DataTable Dt = Db.GetData("SELECT b.[Title] as mdbname,a.[Title],a.[Path],a.[id] FROM [" + TablePrefix.GetTableName("Tem_Tem_Class") + "] as a left join [" + TablePrefix.GetTableName("Tem_Mdb_List") + "] as b on (a.[MdbId]=b.[Id]) order by a.[mdbid],a.[id] desc");
            Db.Dispose();
            List<ClassAndMdb> Tlist = new List<ClassAndMdb>();
            foreach (DataRow Dr in Dt.Rows)
            {
                ClassAndMdb Model = new ClassAndMdb();
                Model.MdbName = Dr["mdbname"].ToString();
                Model.Title = Dr["Title"].ToString();
                Model.Path = Dr["Path"].ToString();
                Model.Id = Dr["ID"].ToString();
                Tlist.Add(Model);
            }
            Dt.Dispose();
            return Tlist;
        }

        /// <summary>
        /// 读取系统模板及指定模板
        /// </summary>
        /// <param name="id">模板ID</param>
        /// <returns></returns>
        public List<ClassAndMdb> ReadMdbListonSys(string id)
        {
            Database Db = new Database();
            // Selects system rows (non-zero issys) plus the single row whose id is given, keeping
            // only those whose joined model has IsSetup equal to 0. The id is passed through
            // fun.IsZero before being concatenated.
            DataTable Dt = Db.GetData("SELECT a.[Id],a.[Title],b.[title] as mdbname FROM [" + TablePrefix.GetTableName("Tem_Tem_Class") + "] as a left join [" + TablePrefix.GetTableName("Tem_Mdb_List") + "] as b on (a.[mdbid]=b.[id]) where (a.[issys]<>0 or a.[id]=" + fun.IsZero(id) + ") and b.[IsSetup]=0 order by a.[mdbid],a.[id] desc");
            Db.Dispose();
            List<ClassAndMdb> Tlist = new List<ClassAndMdb>();
            foreach (DataRow Dr in Dt.Rows)
            {
                // Path is not selected by this query, so it stays unset on each item.
                ClassAndMdb Model = new ClassAndMdb();
                Model.MdbName = Dr["mdbname"].ToString();
                Model.Title = Dr["Title"].ToString();
                Model.Id = Dr["ID"].ToString();
                Tlist.Add(Model);
            }
            Dt.Dispose();
            return Tlist;
        }
        #endregion

        #region 读取页面数据
        /// <summary>
        /// 读取页面数据
        /// </summary>
        /// <returns></returns>
        public string View(string MdbId, int PageSize)
        {
            StringBuilder content = new StringBuilder();
            DataTable Dt = new DataTable();
            Base.Page.Dividepage dp = new Base.Page.Dividepage();
            try
            {
                // A PageSize of zero or below falls back to 15 rows per page.
                if (PageSize <= 0)
                {
                    PageSize = 15;
                }
                dp.PageSize = PageSize;
                dp.TableName = "[" + TablePrefix.GetTableName("Tem_Tem_Class") + "]";
                dp.OrderBy = "order by [id] desc";
                dp.Index = "[id]";
                dp.Field = "[Id],[Title],[IsSys],[Path]";
                // Only rows of the given model are paged, using the filtered id text.
                dp.Filter = "[MdbId]=" + SafeIdList(MdbId);
                Dt = dp.getrows();
                // Json.DataTable2Json serialises the current page number, the total row count and
                // the page's rows together.
                content.Append(Json.DataTable2Json(dp.Page, dp.TotalRow, Dt));
            }
            catch (Exception err)
            {
                // Any failure is logged and swallowed. If it happens before Append, the method
                // returns an empty string rather than throwing.
                Base.Error.Error.WriteError(err);
            }
            finally
            {
                // This runs on both success and failure and releases the table and the pager.
                Dt.Dispose();
                dp.Dispose();
            }
            return content.ToString();
        }
        #endregion

        #region 修改缓存更新时间
        public void UpdateCssTime(string ID)
        {
            Database Db = new Database();
            // The current local time is formatted as text and bound as a DateTime parameter, while
            // the id is filtered and concatenated.
            Db.ExeSql("Update [" + TablePrefix.GetTableName("Tem_Tem_Class") + "] SET [ModiCssTime]=@ModiCssTime Where [ID]=" + SafeIdList(ID), Db.CreateParameter("@ModiCssTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), DbType.DateTime));
            Db.Dispose();
        }
        #endregion

        #region 读取缓存时间
        public string ReadCssTime(string ID)
        {
            Database Db = new Database();
            // If the scalar arrives as a DateTime, ToString formats it with the current culture
            // rather than the pattern UpdateCssTime wrote.
            string xx = Db.GetValue("Select [ModiCssTime] From [" + TablePrefix.GetTableName("Tem_Tem_Class") + "] Where [ID]=" + SafeIdList(ID)).ToString();
            Db.Dispose();
            return xx;
        }
        #endregion

        #region 分析表中数据
        /// <summary>
        /// 分析表中数据
        /// </summary>
        /// <param name="FileNameSchema"></param>
        /// <param name="FileName"></param>
        /// <returns></returns>
        public List<Web.Model.Admin.Tem.Class> ReadTableFileNameToModel(string FileNameSchema, string FileName)
        {
            List<Web.Model.Admin.Tem.Class> list = new List<Web.Model.Admin.Tem.Class>();
            DataTable dt = new DataTable();
            XmlReaderSettings settings = new XmlReaderSettings();
            // DTD processing is prohibited and no resolver is set, so both files are parsed
            // without expanding DTDs or fetching external resources.
            settings.DtdProcessing = DtdProcessing.Prohibit;
            settings.XmlResolver = null;
            using (XmlReader schemaReader = XmlReader.Create(FileNameSchema, settings))
            {
                // The schema is loaded first so that the data file's rows fill its defined columns
                // and types.
                dt.ReadXmlSchema(schemaReader);
            }
            using (XmlReader dataReader = XmlReader.Create(FileName, settings))
            {
                dt.ReadXml(dataReader);
            }
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    // Lowercased column names map to their real names so presence checks ignore
                    // case. A file that lacks a column just leaves that model property unset.
                    Dictionary<string, string> ColmnList = new Dictionary<string, string>();
                    foreach (DataColumn c in dt.Columns)
                    {
                        ColmnList.Add(c.ColumnName.ToLower(), c.ColumnName);
                    }
                    foreach (DataRow r in dt.Rows)
                    {
                        Web.Model.Admin.Tem.Class cmodel = new Web.Model.Admin.Tem.Class();
                        if (ColmnList.ContainsKey("id"))
                        {
                            cmodel.Id = r["ID"].ToString();
                        }
                        if (ColmnList.ContainsKey("title"))
                        {
                            cmodel.Title = r["Title"].ToString();
                        }
                        if (ColmnList.ContainsKey("path"))
                        {
                            cmodel.Path = r["Path"].ToString();
                        }
                        if (ColmnList.ContainsKey("issys"))
                        {
                            // "true" in any case, "1" or "-1" count as system; everything else,
                            // including empty, maps to "0". DataRowToModel uses the same rule.
                            cmodel.Isyes = (r["IsSys"].ToString().ToLower().Equals("true") || r["IsSys"].ToString().Equals("1") || r["IsSys"].ToString().Equals("-1")) ? "1" : "0";
                        }
                        if (ColmnList.ContainsKey("mdbid"))
                        {
                            cmodel.MdbId = r["mdbid"].ToString();
                        }
                        // Every row yields a model, even when none of the known columns exist.
                        list.Add(cmodel);
                    }
                }

            }
            dt.Dispose();
            return list;
        }
        #endregion

        #region 读取Id
        public string ReadIDonPath(string TemPath)
        {
            Database Db = new Database();
            // When several rows share the path, top 1 returns one of them, and no ORDER BY decides
            // which.
            string i = Db.GetValue("SELECT top 1 [Id] FROM [" + TablePrefix.GetTableName("Tem_Tem_Class") + "] Where [Path]=@Path", Db.CreateParameter("@Path", TemPath, DbType.String)).ToString();
            Db.Dispose();
            return i;
        }
        #endregion

        #region 转换
        /// <summary>
        /// 转换
        /// </summary>
        /// <param name="dr"></param>
        /// <returns></returns>
        private Web.Model.Admin.Tem.Class DataRowToModel(DataRow dr)
        {
            // The row must contain all five columns ID, Title, Path, IsSys and mdbid, which the
            // Read queries select.
            Web.Model.Admin.Tem.Class Model = new Web.Model.Admin.Tem.Class();
            Model.Id = dr["ID"].ToString();
            Model.Title = dr["Title"].ToString();
            Model.Path = dr["Path"].ToString();
            // Example: IsSys "True" or "-1" gives "1", while "0" or "False" gives "0".
            Model.Isyes = (dr["IsSys"].ToString().ToLower().Equals("true") || dr["IsSys"].ToString().Equals("1") || dr["IsSys"].ToString().Equals("-1")) ? "1" : "0";
            Model.MdbId = dr["mdbid"].ToString();
            return Model;
        }
        #endregion

        #region 过滤ID
        /// <summary>
        /// 只保留以逗号分隔的整数
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        private static string SafeIdList(string ids)
        {
            // Null or empty input is returned unchanged, not as "0".
            if (string.IsNullOrEmpty(ids))
            {
                return ids;
            }
            List<string> parts = new List<string>();
            // Each part is trimmed and parsed as a long. Parts that fail, such as "a" or the empty
            // piece from ",,", are dropped. Parts that parse are rewritten in canonical form, so "
            // 007" becomes "7".
            foreach (string part in ids.Split(','))
            {
                long value;
                if (long.TryParse(part.Trim(), out value))
                {
                    parts.Add(value.ToString());
                }
            }
            // Example: "5,x,12" gives "5,12", while "x,y" gives "0".
            return parts.Count > 0 ? string.Join(",", parts.ToArray()) : "0";
        }

        /// <summary>
        /// 只保留布尔值或整数
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string SafeFlag(string value)
        {
            bool flag;
            // bool.TryParse accepts "true" or "false" in any letter case.
            if (bool.TryParse(value, out flag))
            {
                return flag ? "true" : "false";
            }
            // Text that is not a boolean falls back to integer filtering, so "1" stays "1" and
            // "-1" stays "-1". Null or empty text is returned unchanged.
            return SafeIdList(value);
        }
        #endregion

    }
}
