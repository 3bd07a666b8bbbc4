/*
 * Holds the template ID that a shared-part label uses, as a string that starts empty.
 */
namespace CmsHtml.Model.BasicTem
{
    public class BasicTem
    {

        private string id = "";
        /// <summary>
        /// 使用模板ID
        /// </summary>
        public string ID
        {
            get { return id; }
            set { id = value; }
        }
    }
}
