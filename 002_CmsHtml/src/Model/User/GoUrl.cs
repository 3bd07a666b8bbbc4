/*
 * Holds one URL string, which stays empty until set.
 */
using System.Web;

namespace CmsHtml.Model.User
{
    //执行命令后，返回网页定位
    public class GoUrl
    {
        private string _url = "";

        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }
    }
}
