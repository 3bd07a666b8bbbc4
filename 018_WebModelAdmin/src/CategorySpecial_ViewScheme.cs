/*
 * Data holder for a display scheme of a category or special, with its tree position in Depth and
 * ParentID. All fields are strings defaulting to "".
 */
namespace Web.Model.Admin
{
    /// <summary>
    /// 栏目、专题的显示方案
    /// </summary>
    public class CategorySpecial_ViewScheme
    {
        public string Type { get; set; } = "";
        public string ClassID { get; set; } = "";
        public string Title { get; set; } = "";
        public string Depth { get; set; } = "";
        public string ParentID { get; set; } = "";
        public string Default { get; set; } = "";
    }
}
