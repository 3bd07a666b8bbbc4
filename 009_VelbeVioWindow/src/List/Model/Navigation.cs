/*
 * Holds a navigation bar's title and its NavigationTab list. ListGrid.GetNavigation renders them
 * as a title block followed by one AjaxFun link per tab that has a URL. A bar with an empty title
 * renders nothing.
 */
using System.Collections.Generic;

namespace VelbeVio.Window.List.Model
{
    public class Navigation
    {
        #region 变量

        /// <summary>
        /// 导航名称
        /// </summary>
        private string navigationname = "";

        /// <summary>
        /// 导航集合
        /// </summary>
        private List<NavigationTab> navigationtab = new List<NavigationTab>();

        #endregion

        #region 属性

        /// <summary>
        /// 获取/设置 导航名称
        /// </summary>
        public string _NavigationName
        {
            set { navigationname = value; }
            get { return navigationname; }
        }

        /// <summary>
        /// 获取/设置 导航集合
        /// </summary>
        public List<NavigationTab> NavigationTab
        {
            set { navigationtab = value; }
            get { return navigationtab; }
        }

        #endregion
    }
}
