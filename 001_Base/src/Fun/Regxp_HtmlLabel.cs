/*
 * Plain data holder filled by Regxp.ReadLabels for each matched a or img tag.
 */
namespace Base.Fun
{
    /// <summary>
    /// 正则读取的HTML标签：HtmlCode整个标签，UrlStart地址前的属性部分（如 href="），Url地址
    /// </summary>
    public class Regxp_HtmlLabel
    {
        public string HtmlCode { get; set; }
        public string UrlStart { get; set; }
        public string Url { get; set; }
    }
}
