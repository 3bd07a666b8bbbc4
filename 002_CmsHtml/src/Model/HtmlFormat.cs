/*
 * Groups four format strings for a value written into JavaScript, a URL, HTML or a database
 * statement; all start empty, and the class applies none of them itself.
 */
namespace CmsHtml.Model
{
    public class HtmlFormat
    {
        private string jsfat = "";
        /// <summary>
        /// 写入Js格式
        /// </summary>
        public string JsFat
        {
            get { return jsfat; }
            set { jsfat = value; }
        }
        private string urlfat = "";
        /// <summary>
        /// Url格式
        /// </summary>
        public string UrlFat
        {
            get { return urlfat; }
            set { urlfat = value; }
        }
        private string htmlfat = "";

        /// <summary>
        /// Html格式
        /// </summary>
        public string HtmlFat
        {
            get { return htmlfat; }
            set { htmlfat = value; }
        }
        private string sqlfat = "";
        /// <summary>
        /// 数据库格式
        /// </summary>
        public string SqlFat
        {
            get { return sqlfat; }
            set { sqlfat = value; }
        }
    }
}
