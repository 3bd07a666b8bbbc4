/*
 * Data holder for a category or special's ID, name and depth, each a string defaulting to "".
 */
namespace Web.Model.Admin
{
    /// <summary>
    /// 栏目或专题的编号、名称与层级
    /// </summary>
    public class CategorySpecialClassID
    {
        public string ClassID { get; set; } = "";
        public string ClassName { get; set; } = "";
        public string Depth { get; set; } = "";
    }
}
