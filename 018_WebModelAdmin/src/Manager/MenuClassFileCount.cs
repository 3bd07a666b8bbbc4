/*
 * Plain data holder for a menu group's Name with Num, a count stored as a string.
 */
using System;

namespace Web.Model.Admin.Manager
{
    /// <summary>
    /// 菜单组及其文件数
    /// </summary>
    public class MenuClassFileCount
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Num { get; set; }
    }
}
