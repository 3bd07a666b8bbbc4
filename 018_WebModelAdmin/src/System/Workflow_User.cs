/*
 * One approver on a workflow, linked by WFID, with a Step and an IsAudit flag kept as strings.
 */
using System;
using System.Collections.Generic;

namespace Web.Model.Admin.System
{
    /// <summary>
    /// 工作流审核人
    /// </summary>
    public class Workflow_User
    {
        public string WFID { get; set; }
        public string Type { get; set; }
        public string UserID { get; set; }
        public string Name { get; set; }
        public string Step { get; set; }
        public string IsAudit { get; set; }
    }
}
