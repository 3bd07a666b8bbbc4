/*
 * Records one registered address so that category and special addresses can be checked for
 * repeats.
 */
namespace Web.Model.Admin
{
    /// <summary>
    /// 地址登记（防止栏目、专题地址重复）
    /// </summary>
    public class Repeat_Url
    {
        public Repeat_Url()
        {
        }

        /// <summary>
        /// Type takes an int, so an enum value must be cast; for example,
        /// (int)RepeatUrlType.Type.CategoryList gives 1. Strings are stored as given, so a null
        /// replaces the empty default.
        /// </summary>
        public Repeat_Url(int Type, string ClassID, string TemID, string Url)
        {
            this.Type = Type;
            this.ClassID = ClassID;
            this.TemID = TemID;
            this.Url = Url;
        }

        public int Type { get; set; }
        public string ClassID { get; set; } = "";
        public string TemID { get; set; } = "";
        public string Url { get; set; } = "";
    }
}
