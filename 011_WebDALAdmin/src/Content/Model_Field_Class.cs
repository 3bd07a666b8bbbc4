/*
 * Reads, inserts and deletes rows of the prefixed Content_Model_Field_Class table, grouped by
 * LayoutID, and maps them to Web.Model.Admin.Content.Model_Field_Class objects. Numeric values are
 * spliced into SQL after Model_Field.SafeIdList, while Title is bound as a parameter. Add seeds
 * two rows through Insert.
 */
namespace Web.DAL.Admin.Content
{
    using Base.Conn;
    using Base.Fun;
    using System;
    using global::System.Collections.Generic;
    using global::System.Data;
    using global::System.Data.Common;
    using Web.Model.Admin.Content;

    public class Model_Field_Class
    {
        /// <summary>
        /// Computed once per instance at construction and already wrapped in brackets, so the SQL
        /// below concatenates it without adding any.
        /// </summary>
        private string TableName = ("[" + TablePrefix.GetTableName("Content_Model_Field_Class") + "]");

        /// <summary>
        /// Returns the classes of one layout, highest OrderID first.
        /// </summary>
        public List<Web.Model.Admin.Content.Model_Field_Class> ReadClass(string LayoutID)
        {
            DataTable dt = new DataTable();
            Database database = new Database();
            List<Web.Model.Admin.Content.Model_Field_Class> list = new List<Web.Model.Admin.Content.Model_Field_Class>();
            dt = database.GetData("SELECT [OrderID],[Title],[IsSys],[LayoutID] FROM " + this.TableName + " Where [LayoutID]=" + Model_Field.SafeIdList(LayoutID) + " order by [OrderID] desc");
            database.Dispose();
            foreach (DataRow row in dt.Rows)
            {
                list.Add(DataRowToModel(row));
            }
            dt.Dispose();
            return list;
        }

        /// <summary>
        /// Inserts the two default rows through Insert and returns only the first insert's row
        /// count; the second result is discarded.
        /// </summary>
        public int Add()
        {
            int num = this.Insert(new Web.Model.Admin.Content.Model_Field_Class("1", "基本信息", "1", "0"));
            this.Insert(new Web.Model.Admin.Content.Model_Field_Class("0", "高级设置", "0", "0"));
            return num;
        }

        public int Del_ID(string LayoutID)
        {
            Database database = new Database();
            int rowCount = database.GetRowCount("DELETE FROM " + this.TableName + " WHERE [LayoutID]=" + Model_Field.SafeIdList(LayoutID));
            database.Dispose();
            return rowCount;
        }

        public int Insert(Web.Model.Admin.Content.Model_Field_Class ModelFieldClassModel)
        {
            Database database = new Database();
            // IsSys, OrderID and LayoutID are reduced by SafeIdList and written as literals, while
            // Title alone is bound as @Title.
            int rowCount = database.GetRowCount("INSERT INTO " + this.TableName + "([Title],[IsSys],[OrderID],[LayoutID]) VALUES (@Title," + Model_Field.SafeIdList(ModelFieldClassModel.IsSys) + "," + Model_Field.SafeIdList(ModelFieldClassModel.OrderID) + "," + Model_Field.SafeIdList(ModelFieldClassModel.LayoutID) + ")", new DbParameter[] { database.CreateParameter("@Title", ModelFieldClassModel.Title, DbType.String) });
            database.Dispose();
            return rowCount;
        }

        private Web.Model.Admin.Content.Model_Field_Class DataRowToModel(DataRow dr)
        {
            Web.Model.Admin.Content.Model_Field_Class class2 = new Web.Model.Admin.Content.Model_Field_Class();
            class2.OrderID = dr["OrderID"].ToString();
            class2.Title = dr["Title"].ToString();
            class2.IsSys = dr["IsSys"].ToString();
            // "layoutID" resolves to [LayoutID] because DataRow column lookup ignores case when no
            // exact match exists.
            class2.LayoutID = dr["layoutID"].ToString();
            return class2;
        }
    }
}
