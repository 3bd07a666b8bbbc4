/*
 * Records administrator operations in the Manager_Log table, keeps per-user daily counters in
 * Manager_Users_LogTotal, and lists, labels and deletes those records. The static Add overloads
 * read the current user from the session array "UserInfo", build a Log instance and call AddLog,
 * which inserts the row and then updates the counters through AddUserTotal; Add then writes the
 * 3DES-encrypted query string and form to /Log/Operating/{LogID}.txt. The deletion methods remove
 * rows and the matching text files by LogID. ShowPageLists and UserTotalShowPageLists use the
 * instance properties as search criteria, page through a table with Dividepage, and pass a column
 * callback to Json.DataTable2Json that turns operation IDs and table names into readable labels.
 * Most methods catch errors and report them through Error.WriteError, or drop them, so callers get
 * 0, false or an empty string instead of an exception.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Data;
using System.Data.Common;
using Base.Conn;
using Base.DataBase;
using Base.Page;
using Base.Error;
using Base.Fun;
using System.Text.RegularExpressions;

namespace Base.Log
{
    /// <summary>
    /// Log 的摘要说明

    /// </summary>
    public class Log
    {
        /// <summary>
        /// Stays 0 for new entries because the database assigns the ID. AddLog returns the new ID
        /// instead of storing it here.
        /// </summary>
        private int logID;
        private string name = "";
        /// <summary>
        /// AddLog does not read this field. The stored time is DateTime.Now at the moment of the
        /// insert.
        /// </summary>
        private DateTime addTime;
        private int typeID;
        /// <summary>
        /// Holds the operation type as a plain int. The constructor casts a LogType into it, and
        /// the OID setter also accepts values that have no LogType member.
        /// </summary>
        private int oID;
        /// <summary>
        /// Also used as a search filter by the list methods, and as the counter key in
        /// AddUserTotal, where an empty value skips counting.
        /// </summary>
        private string tableName = "";
        /// <summary>
        /// AddLog cleans this field in place before storing it, so after AddLog runs the instance
        /// holds the decoded, trimmed URL.
        /// </summary>
        private string url = "";
        private string description = "";
        public Log()
        {
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="logID">日志ID</param>
        /// <param name="name">操作人员</param>
        /// <param name="addTime">操作时间</param>
        /// <param name="typeID">日志类型</param>
        /// <param name="oId">操作类型</param>
        /// <param name="tableName">操作对象名</param>
        /// <param name="url">操作页面</param>
        /// <param name="description">操作描述</param>
        public Log(int logID, string name, DateTime addTime, int typeID, LogType oId, string tableName, string url, string description)
        {
            this.logID = logID;
            this.name = name;
            this.addTime = addTime;
            this.typeID = typeID;
            // The enum is stored as its numeric value, which is what the OID column and the
            // LogType comparisons in AddUserTotal expect.
            this.oID = (int)oId;
            this.tableName = tableName;
            this.url = url;
            this.description = description;
        }
        /// <summary>
        /// 日志ID,修改和删除时不能为0,其它情况不需要设置此值
        /// </summary>
        public int LogID
        {
            get { return logID; }
            set { logID = value; }
        }
        /// <summary>
        /// 操作人员
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        /// <summary>
        /// 操作时间
        /// </summary>
        public DateTime AddTime
        {
            get { return addTime; }
            set { addTime = value; }
        }
        /// <summary>
        /// 日志类型ID
        /// </summary>
        public int TypeID
        {
            get { return typeID; }
            set { typeID = value; }
        }
        /// <summary>
        /// 操作类型ID
        /// </summary>
        /// 0=登录，1=添加，2=修改，3＝删除，4=其它，5=移动，6=合并，7=审核,8=还原，9=回收站，10=栏目属性，11=布局样式
        public int OID
        {
            get { return oID; }
            set { oID = value; }
        }
        /// <summary>
        /// 操作TableName
        /// </summary>
        public string TableName
        {
            get { return tableName; }
            set { tableName = value; }
        }
        /// <summary>
        /// 操作QueryString参数
        /// </summary>
        public string Url
        {
            get { return url; }
            set { url = value; }
        }
        /// <summary>
        /// 操作内容描述
        /// </summary>
        public string Description
        {
            get { return description; }
            set { description = value; }
        }
        /// <summary>
        /// 添加日志记录
        /// </summary>
        /// <param name="OID">操作类型</param>
        /// <param name="TableName">操作的表名或栏目名</param>
        public static void Add(LogType oID, string tableName)
        {
            // The shorter overloads pass 0 for an omitted type and "" for an omitted description
            // to the four-argument Add.
            Add(oID, tableName, 0, "");
        }
        /// <summary>
        /// 添加日志记录
        /// </summary>
        /// <param name="OID">操作类型</param>
        /// <param name="TableName">操作的表名或栏目名</param>
        /// <param name="Type">日志类型</param>
        public static void Add(LogType oID, string tableName, int type)
        {
            Add(oID, tableName, type, "");
        }
        /// <summary>
        /// 添加日志记录
        /// </summary>
        /// <param name="OID">操作类型</param>
        /// <param name="TableName">操作的表名或栏目名</param>
        /// <param name="Description">描述</param>
        public static void Add(LogType oID, string tableName, string Description)
        {
            Add(oID, tableName, 0, Description);
        }
        /// <summary>
        /// 添加日志记录
        /// </summary>
        /// <param name="OID">操作类型</param>
        /// <param name="TableName">操作的表名或栏目名</param>
        /// <param name="Type">日志类型</param>
        /// <param name="Description">描述</param>
        public static void Add(LogType oID, string tableName, int type, string Description)
        {
            try
            {
                // This default stands in for a missing session entry: index 0 is the user ID and
                // index 1 is the name. An anonymous call therefore logs an empty name, and user ID
                // "0" is passed on to the counters.
                string[] u = new string[4] { "0", "", "0", "0" };
                if (HttpContext.Current.Session["UserInfo"] != null)
                {
                    u = (string[])HttpContext.Current.Session["UserInfo"];
                }
                // LogID is 0 here because AddLog lets the database assign it. The URL comes from
                // Fetch.CurrentUrl at the time of the call.
                Log log = new Log(0, u[1], DateTime.Now, type, oID, tableName, Fetch.CurrentUrl, Description);
                int logID = log.AddLog();
                // For logins the form body is replaced by a fixed placeholder text, so posted
                // login fields are not written to disk. For other operations the query string and
                // the form are separated by a blank line.
                string Form = Fetch.GetQueryString() + (oID == LogType.登录 ? "登录信息隐藏" : "\r\n\r\n" + Fetch.GetForm());
                Form = Encrypt.Encrypt3DES(Form);
                // The file is named after the ID that AddLog returned. The DelLog overloads rely
                // on this naming to remove the file with its row. Any exception in this method is
                // swallowed, so logging never interrupts the caller.
                Base.IO.File.createfile(Form, Management.RealDirectory("/Log/Operating/" + logID + ".txt"));
            }
            catch (Exception) { }
        }
        /// <summary>
        /// 添加日志（内部调用）
        /// </summary>
        /// <returns>日志ID</returns>
        public int AddLog()
        {
            string strSql = "";
            int rNum = 0;
            using (Database db = new Database())
            {
                try
                {
                    // The trailing "&" lets the next pattern, which needs at least one "&" after
                    // the value, also match a SyCmstime parameter that ends the URL. For example,
                    // "/a.aspx?id=3&SyCmstime=9" becomes "/a.aspx?id=3&SyCmstime=9&" and then
                    // "/a.aspx?id=3&".
                    url = HttpUtility.UrlDecode(url) + "&";
                    // This strips the cache-busting VelbeVioTime value that Down appends to URLs, so
                    // the same page logs the same URL every time and the URL filter in
                    // ShowPageLists can match it.
                    Regex regex = new Regex("[?|&]SyCmstime=([\\S\\s]*?)[&]+", RegexOptions.IgnoreCase);
                    // The whole match, including its leading "?" or "&", is replaced by "&". A
                    // leading parameter therefore turns "/a.aspx?SyCmstime=9&id=3&" into
                    // "/a.aspx&id=3&".
                    url = regex.Replace(url, "&");
                    // VelbeVioTaskTime is matched up to the end of the string, so everything after it
                    // is dropped as well.
                    regex = new Regex("[?|&]VelbeVioTaskTime=([\\S\\s]*?)$", RegexOptions.IgnoreCase);
                    // TrimEnd removes the "&" added above and any "&" left behind by the
                    // replacements, so "/a.aspx?id=3&" is stored as "/a.aspx?id=3".
                    url = regex.Replace(url, "").TrimEnd(new char[] { '&' });
                    // AddTime is bound from the current clock, not from the addTime field. URL and
                    // Description go through Fetch.Intercept_Char with 450 and 100 before they are
                    // bound. The IP comes from fun.GetRealIP at insert time.
                    DbParameter[] param= {
                               db.CreateParameter("@Name",this.Name,DbType.String),
                               db.CreateParameter("@AddTime",DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),DbType.DateTime),
					           db.CreateParameter("@TypeID",this.TypeID,DbType.Int32),
                               db.CreateParameter("@OID",this.oID,DbType.Int32),
                               db.CreateParameter("@TableName",this.TableName,DbType.String),
                               db.CreateParameter("@URL",Fetch.Intercept_Char(this.Url,450,2),DbType.String),
                               db.CreateParameter("@Description",Fetch.Intercept_Char(this.Description,100,2),DbType.String),
                               db.CreateParameter("@IP",fun.GetRealIP(),DbType.String)
					      };
                    strSql = "insert into Manager_Log([Name],"
                    + "[AddTime],[TypeID],[OID],[TableName],[URL],[Description],[IP]"
                    + ") values(@Name,@AddTime,@TypeID,@OID,@TableName,@URL,@Description,@IP)";
                    // GetNewID runs the insert and returns the generated key. fun.IsZero is
                    // applied before int.Parse. If anything throws, rNum keeps its initial 0 and
                    // AddUserTotal is skipped.
                    rNum = int.Parse(fun.IsZero(db.GetNewID(strSql, param).ToString()));
                    AddUserTotal();
                }
                catch (Exception ex) { Error.Error.WriteError(ex); }
            }
            return rNum;
        }
        /// <summary>
        /// 删除多条日志
        /// </summary>
        /// <param name="logIDs">日志ID</param>
        public static bool DelLog(string logIDs)
        {
            string strSql = "";
            bool isDone = false;
            using (Database db = new Database())
            {
                try
                {
                    // Keeps only the entries that parse as integers, so the list can be inserted
                    // directly into the IN clause below.
                    logIDs = NumericIdList(logIDs);
                    if (!string.IsNullOrEmpty(logIDs))
                    {
                        strSql = "delete from [Manager_Log] where [logid] in(" + logIDs + ")";
                        string[] Ids = logIDs.Split(new char[] { ',' });
                        string Dir = Management.RealDirectory("/Log/Operating/");
                        for (int i = 0; i < Ids.Length; i++)
                        {
                            // The text files are deleted before the rows, one per ID, named like
                            // the files that Add writes.
                            Base.IO.File.DelFileNoDir(Dir + Ids[i] + ".txt");
                        }
                        db.ExeSql(strSql);
                    }
                    // Also set when no valid ID remains, so an empty or fully non-numeric input
                    // still returns true.
                    isDone = true;
                }
                catch (Exception ex) { Error.Error.WriteError(ex); }
            }
            return isDone;
        }
        public static bool DelAllLog()
        {
            bool isDone = false;
            using (Database db = new Database())
            {
                try
                {
                    // Rows are deleted first. If this throws, no file is touched and false is
                    // returned.
                    db.ExeSql("delete from [Manager_Log]");
                    string Dir = Management.RealDirectory("/Log/Operating/");
                    // The returned names are joined directly to Dir, so they are treated as names
                    // relative to the operating-log folder.
                    List<string> aa = IO.Dir.ReadDirFile(Dir,true);
                    foreach(var s in aa)
                    {
                        Base.IO.File.DelFileNoDir(Dir + s);
                    }
                    isDone = true;
                }
                catch (Exception ex) { Error.Error.WriteError(ex); }
            }
            return isDone;
        }
        /// <summary>
        /// 删除n天以前的日志(默认15天)
        /// </summary>
        public static bool DelLog()
        {
            bool isDone = false;
            DataTable dt = new DataTable();
            using (Database db = new Database())
            {
                try
                {
                    // The current time is the reference point, and rows whose day difference from
                    // [addtime] is more than 15 are selected. The same condition is then used for
                    // the delete.
                    DbParameter[] param = { db.CreateParameter("@AddTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), DbType.DateTime) };
                    // The IDs are read before the delete, because they are needed afterwards to
                    // find each row's text file.
                    dt = db.GetData("Select [LogID] from [Manager_Log] where " + Difference.Time_GetDatediff("", Difference.Time_DateDiffParameter.Day, "[addtime]", "@AddTime") + ">15", param);
                    db.ExeSql("delete from [Manager_Log] where " + Difference.Time_GetDatediff("", Difference.Time_DateDiffParameter.Day, "[addtime]", "@AddTime") + ">15", param);
                }
                catch (Exception ex) { Error.Error.WriteError(ex); }
            }
            // Files are removed outside the try block. If the query failed, dt is empty, no file
            // is deleted, and true is still returned.
            string CDIR = Management.RealDirectory("/Log/Operating/");
            foreach (DataRow dr in dt.Rows)
            {
                Base.IO.File.DelFileNoDir(CDIR + dr["LogID"].ToString() + ".txt");
            }
            isDone = true;
            dt.Dispose();
            return isDone;
        }
        /// <summary>
        /// 删除指定时间以前的日志
        /// </summary>
        /// <param name="dt">指定的时间</param>
        public static bool DelLog(DateTime dt)
        {
            return DelLog(dt, Management.RealDirectory("/"));
        }
        /// <summary>
        /// 删除指定时间以前的日志
        /// </summary>
        /// <param name="dt">指定的时间</param>
        /// <param name="WebPath">网站根目录</param>
        public static bool DelLog(DateTime dt, string WebPath)
        {
            bool isDone = false;
            Database db = new Database();
            DataTable dist = new DataTable();
            try
            {
                // The cutoff is the start of the given day, so rows with a positive day difference
                // (from days before it) are removed and that day itself is kept. For example,
                // DelLog(30) keeps entries from the day 30 days ago onward.
                DbParameter[] param = { db.CreateParameter("@AddTime", dt.ToShortDateString() + " 00:00:00", DbType.DateTime) };
                dist = db.GetData("Select [logid] From [Manager_Log] where " + Difference.Time_GetDatediff("", Difference.Time_DateDiffParameter.Day, "[AddTime]", "@AddTime") + ">0", param);
                db.ExeSql("delete from [Manager_Log] where " + Difference.Time_GetDatediff("", Difference.Time_DateDiffParameter.Day, "[AddTime]", "@AddTime") + ">0", param);
            }
            catch (Exception ex) { Error.Error.WriteError(ex); }
            finally { db.Dispose(); }
            // WebPath is joined without a separator, so it must end with one. DelLog(DateTime)
            // passes Management.RealDirectory("/") for this.
            string CDIR = WebPath + "Log/Operating/";
            foreach (DataRow dr in dist.Rows)
            {
                Base.IO.File.DelFileNoDir(CDIR + dr["logid"].ToString() + ".txt");
            }
            isDone = true;
            dist.Dispose();
            return isDone;
        }
        /// <summary>
        /// 删除指定天数以前的日志
        /// </summary>
        /// <param name="day">天数</param>
        public static bool DelLog(int day)
        {
            // The day count is negated to move back from now. A negative day would move the cutoff
            // into the future.
            return DelLog(DateTime.Now.AddDays(0 - day));
        }
        /// <summary>
        /// 删除指定天数以前的日志
        /// </summary>
        /// <param name="day">天数</param>
        /// <param name="WebPath">网站更目录</param>
        public static bool DelLog(int day, string WebPath)
        {
            return DelLog(DateTime.Now.AddDays(0 - day), WebPath);
        }
        /// <summary>
        /// Turns a comma-separated string into a clean list of integers, dropping blank and
        /// non-numeric parts and normalising the rest. For example, "3, 007,x,,12" becomes
        /// "3,7,12". Null or empty input gives "".
        /// </summary>
        private static string NumericIdList(string ids)
        {
            if (string.IsNullOrEmpty(ids)) return "";
            List<string> list = new List<string>();
            foreach (string id in ids.Split(new char[] { ',' }))
            {
                int n;
                if (int.TryParse(id.Trim(), out n)) list.Add(n.ToString());
            }
            return string.Join(",", list.ToArray());
        }
        /// <summary>
        /// Doubles single quotes so that user text can be placed inside the quoted SQL literals in
        /// the list filters. Null becomes "".
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
        /// <summary>
        /// Callback for Json.DataTable2Json: it is called per cell and changes only the oid and
        /// tablename columns. An oid value that is not an integer makes int.Parse throw.
        /// </summary>
        private string ShowPageListsColumns(int index, DataRow dr, string ColumnName, string ColumnValue, Database db, params object[] obj)
        {
            string _ColumnValue = ColumnValue;
            if (ColumnName.ToLower() == "oid") _ColumnValue = GetOperateName(int.Parse(ColumnValue));
            if (ColumnName.ToLower() == "tablename") _ColumnValue = ChineseTableName(index, ColumnName, ColumnValue, db);
            return _ColumnValue;
        }

        public static string ChineseTableName(int Index, string ColumnName, string ColumnValue, Database db)
        {
            // The builder starts with the original name, and the lowercased copy is only used for
            // matching. The label is therefore appended to the name as given: "Category" returns
            // "Category[栏目]主站栏目表".
            StringBuilder NewValue = new StringBuilder(ColumnValue);
            ColumnValue = ColumnValue.ToLower();
            switch (ColumnValue)
            {
                case "velbevio_html_create": NewValue.Append("{生成}"); break;
                case "all_useronline": NewValue.Append("[用户]在线表"); break;
                case "all_users": NewValue.Append("[用户]表"); break;
                case "all_usersetup": NewValue.Append("[用户]设置表"); break;
                case "arti_file": NewValue.Append("[文件]内容多文件表"); break;
                case "arti_related_file": NewValue.Append("[记录]内容文件表"); break;
                case "arti_related_file_log": NewValue.Append("[记录]内容文件日志表"); break;
                case "category": NewValue.Append("[栏目]主站栏目表"); break;
                case "category_config": NewValue.Append("[栏目]主站栏目配置表"); break;
                case "content_model": NewValue.Append("[模型]记录表"); break;
                case "content_model_field": NewValue.Append("[模型]字段表"); break;
                case "content_model_name": NewValue.Append("[模型]字段对应栏目名称表"); break;
                case "content_model_setup": NewValue.Append("[模型]字段配置表"); break;
                case "content_model_sort": NewValue.Append("[模型]字段对应栏目排序表"); break;
                case "content_model_view": NewValue.Append("[模型]字段对应栏目宽度可见表"); break;
                case "manager_catagroypermissions": NewValue.Append("[信息]栏目或专题权限"); break;
                case "manager_department": NewValue.Append("[信息]部门"); break;
                case "manager_fast_bar": NewValue.Append("[信息]快捷方式"); break;
                case "manager_filepermissions": NewValue.Append("[信息]角色文件权限"); break;
                case "manager_log": NewValue.Append("[信息]日志"); break;
                case "manager_menuclass": NewValue.Append("[信息]菜单组"); break;
                case "manager_menufiles": NewValue.Append("[信息]菜单"); break;
                case "manager_page": NewValue.Append("[信息]分页"); break;
                case "manager_roles": NewValue.Append("[信息]角色"); break;
                case "manager_users": NewValue.Append("[信息]用户"); break;
                case "plus_management": NewValue.Append("[插件]管理表"); break;
                case "repeat_url": NewValue.Append("[记录]专题及栏目地址"); break;
                case "special": NewValue.Append("[专题]专题栏目表"); break;
                case "tem_mdb_list": NewValue.Append("[模板]模板参数表"); break;
                case "tem_mdb_relation": NewValue.Append("[模板]模板参数关系表"); break;
                case "tem_mdb_word": NewValue.Append("[模板]模板参数字段表"); break;
                case "tem_tem_class": NewValue.Append("[模板]模板组"); break;
                case "tem_tem_list": NewValue.Append("[模板]模板"); break;
                case "tem_tem_listspread": NewValue.Append("[模板]扩展样式"); break;
                case "tem_tem_relationship": NewValue.Append("[模板]模块关系"); break;
                case "tem_tem_stylemodule": NewValue.Append("[模板]基础样式模块"); break;
                case "tem_tem_tem": NewValue.Append("[模板]模块"); break;
                case "tem_tem_websiteinfo": NewValue.Append("[模板]系统设置参数"); break;
                case "webiis_domain": NewValue.Append("[域名]域名表"); break;
                case "webiis_setup": NewValue.Append("[域名]设置参数"); break;
                case "websiteinfo": NewValue.Append("[系统]系统设置"); break;

                case "sys_arti_info": NewValue.Append("[内容]选项管理"); break;
                case "sys_arti_info_setup": NewValue.Append("[内容]选项管理设置表"); break;
                case "system_contentkeyword": NewValue.Append("[内容]关键字"); break;

                default:
                    Base.Cache.Cache objcache = new Base.Cache.Cache();
                    // Unknown names are resolved from the database through Base.Cache.Cache under
                    // the key "TableName_" plus the lowercased name, with 6000 passed to GetValue.
                    // A name that matches no prefix comes back unchanged.
                    if (ColumnValue.StartsWith("plus_"))
                    {
                        // Every "plus_" is removed, and the part before the next underscore
                        // becomes the PlusID to look up. For example, "plus_vote_item" looks up
                        // "vote".
                        string _TableName = ColumnValue.Replace("plus_", "").Split(new char[] { '_' })[0];
                        NewValue.Append("{插件}" + objcache.GetValue("TableName_" + ColumnValue, Difference.SelectTop(db.ViewSQL(), "select top 1 [Title] from [Plus_Management] Where [PlusID] = @TableName"), 6000, db, new DbParameter[] { db.CreateParameter("TableName", _TableName, DbType.String) }));
                    }
                    else if (ColumnValue.StartsWith("velbevio_form"))
                    {
                        NewValue.Append("{表单}" + objcache.GetValue("TableName_" + ColumnValue, Difference.SelectTop(db.ViewSQL(), "SELECT top 1 [ModelName] FROM [Content_Model] Where [TableName]=@TableName"), 6000, db, new DbParameter[] { db.CreateParameter("@TableName", ColumnValue, DbType.String) }).ToString());
                    }
                    else if (ColumnValue.StartsWith("velbevio_"))
                    {
                        // A "_special" suffix is removed for the lookup and the cache key, so
                        // "velbevio_news_special" shares the model name of "velbevio_news" and
                        // gets "_专题" appended.
                        NewValue.Append("{模型}" + objcache.GetValue("TableName_" + ColumnValue.Replace("_special", ""), Difference.SelectTop(db.ViewSQL(), "SELECT top 1 [ModelName] FROM [Content_Model] Where [TableName]=@TableName"), 6000, db, new DbParameter[] { db.CreateParameter("@TableName", ColumnValue.Replace("_special", ""), DbType.String) }) + (ColumnValue.EndsWith("_special") ? "_专题" : ""));
                    }
                    objcache.Dispose();
                    break;
            }
            return NewValue.ToString();
        }

        /// <summary>
        /// 获取分页列表(Json格式)
        /// </summary>
        /// <param name="PageSize">每页显示条数</param>
        public string ShowPageLists(int PageSize, string Stime, string StimeH, string Etime, string EtimeH)
        {
            // Name, Description, TableName and Url of this instance act as search criteria, so
            // they must be set before the call. Each non-empty value adds a filter.
            StringBuilder objstr = new StringBuilder();
            DataTable dt = new DataTable();
            Dividepage page = new Dividepage();
            try
            {
                #region 输出
                // A size of zero or less falls back to 15 rows per page.
                if (PageSize <= 0) PageSize = 15;
                page.PageSize = PageSize;//每页显示纪录数
                page.TableName = "Manager_Log";//选取的表或视图
                page.OrderBy = "ORDER BY LogID desc";//排序方式，如果是视图则必须加入主表的唯一标识列，或者主表的ID列，用于行数统计时分组依赖。
                page.Index = "LogID";//主键，视图时为主表主键，如果主键列名中有特殊字段，如空格，则需要用[]框定如:[order ID]
                page.Field = "[LogID],[Name],[IP],[AddTime],[OID],[TableName],[Description],[url],[TypeID]";//选择视图的栏目
                //添加搜索条件
                if (Name.Length > 0) page.FilterList.Add(" [Name] like " + Difference.BigN("") + "'%" + SqlText(Name) + "%'");
                // When a description is given, the table name and the description must match
                // exactly. Otherwise the table name is matched as a substring. This allows one
                // specific entry type to be narrowed down exactly.
                if (Description.Length > 0)
                {
                    if (TableName.Length > 0) page.FilterList.Add(" [TableName] = " + Difference.BigN("") + "'" + SqlText(TableName) + "'");
                    page.FilterList.Add(" [Description]=" + Difference.BigN("") + "'" + SqlText(Description) + "'");
                }
                else
                {
                    if (TableName.Length > 0) page.FilterList.Add(" [TableName] like " + Difference.BigN("") + "'%" + SqlText(TableName) + "%'");
                }
                if (Url.Length > 0) page.FilterList.Add(" [Url] Like " + Difference.BigN("") + "'%" + SqlText(this.url) + "%'");
                // Stime and Etime must parse as dates to take effect. StimeH and EtimeH are placed
                // in the hour position before ":00:00", so they are expected to be hour numbers.
                // The bound is compared in hours against [AddTime].
                if (Stime.IsDate()) page.FilterList.Add(Difference.Time_GetDatediff("", Difference.Time_DateDiffParameter.Hour, "[AddTime]", "'" + SqlText(Stime) + " " + SqlText(StimeH) + ":00:00'") + "<=0");
                if (Etime.IsDate()) page.FilterList.Add(Difference.Time_GetDatediff("", Difference.Time_DateDiffParameter.Hour, "[AddTime]", "'" + SqlText(Etime) + " " + SqlText(EtimeH) + ":00:00'") + ">=0");
                dt = page.getrows();//填充数据的好方法
                // Page number and total row count come from the Dividepage instance after getrows.
                // Each cell goes through ShowPageListsColumns. If an error occurs, the builder is
                // still empty and "" is returned.
                objstr.Append(Json.DataTable2Json(page.Page, page.TotalRow, dt, ShowPageListsColumns)); //输出json样式的字符串到页面上
                #endregion
            }
            catch (Exception ex) { Error.Error.WriteError(ex); }
            finally
            {
                dt.Dispose();
                page.Dispose();
            }
            return objstr.ToString();
        }
        /// <summary>
        /// 删除以生成的统计数据
        /// </summary>
        /// <param name="UserID">用户ID</param>
        public static void DelUserTotal(string UserID)
        {
            Database db = new Database();
            db.ExeSql("DELETE FROM [Manager_Users_LogTotal] WHERE [UserID]=@UserID", new DbParameter[] { db.CreateParameter("@UserID", UserID, DbType.Int32) });
            db.Dispose();
        }
        /// <summary>
        /// Keeps one counter row per user, table and day. The first operation of the day inserts
        /// the row, and later ones increment it. Logins and entries without a table name are not
        /// counted. It runs inside AddLog's try block, so its errors are logged there.
        /// </summary>
        private void AddUserTotal()
        {
            if (oID != (int)LogType.登录 && !string.IsNullOrEmpty(tableName))
            {
                string[] u = new string[4] { "0", "", "0", "0" };
                if (HttpContext.Current.Session["UserInfo"] != null)
                {
                    u = (string[])HttpContext.Current.Session["UserInfo"];
                }
                // Index 0 of the session array is the user ID. It is placed into the SQL text
                // directly, which is why it must pass pnumeric first.
                string UserID = u[0];
                if (UserID.pnumeric())
                {
                    Database db = new Database();
                    DbParameter[] param = { db.CreateParameter("@DateTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), DbType.DateTime), db.CreateParameter("@TableName", tableName, DbType.String) };
                    // Looks for today's row: the day difference between [DateTime] and now must be
                    // 0.
                    string ID = db.GetValue("Select [ID] From [Manager_Users_LogTotal] Where [UserID]=" + UserID + " and [TableName]=@TableName and " + Difference.Time_GetDatediff("", Difference.Time_DateDiffParameter.Day, "[DateTime]", "@DateTime") + "=0", param).ToString();
                    if (ID.pnumeric())
                    {
                        #region Copy
                        // Assigning UserID to itself gives the SET clause a first item, so that
                        // every optional increment can start with a comma. For example, a change
                        // with oID 2 gives "SET [UserID]=5,[ModiyNum] = [ModiyNum] +1 WHERE
                        // [ID]=…".
                        db.ExeSql("UPDATE [Manager_Users_LogTotal] SET [UserID]=" + UserID
                        + (oID == (int)LogType.添加 ? ",[AddNum] = [AddNum] +1" : "")
                        + (oID == (int)LogType.修改 ? ",[ModiyNum] = [ModiyNum] +1" : "")
                        + (oID == (int)LogType.删除 ? ",[DelNum] = [DelNum] +1" : "")
                        + (oID == (int)LogType.审核 ? ",[AuditNum] = [AuditNum] +1" : "")
                        + (oID == (int)LogType.添加 || oID == (int)LogType.修改 || oID == (int)LogType.删除 || oID == (int)LogType.审核 ? "" : ",[OtherNum] = [OtherNum] + 1")
                        + " WHERE [ID]=" + ID);
                        #endregion
                    }
                    else
                    {
                        // The new row starts with 1 in the column that matches the operation and 0
                        // elsewhere. Operations other than add, change, delete and review are
                        // counted in OtherNum.
                        DbParameter[] param2 = { db.CreateParameter("@UserID", UserID, DbType.Int32),
				         db.CreateParameter("@TableName", this.TableName, DbType.String),
				         db.CreateParameter("@DateTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), DbType.DateTime),
				         db.CreateParameter("@AddNum",oID==(int)LogType.添加?1:0, DbType.Int32),
				         db.CreateParameter("@ModiyNum", oID==(int)LogType.修改?1:0,DbType.Int32),
						 db.CreateParameter("@DelNum",oID==(int)LogType.删除?1:0,DbType.Int32),
						 db.CreateParameter("@AuditNum",oID==(int)LogType.审核?1:0,DbType.Int32),
						 db.CreateParameter("@OtherNum",(oID==(int)LogType.添加 || oID==(int)LogType.修改 || oID==(int)LogType.删除 || oID==(int)LogType.审核?0:1), DbType.Int32)
					      };
                        db.ExeSql("INSERT INTO [Manager_Users_LogTotal]([UserID],[TableName],[DateTime],[AddNum],[ModiyNum],[DelNum],[AuditNum],[OtherNum])VALUES (@UserID,@TableName,@DateTime,@AddNum,@ModiyNum,@DelNum,@AuditNum,@OtherNum)", param2);
                    }
                    db.Dispose();
                }
            }
        }
        /// <summary>
        /// Callback for the statistics list: it shortens dates to yyyy-MM-dd when they parse and
        /// labels table names. Other columns pass through unchanged.
        /// </summary>
        private string UserTotalShowPageListColumns(int Index, DataRow dr, string ColumnName, string ColumnValue, Database db, params object[] obj)
        {
            string _ColumnValue = ColumnValue;
            if (ColumnName.ToLower() == "datetime") { if (_ColumnValue.IsDate()) _ColumnValue = DateTime.Parse(_ColumnValue).ToString("yyyy-MM-dd"); }
            else if (ColumnName.ToLower() == "tablename") _ColumnValue = ChineseTableName(Index, ColumnName, ColumnValue, db);
            return _ColumnValue;
        }

        /// <summary>
        /// 获取统计情况(Json格式)
        /// </summary>
        public string UserTotalShowPageLists(int PageSize, string UserID, string Stime, string Etime)
        {
            StringBuilder objstr = new StringBuilder();
            DataTable dt = new DataTable();
            Dividepage page = new Dividepage();
            try
            {
                #region Copy
                // A page size of zero or less falls back to 15.
                if (PageSize <= 0) PageSize = 15;
                page.PageSize = PageSize;//每页显示纪录数
                page.TableName = "[Manager_Users_LogTotal]";//选取的表或视图
                page.OrderBy = "ORDER BY [ID] desc";//排序方式，如果是视图则必须加入主表的唯一标识列，或者主表的ID列，用于行数统计时分组依赖。
                page.Index = "[ID]";//主键，视图时为主表主键，如果主键列名中有特殊字段，如空格，则需要用[]框定如:[order ID]
                // A single number filters by equality. Anything else is read as a comma-separated
                // ID list and reduced to its numeric entries.
                if (UserID.pnumeric()) page.Filter = " [UserID]=" + UserID + " ";//初始条件
                else page.Filter = " [UserID] in(" + NumericIdList(UserID) + ") ";//初始条件
                page.Field = "[ID],[TableName],[DateTime],[AddNum],[ModiyNum],[DelNum],[AuditNum],[OtherNum]";//选择视图的栏目
                //添加搜索条件
                if (this.TableName.Length > 0) page.Filter += " and [TableName] like " + Difference.BigN("") + "'%" + SqlText(TableName) + "%'";
                // Stime and Etime are compared by day against [DateTime] and take effect only when
                // they parse as dates.
                if (Stime.IsDate()) page.Filter += " and " + Difference.Time_GetDatediff("", Difference.Time_DateDiffParameter.Day, "'" + SqlText(Stime) + "'", "[DateTime]") + ">=0";
                if (Etime.IsDate()) page.Filter += " and " + Difference.Time_GetDatediff("", Difference.Time_DateDiffParameter.Day, "'" + SqlText(Etime) + "'", "[DateTime]") + "<=0";
                dt = page.getrows();//填充数据的好方法
                objstr.Append(Json.DataTable2Json(page.Page, page.TotalRow, dt, UserTotalShowPageListColumns)); //输出json样式的字符串到页面上
                #endregion
            }
            catch (Exception ex) { Error.Error.WriteError(ex); }
            finally
            {
                dt.Dispose();
                page.Dispose();
            }
            return objstr.ToString();
        }
        /// <summary>
        /// 日志类型名
        /// </summary>
        /// <param name="typeID">日志类型ID</param>
        public static string GetTypeById(int typeID)
        {
            // Only 0 and 1 have names. Every other type ID gives "未知".
            string result = "";
            switch (typeID)
            {
                case 0: result = "正常"; break;
                case 1: result = "异常"; break;
                default: result = "未知"; break;
            }
            return result;
        }
        /// <summary>
        /// 获取操作类型名
        /// </summary>
        /// <param name="oID">操作类型ID</param>
        public static string GetOperateName(int oID)
        {
            // Maps the stored OID to its display name using the numbering listed on the OID
            // property. Values outside 0 to 11 give "未知".
            string result = "";
            switch (oID)
            {
                case 0: result = "登录"; break;
                case 1: result = "添加"; break;
                case 2: result = "修改"; break;
                case 3: result = "删除"; break;
                case 4: result = "其他"; break;
                case 5: result = "移动"; break;
                case 6: result = "合并"; break;
                case 7: result = "审核"; break;
                case 8: result = "还原"; break;
                case 9: result = "回收站"; break;
                case 10: result = "属性"; break;
                case 11: result = "布局"; break;
                default: result = "未知"; break;
            }
            return result;
        }
    }
}
