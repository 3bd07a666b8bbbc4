/*
 * Reads template labels from the prefixed Tem_Tem_Label table, either all of them as a list
 * without Content or a single one with Content. Each method opens and disposes its own Database.
 * The single-row read reduces the id to an integer through SafeId before concatenating it into
 * SQL.
 */
using System;
using System.Collections.Generic;
using Web.Model.Admin.Tem;
using System.Data.Odbc;
using Base.Conn;
using System.Data;

namespace Web.DAL.Admin.Tem
{
    public class Label
    {
        #region 读取标签
        /// <summary>
        /// 读取全部
        /// </summary>
        /// <returns></returns>
        public List<Web.Model.Admin.Tem.Label> ReadList()
        {
            Database Db = new Database();
            // The list query leaves out Content, so Content stays unset on every list item.
            DataTable Dt = Db.GetData("SELECT [ID],[Title],[Type],[LabelType],[UserID] FROM [" + TablePrefix.GetTableName("Tem_Tem_Label") + "]");
            Db.Dispose();
            List<Web.Model.Admin.Tem.Label> Llist = new List<Web.Model.Admin.Tem.Label>();
            foreach (DataRow Dr in Dt.Rows)
            {
                Web.Model.Admin.Tem.Label Model = new Web.Model.Admin.Tem.Label();
                Model.ID = Dr["ID"].ToString();
                Model.Title = Dr["Title"].ToString();
                Model.Type = Dr["Type"].ToString();
                Model.LabelType = Dr["LabelType"].ToString();
                Model.UserID = Dr["UserID"].ToString();
                Llist.Add(Model);
            }
            Dt.Dispose();
            return Llist;
        }

        /// <summary>
        /// 读取一个
        /// </summary>
        /// <returns></returns>
        public Web.Model.Admin.Tem.Label Read(string id)
        {
            Database Db = new Database();
            // SafeId turns any non-integer id into 0, so bad input looks up row 0.
            DataTable Dt = Db.GetData("SELECT [ID],[Title],[Type],[Content],[LabelType],[UserID] FROM [" + TablePrefix.GetTableName("Tem_Tem_Label") + "] Where ID=" + SafeId(id));
            Db.Dispose();
            // Model stays null when no row matches, so callers must check for null.
            Web.Model.Admin.Tem.Label Model = null;
            if (Dt.Rows.Count > 0)
            {
                Model = new Web.Model.Admin.Tem.Label();
                Model.ID = Dt.Rows[0]["ID"].ToString();
                Model.Title = Dt.Rows[0]["Title"].ToString();
                Model.Type = Dt.Rows[0]["Type"].ToString();
                Model.LabelType = Dt.Rows[0]["LabelType"].ToString();
                Model.Content = Dt.Rows[0]["Content"].ToString();
                Model.UserID = Dt.Rows[0]["UserID"].ToString();
            }
            Dt.Dispose();
            return Model;
        }
        #endregion

        #region 过滤ID
        /// <summary>
        /// 只保留整数
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private static string SafeId(string id)
        {
            // A null or empty id is returned as "0".
            if (string.IsNullOrEmpty(id))
            {
                return "0";
            }
            long value;
            // Example: " 12 " gives "12", while "12a" gives "0".
            return long.TryParse(id.Trim(), out value) ? value.ToString() : "0";
        }
        #endregion
    }
}
