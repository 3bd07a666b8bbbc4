/*
 * Attribute model for a For factor label: three strings plus a list of Item values.
 */
using System.Collections.Generic;

namespace CmsHtml.Model.Factor
{
    public class For
    {
        private string _for = "";

        /// <summary>
        /// 是什么非空 dis为all
        /// </summary>
        public string ForType
        {
            get { return _for; }
            set { _for = value; }
        }

        private string _at = "";
        /// <summary>
        /// 非空什么标签
        /// </summary>
        public string At
        {
            get { return _at; }
            set { _at = value; }
        }
        private string _value = "";

        /// <summary>
        /// _at非空定义
        /// </summary>
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>
        /// 内部Item值定义 当do有值的情况
        /// </summary>
        private List<Item> item;

        /// <summary>
        /// The backing field has no initializer, so Item is null until a list is assigned; check it
        /// before iterating.
        /// </summary>
        public List<Item> Item
        {
            get { return item; }
            set { item = value; }
        }
    }
}
