/*
 * Runs paged queries through a database wrapper and builds the page-number links shown with them.
 * Callers set the table, fields, key column, order, filter and parameters, then call getrows, or
 * getJson or GetModelList, which wrap it. getrows first counts the matching rows and clamps the
 * page number. It then builds a paging query for the database dialect, runs it, and calls
 * createpage, which fills pagelist through NPage. TotalRow, MaxPage, page and sqlstring are shared
 * state that getrows writes and the other members read. IsCreateLink records whether the wrapper
 * belongs to this object, and Dispose releases it only in that case.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using Base.Conn;
using System.Data.OleDb;
using System.Data.SqlTypes;
using System.Web.UI;

namespace Base.Page
{
    public class Dividepage : IDisposable
    {

        /// <summary>
        /// Every count query, page query and parameter goes through this wrapper; it is disposed
        /// here only while IsCreateLink is true.
        /// </summary>
        private Base.Conn.Database data;
        private int page;
        private int pagesize;
        /// <summary>
        /// Filled by getrows from the count query; int.TryParse leaves it at 0 when the count
        /// result is not numeric.
        /// </summary>
        public int TotalRow;
        /// <summary>
        /// Recomputed only when TotalRow is at least 1, so with no rows it keeps its earlier value,
        /// 0 on a new object, and no links are built.
        /// </summary>
        public int MaxPage;

        /// <summary>
        /// 创建页码跟记录列表
        /// 对象初始化操作
        /// </summary>


        bool IsCreateLink = true;//是否创建新的连接



        /// <summary>
        /// Creates and owns its own wrapper, so Dispose will release it.
        /// </summary>
        public Dividepage()
        {
            IsCreateLink = true;//是否创建新的连接
            data = new Base.Conn.Database();
        }


        /// <summary>
        /// 获取连接字符串打开新的连接
        /// </summary>
        /// <param name="SqlLink"></param>
        public Dividepage(string SqlLink)
        {
            IsCreateLink = true;//是否创建新的连接
            data = new Base.Conn.Database(SqlLink, false);
        }

        public Dividepage(string SqlLink, Base.DataBase.DataBaseType.SqlDataBaseType sqlDataBaseType)
        {
            IsCreateLink = true;//是否创建新的连接
            data = new Base.Conn.Database(SqlLink, sqlDataBaseType, false);
        }

        /// <summary>
        /// The caller keeps ownership of the supplied wrapper; IsCreateLink is false, so neither
        /// Dispose nor SqlStr disposes it.
        /// </summary>
        public Dividepage(Database data)
        {
            IsCreateLink = false;//是否创建新的连接
            this.data = data;
        }


        /// <summary>
        /// 是否分页
        /// </summary>
        private bool isPage = true;
        /// <summary>
        /// When false, createpage leaves pagelist unchanged.
        /// </summary>
        public bool IsPage
        {
            get { return isPage; }
            set { isPage = value; }
        }


        #region 页码跟记录列表

        /// <summary>
        /// Stays empty unless createpage runs with IsPage true and MaxPage above 1.
        /// </summary>
        public string pagelist = "";//向页面显示的页码列表


        /// <summary>
        /// 表名
        /// </summary>
        private string tablename = "";

        /// <summary>
        /// 显示的字段名
        /// </summary>
        private string field = "";

        /// <summary>
        /// 主键索引
        /// </summary>
        private string index = "";


        /// <summary>
        /// 排序表名
        /// </summary>
        private string orderby = "";


        /// <summary>
        /// 筛选条件
        /// </summary>
        private string filter = "";

        /// <summary>
        /// 筛选条件（多筛选变量）
        /// </summary>
        private List<string> filterList = new List<string>();

        /// <summary>
        /// 跳转的文件名
        /// </summary>
        private string pagefilename = "";

        /// <summary>
        /// 页面跳转URL
        /// </summary>
        private string pageurl = "";


        /// <summary>
        /// 记录名称
        /// </summary>
        private string recordname = "记录";
        public string RecordName
        {
            get
            {
                return recordname;
            }
            set
            {
                recordname = value;
            }
        }

        /// <summary>
        /// Holds the last result returned by getrows; with no matching rows it keeps its previous
        /// table and no page query runs.
        /// </summary>
        private DataTable dt1 = new DataTable();

        private string sqlstr = "";


        /// <summary>
        /// Set only when TotalRow is at least 1, so it holds the last page query that was built.
        /// </summary>
        private string sqlstring = "";

        private string pagecss = "";



        /// <summary>
        /// The same list is passed to both the count query and the page query, so every parameter
        /// named in the filter must fit both; null is passed when the list is empty.
        /// </summary>
        private List<System.Data.Common.DbParameter> ps = new List<System.Data.Common.DbParameter>();  //待缓存的参数集合
        /// <summary>
        /// 是否返回最大页码数
        /// </summary>
        private bool isMaxPage = false;
        /// <summary>
        /// When false and the requested page is past the last one, getrows returns an empty table
        /// instead of the last page.
        /// </summary>
        public bool IsMaxPage
        {
            get
            {
                return isMaxPage;
            }
            set
            {
                isMaxPage = value;
            }
        }
        /// <summary>
        /// 执行Sql语句参数
        /// </summary>
        public List<System.Data.Common.DbParameter> PS
        {
            get
            {
                return ps;
            }
            set
            {
                ps = value;
            }
        }



        /// <summary>
        /// 创建参数
        /// </summary>
        public void CreateParameter()
        {
            // Parameters are built by the current wrapper and kept in the order they were added.
            ps.Add(data.CreateParameter());
        }

        /// <summary>
        /// 创建参数
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        public void CreateParameter(string name, object value)
        {
            ps.Add(data.CreateParameter(name, value));
        }

        /// <summary>
        /// 创建参数
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>

        public void CreateParameter(string name, object value, DbType dbType)
        {
            ps.Add(data.CreateParameter(name, value, dbType));
        }

        /// <summary>
        /// 创建参数
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>

        public void CreateParameter(string name, string value, DbType dbType, int size)
        {
            // The cast sends the call to the overload that takes an object value.
            CreateParameter(name, (object)value, dbType, size);
        }

        /// <summary>
        /// 创建参数
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>

        public void CreateParameter(string name, object value, DbType dbType, int size)
        {
            ps.Add(data.CreateParameter(name, value, dbType, size));
        }


        /// <summary>
        /// 创建参数
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>

        public void CreateParameter(string name, object value, DbType dbType, int size, ParameterDirection Direction)
        {
            ps.Add(data.CreateParameter(name, value, dbType, size, Direction));
        }





        /// <summary>
        /// 页面跳转URL
        /// </summary>
        public string PageUrl
        {
            set
            {
                pageurl = value;
            }
        }

        /// <summary>
        /// 页码 默认通过Get方式获取
        /// </summary>
        public int Page
        {
            // A value of 0 or less makes getrows read the "page" request value instead.
            get
            {
                return page;
            }
            set
            {
                page = value;
            }
        }

        /// <summary>
        /// 带参数sql语句
        /// </summary>
        public string SqlStr
        {
            set
            {
                sqlstr = value;
                // Only a wrapper this object owns is disposed, so a wrapper passed in by the
                // caller stays open.
                if (data != null && IsCreateLink)
                {
                    data.Dispose();
                }
                IsCreateLink = true;
                // The new wrapper is owned by this object and is released by Dispose or by the
                // next SqlStr assignment.
                data = new Database(sqlstr, false);
            }
        }

        /// <summary>
        ///  跳转的文件名
        /// </summary>
        public string PageFileName
        {
            set
            {
                pagefilename = value;
            }
        }
        /// <summary>
        /// 每页显示记录条数
        /// </summary>
        public int PageSize
        {
            // Used as both the row count per page and the divisor for MaxPage, so it is expected
            // to be positive.
            get
            {
                return pagesize;
            }
            set
            {
                pagesize = value;
            }
        }

        /// <summary>
        /// 表名
        /// </summary>
        public string TableName
        {
            get
            {
                return tablename;
            }
            set
            {
                tablename = value;
            }
        }

        /// <summary>
        /// 显示的字段名
        /// </summary>
        public string Field
        {
            get
            {
                return field;
            }
            set
            {
                field = value;
            }
        }

        /// <summary>
        /// 主键索引
        /// </summary>
        public string Index
        {
            // Used inside count() and, on the default dialect, in the not in subquery, so it must
            // identify one row uniquely.
            get
            {
                return index;
            }
            set
            {
                index = value;
            }
        }

        /// <summary>
        /// 排序表名 包含order by
        /// </summary>
        public string OrderBy
        {
            // Appended verbatim, so it must include the order by keyword itself.
            get
            {
                return orderby;
            }
            set
            {
                orderby = value;
            }
        }

        /// <summary>
        /// 筛选条件 且加上where
        /// </summary>
        public string Filter
        {
            // getrows adds " where " itself, so this holds the bare condition.
            get
            {
                return filter;
            }
            set
            {
                filter = value;
            }
        }


        /// <summary>
        /// 筛选条件 且加上where
        /// </summary>
        public List<string> FilterList
        {
            // When this list is not empty, getrows replaces Filter with its items joined by " and
            // ".
            get
            {
                return filterList;
            }
            set
            {
                filterList = value;
            }
        }

        /// <summary>
        /// 设置分页样式表
        /// </summary>
        public string PageCss
        {
            get
            {
                return pagecss;
            }
            set
            {
                pagecss = value;
            }
        }

        #endregion








        private bool isSqlRunTime = false;//是否返回语句时间 主要用于调试

        /// <summary>
        /// 是否返回语句时间 主要用于调试
        /// </summary>
        public bool IsSqlRunTime
        {
            get
            {
                return isSqlRunTime;
            }
            set
            {
                isSqlRunTime = value;
            }
        }

        private long sqlRunTime = 0;

        /// <summary>
        /// SQL语句运行时间
        /// </summary>
        public long SqlRunTime
        {
            get
            {
                return sqlRunTime;
            }
        }

        /// <summary>
        /// Set by getrows when the page was clamped and IsMaxPage is false; while it is true the
        /// page query is skipped and an empty table is used.
        /// </summary>
        private bool pagemaxpage = false;//是否超规定页码数
        /// <summary>
        /// 返回当前程序执行的SQL语句
        /// </summary>
        public string SqlString
        {
            get
            {
                return sqlstring;
            }
        }





        #region 返回list<Model>模式


        /// <summary>
        /// With no Field set, the column list comes from T's property names, for example Id and
        /// Name give "[Id],[Name]". The value is stored, so later calls reuse it. The table is
        /// disposed once it has been mapped to models.
        /// </summary>
        public List<T> GetModelList<T>() where T : new()
        {
            if (string.IsNullOrEmpty(this.field))
            {
                List<string> pilist = Fun.Model.GetProperties<T>();

                this.field = "[" + string.Join("],[", pilist.ToArray()) + "]";

            }

            DataTable dt = this.getrows();
            List<T> res = Conn.Database.DataTable2Model<T>(dt);
            dt.Dispose();
            return res;
        }






        #endregion

        /// <summary>
        /// 返回Json格式分页数据
        /// </summary>
        /// <returns></returns>
        public string getJson()
        {
            // Page and TotalRow are read after getrows, so the JSON carries the clamped page and
            // the fresh count.
            DataTable dt = this.getrows();
            string ret = Conn.Json.DataTable2Json(this.Page, TotalRow, dt, null);
            dt.Dispose();
            return ret;
        }




        public DataTable getrows()
        {
            // Only a missing page is read from the request; for example "3" gives page 3, and a
            // non-numeric value leaves it at 1.
            if (page <= 0)
            {
                page = 1;
                string page1 = Fun.Fetch.getpost("page");
                if (Fun.fun.pnumeric(page1))
                {
                    page = int.Parse(page1);
                }
            }
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("select count(" + index + ") from " + tablename);
            string fil = "";
            if (filterList.Count > 0)//如果多筛选条件被设置
            {
                // This overwrites the filter field, so the joined condition stays in Filter after
                // the call.
                filter = string.Join(" and ", filterList.ToArray());//合并条件
            }
            if (filter.Length > 0)
            {
                fil = " where " + filter;
                stringBuilder.Append(fil);
            }
            // The count query runs first; its result decides whether any page query runs at all.
            int.TryParse(data.GetValue_List(stringBuilder.ToString(), (ps.Count > 0) ? ps : null).ToString(), out TotalRow);
            // Clears the builder so the same instance can build the page query.
            stringBuilder.Remove(0, stringBuilder.Length);

            if (TotalRow >= 1)
            {
                // For example, 23 rows with a page size of 10 give ceil(2.3) = 3 pages.
                MaxPage = (int)Math.Ceiling((double)TotalRow / pagesize);
                // A requested page of 5 with 3 pages is lowered to 3.
                if (page > MaxPage)
                {
                    page = MaxPage;
                    if (!isMaxPage)
                    {
                        //如果未设置IsMaxPage=true，那么会不返回值
                        pagemaxpage = true;//第N页大于最大页码数
                    }

                }
                // The dialect reported by the wrapper chooses the paging syntax.
                switch (data.GetSQL())
                {
                    case DataBase.DataBaseType.SqlDataBaseType.Oracle:
                        if (page > 1)
                        {
                            // For page 3 of size 10 this keeps rownum values above 20 and up to
                            // 30.
                            stringBuilder.Append("SELECT " + field + ",rownum VelbeVio_rownum from " + tablename + fil + " and VelbeVio_rownum>" + ((page - 1) * pagesize) + " and VelbeVio_rownum<=" + (page * pagesize) + " " + orderby + "");
                        }
                        else
                        {
                            stringBuilder.Append("SELECT " + field + ",rownum VelbeVio_rownum from " + tablename + fil + " and VelbeVio_rownum<=" + (pagesize.ToString() + " " + orderby));
                        }
                        break;
                    case DataBase.DataBaseType.SqlDataBaseType.MySql:
                        // For page 3 of size 10 this gives limit 20,10, an offset followed by a
                        // count.
                        stringBuilder.Append("select " + field + " from " + tablename + fil + " " + orderby + " limit " + ((page - 1) * pagesize) + "," + pagesize);
                        break;
                    case DataBase.DataBaseType.SqlDataBaseType.SqLite:
                        // For page 3 of size 10 this gives limit 10 offset 20.
                        stringBuilder.Append("select " + field + " from " + tablename + fil + " " + orderby + " limit " + pagesize + " offset " + ((page - 1) * pagesize));
                        break;
                    default:
                        // For other dialects, TOP takes one page after the rows of the earlier
                        // pages have been excluded.
                        stringBuilder.Append("select top " + pagesize.ToString() + " " + field + " from " + tablename + fil);
                        if (page > 1)
                        {
                            // Chooses where or and, depending on whether a filter condition
                            // already opened the where clause.
                            stringBuilder.Append(string.IsNullOrEmpty(fil) ? " where " : " and ");
                            // For page 3 of size 10 this excludes the first 20 key values under
                            // the same filter and order, so the order must be stable for pages not
                            // to overlap.
                            stringBuilder.Append(index + " not in(select top " + ((page - 1) * pagesize) + " " + index + " from " + tablename + " " + fil + " " + orderby + ")");
                        }
                        stringBuilder.Append(" " + orderby + "");
                        break;
                }
                // Only the page query is timed; the count query is not included.
                System.Diagnostics.Stopwatch stopwatch = null;
                if (isSqlRunTime)
                {
                    stopwatch = new System.Diagnostics.Stopwatch();
                    stopwatch.Start();
                }
                sqlstring = stringBuilder.ToString();     //SQL语句
                if (pagemaxpage)
                {
                    dt1 = new DataTable();
                }
                else
                {
                    // The parameter list is reused here because the filter text in this query is
                    // the same as in the count.
                    dt1 = data.GetData_List(sqlstring, (ps.Count > 0) ? ps : null);
                }
                if (isSqlRunTime && stopwatch != null)
                {
                    stopwatch.Stop();
                    sqlRunTime = stopwatch.ElapsedMilliseconds;
                    stopwatch = null;
                }
            }
            // Runs even when there are no rows, so the links match the current MaxPage.
            createpage();
            return dt1;
        }



        /// <summary>
        /// 释放内存
        /// </summary>
        public void Dispose()
        {
            // Errors raised while disposing are swallowed, so Dispose never throws.
            try
            {
                // A wrapper supplied by the caller is left open for the caller to release.
                if (this.data != null && IsCreateLink)
                {
                    this.data.Dispose();
                }
                if (this.dt1 != null)
                {
                    this.dt1.Dispose();
                    // Setting the table to null makes a second Dispose call skip it.
                    this.dt1 = null;
                }

            }
            catch (Exception) { }
        }



        /// <summary>
        /// 创建用于显示的页码内容
        /// </summary>
        public void createpage()
        {

            // Links are built only when paging is on and there is more than one page.
            if (IsPage && MaxPage > 1)
            {
                NPage np = new NPage();

                np.Page = page;
                np.MaxPage = MaxPage;
                np.PageFileName = pagefilename;
                np.RecordName = recordname;
                np.PageUrl = pageurl;
                np.PageSize = pagesize;
                np.Count = TotalRow;
                pagelist = np.PageList();
                // Overwrites PageCss with NPage's value, so a style set earlier is replaced once
                // links are built.
                pagecss = np.PageCss;
            }
        }

    }


}
