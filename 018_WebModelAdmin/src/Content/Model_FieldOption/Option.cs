/*
 * One selectable option with display text, stored value and optional group, all defaulting to "".
 */
namespace Web.Model.Admin.Content.Model_FieldOption
{
    /// <summary>
    /// 选项：文本、值、分组
    /// </summary>
    public class Option
    {
        public string Text { get; set; } = "";
        public string Value { get; set; } = "";
        public string Group { get; set; } = "";
    }
}
