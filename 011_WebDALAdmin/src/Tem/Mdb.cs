/*
 * Reads and writes the registry rows of the Tem_Mdb_List table, whose name comes from TablePrefix.
 * Each row links a title to a table name (MdbName), a link (SqlLink), a short name and the
 * IsSetup, IsSys and IsView flags. Each public method builds its own Database helper, runs one
 * statement, disposes the helper and returns a count, a scalar string, a model or a list, so calls
 * share no state and can run in any order. Full rows become models through DataRowToModel, while
 * the two-column lists fill only Id and Title. Insert and Udate do no duplicate check of their
 * own; Exist and ExistID count the clashing rows. View pages the registry into JSON through
 * Dividepage, and DataTableFileToModel builds models from an XML schema and data file without
 * touching the database.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using Web.Model.Admin;
using Web.Model.Admin.Tem;
using Base.Fun;
using Base.Conn;
using Base.DataBase;
using Base.Page;
using Base.Error;

namespace Web.DAL.Admin.Tem
{
    public class Mdb
    {
        /// <summary>
        /// 检验数据是否存在id=[Id]
        /// </summary>
        /// <param name="MdbModel"></param>
        /// <returns></returns>
        public int ExistID(Web.Model.Admin.Tem.Mdb MdbModel)
        {
            #region SQL和参数

            Database helper = new Database();
            DbParameter[] pras = { 
                                     helper.CreateParameter("@title", MdbModel.Title, DbType.String),
                                     helper.CreateParameter("@mdbname", MdbModel.Mdbname, DbType.String),
                                     helper.CreateParameter("@SqlLink", MdbModel.SqlLink, DbType.String),
                                     helper.CreateParameter("@shortname", MdbModel.Shortname, DbType.String),
                                     helper.CreateParameter("@id", fun.IsZero(MdbModel.Id), DbType.Int32)
                                 };

            #endregion
            // Counts rows that clash with the model on any one of three keys: the same title, the
            // same table name under the same link, or the same short name. The model's own row is
            // left out by id, so saving an unchanged record does not clash with itself. Example: a
            // stored row 1 has title "News". A model with Id 1 and title "News" gives 0, and a
            // model with Id 2 gives 1. The scalar gets "" appended to become a string for
            // Int32.Parse.
            int re = Int32.Parse(helper.GetValue("select count([Id]) From [" + TablePrefix.GetTableName("Tem_Mdb_List") + "] where ([title]=@title or ([mdbname]=@mdbname and [SqlLink]=@SqlLink) or [shortname]=@shortname) and [id]<>@id", pras) + "");

            helper.Dispose();
            return re;
        }

        /// <summary>
        /// 检验数据是否存在
        /// </summary>
        /// <param name="MdbModel"></param>
        /// <returns></returns>
        public int Exist(Web.Model.Admin.Tem.Mdb MdbModel)
        {
            #region SQL和参数

            Database helper = new Database();
            DbParameter[] pras = {     
                                     helper.CreateParameter("@title", MdbModel.Title, DbType.String),
                                     helper.CreateParameter("@mdbname", MdbModel.Mdbname, DbType.String),
                                     helper.CreateParameter("@SqlLink", MdbModel.SqlLink, DbType.String),
                                     helper.CreateParameter("@shortname", MdbModel.Shortname, DbType.String)
                                 };

            #endregion
            // Runs the same three-way test as ExistID but with no id exclusion, so it suits a
            // record that has no row yet. Any count above zero means at least one key is taken,
            // but not which one.
            int re = Int32.Parse(helper.GetValue("select count([Id]) From [" + TablePrefix.GetTableName("Tem_Mdb_List") + "] where ([title]=@title or ([mdbname]=@mdbname and [SqlLink]=@SqlLink) or [shortname]=@shortname)", pras) + "");

            helper.Dispose();
            return re;
        }

        /// <summary>
        /// 新增记录
        /// </summary>
        /// <param name="MdbModel"></param>
        /// <returns></returns>
        public Web.Model.Admin.Tem.Mdb Insert(Web.Model.Admin.Tem.Mdb MdbModel)
        {
            #region SQL和参数

            Database helper = new Database();
            // IsSetup, IsView and IsSys are strings on the model and are bound here as Int32. Id
            // is not in the column list, so the database supplies it.
            DbParameter[] pras ={
                                     helper.CreateParameter("@Title",MdbModel.Title,DbType.String),
                                     helper.CreateParameter("@SqlLink",MdbModel.SqlLink,DbType.String),
                                     helper.CreateParameter("@MdbName",MdbModel.Mdbname,DbType.String),
                                     helper.CreateParameter("@ShortName",MdbModel.Shortname,DbType.String),
                                     helper.CreateParameter("@IsSetup",MdbModel.IsSetup,DbType.Int32),
                                     helper.CreateParameter("@IsView",MdbModel.IsView,DbType.Int32),
                                     helper.CreateParameter("@IsSys",MdbModel.IsSys,DbType.Int32)
                                     };
            string Sql = "INSERT INTO [" + TablePrefix.GetTableName("Tem_Mdb_List") + "]([Title],[SqlLink],[MdbName],[ShortName],[IsSetup],[IsView],[IsSys])VALUES(@Title,@SqlLink,@MdbName,@ShortName,@IsSetup,@IsView,@IsSys)";
            #endregion
            // The value from GetNewID is stored on Id as a string. The model returned is the same
            // object that was passed in, so the caller's instance holds the new Id as well.
            MdbModel.Id = helper.GetNewID(Sql, pras) + "";
            helper.Dispose();
            return MdbModel;
        }

        /// <summary>
        /// 修改记录
        /// </summary>
        /// <param name="MdbModel"></param>
        /// <returns></returns>
        public int Udate(Web.Model.Admin.Tem.Mdb MdbModel)
        {
            #region SQL和参数

            Database helper = new Database();
            // Only Title and IsSetup are written. SqlLink, MdbName, ShortName, IsView and IsSys
            // keep their stored values whatever the model holds.
            DbParameter[] pras ={
                                     helper.CreateParameter("@Title",MdbModel.Title,DbType.String),
                                     helper.CreateParameter("@IsSetup",MdbModel.IsSetup,DbType.Int32),
                                     helper.CreateParameter("@ID",fun.IsZero(MdbModel.Id),DbType.Int32)
                                     };
            string Sql = "UPDATE [" + TablePrefix.GetTableName("Tem_Mdb_List") + "] SET [Title] = @Title,[IsSetup]=@IsSetup WHERE [ID]=@ID";
            #endregion
            // The row count from GetRowCount is returned as is, so 0 means no row had that ID.
            int result = helper.GetRowCount(Sql, pras);
            helper.Dispose();
            return result;

        }

        /// <summary>
        /// 修改表名
        /// </summary>
        /// <param name="OldName"></param>
        /// <param name="Title"></param>
        /// <param name="NewName"></param>
        /// <returns></returns>
        public int UpdateTableName(string OldName, string Title, string NewName)
        {
            int _res = 0;
            #region SQL和参数
            // Changes the registered table name and the title in one statement, matched on the old
            // table name. The result can be above 1 when several rows under the accepted links
            // share OldName. Example: OldName "news" and NewName "article" change the row for
            // "news" with an empty link, and the return is 1.
            Database helper = new Database();
            DbParameter[] pras ={
                                   helper.CreateParameter("@NewName",NewName,DbType.String),
                                   helper.CreateParameter("@Title",Title,DbType.String),
                                   helper.CreateParameter("@OldName",OldName,DbType.String)
                               };

            #endregion
            // Only entries whose SqlLink is empty, or is the literal 'Velbevio', are renamed. An
            // entry with the same table name under any other link is left alone.
            _res = helper.GetRowCount("Update [" + TablePrefix.GetTableName("Tem_Mdb_List") + "] Set [MdbName]=@NewName,[Title]=@Title Where [MdbName]=@OldName and (" + Difference.Ntext_IsNull("", "[SqlLink]", true) + " or [SqlLink]='Velbevio')", pras);
            helper.Dispose();
            return _res;
        }

        /// <summary>
        /// 修改标题
        /// </summary>
        /// <param name="ID"></param>
        /// <param name="Title"></param>
        /// <returns></returns>
        public int UpdateTitle(string ID, string Title)
        {
            int _res = 0;
            #region SQL和参数
            Database helper = new Database();
            // ID arrives as a string and is bound as Int32.
            DbParameter[] pras ={
                                   helper.CreateParameter("@Title",Title,DbType.String),
                                   helper.CreateParameter("@ID",ID,DbType.Int32)
                               };

            #endregion
            // Uses the same link filter as UpdateTableName, so a row with this ID under any other
            // link is left as is and 0 is returned.
            _res = helper.GetRowCount("Update [" + TablePrefix.GetTableName("Tem_Mdb_List") + "] Set [Title]=@Title Where [ID]=@ID and (" + Difference.Ntext_IsNull("", "[SqlLink]", true) + " or [SqlLink]='Velbevio')", pras);
            helper.Dispose();
            return _res;
        }


        /// <summary>
        /// 记录删除
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public int Delete(string ids)
        {
            int result = 0;
            // Only the pieces that parse as integers are kept. That way the list put straight into
            // the SQL text below holds nothing but numbers. Example: "3, x,7,," keeps 3 and 7 and
            // gives in(3,7).
            List<string> idList = new List<string>();
            // A null ids is treated as empty, so it yields no pieces.
            foreach (string part in (ids ?? "").Split(','))
            {
                int value;
                if (int.TryParse(part.Trim(), out value))
                {
                    idList.Add(value.ToString());
                }
            }
            // With no valid id the method returns 0 before any connection is made.
            if (idList.Count == 0)
            {
                return result;
            }
            Database helper = new Database();
            // A repeated id such as "3,3" gives in(3,3), which deletes that row once. The result
            // is the number of rows GetRowCount reports as removed.
            result = helper.GetRowCount(string.Format("DELETE FROM [" + TablePrefix.GetTableName("Tem_Mdb_List") + "] WHERE [ID] in({0})", string.Join(",", idList.ToArray())));
            helper.Dispose();
            return result;
        }

        /// <summary>
        /// 读取记录
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Web.Model.Admin.Tem.Mdb Read(string id)
        {
            // Stays null when no row matches the id, so callers must test for null.
            Web.Model.Admin.Tem.Mdb MdbModel = null;
            Database helper = new Database();
            DataTable dt = new DataTable();
            // The id goes through fun.IsZero and is then formatted into the SQL text, not bound as
            // a parameter. Only the first row is used.
            dt = helper.GetData(string.Format("SELECT [Id],[Title],[SqlLink],[MdbName],[ShortName],[IsSetup],[IsSys],[IsView] FROM [" + TablePrefix.GetTableName("Tem_Mdb_List") + "] where [id]={0}", fun.IsZero(id)));
            // The helper is disposed before the rows are read. The DataTable already holds the
            // loaded rows, so mapping them afterwards still works.
            helper.Dispose();
            if (dt.Rows.Count > 0)
            {
                MdbModel = DataRowToModel(dt.Rows[0]);
            }
            dt.Dispose();
            return MdbModel;
        }

        /// <summary>
        /// 读取关联库列表
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public List<Web.Model.Admin.Tem.Mdb> ReadList_NotRelation(string id, string sqllink)
        {
            // Lists the entries under the given link whose ids are not yet recorded as RelationId
            // for this mdbid in Tem_Mdb_Relation. Example: 5 is linked to 7 and the link holds
            // entries 5, 6 and 7, so the result is 5 and 6. The entry itself stays in the list
            // unless it is related to itself.
            Database helper = new Database();
            DbParameter[] pras = { 
                                     helper.CreateParameter("@mdbid", id, DbType.Int32) ,
                                     helper.CreateParameter("@SqlLink", sqllink, DbType.String) 
                                 };
            DataTable dt = helper.GetData("select [id],[title] From [" + TablePrefix.GetTableName("Tem_Mdb_List") + "] where [id] not in(select [RelationId] FROM [" + TablePrefix.GetTableName("Tem_Mdb_Relation") + "] where [mdbid]=@mdbid) and [SqlLink]=@SqlLink", pras);

            helper.Dispose();
            List<Web.Model.Admin.Tem.Mdb> _Model = new List<Web.Model.Admin.Tem.Mdb>();
            Web.Model.Admin.Tem.Mdb MdbModel;
            // Only Id and Title are filled, and the other fields keep the model's defaults.
            // dr["ID"] finds the selected column "id" because DataTable column lookup falls back
            // to ignoring case when just one column matches.
            foreach (DataRow dr in dt.Rows)
            {
                MdbModel = new Web.Model.Admin.Tem.Mdb();
                MdbModel.Id = dr["ID"].ToString();
                MdbModel.Title = dr["Title"].ToString();
                _Model.Add(MdbModel);
            }
            dt.Dispose();
            return _Model;
        }

        /// <summary>
        /// 读取存在于栏目的表列表
        /// </summary>
        /// <returns></returns>
        public List<Web.Model.Admin.Tem.Mdb> ReadList_IsView()
        {
            Database helper = new Database();           
            // Returns entries with IsSetup 0 and IsView 1, filling only Id and Title like
            // ReadList_NotRelation.
            DataTable dt = helper.GetData("select [id],[title] From [" + TablePrefix.GetTableName("Tem_Mdb_List") + "] Where [IsSetup]=0 and [IsView]=1");

            helper.Dispose();
            List<Web.Model.Admin.Tem.Mdb> _Model = new List<Web.Model.Admin.Tem.Mdb>();
            Web.Model.Admin.Tem.Mdb MdbModel;
            foreach (DataRow dr in dt.Rows)
            {
                MdbModel = new Web.Model.Admin.Tem.Mdb();
                MdbModel.Id = dr["ID"].ToString();
                MdbModel.Title = dr["Title"].ToString();
                _Model.Add(MdbModel);
            }
            dt.Dispose();
            return _Model;
        }

        /// <summary>
        /// 取得模型列表[非系统]
        /// </summary>
        /// <returns></returns>
        public List<Web.Model.Admin.Tem.Mdb> Readlist_IsSetup()
        {
            Database helper = new Database();
            // Filters on IsSetup alone, not on IsSys, and maps every selected column through
            // DataRowToModel.
            DataTable dt = helper.GetData("select [ID],[Title],[SqlLink],[ShortName],[MdbName],[IsSetup],[IsSys],[IsView] From [" + TablePrefix.GetTableName("Tem_Mdb_List") + "] Where [IsSetup]=0");

            helper.Dispose();
            List<Web.Model.Admin.Tem.Mdb> _Model = new List<Web.Model.Admin.Tem.Mdb>();

            foreach (DataRow dr in dt.Rows)
            {
                _Model.Add(DataRowToModel(dr));
            }
            dt.Dispose();
            return _Model;
        }

        /// <summary>
        /// 取得模型列表[所有]
        /// </summary>
        /// <returns></returns>
        public List<Web.Model.Admin.Tem.Mdb> ReadlistAll()
        {
            Database helper = new Database();
            // Has no filter, so every registry row is returned, in whatever order the database
            // gives.
            DataTable dt = helper.GetData("select [ID],[Title],[SqlLink],[ShortName],[MdbName],[IsSetup],[IsSys],[IsView] From [" + TablePrefix.GetTableName("Tem_Mdb_List") + "]");

            helper.Dispose();
            List<Web.Model.Admin.Tem.Mdb> _Model = new List<Web.Model.Admin.Tem.Mdb>();

            foreach (DataRow dr in dt.Rows)
            {
                _Model.Add(DataRowToModel(dr));
            }
            dt.Dispose();
            return _Model;
        }

        /// <summary>
        /// 取得模型列表[系统]
        /// </summary>
        /// <returns></returns>
        public List<Web.Model.Admin.Tem.Mdb> Readlist_IsSetupOne()
        {
            Database helper = new Database();
            // The mirror of Readlist_IsSetup, keeping only the rows whose IsSetup is 1.
            DataTable dt = helper.GetData("select [ID],[Title],[SqlLink],[ShortName],[MdbName],[IsSetup],[IsSys],[IsView] From [" + TablePrefix.GetTableName("Tem_Mdb_List") + "] Where [IsSetup]=1");

            helper.Dispose();
            List<Web.Model.Admin.Tem.Mdb> _Model = new List<Web.Model.Admin.Tem.Mdb>();

            foreach (DataRow dr in dt.Rows)
            {
                _Model.Add(DataRowToModel(dr));
            }
            dt.Dispose();
            return _Model;
        }

        /// <summary>
        /// 返回模型结构
        /// </summary>
        /// <param name="Mdbname"></param>
        /// <returns></returns>
        public string ReadMdbMessage(string Mdbname, string ShortName)
        {
            StringBuilder strTitle = new StringBuilder();
            Database helper = new Database();
            // Reads the first row of the data table named by Mdbname, not a registry row. Each "]"
            // is doubled so the name stays one bracketed identifier, and a null name becomes
            // empty.
            DataTable dt = helper.GetData(Difference.SelectTop("", string.Format("Select top 1 * From [" + (Mdbname ?? "").Replace("]", "]]") + "]")));

            helper.Dispose();
            if (dt.Rows.Count > 0)
            {
                // Builds one "'short_col':'value'," pair for each column and leaves the trailing
                // comma. Example: ShortName "n" with columns Id=1 and Title="A" gives
                // "'n_Id':'1','n_Title':'A',". An empty table gives "".
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    // Each value passes through fun.FNoSql first and then through
                    // JScript.htmltojavascript, in that order.
                    strTitle.Append("'" + ShortName + "_" + dt.Columns[i].ToString() + "':'" + JScript.htmltojavascript(fun.FNoSql(dt.Rows[0][i].ToString())) + "',");
                }
            }
            dt.Dispose();
            return strTitle.ToString();
        }
        /// <summary>
        /// 返回模型ID
        /// </summary>
        /// <param name="TableName"></param>
        /// <returns></returns>
        public string GetMdbID(string TableName)
        {
            string MdbID = "";
            Database helper = new Database();
            DbParameter[] pras = { helper.CreateParameter("@MdbName", TableName, DbType.String) };
            // Only entries with an empty link or the 'Velbevio' link are matched. Use the
            // two-argument overload for any other link. An empty string means no match.
            MdbID = helper.GetValue("SELECT [Id] FROM [" + TablePrefix.GetTableName("Tem_Mdb_List") + "] where [MdbName]=@MdbName and (" + Difference.Ntext_IsNull("", "[SqlLink]", true) + " or [SqlLink]='Velbevio')", pras) + "";
            helper.Dispose();
            return MdbID;

        }

        /// <summary>
        /// 读取模型简称
        /// </summary>
        /// <param name="MdbID"></param>
        /// <returns></returns>
        public string GetShortName(string MdbID)
        {
            string ShortName = "";
            Database helper = new Database();
            DbParameter[] pras = { helper.CreateParameter("@MdbID", MdbID, DbType.Int32) };
            // MdbID is bound as Int32. Appending "" turns a missing result into an empty string,
            // so no match returns "".
            ShortName = helper.GetValue("SELECT [ShortName] FROM [" + TablePrefix.GetTableName("Tem_Mdb_List") + "] where [ID]=@MdbID", pras) + "";
            helper.Dispose();
            return ShortName;
        }

        /// <summary>
        /// 读取模型表名
        /// </summary>
        /// <param name="ModelID"></param>
        /// <returns></returns>
        public string GetTableName(string ModelID)
        {
            string _Table = "";
            Database helper = new Database();
            DbParameter[] pras = { helper.CreateParameter("@ID", ModelID, DbType.Int32) };
            // Returns the stored MdbName, which is the kind of table name ReadMdbMessage expects.
            // It is "" when no row has that Id.
            _Table = helper.GetValue("SELECT [MdbName] FROM [" + TablePrefix.GetTableName("Tem_Mdb_List") + "] where [Id]=@ID", pras) + "";
            helper.Dispose();
            return _Table;
        }

        /// <summary>
        /// 返回模型ID
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="SqlLink"></param>
        /// <returns></returns>
        public string GetMdbID(string TableName, string SqlLink)
        {
            string MdbID = "";
            Database helper = new Database();
            DbParameter[] pras = { 
                                     helper.CreateParameter("@MdbName", TableName, DbType.String),
                                     helper.CreateParameter("@SqlLink",SqlLink,DbType.String)
                                 };
            // This overload matches the link exactly, so an empty SqlLink here does not take in
            // the 'Velbevio' rows.
            MdbID = helper.GetValue("SELECT [Id] FROM [" + TablePrefix.GetTableName("Tem_Mdb_List") + "] where [MdbName]=@MdbName and [SqlLink]=@SqlLink", pras) + "";
            helper.Dispose();
            return MdbID;

        }

        /// <summary>
        /// 更新存在于栏目列表
        /// </summary>
        /// <returns></returns>
        public int SetIsView(string id, string IsView)
        {
            Database helper = new Database();
            // IsView is passed as a string but bound as Int32. Only that flag changes, and the
            // return is the affected row count.
            DbParameter[] pras = { 
                                     helper.CreateParameter("@IsView", IsView, DbType.Int32),
                                     helper.CreateParameter("@id", id, DbType.Int32)
                                 };
            int _res = helper.GetRowCount("Update [" + TablePrefix.GetTableName("Tem_Mdb_List") + "] set [IsView]=@IsView where [id]=@id", pras);

            helper.Dispose();
            return _res;
        }

        /// <summary>
        /// 从xml文件转为模型信息
        /// </summary>
        /// <returns></returns>
        public List<Web.Model.Admin.Tem.Mdb> DataTableFileToModel(string FileNameSchema, string FileName)
        {
            List<Web.Model.Admin.Tem.Mdb> mdbList = new List<Web.Model.Admin.Tem.Mdb>();
            global::System.Data.DataTable dt = new global::System.Data.DataTable();
            // The schema must be loaded before the data. Without it, ReadXml on a DataTable has no
            // columns to fill and throws when the XML carries no inline schema.
            dt.ReadXmlSchema(FileNameSchema);
            dt.ReadXml(FileName);
            // An empty data file gives an empty list. Nothing here writes to the database.
            if (dt != null && dt.Rows.Count > 0)
            {
                // Maps lower-cased column names so the checks below ignore case. Two columns that
                // differ only in case would make Add throw ArgumentException.
                global::System.Collections.Generic.Dictionary<string, string> cols = new global::System.Collections.Generic.Dictionary<string, string>();
                foreach (global::System.Data.DataColumn col in dt.Columns)
                {
                    cols.Add(col.ColumnName.ToLower(), col.ColumnName);
                }

                Web.Model.Admin.Tem.Mdb mdb;
                foreach (global::System.Data.DataRow dr in dt.Rows)
                {
                    mdb = new Web.Model.Admin.Tem.Mdb();
                    // Each property is set only when its column exists. A file without, say, an
                    // IsView column leaves that property at the model default instead of throwing.
                    if (cols.ContainsKey("id"))
                    {
                        // The fixed-case names in the indexer still resolve, because DataRow
                        // column lookup ignores case when there is a single match.
                        mdb.Id = dr["ID"].ToString();
                    }
                    if (cols.ContainsKey("title"))
                    {
                        mdb.Title = dr["Title"].ToString();
                    }
                    if (cols.ContainsKey("sqllink"))
                    {
                        mdb.SqlLink = dr["SqlLink"].ToString();
                    }
                    if (cols.ContainsKey("mdbname"))
                    {
                        mdb.Mdbname = dr["MdbName"].ToString();
                    }
                    if (cols.ContainsKey("shortname"))
                    {
                        mdb.Shortname = dr["ShortName"].ToString();
                    }
                    if (cols.ContainsKey("issetup"))
                    {
                        mdb.IsSetup = dr["IsSetup"].ToString();
                    }
                    if (cols.ContainsKey("issys"))
                    {
                        mdb.IsSys = dr["IsSys"].ToString();
                    }
                    if (cols.ContainsKey("isview"))
                    {
                        mdb.IsView = dr["IsView"].ToString();
                    }

                    mdbList.Add(mdb);
                }
            }
            return mdbList;
        }


        /// <summary>
        /// 返回Model列表
        /// </summary>
        /// <param name="dr"></param>
        /// <returns></returns>
        Web.Model.Admin.Tem.Mdb DataRowToModel(DataRow dr)
        {
            // Requires all eight columns. The DataRow indexer throws ArgumentException for a
            // missing one, which is why Read and the list methods select every field. DBNull
            // values become "" through ToString.
            Web.Model.Admin.Tem.Mdb _Model = new Web.Model.Admin.Tem.Mdb();
            _Model.Id = dr["ID"].ToString();
            _Model.Title = dr["Title"].ToString();
            _Model.SqlLink = dr["SqlLink"].ToString();
            _Model.Mdbname = dr["MdbName"].ToString();
            _Model.Shortname = dr["ShortName"].ToString();
            _Model.IsSetup = dr["IsSetup"].ToString();
            _Model.IsSys = dr["IsSys"].ToString();
            _Model.IsView = dr["IsView"].ToString();
            return _Model;
        }

        


        #region 表结构的列表

        /// <summary>
        /// 返回模型列表
        /// </summary>
        /// <param name="PageSize"></param>
        /// <param name="issetup"></param>
        /// <returns></returns>
        public string View(int PageSize, string issetup)
        {
            string strReturn = "";
            // dt and dp are created before the try so the finally block can dispose them even when
            // getrows throws.
            DataTable dt = new DataTable();
            Dividepage dp = new Dividepage();
            try
            {
                int setupValue;
                // A value that does not parse leaves setupValue at 0. Example: "1" gives the
                // filter "[IsSetup]=1", and "abc" or null gives "[IsSetup]=0". Only an integer
                // ever reaches the filter text.
                int.TryParse(issetup, out setupValue);
                dp.PageSize = PageSize;
                dp.TableName = "[" + TablePrefix.GetTableName("Tem_Mdb_List") + "]";
                dp.OrderBy = "order by [id]";
                dp.Index = "[id]";
                dp.Field = "[Id],[Title],[SqlLink],[MdbName],[IsView],[ShortName],[IsSys]";
                dp.Filter = "[IsSetup]=" + setupValue;
                dt = dp.getrows();

                // dp.Page and dp.TotalRow are read after getrows has run and are passed to the
                // JSON builder with the page's rows.
                strReturn = Json.DataTable2Json(dp.Page, dp.TotalRow, dt, null);
            }
            catch (Exception Err)
            {
                // On any error the exception is logged and the method returns "", so callers
                // cannot tell a failure from an empty result.
                Error.WriteError(Err);
            }
            finally
            {
                dt.Dispose();
                dp.Dispose();
            }
            return strReturn;
        }

        #endregion
    }
}
