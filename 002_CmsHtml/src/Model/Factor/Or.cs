/*
 * Or factor label: an Item list, null until assigned.
 */
using System.Collections.Generic;

namespace CmsHtml.Model.Factor
{
    public class Or
    {
        private List<Item> item;

        public List<Item> Item
        {
            get { return item; }
            set { item = value; }
        }
    }
}
