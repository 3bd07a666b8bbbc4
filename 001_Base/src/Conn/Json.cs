/*
 * Turns a DataTable into paged JSON text of the form
 * {"page":p,"total":t,"rows":[{"id":"…","cell":["…",…]},…]}, and leaves out the rows part when the
 * table has no rows. The shorter overloads all end in the six-argument one, which fills in a null
 * delegate, an empty connection string and a null argument list. One Database object, opened from
 * the connection string, serves the whole conversion. It runs cells whose text looks like a query
 * and is handed to the optional delegate, which may rewrite each cell's text before escaping. It
 * is disposed once the text is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using Base.Fun;

namespace Base.Conn
{
    /// <summary>
    /// Json数据文本操作类
    /// </summary>
    public class Json
    {
        /// <summary>
        /// 字段方法委托
        /// </summary>
        /// <param name="ColumnIndex">列索引</param>
        /// <param name="dr">行</param>
        /// <param name="ColumnName">列名</param>
        /// <param name="ColumnValue">列的值</param>
        /// <param name="db">传入的数据库链接对象,需要销毁</param>
        /// <param name="obj">方法调用的参数</param>
        /// <returns></returns>
        public delegate string ColumnsType(int ColumnIndex, DataRow dr, string ColumnName, string ColumnValue, Database db, params object[] obj);
        /// <summary>
        /// DataTable转换为JSON
        /// </summary>
        /// <param name="page">当前页</param>
        /// <param name="total">总页数</param>
        /// <param name="dt">数据表</param>
        /// <returns></returns>
        public static string DataTable2Json(int page, int total, DataTable dt)
        {
            // Passing a literal null picks the four-argument overload, so with no delegate every
            // cell is written as its own, possibly query-replaced, text.
            return DataTable2Json(page, total, dt, null);
        }
        /// <summary>
        /// DataTable转换为JSON
        /// </summary>
        /// <param name="page">当前页</param>
        /// <param name="total">总页数</param>
        /// <param name="dt">数据表</param>
        /// <param name="ColumnsFun">自定义字段内容委托</param>
        /// <returns></returns>
        public static string DataTable2Json(int page, int total, DataTable dt, ColumnsType ColumnsFun)
        {
            // A literal null here binds to the params array itself, so a delegate called through
            // this overload receives obj as null, not as an empty array.
            return DataTable2Json(page, total, dt, ColumnsFun, "", null);
        }
        /// <summary>
        /// DataTable转换为JSON
        /// </summary>
        /// <param name="page">当前页</param>
        /// <param name="total">总页数</param>
        /// <param name="dt">数据表</param>
        /// <param name="ColumnsFun">自定义字段内容委托</param>
        /// <param name="SqlLinkStr">数据库链接参数</param>
        /// <returns></returns>
        public static string DataTable2Json(int page, int total, DataTable dt, ColumnsType ColumnsFun, string SqlLinkStr)
        {
            // As above, obj reaches the delegate as null rather than as an empty array.
            return DataTable2Json(page, total, dt, ColumnsFun, SqlLinkStr, null);
        }
        /// <summary>
        /// DataTable转换为JSON
        /// </summary>
        /// <param name="page">当前页</param>
        /// <param name="total">总页数</param>
        /// <param name="dt">数据表</param>
        /// <param name="ColumnsFun">自定义字段内容委托</param>
        /// <param name="SqlLinkStr">数据库链接参数</param>
        /// <param name="obj">参数列表</param>
        /// <returns></returns>
        public static string DataTable2Json(int page, int total, DataTable dt, ColumnsType ColumnsFun, string SqlLinkStr, params object[] obj)
        {
            //使用指定的数据库连接
            Database db = new Database(SqlLinkStr, false);
            // Holds the text of the cell currently being written, after any query replacement.
            string headline = "";
            //转换输出的字符窜
            StringBuilder stringBuilder = new StringBuilder();
            //json开始
            stringBuilder.Append("{");
            // Page and total are written as bare numbers, so page 2 of 5 gives {"page":2,"total":5
            // before any rows.
            stringBuilder.Append("\"page\":" + page.ToString() + ",");
            stringBuilder.Append("\"total\":" + total.ToString());
            //字段的值安全限制，只在选择字段开始几个阶段进行限制，加速运行
            bool fun_safe = true;
            // Worked out once before the loops, so the delegate check is not repeated for every
            // cell.
            bool column_fun_flag = false;
            //调用的字段委托
            if (ColumnsFun != null)
            {
                column_fun_flag = true;
            }
            //有数据
            if (dt.Rows.Count > 0)
            {
                //json输出添加项
                stringBuilder.Append(",\"rows\": [");
                int ColumnsC = dt.Columns.Count;
                foreach (DataRow dr in dt.Rows)
                {
                    // The id is the first column's text, and the cell loop below starts at column
                    // 0 too, so that value also appears as the first cell.
                    stringBuilder.Append("{\"id\":\"" + dr[0].ToString() + "\", \"cell\":[");
                    for (int j = 0; j < ColumnsC; j++)
                    {
                        headline = dr[j].ToString();
                        // The lowercased text must contain all three words anywhere in it. For
                        // example, "SELECT name FROM t WHERE id=1" is run, and its single result
                        // replaces the cell.
                        if (fun_safe && headline.ToLower().Contains("select") && headline.ToLower().Contains("from") && headline.ToLower().Contains("where"))
                        {
                            try
                            {
                                // If the query or the conversion of its result throws, the cell is
                                // written as empty text instead of stopping the conversion.
                                headline = db.GetValue(headline).ToString();
                            }
                            catch (Exception)
                            {
                                headline = "";
                            }
                        }
                        else
                        {
                            // The flag is never set back, so after the first cell that does not
                            // look like a query, no later cell in any row is tested or run.
                            fun_safe = false;
                        }
                        if (column_fun_flag)
                        {
                            // The delegate gets the column index, the row, the column name, the
                            // already-replaced text, the shared db and obj, and its return value
                            // is escaped in place of the cell text.
                            stringBuilder.Append("\"" + JScript.htmltojavascriptNoD(ColumnsFun(j, dr, dt.Columns[j].ColumnName, headline, db, obj)) + "\",");
                        }
                        else
                        {
                            stringBuilder.Append("\"" + JScript.htmltojavascriptNoD(headline) + "\",");
                        }
                    }
                    // Drops the comma left after the last cell of the row before closing its cell
                    // array.
                    stringBuilder.Remove(stringBuilder.Length - 1, 1);
                    stringBuilder.Append("]},");
                }
                // Drops the comma left after the last row before closing the rows array.
                stringBuilder.Remove(stringBuilder.Length - 1, 1);
                stringBuilder.Append("]");
            }
            stringBuilder.Append("}");
            // The delegate must not keep the db it was given, because it is disposed here once all
            // rows are written.
            db.Dispose();
            return stringBuilder.ToString();
        }
    }
}
