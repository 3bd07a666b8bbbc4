/*
 * Models a search box. RibbonSearch holds the box's HTML, a list of extra buttons and the HTML of
 * an extra page. RibbonSearch_OtherButton describes one such button by URL, icon, name and hint
 * text. All members are plain get and set properties over private fields.
 */
using System.Collections.Generic;

namespace VelbeVio.Window.List.Model
{
    /// <summary>
    /// 搜索框
    /// </summary>
    public class RibbonSearch
    {
        /// <summary>
        /// 菜单Html
        /// </summary>
        public string _Html
        {
            get { return html; }
            set { html = value; }
        }

        /// <summary>
        /// 添加相应的的按钮
        /// </summary>
        public List<RibbonSearch_OtherButton> OtherButton
        {
            get { return otherbutton; }
            set { otherbutton = value; }
        }
        /// <summary>
        /// 搜索框添加页面
        /// </summary>
        public string OtherButtonHtml
        {
            get { return otherButtonHtml; }
            set { otherButtonHtml = value; }
        }

        #region 构造函数
        private string html = "";
        /// <summary>
        /// The list is created along with the object, so callers can add buttons straight away; it
        /// is null only if null is assigned through the setter.
        /// </summary>
        private List<RibbonSearch_OtherButton> otherbutton = new List<RibbonSearch_OtherButton>();
        private string otherButtonHtml = "";
      
        #endregion
    }


    /// <summary>
    /// 搜索框其他按钮
    /// </summary>
    public class RibbonSearch_OtherButton
    {
        /// <summary>
        /// Url
        /// </summary>
        public string _Url
        {
            get { return url; }
            set { url = value; }
        }
        /// <summary>
        /// 图标 无需添加前缀
        /// </summary>
        public string _Icon
        {
            // The icon text is stored as given; nothing here adds or strips any prefix.
            get { return icon; }
            set { icon = value; }
        }
        /// <summary>
        /// 按钮名
        /// </summary>
        public string _Name
        {
            get { return name; }
            set { name = value; }
        }
        /// <summary>
        /// 按钮提示文字
        /// </summary>
        public string _Message
        {
            get { return message; }
            set { message = value; }
        }
        #region 构造函数
        /// <summary>
        /// All button fields start empty, so an unset button yields empty strings rather than null.
        /// </summary>
        private string url = "";
        private string icon = "";
        private string name = "";
        private string message = "";
        #endregion
    }
}
