/*
 * One keyword replacement pair, from OldTitle to NewTitle, with OrderID kept as a string.
 */
using System;
using System.Collections.Generic;

namespace Web.Model.Admin.System
{
    /// <summary>
    /// 采集关键词替换
    /// </summary>
    public class Acquisition_KeyWord
    {
        public string ID { get; set; }
        public string OldTitle { get; set; }
        public string NewTitle { get; set; }
        public string OrderID { get; set; }
    }
}
