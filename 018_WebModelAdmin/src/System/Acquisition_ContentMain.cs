/*
 * Groups a collection job's field options and value settings in two lists, both null until
 * assigned.
 */
using System;
using System.Collections.Generic;

namespace Web.Model.Admin.System
{
    /// <summary>
    /// 采集字段配置
    /// </summary>
    public class Acquisition_ContentMain
    {
        public List<Acquisition_ContentMain_Option> Option { get; set; }
        public List<Acquisition_ContentMain_Value> Value { get; set; }
    }
}
