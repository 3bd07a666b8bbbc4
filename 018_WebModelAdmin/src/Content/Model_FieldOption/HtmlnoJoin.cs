/*
 * One sub-item of a combined field, holding index I, a group flag and its options. OptionList
 * starts null.
 */
using System.Collections.Generic;

namespace Web.Model.Admin.Content.Model_FieldOption
{
    /// <summary>
    /// 组合字段中一个子项的选项
    /// </summary>
    public class HtmlnoJoin
    {
        public int I { get; set; }
        public bool IsGroup { get; set; }
        public List<Option> OptionList { get; set; }
    }
}
