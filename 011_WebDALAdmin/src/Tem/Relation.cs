/*
 * Reads and writes the Tem_Mdb_Relation table, where each row links a model and one of its fields
 * (MdbId, MdbWordId) to a related model and field (RelationId, RelationWordId). Each method opens
 * its own Database, builds a SQL string with the table name resolved through TablePrefix, runs it
 * and disposes the connection, so calls share no state. Rows read back become Relation models
 * through DataRowToModel. IsBeing acts as a mark: SetIsBeing marks all of a model's rows, Insert
 * and Update clear the mark, and DeleteIsBeingTrue removes rows still marked, so marking,
 * re-saving the kept links, then purging drops the rest.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Data.SqlClient;
using Base.Conn;

using Web.Model.Admin.Tem;
namespace Web.DAL.Admin.Tem
{
	public class Relation
	{

		#region 基本方法

		/// <summary>
		/// 删除指定模型对应的数据
		/// </summary>
		public int Delete_MdbID_FieldID(string MdbID, string FieldID)
		{
			// Parsing both ids first means non-numeric input throws a FormatException before any
			// connection is opened.
			long mdbIdNum = long.Parse(MdbID);
			long fieldIdNum = long.Parse(FieldID);
			Base.Conn.Database MyConn = new Database();
            // Both directions are matched: MdbID "3" and FieldID "7" delete rows with MdbId=3 and
            // MdbWordId=7 as well as rows with RelationId=3 and RelationWordId=7, and the number
            // of deleted rows is returned.
            int Result = MyConn.GetRowCount("DELETE FROM [" + TablePrefix.GetTableName("Tem_Mdb_Relation") + "] WHERE ([MdbId]="
                + mdbIdNum + " and [MdbWordId]=" + fieldIdNum + ") or ([RelationId]=" + mdbIdNum + " and [RelationWordId]=" + fieldIdNum + ")");
			MyConn.Dispose();
			return Result;
		}

		/// <summary>
		/// 判断是否已经存在
		/// </summary>
        public int Exit(Web.Model.Admin.Tem.Relation ReModel)
        {
            Database MyConn = new Database();
            // All four key columns must match, so 0 means this exact link is absent; the reversed
            // pair (related side as source) is not counted. Values are placed unquoted, so they
            // must be numeric text.
            int Num = int.Parse(MyConn.GetValue("SELECT Count([Id]) FROM [" + TablePrefix.GetTableName("Tem_Mdb_Relation") + "] Where [MdbID]=" + ReModel.Mdbid + " and [RelationId]=" + ReModel.Relationid + " and [MdbWordId]=" + ReModel.MdbWordid + " and [RelationWordId]=" + ReModel.RelationWordid + "").ToString());

            MyConn.Dispose();
            return Num;
        }
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public Web.Model.Admin.Tem.Relation Insert(Web.Model.Admin.Tem.Relation ReModel)
		{
			#region 创建连接对象
			Database MyConn = new Database();
            // IsBeing is always written as 0 so a new row starts unmarked; the id from GetNewID is
            // stored on the passed model, and that same instance is returned.
            ReModel.Id = MyConn.GetNewID("INSERT INTO [" + TablePrefix.GetTableName("Tem_Mdb_Relation") + "]([MdbId],[RelationId],[MdbWordId],[RelationWordId],[IsBeing],[IsJoin])VALUES(" + ReModel.Mdbid + "," + ReModel.Relationid + "," + ReModel.MdbWordid + "," + ReModel.RelationWordid + ",0," + ReModel.IsJoin + ")").ToString();
			MyConn.Dispose();
			#endregion
            return ReModel;

		}

		/// <summary>
		/// 更新一条数据
		/// </summary>
        public int Update(Web.Model.Admin.Tem.Relation ReModel)
		{
			#region 创建连接对象
			Database MyConn = new Database();
			#endregion
			#region 拼接SQL语句
            // The placeholders are not in column order: {4} is Id and {5} is IsJoin, matching the
            // argument order on the next line. IsBeing is reset to 0, so an updated row survives
            // DeleteIsBeingTrue.
            string strSql = "UPDATE [" + TablePrefix.GetTableName("Tem_Mdb_Relation") + "] SET [IsBeing]=0, [MdbId] = {0},[RelationId] = {1},[MdbWordId] = {2},[RelationWordId] = {3},[IsJoin]={5} WHERE [id]={4}";
            strSql = string.Format(strSql, ReModel.Mdbid, ReModel.Relationid, ReModel.MdbWordid, ReModel.RelationWordid, ReModel.Id, ReModel.IsJoin);
			#endregion
            int Result = MyConn.GetRowCount(strSql);
			MyConn.Dispose();
			return Result;
		}



		#endregion

		#region 扩展方法
        /// <summary>
        /// 设置标识
        /// </summary>
        public void SetIsBeing(string mdbid, string IsBeing)
        {
            Database MyConn = new Database();
            // Only rows where the model is on the source side (mdbid) are marked; rows where it
            // appears as RelationId keep their flag.
            MyConn.ExeSql(string.Format("Update [" + TablePrefix.GetTableName("Tem_Mdb_Relation") + "] set [IsBeing]=" + IsBeing + " where [mdbid]={0}", mdbid));
            MyConn.Dispose();
        }

        /// <summary>
        /// 删除带标识的数据
        /// </summary>
        public void DeleteIsBeingTrue(string mdbid)
        {
            Database MyConn = new Database();
            // Deletes rows of this model whose IsBeing is nonzero; rows saved through Insert or
            // Update since the last SetIsBeing have 0 and are kept.
            MyConn.ExeSql(string.Format("Delete From [" + TablePrefix.GetTableName("Tem_Mdb_Relation") + "] where [IsBeing]<>0 and [Mdbid]={0}", mdbid));
            MyConn.Dispose();
        }

        /// <summary>
        /// Because mdbid is placed inside IN (...), a comma-separated list such as "3,5" removes
        /// every relation in which any of those models is on either side.
        /// </summary>
        public void DeleteMdbID(string mdbid)
        {
            Database MyConn = new Database();
            MyConn.ExeSql(string.Format("Delete From [" + TablePrefix.GetTableName("Tem_Mdb_Relation") + "] Where [MdbId] in ({0}) or [RelationId] in ({0})", mdbid));
            MyConn.Dispose();
        }

        /// <summary>
        /// 获取指定表的取消表示符为等于TRUE的表示
        /// </summary>
        public string ReadIsBeingTrueValue(string mdbid)
        {
            Database MyConn = new Database();
            // Reads Tem_Mdb_Word, not the relation table, and returns the id of one marked word of
            // the model; with no ORDER BY, which matching row comes back is not fixed.
            string Value = MyConn.GetValue(string.Format("select top 1 [id] From [" + TablePrefix.GetTableName("Tem_Mdb_Word") + "] where [Mdbid]={0} and [IsBeing]<>0", mdbid)).ToString();
            MyConn.Dispose();
            return Value;
        }

		/// <summary>
        /// 根据像导表得到对应的相关模型集合
		/// </summary>
        public List<Web.Model.Admin.Tem.Relation> ReadList(string mdbid)
        {
            Database MyConn = new Database();
            // Only rows where the model is the source side are returned, unlike
            // ReadListAll(string), which also includes rows where it is the related model.
            DataTable Dt = MyConn.GetData(string.Format("select [ID],[MdbId],[RelationId],[MdbWordId],[RelationWordId],[IsJoin] From [" + TablePrefix.GetTableName("Tem_Mdb_Relation") + "] where [mdbid]={0}", mdbid));
            MyConn.Dispose();
            List<Web.Model.Admin.Tem.Relation> mymodel = new List<Web.Model.Admin.Tem.Relation>();
            foreach (DataRow dr in Dt.Rows)
            {
                mymodel.Add(DataRowToModel(dr));
            }
            return mymodel;
		}
        /// <summary>
        /// Matches the model on either side; the caller owns and disposes the returned table.
        /// </summary>
        public DataTable ReadListAll_DataTable(string MdbId)
        {
            Database MyConn = new Database();
            DataTable myDt = MyConn.GetData("SELECT [Id],[MdbId],[RelationId],[MdbWordId],[RelationWordId],[IsJoin] FROM [" + TablePrefix.GetTableName("Tem_Mdb_Relation") + "] Where [MdbId]=" + MdbId + " or [RelationId]=" + MdbId + "");
            MyConn.Dispose();
            return myDt;
        }
        public List<Web.Model.Admin.Tem.Relation> ReadListAll(string MdbId)
        {
            // Maps the either-side rows through DataRowToModel and disposes the table once the
            // list is built.
            DataTable Dt = ReadListAll_DataTable(MdbId);

            List<Web.Model.Admin.Tem.Relation> myModel = new List<Web.Model.Admin.Tem.Relation>();
            foreach (DataRow dr in Dt.Rows)
            {
                myModel.Add(DataRowToModel(dr));
            }
            Dt.Dispose();
            return myModel;
        }

        /// <summary>
        /// 获取表中的所有数据
        /// </summary>
        /// <returns></returns>
        public List<Web.Model.Admin.Tem.Relation> ReadListAll()
        {
            Database MyConn = new Database();
            // No WHERE clause, so every relation row is loaded into memory at once.
            DataTable Dt = MyConn.GetData("SELECT [Id],[MdbId],[RelationId],[MdbWordId],[RelationWordId],[IsJoin] FROM [" + TablePrefix.GetTableName("Tem_Mdb_Relation") + "]");
            MyConn.Dispose();
            List<Web.Model.Admin.Tem.Relation> myModel = new List<Web.Model.Admin.Tem.Relation>();
            foreach (DataRow dr in Dt.Rows)
            {
                myModel.Add(DataRowToModel(dr));
            }
            Dt.Dispose();
            return myModel;
        }

        /// <summary>
        /// 获取指定表关联表的模型名称和字段名称
        /// </summary>
        public List<Web.Model.Admin.Tem.RelationMdb> ReadRelationListNameWord(string mdbid)
        {
            Database MyConn = new Database();
            // The left join keeps relation rows whose RelationId has no Tem_Mdb_List entry; their
            // MdbName and SqlLink become empty strings, since DBNull converts to an empty string.
            DataTable Dt = MyConn.GetData(string.Format("select b.[MdbName],a.[MdbWordId],a.[RelationWordId],b.[SqlLink] From [" + TablePrefix.GetTableName("Tem_Mdb_Relation") + "] as a left join [" + TablePrefix.GetTableName("Tem_Mdb_List") + "] as b on (a.[RelationId]=b.[id]) where a.[mdbid]={0}", mdbid));
            MyConn.Dispose();
            List<RelationMdb> Relist = new List<RelationMdb>();
            foreach (DataRow dr in Dt.Rows)
            {
                RelationMdb re = new RelationMdb();
                re.MdbName = dr["MdbName"].ToString();
                re.MdbWordID = dr["MdbWordId"].ToString();
                re.RelationWordId = dr["RelationWordId"].ToString();
                re.SqlLink = dr["SqlLink"].ToString();
                Relist.Add(re);
            }
            Dt.Dispose();
            return Relist;
        }

        /// <summary>
        /// 通过表结构（schema）和表的数据文件名称（xml）转化为主表Model
        /// </summary>
        public List<Web.Model.Admin.Tem.Relation> ReadTableFileNameToModel(string FileNameSchema, string FileName)
        {
            List<Web.Model.Admin.Tem.Relation> myList = new List<Web.Model.Admin.Tem.Relation>();
            DataTable dt = new DataTable();

            // The schema is read first so the columns and their types exist before ReadXml loads
            // rows into them; a missing or unreadable file throws here.
            dt.ReadXmlSchema(FileNameSchema);
            dt.ReadXml(FileName);
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    //获取数据表的字段
                    Dictionary<string, string> Dic = new Dictionary<string, string>();
                    foreach (DataColumn dr in dt.Columns)
                    {
                        // Keys are lower-cased so the column checks below do not depend on the
                        // case used in the XML file.
                        Dic.Add(dr.ColumnName.ToLower(), dr.ColumnName);
                    }

                    foreach (DataRow dr in dt.Rows)
                    {
                        Web.Model.Admin.Tem.Relation myMdel = new Web.Model.Admin.Tem.Relation();

                        // Each field is set only when its column exists, so a file lacking a
                        // column leaves that property unset instead of throwing; the indexer also
                        // finds a column such as "Id" through its case-insensitive fallback.
                        if (Dic.ContainsKey("id")) { myMdel.Id = dr["ID"].ToString(); }
                        if (Dic.ContainsKey("mdbid")) { myMdel.Mdbid = dr["MdbId"].ToString(); }
                        if (Dic.ContainsKey("relationid")) { myMdel.Relationid = dr["RelationId"].ToString(); }
                        if (Dic.ContainsKey("mdbwordid")) { myMdel.MdbWordid = dr["MdbWordId"].ToString(); }
                        if (Dic.ContainsKey("relationwordid")) { myMdel.RelationWordid = dr["RelationWordId"].ToString(); }
                        if (Dic.ContainsKey("isjoin")) { myMdel.IsJoin = dr["IsJoin"].ToString(); }
                        myList.Add(myMdel);
                    }
                }
            }

            dt.Dispose();
            return myList;
        }

		#endregion

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Web.Model.Admin.Tem.Relation DataRowToModel(DataRow dr)
		{
            Web.Model.Admin.Tem.Relation mymodel = new Web.Model.Admin.Tem.Relation();

			// All six columns must be present or the indexer throws; every value is stored as a
			// string, with DBNull becoming an empty string.
			mymodel.Id = dr["ID"].ToString();
			mymodel.Mdbid = dr["MdbId"].ToString();
			mymodel.Relationid = dr["RelationId"].ToString();
			mymodel.MdbWordid = dr["MdbWordId"].ToString();
			mymodel.RelationWordid = dr["RelationWordId"].ToString();
            mymodel.IsJoin = dr["IsJoin"].ToString();
			return mymodel;
		}

	}
}
