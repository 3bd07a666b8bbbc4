/*
 * A style module holding its item, no-item, header, footer, separator and alternate markup pieces,
 * plus its Css, a model link in Mdbid and file details.
 */
namespace Web.Model.Admin.Tem
{
    /// <summary>
    /// 样式模块
    /// </summary>
    public class StyleModule
    {
        public string Id { get; set; } = "";
        public string Title { get; set; } = "";
        public string Item { get; set; } = "";
        public string NoItem { get; set; } = "";
        public string HeaderItem { get; set; } = "";
        public string FooterItem { get; set; } = "";
        public string SeparItem { get; set; } = "";
        public string AlterItem { get; set; } = "";
        /// <summary>
        /// IsSysid and IsUser default to "0" while IsTem starts empty, so code that reads them
        /// should not assume one form.
        /// </summary>
        public string IsSysid { get; set; } = "0";
        public string Css { get; set; } = "";
        public string Mdbid { get; set; } = "";
        public string IsTem { get; set; } = "";
        public string Path { get; set; } = "";
        public string IsUser { get; set; } = "0";
        public string PathFile { get; set; } = "";
        public string CssModiTime { get; set; } = "";
    }
}
