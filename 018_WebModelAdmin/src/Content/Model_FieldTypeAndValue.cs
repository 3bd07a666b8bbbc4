/*
 * Data holder for a field's database type, default and setup values, how the form reads it
 * (ReadFormTypeValue.FormGetType), and keyword flags. Both bools default to false.
 */
namespace Web.Model.Admin.Content
{
    /// <summary>
    /// 字段的数据库类型与默认值
    /// </summary>
    public class Model_FieldTypeAndValue
    {
        public string FieldType { get; set; } = "";
        public string FieldDefaultValue { get; set; } = "";
        public string FieldSetupValue { get; set; } = "";
        public ReadFormTypeValue.FormGetType Type { get; set; }
        public bool IsKeyWords { get; set; }
        public bool IsAddKeyArr { get; set; }
        public string KeyWordForMat { get; set; } = "";
    }
}
