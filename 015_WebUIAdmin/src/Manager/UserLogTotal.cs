/*
 * Exports administrators' per-table operation counts as an Excel download, either for one
 * administrator or for every member of a department. Both public entry points validate the ID and
 * show an alert on bad input. They then pass Export a fixed WHERE fragment using @ID and a title.
 * Export adds optional table-name and date filters as parameters, queries the totals joined to
 * user names, reshapes the rows into labelled string columns and sends the workbook through the
 * web response helper.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Base.Fun;
using VelbeVio.Window;

namespace Web.UI.Admin.Manager
{
    /// <summary>
    /// 管理员操作统计(Manager_Users_LogTotal)导出Excel
    /// </summary>
    public class UserLogTotal
    {
        /// <summary>
        /// 导出一个管理员的操作统计
        /// </summary>
        /// <param name="ID">管理员ID</param>
        /// <param name="TableName">表名(模糊)</param>
        /// <param name="Stime">开始日期</param>
        /// <param name="Etime">结束日期</param>
        public static void UserExportExcel(string ID, string TableName, string Stime, string Etime)
        {
            if (!fun.pnumeric(ID))
            {
                WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("无数据导出。"));
                return;
            }
            // Filters on the log rows' user, and the file is titled with that administrator's
            // name.
            Export("t.[UserID]=@ID", ID, TableName, Stime, Etime, Users.GetuName(ID));
        }

        /// <summary>
        /// 导出一个部门下全部管理员的操作统计；非超级管理员只能导出自己负责管理的部门
        /// </summary>
        /// <param name="ID">部门ID</param>
        /// <param name="UserID">当前管理员ID</param>
        public static void ExportExcel(string ID, string UserID, string TableName, string Stime, string Etime)
        {
            if (!fun.pnumeric(ID))
            {
                WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("无数据导出。"));
                return;
            }
            // A non-super user passes only if ID is among their comma-separated managed department
            // IDs; wrapping both sides in commas stops "1" from matching "12".
            if (!Roles.GetSuperRole(Users.GetUserRoleIds(UserID)) && !("," + Users.GetAdminDepartmentID(UserID) + ",").Contains("," + ID + ","))
            {
                WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("错误：权限不够。"));
                return;
            }
            // Filters through the join on the user's department, and the file is titled with the
            // department name.
            Export("u.[DepartmentID]=@ID", ID, TableName, Stime, Etime, Department.GetName(ID));
        }

        private static void Export(string Where, string ID, string TableName, string Stime, string Etime, string Title)
        {
            DataTable dt = new DataTable();
            Base.Conn.Database Conn = new Base.Conn.Database();
            try
            {
                List<DbParameter> Parameters = new List<DbParameter>();
                // @ID is always bound, so each WHERE fragment passed in must reference it.
                Parameters.Add(Conn.CreateParameter("@ID", ID, DbType.Int32));
                if (!string.IsNullOrEmpty(TableName))
                {
                    Where += " and t.[TableName] like @TableName";
                    // The table-name text is bound as a parameter wrapped in % for a contains
                    // match; it never enters the SQL text.
                    Parameters.Add(Conn.CreateParameter("@TableName", "%" + TableName + "%", DbType.String));
                }
                DateTime Time;
                if (DateTime.TryParse(Stime, out Time))
                {
                    Where += " and t.[DateTime]>=@Stime";
                    // Only the date part is used, so the start filter begins at midnight of the
                    // given day.
                    Parameters.Add(Conn.CreateParameter("@Stime", Time.Date, DbType.DateTime));
                }
                if (DateTime.TryParse(Etime, out Time))
                {
                    Where += " and t.[DateTime]<@Etime";
                    // The end bound is midnight of the following day with a strict <, so the whole
                    // end day is included whatever time was typed.
                    Parameters.Add(Conn.CreateParameter("@Etime", Time.Date.AddDays(1), DbType.DateTime));
                }
                dt = Conn.GetData("Select u.[UserName],t.[TableName],t.[DateTime],t.[AddNum],t.[ModiyNum],t.[DelNum],t.[AuditNum],t.[OtherNum] From [" + Web.BLL.TablePrefix.GetTableName("Manager_Users_LogTotal") + "] as t inner join [" + Web.BLL.TablePrefix.GetTableName("Manager_Users") + "] as u on (t.[UserID]=u.[UserID]) Where " + Where + " order by u.[UserName],t.[DateTime] desc", Parameters.ToArray());
            }
            catch (Exception ex) { Base.Error.Error.WriteError(ex); }
            finally { Conn.Dispose(); }
            // A failed query is logged and leaves dt empty, so errors also surface as the no-data
            // alert.
            if (dt.Rows.Count == 0)
            {
                WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("无数据导出。"));
                return;
            }
            DataTable Out = new DataTable();
            // The output columns are filled by position in the row added below, so this header
            // order must match that argument order.
            foreach (string Name in new string[] { "管理员", "表名", "日期", "添加", "修改", "删除", "审核", "其他" })
            {
                Out.Columns.Add(Name, typeof(string));
            }
            foreach (DataRow dr in dt.Rows)
            {
                DateTime Day;
                // Table names are passed through Log.ChineseTableName for display. Dates are cut
                // to year-month-day when they parse and otherwise kept as raw text.
                Out.Rows.Add(dr["UserName"].ToString(),
                    Base.Log.Log.ChineseTableName(0, "tablename", dr["TableName"].ToString(), null),
                    DateTime.TryParse(dr["DateTime"].ToString(), out Day) ? Day.ToString("yyyy-MM-dd") : dr["DateTime"].ToString(),
                    dr["AddNum"].ToString(), dr["ModiyNum"].ToString(), dr["DelNum"].ToString(), dr["AuditNum"].ToString(), dr["OtherNum"].ToString());
            }
            dt.Dispose();
            // The download name is the title followed by the current time in
            // year-month-day-hour-minute-second form, with an .xls extension.
            Base.Office.ExcelHelper.ExportByWeb(Out, Title, Title + "_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".xls");
        }
    }
}
