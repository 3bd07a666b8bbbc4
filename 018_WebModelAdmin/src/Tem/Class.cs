/*
 * Two data holders for template categories. Class stores the MdbId link, and ClassAndMdb carries
 * the linked model's name, MdbName, in its place.
 */
namespace Web.Model.Admin.Tem
{
    /// <summary>
    /// 模板类别
    /// </summary>
    public class Class
    {
        public Class()
        {
        }

        /// <summary>
        /// The lowercase parameters isyes and mdbid map to Isyes and MdbId. A null passed in
        /// overwrites the empty default.
        /// </summary>
        public Class(string id, string title, string path, string isyes, string mdbid)
        {
            Id = id;
            Title = title;
            Path = path;
            Isyes = isyes;
            MdbId = mdbid;
        }

        public string Id { get; set; } = "";
        public string Title { get; set; } = "";
        public string Path { get; set; } = "";
        /// <summary>是否系统("1"/"0")</summary>
        public string Isyes { get; set; } = "";
        public string MdbId { get; set; } = "";
    }

    /// <summary>
    /// 模板类别及所属模型名称
    /// </summary>
    public class ClassAndMdb
    {
        public string Id { get; set; } = "";
        public string Title { get; set; } = "";
        public string Path { get; set; } = "";
        public string MdbName { get; set; } = "";
    }
}
