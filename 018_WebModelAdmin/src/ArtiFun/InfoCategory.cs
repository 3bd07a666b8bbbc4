/*
 * Flat data holder joining an extra-data entry with the ID and name of its category. Every field
 * is a string that starts as "".
 */
namespace Web.Model.Admin.ArtiFun
{
    /// <summary>
    /// 信息附加数据及所属栏目
    /// </summary>
    public class InfoCategory
    {
        public string Id { get; set; } = "";
        public string Title { get; set; } = "";
        public string Url { get; set; } = "";
        public string Orders { get; set; } = "";
        public string Num { get; set; } = "";
        public string ClassID { get; set; } = "";
        public string ClassName { get; set; } = "";
    }
}
