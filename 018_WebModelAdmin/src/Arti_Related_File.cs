/*
 * Data holder for a file an article references. Type is an int defaulting to 0, while the other
 * fields, ExpirationTime included, are strings.
 */
namespace Web.Model.Admin
{
    /// <summary>
    /// 信息引用的文件（Arti_Related_File）
    /// </summary>
    public class Arti_Related_File
    {
        public string FileID { get; set; } = "";
        public string FileUrl { get; set; } = "";
        public int Type { get; set; }
        public string ExpirationTime { get; set; } = "";
        public string Num { get; set; } = "";
    }
}
