/*
 * Relation links two models by Mdbid and Relationid, through one field on each side. RelationMdb
 * carries the related table's name, the two field ids and its SqlLink.
 */
namespace Web.Model.Admin.Tem
{
    /// <summary>
    /// 模型关联
    /// </summary>
    public class Relation
    {
        public string Id { get; set; } = "";
        public string Mdbid { get; set; } = "";
        public string Relationid { get; set; } = "";
        public string MdbWordid { get; set; } = "";
        public string RelationWordid { get; set; } = "";
        /// <summary>
        /// IsJoin defaults to an empty string, not "0" like the flags in Mdb.
        /// </summary>
        public string IsJoin { get; set; } = "";
    }

    /// <summary>
    /// 关联模型的表名及字段
    /// </summary>
    public class RelationMdb
    {
        public string MdbName { get; set; } = "";
        public string MdbWordID { get; set; } = "";
        public string RelationWordId { get; set; } = "";
        public string SqlLink { get; set; } = "";
    }
}
