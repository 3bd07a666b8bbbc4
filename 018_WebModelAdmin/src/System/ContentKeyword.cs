/*
 * One content keyword with its Url. Target, ReplaceCount, Type, the flags, Num and OrderID are
 * ints that default to 0.
 */
using System;
using System.Collections.Generic;

namespace Web.Model.Admin.System
{
    /// <summary>
    /// 内容关键词
    /// </summary>
    public class ContentKeyword
    {
        public string ID { get; set; }
        public string Title { get; set; }
        public string Url { get; set; }
        /// <summary>
        /// As ints, these never hold null, unlike Title and Url.
        /// </summary>
        public int Target { get; set; }
        public int ReplaceCount { get; set; }
        public int Type { get; set; }
        public int IsClose { get; set; }
        public int IsSys { get; set; }
        public int Num { get; set; }
        public int OrderID { get; set; }
    }
}
