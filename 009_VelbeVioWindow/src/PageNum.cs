/*
 * Works out which page of a paged listing contains a given record. GetPage loads the ID column of
 * the matching rows in listing order and finds the position of the row whose ID equals IDValue. It
 * then turns that 1-based position into a 1-based page number for the given page size, returned as
 * text.
 */
using System;
using Base.Conn;
using System.Data;
using Base.Fun;

namespace VelbeVio.Window
{
    /// <summary>
    /// 页面计数器 指定Where跳转后状态
    /// </summary>
    public class PageNum
    {
        /// <summary>
        /// 获取页
        /// </summary>
        /// <param name="IDName"></param>
        /// <param name="IDValue"></param>
        /// <param name="PageOrder"></param>
        /// <param name="TableName"></param>
        /// <param name="TableWhere"></param>
        /// <param name="pagesize"></param>
        /// <returns></returns>
        public static string GetPage(string IDName, string IDValue, string PageOrder, string TableName, string TableWhere, int pagesize)
        {
            int page = 1;
            int pageNum = 1;
            Database conn = new Database();
            // The query is built from the arguments. A WHERE clause is added only when TableWhere
            // is non-empty, and PageOrder is appended as written, so it must carry its own ORDER
            // BY keyword.
            DataTable getPage = conn.GetData("SELECT " + IDName + " From " + TableName + (TableWhere.Length > 0 ? " Where " + TableWhere : "") + (PageOrder.Length > 0 ? " " + PageOrder : ""));
            conn.Dispose();
            // When all rows fit on one page the lookup is skipped, pageNum stays 1 and the result
            // is page 1.
            if (getPage.Rows.Count > pagesize)
            {
                // Makes the ID column the primary key so Rows.Find can locate the record; the ID
                // values must be unique for this to succeed.
                getPage.PrimaryKey = new DataColumn[] { getPage.Columns[0] };

                lock (getPage)
                {
                    DataRow row = getPage.Rows.Find(IDValue);
                    if (row != null)
                    {
                        // The position is 1-based. If IDValue is not found, pageNum stays 1 and
                        // the result is page 1.
                        pageNum = getPage.Rows.IndexOf(row) + 1;
                    }
                    row = null;
                }
            }
            getPage.Dispose(); getPage = null;
            // Ceiling division. With pagesize 10, pageNum 20 gives 20 / 10 = page 2, while pageNum
            // 25 gives 25 / 10 + 1 = page 3. pagesize must not be zero.
            if (pageNum % pagesize == 0)
            {
                page = pageNum / pagesize;
            }
            else
            {
                page = pageNum / pagesize + 1;
            }
            return page.ToString();

        }

    }
}
