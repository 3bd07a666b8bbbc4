/*
 * A custom item group with lowercase property names; id defaults to "" and isclose defaults to
 * "0".
 */
using System;
using System.Collections.Generic;

namespace Web.Model.Admin.System
{
    /// <summary>
    /// 自定义项分组
    /// </summary>
    public class Custom
    {
        public string id { get; set; } = "";
        public string title { get; set; }
        public string isclose { get; set; } = "0";
        public string userroleid { get; set; }
    }
}
