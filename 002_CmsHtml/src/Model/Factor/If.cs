/*
 * Model for an If factor label: a Default string and a list of If_Item conditions that stays null
 * until assigned.
 */
using System.Collections.Generic;

namespace CmsHtml.Model.Factor
{
    public class If
    {
        private string _default = "";

        /// <summary>
        /// 非空是否执行
        /// </summary>
        public string Default
        {
            get { return _default; }
            set { _default = value; }
        }

        private List<If_Item> item;

        public List<If_Item> Item
        {
            get { return item; }
            set { item = value; }
        }
    }
}
