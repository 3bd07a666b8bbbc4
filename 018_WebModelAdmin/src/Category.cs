/*
 * Data holder for a site category, with almost every column stored as a string. TypeList holds the
 * display name of category type n at index n: content, single-page and external link for 0 to 2.
 * Any other index throws IndexOutOfRangeException.
 */
namespace Web.Model.Admin
{
    /// <summary>
    /// 栏目
    /// </summary>
    public class Category
    {
        /// <summary>
        /// 栏目类型（Type 的值作下标）的名称
        /// </summary>
        public static readonly string[] TypeList = { "内容栏目", "单页栏目", "外部链接" };

        public string ClassId { get; set; } = "";
        public string ClassName { get; set; } = "";
        public string ModelId { get; set; } = "";
        public string Property { get; set; } = "";
        /// <summary>
        /// ChildNum is the only string that defaults to "0" instead of "", so a new category reads
        /// as having zero children.
        /// </summary>
        public string ChildNum { get; set; } = "0";
        public string Depth { get; set; } = "";
        public string ParentId { get; set; } = "";
        public string ParentPath { get; set; } = "";
        public string OrderId { get; set; } = "";
        public string InsideOrderId { get; set; } = "";
        public string InsideMaxOrderId { get; set; } = "";
        /// <summary>
        /// CateType is the one int field and defaults to 0; it is separate from the string Type.
        /// </summary>
        public int CateType { get; set; }
        public string Type { get; set; } = "";
        public string ClassUrl { get; set; } = "";
        public string ListUrl { get; set; } = "";
        public string Content { get; set; } = "";
        public string Summary { get; set; } = "";
        public string PicUrl { get; set; } = "";
        public string ClassPic { get; set; } = "";
        public string IsNavi { get; set; } = "";
        public string PageTitle { get; set; } = "";
        public string PageKeyWord { get; set; } = "";
        public string PageDescription { get; set; } = "";
        public string Index_Tem { get; set; } = "";
        public string List_Tem { get; set; } = "";
        public string Content_Tem { get; set; } = "";
        public string Content_Url { get; set; } = "";
        public string Class_Model { get; set; } = "";
        /// <summary>
        /// DoMainId, IsPrivileges and WorkFlowID are strings too, so IDs and flags need parsing
        /// before any numeric use.
        /// </summary>
        public string DoMainId { get; set; } = "";
        public string IsPrivileges { get; set; } = "";
        public string WorkFlowID { get; set; } = "";
        public string Hits { get; set; } = "";
    }
}
