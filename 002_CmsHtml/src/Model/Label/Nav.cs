/*
 * Attributes of the quick-navigation Nav label, a type separate from Navigate: name, parent ID,
 * direction, depth, link, target, view and style strings, plus two bools, Current and IsVertical,
 * that start false.
 */
namespace CmsHtml.Model.Label
{
    /// <summary>
    /// Nav标签的模型
    /// </summary>
    public class Nav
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
        /// <summary>
        /// The parent ID is stored as text, not as a number.
        /// </summary>
        private string parentid = "";

        /// <summary>
        /// 父类标签
        /// </summary>
        public string ParentID
        {
            get { return parentid; }
            set { parentid = value; }
        }

        private string at = "";

        /// <summary>
        /// 显示方向
        /// </summary>
        public string AT
        {
            get { return at; }
            set { at = value; }
        }

        /// <summary>
        /// Depth is text, so a numeric limit must be converted by the code that reads it.
        /// </summary>
        private string depth = "";

        /// <summary>
        /// 深度
        /// </summary>
        public string Depth
        {
            get { return depth; }
            set { depth = value; }
        }

        /// <summary>
        /// No initializer, so Current starts false until set.
        /// </summary>
        private bool current;

        /// <summary>
        ///当前是否包含本栏目
        /// </summary>
        public bool Current
        {
            get { return current; }
            set { current = value; }
        }

        private string link = "";
        /// <summary>
        /// 超级链接显示
        /// </summary>
        public string Link
        {
            get { return link; }
            set { link = value; }
        }

        private string blank = "";
        /// <summary>
        /// 地址打开方式
        /// </summary>
        public string Blank
        {
            get { return blank; }
            set { blank = value; }
        }
        private string view = "";
        /// <summary>
        /// 允许栏目显示
        /// </summary>
        public string View
        {
            get { return view; }
            set { view = value; }
        }

        private string style = "";

        /// <summary>
        /// 快速导航样式
        /// </summary>
        public string Style
        {
            get { return style; }
            set { style = value; }
        }
        /// <summary>
        /// Starts false until set, like Current.
        /// </summary>
        private bool isVertical;
        /// <summary>
        ///是否纵向浮动
        /// </summary>
        public bool IsVertical
        {
            get { return isVertical; }
            set { isVertical = value; }
        }
    }
}
