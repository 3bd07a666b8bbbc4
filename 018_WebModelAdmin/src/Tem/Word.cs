/*
 * One field of a data model, linked by Mdbid, with its type, flags and DefaultValue all stored as
 * strings that default to empty.
 */
namespace Web.Model.Admin.Tem
{
    /// <summary>
    /// 模型字段
    /// </summary>
    public class Word
    {
        public string Id { get; set; } = "";
        public string Title { get; set; } = "";
        public string Wordname { get; set; } = "";
        public string Type { get; set; } = "";
        public string Show { get; set; } = "";
        public string Search { get; set; } = "";
        public string Sort { get; set; } = "";
        public string Get { get; set; } = "";
        public string Mdbid { get; set; } = "";
        public string Iscolstat { get; set; } = "";
        public string IsProperty { get; set; } = "";
        public string IsFullSearch { get; set; } = "";
        /// <summary>
        /// IsDefault and DefaultValue are separate, so DefaultValue can be set while IsDefault
        /// stays empty.
        /// </summary>
        public string IsDefault { get; set; } = "";
        public string DefaultValue { get; set; } = "";
    }
}
