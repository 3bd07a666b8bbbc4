/*
 * Finds the 1-based position of a record in a table's ordered list of key values, by reading the
 * whole column and scanning it in order until a value equals FieldValue.
 */
using System;
using System.Data;
using Base.Conn;

namespace Web.DAL.Admin
{
    /// <summary>
    /// 頁面搜索返回ID
    /// </summary>
    public class PageMessage
    {
        /// <summary>
        /// 讀取當前第幾條
        /// </summary>
        /// <param name="TableName">表名</param>
        /// <param name="FieldName">搜索字段</param>
        /// <param name="FieldValue">搜索字段的值</param>
        /// <param name="Where">查詢條件</param>
        /// <param name="orderby">排序</param>
        /// <returns>當前第幾條</returns>
        public int ReadPageMessage(string TableName, string FieldName, string FieldValue, string Where, string orderby)
        {
            if (String.IsNullOrEmpty(FieldName))
            {
                FieldName = "id";
            }
            Database database = new Database();
            // Without orderby the column is sorted descending. Where must not be null, since its
            // Length is read.
            DataTable dt = database.GetData("SELECT [" + FieldName + "] FROM [" + TablePrefix.GetTableName(TableName) + "] " +
                (Where.Length > 0 ? " Where " + Where : "") + " " + (String.IsNullOrEmpty(orderby) ? "order by [" + FieldName + "] desc" : orderby));
            database.Dispose();
            // Counting starts at 1. If FieldValue is never found the result is the row count plus
            // one; for example, 3 rows and no match gives 4.
            int iPageSearchCurr = 1;
            foreach (DataRow dr in dt.Rows)
            {
                if (dr[FieldName].ToString().Equals(FieldValue))
                {
                    break;
                }
                iPageSearchCurr++;
            }
            dt.Dispose();
            return iPageSearchCurr;
        }
    }
}
