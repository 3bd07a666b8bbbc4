/*
 * Pairs a DateTime with a content string; both are set through the constructor and can be changed
 * later through the properties.
 */
using System;
using System.Web;

namespace CmsHtml.Model.Template
{
    public class TemValue
    {
        private DateTime dt = DateTime.MinValue;
        private string content = "";

        /// <summary>
        /// There is no parameterless constructor, so every instance needs both values when it is
        /// created.
        /// </summary>
        public TemValue(DateTime dt, string content)
        {
            this.dt = dt;
            this.content = content;
        }

        public DateTime DT
        {
            get { return dt; }
            set { dt = value; }
        }

        public string Content
        {
            get { return content; }
            set { content = value; }
        }
    }
}
