/*
 * Manages rows of the CategorySpecial_AssociateCreate table, each keyed by a Type and a ClassID
 * and linking to an AssociateID with Conventional, Property and Order values. Every method opens
 * its own Database, runs one statement and disposes it, so calls share no state and need no order.
 * The single-key delete and the insert bind typed parameters. ReadList and the multi-ID delete put
 * parsed integers into the SQL text, and ToIdList turns a comma list into canonical integers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Base.Conn;
using Web.Model.Admin;
using System.Data.Common;
using Base.DataBase;

namespace Web.DAL.Admin
{
    public class CategorySpecial_AssociateCreate
    {
        public void Delete(string Type, string ClassID)
        {
            #region SQL
            Database db = new Database();
            DbParameter[] prams ={
                db.CreateParameter("@Type",Type,DbType.Int32),
                db.CreateParameter("@ClassID",ClassID,DbType.Int32)
                                 };
            string sql = "Delete From ["+TablePrefix.GetTableName("CategorySpecial_AssociateCreate")+"] Where [Type]=@Type and [ClassID]=@ClassID";
            #endregion

            #region 执行
            db.ExeSql(sql, prams);
            db.Dispose();
            #endregion
        }

        /// <summary>
        /// Clears a set of classes from both sides of the link. For ClassID "4,9", every row of
        /// that Type whose ClassID or AssociateID is 4 or 9 is removed.
        /// </summary>
        public void Delete_OnAssociateID(string Type, string ClassID)
        {
            #region SQL
            Database db = new Database();
            DbParameter[] prams ={
                db.CreateParameter("@Type",Type,DbType.Int32)
                                 };
            // ToIdList runs before the SQL is built, so a blank or non-numeric entry throws
            // FormatException and nothing is deleted.
            string idList = ToIdList(ClassID);
            string sql = "DELETE FROM [" + TablePrefix.GetTableName("CategorySpecial_AssociateCreate") + "] WHERE [Type]=@Type and ([ClassID] in(" + idList + ") or [AssociateID] in (" + idList + "))";
            #endregion

            #region 执行
            db.ExeSql(sql, prams);
            db.Dispose();
            #endregion
        }

        public void Insert(Web.Model.Admin.CategorySpecial_AssociateCreate asModel)
        {
            #region SQL
            Database db = new Database();
            DbParameter[] prams ={
                db.CreateParameter("@Type",asModel.Type,DbType.Int32),
                db.CreateParameter("@ClassID",asModel.ClassID,DbType.Int32),
                db.CreateParameter("@AssociateID",asModel.AssociateID,DbType.Int32),
                db.CreateParameter("@Conventional",asModel.Conventional,DbType.Int32),
                db.CreateParameter("@Property",asModel.Property,DbType.String),
                db.CreateParameter("@Order",asModel.Order,DbType.Int32)
                                 };
            string sql = "INSERT INTO [" + TablePrefix.GetTableName("CategorySpecial_AssociateCreate") + "]([Type],[ClassID],[AssociateID],[Conventional],[Property],[Order])VALUES (@Type,@ClassID,@AssociateID,@Conventional,@Property,@Order)";
            #endregion

            #region 执行
            db.ExeSql(sql, prams);
            db.Dispose();
            #endregion
        }


        /// <summary>
        /// Both keys go through int.Parse before the Database is created, so bad input fails before
        /// the query is sent. Only the four selected columns are copied into each model; Type and
        /// ClassID are not set on the results.
        /// </summary>
        public List<Web.Model.Admin.CategorySpecial_AssociateCreate> ReadList(string Type, string ClassID)
        {
            #region SQL
            string sql = "SELECT [AssociateID],[Conventional],[Order],[Property] FROM [" + TablePrefix.GetTableName("CategorySpecial_AssociateCreate") + "] Where [Type]=" + int.Parse(Type).ToString() + " and [ClassID]=" + int.Parse(ClassID).ToString();
            #endregion

            #region 执行
            Database db = new Database();
            DataTable dt1 = db.GetData(sql);
            db.Dispose();
            List<Web.Model.Admin.CategorySpecial_AssociateCreate> asModelList = new List<Web.Model.Admin.CategorySpecial_AssociateCreate>();
            foreach (DataRow dr1 in dt1.Rows)
            {
                Web.Model.Admin.CategorySpecial_AssociateCreate asModel = new Web.Model.Admin.CategorySpecial_AssociateCreate();
                // A NULL column becomes an empty string through DBNull.ToString.
                asModel.AssociateID = dr1["AssociateID"].ToString();
                asModel.Conventional = dr1["Conventional"].ToString();
                asModel.Order = dr1["Order"].ToString();
                asModel.Property = dr1["Property"].ToString();
                asModelList.Add(asModel);
            }
            dt1.Dispose();
            #endregion

            #region 返回
            return asModelList;
            #endregion
        }

        /// <summary>
        /// Normalises a comma list to integers, so " 3, 07,12" becomes "3,7,12". An empty piece, as
        /// in "3,,4" or "", makes int.Parse throw, and a null argument fails at Split.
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
