/*
 * Builds the QQ and Sina sign-in links, starts the OAuth redirect, and turns the provider's
 * callback into a site login. Every entry point first reads the provider's settings row through
 * Read. Login stores a random state value in the session under "ThreeState" before redirecting,
 * and LoginQQ or LoginSina compares the returned state against it, so Login has to run earlier in
 * the same session. Both callbacks reduce the provider's profile to the same arguments for
 * LoginThree, which builds a user model keyed by provider and open id. IsSafeReturnUrl is a
 * separate check on the address used after sign-in.
 */
using System;
using System.Text;
using Base.Fun;

namespace WebLogin.UI
{
    /// <summary>
    /// 第三方登录（QQ、新浪）
    /// </summary>
    public class ThreeLogin
    {
        /// <summary>
        /// 读取开放的第三方登录设置，Code为QQ或Sina
        /// </summary>
        private static WebLogin.Model.ThreeLogin Read(string Code)
        {
            DAL.ThreeLogin tlDAL = new DAL.ThreeLogin();
            // Only an enabled row (IsOpen "1") whose Code matches the argument is taken, ignoring
            // case, so "qq" finds the "QQ" row.
            WebLogin.Model.ThreeLogin tl = tlDAL.ReadList(6000).Find(t => t.IsOpen.Equals("1") && t.Code.Equals(Code, StringComparison.OrdinalIgnoreCase));
            // When no row matches, an empty model is returned instead of null, so callers test its
            // ID with fun.pnumeric rather than checking for null.
            return tl ?? new WebLogin.Model.ThreeLogin();
        }

        /// <summary>
        /// 登录页上开放的第三方登录链接
        /// </summary>
        /// <param name="url">会员目录地址</param>
        /// <param name="refurl">登录后返回地址（已编码）</param>
        public static string LoginUI(string url, string refurl)
        {
            StringBuilder str = new StringBuilder();
            DAL.ThreeLogin tlDAL = new DAL.ThreeLogin();
            foreach (WebLogin.Model.ThreeLogin tl in tlDAL.ReadList(6000))
            {
                // Disabled providers produce no link, and with none enabled the result is an empty
                // string.
                if (tl.IsOpen.Equals("1"))
                {
                    // The anchor sends action as the row's Code, which Login later receives and
                    // passes to Read, and it gets the CSS class "three_" plus the lower-cased
                    // code, e.g. "three_sina".
                    str.Append("<a href=\"" + url + "Three/Login.aspx?action=" + tl.Code + "&reurl=" + refurl + "\" class=\"three_" + tl.Code.ToLower() + "\">" + tl.Title + "</a>\n");
                }
            }
            return str.ToString();
        }

        /// <summary>
        /// 转到第三方授权页
        /// </summary>
        /// <param name="action">QQ或Sina</param>
        /// <param name="url">Three目录地址，授权后返回其中的QQ.aspx或Sina.aspx</param>
        public static void Login(string action, string url)
        {
            WebLogin.Model.ThreeLogin tl = Read(action);
            // An unknown or disabled action returns here before any state is stored or any
            // redirect is made.
            if (!fun.pnumeric(tl.ID)) return;
            // The state is saved before the redirect because the callback rejects any state that
            // differs from the session value.
            string state = fun.GetGuidRandom(32, "2");
            Session.AddSession("ThreeState", state);
            if (tl.Code.Equals("QQ", StringComparison.OrdinalIgnoreCase))
            {
                // The callback address is the Three folder plus "QQ.aspx", and LoginQQ must
                // receive that same url for the token request.
                Three.QQ.oauth2_authorize(tl.OpenID, url + "QQ.aspx", state, "get_user_info", "", "");
            }
            else if (tl.Code.Equals("Sina", StringComparison.OrdinalIgnoreCase))
            {
                Three.Sina.oauth2_authorize(tl.OpenID, url + "Sina.aspx", "", state, "default", false, "");
            }
        }

        /// <summary>
        /// QQ授权返回后登录
        /// </summary>
        public static WebLogin.Model.Login LoginQQ(string code, string state, string url)
        {
            WebLogin.Model.ThreeLogin tl = Read("QQ");
            // A mismatched state or a disabled provider yields an empty Login model instead of
            // calling the provider.
            if (!fun.pnumeric(tl.ID) || !state.Equals(Session.GetSession("ThreeState"))) return new WebLogin.Model.Login();
            Three.Model.QQ.oauth2_token token = Three.QQ.oauth2_token(tl.OpenID, tl.OpenKey, code, url);
            string openid = Three.QQ.oauth2_me(token.access_token);
            if (openid.Length == 0) return new WebLogin.Model.Login();
            // A null profile is replaced with an empty one so the nickname, avatar and gender
            // reads below do not fail on null.
            Three.Model.QQ.user_info info = Three.QQ.oauth2_scope("get_user_info", token.access_token, tl.OpenID, openid) ?? new Three.Model.QQ.user_info();
            // QQ reports gender as 男 or 女, which map to "1" and "2", and anything else maps to
            // "0", the same codes the Sina branch produces from "m" and "f".
            return LoginThree(tl, openid, token.access_token, info.nickname, info.figureurl_qq_2, info.gender.Equals("男") ? "1" : (info.gender.Equals("女") ? "2" : "0"));
        }

        /// <summary>
        /// 新浪授权返回后登录
        /// </summary>
        public static WebLogin.Model.Login LoginSina(string code, string state, string url)
        {
            WebLogin.Model.ThreeLogin tl = Read("Sina");
            if (!fun.pnumeric(tl.ID) || !state.Equals(Session.GetSession("ThreeState"))) return new WebLogin.Model.Login();
            Three.Model.Sina.oauth2_token token = Three.Sina.oauth2_access_token(tl.OpenID, tl.OpenKey, code, url);
            if (string.IsNullOrEmpty(token.access_token)) return new WebLogin.Model.Login();
            // When the token response has no uid, a second call looks it up from the access token,
            // and that uid then serves as the open id.
            string uid = string.IsNullOrEmpty(token.uid) ? Three.Sina.oauth2_get_token_info(token.access_token) : token.uid;
            Three.Model.Sina.user_info info = Three.Sina.users_show_json(token.access_token, uid);
            return LoginThree(tl, uid, token.access_token, info.screen_name, info.avatar_large, info.gender.Equals("m") ? "1" : (info.gender.Equals("f") ? "2" : "0"));
        }

        /// <summary>
        /// 授权返回后跳转的地址是否可用：本站的相对地址，或与当前地址同主机的http(s)地址，且不含引号、尖括号、反斜杠和控制字符
        /// </summary>
        public static bool IsSafeReturnUrl(string u, Uri current)
        {
            // An empty address, or one holding any quote, angle bracket, backslash, tab or line
            // break, is refused before any parsing.
            if (string.IsNullOrEmpty(u) || u.IndexOfAny(new char[] { '\'', '"', '<', '>', '\\', '\t', '\r', '\n' }) >= 0) return false;
            // "/member/" passes as a site-relative path, while "//other.host/x" is
            // protocol-relative, so it falls through to the absolute check.
            if (u.StartsWith("/") && !u.StartsWith("//")) return true;
            Uri target;
            return Uri.TryCreate(u, UriKind.Absolute, out target)
                && (target.Scheme == Uri.UriSchemeHttp || target.Scheme == Uri.UriSchemeHttps)
                && string.Equals(target.Host, current.Host, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// 以第三方帐号登录，没有时注册
        /// </summary>
        private static WebLogin.Model.Login LoginThree(WebLogin.Model.ThreeLogin tl, string openid, string accessToken, string name, string faceUrl, string sex)
        {
            WebLogin.Model.User tuModel = new WebLogin.Model.User();
            // The account name is the provider code, an underscore and the open id, e.g. "QQ_ABC",
            // so the same open id under QQ and Sina gives two accounts.
            tuModel.UserName = tl.Code + "_" + openid;
            // The password is derived from the provider key and the open id, so a given provider
            // account always yields the same value.
            tuModel.UserPassword = Md5.MD5(tl.OpenKey + openid);
            //帐号已存在时与库中保存的（加密后）密码比对
            DAL.User userDAL = new DAL.User();
            if (fun.pnumeric(userDAL.IsExitUserName(tuModel.UserName)))
            {
                tuModel.UserPassword = Md5.MD5(tuModel.UserPassword);
            }
            tuModel.Name = name;
            tuModel.UserFaceUrl = faceUrl;
            tuModel.UserSex = sex;
            tuModel.Status = "1";
            // The rank comes from UserRank.ReadOnDef, with its id passed through fun.IsZero.
            tuModel.UserRank = fun.IsZero(new DAL.UserRank().ReadOnDef().id);
            tuModel.ThreeLogin = tl.Code;
            tuModel.OpenID = openid;
            tuModel.AccessToken = accessToken;
            // The filled model, including the new access token, goes to User.LoginOnThree, and its
            // result is returned as is.
            return User.LoginOnThree(tuModel);
        }
    }
}
