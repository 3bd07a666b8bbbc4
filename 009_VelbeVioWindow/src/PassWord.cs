/*
 * Encrypts and decrypts strings with DES, using a key taken from the first eight characters of a
 * fixed string and a fixed eight-byte IV. Encrypt returns the ciphertext as Base64 text, and
 * Decrypt reverses it only when the same key and IV are used. Both methods return an empty string
 * on any failure instead of throwing. An empty result therefore cannot be told apart from an empty
 * plain text.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using Base;

namespace VelbeVio.Window
{
    /// <summary>
    /// 加密解密
    /// </summary>
    public class PassWord
    {
        /// <summary>
        /// 加密
        /// </summary>
        /// <param name="Input">字符串</param>
        /// <returns>返回字符串</returns>
        public static string Encrypt(string Input)
        {
            byte[] Key = new byte[0];
            byte[] IV = new byte[] { 0x12, 0x34, 0x56, 0x78, 0x90, 0xAB, 0xCD, 0xEF };
            string EnKey = "ENCRYPTION_KEY_PLACEHOLDER";
            try
            {
                // DES needs an 8-byte key, so only the first eight characters are used (eight
                // bytes when they are ASCII). A key string shorter than eight characters makes
                // Substring throw, and the catch turns that into an empty result.
                Key = Encoding.UTF8.GetBytes(EnKey.Substring(0, 8));
                // The provider's defaults apply: CBC mode with PKCS7 padding. Output is padded to
                // a multiple of 8 bytes, with a full extra block when the input already is one; 5
                // UTF-8 bytes give 8, and 8 give 16.
                DESCryptoServiceProvider des = new DESCryptoServiceProvider();
                byte[] inputByteArray = Encoding.UTF8.GetBytes(Input);
                MemoryStream ms = new MemoryStream();
                CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(Key, IV), CryptoStreamMode.Write);
                cs.Write(inputByteArray, 0, inputByteArray.Length);
                // FlushFinalBlock writes the padded last block; reading ms before this call would
                // miss it.
                cs.FlushFinalBlock();
                return Convert.ToBase64String(ms.ToArray());

            }
            catch (System.Exception)
            {
                // Any exception, including one from a null Input, yields an empty string.
                return "";
            }
        }

        /// <summary>
        /// 解密
        /// </summary>
        /// <param name="Input"></param>
        /// <returns></returns>
        public static string Decrypt(string Input)
        {
            byte[] Key = new byte[0];
            byte[] IV = new byte[] { 0x12, 0x34, 0x56, 0x78, 0x90, 0xAB, 0xCD, 0xEF };
            string EnKey = "ENCRYPTION_KEY_PLACEHOLDER";
            if (!string.IsNullOrEmpty(Input))
            {
                // Base64 '+' characters turn into spaces when the text travels unencoded in a URL
                // query, so spaces are turned back into '+' before decoding.
                Input = Input.Replace(" ", "+");
                byte[] inputByteArray = new byte[Input.Length];
                try
                {
                    Key = Encoding.UTF8.GetBytes(EnKey.Substring(0, 8));
                    DESCryptoServiceProvider des = new DESCryptoServiceProvider();
                    // Text that is not valid Base64, or ciphertext made with a different key,
                    // throws here or at FlushFinalBlock, and the catch returns an empty string.
                    inputByteArray = Convert.FromBase64String(Input);
                    MemoryStream ms = new MemoryStream();
                    CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(Key, IV), CryptoStreamMode.Write);
                    cs.Write(inputByteArray, 0, inputByteArray.Length);
                    cs.FlushFinalBlock();
                    Encoding encoding = Encoding.UTF8;
                    return encoding.GetString(ms.ToArray());
                }
                catch (System.Exception)
                {
                    return "";
                }
            }
            else
            {
                // Null or empty input returns an empty string without attempting decryption.
                return "";
            }
        }
    }
}
