/*
 * Attributes of the Navigate label: name, way, direction, reverse link, remembered column and
 * value strings, plus a Navigate_Word group carrying the title, URL and fill for the keyword
 * settings.
 */
namespace CmsHtml.Model.Label
{
    /// <summary>
    /// 导航标签的模型
    /// </summary>
    public class Navigate
    {
        private string name = "";

        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        private string way = "";

        /// <summary>
        /// 使用方式
        /// </summary>
        public string Way
        {
            get { return way; }
            set { way = value; }
        }

        /// <summary>
        /// No initializer, so Word is null until set; check it before reading Title, Url or Fill.
        /// </summary>
        private Navigate_Word word;
        /// <summary>
        /// 关键词设置
        /// </summary>
        public Navigate_Word Word
        {
            get { return word; }
            set { word = value; }
        }

        private string at = "";
        /// <summary>
        /// 方向
        /// </summary>
        public string At
        {
            get { return at; }
            set { at = value; }
        }

        /// <summary>
        /// RecAt is kept apart from At; both are free text with no fixed set of values here.
        /// </summary>
        private string recat = "";
        /// <summary>
        /// 逆向连接
        /// </summary>
        public string RecAt
        {
            get { return recat; }
            set { recat = value; }
        }

        private string current = "";
        /// <summary>
        /// 记忆栏目
        /// </summary>
        public string Current
        {
            get { return current; }
            set { current = value; }
        }

        private string _value = "";
        /// <summary>
        /// 值
        /// </summary>
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }
    }

    /// <summary>
    /// 关键词设置模型
    /// </summary>
    public class Navigate_Word
    {
        /// <summary>
        /// All three Navigate_Word strings start empty.
        /// </summary>
        private string title = "";
        /// <summary>
        ///站点标题
        /// </summary>
        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        private string url = "";
        /// <summary>
        ///站点标题连接
        /// </summary>
        public string Url
        {
            get { return url; }
            set { url = value; }
        }

        private string fill = "";
        /// <summary>
        ///填充
        /// </summary>
        public string Fill
        {
            get { return fill; }
            set { fill = value; }
        }
    }
}
