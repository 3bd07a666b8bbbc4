/*
 * Reads and writes style module records in one table, whose name comes from
 * TablePrefix.GetTableName("Tem_Tem_StyleModule"), and can also read style records from an XML
 * schema and data file pair. Every database method follows the same pattern: create a
 * Conn.Database, build parameters or a SQL string, run one statement, dispose the Database, then
 * map any returned DataTable rows into Model.Admin.Tem.StyleModule objects. Full-row reads share
 * DataRowToModel, while the narrow reads copy only the columns they select. Values pasted into SQL
 * text rather than bound as parameters first go through SafeInt or SafeIdList, which reduce them
 * to integer text. The class holds no fields, so no state is shared between calls and the methods
 * can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Xml;
using Base.Conn;
using Base.Page;
using Base.Error;
using Web.Model;
using Base.Fun;
using Conn = Base.Conn;
namespace Web.DAL.Admin.Tem
{
    /// <summary>
    /// 数据访问类:Style
    /// </summary>
    public class StyleModule
    {
        /// <summary>
        /// 判断标题是否存在
        /// </summary>
        /// <param name="SMModel">风格模型</param>
        /// <returns>数量</returns>
        public int ExistID(Model.Admin.Tem.StyleModule SMModel)
        {
            // Counts rows with the same title in the same mdbid but a different Id, so a record
            // being edited is not counted against itself; the Id passes through fun.IsZero before
            // it is bound.
            Conn.Database DB = new Conn.Database();
            global::System.Data.Common.DbParameter[] parameters = {
                   DB.CreateParameter("@title",SMModel.Title, global::System.Data.DbType.String)
                   , DB.CreateParameter("@id", fun.IsZero(SMModel.Id), global::System.Data.DbType.Int32)
                   , DB.CreateParameter("@mdbid", SMModel.Mdbid, global::System.Data.DbType.Int32)
                                          };

            // GetValue returns the COUNT as an object, which is turned into text and parsed; for
            // example, two other rows titled the same in that mdbid give 2, and 0 means the title
            // is free.
            int i = int.Parse(DB.GetValue("select Count([Id]) From [" + TablePrefix.GetTableName("Tem_Tem_StyleModule") + "] where [title]=@title and [id]<>@id and [mdbid]=@mdbid", parameters).ToString());
            DB.Dispose();
            return i;
        }

        /// <summary>
        /// 判断标题是否存在
        /// </summary>
        /// <param name="SMModel">风格模型</param>
        /// <returns>数量</returns>
        public int Exist(Model.Admin.Tem.StyleModule SMModel)
        {
            // The same title check as ExistID but with no Id exclusion, so every row in the mdbid
            // counts, including the record itself if it is already stored.
            Conn.Database DB = new Conn.Database();
            global::System.Data.Common.DbParameter[] parameters = {
                  DB.CreateParameter("@title",SMModel.Title, global::System.Data.DbType.String)
                      ,DB.CreateParameter("@mdbid", SMModel.Mdbid, global::System.Data.DbType.Int32)
                   };
            int i = int.Parse(DB.GetValue("select Count([Id]) From [" + TablePrefix.GetTableName("Tem_Tem_StyleModule") + "] where [title]=@title and [mdbid]=@mdbid", parameters).ToString());
            DB.Dispose();
            return i;
        }

        /// <summary>
        /// 风格样式信息
        /// </summary>
        /// <param name="SMModel">风格实体</param>
        /// <returns>风格实体</returns>
        public Model.Admin.Tem.StyleModule Insert(Model.Admin.Tem.StyleModule SMModel)
        {
            // Binds a value for every stored column. CssModiTime gets the current local time as
            // "yyyy-MM-dd HH:mm:ss" only when Css has text, otherwise null, so a style saved
            // without CSS has no modification time.
            Conn.Database DB = new Conn.Database();
            global::System.Data.Common.DbParameter[] parameter ={
                 DB.CreateParameter("@Title",SMModel.Title, global::System.Data.DbType.String)
                ,DB.CreateParameter("@Item",SMModel.Item, global::System.Data.DbType.String)
                ,DB.CreateParameter("@NoItem",SMModel.NoItem, global::System.Data.DbType.String)
                ,DB.CreateParameter("@HeaderItem",SMModel.HeaderItem, global::System.Data.DbType.String)
                ,DB.CreateParameter("@FooterItem",SMModel.FooterItem, global::System.Data.DbType.String)
                ,DB.CreateParameter("@SeparItem",SMModel.SeparItem, global::System.Data.DbType.String)
                ,DB.CreateParameter("@AlterItem",SMModel.AlterItem, global::System.Data.DbType.String)
                ,DB.CreateParameter("@IsSysId",SMModel.IsSysid, global::System.Data.DbType.Int32)
                ,DB.CreateParameter("@Css",SMModel.Css, global::System.Data.DbType.String)
                ,DB.CreateParameter("@mdbid",SMModel.Mdbid, global::System.Data.DbType.Int32)
                ,DB.CreateParameter("@IsTem",SMModel.IsTem, global::System.Data.DbType.Int32)
                ,DB.CreateParameter("@Path",SMModel.Path, global::System.Data.DbType.String)
                ,DB.CreateParameter("@isuser",SMModel.IsUser, global::System.Data.DbType.Int32)
                ,DB.CreateParameter("@PathFile",SMModel.PathFile, global::System.Data.DbType.String)
                , DB.CreateParameter("@CssModiTime", SMModel.Css.Length > 0 ? DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") : null, global::System.Data.DbType.DateTime)
            };
            string sql = "INSERT INTO [" + TablePrefix.GetTableName("Tem_Tem_StyleModule") + "]([Title],[Item],[NoItem],[HeaderItem],[FooterItem],[SeparItem],[AlterItem],[IsSysId],[Css],[mdbid],[IsTem],[Path],[isuser],[PathFile],[CssModiTime]) VALUES(@Title,@Item,@NoItem,@HeaderItem,@FooterItem,@SeparItem,@AlterItem,@IsSysId,@Css,@mdbid,@IsTem,@Path,@isuser,@PathFile,@CssModiTime)";
            // GetNewID runs the insert and yields the new key, which is written back into
            // SMModel.Id as a string; the caller gets back the same instance it passed in, now
            // carrying that Id.
            SMModel.Id = (DB.GetNewID(sql, parameter)).ToString();
            DB.Dispose();
            return SMModel;
        }

        /// <summary>
        /// 修改
        /// </summary>
        /// <returns>1为修改成功， 0则失败</returns>
        public int Update(Model.Admin.Tem.StyleModule SMModel)
        {
            // Rewrites Title, the six item templates, Css, mdbid and IsTem only; IsSysId, Path,
            // isuser, PathFile and CssModiTime keep their stored values.
            Conn.Database DB = new Conn.Database();
            global::System.Data.Common.DbParameter[] parameter = {
	                DB.CreateParameter("@Title",SMModel.Title, global::System.Data.DbType.String)
	                ,DB.CreateParameter("@Item",SMModel.Item, global::System.Data.DbType.String)
	                ,DB.CreateParameter("@NoItem",SMModel.NoItem, global::System.Data.DbType.String)
	                ,DB.CreateParameter("@HeaderItem",SMModel.HeaderItem, global::System.Data.DbType.String)
	                ,DB.CreateParameter("@FooterItem",SMModel.FooterItem, global::System.Data.DbType.String)
	                ,DB.CreateParameter("@SeparItem",SMModel.SeparItem, global::System.Data.DbType.String)
	                ,DB.CreateParameter("@AlterItem",SMModel.AlterItem, global::System.Data.DbType.String)
	                ,DB.CreateParameter("@Css",SMModel.Css, global::System.Data.DbType.String)
	                ,DB.CreateParameter("@mdbid",SMModel.Mdbid, global::System.Data.DbType.Int32)
	                ,DB.CreateParameter("@IsTem",SMModel.IsTem, global::System.Data.DbType.Int32)
	                ,DB.CreateParameter("@ID",SMModel.Id, global::System.Data.DbType.Int32) };
            string sql = "UPDATE [" + TablePrefix.GetTableName("Tem_Tem_StyleModule") + "] SET [Title] = @Title,[Item] =@Item,[NoItem] = @NoItem,[HeaderItem] = @HeaderItem,[FooterItem] = @FooterItem,[SeparItem] = @SeparItem,[AlterItem] = @AlterItem,[Css]=@Css,[mdbid]=@mdbid,[IsTem]=@IsTem WHERE [ID]=@ID";
            // GetRowCount returns the number of affected rows, so an ID that matches no row gives
            // 0.
            int i = DB.GetRowCount(sql, parameter);
            DB.Dispose();
            return i;
        }
        /// <summary>
        /// 通过关联数据库ID读取风格模型信息
        /// </summary>
        /// <param name="mdbid">数据库ID</param>
        /// <returns>风格实体列表</returns>
        public List<Model.Admin.Tem.StyleModule> Read_Mdb(string mdbid)
        {
            // Reads only Id and Path for every style whose Mdbid is in the given comma-separated
            // list.
            Conn.Database DB = new Conn.Database();
            // SafeIdList keeps only the integer entries before they enter the IN list; for
            // example, "4,abc,7" becomes IN(4,7), and input with no integer becomes IN(0).
            string DbIndex = string.Format("Select [ID],[Path]  From [" + TablePrefix.GetTableName("Tem_Tem_StyleModule") + "] Where [Mdbid] in({0})", SafeIdList(mdbid));
            DataTable Dt = DB.GetData(DbIndex);
            // The Database is disposed before the rows are read; the DataTable is already filled
            // and stays usable on its own.
            DB.Dispose();

            List<Model.Admin.Tem.StyleModule> Model = new List<Model.Admin.Tem.StyleModule>();
            // Only Id and Path are copied, so every other property of each model is left unset.
            foreach (DataRow dr in Dt.Rows)
            {
                Model.Admin.Tem.StyleModule Model2 = new Model.Admin.Tem.StyleModule();
                Model2.Id = dr["ID"].ToString();
                Model2.Path = dr["Path"].ToString();

                Model.Add(Model2);
            }
            Dt.Dispose();
            return Model;
        }

        /// <summary>
        /// 读取风格模型列表
        /// </summary>
        /// <param name="id">标识IDs</param>
        /// <returns>风格实体列表</returns>
        public List<Model.Admin.Tem.StyleModule> ReadList(string id)
        {
            // The same narrow Id and Path read as Read_Mdb, but it filters on the record ids
            // themselves, cleaned the same way by SafeIdList.
            Conn.Database DB = new Conn.Database();
            string DbIndex = string.Format("Select [Id],[Path] From [" + TablePrefix.GetTableName("Tem_Tem_StyleModule") + "] Where [id] in({0})", SafeIdList(id));
            DataTable Dt = DB.GetData(DbIndex);
            DB.Dispose();

            List<Model.Admin.Tem.StyleModule> Model = new List<Model.Admin.Tem.StyleModule>();
            foreach (DataRow dr in Dt.Rows)
            {
                Model.Admin.Tem.StyleModule Model2 = new Model.Admin.Tem.StyleModule();
                Model2.Id = dr["ID"].ToString();
                Model2.Path = dr["Path"].ToString();

                Model.Add(Model2);
            }
            Dt.Dispose();
            return Model;
        }


        /// <summary>
        /// 读取风格模型列表
        /// </summary>
        /// <returns>风格实体列表</returns>
        public List<Model.Admin.Tem.StyleModule> ReadList_IDTitle()
        {
            // Returns Id and Title for every row with no filter and no ORDER BY, so the list order
            // is whatever the database returns.
            Conn.Database DB = new Conn.Database();
            string DbIndex = "select [Id],[Title] From [" + TablePrefix.GetTableName("Tem_Tem_StyleModule") + "]";
            DataTable Dt = DB.GetData(DbIndex);
            DB.Dispose();

            List<Model.Admin.Tem.StyleModule> Model = new List<Model.Admin.Tem.StyleModule>();
            foreach (DataRow dr in Dt.Rows)
            {
                Model.Admin.Tem.StyleModule Model2 = new Model.Admin.Tem.StyleModule();
                Model2.Id = dr["id"].ToString();
                Model2.Title = dr["Title"].ToString();
                Model.Add(Model2);
            }
            Dt.Dispose();
            return Model;

        }

        /// <summary>
        /// 目前正在使用的风格【www】
        /// </summary>
        /// <param name="Path">路径</param>
        /// <returns>数量，正常为1</returns>
        public int WwwDowhStyleIsexit(string Path)
        {
            // Counts rows flagged IsSysID=1 whose Path equals the given path; 0 means no such
            // system style exists.
            Conn.Database DB = new Conn.Database();

            global::System.Data.Common.DbParameter[] parameter ={
                  DB.CreateParameter("@Path",Path, global::System.Data.DbType.String)
               };
            int i = int.Parse(DB.GetValue("Select Count([id]) From [" + TablePrefix.GetTableName("Tem_Tem_StyleModule") + "] Where [IsSysID]=1 and [Path]=@Path", parameter).ToString());
            DB.Dispose();
            return i;
        }


        /// <summary>
        /// 读取网站的风格列表
        /// </summary>
        /// <param name="mdbid">网站ID</param>
        /// <param name="istem">是否来源于静态</param>
        /// <returns>风格列表</returns>
        public List<Model.Admin.Tem.StyleModule> ReadList_Mdb(string mdbid, string istem)
        {

            // Filters on one mdbid and one IsTem value; the IsTem filter uses SafeInt, so a
            // non-numeric istem filters on IsTem=0.
            Conn.Database DB = new Conn.Database();
            // Because the filter fixes IsTem to one value, the two-key ordering reduces to the
            // highest ID first.
            DataTable Dt = DB.GetData("select [Id],[Title],[IsTem] From [" + TablePrefix.GetTableName("Tem_Tem_StyleModule") + "] Where [Mdbid]=" + fun.IsZero(mdbid) + " and [IsTem]=" + SafeInt(istem) + " Order by [IsTem] Desc,[ID] Desc");
            DB.Dispose();

            List<Model.Admin.Tem.StyleModule> Model = new List<Model.Admin.Tem.StyleModule>();
            foreach (DataRow dr in Dt.Rows)
            {
                Model.Admin.Tem.StyleModule Model2 = new Model.Admin.Tem.StyleModule();
                Model2.Id = dr["id"].ToString();
                Model2.Title = dr["Title"].ToString();
                Model2.IsTem = dr["IsTem"].ToString();
                Model.Add(Model2);
            }
            Dt.Dispose();
            return Model;
        }

        /// <summary>
        /// 读取风格列表
        /// </summary>
        /// <param name="mdbid">关联数据库ID</param>
        /// <returns>风格模型列表</returns>
        public List<Model.Admin.Tem.StyleModule> ReadList_Mdb(string mdbid)
        {
            // Lists every style of one mdbid, whatever its IsTem value, with only Id, Title and
            // IsTem filled.
            Conn.Database DB = new Conn.Database();
            // Rows with the larger IsTem come first, then the higher ID within each IsTem value;
            // for example, (ID 3, IsTem 1), (ID 9, IsTem 0) and (ID 5, IsTem 0) come back as 3, 9,
            // 5.
            DataTable Dt = DB.GetData("select [Id],[Title],[IsTem] From [" + TablePrefix.GetTableName("Tem_Tem_StyleModule") + "] Where [Mdbid]=" + fun.IsZero(mdbid) + " Order by [IsTem] Desc,[ID] Desc");
            DB.Dispose();

            List<Model.Admin.Tem.StyleModule> Model = new List<Model.Admin.Tem.StyleModule>();
            foreach (DataRow dr in Dt.Rows)
            {
                Model.Admin.Tem.StyleModule Model2 = new Model.Admin.Tem.StyleModule();
                Model2.Id = dr["id"].ToString();
                Model2.Title = dr["Title"].ToString();
                Model2.IsTem = dr["IsTem"].ToString();
                Model.Add(Model2);
            }
            Dt.Dispose();
            return Model;
        }
        /// <summary>
        /// 判断风格ID是否存在
        /// </summary>
        /// <param name="id">风格ID</param>
        /// <returns>0不存在 否则返回正常ID</returns>
        public string ReadIDIsExist(string id)
        {
            // The id is rebuilt by SafeInt before it enters the SQL text, so "12x" queries ID 0.
            // The returned string is whatever GetValue yields for the ID column, turned into text.
            Conn.Database DB = new Conn.Database();
            id = DB.GetValue("Select [ID] From [" + TablePrefix.GetTableName("Tem_Tem_StyleModule") + "] Where [ID]=" + SafeInt(id)).ToString();
            DB.Dispose();
            return id;
        }

        /// <summary>
        /// 读风格模型
        /// </summary>
        /// <param name="id">主键ID</param>
        /// <returns>风格实体</returns>
        public Model.Admin.Tem.StyleModule Read(string id)
        {
            // Model stays null unless a row matches, so callers must check for null before using
            // the result.
            Model.Admin.Tem.StyleModule Model = null;
            Conn.Database DB = new Conn.Database();
            DataTable Dt = new DataTable();
            // The column list must include every column DataRowToModel reads, because indexing a
            // column that is absent throws.
            Dt = DB.GetData(string.Format("select [ID],[Title],[Item],[NoItem],[HeaderItem],[FooterItem],[SeparItem],[AlterItem],[Css],[mdbid],[IsTem],[IsUser],[Path],[PathFile],[IsSysID],[CssModiTime] From [" + TablePrefix.GetTableName("Tem_Tem_StyleModule") + "] where [id]={0}", SafeInt(id)));
            DB.Dispose();

            if (Dt.Rows.Count > 0)
            {
                // Only the first matching row is mapped.
                Model = DataRowToModel(Dt.Rows[0]);
            }
            Dt.Dispose();
            return Model;
        }


        /// <summary>
        /// 查询风格列表
        /// </summary>
        /// <param name="MdbID">数据库ID</param>
        /// <param name="IsTem">是否来源于静态</param>
        /// <param name="Title">标题关键字</param>
        /// <returns>风格列表</returns>
        public List<Model.Admin.Tem.StyleModule> ReadList(string MdbID, string IsTem, string Title)
        {
            // Title is bound as a parameter and compared with =, so only exact titles match. IsTem
            // and MdbID are inlined after SafeInt, and all three conditions must hold.
            Conn.Database DB = new Conn.Database();
            DataTable Dt = new DataTable();
            Dt = DB.GetData("SELECT [ID],[Title],[Item],[NoItem],[HeaderItem],[FooterItem],[SeparItem],[AlterItem],[Css],[mdbid],[IsTem],[IsUser],[Path],[PathFile],[IsSysID],[CssModiTime] FROM [" + TablePrefix.GetTableName("Tem_Tem_StyleModule") + "] Where [Title]=@Title and [IsTem]=" + SafeInt(IsTem) + " and [MdbID]=" + SafeInt(MdbID) + "", DB.CreateParameter("@Title", Title, global::System.Data.DbType.String));
            DB.Dispose();

            List<Model.Admin.Tem.StyleModule> Model = new List<Model.Admin.Tem.StyleModule>();
            if (Dt.Rows.Count > 0)
            {
                foreach (DataRow dr in Dt.Rows)
                {
                    Model.Add(DataRowToModel(dr));
                }
            }
            Dt.Dispose();
            return Model;
        }

        /// <summary>
        /// 读取所有风格
        /// </summary>
        /// <returns>风格列表</returns>
        public List<Model.Admin.Tem.StyleModule> ReadList()
        {
            // Returns every style with all columns mapped through DataRowToModel, unfiltered and
            // with no ORDER BY.
            Conn.Database DB = new Conn.Database();
            DataTable Dt = new DataTable();
            Dt = DB.GetData("SELECT [ID],[Title],[Item],[NoItem],[HeaderItem],[FooterItem],[SeparItem],[AlterItem],[Css],[mdbid],[IsTem],[IsUser],[Path],[PathFile],[IsSysID],[CssModiTime] FROM [" + TablePrefix.GetTableName("Tem_Tem_StyleModule") + "]");
            DB.Dispose();

            List<Model.Admin.Tem.StyleModule> Model = new List<Model.Admin.Tem.StyleModule>();
            if (Dt.Rows.Count > 0)
            {
                foreach (DataRow dr in Dt.Rows)
                {
                    Model.Add(DataRowToModel(dr));
                }
            }
            Dt.Dispose();
            return Model;
        }
        /// <summary>
        /// 删除风格信息
        /// </summary>
        /// <param name="mdbid">网站ID</param>
        /// <returns>影响数量</returns>
        public int Delete_Mdb(string mdbid)
        {
            // Removes every style whose Mdbid appears in the cleaned list and returns the affected
            // row count. An input with no integer becomes IN(0).
            Conn.Database DB = new Conn.Database();
            int i = DB.GetRowCount(string.Format("delete From [" + TablePrefix.GetTableName("Tem_Tem_StyleModule") + "] Where [Mdbid] in({0})", SafeIdList(mdbid)));
            DB.Dispose();
            return i;
        }
        /// <summary>
        /// 设置最后修改时间
        /// </summary>
        /// <param name="ID">ID</param>
        /// <returns>影响行数</returns>
        public int SetCssModiTime(string ID)
        {
            // Stamps one row's CssModiTime with the current local time. ID is inlined after
            // SafeInt, and the time is sent as formatted text typed as DbType.DateTime.
            Conn.Database DB = new Conn.Database();
            string strSql = "UPDATE [" + TablePrefix.GetTableName("Tem_Tem_StyleModule") + "] SET [CssModiTime]=@CssModiTime Where [ID]=" + SafeInt(ID);
            global::System.Data.Common.DbParameter[] parameter ={
                DB.CreateParameter("@CssModiTime",global::System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), global::System.Data.DbType.DateTime)
            };
            var Numeric = DB.GetRowCount(strSql, parameter);
            DB.Dispose();
            return Numeric;
        }
        /// <summary>
        /// 删除风格信息
        /// </summary>
        /// <param name="id">标识ID</param>
        /// <returns>影响行数</returns>
        public int Delete(string id)
        {
            // Deletes the rows whose ids appear in the cleaned list and returns how many were
            // removed; duplicate ids in the input remove nothing extra.
            Conn.Database DB = new Conn.Database();
            int i = DB.GetRowCount(string.Format("delete From [" + TablePrefix.GetTableName("Tem_Tem_StyleModule") + "] Where [id] in({0})", SafeIdList(id)));
            DB.Dispose();
            return i;
        }

        /// <summary>
        /// 判断是否存在风格模型
        /// </summary>
        /// <param name="ID">风格模型ID</param>
        /// <param name="Path">风格模型路径</param>
        /// <returns>0:不存在 其它为存在</returns>
        public int SelectPathNoID(string ID, string Path)
        {
            // Counts the other records that already hold the same Path, leaving out the given ID;
            // a non-zero result means the path is taken by another style.
            Conn.Database DB = new Conn.Database();
            global::System.Data.Common.DbParameter[] parameters = {DB.CreateParameter("@ID", ID, global::System.Data.DbType.Int32)
                                                          ,DB.CreateParameter("@Path", Path, global::System.Data.DbType.String)
                                                      };
            int i = int.Parse(DB.GetValue("Select Count([id]) From [" + TablePrefix.GetTableName("Tem_Tem_StyleModule") + "] Where [ID]<>@ID and [Path]=@Path", parameters).ToString());
            DB.Dispose();
            return i;
        }

        /// <summary>
        /// 分页数据层
        /// </summary>
        /// <param name="MdbId">数据库ID</param>
        /// <param name="PageSize">页大小，传入<=0时表示15</param>
        /// <returns>json+表格数据</returns>
        public string View(string MdbId, int PageSize)
        {
            // Str stays empty unless the JSON is appended, so when anything in the try block
            // throws, the method logs it through Error.WriteError and returns an empty string.
            StringBuilder Str = new StringBuilder();
            DataTable Dt = new DataTable();
            Dividepage Dp = new Dividepage();
            try
            {
                // A page size of zero or less falls back to 15; for example, 0 or -5 both give 15
                // rows per page.
                if (PageSize <= 0)
                {
                    PageSize = 15;
                }
                Dp.PageSize = PageSize;
                // These settings describe a single page query: the table, descending id order,
                // [id] as the paging index, six selected columns and an MdbId filter built with
                // SafeInt.
                Dp.TableName = "[" + TablePrefix.GetTableName("Tem_Tem_StyleModule") + "]";
                Dp.OrderBy = "order by [id] desc";
                Dp.Index = "[id]";
                Dp.Field = "[Id],[Title],[isuser],[IsTem],[Path],[IsSysID]";
                Dp.Filter = " [MdbId]=" + SafeInt(MdbId) + "";
                Dt = Dp.getrows();
                // Json.DataTable2Json receives the pager's Page and TotalRow values along with the
                // page rows.
                Str.Append(Json.DataTable2Json(Dp.Page, Dp.TotalRow, Dt));
            }
            catch (Exception Exception)
            {
                Error.WriteError(Exception);
            }
            finally
            {
                // Runs whether or not an exception was logged, so both the table and the pager are
                // always disposed.
                Dt.Dispose();
                Dp.Dispose();
            }
            return Str.ToString();
        }
        /// <summary>
        /// 从文件格式中读取风格
        /// </summary>
        /// <param name="FileNameSchema">FileNameSchema:风格文件Schema路径</param>
        /// <param name="FileName">FileName:文件路径</param>
        /// <returns>风格列表</returns>
        public List<Model.Admin.Tem.StyleModule> ReadTableFileNameToModel(string FileNameSchema, string FileName)
        {
            // Builds models from an XML schema file and an XML data file instead of the database.
            // Properties are filled only for the columns the files actually contain.
            List<Model.Admin.Tem.StyleModule> Model = new List<Model.Admin.Tem.StyleModule>();
            DataTable Dt = new DataTable();
            // DTDs are prohibited and XmlResolver is null, so a DOCTYPE in either file makes
            // reading throw and no external resource is fetched while parsing.
            XmlReaderSettings Settings = new XmlReaderSettings();
            Settings.DtdProcessing = DtdProcessing.Prohibit;
            Settings.XmlResolver = null;
            using (XmlReader Reader = XmlReader.Create(FileNameSchema, Settings))
            {
                // The schema is read first so the table has its columns and types before ReadXml
                // loads the data rows into them.
                Dt.ReadXmlSchema(Reader);
            }
            using (XmlReader Reader = XmlReader.Create(FileName, Settings))
            {
                Dt.ReadXml(Reader);
            }
            if (Dt != null && Dt.Rows.Count > 0)
            {
                // The lowercased names record which columns exist, whatever their case. Two
                // columns whose names differ only in case would make Add throw.
                Dictionary<string, string> ColumnsString = new Dictionary<string, string>();
                foreach (DataColumn dc in Dt.Columns)
                {
                    ColumnsString.Add(dc.ColumnName.ToLower(), dc.ColumnName);
                }
                foreach (DataRow dr in Dt.Rows)
                {
                    Model.Admin.Tem.StyleModule SM = new Model.Admin.Tem.StyleModule();

                    // Each property is copied only when its column is present, and a missing
                    // column leaves that property unset. DataRow lookup by name falls back to a
                    // case-insensitive match, so dr["ID"] also finds a column named id.
                    if (ColumnsString.ContainsKey("id")) { SM.Id = dr["ID"].ToString(); }
                    if (ColumnsString.ContainsKey("title")) { SM.Title = dr["Title"].ToString(); }
                    if (ColumnsString.ContainsKey("item")) { SM.Item = dr["Item"].ToString(); }
                    if (ColumnsString.ContainsKey("noitem")) { SM.NoItem = dr["NoItem"].ToString(); }
                    if (ColumnsString.ContainsKey("headeritem")) { SM.HeaderItem = dr["HeaderItem"].ToString(); }
                    if (ColumnsString.ContainsKey("footeritem")) { SM.FooterItem = dr["FooterItem"].ToString(); }
                    if (ColumnsString.ContainsKey("separitem")) { SM.SeparItem = dr["SeparItem"].ToString(); }
                    if (ColumnsString.ContainsKey("alteritem")) { SM.AlterItem = dr["AlterItem"].ToString(); }

                    if (ColumnsString.ContainsKey("css")) { SM.Css = dr["Css"].ToString(); }
                    if (ColumnsString.ContainsKey("mdbid")) { SM.Mdbid = dr["mdbid"].ToString(); }
                    if (ColumnsString.ContainsKey("istem")) { SM.IsTem = dr["IsTem"].ToString(); }
                    // IsUser is normalised to "1" for "true", "1" or "-1" in any letter case and
                    // to "0" for anything else; for example, "True" gives "1" and an empty cell
                    // gives "0".
                    if (ColumnsString.ContainsKey("isuser")) { SM.IsUser = dr["IsUser"].ToString().ToLower().Equals("true") || dr["IsUser"].ToString().ToLower().Equals("1") || dr["IsUser"].ToString().ToLower().Equals("-1") ? "1" : "0"; }

                    if (ColumnsString.ContainsKey("path")) { SM.Path = dr["Path"].ToString(); }
                    if (ColumnsString.ContainsKey("pathfile")) { SM.PathFile = dr["PathFile"].ToString(); }
                    if (ColumnsString.ContainsKey("issysid")) { SM.IsSysid = dr["IsSysID"].ToString(); }
                    if (ColumnsString.ContainsKey("cssmoditime")) { SM.CssModiTime = dr["CssModiTime"].ToString(); }

                    Model.Add(SM);
                }
            }
            Dt.Dispose();
            return Model;

        }
        #region 修改各项属性

        /// <summary>
        /// 修改风格项目
        /// </summary>
        /// <param name="ID">要修改的ID</param>
        /// <param name="Content">要修改的内容</param>
        /// <returns>nothing</returns>
        public void Update_Item(string ID, string Content)
        {
            // Writes only the Item column of one row. ID is inlined after SafeInt, and Content
            // passes through NoCon before it is bound. Nothing is returned, so an ID that matches
            // no row changes nothing and reports nothing.
            Conn.Database DB = new Conn.Database();
            string sql = "UPDATE [" + TablePrefix.GetTableName("Tem_Tem_StyleModule") + "] SET [Item] = @Item WHERE [id]=" + SafeInt(ID) + "";
            global::System.Data.Common.DbParameter[] parameter = {
	                DB.CreateParameter("@Item",Content.NoCon(), global::System.Data.DbType.String)
	            };
            DB.ExeSql(sql, parameter);
            DB.Dispose();
        }
        /// <summary>
        /// 修改风格无内容时
        /// </summary>
        /// <param name="ID">要修改的ID</param>
        /// <param name="Content">要修改的内容</param>
        /// <returns>nothing</returns>
        public void Update_NoItem(string ID, string Content)
        {
            // The same single-column pattern as Update_Item, applied to NoItem.
            Conn.Database DB = new Conn.Database();
            string sql = "UPDATE [" + TablePrefix.GetTableName("Tem_Tem_StyleModule") + "] SET [NoItem] = @NoItem WHERE [id]=" + SafeInt(ID) + "";
            global::System.Data.Common.DbParameter[] parameter = {
	                DB.CreateParameter("@NoItem",Content.NoCon(), global::System.Data.DbType.String)
	            };
            DB.ExeSql(sql, parameter);
            DB.Dispose();
        }

        /// <summary>
        /// 修改风格头部模块
        /// </summary>
        /// <param name="ID">要修改的ID</param>
        /// <param name="Content">要修改的内容</param>
        /// <returns>nothing</returns>
        public void Update_HeaderItem(string ID, string Content)
        {
            // The same single-column pattern as Update_Item, applied to HeaderItem.
            Conn.Database DB = new Conn.Database();
            string sql = "UPDATE [" + TablePrefix.GetTableName("Tem_Tem_StyleModule") + "] SET [HeaderItem] = @HeaderItem WHERE [id]=" + SafeInt(ID) + "";
            global::System.Data.Common.DbParameter[] parameter = {
	                DB.CreateParameter("@HeaderItem",Content.NoCon(), global::System.Data.DbType.String)
	            };
            DB.ExeSql(sql, parameter);
            DB.Dispose();
        }

        /// <summary>
        /// 修改风格底部模块
        /// </summary>
        /// <param name="ID">要修改的ID</param>
        /// <param name="Content">要修改的内容</param>
        /// <returns>nothing</returns>
        public void Update_FooterItem(string ID, string Content)
        {
            // The same single-column pattern as Update_Item, applied to FooterItem.
            Conn.Database DB = new Conn.Database();
            string sql = "UPDATE [" + TablePrefix.GetTableName("Tem_Tem_StyleModule") + "] SET [FooterItem] = @FooterItem WHERE [id]=" + SafeInt(ID) + "";
            global::System.Data.Common.DbParameter[] parameter = {
	                DB.CreateParameter("@FooterItem",Content.NoCon(), global::System.Data.DbType.String)
	            };
            DB.ExeSql(sql, parameter);
            DB.Dispose();
        }

        /// <summary>
        /// 修改风格分隔模块
        /// </summary>
        /// <param name="ID">要修改的ID</param>
        /// <param name="Content">要修改的内容</param>
        /// <returns>nothing</returns>
        public void Update_SeparItem(string ID, string Content)
        {
            // The same single-column pattern as Update_Item, applied to SeparItem.
            Conn.Database DB = new Conn.Database();
            string sql = "UPDATE [" + TablePrefix.GetTableName("Tem_Tem_StyleModule") + "] SET [SeparItem] = @SeparItem WHERE [id]=" + SafeInt(ID) + "";
            global::System.Data.Common.DbParameter[] parameter = {
	                DB.CreateParameter("@SeparItem",Content.NoCon(), global::System.Data.DbType.String)
	            };
            DB.ExeSql(sql, parameter);
            DB.Dispose();
        }

        /// <summary>
        /// 修改风格交替
        /// </summary>
        /// <param name="ID">要修改的ID</param>
        /// <param name="Content">要修改的内容</param>
        /// <returns>nothing</returns>
        public void Update_AlterItem(string ID, string Content)
        {
            // The same single-column pattern as Update_Item, applied to AlterItem.
            Conn.Database DB = new Conn.Database();
            string sql = "UPDATE [" + TablePrefix.GetTableName("Tem_Tem_StyleModule") + "] SET [AlterItem] = @AlterItem WHERE [id]=" + SafeInt(ID) + "";
            global::System.Data.Common.DbParameter[] parameter = {
	                DB.CreateParameter("@AlterItem",Content.NoCon(), global::System.Data.DbType.String)
	            };
            DB.ExeSql(sql, parameter);
            DB.Dispose();
        }
        #endregion
        #region  ExtensionMethod
        /// <summary>
        /// 数据库记录转换成model
        /// </summary>
        /// <param name="dr">数据库记录</param>
        /// <returns>Model.StyleModule</returns>
        private Model.Admin.Tem.StyleModule DataRowToModel(DataRow dr)
        {
            // Expects every listed column to be in the row, and a missing one throws. DBNull
            // values become empty strings through ToString.
            Model.Admin.Tem.StyleModule Model = new Model.Admin.Tem.StyleModule();
            Model.Id = dr["ID"].ToString();
            Model.Title = dr["Title"].ToString();
            Model.Item = dr["Item"].ToString();
            Model.NoItem = dr["NoItem"].ToString();
            Model.HeaderItem = dr["HeaderItem"].ToString();
            Model.FooterItem = dr["FooterItem"].ToString();
            Model.SeparItem = dr["SeparItem"].ToString();
            Model.AlterItem = dr["AlterItem"].ToString();
            Model.Css = dr["Css"].ToString();
            Model.Mdbid = dr["mdbid"].ToString();
            Model.IsTem = dr["IsTem"].ToString();
            // The same IsUser normalisation as the XML import: "true", "1" or "-1" in any case
            // become "1", and everything else, including an empty value, becomes "0".
            Model.IsUser = dr["IsUser"].ToString().ToLower().Equals("true") || dr["IsUser"].ToString().ToLower().Equals("1") || dr["IsUser"].ToString().ToLower().Equals("-1") ? "1" : "0";
            Model.Path = dr["Path"].ToString();
            Model.PathFile = dr["PathFile"].ToString();
            Model.IsSysid = dr["IsSysID"].ToString();
            Model.CssModiTime = dr["CssModiTime"].ToString();
            return Model;
        }

        /// <summary>
        /// 转换为整数字符串，无效时为0
        /// </summary>
        /// <param name="value">输入值</param>
        /// <returns>整数字符串</returns>
        private static string SafeInt(string value)
        {
            int Number;
            // TryParse accepts surrounding spaces and a sign, so " 7" gives "7" and "-3" gives
            // "-3". Null, non-numeric text and values beyond the int range all give "0".
            return int.TryParse(value, out Number) ? Number.ToString() : "0";
        }

        /// <summary>
        /// 过滤逗号分隔的ID列表，仅保留整数
        /// </summary>
        /// <param name="ids">ID列表</param>
        /// <returns>整数ID列表，无有效ID时为0</returns>
        private static string SafeIdList(string ids)
        {
            List<string> List = new List<string>();
            // A null input is treated as empty, so it yields a single empty entry, which fails to
            // parse.
            foreach (string Item in (ids ?? string.Empty).Split(','))
            {
                int Number;
                // Entries are trimmed and parsed one by one, and any that are not integers are
                // dropped; for example, "3, x ,5" keeps 3 and 5. Duplicates are kept as given.
                if (int.TryParse(Item.Trim(), out Number))
                {
                    List.Add(Number.ToString());
                }
            }
            // Rejoins the kept numbers with commas, or returns "0" when none survive, so the
            // caller's IN() clause always has at least one value.
            return List.Count > 0 ? string.Join(",", List.ToArray()) : "0";
        }
        #endregion
    }
}
