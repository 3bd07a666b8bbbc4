/*
 * Attributes of a Get label: name, confirm and value strings, a Get_Style describing how the value
 * is formatted, and IsNoVarGet, which starts false. Get_Style bundles format, append and fill
 * strings with an HtmlFormat object.
 */
namespace CmsHtml.Model.Get
{
    /// <summary>
    /// GET标签的模型
    /// </summary>
    public class Get
    {

        /// <summary>
        /// Name, ConFirm and Value have no summaries; like the other strings here, they start as
        /// "".
        /// </summary>
        private string name = "";
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        private string confirm = "";
        public string ConFirm
        {
            get { return confirm; }
            set { confirm = value; }
        }
        private string _value = "";
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>
        /// No initializer, so Style is null until set, and Style.htmlFormat is also null until
        /// assigned; both need checks before nested reads.
        /// </summary>
        private Get_Style style;
        /// <summary>
        /// 样式
        /// </summary>
        public Get_Style Style
        {
            get { return style; }
            set { style = value; }
        }



        /// <summary>
        /// Starts false, so other variables are processed unless a caller turns this on.
        /// </summary>
        private bool isNoVarGet = false;
        /// <summary>
        /// 禁止执行其他变量
        /// </summary>
        public bool IsNoVarGet
        {
            get { return isNoVarGet; }
            set { isNoVarGet = value; }
        }
    }
    /// <summary>
    /// Get标签的样式
    /// </summary>
    public class Get_Style
    {
        private string format = "";
        /// <summary>
        /// 格式化
        /// </summary>
        public string Format
        {
            get { return format; }
            set { format = value; }
        }

        private string added = "";
        /// <summary>
        /// 追加
        /// </summary>
        public string Added
        {
            get { return added; }
            set { added = value; }
        }
        private string fill = "";
        /// <summary>
        /// 补充
        /// </summary>
        public string Fill
        {
            get { return fill; }
            set { fill = value; }
        }

        private string trans = "";
        /// <summary>
        /// 无用
        /// </summary>
        public string Trans
        {
            get { return trans; }
            set { trans = value; }
        }

        /// <summary>
        /// Refers to CmsHtml.Model.HtmlFormat, which resolves from this nested namespace without a
        /// using directive.
        /// </summary>
        private HtmlFormat htmlformat;
        /// <summary>
        /// 格式化
        /// </summary>
        public HtmlFormat htmlFormat
        {
            get { return htmlformat; }
            set { htmlformat = value; }
        }
    }
}
