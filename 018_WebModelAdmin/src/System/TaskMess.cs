/*
 * A task message addressed by UserID and RoleID and tied to a Type, ClassID and ArtiID.
 */
using System;
using System.Collections.Generic;

namespace Web.Model.Admin.System
{
    /// <summary>
    /// 任务消息
    /// </summary>
    public class TaskMess
    {
        public string ID { get; set; }
        public string MessType { get; set; }
        public string UserID { get; set; }
        public string RoleID { get; set; }
        public string Type { get; set; }
        public string ClassID { get; set; }
        public string ArtiID { get; set; }
        public string Content { get; set; }
        /// <summary>
        /// AddTime is a DateTime, so when it is not set it holds DateTime.MinValue rather than
        /// null.
        /// </summary>
        public DateTime AddTime { get; set; }
    }
}
