/*
 * Result of a scheduled task: isOk is false by default, and message may be null.
 */
using System;

namespace Web.Model
{
    /// <summary>
    /// 计划任务执行结果
    /// </summary>
    public class Task
    {
        public bool isOk { get; set; }
        public string message { get; set; }
    }
}
