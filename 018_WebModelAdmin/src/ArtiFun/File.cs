/*
 * Data holder for an article attachment row, which can be built empty, with only its owner keys,
 * or fully. The 12-argument constructor chains to the three-argument one for Type, ClassID and
 * ArtiID, then sets the rest. No constructor sets OrderID, so it stays "" unless assigned.
 */
namespace Web.Model.Admin.ArtiFun
{
    /// <summary>
    /// 信息附件（Arti_File）
    /// </summary>
    public class File
    {
        public File()
        {
        }

        public File(string Type, string ClassID, string ArtiID)
        {
            this.Type = Type;
            this.ClassID = ClassID;
            this.ArtiID = ArtiID;
        }

        /// <summary>
        /// Argument order differs from property order (FileMess first, Hits last), so callers must
        /// follow this signature. Every value is a string, numbers included.
        /// </summary>
        public File(string ID, string FileMess, string FileExt, string FileSize, string FileName, string FileUrl,
            string Type, string ClassID, string ArtiID, string FieldID, string FileType, string Hits)
            : this(Type, ClassID, ArtiID)
        {
            this.ID = ID;
            this.FileMess = FileMess;
            this.FileExt = FileExt;
            this.FileSize = FileSize;
            this.FileName = FileName;
            this.FileUrl = FileUrl;
            this.FieldID = FieldID;
            this.FileType = FileType;
            this.Hits = Hits;
        }

        public string ID { get; set; } = "";
        public string Type { get; set; } = "";
        public string FileType { get; set; } = "";
        public string ClassID { get; set; } = "";
        public string ArtiID { get; set; } = "";
        public string FieldID { get; set; } = "";
        public string FileUrl { get; set; } = "";
        public string FileName { get; set; } = "";
        public string FileSize { get; set; } = "";
        public string FileExt { get; set; } = "";
        public string FileMess { get; set; } = "";
        public string Hits { get; set; } = "";
        public string OrderID { get; set; } = "";
    }
}
