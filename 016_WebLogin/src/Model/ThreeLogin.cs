/*
 * Describes one third-party login provider setting along with the token values returned for it,
 * all kept as strings. IsOpen defaults to "1" (open); every other field starts empty.
 */
using System;
using System.Web;
namespace WebLogin.Model
{
    /// <summary>
    /// 第三方登入实体类
    /// </summary>
    public class ThreeLogin
    {
        /// <summary>
        /// 编号
        /// </summary>
        public String ID
        {
            get { return id; }
            set { id = value; }
        }
        /// <summary>
        /// 名称
        /// </summary>
        public String Title
        {
            get { return title; }
            set { title = value; }
        }
        /// <summary>
        /// 编码规则
        /// </summary>
        public String Code
        {
            get { return code; }
            set { code = value; }
        }
        /// <summary>
        /// 是否开放，0关闭，1开放
        /// </summary>
        public String IsOpen
        {
            get { return isopen; }
            set { isopen = value; }
        }
        /// <summary>
        /// 第三方帐号编码
        /// </summary>
        public String OpenID
        {
            get { return openid; }
            set { openid = value; }
        }
        /// <summary>
        /// 第三方帐号密钥
        /// </summary>
        public String OpenKey
        {
            // The provider secret paired with OpenID, held as plain text in memory like the other
            // fields.
            get { return openkey; }
            set { openkey = value; }
        }
        /// <summary>
        /// QQ登陆参数
        /// </summary>
        public String access_token
        {
            // access_token, expires_in and refresh_token have the same names and types as the QQ
            // oauth2_token model, so a token result can be copied across field by field.
            get { return _access_token; }
            set { _access_token = value; }
        }

        public String expires_in
        {
            // Kept as the text returned; this class does not convert it to a time.
            get { return _expires_in; }
            set { _expires_in = value; }
        }

        public String refresh_token
        {
            get { return _refresh_token; }
            set { _refresh_token = value; }
        }

        private String id = "";
        private String title = "";
        private String code = "";
        private String isopen = "1";
        private String openid = "";
        private String openkey = "";
        private String _access_token = "";
        private String _expires_in = "";
        private String _refresh_token = "";
    }
}
