/*
 * Data access for front-end members in All_Users, covering the paged list, lookups, sign-in
 * checks, password and status changes, and profile edits. Each method creates its own Database,
 * runs one parameterised statement or a generic select/insert on tableName, and disposes it before
 * returning. Passwords are written as Base.Fun.Md5.MD5 hashes by Add, Update and both
 * SetUserPassWord overloads. View(UserName, UserPass) and ReadLogin compare the value they are
 * given with the stored column as is. ReadLogin also loads rank and menu data through UserRank and
 * RankJurisdiction.
 */
using System;
using System.Data;
using Base.Conn;
using System.Data.Common;
using System.Collections.Generic;
namespace WebLogin.DAL
{
    /// <summary>
    /// 前台用户
    /// </summary>
    public class User
    {
        #region 字段
        /// <summary>
        /// This table name is used only by the generic select, selectWhere and insert calls. The
        /// hand-written statements name All_Users directly, so changing this field alone does not
        /// move them.
        /// </summary>
        private string tableName = "All_Users";
        #endregion

        #region 读取所有数据
        /// <summary>
        /// 分页读取全部数据
        /// </summary>
        /// <param name="PageSize">每页条数</param>
        /// <param name="UserName">查询参数，会员帐号</param>
        /// <param name="UserEmail">查询参数，会员邮箱</param>
        /// <param name="Status">查询参数，状态</param>
        /// <returns>Json数据</returns>
        public string View(int PageSize, string UserName, string UserEmail, string Status)
        {
            string str = "";
            DataTable table = new DataTable();
            // table and dp are created outside the try so that the finally block can dispose both
            // even when getrows throws.
            Base.Page.Dividepage dp = new Base.Page.Dividepage();
            try
            {
                #region 参数设置
                // A zero or negative page size falls back to 15 rows per page.
                if (PageSize <= 0)
                {
                    PageSize = 15;
                }
                dp.PageSize = PageSize;
                // The left join keeps members whose UserRank matches no rank row. For those
                // members, RankName has no value.
                dp.TableName = "[All_Users] as a Left join [All_UserRank] as b on a.[UserRank]=b.[ID]";
                dp.OrderBy = "order by a.[UserID] Desc";
                dp.Index = "a.[UserID]";
                dp.Field = "a.[UserID],a.[UserName],b.[RankName],a.[UserEmail],a.[RegisterTime],a.[LoginTime],a.[LoginIp],a.[ThreeLogin],a.[Status]";
                // N is the prefix returned by Difference.BigN. It is placed in front of each
                // quoted LIKE literal below.
                string N = Base.DataBase.Difference.BigN("");
                // These filters are built as SQL text rather than parameters, so the search text
                // goes through NoCon before it is placed between the quotes. UserName and
                // UserEmail must not be null, and an empty string skips its filter.
                if (UserName.Length > 0)
                {
                    dp.FilterList.Add(" a.[UserName] like " + N + "'%" + Base.Fun.fun.NoCon(UserName) + "%'");
                }
                if (UserEmail.Length > 0)
                {
                    dp.FilterList.Add(" a.[UserEmail] like " + N + "'%" + Base.Fun.fun.NoCon(UserEmail) + "%'");
                }
                // Status is appended raw only when IsNumeric accepts it. Any text it rejects
                // leaves the status filter off.
                if (Base.Fun.fun.IsNumeric(Status))
                {
                    dp.FilterList.Add(" a.[Status]=" + Status);
                }
                #endregion
                // Page and TotalRow are read from dp after getrows, so they describe the page just
                // fetched.
                table = dp.getrows();
                str = Json.DataTable2Json(dp.Page, dp.TotalRow, table);
            }
            catch (Exception ex) { Base.Error.Error.WriteError(ex); }
            finally { table.Dispose(); dp.Dispose(); }
            // If an exception was caught and logged, this is still an empty string.
            return str;
        }
        #endregion 
        #region 设置头像
        /// <summary>
        /// 设置头像
        /// </summary>
        /// <param name="UserID">用户ID</param>
        /// <param name="UserFaceUrl">头像地址</param>
        public void SetUserFaceUrl(string UserID, string UserFaceUrl)
        {
            // The URL is stored exactly as given. Nothing reports whether a row matched.
            Database database = new Database();
            DbParameter[] dpar = new DbParameter[]{
				database.CreateParameter("@UserFaceUrl", UserFaceUrl,DbType.String)
				,database.CreateParameter("@UserID", UserID,DbType.Int32)
			};
            database.ExeSql("Update [All_Users] Set [UserFaceUrl]=@UserFaceUrl Where [UserID]=@UserID", dpar);
            database.Dispose();
        }
        #endregion
        #region 设置会员类型
        /// <summary>
        /// 设置会员类型
        /// </summary>
        /// <param name="UserID">用户ID</param>
        /// <param name="UserType">会员模型ID</param>
        public void SetUserType(string UserID, string UserType)
        {
            // UserType and UserID must hold integer text because both are sent as Int32. An
            // unknown UserID changes no row and reports nothing.
            Database database = new Database();
            DbParameter[] dpar = new DbParameter[]{
				database.CreateParameter("@UserType", UserType,DbType.Int32)
				,database.CreateParameter("@UserID", UserID,DbType.Int32)
			};
            database.ExeSql("Update [All_Users] Set [UserType]=@UserType Where [UserID]=@UserID", dpar);
            database.Dispose();
        }
        #endregion

        #region 设置会员等级
        /// <summary>
        /// 设置会员等级
        /// </summary>
        /// <param name="OldUserRank">原等级ID</param>
        /// <param name="NewUserRank">新等级ID</param>
        public void SetUserRank(string OldUserRank, string NewUserRank)
        {
            // This moves every member currently at OldUserRank to NewUserRank in one statement,
            // not a single member.
            Database database = new Database();
            DbParameter[] dpar = new DbParameter[]{
				database.CreateParameter("@NewUserRank", NewUserRank,DbType.Int32)
				,database.CreateParameter("@OldUserRank", OldUserRank,DbType.Int32)
			};
            database.ExeSql("Update [All_Users] Set [UserRank]=@NewUserRank Where [UserRank]=@OldUserRank", dpar);
            database.Dispose();
        }
        #endregion

        #region 设置会员密码
        /// <summary>
        /// 设置会员密码
        /// </summary>
        /// <param name="UserID">用户ID</param>
        /// <param name="Old_PassWord">原密码</param>
        /// <param name="New_PassWord">新密码</param>
        /// <returns>更改是否成功</returns>
        public bool SetUserPassWord(string UserID, string Old_PassWord, string New_PassWord)
        {
            Database database = new Database();
            DbParameter[] dpar = new DbParameter[]{
				database.CreateParameter("@New_PassWord", Base.Fun.Md5.MD5(New_PassWord),DbType.String)
				,database.CreateParameter("@UserID", UserID,DbType.Int32)
				,database.CreateParameter("@Old_PassWord",Base.Fun.Md5.MD5(Old_PassWord), DbType.String)
			};
            // The WHERE clause requires the stored hash to equal the hash of Old_PassWord. A wrong
            // old password therefore matches no row, leaves the password unchanged and makes the
            // method return false.
            int i = database.GetRowCount("Update [All_Users] Set [UserPassWord]=@New_PassWord Where [UserID]=@UserID and [UserPassWord]=@Old_PassWord", dpar);
            database.Dispose();
            if (i < 1)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        #endregion

        #region 设置锁定 [会员状态]为[正常]时为[红叉]图片；为[锁定]时为[蓝勾]图片
        /// <summary>
        /// 设置锁定 [会员状态]为[正常]时为[红叉]图片；为[锁定]时为[蓝勾]图片
        /// </summary>
        /// <param name="UserID">用户ID</param>
        /// <returns>操作结果</returns>
        public string SetStatus(string UserID)
        {
            string str = "";
            // The current row is read first because the new status depends on the old one. If the
            // loaded UserID does not equal the one asked for, nothing is written, nothing is
            // logged and an empty string is returned.
            WebLogin.Model.User UserModel = View(UserID);
            if (UserModel.UserID.Equals(UserID))
            {
                Database database = new Database();
                DbParameter[] dpar = new DbParameter[]{
					database.CreateParameter("@UserID", UserID,DbType.Int32)
				};
                // UserModel.Status is not re-read after a write, so the tests below all see the
                // old value. Traced: "0" runs only this branch and becomes 1; "1" becomes 2; "2"
                // becomes 1; any other value writes nothing and leaves str empty.
                if (UserModel.Status.Equals("0"))
                {
                    database.ExeSql("UPDATE [All_Users] SET [Status]=1 WHERE [UserID]=@UserID", dpar);
                    str = "正常(<font color='red'>×</font>)";
                }
                if (UserModel.Status.Equals("1"))
                {
                    database.ExeSql("UPDATE [All_Users] SET [Status]=2 WHERE [UserID]=@UserID", dpar);
                    str = "锁定(<font color='blue'>√</font>)";
                }
                else if (UserModel.Status.Equals("2"))
                {
                    database.ExeSql("UPDATE [All_Users] SET [Status]=1 WHERE [UserID]=@UserID", dpar);
                    str = "正常(<font color='red'>×</font>)";
                }
                database.Dispose();
                // A change entry is logged whenever the member exists, even when no branch
                // matched.
                Base.Log.Log.Add(Base.Log.LogType.修改, "All_Users");
            }
            return str;
        }
        #endregion

        #region 管理员重置会员密码
        /// <summary>
        /// 管理员重置会员密码
        /// </summary>
        /// <param name="UserID">用户ID</param>
        /// <param name="PassWord">新密码</param>
        /// <returns>更改是否成功</returns>
        public bool SetUserPassWord(string UserID, string PassWord)
        {
            Database database = new Database();
            DbParameter[] dpar = new DbParameter[]{
				database.CreateParameter("@UserPassWord", Base.Fun.Md5.MD5(PassWord),DbType.String)
				,database.CreateParameter("@UserID", UserID,DbType.Int32)
			};
            // Unlike the three-argument overload, this one checks no old password. The new hash is
            // written whenever the UserID exists.
            int i = database.GetRowCount("Update [All_Users] Set [UserPassWord]=@UserPassWord Where [UserID]=@UserID", dpar);
            database.Dispose();
            if (i < 1)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        #endregion

        #region 保存文件安全码=========public bool SetPassCode(string UserID, string PassCode)
        /// <summary>
        /// 保存文件安全码
        /// </summary>
        /// <param name="UserID">用户ID</param>
        /// <param name="PassCode">密钥</param>
        public bool SetPassCode(string UserID, string PassCode)
        {
            Database database = new Database();
            DbParameter[] dpar = new DbParameter[]{
				database.CreateParameter("@PassCode", PassCode,DbType.String)
				,database.CreateParameter("@UserID", UserID,DbType.Int32)
			};
            // PassCode is stored as given, not hashed. IsFilePass and FilePassModiPass compare
            // against this same raw value.
            int i = database.GetRowCount("Update [All_Users] Set [PassCode]=@PassCode Where [UserID]=@UserID", dpar);
            database.Dispose();
            if (i < 1)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        #endregion

        #region 删除数据
        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="UserID">用户ID</param>
        /// <returns>删除是否成功</returns>
        public bool Del(string UserID)
        {
            Database database = new Database();
            DbParameter[] dpar = new DbParameter[]{
				database.CreateParameter("@UserID", UserID,DbType.Int32)
			};
            // Only the All_Users row is deleted. The log entry is written whether or not a row
            // matched.
            int i = database.GetRowCount("Delete From [All_Users] Where [UserID]=@UserID", dpar);
            database.Dispose();
            Base.Log.Log.Add(Base.Log.LogType.删除, "All_Users");
            if (i < 1)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        #endregion

        #region 读取一条数据----public WebLogin.Model.User View(string UserID)
        /// <summary>
        /// 读取一条数据
        /// </summary>
        /// <param name="UserID">用户ID</param>
        public WebLogin.Model.User View(string UserID)
        {
            // 实例化
            Database database = new Database();
            // select is given tableName and the ID. SetStatus relies on this read to learn a
            // member's current Status.
            WebLogin.Model.User UserModel = database.select<WebLogin.Model.User>(tableName, UserID);
            database.Dispose();
            return UserModel;
        }
        #endregion
        #region 读取一条数据====public WebLogin.Model.User View(string UserName, string UserPass)
        /// <summary>
        /// 读取一条数据
        /// </summary>
        /// <param name="UserName">会员帐号</param>
        /// <param name="UserPass">会员密码</param>
        public WebLogin.Model.User View(string UserName, string UserPass)
        {
            // 实例化
            Database database = new Database();
            // Name and password are both matched exactly. UserPass must already be in the stored
            // form, the MD5 text Add writes, for a row to match.
            WebLogin.Model.User UserModel = database.selectWhere<WebLogin.Model.User>(tableName, "[UserName]=@UserName and [UserPassWord]=@UserPassWord", new DbParameter[]
			{
				database.CreateParameter("@UserName", UserName,DbType.String)
			   ,database.CreateParameter("@UserPassWord", UserPass,DbType.String)
			});
            Base.Error.Error.WriteError(UserModel.UserID);
            database.Dispose();
            return UserModel;
        }
        #endregion

        #region 是否存在数据
        /// <summary>
        /// 是否存在对应邮箱
        /// </summary>
        /// <param name="UserEmail">用户邮箱</param>
        /// <returns></returns>
        public string IsExitEmail(string UserEmail)
        {
            string str = "";
            Database database = new Database();
            DbParameter[] dpar = new DbParameter[]{
				database.CreateParameter("@UserEmail", UserEmail,DbType.String)
			};
            // The first matching UserID comes back as text. An email shared by several members
            // yields just one of their IDs, and callers judge existence from this string.
            str = database.GetValue("SELECT [UserID] FROM [All_Users] Where UserEmail=@UserEmail", dpar).ToString();
            database.Dispose();
            return str;
        }
        #endregion

        #region 是否存在对应帐号
        /// <summary>
        /// 是否存在对应帐号
        /// </summary>
        /// <param name="UserName">帐号</param>
        /// <returns></returns>
        public string IsExitUserName(string UserName)
        {
            string str = "";
            Database database = new Database();
            DbParameter[] dpar = new DbParameter[]{
				database.CreateParameter("@UserName", UserName,DbType.String)
			};
            // Works like IsExitEmail but matches on UserName. The first matching UserID is
            // returned as text.
            str = database.GetValue("SELECT [UserID] FROM [All_Users] Where UserName=@UserName", dpar).ToString();
            database.Dispose();
            return str;
        }
        #endregion
        #region 判断是否存在--微信OpenId=========public string IsExitOpenId(string OpenId)
        /// <summary>
        ///  判断是否存在--微信OpenId
        /// </summary>
        /// <param name="OpenId">OpenId</param>
        public string IsExitOpenId(string OpenId)
        {
            string str = "";
            Database database = new Database();
            DbParameter[] dpar = new DbParameter[]{
				database.CreateParameter("@OpenId", OpenId,DbType.String)
			};
            // Matches on the OpenId column. The first matching UserID is returned as text.
            str = database.GetValue("SELECT [UserID] FROM [All_Users] Where OpenId=@OpenId", dpar).ToString();
            database.Dispose();
            return str;
        }
        #endregion

        #region 是否存在对应Mobile
        /// <summary>
        /// 是否存在对应Mobile
        /// </summary>
        /// <param name="Mobile">Mobile</param>
        /// <returns></returns>
        public string IsExitMobile(string Mobile)
        {
            string str = "";
            Database database = new Database();
            DbParameter[] dpar = new DbParameter[]{
				database.CreateParameter("@Mobile", Mobile,DbType.String)
			};
            // Matches on the Mobile column exactly as given, with no normalising of the number.
            str = database.GetValue("SELECT [UserID] FROM [All_Users] Where Mobile=@Mobile", dpar).ToString();
            database.Dispose();
            return str;
        }
        #endregion
        #region 获得用户当前状态=========public string UserStatus(string UserID)
        /// <summary>
        /// 获得用户当前状态
        /// </summary>
        /// <param name="UserID">用户ID</param>
        public string UserStatus(string UserID)
        {
            string str = "";
            Database database = new Database();
            DbParameter[] dpar = new DbParameter[]{
				database.CreateParameter("@UserID", UserID,DbType.Int32)
			};
            // Returns the Status column as text, for example "1". The list filter and SetStatus
            // work on the same column.
            str = database.GetValue("Select [Status] From [All_Users] Where UserID=@UserID", dpar).ToString();
            database.Dispose();
            return str;
        }
        #endregion
        #region 指定会员是否存在-----public bool IsUserNameAndUserEmail(string UserName, string UserEmail,ref string UserID)
        /// <summary>
        /// 指定会员是否存在
        /// </summary>
        /// <param name="UserName">帐号</param>
        /// <param name="UserEmail">邮箱</param>
        /// <param name="UserID">会员ID</param>
        public bool IsUserNameAndUserEmail(string UserName, string UserEmail, ref string UserID)
        {
            string str = "";
            Database database = new Database();
            DbParameter[] dpar = new DbParameter[]{
				database.CreateParameter("@UserName", UserName,DbType.String)
				,database.CreateParameter("@UserEmail", UserEmail,DbType.String)
			};
            // Only members with Status 1 are found. The returned text is copied into UserID, and
            // the result is true only when pnumeric accepts that same text.
            str = database.GetValue("Select [UserID] From [All_Users] Where [Status]=1 and [UserName]=@UserName and [UserEmail]=@UserEmail", dpar).ToString();
            database.Dispose();
            UserID = str;
            return Base.Fun.fun.pnumeric(str);
        }
        #endregion

        #region 文件密钥是否Ok==public bool IsFilePass(string UserID, string PassCode)
        /// <summary>
        /// 文件密钥是否Ok
        /// </summary>
        /// <param name="UserID">用户ID</param>
        /// <param name="PassCode">文件密钥</param>
        /// <returns>文件密钥是否已经过期</returns>
        public bool IsFilePass(string UserID, string PassCode)
        {
            Database database = new Database();
            DbParameter[] dpar = new DbParameter[]{
				database.CreateParameter("@UserID", UserID,DbType.Int32)
			};
            // The stored code is read only for members with Status 0 or 1. It is then compared
            // with PassCode by exact, case-sensitive string equality.
            string str = database.GetValue("Select [PassCode] From [All_Users] Where ([Status]=1 or [Status]=0) and [UserID]=@UserID", dpar).ToString();
            database.Dispose();
            return str.Equals(PassCode);
        }
        #endregion

        #region 验证Email码=======public bool IsEmailReg(string UserID, string EmailCode)
        /// <summary>
        /// 验证Email码
        /// </summary>
        /// <param name="UserID">用户ID</param>
        /// <param name="EmailCode">Email验证码</param>
        /// <returns></returns>
        public bool IsEmailReg(string UserID, string EmailCode)
        {
            Database database = new Database();
            DbParameter[] dpar = new DbParameter[]{
				database.CreateParameter("@UserID", UserID,DbType.Int32)
			};
            // Only members with Status 0 are considered. UserEmailReg writes Status 0 and
            // EmailCode together, which is the state this query reads.
            string str = database.GetValue("Select [EmailCode] From [All_Users] Where [Status]=0 and [UserID]=@UserID", dpar).ToString();
            database.Dispose();
            return str.Equals(EmailCode);
        }
        #endregion

        #region 文件密钥过期=========public bool FilePassModiPass(string UserID, string PassCode,string UserPass)
        /// <summary>
        /// 文件密钥过期
        /// </summary>
        /// <param name="UserID">用户ID</param>
        /// <param name="PassCode">文件密钥</param>
        /// <param name="UserPass">用户密码</param>
        /// <returns>成功与否</returns>
        public bool FilePassModiPass(string UserID, string PassCode, string UserPass)
        {
            Database database = new Database();
            DbParameter[] dpar = new DbParameter[]{
				database.CreateParameter("@UserPassWord", Base.Fun.Md5.MD5(UserPass),DbType.String)
				,database.CreateParameter("@UserID", UserID,DbType.Int32)
				,database.CreateParameter("@PassCode", PassCode,DbType.String)
			};
            // One statement both checks and uses up the code. It matches only Status 0 or 1 with
            // an equal PassCode, then writes the new password hash, empties PassCode and sets
            // Status 1, so a used code no longer matches. The result is true when a row changed.
            int i = database.GetRowCount("Update [All_Users] Set [UserPassWord]=@UserPassWord,[PassCode]='',[Status]=1 Where ([Status]=1 or [Status]=0) and [UserID]=@UserID and [PassCode]=@PassCode", dpar);
            database.Dispose();
            return (i > 0);
        }
        #endregion

        #region 写入登陆时间========public void UpdateLogin(string UserID, string LoginTime, string LoginIP)
        /// <summary>
        /// 写入登陆时间
        /// </summary>
        /// <param name="UserID">用户ID</param>
        /// <param name="LoginTime">登陆时间</param>
        /// <param name="LoginIP">登陆IP</param>
        public void UpdateLogin(string UserID, string LoginTime, string LoginIP)
        {
            // 实例化
            Database database = new Database();
            // LoginTime is text sent as a DateTime parameter, so it must be in a form the provider
            // can convert.
            DbParameter[] dpar = new DbParameter[]{
				database.CreateParameter("@LoginTime", LoginTime,DbType.DateTime)
				,database.CreateParameter("@LoginIP", LoginIP,DbType.String)
				,database.CreateParameter("@UserID", UserID,DbType.Int32)
			};
            database.ExeSql("Update [All_users] set [LoginTime]=@LoginTime,[LoginIP]=@LoginIP Where [UserID]=@UserID", dpar);
            database.Dispose();
        }
        #endregion
        #region 设置邮箱状态为：已通过验证
        /// <summary>
        /// 设置邮箱状态为：已通过验证
        /// </summary>
        /// <param name="UserID">用户ID</param>
        /// <param name="EmailCode">Email验证时用到的密钥</param>
        public void UserEmailReg(string UserID, string EmailCode)
        {
            // 实例化
            Database database = new Database();
            DbParameter[] dpar = new DbParameter[]{
				database.CreateParameter("@EmailCode", EmailCode,DbType.String)				
				,database.CreateParameter("@UserID", UserID,DbType.Int32)
			};
            // Status is set to 0 together with the new EmailCode. IsEmailReg later reads EmailCode
            // only while Status is still 0.
            database.ExeSql("UPDATE [All_Users] set [Status]=0,[EmailCode]=@EmailCode Where [UserID]=@UserID", dpar);
            database.Dispose();
        }
        #endregion
        #region 设置Email验证状态----public void SetEmailStatus(string UserID, string UserEmail, string Status)
        /// <summary>
        /// 设置Email验证状态
        /// </summary>
        /// <param name="UserID">用户ID</param>
        /// <param name="UserEmail">修改后的新邮箱</param>
        /// <param name="Status">0:未通过验证 1：已通过验证 2：邮箱已经修改，未验证</param>
        public void SetEmailStatus(string UserID, string UserEmail, string Status)
        {
            // 实例化
            Database database = new Database();
            // Status is sent as Int32. Its documented values 0, 1 and 2 overwrite the same Status
            // column that SetStatus and the login checks read.
            DbParameter[] dpar = new DbParameter[]{
				database.CreateParameter("@Status", Status,DbType.Int32)
				,database.CreateParameter("@UserEmail", UserEmail,DbType.String)
				,database.CreateParameter("@UserID", UserID,DbType.Int32)
			};
            database.ExeSql("UPDATE [All_Users] set [Status]=@Status,[UserEmail]=@UserEmail Where [UserID]=@UserID", dpar);
            database.Dispose();
        }
        #endregion
        #region 增加一个会员----public WebLogin.Model.User Add(WebLogin.Model.User UserModel)
        /// <summary>
        /// 增加一个会员
        /// </summary>
        /// <param name="UserModel">会员实体</param>
        public WebLogin.Model.User Add(WebLogin.Model.User UserModel)
        {
            // The password in the caller's model is replaced by its hash before the insert. The
            // returned model therefore holds the hashed value, not the plain text.
            UserModel.UserPassword = Base.Fun.Md5.MD5(UserModel.UserPassword);
            // 实例化
            Database database = new Database();
            // insert yields the new row's ID, which is stored in the model as text.
            UserModel.UserID = database.insert<WebLogin.Model.User>(tableName, UserModel).ToString();
            database.Dispose();
            return UserModel;
        }
        #endregion
        #region 修改一个会员---- public void Update(WebLogin.Model.User UserModel)
        /// <summary>
        /// 修改一个会员
        /// </summary>
        /// <param name="UserModel">会员实体</param>
        public void Update(WebLogin.Model.User UserModel)
        {
            // 实例化
            Database database = new Database();
            List<DbParameter> dpar = new List<DbParameter>();
            dpar.Add(database.CreateParameter("@UserName", UserModel.UserName, DbType.String));
            dpar.Add(database.CreateParameter("@Name", UserModel.Name, DbType.String));
            dpar.Add(database.CreateParameter("@UserEmail", UserModel.UserEmail, DbType.String));
            dpar.Add(database.CreateParameter("@UserFaceUrl", UserModel.UserFaceUrl, DbType.String));
            // A null or empty UserPassword keeps the existing password. The parameter is added,
            // and the SET clause extended, only when a value is present. The two checks must stay
            // in step, or the statement would reference a parameter that was never added, or the
            // reverse.
            if (!string.IsNullOrEmpty(UserModel.UserPassword))
            {
                dpar.Add(database.CreateParameter("@UserPassWord", Base.Fun.Md5.MD5(UserModel.UserPassword), DbType.String));
            }
            dpar.Add(database.CreateParameter("@UserSex", UserModel.UserSex, DbType.Int32));
            dpar.Add(database.CreateParameter("@UserID", UserModel.UserID, DbType.Int32));
            // The ToString on ExeSql_List's result is discarded, and nothing reports whether a row
            // matched.
            database.ExeSql_List("Update [All_Users] set [UserName]=@UserName,[Name]=@Name,[UserEmail]=@UserEmail,[UserFaceUrl]=@UserFaceUrl" + (!string.IsNullOrEmpty(UserModel.UserPassword) ? ",[UserPassWord]=@UserPassWord" : "") + ",[UserSex]=@UserSex Where [UserID]=@UserID", dpar).ToString();
            database.Dispose();
        }
        #endregion
        #region 修改一个会员----public void Update(string UserSex, string Name, string UserID)
        /// <summary>
        /// 修改一个会员
        /// </summary>
        /// <param name="UserSex">性别</param>
        /// <param name="Name">会员昵称</param>
        /// <param name="UserID">会员ID</param>
        public void Update(string UserSex, string Name, string UserID)
        {
            // 实例化
            Database database = new Database();
            // UserSex is sent as String here, while the model-based Update sends it as Int32.
            DbParameter[] dpar = new DbParameter[]{
				database.CreateParameter("@UserSex", UserSex,DbType.String)
				,database.CreateParameter("@Name", Name,DbType.String)
				,database.CreateParameter("@UserID", UserID,DbType.Int32)
			};
            database.ExeSql("Update [All_Users] Set [UserSex]=@UserSex,[Name]=@Name Where [UserID]=@UserID", dpar);
            database.Dispose();
        }
        #endregion

        #region 登陆判断-====public WebLogin.Model.Login ReadLogin(string UserID,string  UserPass)
        /// <summary>
        /// 登陆判断
        /// </summary>
        /// <param name="UserID">用户ID</param>
        /// <param name="UserPass">密码</param>
        /// <returns>用户信息</returns>
        public WebLogin.Model.Login ReadLogin(string UserID, string UserPass)
        {
            // 实例化
            WebLogin.Model.Login lm = new WebLogin.Model.Login();
            Database database = new Database();
            // The row is fetched by ID alone. The password is compared in code below rather than
            // in SQL.
            DataTable table = database.GetData("select top 1 [UserID],[UserName],[Name],[UserEmail],[UserFaceUrl],[UserRank],[UserType],[UserPassWord],[ThreeLogin] from [All_users] where [UserID]=@UserID", new DbParameter[]
			{
				database.CreateParameter("@UserID", UserID,DbType.Int32)
			});
            database.Dispose();
            // UserPass is compared with the stored UserPassWord exactly, so it must be given in
            // the stored hashed form. On a mismatch or an unknown ID, the newly constructed Login
            // is returned with its default field values.
            if (table.Rows.Count > 0 && table.Rows[0]["UserPassWord"].ToString().Equals(UserPass))
            {
                lm.UserID = table.Rows[0]["UserID"].ToString();
                lm.UserName = table.Rows[0]["UserName"].ToString();
                lm.Name = table.Rows[0]["Name"].ToString();
                lm.UserEmail = table.Rows[0]["UserEmail"].ToString();
                lm.UserFaceUrl = table.Rows[0]["UserFaceUrl"].ToString();
                lm.UserPassWord = table.Rows[0]["UserPassWord"].ToString();
                lm.UserType = table.Rows[0]["UserType"].ToString();
                WebLogin.DAL.UserRank RankDAL = new UserRank();
                // A rank is read only when the stored UserRank is numeric. Traced: UserRank "3"
                // reads rank 3; if that read yields no numeric id, or the column held no number,
                // ReadOnDef supplies the default rank instead.
                if (Base.Fun.fun.pnumeric(table.Rows[0]["UserRank"].ToString()))
                {
                    lm.UserRank = RankDAL.Read(table.Rows[0]["UserRank"].ToString());
                }
                if (!Base.Fun.fun.pnumeric(lm.UserRank.id))
                {
                    lm.UserRank = RankDAL.ReadOnDef();
                }
                // Menu entries are loaded only once a rank with a numeric id is known.
                if (Base.Fun.fun.pnumeric(lm.UserRank.id))
                {
                    WebLogin.DAL.RankJurisdiction JurisdictionDAL = new RankJurisdiction();
                    lm.UserMenu = JurisdictionDAL.ReadList(lm.UserRank.id);
                }
                // Any non-empty ThreeLogin value sets UserThree to true. Otherwise it keeps the
                // value a new Login starts with.
                if (table.Rows[0]["ThreeLogin"].ToString().Length > 0) { lm.UserThree = true; }
            }
            table.Dispose();
            return lm;
        }
        #endregion
    }
}
