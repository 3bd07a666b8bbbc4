/*
 * Department with ID, title and a Roles string; all three start null.
 */
using System;

namespace Web.Model.Admin.Manager
{
    /// <summary>
    /// 部门
    /// </summary>
    public class Department
    {
        public string ID { get; set; }
        public string Title { get; set; }
        public string Roles { get; set; }
    }
}
