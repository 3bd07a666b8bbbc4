/*
 * Reads and writes rows of the manager users table. The table's prefixed name is resolved once in
 * the constructor and reused in every SQL string. Each public method opens its own Database, runs
 * its statements and disposes it, so an instance keeps no connection between calls. Single-user
 * reads go through View(string) or Read, which both map the first row with DatRowToModel; list
 * methods fill only a few properties per model. Role membership is tested by matching the
 * comma-separated RoleIDS column, wrapped in commas, against a LIKE pattern. Login bookkeeping is
 * split across SaveLoginMessage, SaveLoginErrorMessage and SaveLoginErrorNum.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Text;
using Base.Conn;
using Base.DataBase;
using Base.Fun;
using Web.Model.Admin.Manager;

namespace Web.DAL.Admin.Manager
{
    /// <summary>
    ///系統管理員資料存取
    /// </summary>
    public class Users
    {
        /// <summary>
        /// Filled by the constructor; every query in this class places it inside square brackets,
        /// so it must be set before any method runs.
        /// </summary>
        private string tableName = "";

        /// <summary>
        /// 構造函數
        /// </summary>
        public Users()
        {
            // TablePrefix.GetTableName turns the base name Manager_Users into the table name
            // actually queried.
            tableName = TablePrefix.GetTableName("Manager_Users");
        }

        #region 後台添加系統管理員資料
        /// <summary>
        /// 添加系統管理員資料信息
        /// </summary>
        /// <param name="UserModel">系統管理員實體</param>
        /// <returns>實體ID</returns>
        public Web.Model.Admin.Manager.Users Insert(Web.Model.Admin.Manager.Users UserModel)
        {
            Database database = new Database();

            // The two date fields are sent as null unless fun.IsDate accepts them. DepartmentID
            // passes through fun.IsZero before being sent as Int32.
            DbParameter[] parm = new DbParameter[] { 
                database.CreateParameter("@userName", UserModel.UserName, DbType.String),
                database.CreateParameter("@userPass", UserModel.UserPass, DbType.String),
                database.CreateParameter("@roleIDS", UserModel.RoleIDS, DbType.String),
                database.CreateParameter("@isLock", UserModel.IsLock, DbType.Int32),
                database.CreateParameter("@loginTimes", UserModel.LoginTimes, DbType.Int32),
                database.CreateParameter("@lastLoginTime", fun.IsDate(UserModel.LastLoginTime)?UserModel.LastLoginTime:null, DbType.DateTime),
                database.CreateParameter("@lastLoginIP", UserModel.LastLoginIP, DbType.String),
                database.CreateParameter("@lastLoginOutTime", fun.IsDate(UserModel.LastLoginOutTime)?UserModel.LastLoginOutTime:null, DbType.DateTime),
                database.CreateParameter("@loginErrorTimes", UserModel.LoginErrorTimes, DbType.Int32),
                database.CreateParameter("@Email", UserModel.Email, DbType.String),
                database.CreateParameter("@departmentid", fun.IsZero(UserModel.DepartmentID), DbType.Int32),
                database.CreateParameter("@Admindepartmentid", UserModel.AdminDepartmentID, DbType.String)
            };
            // Unlike Update, which runs a non-empty password through Base.Fun.Md5.MD5, this
            // statement writes UserPass exactly as the model holds it.
            string sqlString = "INSERT INTO [" + tableName + "]([userName],[userPass],[roleIDS],[isLock],[loginTimes],[lastLoginTime],[lastLoginIP],[lastLoginOutTime],[loginErrorTimes],[Email],[departmentid],[Admindepartmentid]) VALUES(@userName,@userPass,@roleIDS,@isLock,@loginTimes,@lastLoginTime,@lastLoginIP,@lastLoginOutTime,@loginErrorTimes,@Email,@departmentid,@Admindepartmentid)";
            // The string form of the new key from GetNewID goes through fun.IsZero before
            // int.Parse. The ID is written back onto the same model object that is then returned.
            UserModel.UserID = int.Parse(fun.IsZero(database.GetNewID(sqlString, parm).ToString()));
            database.Dispose();
            return UserModel;
        }
        #endregion

        #region 後台修改系統管理員資料
        /// <summary>
        /// 修改系統管理員資料信息
        /// </summary>
        /// <param name="UserModel">系統管理員實體</param>
        /// <param name="IsOperate">是否修改狀態</param>
        /// <returns>影響行數</returns>
        public int Update(Web.Model.Admin.Manager.Users UserModel, bool IsOperate)
        {
            Database database = new Database();

            DbParameter[] parm = new DbParameter[] { 
                database.CreateParameter("@userName", UserModel.UserName, DbType.String),
                database.CreateParameter("@roleIDS", UserModel.RoleIDS, DbType.String),
                database.CreateParameter("@email", UserModel.Email, DbType.String),
                database.CreateParameter("@departmentid", fun.IsZero(UserModel.DepartmentID), DbType.Int32),
                database.CreateParameter("@admindepartmentid", UserModel.AdminDepartmentID, DbType.String),
                database.CreateParameter("@userID", UserModel.UserID, DbType.Int32) };
            // The SET list is built in pieces. isLock is added only when IsOperate is true.
            // userPass is added only when UserPass is non-empty, and then as its MD5 from
            // Base.Fun.Md5.MD5; otherwise the stored password is left as it was. For example,
            // IsOperate false with an empty UserPass updates only userName, roleIDS, email,
            // departmentid and admindepartmentid.
            string sqlString = "UPDATE [" + tableName + "] SET [userName]=@userName,[roleIDS]=@RoleIDS" +
                              (IsOperate ? ",[isLock]=" + UserModel.IsLock.ToString() : "") +
                              (string.IsNullOrEmpty(UserModel.UserPass) ? "" : ",[userPass]='" + Base.Fun.Md5.MD5(UserModel.UserPass) + "'") +
                              ",[email]=@email,[departmentid]=@departmentid,[admindepartmentid]=@admindepartmentid where [userID]=@userID";
            int rowCount = database.GetRowCount(sqlString, parm);
            database.Dispose();
            return rowCount;
        }
        #endregion

        #region 判斷有多少管理帳號是可用的
        /// <summary>
        /// 判斷有多少管理帳號是可用的
        /// </summary>
        /// <param name="userID">當前修改人ID</param>
        /// <returns>累加數</returns>
        public int IsAdminCount(string userID)
        {
            // Stays 0 when userID is empty, fails the numeric check or the query throws, so those
            // cases look the same as a real count of zero.
            int index = 0;
            Database database = new Database();
            try
            {
                // userID may be a comma-separated list. With its commas removed it must pass
                // fun.pnumeric before it is placed into the NOT IN clause.
                if (!string.IsNullOrEmpty(userID) && fun.pnumeric(userID.Replace(",", "")))
                {
                    // Counts unlocked users whose RoleIDS list holds the entry 1, leaving out the
                    // given IDs. RoleIDS is wrapped in commas so that 1 only matches as a whole
                    // item. For example, '1,5' becomes ',1,5,' and matches '%,1,%', while '11,5'
                    // becomes ',11,5,' and does not.
                    string text = "Select Count([Userid]) From [" + tableName + "] where [IsLock]=0 and (" +
                    Difference.SplitJointString("", new string[] { "','", "[RoleIDS]", "','" }) + " like '%,1,%') and [UserID] not in(" + userID + ")";
                    index = int.Parse(fun.IsZero(database.GetValue(text).ToString()));
                }
            }
            catch (Exception ex)
            {
                // The error is logged and swallowed; the finally block still disposes the
                // Database.
                Base.Error.Error.WriteError(ex);
            }
            finally
            {
                database.Dispose();
            }
            return index;
        }
        #endregion

        #region 後台刪除系統管理員資料
        /// <summary>
        /// 刪除系統管理員資料
        /// </summary>
        /// <param name="userID">系統管理員ID</param>
        /// <returns>影響行數</returns>
        public int Delete(string userID)
        {
            // Same guard as IsAdminCount: a null, empty or non-numeric list (after removing
            // commas) returns 0 without opening a database.
            if (string.IsNullOrEmpty(userID) || !fun.pnumeric(userID.Replace(",", "")))
            {
                return 0;
            }
            Database database = new Database();
            // userID is placed inside IN(...) as text, so '3,7' deletes both user 3 and user 7.
            // The number of deleted rows is returned.
            string sqlString = string.Format("DELETE FROM [" + tableName + "] WHERE [userID] in({0})", userID);
            int rowCount = database.GetRowCount(sqlString);
            database.Dispose();
            return rowCount;
        }
        #endregion

        #region 後台修改系統管理員角色
        /// <summary>
        /// 清除系統管理員所屬部門
        /// </summary>
        /// <param name="DepartmentID">原來登錄部門的ID</param>
        /// <returns>影響行數</returns>
        public int Update_DepartmentID(string DepartmentID)
        {
            Database database = new Database();
            DbParameter[] parm = new DbParameter[] { 
                database.CreateParameter("@DepartmentID", DepartmentID, DbType.Int32) };
            // Moves every user of the given department to DepartmentID 0 in one statement; the
            // returned count is the number of users changed.
            int rowCount = database.GetRowCount("Update [" + tableName + "] Set [DepartmentID]=0 Where [DepartmentID]=@DepartmentID", parm);
            database.Dispose();
            return rowCount;
        }
        #endregion

        #region 後台修改系統管理員狀態
        /// <summary>
        /// 修改系統管理員狀態
        /// </summary>
        /// <param name="userID">系統管理員ID</param>
        /// <param name="IsLock">是否鎖定</param>
        /// <returns>影響行數</returns>
        public int SetLock(string userID, string IsLock)
        {
            Database database = new Database();
            DbParameter[] parm = new DbParameter[] { 
                database.CreateParameter("@IsLock", IsLock, DbType.Int32),
                database.CreateParameter("@UserId", userID, DbType.Int32) };
            // Writes only IsLock for a single user; no other column is touched, unlike Update with
            // IsOperate set.
            int rowCount = database.GetRowCount("Update [" + tableName + "] Set [IsLock]=@IsLock Where [UserId]=@UserId", parm);
            database.Dispose();
            return rowCount;
        }
        #endregion

        #region 後台獲取系統管理員資料
        /// <summary>
        /// 獲取系統管理員資料
        /// </summary>
        /// <param name="userID">系統管理員ID</param>
        /// <returns>系統管理員實體</returns>
        public Web.Model.Admin.Manager.Users View(string userID)
        {
            // Stays null when no row matches or the query throws, so callers must check for null.
            Web.Model.Admin.Manager.Users model = null;
            Database database = new Database();
            global::System.Data.DataTable dataTable = new global::System.Data.DataTable();
            try
            {
                DbParameter[] parm = new DbParameter[] { 
                    database.CreateParameter("@userID", userID, DbType.Int32) };
                // DatRowToModel reads every column in this list, groupID included, so this list
                // and the one in Read must keep them all.
                dataTable = database.GetData("SELECT [userID],[groupID],[UserName],[UserPass],[RoleIDS],[IsLock],[LoginTimes],[LastLoginTime],[LastLoginIP],[LastLoginOutTime],[LoginErrorTimes],[Email],[DepartmentID],[AdminDepartmentID] FROM [" + tableName + "] where [userID]=@userID", parm);
                if (dataTable.Rows.Count > 0)
                {
                    // Only the first row is mapped if several rows come back.
                    model = DatRowToModel(dataTable.Rows[0]);
                }
            }
            catch (Exception ex)
            {
                Base.Error.Error.WriteError(ex);
            }
            finally
            {
                dataTable.Dispose();
                database.Dispose();
            }
            return model;
        }
        #endregion

        #region 後台獲取系統管理員資料
        /// <summary>
        /// 獲取系統管理員資料
        /// </summary>
        /// <param name="PageSize">每頁顯示數</param>
        /// <param name="userName">用戶名</param>
        /// <param name="UserID">登錄者ID</param>
        /// <param name="admindepartmentid">負責管理的部門ID</param>
        /// <returns>系統管理員資料Json</returns>
        public string View(int PageSize, string userName, string UserID, string admindepartmentid)
        {
            StringBuilder sb = new StringBuilder();
            global::System.Data.DataTable dataTable = new global::System.Data.DataTable();
            // Dividepage builds the paged query: users left-joined to departments on DepartmentID,
            // so users without a matching department still appear with an empty Title. Rows are
            // ordered and indexed by a.userID.
            Base.Page.Dividepage Dividepage = new Base.Page.Dividepage();
            try
            {
                Dividepage.PageSize = PageSize;
                Dividepage.IsMaxPage = true;
                Dividepage.TableName = "[" + tableName + "] as a left join [" + TablePrefix.GetTableName("Manager_Department") + "] as b on (a.[DepartmentID]=b.[ID])";
                Dividepage.OrderBy = "order by a.[userID]";
                Dividepage.Index = "a.[userID]";
                Dividepage.Field = "a.[userID],b.[Title],a.[userName],a.[Email],a.[RoleIDS],a.[LastLoginIP],a.[LastLoginTime],a.[LoginTimes],a.[islock],a.[LoginErrorTimes]";
                // A null userName throws here; the catch logs it and the method returns an empty
                // string. An empty name adds no filter. Any other name adds a LIKE on @UserName
                // wrapped in '%'.
                if (userName.Length > 0)
                {
                    Dividepage.CreateParameter("@UserName", userName, DbType.String);
                    Dividepage.FilterList.Add(" a.[UserName] Like " + Difference.SplitJointString("", new string[] { "'%'", "@UserName", "'%'" }));
                }
                // When the caller's UserID is given, that user is left out of the list, and rows
                // are limited to the departments in admindepartmentid. If that list, with commas
                // removed, is not numeric, the filter '1=0' is added so no rows come back.
                if (!String.IsNullOrEmpty(UserID))
                {
                    Dividepage.CreateParameter("@UserID", UserID, DbType.Int32);
                    Dividepage.FilterList.Add(" a.[UserID]<>@UserID");
                    if (fun.pnumeric(admindepartmentid.Replace(",", "")))
                    {
                        Dividepage.FilterList.Add(" a.[DepartmentID] in(" + admindepartmentid + ")");
                    }
                    else
                    {
                        Dividepage.FilterList.Add(" 1=0");
                    }
                }
                dataTable = Dividepage.getrows();
                // Dividepage.Page and TotalRow are read after getrows has run, so this line must
                // follow it.
                sb.Append(Base.Conn.Json.DataTable2Json(Dividepage.Page, Dividepage.TotalRow, dataTable, null));
            }
            catch (Exception ex)
            {
                Base.Error.Error.WriteError(ex);
            }
            finally
            {
                dataTable.Dispose();
                Dividepage.Dispose();
            }
            // After an exception the builder is still empty, so an empty string is returned
            // instead of JSON.
            return sb.ToString();
        }
        #endregion

        #region SAAS管理員登陷退出
        /// <summary>
        /// 退出
        /// </summary>
        /// <param name="userID">SAAS管理員ID</param>
        /// <returns>影響行數</returns>
        public int UpdateLogout(string userID)
        {
            Database database = new Database();

            // The current local time is passed as formatted text with DbType.DateTime; only
            // LastLoginOutTime changes.
            DbParameter[] parm = new DbParameter[] { 
                database.CreateParameter("@LastLoginOutTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),DbType.DateTime),
                database.CreateParameter("@userID", userID, DbType.Int32) };
            string sqlString = "UPDATE [" + tableName + "] SET [LastLoginOutTime]=@LastLoginOutTime WHERE [userID]=@userID";

            int rowCount = database.GetRowCount(sqlString, parm);
            database.Dispose();
            return rowCount;
        }
        #endregion

        #region 獲取管理用戶名有多少
        /// <summary>
        /// 獲取管理用戶名有多少
        /// </summary>
        /// <param name="userName">管理用戶名</param>
        /// <returns>數量</returns>
        public int GetUserNameCount(string userName)
        {
            Database database = new Database();

            DbParameter[] parm = new DbParameter[]
				{ 
					database.CreateParameter("@userName", userName, DbType.String)
				};
            // Counts rows whose userName matches exactly. The result of GetValue goes straight to
            // int.Parse, without the fun.IsZero step used elsewhere.
            int index = int.Parse(database.GetValue("select count([UserID]) From [" + tableName + "] where [userName]=@userName", parm).ToString());
            database.Dispose();
            return index;
        }
        #endregion

        #region 獲取管理用戶名有多少
        /// <summary>
        /// 獲取管理用戶名有多少
        /// </summary>
        /// <param name="userID">itemID</param>
        /// <param name="userName">管理用戶名</param>
        /// <returns>數量</returns>
        public int GetUserNameCount(string userName, string userID)
        {
            Database database = new Database();

            DbParameter[] parm = new DbParameter[]
				{ 
					database.CreateParameter("@userID", userID, DbType.Int32),
                    database.CreateParameter("@userName", userName, DbType.String)
				};
            // The same count, but excluding userID itself. Renaming a user to the name it already
            // has gives 0 unless another user also holds that name.
            string sqlString = "select count([UserID]) From [" + tableName + "] where [userID]<>@userID and [userName]=@userName";
            int index = int.Parse(database.GetValue(sqlString, parm).ToString());
            database.Dispose();
            return index;
        }
        #endregion

        #region 修改用戶密碼
        /// <summary>
        /// 修改用戶密碼
        /// </summary>
        /// <param name="userID">用戶ID</param>
        /// <param name="newPass">新密碼</param>
        /// <returns>影響行數</returns>
        public int SetUserPass(string userID, string newPass)
        {
            Database database = new Database();

            DbParameter[] parm = new DbParameter[] { 
                database.CreateParameter("@UserPass", newPass, DbType.String),
                database.CreateParameter("@userid", userID, DbType.Int32)
            };
            // newPass is stored as passed, with none of the MD5 step that Update applies.
            string sqlString = "update [" + tableName + "] set [UserPass]=@UserPass where [userid]=@userid";
            int rowCount = database.GetRowCount(sqlString, parm);
            database.Dispose();
            return rowCount;
        }
        #endregion

        #region 設置用戶個性化信息
        /// <summary>
        /// 設置用戶個性化信息
        /// </summary>
        /// <param name="userID">用戶ID</param>
        /// <param name="DirMessage">用戶個性化信息</param>
        /// <returns>影響行數</returns>
        public int SetDirMessage(string userID,string DirMessage)
        {
            Database database = new Database();

            DbParameter[] parm = new DbParameter[] { 
                database.CreateParameter("@DirMessage", DirMessage, DbType.String),
                database.CreateParameter("@userid", userID, DbType.Int32)
            };
            int rowCount = database.GetRowCount("update [" + tableName + "] set [DirMessage]=@DirMessage where [userid]=@userid", parm);
            database.Dispose();
            return rowCount;
        }
        #endregion

        #region 獲取用戶個性化信息
        /// <summary>
        /// 獲取用戶個性化信息
        /// </summary>
        /// <param name="userID">用戶ID</param>
        /// <returns>用戶個性化信息</returns>
        public string GetDirMessage(string userID)
        {
            Database database = new Database();

            DbParameter[] parm = new DbParameter[]
				{ 
					database.CreateParameter("@userid", userID, DbType.Int32)
				};

            // A DBNull column value converts through ToString to an empty string.
            string DirMessage = database.GetValue("Select [DirMessage] From [" + tableName + "] where [userid]=@userid", parm).ToString();
            database.Dispose();
            return DirMessage;
        }
        #endregion

        #region 讀取某個角色的用戶資料庫調用
        /// <summary>
        /// 讀取某個角色的用戶資料庫調用
        /// </summary>
        /// <param name="RoleID">角色RoleID</param>
        /// <returns>包含用戶ID的集合</returns>
        public global::System.Collections.Generic.List<Web.Model.Admin.Manager.Users> ReadOnRoles(string RoleID)
        {
            // RoleID must be one numeric value with no commas, because it is placed straight into
            // the LIKE pattern. Otherwise an empty list is returned without querying.
            if (string.IsNullOrEmpty(RoleID) || !fun.pnumeric(RoleID))
            {
                return new global::System.Collections.Generic.List<Web.Model.Admin.Manager.Users>();
            }
            Database database = new Database();
            // For example, RoleID 5 builds the pattern '%,5,%'. It matches RoleIDS '2,5' (wrapped
            // as ',2,5,') but not '15'.
            global::System.Data.DataTable dataTable = database.GetData("SELECT [UserID] FROM [" + tableName + "] Where (" +
            Difference.SplitJointString("", new string[] { "','", "[RoleIDS]", "','" }) + ") like '%," + RoleID + ",%'");
            database.Dispose();
            global::System.Collections.Generic.List<Web.Model.Admin.Manager.Users> UsersList = new global::System.Collections.Generic.List<Web.Model.Admin.Manager.Users>();
            foreach (global::System.Data.DataRow dr in dataTable.Rows)
            {
                // Only UserID is set on each returned model; other properties keep their defaults.
                Web.Model.Admin.Manager.Users model = new Web.Model.Admin.Manager.Users();
                model.UserID = int.Parse(dr["UserID"].ToString());
                UsersList.Add(model);
            }
            dataTable.Dispose();
            return UsersList;
        }
        #endregion

        #region 讀取管理員信息Arti是否有權限類別管理
        /// <summary>
        /// 讀取管理員信息Arti是否有權限類別管理
        /// </summary>
        /// <returns>包含有權限的管理員的集合</returns>
        public global::System.Collections.Generic.List<Web.Model.Admin.Manager.Users> ReadArtiRole()
        {
            // The list is filled by two queries on one Database, one after the other. A user whose
            // RoleIDS holds 1 can appear once from each pass.
            global::System.Collections.Generic.List<Web.Model.Admin.Manager.Users> UsersList = new global::System.Collections.Generic.List<Web.Model.Admin.Manager.Users>();

            Database database = new Database();
            global::System.Data.DataTable dataTable = new global::System.Data.DataTable();
            // First pass: users whose RoleIDS contains the entry 1, each name given a fixed prefix
            // label.
            dataTable = database.GetData("SELECT distinct [UserID],[UserName] FROM [" + tableName + "] where (" +
            Difference.SplitJointString("", new string[] { "','", "[RoleIDS]", "','" }) + ") like '%,1,%'");
            foreach (global::System.Data.DataRow dr in dataTable.Rows)
            {
                Web.Model.Admin.Manager.Users model = new Web.Model.Admin.Manager.Users();
                model.UserID = int.Parse(dr["UserID"].ToString());
                model.UserName = "[超级管理员]" + dr["UserName"].ToString();
                UsersList.Add(model);
            }
            dataTable.Dispose();

            // Second pass: joins users to Manager_FilePermissions rows whose RoleID is an item of
            // their RoleIDS, or to every permission row when RoleIDS contains 1. It then joins to
            // Manager_MenuFiles entries whose AllUrl begins with '/Arti/Lists.aspx?'. distinct
            // removes duplicates within this pass only.
            dataTable = database.GetData("SELECT distinct [UserID],[UserName] FROM ([" + tableName + "] as c inner join [" +
            TablePrefix.GetTableName("Manager_FilePermissions") + "] as a on ((" +
            Difference.SplitJointString("", new string[] { "','", "c.[RoleIDS]", "','" })
            + ") like " + Difference.SplitJointString("", new string[] { "'%,'", Difference.ToString("", "a.[RoleID]"), "',%'" })
            + " or (" + Difference.SplitJointString("", new string[] { "','", "c.[RoleIDS]", "','" }) + ") like '%,1,%')) Inner Join [" +
            TablePrefix.GetTableName("Manager_MenuFiles") + "] as b on (a.[FileID]=b.[ID]) where b.[AllUrl] Like '/Arti/Lists.aspx?%'");
            // The Database is disposed only after both queries have run.
            database.Dispose();
            foreach (global::System.Data.DataRow dr in dataTable.Rows)
            {
                Web.Model.Admin.Manager.Users model = new Web.Model.Admin.Manager.Users();
                model.UserID = int.Parse(dr["UserID"].ToString());
                // Second-pass names get a different fixed prefix from the one in the first pass.
                model.UserName = "[普通管理员]" + dr["UserName"].ToString();
                UsersList.Add(model);
            }
            dataTable.Dispose();
            return UsersList;
        }
        #endregion

        #region 根據用戶名和角色讀取單條數據
        /// <summary>
        /// 根據用戶名和角色讀取單條數據
        /// </summary>
        /// <param name="RoleIDS">角色</param>
        /// <param name="UserName">用戶名</param>
        /// <returns>UserID</returns>
        public string Read_UsrNameWhere(string RoleIDS, string UserName)
        {
            // RoleIDS is split on commas, and each numeric entry adds one ' or ... like' clause;
            // non-numeric entries are dropped. For example, '2,x,7' yields conditions for 2 and 7
            // only.
            string[] roleIDS = RoleIDS.Split(',');
            string s = "";
            for (int x = 0; x < roleIDS.Length; x++)
            {
                if (fun.pnumeric(roleIDS[x]))
                {
                    s = s + " or " +
                    Difference.SplitJointString("", new string[] { "','", "[roleids]", "','" }) + " like '%," + roleIDS[x] + ",%'";
                }
            }
            string UserID = "";
            // If no entry was numeric, no query runs and the empty string is returned.
            if (s.Length > 0)
            {
                Database database = new Database();
                // Substring(4) removes the leading ' or ' (four characters), so the clauses read
                // '(A or B)'.
                s = "(" + s.Substring(4) + ")";

                DbParameter[] parm = new DbParameter[]
				{ 
					database.CreateParameter("@UserName", UserName, DbType.String)
				};

                // The UserName must match and at least one role clause must hold.
                UserID = database.GetValue("SELECT [UserID] FROM [" + tableName + "] where [UserName]=@UserName and " + s, parm).ToString();
                database.Dispose();
            }
            return UserID;
        }
        #endregion

        #region 列表語言串
        /// <summary>
        /// 讀取未鎖定的管理員列表
        /// </summary>
        /// <returns>管理員集合</returns>
        public global::System.Collections.Generic.List<Web.Model.Admin.Manager.Users> Readlist()
        {
            Database database = new Database();
            global::System.Data.DataTable dataTable = database.GetData("SELECT [UserID],[RoleIDS],[UserName] FROM [" + tableName + "] where [islock]=0");
            database.Dispose();
            global::System.Collections.Generic.List<Web.Model.Admin.Manager.Users> UsersList = new global::System.Collections.Generic.List<Web.Model.Admin.Manager.Users>();
            foreach (global::System.Data.DataRow dr in dataTable.Rows)
            {
                Web.Model.Admin.Manager.Users model = new Web.Model.Admin.Manager.Users();
                model.UserID = int.Parse(dr["UserID"].ToString());
                model.UserName = dr["UserName"].ToString();
                model.RoleIDS = dr["RoleIDS"].ToString();
                UsersList.Add(model);
            }
            dataTable.Dispose();
            return UsersList;
        }
        #endregion

        #region 獲取實體類
        /// <summary>
        /// 獲取實體類
        /// </summary>
        /// <param name="dr">DataRow</param>
        /// <returns>系統管理員實體</returns>
        private Web.Model.Admin.Manager.Users DatRowToModel(global::System.Data.DataRow dr)
        {
            // A missing selected column makes the row lookup throw. The counters go through
            // fun.IsZero before int.Parse, but UserID is parsed directly, so a DBNull UserID (an
            // empty string after ToString) makes int.Parse throw. Dates stay as strings.
            Web.Model.Admin.Manager.Users model = new Web.Model.Admin.Manager.Users();
            model.UserID = int.Parse(dr["UserID"].ToString());
            model.UserName = dr["UserName"].ToString();
            model.UserPass = dr["UserPass"].ToString();
            model.RoleIDS = dr["RoleIDS"].ToString();
            model.IsLock = int.Parse(fun.IsZero(dr["IsLock"].ToString()));
            model.LoginTimes = int.Parse(fun.IsZero(dr["LoginTimes"].ToString()));
            model.LastLoginTime = dr["LastLoginTime"].ToString();
            model.LastLoginIP = dr["LastLoginIP"].ToString();
            model.LastLoginOutTime = dr["LastLoginOutTime"].ToString();
            model.LoginErrorTimes = int.Parse(fun.IsZero(dr["LoginErrorTimes"].ToString()));
            model.Email = dr["Email"].ToString();
            model.DepartmentID = dr["DepartmentID"].ToString();
            model.AdminDepartmentID = dr["AdminDepartmentID"].ToString();
            model.GroupID = dr["groupID"].ToString();
            return model;
        }
        #endregion

        #region SAAS登陷專用
        /// <summary>
        /// 讀取SAAS管理員資料
        /// </summary>
        /// <param name="userName">管理員用戶名</param>
        /// <returns>管理員資料實體</returns>
        public Web.Model.Admin.Manager.Users Read(string userName)
        {
            Database database = new Database();

            DbParameter[] parm = new DbParameter[] { 
                database.CreateParameter("@UserName", userName,DbType.String) };
            // Looks up by UserName instead of userID. If several rows share the name, only the
            // first is mapped; null is returned when none match.
            global::System.Data.DataTable dataTable = database.GetData("SELECT [userID],[groupID],[UserName],[UserPass],[RoleIDS],[IsLock],[LoginTimes],[LastLoginTime],[LastLoginIP],[LastLoginOutTime],[LoginErrorTimes],[Email],[DepartmentID],[AdminDepartmentID] FROM [" + tableName + "] WHERE [UserName]=@UserName", parm);
            database.Dispose();
            Web.Model.Admin.Manager.Users model = null;
            if (dataTable.Rows.Count > 0)
            {
                model = DatRowToModel(dataTable.Rows[0]);
            }
            dataTable.Dispose();
            return model;
        }

        /// <summary>
        /// 更新上次登錄時間和登錄次數
        /// </summary>
        /// <param name="userID">管理員ID</param>
        /// <param name="LastLoginIP">登錄IP</param>
        /// <returns>影響行數</returns>
        public int SaveLoginMessage(string userID, string LastLoginIP)
        {
            Database database = new Database();

            DbParameter[] parm = new DbParameter[]
				{ 
					database.CreateParameter("@LastLoginTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), DbType.DateTime),
					database.CreateParameter("@LastLoginIP", LastLoginIP, DbType.String),
					database.CreateParameter("@userID", userID, DbType.Int32)
				};
            // Increments LoginTimes, stamps the time and IP, and resets LoginErrorTimes to 0, all
            // in one statement.
            int rowCount = database.GetRowCount("UPDATE [" + tableName + "] SET [LoginTimes]=[LoginTimes]+1,[LastLoginTime]=@LastLoginTime,[LastLoginIP]=@LastLoginIP,[LoginErrorTimes]=0 WHERE [userID]=@userID", parm);
            database.Dispose();
            return rowCount;
        }

        /// <summary>
        /// 更新上次登錄時間並清零登錄錯誤次數
        /// </summary>
        /// <param name="userID">管理員ID</param>
        /// <param name="LastLoginIP">登錄IP</param>
        /// <returns>影響行數</returns>
        public int SaveLoginErrorMessage(string userID, string LastLoginIP)
        {
            Database database = new Database();

            DbParameter[] parm = new DbParameter[]
				{ 
					database.CreateParameter("@LastLoginTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), DbType.DateTime),
					database.CreateParameter("@LastLoginIP", LastLoginIP, DbType.String),
					database.CreateParameter("@userID", userID, DbType.Int32)
				};
            // Same as SaveLoginMessage, except that LoginTimes is left unchanged.
            string sqlString = "UPDATE [" + tableName + "] SET [LastLoginTime]=@LastLoginTime,[LastLoginIP]=@LastLoginIP,[LoginErrorTimes]=0 WHERE [userID]=@userID";
            int rowCount = database.GetRowCount(sqlString, parm);
            database.Dispose();
            return rowCount;
        }


        /// <summary>
        /// 保存登錄錯誤次數
        /// </summary>
        /// <param name="userID">管理員ID</param>
        /// <param name="LastLoginIP">登錄IP</param>
        /// <returns>影響行數</returns>
        public int SaveLoginErrorNum(string userID, string LastLoginIP)
        {
            Database database = new Database();

            DbParameter[] parm = new DbParameter[]
				{ 
					database.CreateParameter("@LastLoginTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), DbType.DateTime),
					database.CreateParameter("@LastLoginIP", LastLoginIP, DbType.String),
					database.CreateParameter("@userID", userID, DbType.Int32)
				};
            // Adds one to LoginErrorTimes per call and also overwrites LastLoginTime and
            // LastLoginIP. SaveLoginMessage or SaveLoginErrorMessage sets the counter back to 0.
            int rowCount = database.GetRowCount("UPDATE [" + tableName + "] SET [LoginErrorTimes]=[LoginErrorTimes]+1,[LastLoginTime]=@LastLoginTime,[LastLoginIP]=@LastLoginIP WHERE [userID]=@userID", parm);
            database.Dispose();
            return rowCount;
        }
        #endregion
    }
}
