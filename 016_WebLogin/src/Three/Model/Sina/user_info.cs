/*
 * Sina profile fields are kept as strings, with names that match the response keys. This class
 * does not convert gender to the User.UserSex codes.
 */
using System;
using System.Web;
namespace WebLogin.Three.Model.Sina
{
    /// <summary>
    /// 新浪授权码返回信息
    /// </summary>
    public class user_info
    {
        /// <summary>
        /// The account identifier, kept as text rather than as a number.
        /// </summary>
        public String id
        {
            get { return _id; }
            set { _id = value; }
        }

        public String screen_name
        {
            get { return _screen_name; }
            set { _screen_name = value; }
        }

        public String name
        {
            get { return _name; }
            set { _name = value; }
        }

        public String avatar_large
        {
            get { return _avatar_large; }
            set { _avatar_large = value; }
        }

        public String gender
        {
            get { return _gender; }
            set { _gender = value; }
        }
        //男性“m”、女性“f”

        private String _id = "";
        private String _screen_name = "";
        private String _name = "";
        private String _avatar_large = "";
        private String _gender = "";
    }
}
