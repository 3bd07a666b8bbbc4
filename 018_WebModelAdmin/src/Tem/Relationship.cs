/*
 * Relationship links a template to another item by ID, Type and Page. The other three classes hold
 * category and template names for the blocks, extended styles and linked templates that a template
 * uses.
 */
namespace Web.Model.Admin.Tem
{
    /// <summary>
    /// 模板关系
    /// </summary>
    public class Relationship
    {
        public Relationship()
        {
        }

        /// <summary>
        /// listid comes before id, the reverse of the property order. Both are strings, so a
        /// swapped call still compiles.
        /// </summary>
        public Relationship(string listid, string id, string type, string page)
        {
            ListID = listid;
            ID = id;
            Type = type;
            Page = page;
        }

        public string ListID { get; set; } = "";
        public string ID { get; set; } = "";
        public string Type { get; set; } = "";
        public string Page { get; set; } = "";
    }

    /// <summary>
    /// 模板所用区块
    /// </summary>
    public class RelationshipListModel
    {
        /// <summary>
        /// The Mb-prefixed names sit beside ClassName and ListName as a second category and
        /// template pair.
        /// </summary>
        public string ClassName { get; set; } = "";
        public string ListName { get; set; } = "";
        public string TemName { get; set; } = "";
        public string MbClassName { get; set; } = "";
        public string MbListName { get; set; } = "";
    }

    /// <summary>
    /// 模板所用扩展样式
    /// </summary>
    public class RelationshipListModelPr
    {
        public string ClassName { get; set; } = "";
        public string ListName { get; set; } = "";
        public string CssName { get; set; } = "";
        /// <summary>
        /// This variant has CssName and StyleName where the block variant has TemName.
        /// </summary>
        public string StyleName { get; set; } = "";
        public string MbClassName { get; set; } = "";
        public string MbListName { get; set; } = "";
    }

    /// <summary>
    /// 关联的模板
    /// </summary>
    public class RelationshipLinkList
    {
        /// <summary>
        /// Keeps only ListID and the two names, all defaulting to empty.
        /// </summary>
        public string ListID { get; set; } = "";
        public string ClassName { get; set; } = "";
        public string ListName { get; set; } = "";
    }
}
