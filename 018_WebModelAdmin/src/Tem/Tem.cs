/*
 * A content block with its Html, Css and Label text, linked to a template by Listid.
 */
namespace Web.Model.Admin.Tem
{
    /// <summary>
    /// 区块
    /// </summary>
    public class Tem
    {
        public string Id { get; set; } = "";
        public string Title { get; set; } = "";
        public string Listid { get; set; } = "";
        public string Html { get; set; } = "";
        public string Css { get; set; } = "";
        public string Label { get; set; } = "";
        public string IsJs { get; set; } = "";
        public string TemMessage { get; set; } = "";
        /// <summary>
        /// CssModiTime is a string defaulting to empty, like the style time fields on List.
        /// </summary>
        public string CssModiTime { get; set; } = "";
    }
}
