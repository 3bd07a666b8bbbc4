/*
 * One custom item, linked to its group by customid and to a parent by parentid, with depth and
 * orderid stored as strings.
 */
using System;
using System.Collections.Generic;

namespace Web.Model.Admin.System
{
    /// <summary>
    /// 自定义项
    /// </summary>
    public class Custom_Item
    {
        public string id { get; set; }
        public string customid { get; set; }
        public string title { get; set; }
        public string parentid { get; set; }
        public string depth { get; set; }
        public string orderid { get; set; }
    }
}
