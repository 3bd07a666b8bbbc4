/*
 * Data holder for one extra-data entry of an article category. Neither constructor sets Num, so it
 * stays "" until assigned.
 */
namespace Web.Model.Admin.ArtiFun
{
    /// <summary>
    /// 信息附加数据（Sys_Arti_Info）
    /// </summary>
    public class Info
    {
        public Info()
        {
        }

        /// <summary>
        /// Sets every property except Num. Numeric-looking columns such as Orders are passed as
        /// strings.
        /// </summary>
        public Info(string Id, string Type, string ClassID, string FieldType, string Title, string Url, string Orders)
        {
            this.Id = Id;
            this.Type = Type;
            this.ClassID = ClassID;
            this.FieldType = FieldType;
            this.Title = Title;
            this.Url = Url;
            this.Orders = Orders;
        }

        public string Id { get; set; } = "";
        public string Type { get; set; } = "";
        public string ClassID { get; set; } = "";
        public string FieldType { get; set; } = "";
        public string Title { get; set; } = "";
        public string Url { get; set; } = "";
        public string Orders { get; set; } = "";
        public string Num { get; set; } = "";
    }
}
