/*
 * Form label attributes: name, path, type and language, each a string that starts empty.
 */
namespace CmsHtml.Model.Form
{
    /// <summary>
    /// 表单标签的模型
    /// </summary>
    public class Form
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

        private string path = "";
        /// <summary>
        /// 路径
        /// </summary>
        public string Path
        {
            get { return path; }
            set { path = value; }
        }

        private string formtype = "";
        /// <summary>
        /// 类型
        /// </summary>
        public string FormType
        {
            get { return formtype; }
            set { formtype = value; }
        }

        /// <summary>
        /// The encoding is stored as free text, and nothing here checks that it names a real
        /// encoding.
        /// </summary>
        private string language="";
        /// <summary>
        /// 编码
        /// </summary>
        public string Language
        {
            get { return language; }
            set { language = value; }
        }
    }
}
