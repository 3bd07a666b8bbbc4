/*
 * Two plain data holders. WordInfoModel pairs a property or style test string with a type code,
 * and WordXmlInfoModel groups an article's extracted title, content, picture and date. Each has an
 * empty constructor and one that sets every field, and their properties read and write those
 * fields directly.
 */
using System;

namespace CmsHtml
{
    /// <summary>
    ///Word文档清理的扩展属性
    /// </summary>
    public class WordInfoModel
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public WordInfoModel()
        { }
        /// <summary>
        /// 构造函数
        /// </summary>
        public WordInfoModel(string isProperty, string type)
        {
            // Values are stored as given, with no check; passing null makes the matching getter
            // return null despite the "" defaults.
            this.isProperty = isProperty;
            this.type = type;
        }

        /// <summary>
        /// The "" defaults mean an object built with the empty constructor returns empty strings,
        /// not null.
        /// </summary>
        private string isProperty = "";
        private string type = "";

        /// <summary>
        /// 判定属性样式
        /// </summary>
        public string IsProperty
        {
            set {
                isProperty = value;
            }
            get { return isProperty; }
        }

        /// <summary>
        /// 判定类型 0 移除属性 1 自动居中 2 首行缩进
        /// </summary>
        public string Type
        {
            // Any string is accepted; nothing checks it against the documented codes.
            set {
                type = value;
            }
            get { return type; }
        }
    }

    /// <summary>
    /// Internal, so only code in the same assembly can use it.
    /// </summary>
    internal class WordXmlInfoModel
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public WordXmlInfoModel()
        { }
        /// <summary>
        /// 构造函数
        /// </summary>
        public WordXmlInfoModel(Model.Label.List_Title xmlTitle, Model.Label.List_Content xmlContent, Model.Label.List_Pic xmlPic, string xmlDate)
        {
            this.xmlTitle = xmlTitle;
            this.xmlContent = xmlContent;
            this.xmlPic = xmlPic;
            this.xmlDate = xmlDate;
        }

        /// <summary>
        /// The three label models have no initializer and stay null until set, unlike xmlDate,
        /// which starts empty.
        /// </summary>
        private Model.Label.List_Title xmlTitle;
        private Model.Label.List_Content xmlContent;
        private Model.Label.List_Pic xmlPic;
        private string xmlDate = "";

        /// <summary>
        /// 提取的文章标题
        /// </summary>
        public Model.Label.List_Title XmlTitle
        {
            set {
                xmlTitle = value;
            }
            get { return xmlTitle; }
        }

        /// <summary>
        /// 提取的文章内容
        /// </summary>
        public Model.Label.List_Content XmlContent
        {
            set {
                xmlContent = value;
            }
            get { return xmlContent; }
        }

        /// <summary>
        /// 提取的文章图片
        /// </summary>
        public Model.Label.List_Pic XmlPic
        {
            set {
                xmlPic = value;
            }
            get { return xmlPic; }
        }

        /// <summary>
        /// 提取的文章时间
        /// </summary>
        public string XmlDate
        {
            set {
                xmlDate = value;
            }
            get { return xmlDate; }
        }
    }
}
