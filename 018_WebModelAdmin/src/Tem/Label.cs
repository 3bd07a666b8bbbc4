/*
 * A template label with its type, content and owning UserID, each property defaulting to an empty
 * string.
 */
namespace Web.Model.Admin.Tem
{
    /// <summary>
    /// 标签
    /// </summary>
    public class Label
    {
        public string ID { get; set; } = "";
        public string Title { get; set; } = "";
        public string Type { get; set; } = "";
        public string LabelType { get; set; } = "";
        public string Content { get; set; } = "";
        public string UserID { get; set; } = "";
    }
}
