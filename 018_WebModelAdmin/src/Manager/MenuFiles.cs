/*
 * Plain data holder for one menu file. Mcid, order and flags are strings with no defaults, so any
 * that are not set stay null.
 */
using System;

namespace Web.Model.Admin.Manager
{
    /// <summary>
    /// 菜单文件
    /// </summary>
    public class MenuFiles
    {
        public string Id { get; set; }
        public string Mcid { get; set; }
        public string FileName { get; set; }
        public string Url { get; set; }
        /// <summary>
        /// Url and AllUrl are separate properties, and nothing here keeps them in step.
        /// </summary>
        public string AllUrl { get; set; }
        public string OrderId { get; set; }
        public string Key { get; set; }
        public string Ishow { get; set; }
        public string Issys { get; set; }
    }
}
