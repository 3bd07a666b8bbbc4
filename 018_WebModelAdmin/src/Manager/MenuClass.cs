/*
 * Plain data holder for one menu group, with every value, including its order and flags, kept as a
 * string.
 */
using System;

namespace Web.Model.Admin.Manager
{
    /// <summary>
    /// 菜单组
    /// </summary>
    public class MenuClass
    {
        public string Id { get; set; }
        public string Pid { get; set; }
        public string Name { get; set; }
        public string DirectoryName { get; set; }
        public string Key { get; set; }
        /// <summary>
        /// OrderId, Ishow and Issys are strings with no defaults, so sorting or flag tests must
        /// parse them first.
        /// </summary>
        public string OrderId { get; set; }
        public string Ishow { get; set; }
        public string Issys { get; set; }
    }
}
