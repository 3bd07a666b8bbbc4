/*
 * Data holder for an admin role, built empty or filled in one step by the three-argument
 * constructor.
 */
using System;

namespace Web.Model.Admin.Manager
{
    /// <summary>
    /// 管理角色
    /// </summary>
    public class Roles
    {
        public Roles()
        {
        }

        /// <summary>
        /// Copies each argument to its property without checks, so null arguments stay null.
        /// </summary>
        public Roles(string id, string roleName, string roleDescription)
        {
            Id = id;
            RoleName = roleName;
            RoleDescription = roleDescription;
        }

        public string Id { get; set; }
        public string RoleName { get; set; }
        public string RoleDescription { get; set; }
    }
}
