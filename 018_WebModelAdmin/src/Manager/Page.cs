/*
 * Plain data holder for a custom page's Title and Content; all three properties start as null.
 */
using System;

namespace Web.Model.Admin.Manager
{
    /// <summary>
    /// 自定义页面
    /// </summary>
    public class Page
    {
        public string ID { get; set; }
        public string Title { get; set; }
        public string Content { get; set; }
    }
}
