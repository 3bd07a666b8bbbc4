/*
 * Holds a cookie label's attributes as four strings that all start empty.
 */
using System;

namespace CmsHtml.Model.Cookie
{
    /// <summary>
    /// Cookie标签的之模型
    /// </summary>
    public class Cookie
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

        private string range = "";
        /// <summary>
        /// 范围
        /// </summary>
        public string Range
        {
            get { return range; }
            set { range = value; }
        }

        private string genre = "";
        /// <summary>
        /// 类型
        /// </summary>
        public string Genre
        {
            get { return genre; }
            set { genre = value; }
        }
        /// <summary>
        /// The array flag is kept as text rather than a bool, so callers compare its string value.
        /// </summary>
        private string array = "";
        /// <summary>
        /// 是否是数组
        /// </summary>
        public string Array
        {
            get { return array; }
            set { array = value; }
        }
    }
}
