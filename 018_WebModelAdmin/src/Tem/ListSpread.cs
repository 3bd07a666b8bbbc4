/*
 * ListSpread ties an extra style to a template by ListId and to a style module by StyleModuleId.
 * ListSpreadOnStyleModel carries the module's Title instead of those two links.
 */
namespace Web.Model.Admin.Tem
{
    /// <summary>
    /// 模板扩展样式
    /// </summary>
    public class ListSpread
    {
        public string Id { get; set; } = "";
        public string CssName { get; set; } = "";
        public string Css { get; set; } = "";
        public string StyleModuleId { get; set; } = "";
        public string ListId { get; set; } = "";
    }

    /// <summary>
    /// 扩展样式及所用样式模块名称
    /// </summary>
    public class ListSpreadOnStyleModel
    {
        public string Id { get; set; } = "";
        public string CssName { get; set; } = "";
        public string Css { get; set; } = "";
        public string Title { get; set; } = "";
    }
}
