/*
 * Declares one holder of four string values for a style module field: an HTML tag name, a style, a
 * picture font id and a source type.
 */
namespace CmsHtml.Model.Word
{
    //样式模块字段扩展样式实体
    public class Word
    {
        //节点HTML标签
        private string name = "";
        //字段样式  移动到HTMLLABEL节点HtmlLabel.File中转换了
        private string style = "";
        //图片字体id
        private string fontpic = "";


        //源类型-此类型字段同单图、单文件节点有极大相似
        private string special = "";


        //节点HTML标签
        public string Name
        {
            // Every property starts as an empty string, so a new Word reads as empty rather than
            // null.
            get { return name; }
            set { name = value; }
        }
        //字段样式
        public string Style
        {
            get { return style; }
            set { style = value; }
        }
        //图片字体id
        public string FontPic
        {
            get { return fontpic; }
            set { fontpic = value; }
        }

        //源类型-此类型字段同单图、单文件节点有极大相似
        public string Special
        {
            get { return special; }
            set { special = value; }
        }
    }
}
