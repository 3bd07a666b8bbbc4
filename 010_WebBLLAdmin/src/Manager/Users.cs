using System.Collections.Generic;
using System.Data.SqlClient;
using Web.Model.Admin.Manager;
using Web.DAL.Admin.Manager;
using static Base.Conn.Json;
using Base.Fun;

namespace Web.BLL.Admin.Manager
{
    /// <summary>
    /// Users 的摘要说明。
    /// </summary>
    public class Users
    {
        /// <summary>
        /// Each instance holds its own data-layer object, created with the instance; every method
        /// below passes straight through to it.
        /// </summary>
        private Web.DAL.Admin.Manager.Users UsersDAL = new Web.DAL.Admin.Manager.Users();
        public Users()
		{
		}

        /// <summary>
        ///添加信息
        /// </summary>
        /// <param name="UserModel">信息实体</param>
        /// <returns>信息实体</returns>
        public Web.Model.Admin.Manager.Users Insert(Web.Model.Admin.Manager.Users UserModel)
        {
            return UsersDAL.Insert(UserModel);
        }


        /// <summary>
        ///更新信息
        /// </summary>
        /// <param name="UserModel">信息实体</param>
        /// <returns>影响行数</returns>
        public int Update(Web.Model.Admin.Manager.Users UserModel, bool IsOperate)
        {
            // IsOperate is handed unchanged to the data layer; this layer adds no checks of its
            // own before the update.
            return UsersDAL.Update(UserModel, IsOperate);
        }

        /// <summary>
        /// Takes only a department ID and no user, so the update may reach every user row tied to
        /// that department.
        /// </summary>
        public int Update_DepartmentID(string DepartmentID)
        {
            return UsersDAL.Update_DepartmentID(DepartmentID);
        }
        /// <summary>
        /// 判断此用户是否是管理员（大于0中管理员）
        /// </summary>
        /// <param name="userID">用户ID</param>
        /// <returns>大于0则是管理员</returns>
        public int IsAdminCount(string userID)
        {
           // Callers treat any count above zero as administrator; zero means not an administrator.
           return UsersDAL.IsAdminCount(userID);
        }
        /// <summary>
        ///删除信息
        /// </summary>
        /// <param name="userID">ID</param>
        /// <returns>影响行数</returns>
        public int Delete(string userID)
        {
            return UsersDAL.Delete(userID);
        }


        /// <summary>
        ///得到信息实体
        /// </summary>
        /// <param name="userID">userID</param>
        /// <returns>信息实体</returns>
        public Web.Model.Admin.Manager.Users View(string userID)
        {
            return UsersDAL.View(userID);
        }

        /// <summary>
        ///信息锁定
        /// </summary>
        /// <param name="userID">ID</param>
        /// <returns>影响行数</returns>
        public int SetLock(string userID, string IsLock)
        {
            return UsersDAL.SetLock(userID, IsLock);
        }


        /// <summary>
        ///得到列表
        /// </summary>
        /// <param name="PageSize">列表行数</param>
        ///<param name="userName">用户名</param>
        ///<param name="userID">ID</param>
        /// <param name="admindepartmentid">部门ID</param>
        /// <returns>Json格式列表</returns>
        public string View(int PageSize, string userName, string UserID, string admindepartmentid)
        {
            // Returns the page as a Json string, not entities; PageSize is the number of rows per
            // page.
            return UsersDAL.View(PageSize, userName, UserID, admindepartmentid);
        }

        /// <summary>
        /// 查询用户信息
        /// </summary>
        /// <param name="userName">用户名</param>
        /// <returns>用户实体</returns>
        public Web.Model.Admin.Manager.Users Read(string userName)
        {
            return UsersDAL.Read(userName);
        }

        /// <summary>
        /// 保存登录用户信息
        /// </summary>
        /// <param name="userID">userID</param>
        /// <param name="LastLoginIP">IP地址</param>
        /// <returns>大于0则成功</returns>
        public int SaveLoginMessage(string userID, string LastLoginIP)
        {
            // Called after a successful login to record the login IP; a result above zero means
            // the row was written.
            return UsersDAL.SaveLoginMessage(userID, LastLoginIP);
        }


        /// <summary>
        /// 保存登录错误用户信息
        /// </summary>
        /// <param name="userID">userID</param>
        /// <param name="LastLoginIP">IP地址</param>
        /// <returns>大于0则成功</returns>
        public int SaveLoginErrorMessage(string userID, string LastLoginIP)
        {
            // Records a failed login against the user and IP; SaveLoginErrorNum keeps the count of
            // failures.
            return UsersDAL.SaveLoginErrorMessage(userID, LastLoginIP);
        }

        /// <summary>
        /// 保存登录错误用户的次数
        /// </summary>
        /// <param name="userID">用户ID</param>
        /// <param name="LastLoginIP">登录IP</param>
        /// <returns>大于0成功</returns>
        public int SaveLoginErrorNum(string userID, string LastLoginIP)
        {
            //IP不发生变化时更新登录错误次数
            return UsersDAL.SaveLoginErrorNum(userID, LastLoginIP);
        }


        /// <summary>
        ///退出时保存信息
        /// </summary>
        /// <param name="userID">userID</param>
        /// <returns>大于0成功</returns>
        public int UpdateLogout(string userID)
        {
            return UsersDAL.UpdateLogout(userID);
        }

        /// <summary>
        ///判断UserName是否已经存在
        /// </summary>
        /// <param name="userName">UserName</param>
        /// <returns>行数</returns>
        public int GetUserNameCount(string userName)
        {
            return UsersDAL.GetUserNameCount(userName);
        }


        /// <summary>
        /// This overload also takes the user's own ID, so an edit can check the name against other
        /// users only.
        /// </summary>
        public int GetUserNameCount(string userName, string userID)
        {
            return UsersDAL.GetUserNameCount(userName, userID);
        }

        /// <summary>
        /// 修改密码
        /// </summary>
        /// <param name="userID">用户ID</param>
        /// <param name="newPass">新密码</param>
        /// <returns>行数</returns>
        public int SetUserPass(string userID, string newPass)
        {
            // newPass goes to the data layer exactly as given; any hashing has to happen before
            // this call.
            return UsersDAL.SetUserPass(userID, newPass);
        }


        /// <summary>
        ///更新允许新建目录字段值
        /// </summary>
        /// <param name="userID">ID</param>
        /// <param name="DirMessage">目录名</param>
        /// <returns>影响行数</returns>
        public int SetDirMessage(string userID, string DirMessage)
        {
            return UsersDAL.SetDirMessage(userID, DirMessage);
        }


        /// <summary>
        /// 读取允许新建目录字段值
        /// </summary>
        /// <param name="userID">UserID</param>
        /// <returns>用户有权限的目录</returns>
        public string GetDirMessage(string userID)
        {
            return UsersDAL.GetDirMessage(userID);
        }


        /// <summary>
        /// 读取使用指定角色的用户
        /// </summary>
        /// <param name="RoleID">角色ID</param>
        /// <returns>用户集合</returns>
        public List<Web.Model.Admin.Manager.Users> ReadOnRoles(string RoleID)
        {
            return UsersDAL.ReadOnRoles(RoleID);
        }

        /// <summary>
        /// 读取含头像的管理员
        /// </summary>
        /// <returns></returns>
        public List<Web.Model.Admin.Manager.Users> ReadArtiRole()
        {
            return UsersDAL.ReadArtiRole();
        }



        /// <summary>
        /// The data-layer result is turned into a bool by fun.pnumeric, so the answer depends on
        /// how that helper reads the returned value.
        /// </summary>
        public bool Read_UsrNameWhere(string RoleIDS, string UserName)
        {
            return fun.pnumeric(UsersDAL.Read_UsrNameWhere(RoleIDS,UserName));
        }


        public List<Web.Model.Admin.Manager.Users> Readlist()
        {
            return UsersDAL.Readlist();
        }

    }
}
