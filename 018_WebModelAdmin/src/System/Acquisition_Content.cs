/*
 * Records one collected content address, tied to its job through AcqID.
 */
using System;
using System.Collections.Generic;

namespace Web.Model.Admin.System
{
    /// <summary>
    /// 采集到的内容地址
    /// </summary>
    public class Acquisition_Content
    {
        public string ID { get; set; }
        public string AcqID { get; set; }
        public string AddTime { get; set; }
        /// <summary>
        /// IsDown and IsExport start as "0", while the other properties start as null.
        /// </summary>
        public string IsDown { get; set; } = "0";
        public string IsExport { get; set; } = "0";
        public string SourceUrl { get; set; }
    }
}
