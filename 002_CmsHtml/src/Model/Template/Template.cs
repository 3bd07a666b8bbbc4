/*
 * A plain data holder for a template label with four string properties. Each is backed by a field
 * that starts as an empty string, so reads return "" until a caller assigns something else.
 */
namespace CmsHtml.Model.Template
{
    /// <summary>
    /// 模板标签的模型
    /// </summary>
    public class Template
    {
        private string id = "";
        private string parameter = "";
        private string temid = "";
        private string name = "";

        //模板ID
        public string ID
        {
            get { return id; }
            set { id = value; }
        }
        //模板参数
        public string Parameter
        {
            get { return parameter; }
            set { parameter = value; }
        }
        //模板类ID
        public string TemID
        {
            get { return temid; }
            set { temid = value; }
        }
        //标签文本
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
    }
}
