/*
 * Pairs a value read from a form with the way it was read; FormValue starts empty.
 */
namespace Web.Model.Admin
{
    /// <summary>
    /// 从表单读出的字段值及其取值方式
    /// </summary>
    public class ReadFormTypeValue
    {
        /// <summary>
        /// 取值方式；未设置（0）时按普通文本取值
        /// </summary>
        public enum FormGetType
        {
            HiddenField = 1,
            Float = 2,
            DateTime = 3
        }

        /// <summary>
        /// Left unset, Type is the enum's default of 0, which has no named member and stands for
        /// plain text.
        /// </summary>
        public FormGetType Type { get; set; }
        public string FormValue { get; set; } = "";
    }
}
