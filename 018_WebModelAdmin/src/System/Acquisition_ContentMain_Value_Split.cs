/*
 * One split step: Num and Exist are ints that default to 0, and SplitValue is a string.
 */
using System;
using System.Collections.Generic;

namespace Web.Model.Admin.System
{
    /// <summary>
    /// 采集值的分割项
    /// </summary>
    public class Acquisition_ContentMain_Value_Split
    {
        public int Num { get; set; }
        public int Exist { get; set; }
        public string SplitValue { get; set; }
    }
}
