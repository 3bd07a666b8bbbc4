/*
 * Encrypts and decrypts strings with TripleDES and carries the ciphertext as Base64. Each public
 * method supplies either a caller key or one of two built-in keys, then calls TripleDes with a
 * flag that picks the direction. The key string is hashed with MD5 to get the 16-byte TripleDES
 * key, so any key string works and the same string always gives the same key. Empty or null input
 * returns "" in both directions.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Base.Fun
{
    /// <summary>
    /// 加密解密（3DES，结果为Base64）
    /// </summary>
    public class Encrypt
    {
        private const string DefaultKey = "VelbeVio.Base.Fun.Encrypt";
        private const string BasicKey = "VelbeVio.Base.Fun.Basic";

        private static string TripleDes(string str, string key, bool encrypt)
        {
            if (string.IsNullOrEmpty(str)) return "";
            using (MD5 md5 = MD5.Create())
            using (TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider())
            {
                // MD5 yields 16 bytes, which TripleDES accepts as a two-part key; a null key is
                // hashed as an empty string.
                des.Key = md5.ComputeHash(Encoding.UTF8.GetBytes(key ?? ""));
                // ECB uses no IV, so equal plaintext and key always produce the same Base64
                // output.
                des.Mode = CipherMode.ECB;
                des.Padding = PaddingMode.PKCS7;
                if (encrypt)
                {
                    byte[] data = Encoding.UTF8.GetBytes(str);
                    return Convert.ToBase64String(des.CreateEncryptor().TransformFinalBlock(data, 0, data.Length));
                }
                // Spaces are turned back into "+" because URL decoding of a query value changes
                // "+" to a space. Bad Base64 throws a FormatException, and a wrong key usually
                // fails at padding removal with a CryptographicException.
                byte[] buf = Convert.FromBase64String(str.Trim().Replace(" ", "+"));
                return Encoding.UTF8.GetString(des.CreateDecryptor().TransformFinalBlock(buf, 0, buf.Length));
            }
        }

        /// <summary>
        /// 3DES加密（默认密钥）
        /// </summary>
        public static string Encrypt3DES(string str)
        {
            return TripleDes(str, DefaultKey, true);
        }

        /// <summary>
        /// 3DES加密
        /// </summary>
        public static string Encrypt3DES(string str, string key)
        {
            return TripleDes(str, key, true);
        }

        /// <summary>
        /// 3DES解密（默认密钥），密文无效时抛出异常
        /// </summary>
        public static string Decrypt3DES(string str)
        {
            return TripleDes(str, DefaultKey, false);
        }

        /// <summary>
        /// 3DES解密，密文或密钥无效时抛出异常
        /// </summary>
        public static string Decrypt3DES(string str, string key)
        {
            return TripleDes(str, key, false);
        }

        /// <summary>
        /// 基本加密（固定密钥）
        /// </summary>
        public static string Basic_Encrypt(string str)
        {
            return TripleDes(str, BasicKey, true);
        }

        /// <summary>
        /// 基本解密（固定密钥）
        /// </summary>
        public static string Basic_Decrypt(string str)
        {
            return TripleDes(str, BasicKey, false);
        }
    }
}
