/*
 * Data holder for list column settings keyed by user, category and type. The column and its width
 * are both kept as strings defaulting to "".
 */
namespace Web.Model.Admin.Content
{
    /// <summary>
    /// 列表显示列设置
    /// </summary>
    public class Model_View
    {
        public string UserID { get; set; } = "";
        public string ClassID { get; set; } = "";
        public string Type { get; set; } = "";
        public string IsType { get; set; } = "";
        public string ListType { get; set; } = "";
        public string Field { get; set; } = "";
        public string Width { get; set; } = "";
    }
}
