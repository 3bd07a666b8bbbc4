/*
 * A template entry, linked to its category by Classid, with its location in Path and FileName.
 */
namespace Web.Model.Admin.Tem
{
    /// <summary>
    /// 模板
    /// </summary>
    public class List
    {
        public List()
        {
        }

        /// <summary>
        /// The constructor sets seven properties; IsNoClassCss keeps "0" and both style time fields
        /// stay empty.
        /// </summary>
        public List(string id, string classid, string title, string path, string issys, string listid, string filename)
        {
            Id = id;
            Classid = classid;
            Title = title;
            Path = path;
            Issys = issys;
            ListID = listid;
            FileName = filename;
        }

        public string Id { get; set; } = "";
        public string Classid { get; set; } = "";
        public string Title { get; set; } = "";
        public string Path { get; set; } = "";
        public string Issys { get; set; } = "";
        public string ListID { get; set; } = "";
        public string FileName { get; set; } = "";
        public string IsNoClassCss { get; set; } = "0";
        /// <summary>样式修改时间</summary>
        public string _CssModiTime { get; set; } = "";
        /// <summary>样式生成时间</summary>
        public string _CssCreateTime { get; set; } = "";
    }
}
