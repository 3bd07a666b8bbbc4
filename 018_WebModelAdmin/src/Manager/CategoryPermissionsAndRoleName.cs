/*
 * Extends CatagroyPermissions with row ID, role name, role description and file permission values,
 * all uninitialised strings that start null.
 */
using System;

namespace Web.Model.Admin.Manager
{
    /// <summary>
    /// 栏目权限及其角色名称、文件权限值
    /// </summary>
    public class CategoryPermissionsAndRoleName : CatagroyPermissions
    {
        public string ID { get; set; }
        public string RoleName { get; set; }
        public string RoleDescription { get; set; }
        public string Fpvalue { get; set; }
        public string FArtipvalue { get; set; }
    }
}
