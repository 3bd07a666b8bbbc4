/*
 * One site information field, with its WordName and Title both defaulting to empty.
 */
namespace Web.Model.Admin.Tem
{
    /// <summary>
    /// 站点信息字段
    /// </summary>
    public class WebSiteInfo
    {
        public string Id { get; set; } = "";
        public string WordName { get; set; } = "";
        public string Title { get; set; } = "";
    }
}
