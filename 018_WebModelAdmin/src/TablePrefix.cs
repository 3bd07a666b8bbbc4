using System;

namespace Web.Model
{
    /// <summary>
    /// 数据表名
    /// </summary>
    public class TablePrefix
    {
        /// <summary>
        /// 取得数据表名
        /// </summary>
        /// <param name="TableName">表名</param>
        /// <returns>数据表名</returns>
        public static string GetTableName(string TableName)
        {
            return TableName;
        }
    }
}
