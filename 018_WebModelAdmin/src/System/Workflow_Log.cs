/*
 * One approval log entry, recording a user's Step and Status against a Type, ClassID and ArtiID.
 */
using System;
using System.Collections.Generic;

namespace Web.Model.Admin.System
{
    /// <summary>
    /// 工作流审核日志
    /// </summary>
    public class Workflow_Log
    {
        public string ID { get; set; }
        public string Type { get; set; }
        public string ClassID { get; set; }
        public string ArtiID { get; set; }
        public string UserName { get; set; }
        public string Step { get; set; }
        public string Status { get; set; }
        public string Content { get; set; }
        /// <summary>
        /// AddTime is a string here, unlike the DateTime in TaskMess, so it must be parsed before
        /// any date comparison.
        /// </summary>
        public string AddTime { get; set; }
    }
}
