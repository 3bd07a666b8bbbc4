/*
 * Describes one tab in a tab list: its caption, the URL it loads, the container it acts on, hint
 * text and whether it is the selected tab. Each property is a plain get and set over a private
 * field declared after the properties.
 */
using System.Collections.Generic;
using Base;
using Base.Fun;

namespace VelbeVio.Window.List.Model
{
    /// <summary>
    /// 选项卡列表展示
    /// </summary>
    public class NavigationTab
    {
        /// <summary>
        /// 选项卡名
        /// </summary>
        public string _Name
        {
            get{ return name; }
            set{ name = value; }
        }
        
        /// <summary>
        /// Url
        /// </summary>
        public string _Url
        {
            get { return url; }
            set { url = value; }
        }

        /// <summary>
        /// z执行的容器
        /// </summary>
        public string _Action
        {
            get { return action; }
            set { action = value; }
        }

        /// <summary>
        /// 提示性文字
        /// </summary>
        public string _Message
        {
            get { return message; }
            set { message = value; }
        }

        private string name = "";
        private string url = "";
        private string action = "";
        /// <summary>
        /// Unlike the other strings, the hint text defaults to a single space rather than an empty
        /// string, so an emptiness check on an unset _Message is false.
        /// </summary>
        private string message = " ";
        /// <summary>
        /// Defaults to false. Nothing in this class keeps only one tab selected; that is left to
        /// the code that builds the tab list.
        /// </summary>
        private bool isselect = false;

        public bool _IsSelect
        {
            get { return isselect; }
            set { isselect = value; }
        }
    }
}
