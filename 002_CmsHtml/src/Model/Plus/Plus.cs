/*
 * Models for a Plus label. Plus carries a name, a plugin name and a list of Plus_Item checks. Each
 * Plus_Item pairs a value and an item string with a Pass flag, and Plus_RunPar holds name, get and
 * word strings for the plugin's inner tags.
 */
using System.Collections.Generic;
namespace CmsHtml.Model.Plus
{
    /// <summary>
    /// Plus标签的模型
    /// </summary>
    public class Plus
    {
        private string name = "";
        /// <summary>
        /// name属性
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        private string plusname = "";
        /// <summary>
        /// plus属性
        /// </summary>
        public string PlusName
        {
            get { return plusname; }
            set { plusname = value; }
        }
        /// <summary>
        /// No initializer, so Item is null until a list is assigned; check it before iterating.
        /// </summary>
        private List<Plus_Item> item;

        /// <summary>
        /// item标签内数据
        /// </summary>
        public List<Plus_Item> Item
        {
            get { return item; }
            set { item = value; }
        }
    }

    /// <summary>
    /// plus标签的验证模型
    /// </summary>
    public class Plus_Item
    {
        private string _value="";
        /// <summary>
        /// Value的属性值
        /// </summary>
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        private string item="";
        /// <summary>
        /// item属性值
        /// </summary>
        public string Item
        {
            get { return item; }
            set { item = value; }
        }

        /// <summary>
        /// Starts false and stays false until a check sets it.
        /// </summary>
        private bool pass;
        /// <summary>
        /// 是否通过检验
        /// </summary>
        public bool Pass
        {
            get { return pass; }
            set { pass = value; }
        }
    }

    /// <summary>
    /// 插件内在标签
    /// </summary>
    public class Plus_RunPar
    {
        private string name="";
        /// <summary>
        /// Name的属性
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        private string get="";
        /// <summary>
        /// Get的属性值
        /// </summary>
        public string Get
        {
            get { return @get; }
            set { @get = value; }
        }

        private string word = "";
        /// <summary>
        /// Word的属性值
        /// </summary>
        public string Word
        {
            get { return word; }
            set { word = value; }
        }
    }
}
