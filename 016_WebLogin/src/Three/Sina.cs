/*
 * Wraps the Sina Weibo OAuth2 login in static calls that run in order: oauth2_authorize sends the
 * browser to the authorize page, oauth2_access_token trades the returned code for a token,
 * oauth2_get_token_info reads the uid for that token, and users_show_json fetches the profile
 * using both. Every call builds its address from Url, so one setting moves the whole flow to
 * another host.
 */
using System;
using System.Linq;
using System.Web;
using Base.Fun;
using Base.Web;
using WebLogin.Three.Model.Sina;

namespace WebLogin.Three
{
    /// <summary>
    /// 新浪登陆打包方法类
    /// </summary>
    public class Sina
    {
        /// <summary>
        /// 新浪接口地址，取web.config的ThreeLogin_SinaUrl，为空时为https://api.weibo.com
        /// </summary>
        private static string Url
        {
            // The setting is read twice, once for the test and once for the value.
            get { return string.IsNullOrEmpty(fun.getapp("ThreeLogin_SinaUrl")) ? "https://api.weibo.com" : fun.getapp("ThreeLogin_SinaUrl"); }
        }

        public static void oauth2_authorize(string AppKey, string UserWebPath, string scope, string state, string display, bool forcelogin, string language)
        {
            // Each value is URL-encoded, and forcelogin is sent as the text of the bool, "True" or
            // "False".
            HttpContext.Current.Response.Redirect(Url + "/oauth2/authorize?client_id=" + HttpUtility.UrlEncode(AppKey) + "&state=" + HttpUtility.UrlEncode(state) + "&redirect_uri=" + HttpUtility.UrlEncode(UserWebPath) + "&display=" + HttpUtility.UrlEncode(display) + "&forcelogin=" + HttpUtility.UrlEncode(forcelogin.ToString()) + "&language=" + HttpUtility.UrlEncode(language) + "&scope=" + HttpUtility.UrlEncode(scope));
        }

        /// <summary>
        /// 获取AccessToken，（新浪）
        /// AppKey：申请的应用编码
        /// AppSecret：应用密钥必须和新浪授权码开发者平台一致
        /// grant_type：必须是authorization_code
        /// code：这个是上一步，用户成功授权后返回的Code
        /// redirect_uri：授权认证返回地址。必须保证和oauth2_authorize（）方法中的 UserWebPath 一样的编码
        /// </summary>
        /// <param name="AppKey">申请的应用编码</param>
        /// /// <param name="AppSecret">应用密钥</param>
        /// /// <param name="code">这个是上一步，用户成功授权后返回的Code</param>
        /// /// <param name="UserWebPath">授权认证返回地址。</param>
        /// <returns></returns>
        public static oauth2_token oauth2_access_token(string AppKey, string AppSecret, string code, string UserWebPath)
        {
            // The UserWebPath here must match the one sent to oauth2_authorize.
            string requestString = "client_id=" + HttpUtility.UrlEncode(AppKey) + "&client_secret=" + HttpUtility.UrlEncode(AppSecret) + "&grant_type=authorization_code&code=" + HttpUtility.UrlEncode(code) + "&redirect_uri=" + HttpUtility.UrlEncode(UserWebPath);
            string page = WebContent.getPage(Url + "/oauth2/access_token", requestString);
            oauth2_token result = new oauth2_token();
            // A reply without both keys is taken as a failure, and the caller gets an empty
            // oauth2_token instead of an exception, so the caller must check its fields.
            if (page.Contains("access_token") && page.Contains("expires_in"))
            {
                result = JsonHelper.ParseFormJson<oauth2_token>(page);
            }
            return result;
        }

        /// <summary>
        /// 校验授权码
        /// access_token：oauth2_access_token（）方法中的 access_token
        /// </summary>
        /// <param name="access_token">oauth2_access_token（）方法中的 access_token</param>
        /// /// <returns></returns>
        public static string oauth2_get_token_info(string access_token)
        {
            // Only the text between the colon and the comma after the "uid" key is kept, trimmed
            // of spaces, and nothing is parsed as JSON.
            return Regxp.RegExpValue(WebContent.getPage(Url + "/oauth2/get_token_info", "access_token=" + HttpUtility.UrlEncode(access_token)), "\"uid\"", ":", ",").Trim();
        }

        /// <summary>
        /// 用户信息
        /// </summary>
        /// <param name="access_token">oauth2_access_token（）方法中的 access_token</param>
        /// <param name="uid">oauth2_get_token_info（）方法中的 uid</param>
        /// <returns></returns>
        public static user_info users_show_json(string access_token, string uid)
        {
            // Unlike the other calls, this one puts its values straight into the query string.
            string strURL = WebContent.Read(Url + "/2/users/show.json?access_token=" + access_token + "&uid=" + uid);
            user_info result = new user_info();
            // A reply lacking "id" or "idstr" gives back a blank user_info rather than null.
            if (strURL.Contains("id") && strURL.Contains("idstr"))
            {
                result = JsonHelper.ParseFormJson<user_info>(strURL);
            }
            return result;
        }
    }
}
