/*
 * A role's permission value for one menu file. RoleID, FileID and PValue are strings that start
 * null.
 */
using System;

namespace Web.Model.Admin.Manager
{
    /// <summary>
    /// 角色的菜单文件权限
    /// </summary>
    public class Manager_FilePermissions
    {
        public string RoleID { get; set; }
        public string FileID { get; set; }
        public string PValue { get; set; }
    }
}
