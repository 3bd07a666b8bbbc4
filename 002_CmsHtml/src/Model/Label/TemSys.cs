/*
 * Attributes of the TemSys label: name, query condition, order, scope, page, item template, style
 * and default title, plus a list of TemSys_Item entries that each hold a type, a test word and a
 * value. Unlike in the List label, Scope and Page are plain strings here, and Item starts as an
 * empty list, so it can be iterated without a null check.
 */
using System;
using System.Collections.Generic;

namespace CmsHtml.Model.Label
{
    /// <summary>
    /// TemSys标签的模型
    /// </summary>
    public class TemSys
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

        private string getwhere = "";
        /// <summary>
        /// 搜索条件
        /// </summary>
        public string GetWhere
        {
            get { return getwhere; }
            set { getwhere = value; }
        }
        private string at = "";

        /// <summary>
        /// At
        /// </summary>
        public string At
        {
            get { return at; }
            set { at = value; }
        }

        private string getorder = "";

        /// <summary>
        /// Get属性order
        /// </summary>
        public string GetOrder
        {
            get { return getorder; }
            set { getorder = value; }
        }

        private string order = "";

        /// <summary>
        /// order排序方式
        /// </summary>
        public string Order
        {
            get { return order; }
            set { order = value; }
        }

        /// <summary>
        /// Scope and Page have no initializer and start as null, unlike the other strings here,
        /// which start as ""; check them for null before reading Length.
        /// </summary>
        private string scope;

        /// <summary>
        /// 数据范围
        /// </summary>
        public string Scope
        {
            get { return scope; }
            set { scope = value; }
        }

        private string page;

        /// <summary>
        /// 分页属性
        /// </summary>
        public string Page
        {
            get { return page; }
            set { page = value; }
        }

        /// <summary>
        /// Tem holds the item template text that each entry is written through, as its summary
        /// describes.
        /// </summary>
        private string tem = "";

        /// <summary>
        /// 项模板
        /// </summary>
        public string Tem
        {
            get { return tem; }
            set { tem = value; }
        }

        private string style = "";
        /// <summary>
        /// 样式
        /// </summary>
        public string Style
        {
            get { return style; }
            set { style = value; }
        }

        private string _Title = "";
        /// <summary>
        /// 默认标题
        /// </summary>
        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }

        /// <summary>
        /// Initialised to an empty list, so an unset Item enumerates nothing instead of throwing;
        /// assigning null removes that guarantee.
        /// </summary>
        private List<TemSys_Item> item = new List<TemSys_Item>();
        /// <summary>
        /// 内部显示Item属性
        /// </summary>
        public List<TemSys_Item> Item
        {
            get { return item; }
            set { item = value; }
        }
    }

    /// <summary>
    /// TemSys标签模型
    /// </summary>
    public class TemSys_Item
    {
        /// <summary>
        /// Type, Word and Value all start empty; Word holds the value to test, kept apart from
        /// Value.
        /// </summary>
        private string type="";
        /// <summary>
        /// 类型
        /// </summary>
        public string Type
        {
            get { return type; }
            set { type = value; }
        }

        private string word = "";
        /// <summary>
        /// 判断值
        /// </summary>
        public string Word
        {
            get { return word; }
            set { word = value; }
        }

        private string _value = "";
        /// <summary>
        /// 值
        /// </summary>
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }
    }
}
