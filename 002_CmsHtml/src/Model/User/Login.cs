/*
 * Carries a member-login label's settings as three string properties, each starting empty. The
 * class itself holds no logic for returning, showing the message or redirecting.
 */
namespace CmsHtml.Model.User
{
    //会员登录标签
    public class Login
    {
        private string _return = "";
        private string _message = "";
        private string _url = "";

        //返回方式
        public string Return
        {
            get { return _return; }
            set { _return = value; }
        }
        //未登录提示
        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }
        //未登录跳转地址
        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }
    }
}
