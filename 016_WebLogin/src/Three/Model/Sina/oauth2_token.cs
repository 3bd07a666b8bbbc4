/*
 * Holds a token response from the Sina provider, with access token, expiry, remind_in and the
 * account uid, all as strings that start empty. Unlike the QQ token model, it has no refresh_token
 * but adds uid.
 */
using System;
using System.Web;
namespace WebLogin.Three.Model.Sina
{
    /// <summary>
    /// 新浪授权码获取AccessToken
    /// </summary>
    public class oauth2_token
    {
        public String access_token
        {
            get { return _access_token; }
            set { _access_token = value; }
        }

        public String expires_in
        {
            get { return _expires_in; }
            set { _expires_in = value; }
        }

        public String remind_in
        {
            get { return _remind_in; }
            set { _remind_in = value; }
        }

        public String uid
        {
            get { return _uid; }
            set { _uid = value; }
        }

        private String _access_token = "";
        private String _expires_in = "";
        private String _remind_in = "";
        private String _uid = "";
    }
}
