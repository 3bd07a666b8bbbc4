/*
 * Holds the three values that QQ.oauth2_token reads by name from the token response text. Each
 * field starts as an empty string and is then set to whatever fun.GetRequest extracts.
 */
using System;
using System.Web;
namespace WebLogin.Three.Model.QQ
{
    /// <summary>
    /// QQ授权码获取AccessToken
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

        public String refresh_token
        {
            get { return _refresh_token; }
            set { _refresh_token = value; }
        }

        private String _access_token = "";
        private String _expires_in = "";
        private String _refresh_token = "";
    }
}
