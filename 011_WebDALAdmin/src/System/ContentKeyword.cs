/*
 * Stores and queries in-content link keywords. Each row holds a Title, Url, Target, ReplaceCount,
 * IsClose flag, OrderID and Type, plus an IsSys flag with a Num counter. The table name is
 * resolved once in the constructor and reused by every method. Most methods open their own
 * Database for one statement and then dispose it. SetAddNum and SetDeleteNum raise and lower Num,
 * and DeleteSysNumZero removes IsSys rows whose Num has reached zero or below. ReadListNotClose
 * reads IsClose 1 rows through a cache, and DataRowToModel parses the numeric columns to int.
 */
using System;
using System.Data.Common;
using System.Data;
using Web.Model.Admin.System;
using Base.Page;
using Base.Conn;
using Base.Cache;
using Base.Fun;
using System.Collections.Generic;

namespace Web.DAL.Admin.System
{
    /// <summary>
    /// 内链数据处理类
    /// </summary>
    public class ContentKeyword
    {
        /// <summary>
        /// 数据表名
        /// </summary>
        String TableName = "";//内链表名
        /// <summary>
        /// 构造函数
        /// </summary>
        public ContentKeyword()
        {
            // The table name is resolved once per instance here, so all the SQL below uses the
            // same table.
            TableName = TablePrefix.GetTableName("System_ContentKeyword");
        }
        /// <summary>
        /// 判断一个标题是否已经存在
        /// </summary>
        public string ExistTitle(string Title, string ID)
        {
            Database conn = new Database();
            // This looks for a different row with the same Title, excluding the row with ID, so an
            // edit can keep its own title. The ID found is returned as text.
            string RowID = conn.GetValue("Select [ID] From [" + TableName + "] Where [Title]=@Title and [ID]<>@ID",
                conn.CreateParameter("@Title", Title, DbType.String),
                conn.CreateParameter("@ID", ID, DbType.Int32)).ToString();
            conn.Dispose();
            return RowID;
        }
        /// <summary>
        /// 判断一个标题是否已经存在
        /// </summary>
        public string ExistTitle(string Title)
        {
            Database conn = new Database();
            // This is the same check over all rows, for a keyword that has no ID yet.
            string RowID = conn.GetValue("Select [ID] From [" + TableName + "] Where [Title]=@Title",
                conn.CreateParameter("@Title", Title, DbType.String)).ToString();
            conn.Dispose();
            return RowID;
        }

        /// <summary>
        /// 新增内链
        /// </summary>
        public Model.Admin.System.ContentKeyword Insert(Model.Admin.System.ContentKeyword CKModel)
        {
            Database conn = new Database();
            // IsSys and Num are written here but are left out of Update, so after insertion they
            // change only through SetAddNum and SetDeleteNum.
            DbParameter[] parameters ={
					conn.CreateParameter("@Title",CKModel.Title,DbType.String),
					conn.CreateParameter("@Url",CKModel.Url,DbType.String),
					conn.CreateParameter("@Target",CKModel.Target,DbType.String),
					conn.CreateParameter("@ReplaceCount",CKModel.ReplaceCount,DbType.String),
					conn.CreateParameter("@IsClose",CKModel.IsClose,DbType.Int32),
                    conn.CreateParameter("@IsSys",CKModel.IsSys,DbType.Int32),
                    conn.CreateParameter("@Num",CKModel.Num,DbType.Int32),
                    conn.CreateParameter("@OrderID",CKModel.OrderID,DbType.Int32),
					conn.CreateParameter("@Type",CKModel.Type,DbType.Int32)};
            string strSql = "INSERT INTO [" + TableName + "] ([Title],[Url],[Target],[ReplaceCount],[IsClose],[IsSys],[Num],[OrderID],[Type])VALUES (@Title,@Url,@Target,@ReplaceCount,@IsClose,@IsSys,@Num,@OrderID,@Type)";
            // The new ID is stored back on the same model, which is then returned.
            CKModel.ID = conn.GetNewID(strSql, parameters).ToString();
            conn.Dispose();
            return CKModel;
        }
        /// <summary>
        /// 更新内链
        /// </summary>
        public int Update(Model.Admin.System.ContentKeyword CKModel)
        {
            Database conn = new Database();
            DbParameter[] parameters ={
					conn.CreateParameter("@Title",CKModel.Title,DbType.String),
					conn.CreateParameter("@Url",CKModel.Url,DbType.String),
					conn.CreateParameter("@Target",CKModel.Target,DbType.String),
					conn.CreateParameter("@ReplaceCount",CKModel.ReplaceCount,DbType.String),
					conn.CreateParameter("@IsClose",CKModel.IsClose,DbType.Int32),
                    conn.CreateParameter("@OrderID",CKModel.OrderID,DbType.Int32),
					conn.CreateParameter("@Type",CKModel.Type,DbType.Int32),
                    conn.CreateParameter("@ID",CKModel.ID,DbType.Int32),
			};
            string strSql = "UPDATE [" + TableName + "] SET [Title] = @Title,[Url] = @Url,[Target] = @Target,[ReplaceCount] = @ReplaceCount,[IsClose] = @IsClose,[OrderID] = @OrderID,[Type] = @Type WHERE [ID]=@ID";
            // The result is the affected row count, 0 when no row has the ID.
            int r = conn.GetRowCount(strSql, parameters);
            conn.Dispose();
            return r;
        }
        /// <summary>
        /// 删除一条内链
        /// </summary>
        public int Delete(string IDs)
        {
            // An empty or null list returns 0 without touching the database.
            if (string.IsNullOrEmpty(IDs)) { return 0; }
            // IDs is a comma-separated list such as "3, 8,12". Each item is trimmed and bound as
            // its own parameter, which gives WHERE [id] in (@ID0,@ID1,@ID2).
            string[] idList = IDs.Split(',');
            string[] names = new string[idList.Length];
            Database conn = new Database();
            DbParameter[] parameters = new DbParameter[idList.Length];
            for (int i = 0; i < idList.Length; i++)
            {
                names[i] = "@ID" + i;
                parameters[i] = conn.CreateParameter(names[i], idList[i].Trim(), DbType.Int32);
            }
            int rowcount = conn.GetRowCount("DELETE FROM [" + TableName + "] WHERE [id] in (" + string.Join(",", names) + ")", parameters);
            conn.Dispose();
            return rowcount;
        }
        /// <summary>
        /// 按URL删除一条内链
        /// </summary>
        public int DeleteUrl(string Url)
        {
            Database conn = new Database();
            int rowcount = conn.GetRowCount("DELETE FROM [" + TableName + "] WHERE [Url]=@Url",
                conn.CreateParameter("@Url", Url, DbType.String));
            conn.Dispose();
            return rowcount;
        }
        /// <summary>
        /// 设置内链开关按URL
        /// </summary>
        public int UpdateIsClose(string Url, string IsClose)
        {
            Database conn = new Database();
            // IsClose is bound twice: once to set the value, and once as @IsCloseFor to skip rows
            // that already hold it. The count therefore covers only rows actually switched. For
            // example, with three rows for one Url and one already at 1, setting 1 returns 2.
            int rowcount = conn.GetRowCount("UPDATE [" + TableName + "] SET [IsClose] = @IsClose WHERE [Url]=@Url and [IsClose]<>@IsCloseFor",
                conn.CreateParameter("@IsClose", IsClose, DbType.Int32),
                conn.CreateParameter("@Url", Url, DbType.String),
                conn.CreateParameter("@IsCloseFor", IsClose, DbType.Int32));
            conn.Dispose();
            return rowcount;
        }
        /// <summary>
        /// 设置内链顺序
        /// </summary>
        public int SetOrder(string OrderID, string ID)
        {
            Database conn = new Database();
            // Only OrderID changes; ReadListNotClose sorts on OrderID, highest first.
            int rowcount = conn.GetRowCount("UPDATE [" + TableName + "] SET [OrderID] = @OrderID WHERE [ID]=@ID",
                conn.CreateParameter("@OrderID", OrderID, DbType.Int32),
                conn.CreateParameter("@ID", ID, DbType.Int32));
            conn.Dispose();
            return rowcount;
        }
        /// <summary>
        /// 设置内链加1
        /// </summary>
        public int SetAddNum(string IsSys, string IsClose, string ID)
        {
            Database conn = new Database();
            // One statement sets IsSys and IsClose and adds one to Num. Each of the three values
            // passes through fun.IsZero before it is bound.
            int rowcount = conn.GetRowCount("UPDATE [" + TableName + "] SET [IsSys] = @IsSys,[IsClose]=@IsClose,[Num]=[Num]+1 Where [ID]=@ID",
                conn.CreateParameter("IsSys", Base.Fun.fun.IsZero(IsSys), DbType.Int32),
                conn.CreateParameter("IsClose", Base.Fun.fun.IsZero(IsClose), DbType.Int32),
                conn.CreateParameter("ID", Base.Fun.fun.IsZero(ID), DbType.Int32));
            conn.Dispose();
            return rowcount;
        }
        /// <summary>
        /// 设置内链减1
        /// </summary>
        public int SetDeleteNum(string ID)
        {
            Database conn = new Database();
            // Num is lowered by one with no lower bound. DeleteSysNumZero removes IsSys rows once
            // Num is 0 or less.
            int rowcount = conn.GetRowCount("UPDATE [" + TableName + "] SET [Num]=[Num]-1 Where [ID]=@ID",
                conn.CreateParameter("ID", ID, DbType.Int32));
            conn.Dispose();
            return rowcount;
        }
        /// <summary>
        /// 删除系统自动导入0数量内链
        /// </summary>
        public void DeleteSysNumZero()
        {
            Database conn = new Database();
            // Only rows with IsSys 1 are removed; rows with IsSys 0 stay even when Num is 0.
            conn.ExeSql("Delete From [" + TableName + "] Where [IsSys]=1 and [Num]<=0");
            conn.Dispose();
        }
        /// <summary>
        /// 按ID查询读取一条内链
        /// </summary>
        public Model.Admin.System.ContentKeyword Read(string ID)
        {
            // CKModel stays null when no row has the ID, so callers have to check for null.
            Web.Model.Admin.System.ContentKeyword CKModel = null;
            Database conn = new Database();
            DataTable dtSData = conn.GetData("SELECT [ID],[Title],[Url],[Target],[ReplaceCount],[IsClose],[OrderID],[Type],[IsSys],[Num] FROM [" + TableName + "] Where [ID]=@ID",
                conn.CreateParameter("@ID", ID, DbType.Int32));
            conn.Dispose();
            if (dtSData.Rows.Count > 0)
            {
                CKModel = DataRowToModel(dtSData.Rows[0]);
            }
            dtSData.Dispose();
            return CKModel;
        }
        /// <summary>
        /// 设置内链开关按ID
        /// </summary>
        public int SetClose(string IsClose, string ID)
        {
            Database conn = new Database();
            // This is the per-ID form of UpdateIsClose. Unlike that method, it also updates a row
            // whose IsClose already has the value.
            int rowcount = conn.GetRowCount("UPDATE [" + TableName + "] SET [IsClose] = @IsClose WHERE [ID]=@ID",
                conn.CreateParameter("@IsClose", IsClose, DbType.Int32),
                conn.CreateParameter("@ID", ID, DbType.Int32));
            conn.Dispose();
            return rowcount;
        }
        /// <summary>
        /// 查询获取最新内链开关开的内链
        /// </summary>
        public List<Web.Model.Admin.System.ContentKeyword> ReadListNotClose(int CacheTime)
        {
            List<Web.Model.Admin.System.ContentKeyword> models = new List<Web.Model.Admin.System.ContentKeyword>();
            Cache Cache = new Cache();
            // Rows come through Cache.getrows under the fixed key ArtiContentKeyWords with
            // CacheTime, not straight from Database. Only IsClose 1 rows are read, ordered by
            // highest OrderID and then highest ID.
            DataTable dtInfo = Cache.getrows("ArtiContentKeyWords", "Select [ID],[Title],[Url],[Target],[ReplaceCount],[Type],[IsClose],[OrderID],[IsSys],[Num] From [" + TableName + "] Where [IsClose]=1 Order By [OrderID] desc,[ID] desc", CacheTime);
            Cache.Dispose();
            foreach (DataRow dr in dtInfo.Rows)
            {
                models.Add(DataRowToModel(dr));
            }
            dtInfo.Dispose();
            return models;
        }
        /// <summary>
        /// 载入一行内链数据到模型
        /// </summary>
        private Web.Model.Admin.System.ContentKeyword DataRowToModel(DataRow dr)
        {
            Web.Model.Admin.System.ContentKeyword CKModel = new Web.Model.Admin.System.ContentKeyword();
            CKModel.ID = dr["ID"].ToString();
            CKModel.Title = dr["Title"].ToString();
            CKModel.Url = dr["Url"].ToString();
            // Each numeric column goes through fun.IsZero and then int.Parse, while ID, Title and
            // Url stay as text.
            CKModel.Target = int.Parse(fun.IsZero(dr["Target"].ToString()));
            CKModel.ReplaceCount = int.Parse(fun.IsZero(dr["ReplaceCount"].ToString()));
            CKModel.IsClose = int.Parse(fun.IsZero(dr["IsClose"].ToString()));
            CKModel.OrderID = int.Parse(fun.IsZero(dr["OrderID"].ToString()));
            CKModel.Type = int.Parse(fun.IsZero(dr["Type"].ToString()));
            CKModel.IsSys = int.Parse(fun.IsZero(dr["IsSys"].ToString()));
            CKModel.Num = int.Parse(fun.IsZero(dr["Num"].ToString()));
            return CKModel;
        }
    }
}
