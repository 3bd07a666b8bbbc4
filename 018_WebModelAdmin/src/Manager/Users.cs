/*
 * Data holder for a system admin account, mixing int counters and flags with string timestamps,
 * addresses and other values.
 */
using System;

namespace Web.Model.Admin.Manager
{
    /// <summary>
    /// 系统管理员
    /// </summary>
    public class Users
    {
        /// <summary>
        /// UserID is an int here, while UserLogin keeps UserID as a string, so moving a value
        /// between them needs a conversion.
        /// </summary>
        public int UserID { get; set; }
        public string GroupID { get; set; }
        public string UserName { get; set; }
        public string UserPass { get; set; }
        public string RoleIDS { get; set; }
        /// <summary>
        /// IsLock, LoginTimes and LoginErrorTimes are ints and default to 0.
        /// </summary>
        public int IsLock { get; set; }
        public int LoginTimes { get; set; }
        public string LastLoginTime { get; set; }
        public string LastLoginIP { get; set; }
        public string LastLoginOutTime { get; set; }
        public int LoginErrorTimes { get; set; }
        public string Email { get; set; }
        public string DepartmentID { get; set; }
        public string AdminDepartmentID { get; set; }
    }
}
