/*
 * This is the target type of JsonHelper.ParseFormJson in QQ.oauth2_scope, so the property names,
 * underscores included, must match the JSON keys of the profile response. Every value, including
 * flags and levels, is a string that starts empty.
 */
using System;
using System.Web;
namespace WebLogin.Three.Model.QQ
{
    /// <summary>
    /// QQ用户信息
    /// </summary>
    public class user_info
    {
        public String ret
        {
            // ret and msg carry the response's status and message. oauth2_scope returns the parsed
            // object unchanged, so any check of these two fields happens in the caller.
            get { return _ret; }
            set { _ret = value; }
        }

        public String msg
        {
            get { return _msg; }
            set { _msg = value; }
        }

        public String nickname
        {
            get { return _nickname; }
            set { _nickname = value; }
        }

        public String figureurl
        {
            get { return _figureurl; }
            set { _figureurl = value; }
        }

        public String figureurl_1
        {
            get { return _figureurl_1; }
            set { _figureurl_1 = value; }
        }

        public String figureurl_2
        {
            get { return _figureurl_2; }
            set { _figureurl_2 = value; }
        }

        public String figureurl_qq_1
        {
            get { return _figureurl_qq_1; }
            set { _figureurl_qq_1 = value; }
        }

        public String figureurl_qq_2
        {
            get { return _figureurl_qq_2; }
            set { _figureurl_qq_2 = value; }
        }

        public String gender
        {
            // Kept as the text sent by the provider; this class does not map it to the
            // User.UserSex codes.
            get { return _gender; }
            set { _gender = value; }
        }

        public String is_yellow_vip
        {
            get { return _is_yellow_vip; }
            set { _is_yellow_vip = value; }
        }

        public String vip
        {
            get { return _vip; }
            set { _vip = value; }
        }

        public String yellow_vip_level
        {
            get { return _yellow_vip_level; }
            set { _yellow_vip_level = value; }
        }

        public String level
        {
            get { return _level; }
            set { _level = value; }
        }

        public String is_yellow_year_vip
        {
            get { return _is_yellow_year_vip; }
            set { _is_yellow_year_vip = value; }
        }

        /// <summary>
        /// Renaming any property breaks the match with its JSON key, and that value would then be
        /// missing from the parsed result.
        /// </summary>
        private String _ret = "";
        private String _msg = "";
        private String _nickname = "";
        private String _figureurl = "";
        private String _figureurl_1 = "";
        private String _figureurl_2 = "";
        private String _figureurl_qq_1 = "";
        private String _figureurl_qq_2 = "";
        private String _gender = "";
        private String _is_yellow_vip = "";
        private String _vip = "";
        private String _yellow_vip_level = "";
        private String _level = "";
        private String _is_yellow_year_vip = "";
    }
}
