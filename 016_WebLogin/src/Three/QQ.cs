/*
 * Wraps a QQ OAuth 2.0 login flow against a base address read from configuration. oauth2_authorize
 * redirects the browser to the authorization page. The code that comes back is exchanged for
 * tokens with oauth2_token, and the three-argument overload later refreshes them. oauth2_me turns
 * an access token into the OpenID, and oauth2_scope fetches profile data using the token, app id
 * and OpenID. Each call reads the base address again and URL-encodes every value it puts into a
 * query string.
 */
using System;
using System.Web;
using Base.Fun;
using Base.Web;
using WebLogin.Three.Model.QQ;

namespace WebLogin.Three
{
    /// <summary>
    /// QQ登陆打包方法类
    /// </summary>
    public class QQ
    {
        /// <summary>
        /// QQ接口地址，取web.config的ThreeLogin_QQUrl，为空时为https://graph.qq.com
        /// </summary>
        private static string Url
        {
            // The setting is read twice; when it is empty or missing, the built-in default is
            // used. It should have no trailing slash, because every path appended below starts
            // with "/".
            get { return string.IsNullOrEmpty(fun.getapp("ThreeLogin_QQUrl")) ? "https://graph.qq.com" : fun.getapp("ThreeLogin_QQUrl"); }
        }

        public static void oauth2_authorize(string client_id, string redirect_uri, string state, string scope, string display, string g_ut)
        {
            // Response.Redirect ends the current response, so code after this call in the same
            // request does not run. Under OAuth 2.0, the provider sends state back unchanged to
            // redirect_uri along with the code.
            HttpContext.Current.Response.Redirect(Url + "/oauth2.0/authorize?response_type=code" + "&client_id=" + HttpUtility.UrlEncode(client_id) + "&redirect_uri=" + HttpUtility.UrlEncode(redirect_uri) + "&state=" + HttpUtility.UrlEncode(state) + "&scope=" + HttpUtility.UrlEncode(scope) + "&display=" + HttpUtility.UrlEncode(display) + "&g_ut=" + HttpUtility.UrlEncode(g_ut));
        }

        /// <summary>
        /// 获取AccessToken，（QQ）
        /// grant_type: 授权类型，在本步骤中，此值为“authorization_code”。
        /// client_id: 申请QQ登录成功后，分配给网站的appid。
        /// client_secret: 申请QQ登录成功后，分配给网站的appkey。
        /// code: 上一步返回的authorization code。如果用户成功登录并授权，则会跳转到指定的回调地址，并在URL中带上Authorization Code。
        /// redirect_uri: 请填写code参数对应的redirect_uri。
        /// </summary>
        /// <param name="client_id">申请QQ登录成功后，分配给网站的appid。</param>
        /// <param name="client_secret">申请QQ登录成功后，分配给网站的appkey。</param>
        /// <param name="code">上一步返回的authorization code。如果用户成功登录并授权，则会跳转到指定的回调地址，并在URL中带上Authorization Code。</param>
        /// <param name="redirect_uri">授权认证返回地址。</param>
        /// <returns></returns>
        public static oauth2_token oauth2_token(string client_id, string client_secret, string code, string redirect_uri)
        {
            // redirect_uri must be the one sent in oauth2_authorize. Each token field is pulled by
            // name from the raw response text with fun.GetRequest rather than parsed as JSON.
            string result = WebContent.Read(Url + "/oauth2.0/token?grant_type=authorization_code" + "&client_id=" + HttpUtility.UrlEncode(client_id) + "&client_secret=" + HttpUtility.UrlEncode(client_secret) + "&code=" + HttpUtility.UrlEncode(code) + "&redirect_uri=" + HttpUtility.UrlEncode(redirect_uri));
            oauth2_token result2 = new oauth2_token
            {
                access_token = fun.GetRequest("access_token", result),
                expires_in = fun.GetRequest("expires_in", result),
                refresh_token = fun.GetRequest("refresh_token", result)
            };
            return result2;
        }

        /// <summary>
        /// 使用Refresh Token刷新Access Token
        /// 如果希望用户无需重复登录，可以调用refreshToken接口来获取新的access_token进行api调用。
        /// access token是调用接口的重要凭证，需要有较强的保密性。
        /// 为安全起见，强烈建议将redirect_uri，以及获取access token的api服务，均置于https协议加密通信的url或者私有ip上。
        /// grant_type,授权类型,在本步骤中，此值为“refresh_token”。
        /// client_id,申请QQ登录成功后，分配给网站的appid。
        /// client_secret,申请QQ登录成功后，分配给网站的appkey。
        /// refresh_token,上一步返回的 refresh_token。
        /// </summary>
        /// <param name="client_id">申请QQ登录成功后，分配给网站的appid。</param>
        /// <param name="client_secret">申请QQ登录成功后，分配给网站的appkey。</param>
        /// <param name="refresh_token">上一步返回的 refresh_token。</param>
        /// <returns></returns>
        public static oauth2_token oauth2_token(string client_id, string client_secret, string refresh_token)
        {
            // Uses grant_type=refresh_token and sends no redirect_uri. The response is unpacked
            // the same way as in the code exchange.
            string result = WebContent.Read(Url + "/oauth2.0/token?grant_type=refresh_token" + "&client_id=" + HttpUtility.UrlEncode(client_id) + "&client_secret=" + HttpUtility.UrlEncode(client_secret) + "&refresh_token=" + HttpUtility.UrlEncode(refresh_token));
            oauth2_token result2 = new oauth2_token
            {
                access_token = fun.GetRequest("access_token", result),
                expires_in = fun.GetRequest("expires_in", result),
                refresh_token = fun.GetRequest("refresh_token", result)
            };
            return result2;
        }

        /// <summary>
        /// 获取用户OpenID_OAuth2.0
        /// access_token,在OAuth2.0认证时获取到的 access token
        /// </summary>
        /// <param name="access_token">在OAuth2.0认证时获取到的 access token</param>
        /// <returns></returns>
        public static string oauth2_me(string access_token)
        {
            string result = WebContent.Read(Url + "/oauth2.0/me?access_token=" + HttpUtility.UrlEncode(access_token));
            // The OpenID is taken from the response text with Regxp.RegExpValue, using the key
            // openid and the ":" and closing-quote delimiters, instead of parsing the whole body.
            return Regxp.RegExpValue(result, "openid", "\":\"", "\"");
        }

        /// <summary>
        /// 获取用户信息
        /// access_token,在OAuth2.0认证时获取到的 access token
        /// oauth_consumer_key,申请QQ登录成功后，分配给应用的appid。
        /// openid,用户授权给应用的OpenID
        /// </summary>
        /// <param name="access_token">在OAuth2.0认证时获取到的 access token</param>
        /// /// <param name="oauth_consumer_key">申请QQ登录成功后，分配给应用的appid。</param>
        /// /// <param name="openid">用户授权给应用的OpenID</param>
        /// <returns></returns>
        public static user_info oauth2_scope(string scope, string access_token, string oauth_consumer_key, string openid)
        {
            // scope is placed into the path as given, without encoding; for example, scope "x"
            // gives "/user/x?access_token=...".
            string result = WebContent.Read(Url + "/user/" + scope + "?access_token=" + HttpUtility.UrlEncode(access_token) + "&oauth_consumer_key=" + HttpUtility.UrlEncode(oauth_consumer_key) + "&openid=" + HttpUtility.UrlEncode(openid));
            // Strips a "callback(" ... ");" wrapper so the rest can be parsed as JSON. Any other
            // occurrence of those substrings in the body is removed as well.
            result = result.Replace("callback(", "").Replace(");", "");
            return JsonHelper.ParseFormJson<user_info>(result);
        }
    }
}
