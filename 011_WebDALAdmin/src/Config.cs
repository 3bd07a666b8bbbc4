/*
 * Reads and writes per-field configuration rows for a module Type and a ClassID, where each row
 * carries a Title and an IsClose flag. Update, Insert and the model-based Delete accept an
 * optional Database. When given one, they run on it and leave disposal to the caller; when given
 * null, they open and dispose their own. The read methods embed parsed integers in the SQL and
 * build models through DataRowToModel. The two list overloads split rows by FieldID sign. CopyAdd
 * clones a class's rows, and the string-based Delete removes closed rows across several classes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Base.Conn;
using Web.Model.Admin;
using System.Data.Common;
using Base.Fun;

namespace Web.DAL.Admin
{
    public class Config
    {
        /// <summary>
        /// 修改操作
        /// </summary>
        public int Update(Web.Model.Admin.Config ConfigModel,Database db)
        {
            // Tracks whether the connection was created here, so that only such a connection is
            // disposed; a caller-supplied db stays open.
            Boolean isNewDatabase=false;
            if (db == null)
            {
                isNewDatabase = true;
                db = new Database();
            }

            #region SQL指令及参数
            DbParameter[] prams ={
                                    db.CreateParameter("@Title",ConfigModel.Title,DbType.String),
                                    db.CreateParameter("@IsClose",ConfigModel.IsClose,DbType.Int32),
                                    db.CreateParameter("@Type",ConfigModel.Type,DbType.Int32),
                                    db.CreateParameter("@ClassID",ConfigModel.ClassID,DbType.Int32),
                                    db.CreateParameter("@FieldID",ConfigModel.FieldID,DbType.Int32)
                                };
            // Only Title and IsClose change; Type, ClassID and FieldID together select the row.
            // The method returns the number from GetRowCount.
            string sql = "update [" + TablePrefix.GetTableName("Category_Config") + "] set [Title]=@Title,[IsClose]=@IsClose where [Type]=@Type and [ClassID]=@ClassID and [FieldID]=@FieldID";
            #endregion

            #region 执行
            int i = db.GetRowCount(sql, prams);
            if (isNewDatabase)
            {
                db.Dispose();
            }
            #endregion

            #region 返回
            return i;
            #endregion
        }


        public void Insert(Web.Model.Admin.Config ConfigModel, Database db)
        {
            // Follows the same connection-ownership rule as Update: a passed-in db is used and
            // left open for the caller.
            Boolean isNewDatabase = false;
            if (db == null)
            {
                isNewDatabase = true;
                db = new Database();
            }

            #region SQL指令及参数          
            DbParameter[] prams ={                    
                                    db.CreateParameter("@Title",ConfigModel.Title,DbType.String),
                                    db.CreateParameter("@Type",ConfigModel.Type,DbType.Int32),
                                    db.CreateParameter("@ClassID",ConfigModel.ClassID,DbType.Int32),
                                    db.CreateParameter("@FieldID",ConfigModel.FieldID,DbType.Int32),
                                    db.CreateParameter("@IsClose",ConfigModel.IsClose,DbType.Int32)
                                 };
            string sql = "insert into [" + TablePrefix.GetTableName("Category_Config") + "] ([Title],[Type],[Classid],[FieldID],[IsClose]) values(@Title,@Type,@Classid,@FieldID,@IsClose)";
            #endregion

            #region 执行
            db.ExeSql(sql, prams);
            if (isNewDatabase)
            {
                db.Dispose();
            }
            #endregion
        }

        public void Delete(Web.Model.Admin.Config ConfigModel, Database db)
        {
            Boolean isNewDatabase = false;
            if (db == null)
            {
                isNewDatabase = true;
                db = new Database();
            }
            #region SQL指令及参数          
            DbParameter[] prams ={                    
                                    db.CreateParameter("@Type",ConfigModel.Type,DbType.Int32),
                                    db.CreateParameter("@ClassID",ConfigModel.ClassID,DbType.Int32),
                                    db.CreateParameter("@FieldID",ConfigModel.FieldID,DbType.Int32)
                                 };
            // Removes the field row for this Type, ClassID and FieldID whatever its IsClose value,
            // unlike the string overload further down, which removes closed rows only.
            string sql = "Delete From [" + TablePrefix.GetTableName("Category_Config") + "] Where [Type]=@Type and [ClassID]=@ClassID and [FieldID]=@FieldID";
            #endregion

            #region 执行
            db.ExeSql(sql, prams);
            if (isNewDatabase)
            {
                db.Dispose();
            }
            #endregion
        }

        /// <summary>
        /// 读取一条配置信息表数据,依据模块ID、类别ID
        /// </summary>
        public Web.Model.Admin.Config Read(Web.Model.Admin.Config ConfigModel)
        {
            Database db = new Database();
            #region SQL指令及参数
            // Type first goes through fun.IsZero and then int.Parse. ClassID and FieldID are
            // parsed directly, so non-numeric text throws FormatException before the query runs.
            string sql = "Select [Title],[Type],[Classid],[FieldID],[IsClose] From [" + TablePrefix.GetTableName("Category_Config") + "] Where [Type]=" + int.Parse(fun.IsZero(ConfigModel.Type).ToString()).ToString() + " and [ClassID]=" + int.Parse(ConfigModel.ClassID).ToString() + " and [FieldID]=" + int.Parse(ConfigModel.FieldID).ToString();
            #endregion

            #region 执行
            DataTable dt = db.GetData(sql);
            db.Dispose();
            // The parameter is reused as the result. It is cleared to null and replaced by a new
            // model only when a row exists, so the passed object is left unchanged and null means
            // no match.
            ConfigModel = null;
            if (dt.Rows.Count > 0)
            {
                ConfigModel = DataRowToModel(dt.Rows[0]);
            }
            dt.Dispose();
            #endregion

            #region 返回
            return ConfigModel;
            #endregion
        }


        /// <summary>
        /// 依据模块分类ID读取配置信息表的数据列表（父级各栏目为-1）
        /// </summary>
        /// <param name="Type">模块类型ID</param>
        /// <param name="ClassId">栏目或专题ID</param>
        /// <returns></returns>
        public List<Web.Model.Admin.Config> ReadList(string Type, string ClassId)
        {
            Database db = new Database();
            #region SQL指令及参数
            // FieldID<=0 selects the class-level rows, the counterpart of the FieldID>0 filter in
            // the next overload.
            string sqlStr = "Select [Title],[Type],[Classid],[FieldID],[IsClose] From [" + TablePrefix.GetTableName("Category_Config") + "] Where [Type]=" + int.Parse(fun.IsZero(Type).ToString()).ToString() + " and [ClassID]=" + int.Parse(ClassId).ToString() + " and [FieldID]<=0";
            #endregion

            #region 执行
            DataTable dt = db.GetData(sqlStr);
            db.Dispose();
            List<Web.Model.Admin.Config> chModel = new List<Web.Model.Admin.Config>();
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    chModel.Add(DataRowToModel(dr));
                }
            }
            dt.Dispose();
            #endregion

            #region 返回
            return chModel;
            #endregion
        }

        /// <summary>
        /// Lists a class's field rows that have the given IsClose value as FieldID and Title pairs.
        /// IsClose is parsed, so "0" selects rows stored with 0 and non-numeric text throws.
        /// </summary>
        public List<Web.Model.Admin.Content.Model_Name> ReadList(string Type, string ClassID, string IsClose)
        {
            #region SQL
            Database db = new Database();
            string sql = "Select [FieldID],[Title] From [" + TablePrefix.GetTableName("Category_Config") + "] Where [Type]=" + int.Parse(fun.IsZero(Type).ToString()).ToString() + " and [ClassID]=" + int.Parse(ClassID).ToString() + " and [IsClose]=" + int.Parse(IsClose).ToString() + " and [FieldID]>0";
            DataTable dt = db.GetData(sql);
            db.Dispose();
            #endregion


            #region 对象化
            List<Web.Model.Admin.Content.Model_Name> modelList = new List<Web.Model.Admin.Content.Model_Name>();
            foreach (DataRow dr in dt.Rows)
            {
                Web.Model.Admin.Content.Model_Name model = new Web.Model.Admin.Content.Model_Name();
                model.FieldID = dr["FieldID"].ToString();
                model.Title = dr["Title"].ToString();
                modelList.Add(model);
            }
            dt.Dispose();
            #endregion


            #region 返回
            return modelList;
            #endregion
        }

        /// <summary>
        /// 复制添加标题配置数据
        /// </summary>
        public void CopyAdd(string SourceClassID, string TargetClassID, string Type)
        {
            #region SQL
            Database db = new Database();
            DbParameter[] prams ={
                                    db.CreateParameter("@TargetClassID",TargetClassID,DbType.Int32),
                                    db.CreateParameter("@SourceClassID",SourceClassID,DbType.Int32),
                                    db.CreateParameter("@Type",Type,DbType.Int32)
                                 };
            // INSERT ... SELECT copies each source row for this Type, keeping FieldID, IsClose and
            // Title and substituting TargetClassID. The statement does not check the target for
            // existing rows, so running it twice inserts the rows twice. A source with no rows
            // inserts nothing.
            string sql = "INSERT INTO [" + TablePrefix.GetTableName("Category_Config") + "]([FieldID],[IsClose],[Title],[Type],[ClassID]) SELECT [FieldID],[IsClose],[Title],[Type],@TargetClassID FROM [" + TablePrefix.GetTableName("Category_Config") + "] Where [Classid]=@SourceClassID and [Type]=@Type";
            #endregion

            #region 执行
            db.ExeSql(sql, prams);
            db.Dispose();
            #endregion
        }

        /// <summary>
        /// 删除已关闭的标题配置数据
        /// </summary>
        public void Delete(string Type, string ClassID, string FieldID)
        {
            #region SQL
            Database db = new Database();
            DbParameter[] prams ={
                                    db.CreateParameter("@Type",Type,DbType.Int32),
                                    db.CreateParameter("@FieldID",FieldID,DbType.Int32)
                                 };
            // ClassID may be a comma list. With "5,8", the closed row for FieldID in classes 5 and
            // 8 is removed, while rows with IsClose other than 1 are kept. ToIdList throws on
            // empty or non-numeric pieces before anything is deleted.
            string sql = "DELETE FROM [" + TablePrefix.GetTableName("Category_Config") + "] WHERE [Type]=@Type AND [ClassID] IN (" + ToIdList(ClassID) + ") AND [FieldID]=@FieldID AND [IsClose]=1";
            #endregion

            #region 执行
            db.ExeSql(sql, prams);
            db.Dispose();
            #endregion
        }

        /// <summary>
        /// 数据行转对象
        /// </summary>
        private Web.Model.Admin.Config DataRowToModel(DataRow dr)
        {
            #region 返回
            // Every row passed in must carry all five selected columns. Values become strings, and
            // NULLs become empty strings.
            Web.Model.Admin.Config chModel = new Web.Model.Admin.Config();
            chModel.Title = dr["Title"].ToString();
            chModel.Type = dr["Type"].ToString();
            chModel.ClassID = dr["Classid"].ToString();
            chModel.FieldID = dr["FieldID"].ToString();
            chModel.IsClose = dr["IsClose"].ToString();

            return chModel;
            #endregion
        }

        /// <summary>
        /// Turns " 5, 8" into "5,8" by parsing each trimmed piece, so the IN list holds only
        /// integers.
        /// </summary>
        private static string ToIdList(string ids)
        {
            List<string> list = new List<string>();
            foreach (string id in ids.Split(','))
            {
                list.Add(int.Parse(id.Trim()).ToString());
            }
            return string.Join(",", list.ToArray());
        }
    }
}
