/*
 * Log entry for a scheduled task run, linked to its task by AtId.
 */
using System;

namespace Web.Model.Admin.System
{
    /// <summary>
    /// 计划任务运行日志
    /// </summary>
    public class AutoTak_Log
    {
        /// <summary>
        /// Marked with IsIndex = true through the data layer's field attribute.
        /// </summary>
        [Base.Conn.Attribute.FieldAttribute(IsIndex = true)]
        public string Id { get; set; }
        public string AtId { get; set; }
        public string Type { get; set; }
        public string Content { get; set; }
        public DateTime AddTime { get; set; }
    }
}
