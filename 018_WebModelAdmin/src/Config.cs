/*
 * Data holder for whether, and under what title, a field is shown in a category or special.
 * FieldID can hold a ConfigField value.
 */
namespace Web.Model.Admin
{
    /// <summary>
    /// 栏目、专题中字段的显示设置
    /// </summary>
    public class Config
    {
        public string Type { get; set; } = "";
        public string ClassID { get; set; } = "";
        public string FieldID { get; set; } = "";
        public string IsClose { get; set; } = "";
        public string Title { get; set; } = "";
    }
}
