/*
 * Data holder for a role's permission values on a category or special. The properties have no
 * initializer and start null.
 */
using System;

namespace Web.Model.Admin.Manager
{
    /// <summary>
    /// 角色的栏目/专题权限
    /// </summary>
    public class CatagroyPermissions
    {
        public string RoleID { get; set; }
        public string Type { get; set; }
        public string ClassID { get; set; }
        public string Pvalue { get; set; }
        public string PArtiValue { get; set; }
    }
}
