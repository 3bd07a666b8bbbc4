/*
 * Fetches one page of rows by calling a stored procedure named Pagination. The caller sets SqlStr
 * and the paging properties and then calls PageData. PageData sends them as parameters and returns
 * the resulting DataTable. It also hands back the page count and total row count that the
 * procedure reports through its parameters.
 */
using System;

namespace Base.Page
{
    public class Pagination
    {
        /// <summary>
        /// 当前页数
        /// </summary>
        private int _Page = 0;
        /// <summary>
        /// 当前页数
        /// </summary>
        public int Page
        {
            get { return _Page; }
            set { _Page = value; }
        }
        /// <summary>
        /// Given to Base.Conn.Database each time PageData runs; it can only be written, and it must
        /// be set before PageData is called.
        /// </summary>
        string sqlstr = "";
        public string SqlStr
        {
            set { sqlstr = value; }
        }
        /// <summary>
        /// 每页显示个数
        /// </summary>
        private int _PageSize = 0;
        /// <summary>
        /// 每页显示个数
        /// </summary>
        public int PageSize
        {
            get { return _PageSize; }
            set { _PageSize = value; }
        }
        /// <summary>
        /// 表名(临时表需使用#标识)
        /// </summary>
        private string _TableName;

        /// <summary>
        /// 表名(临时表需使用#标识)
        /// </summary>
        public string TableName
        {
            get { return _TableName; }
            set { _TableName = value; }
        }
        /// <summary>
        /// 显示的字段
        /// </summary>
        private string _Field;

        /// <summary>
        /// 显示的字段
        /// </summary>
        public string Field
        {
            get { return _Field; }
            set { _Field = value; }
        }
        /// <summary>
        /// 主键
        /// </summary>
        private string _Index;

        /// <summary>
        /// 主键
        /// </summary>
        public string Index
        {
            get { return _Index; }
            set { _Index = value; }
        }
        /// <summary>
        /// 排序字段
        /// </summary>
        private string _OrderBy;

        /// <summary>
        /// 排序字段
        /// </summary>
        public string OrderBy
        {
            get { return _OrderBy; }
            set { _OrderBy = value; }
        }
        /// <summary>
        /// 过滤在当前表已经返回的主键(格式 2,4,6)
        /// </summary>
        private string _Filter;

        /// <summary>
        /// 过滤在当前表已经返回的主键(格式 2,4,6)
        /// </summary>
        public string Filter
        {
            get { return _Filter; }
            set { _Filter = value; }
        }
        /// <summary>
        /// Opens its own Database for each call and closes and disposes it before reading the
        /// reported values; the parameter objects in the array still hold those values afterwards.
        /// </summary>
        public System.Data.DataTable PageData(out int MaxPage, out int Count)
        {
            Base.Conn.Database data = new Base.Conn.Database(sqlstr, false);
            // Positions matter: the entries at indexes 7 and 8 are read back as @MaxPage and
            // @Count, so inserting or reordering entries here changes what PageData reports.
            System.Data.Common.DbParameter[] mParmList = new System.Data.Common.DbParameter[]
			{
				data.CreateParameter("@Page", this._Page, System.Data.DbType.Int32,10),
				data.CreateParameter("@PageSize", this._PageSize, System.Data.DbType.Int32,10),
				data.CreateParameter("@TableName", this._TableName, System.Data.DbType.String,1000),//表名
				data.CreateParameter("@Field", this._Field, System.Data.DbType.String,2000),//显示的字段 如 uid,dirid,folder
				data.CreateParameter("@Index", this._Index, System.Data.DbType.String,500),// 主键如 uid
				data.CreateParameter("@OrderBy", this._OrderBy, System.Data.DbType.String,500),//排序字段如 folder asc
				data.CreateParameter("@Filter", this._Filter, System.Data.DbType.String,2000),//过滤在时间表已经返回的 主键(格式 2,4,6)
                data.CreateParameter("@MaxPage", System.Data.DbType.Int32,10),
                data.CreateParameter("@Count", System.Data.DbType.Int32,10),
                data.CreateParameter("@Description",System.Data.DbType.String,700)
			};
            // Runs the procedure by name with all ten parameters; the last three are created
            // without values and are read only after the call.
            var dt = data.RunProcToDataTable("Pagination", mParmList);
            data.Close();
            data.Dispose();
            // A DBNull page count becomes 1, so a caller always has at least one page to show; a
            // DBNull row count becomes 0.
            if (Convert.IsDBNull(mParmList[7].Value))
            {
                MaxPage = 1;
            }
            else
            {
                // Direct unboxing cast: it succeeds only if the provider returned a boxed Int32
                // and throws InvalidCastException for any other numeric type.
                MaxPage = (System.Int32)mParmList[7].Value;
            }
            if (Convert.IsDBNull(mParmList[8].Value))
            {
                Count = 0;
            }
            else
            {
                Count = (System.Int32)mParmList[8].Value;
            }
            return dt;
        }
    }
}
