/*
 * Holds one item string, ItemV; For and Or keep lists of it, and If_Item extends it.
 */
namespace CmsHtml.Model.Factor
{
    public class Item
    {
        private string _Value = "";

        /// <summary>
        /// For中的item属性
        /// </summary>
        public string ItemV
        {
            get { return _Value; }
            set { _Value = value; }
        }
    }
}
