/*
 * Hashes text with MD5 and returns lowercase hex. Outside a web request it uses the
 * FormsAuthentication helper; inside one it hashes the bytes produced by the request's content
 * encoding. md5 gives the full 32-character hash or its middle 16 characters, and CheckPassword
 * compares against that result.
 */
using System;
using System.Text;

namespace Base.Fun
{
    /// <summary>
    /// 使用MD5加密
    /// </summary>
    public class Md5
    {
        /// <summary>
        /// 获得字符串的MD5加密小写值
        /// </summary>
        /// <param name="s">加密的字符串</param>
        public static string MD5(string s)
        {
            if (System.Web.HttpContext.Current == null)
            {
                // Turns null into an empty string, so a null input hashes the same as "".
                if (s == null || s.Length == 0)
                    s = string.Empty;
                return System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(s, "MD5").ToLower();
            }
            else
            {
                System.Security.Cryptography.MD5 md5 =
                    System.Security.Cryptography.MD5.Create();
                // The byte encoding follows the current request rather than being fixed.
                byte[] data =
                    System.Web.HttpContext.
                        Current.
                        Request.
                        ContentEncoding.
                        GetBytes(s ?? string.Empty);
                data = md5.ComputeHash(data);
                // BitConverter puts dashes between bytes, so they are removed before lowering the
                // case.
                return BitConverter.ToString(data).Replace("-", "").ToLower();
             
            }
        }


        /// <summary>
        /// MD5全自动加密用户密码
        /// </summary>
        /// <param name="str">等待加密的串</param>
        /// <param name="code">加密代码，16时返回16位</param>
        public static string md5(string str, int code)
        {
            // Characters 8 to 23 of the 32-character hex; any code other than 16 returns the full
            // hash.
            if (code == 16)
                return System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(str, "MD5").ToLower().Substring(8, 16);
            else
                return System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(str, "MD5").ToLower();
        }

        /// <summary>
        /// MD5自动加密用户密码检验
        /// </summary>
        /// <param name="str">字符串</param>
        /// <param name="Password">等待检验的密值</param>
        /// <param name="code">加密代码</param>
        public static bool CheckPassword(string str, string Password, int code)
        {
            // The comparison is ordinal and case-sensitive, so Password must be lowercase hex.
            return md5(str, code) == Password;
        }


    }
}
