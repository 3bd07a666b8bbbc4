/*
 * Holds a single ClassID string for a category the user has permission for.
 */
using System;

namespace Web.Model.Admin.Manager
{
    /// <summary>
    /// 用户有权限的栏目
    /// </summary>
    public class UserPermissionsCatagroy
    {
        public string ClassID { get; set; }
    }
}
