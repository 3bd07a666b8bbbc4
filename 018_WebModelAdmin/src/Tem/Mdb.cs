/*
 * Describes a data model table with its SqlLink, table name, short name, flags and sort level.
 */
namespace Web.Model.Admin.Tem
{
    /// <summary>
    /// 数据模型(表)
    /// </summary>
    public class Mdb
    {
        public Mdb()
        {
        }

        /// <summary>
        /// The constructor leaves IsView, IsSys and Sortrank at their defaults of "0", "0" and 0.
        /// </summary>
        public Mdb(string id, string title, string sqllink, string mdbname, string shortname, string issetup)
        {
            Id = id;
            Title = title;
            SqlLink = sqllink;
            Mdbname = mdbname;
            Shortname = shortname;
            IsSetup = issetup;
        }

        public string Id { get; set; } = "";
        public string Title { get; set; } = "";
        public string SqlLink { get; set; } = "";
        public string Mdbname { get; set; } = "";
        public string Shortname { get; set; } = "";
        public string IsSetup { get; set; } = "0";
        public string IsView { get; set; } = "0";
        public string IsSys { get; set; } = "0";
        /// <summary>排序级别</summary>
        public int Sortrank { get; set; }
    }
}
