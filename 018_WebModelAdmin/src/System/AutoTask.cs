/*
 * Data holder for a scheduled task, built empty or filled by the five-argument constructor.
 */
using System;

namespace Web.Model.Admin.System
{
    /// <summary>
    /// 计划任务
    /// </summary>
    public class AutoTask
    {
        public AutoTask()
        {
        }

        /// <summary>
        /// Run and RunTime are not parameters, so after construction Run keeps its "0" default and
        /// RunTime stays null.
        /// </summary>
        public AutoTask(string id, string type, string classID, string content, string autoTime)
        {
            ID = id;
            Type = type;
            ClassID = classID;
            Content = content;
            AutoTime = autoTime;
        }

        public string ID { get; set; }
        public string Type { get; set; }
        public string ClassID { get; set; }
        public string Content { get; set; }
        /// <summary>
        /// A null autoTime passed to the constructor replaces this empty default.
        /// </summary>
        public string AutoTime { get; set; } = "";
        public string Run { get; set; } = "0";
        public string RunTime { get; set; }
    }
}
