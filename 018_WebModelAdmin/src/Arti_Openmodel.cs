/*
 * Data holder for a field value taken from another model. The constructor puts FieldValue before
 * FieldID and FieldName, unlike Arti_FieldValue, so positional arguments must not be copied
 * between the two.
 */
namespace Web.Model.Admin
{
    /// <summary>
    /// 信息中引用其他模型的字段值
    /// </summary>
    public class Arti_Openmodel
    {
        public Arti_Openmodel()
        {
        }

        public Arti_Openmodel(string ModelID, string FieldValue, string FieldID, string FieldName)
        {
            this.ModelID = ModelID;
            this.FieldValue = FieldValue;
            this.FieldID = FieldID;
            this.FieldName = FieldName;
        }

        public string ModelID { get; set; } = "";
        public string FieldValue { get; set; } = "";
        public string FieldID { get; set; } = "";
        public string FieldName { get; set; } = "";
    }
}
