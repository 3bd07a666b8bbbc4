/*
 * Keeps per-class field titles: each row pairs a FieldID with a Title for one ClassID under a Type
 * of 0 (class) or 1 (topic). Copy, Delete and Insert change rows through typed parameters.
 * ReadList reads through Cache under a key built from Type and ClassID and turns each row into a
 * model with DataRowToModel. None of the write methods touches that cache key.
 */
using System;
using Base.Conn;
using System.Data;
using Base.Cache;
using Web.Model.Admin.Content;
using System.Collections.Generic;
using Web.DAL.Admin;
using Base.Fun;
using System.Data.Common;
using System.Globalization;
using Base.DataBase;
namespace Web.DAL.Admin.Content
{
    public class Model_Name
    {
        #region "修改模型分类名称"
        /// <summary>
        /// 复制栏目的参数名称
        /// </summary>
        /// <param name="SourceClassID">原栏目ID</param>
        /// <param name="TargetClassID">目标栏目ID</param>
        /// <param name="Type">0:栏目；1:专题</param>
        /// <returns></returns>
        public int Copy(string SourceClassID, string TargetClassID,string Type)
        {
            Database data=new Database();
            // Parameters follow their order of appearance in the statement: @TargetClassID in the
            // SELECT list, then @SourceClassID and @Type in the WHERE clause.
            DbParameter[] para ={
                                  data.CreateParameter("@TargetClassID", TargetClassID, DbType.Int32),
                                  data.CreateParameter("@SourceClassID", SourceClassID, DbType.Int32),
                                  data.CreateParameter("@Type", Type, DbType.Int32)
                              };
            // One INSERT ... SELECT copies every FieldID and Title of the source class to the
            // target. Rows already present for the target are kept, so running it twice for the
            // same pair adds each source row twice.
            int i=data.GetRowCount("INSERT INTO ["+TablePrefix.GetTableName("Content_Model_Name")+"]"
                                     +"([FieldID],[Type],[Title],[ClassID])"
                                    + "SELECT [FieldID],[Type],[Title],@TargetClassID FROM [" + TablePrefix.GetTableName("Content_Model_Name") + "] Where [Classid]=@SourceClassID and [Type]=@Type", para);
            data.Dispose();
            return i;
        }

        /// <summary>
        /// 删除栏目的参数名称
        /// </summary>
        /// <param name="ClassID">栏目ID</param>
        /// <param name="Type">0:栏目；1:专题</param>
        /// <returns></returns>
        public int Delete(string Type,string ClassID)
        {
            // The argument order is Type first, then ClassID, unlike Copy and ReadList; every
            // title row of that class and Type is removed.
            Database data = new Database();
            DbParameter[] para ={
                                  data.CreateParameter("@ClassID", ClassID, DbType.Int32),
                                  data.CreateParameter("@Type", Type, DbType.Int32)
                              };
            int i= data.GetRowCount("Delete From [" + TablePrefix.GetTableName("Content_Model_Name") + "] Where [Classid]=@ClassID and [Type]=@Type", para);
            data.Dispose();
            return i;
        }

        /// <summary>
        /// 插入栏目新的参数名称
        /// </summary>
        /// <param name="NameModel">模型</param>
        /// <returns></returns>
        public int Insert(Web.Model.Admin.Content.Model_Name NameModel)
        {
            Database data = new Database();
            List<DbParameter> paras = new List<DbParameter>();
            paras.Add(data.CreateParameter("@FieldID", NameModel.FieldID, DbType.Int32));
            paras.Add(data.CreateParameter("@Type", NameModel.Type, DbType.Int32));
            paras.Add(data.CreateParameter("@Title", NameModel.Title, DbType.String));
            paras.Add(data.CreateParameter("@ClassID", NameModel.ClassID, DbType.Int32));
            // GetRowCount_List takes the parameters as a List rather than an array, and the count
            // it returns is passed back.
            int i =data.GetRowCount_List("INSERT INTO [" + TablePrefix.GetTableName("Content_Model_Name") + "]([FieldID],[Type],[Title],[ClassID])VALUES(@FieldID,@Type,@Title,@ClassID)", paras);
            data.Dispose();
            return i;
        }
        #endregion

        #region "读取模型分类名称"
        /// <summary>
        /// 读取模型栏目的参数名称
        /// </summary>
        /// <param name="ClassID">栏目ID</param>
        /// <param name="Type">0:栏目；1:专题</param>
        /// <param name="CacheTime">缓存时间</param>
        /// <returns></returns>
        public List<Web.Model.Admin.Content.Model_Name> ReadList(string ClassID,string Type,int CacheTime)
        {
            DataTable dt=new DataTable();
            Cache ch = new Cache();
            // The key uses the raw strings while the SQL uses IntText, so "05" and "5" read the
            // same rows under two cache entries.
            string keyname="Content_Model_Name_"+Type+"_"+ClassID;
            // IntText runs while this argument is built, so a non-integer ClassID or Type throws
            // even when a cached table exists.
            dt = ch.getrows(keyname, "Select [Type],[ClassID],[FieldID],[Title] From [" + TablePrefix.GetTableName("Content_Model_Name") + "] Where [ClassID]=" + IntText(ClassID) + " and [Type]=" + IntText(Type) , CacheTime);
            ch.Dispose();
            List<Web.Model.Admin.Content.Model_Name> meModel = new List<Web.Model.Admin.Content.Model_Name>();
            foreach (DataRow dr in dt.Rows)
            {
                meModel.Add(DataRowToModel(dr));
            }
            dt.Dispose();
            return meModel;
        }

        private static string IntText(string value)
        {
            // Re-prints the parsed Int32 with the invariant culture; non-integer, empty or
            // out-of-range text throws.
            return int.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }

        private Web.Model.Admin.Content.Model_Name DataRowToModel(DataRow dr)
        {
            Web.Model.Admin.Content.Model_Name NameMode1 = new Web.Model.Admin.Content.Model_Name();
            NameMode1.Type = dr["Type"].ToString();
            NameMode1.ClassID = dr["ClassID"].ToString();
            NameMode1.FieldID = dr["FieldID"].ToString();
            NameMode1.Title = dr["Title"].ToString();
            return NameMode1;
        }
        #endregion
    }
}
