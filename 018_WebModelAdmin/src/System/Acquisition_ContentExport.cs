/*
 * Export settings for collected content. Because it inherits Acquisition, one object carries every
 * job property as well as the export options.
 */
using System;
using System.Collections.Generic;

namespace Web.Model.Admin.System
{
    /// <summary>
    /// 采集内容的导出配置
    /// </summary>
    public class Acquisition_ContentExport : Acquisition
    {
        public string ClassID { get; set; }
        public string Pic { get; set; }
        public string DelXml { get; set; }
        public string IsAudit { get; set; }
        public string LocalUrl { get; set; }
        public string LocalPageUrl { get; set; }
        public string LocalPageUrlGo { get; set; }
        /// <summary>
        /// Value has no initial value and stays null until it is assigned, so check it before
        /// iterating.
        /// </summary>
        public List<Acquisition_ContentExport_Value> Value { get; set; }
    }
}
