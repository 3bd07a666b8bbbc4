/*
 * Plain data holder for one article's generation and audit state. String fields start as "" rather
 * than null, and the four flags default to false.
 */
namespace Web.Model.Admin
{
    /// <summary>
    /// 一条信息的生成与审核状态
    /// </summary>
    public class Arti
    {
        public string ArtiID { get; set; } = "";
        public string ClassID { get; set; } = "";
        public string Title { get; set; } = "";
        public string AddUser { get; set; } = "";
        public string Url { get; set; } = "";
        public string TemPlate { get; set; } = "";
        public string DoMainID { get; set; } = "";
        public string AuditValue { get; set; } = "";
        public bool IsCreate { get; set; }
        public bool IsAudit { get; set; }
        public bool IsStatus { get; set; }
        public bool IsDel { get; set; }
    }
}
