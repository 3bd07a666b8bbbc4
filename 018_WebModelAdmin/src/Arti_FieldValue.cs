/*
 * Data holder pairing one field's ID and name with its value for an article. All three are strings
 * and stay "" when the empty constructor is used.
 */
namespace Web.Model.Admin
{
    /// <summary>
    /// 信息中一个字段的值
    /// </summary>
    public class Arti_FieldValue
    {
        public Arti_FieldValue()
        {
        }

        public Arti_FieldValue(string FieldId, string FieldName, string FieldValue)
        {
            this.FieldId = FieldId;
            this.FieldName = FieldName;
            this.FieldValue = FieldValue;
        }

        public string FieldId { get; set; } = "";
        public string FieldName { get; set; } = "";
        public string FieldValue { get; set; } = "";
    }
}
