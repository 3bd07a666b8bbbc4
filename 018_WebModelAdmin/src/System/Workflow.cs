/*
 * An approval workflow with a Title, Content, audit level and type, and an IsOpen flag, all
 * strings with no defaults.
 */
using System;
using System.Collections.Generic;

namespace Web.Model.Admin.System
{
    /// <summary>
    /// 工作流
    /// </summary>
    public class Workflow
    {
        public string ID { get; set; }
        public string Title { get; set; }
        public string Content { get; set; }
        public string AuditLevel { get; set; }
        public string AuditType { get; set; }
        public string IsOpen { get; set; }
    }
}
