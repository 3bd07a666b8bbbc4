/*
 * One list entry under an export field, holding Type, Num and Field as strings.
 */
using System;
using System.Collections.Generic;

namespace Web.Model.Admin.System
{
    /// <summary>
    /// 导出字段的列表项
    /// </summary>
    public class Acquisition_ContentExport_Value_List
    {
        public string Type { get; set; }
        public string Num { get; set; }
        public string Field { get; set; }
    }
}
