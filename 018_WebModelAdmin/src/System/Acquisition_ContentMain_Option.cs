/*
 * One option for locating content, holding All, Num, TagName and NodeValue as strings with no
 * defaults.
 */
using System;
using System.Collections.Generic;

namespace Web.Model.Admin.System
{
    /// <summary>
    /// 采集字段的选项
    /// </summary>
    public class Acquisition_ContentMain_Option
    {
        public string All { get; set; }
        public string Num { get; set; }
        public string TagName { get; set; }
        public string NodeValue { get; set; }
    }
}
