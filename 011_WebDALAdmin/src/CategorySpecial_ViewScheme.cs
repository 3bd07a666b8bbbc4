/*
 * Stores one view-scheme row per Type and ClassID (title, depth, parent and default flag) and
 * reads those rows back as models. Delete, Update and Insert bind typed parameters, and each opens
 * and disposes a private Database. Read and ReadList instead parse or escape their inputs into the
 * SQL text. ReadList chooses its join by Type, filtering schemes through either the Category or
 * the Special table. Both read methods turn rows into models with DataRowToModel. The class has no
 * fields, so its methods can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Base.Conn;
using Web.Model.Admin;
using System.Data.Common;
using Base.DataBase;
using Base.Fun;

namespace Web.DAL.Admin
{
    public class CategorySpecial_ViewScheme
    {
        public void Delete(string Type, string ClassID)
        {
            #region SQL
            Database db = new Database();
            DbParameter[] prams ={
                db.CreateParameter("@Type",Type,DbType.Int32),
                db.CreateParameter("@ClassID",ClassID,DbType.Int32)
                                 };
            string sql = "Delete From ["+TablePrefix.GetTableName("CategorySpecial_ViewScheme")+"] Where [Type]=@Type and [ClassID]=@ClassID";
            #endregion

            #region 执行
            db.ExeSql(sql, prams);
            db.Dispose();
            #endregion
        }

        /// <summary>
        /// Rewrites Title, Depth, ParentID and Default of the row matching Type and ClassID. Type
        /// and ClassID only select the row and are never changed here. The integer from GetRowCount
        /// is returned unchanged.
        /// </summary>
        public int Update(Web.Model.Admin.CategorySpecial_ViewScheme vsModel)
        {
            Database db = new Database();
            #region SQL指令及参数
            DbParameter[] prams ={
                db.CreateParameter("@Title",vsModel.Title,DbType.String),
                db.CreateParameter("@Depth",vsModel.Depth,DbType.String),
                db.CreateParameter("@ParentID",vsModel.ParentID,DbType.Int32),
                db.CreateParameter("@Default",vsModel.Default,DbType.Int32),
                db.CreateParameter("@Type",vsModel.Type,DbType.Int32),
                db.CreateParameter("@ClassID",vsModel.ClassID,DbType.Int32)
                                 };
            string sql = "UPDATE [" + TablePrefix.GetTableName("CategorySpecial_ViewScheme") + "] SET [Title] = @Title,[Depth] = @Depth,[ParentID] = @ParentID,[Default] = @Default WHERE [Type]=@Type and [ClassID]=@ClassID";
            #endregion

            #region 执行
            int vi = db.GetRowCount(sql, prams);
            db.Dispose();
            #endregion

            #region 返回
            return vi;
            #endregion
        }

        public void Insert(Web.Model.Admin.CategorySpecial_ViewScheme vsModel)
        {
            Database db = new Database();
            #region SQL指令及参数
            DbParameter[] prams ={
                db.CreateParameter("@Type",vsModel.Type,DbType.Int32),
                db.CreateParameter("@ClassID",vsModel.ClassID,DbType.Int32),
                db.CreateParameter("@Title",vsModel.Title,DbType.String),
                db.CreateParameter("@Depth",vsModel.Depth,DbType.String),
                db.CreateParameter("@ParentID",vsModel.ParentID,DbType.Int32),
                 db.CreateParameter("@Default",vsModel.Default,DbType.Int32)
                                 };
            string sql = "INSERT INTO [" + TablePrefix.GetTableName("CategorySpecial_ViewScheme") + "]([Type],[ClassID],[Title],[Depth],[ParentID],[Default])VALUES (@Type,@ClassID,@Title,@Depth,@ParentID,@Default)";
            #endregion

            #region 执行
            db.ExeSql(sql, prams);
            db.Dispose();
            #endregion
        }

        /// <summary>
        /// Returns schemes whose ParentID is in ParentPath and whose depth expression matches,
        /// highest ClassID first. CateType is parsed to an int and ParentPath is normalised by
        /// ToIdList; either can throw FormatException before a query runs. Quotes in Depth are
        /// doubled so the value stays inside the quoted LIKE literal.
        /// </summary>
        public List<Web.Model.Admin.CategorySpecial_ViewScheme> ReadList(string Type, string CateType, string ParentPath, string Depth)
        {
            #region SQL
            Database db = new Database();
            DataTable dt = new DataTable();
            CateType = int.Parse(CateType).ToString();
            ParentPath = ToIdList(ParentPath);
            Depth = Depth.Replace("'", "''");
            // The branch is chosen by exact text. "0" joins Category on ClassID, while any other
            // value, even "00", is parsed and joins Special on SpecialID; in both cases b.[Type]
            // must equal CateType.
            if (Type.Equals("0"))
            {
                // Type goes in unparsed here because this branch only runs when it is exactly "0".
                // The LIKE pattern puts Depth between commas, so Depth "2" needs ",2," in the
                // compared text and does not match inside ",12,".
                string sql = "Select a.[Type],a.[ClassID],a.[Title],a.[Depth],a.[ParentID],a.[Default] From [" + TablePrefix.GetTableName("CategorySpecial_ViewScheme") + "] as a inner join [" + TablePrefix.GetTableName("Category") + "] as b on (a.[ClassID]=b.[ClassID] and b.[Type]=" + CateType + ") Where a.[Type]=" + Type + " and a.[ParentID] in (" + ParentPath + ") and " + Difference.SplitJointString("", "','", "a.[Depth]", "','") + " Like '%," + Depth + ",%' Order by a.[ClassID] desc";
                dt = db.GetData(sql);
            }
            else
            {
                string sql = "Select a.[Type],a.[ClassID],a.[Title],a.[Depth],a.[ParentID],a.[Default] From [" + TablePrefix.GetTableName("CategorySpecial_ViewScheme") + "] as a inner join [" + TablePrefix.GetTableName("Special") + "] as b on (a.[ClassID]=b.[SpecialID] and b.[Type]=" + CateType + ") Where a.[Type]=" + int.Parse(Type).ToString() + " and a.[ParentID] in (" + ParentPath + ") and " + Difference.SplitJointString("", "','", "a.[Depth]", "','") + " Like '%," + Depth + ",%' Order by a.[ClassID] desc";
                dt = db.GetData(sql);
            }
            db.Dispose();
            #endregion

            #region 对象化
            List<Web.Model.Admin.CategorySpecial_ViewScheme> itemList = new List<Web.Model.Admin.CategorySpecial_ViewScheme>();
            foreach (DataRow dr in dt.Rows)
            {
                itemList.Add(DataRowToModel(dr));
            }
            dt.Dispose();
            #endregion

            #region 返回
            return itemList;
            #endregion
        }

        /// <summary>
        /// Returns the first row for the Type and ClassID pair, or null when there is none. Both
        /// keys are parsed as integers, so non-numeric text throws FormatException.
        /// </summary>
        public Web.Model.Admin.CategorySpecial_ViewScheme Read(string Type, string ClassID)
        {
            #region SQL
            string sql = "SELECT [Type],[ClassID],[Title],[Depth],[ParentID],[Default] FROM [" + TablePrefix.GetTableName("CategorySpecial_ViewScheme") + "] Where [Type]=" + int.Parse(Type).ToString() + " and [ClassID]=" + int.Parse(ClassID).ToString();
            #endregion

            #region 执行
            Database db = new Database();
            DataTable dt1 = db.GetData(sql);
            db.Dispose();
            Web.Model.Admin.CategorySpecial_ViewScheme vsModel = null;
            if (dt1.Rows.Count > 0)
            {
                vsModel = DataRowToModel(dt1.Rows[0]);
            }
            dt1.Dispose();
            #endregion

            #region 返回
            return vsModel;
            #endregion
        }

        private Web.Model.Admin.CategorySpecial_ViewScheme DataRowToModel(DataRow dr)
        {
            #region 返回
            // Copies all six columns as strings, and NULL values become empty strings. Every row
            // passed in must carry these columns; Read and both ReadList queries select all six.
            Web.Model.Admin.CategorySpecial_ViewScheme item = new Web.Model.Admin.CategorySpecial_ViewScheme();
            item.Type = dr["Type"].ToString();
            item.ClassID = dr["ClassID"].ToString();
            item.Title = dr["Title"].ToString();
            item.Depth = dr["Depth"].ToString();
            item.ParentID = dr["ParentID"].ToString();
            item.Default = dr["Default"].ToString();

            return item;
            #endregion
        }

        /// <summary>
        /// Uses the same normalisation as the other classes: "12, 5" becomes "12,5", and an empty
        /// or non-numeric piece throws FormatException.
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
