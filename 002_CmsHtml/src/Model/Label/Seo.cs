/*
 * Attributes of the Seo label: name, view, at, rec and val strings, two flags, Sys and Html, that
 * start false, and a Seo_Style group holding a fill string.
 */
namespace CmsHtml.Model.Label
{
    /// <summary>
    /// 系统标签的模型
    /// </summary>
    public class Seo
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
        private string view = "";
        /// <summary>
        /// 网站的查看方式
        /// </summary>
        public string View
        {
            get { return view; }
            set { view = value; }
        }
        private string at = "";
        /// <summary>
        /// 优先选择SEO的查看方式
        /// </summary>
        public string At
        {
            get { return at; }
            set { at = value; }
        }

        private string rec = "";
        /// <summary>
        /// 反向查看
        /// </summary>
        public string Rec
        {
            get { return rec; }
            set { rec = value; }
        }

        private string val = "";
        /// <summary>
        /// 值
        /// </summary>
        public string Val
        {
            get { return val; }
            set { val = value; }
        }

        /// <summary>
        /// Sys and Html are only stored here; whatever sets them after a cache check lives
        /// elsewhere.
        /// </summary>
        private bool sys = false;
        /// <summary>
        /// 检测后缓存是否位系统模板
        /// </summary>
        public bool Sys
        {
            get { return sys; }
            set { sys = value; }
        }

        private bool html = false;
        /// <summary>
        /// 检测后缓存是否位静态模板
        /// </summary>
        public bool Html
        {
            get { return html; }
            set { html = value; }
        }

        /// <summary>
        /// Null until set; Fill lives on this nested object, so check Style first.
        /// </summary>
        private Seo_Style style;
        /// <summary>
        /// 文字样式
        /// </summary>
        public Seo_Style Style
        {
            get { return style; }
            set { style = value; }
        }
    }

    /// <summary>
    /// Seo标签内样式
    /// </summary>
    public class Seo_Style
    {
        /// <summary>
        /// The only Seo_Style attribute; it starts empty.
        /// </summary>
        private string fill="";
        /// <summary>
        /// 填充
        /// </summary>
        public string Fill
        {
            get { return fill; }
            set { fill = value; }
        }
    }
}
