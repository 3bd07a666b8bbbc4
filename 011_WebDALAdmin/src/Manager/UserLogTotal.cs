/*
 * Runs statistics queries for the operation log. Each method opens a Database, reads one DataTable
 * for the SQL text it is given, disposes the connection and returns the table. Read_Num also binds
 * @DateTime as a string parameter.
 */
using System;
using System.Data;
using Base.Conn;

namespace Web.DAL.Admin.Manager
{
    /// <summary>
    /// 操作日志统计：执行界面层拼好的统计语句
    /// </summary>
    public class UserLogTotal
    {
        public DataTable Read_DataTable(string sql)
        {
            Database Da = new Database();
            DataTable dt = Da.GetData(sql);
            Da.Dispose();
            return dt;
        }
        /// <summary>
        /// 执行统计语句，语句中的 @DateTime 取 DateTime 的值
        /// </summary>
        public DataTable Read_Num(string sql, string DateTime)
        {
            Database Da = new Database();
            DataTable dt = Da.GetData(sql, Da.CreateParameter("@DateTime", DateTime, DbType.String));
            Da.Dispose();
            return dt;
        }
    }
}
