/*
 * Compresses text as UTF-8 bytes with GZip and returns Base64; null is treated as an empty string.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace Web.UI
{
    /// <summary>
    /// 字符串压缩：UTF-8 文本经 GZip 压缩后转成 Base64，用于页面间传递登录信息
    /// </summary>
    public class Zip
    {
        public static string Compress(string Text)
        {
            byte[] data = Encoding.UTF8.GetBytes(Text ?? "");
            using (MemoryStream ms = new MemoryStream())
            {
                // The GZip stream must be closed before ToArray so its final block is written to
                // the memory stream.
                using (GZipStream gz = new GZipStream(ms, CompressionMode.Compress))
                {
                    gz.Write(data, 0, data.Length);
                }
                return Convert.ToBase64String(ms.ToArray());
            }
        }
    }
}
