/*
 * Display modes for extra data, numbered 0 to 5. Several names alias one number, so Checkbox and
 * Classify_Yes both equal 1 and compare equal.
 */
namespace Web.Model.Admin.ArtiFun
{
    /// <summary>
    /// 信息附加数据的显示方式
    /// </summary>
    public class InfoView
    {
        /// <summary>
        /// 显示方式（页面参数 View 的值）
        /// </summary>
        public enum InfoViewSelect
        {
            No = 0,
            Classify_Yes = 1, Checkbox = 1, MultipleSelect = 1,
            Classify_No = 2, Radio = 2, ClickSelect = 2, ClassesGroup = 2,
            Intelligent_No = 3, ToAutoComplete = 3, Intelligent = 3,
            Intelligent_Yes = 4, AutoComplete = 4, NoInput = 4,
            Optgroup = 5
        }
    }
}
