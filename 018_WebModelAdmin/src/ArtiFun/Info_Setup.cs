/*
 * Data holder for a category's extra-data rule, keyed by FieldType, Type and ClassID. The
 * three-argument constructor sets only those keys and leaves IsAlone and IsExpand as "".
 * InfoSetupCategory derives from it.
 */
namespace Web.Model.Admin.ArtiFun
{
    /// <summary>
    /// 信息附加数据的栏目规则（Sys_Arti_Info_Setup）
    /// </summary>
    public class Info_Setup
    {
        public Info_Setup()
        {
        }

        public Info_Setup(string FieldType, string Type, string ClassID)
        {
            this.FieldType = FieldType;
            this.Type = Type;
            this.ClassID = ClassID;
        }

        public string FieldType { get; set; } = "";
        public string Type { get; set; } = "";
        public string ClassID { get; set; } = "";
        public string IsAlone { get; set; } = "";
        public string IsExpand { get; set; } = "";
    }
}
