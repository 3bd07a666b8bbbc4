/*
 * Fetches web pages with HttpWebRequest: Read does a GET and works out a text encoding, and
 * getPage does a form POST and decodes the reply as UTF-8. Both pass the URL through FullUrl, so
 * protocol-relative addresses get an http: scheme. Both read the whole body through ReadBytes
 * before decoding it. Read turns every exception into an empty string, while getPage catches only
 * WebException and returns the server's error body when one came back.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace Base.Web
{
    /// <summary>
    /// 读取网址内容
    /// </summary>
    public class WebContent
    {
        /// <summary>
        /// GET 读取网址的文字，编码取自响应头或页面 meta，没有时为 UTF-8；出错返回 ""
        /// </summary>
        public static string Read(string Url)
        {
            string code = "";
            // The empty referer means no Referer header is sent, and the empty code triggers
            // charset detection. The name it detects is dropped here.
            return Read(Url, "", ref code);
        }

        /// <summary>
        /// GET 读取网址的文字。Referer 非空时作为引用页发送（用于防盗链的站点）；
        /// code 为编码名称，空时自动识别并把识别出的编码写回 code；出错返回 ""
        /// </summary>
        public static string Read(string Url, string Referer, ref string code)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(FullUrl(Url));
                request.UserAgent = "Mozilla/5.0 (compatible; VelbeVio)";
                request.Timeout = 30000;
                // The framework unpacks compressed bodies, so ReadBytes gets plain bytes and the
                // charset search below runs on readable markup.
                request.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
                if (!string.IsNullOrEmpty(Referer))
                {
                    request.Referer = Referer;
                }
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    byte[] bytes = ReadBytes(response);
                    if (string.IsNullOrEmpty(code))
                    {
                        code = response.CharacterSet;
                        // Only the first 4096 bytes are searched. They are read as ASCII so the
                        // meta tag is found whatever the real encoding is. A meta charset in the
                        // page overrides the response header.
                        Match m = Regex.Match(Encoding.ASCII.GetString(bytes, 0, Math.Min(bytes.Length, 4096)), "<meta[^>]+charset\\s*=\\s*[\"']?([\\w-]+)", RegexOptions.IgnoreCase);
                        if (m.Success)
                        {
                            code = m.Groups[1].Value;
                        }
                        // Because && binds tighter than ||, ISO-8859-1 is replaced only when it
                        // came from the header and no meta tag matched. An empty name also becomes
                        // utf-8.
                        if (string.IsNullOrEmpty(code) || code.Equals("ISO-8859-1", StringComparison.OrdinalIgnoreCase) && !m.Success)
                        {
                            code = "utf-8";
                        }
                    }
                    // An unknown charset name makes GetEncoding throw, and the catch below turns
                    // that into "".
                    return Encoding.GetEncoding(code).GetString(bytes);
                }
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// POST 表单数据（a=1&amp;b=2）到网址，按 UTF-8 返回响应文字；出错时返回错误响应的文字或 ""
        /// </summary>
        public static string getPage(string Url, string PostData)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(FullUrl(Url));
                byte[] data = Encoding.UTF8.GetBytes(PostData ?? "");
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                request.ContentLength = data.Length;
                request.Timeout = 30000;
                using (Stream s = request.GetRequestStream())
                {
                    s.Write(data, 0, data.Length);
                }
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    return Encoding.UTF8.GetString(ReadBytes(response));
                }
            }
            catch (WebException e)
            {
                if (e.Response == null)
                {
                    return "";
                }
                // The error page body is read before the error response is disposed, which frees
                // its connection.
                using (WebResponse response = e.Response)
                {
                    return Encoding.UTF8.GetString(ReadBytes(response));
                }
            }
        }

        private static string FullUrl(string Url)
        {
            return Url.StartsWith("//") ? "http:" + Url : Url;
        }

        private static byte[] ReadBytes(WebResponse response)
        {
            using (Stream s = response.GetResponseStream())
            using (MemoryStream ms = new MemoryStream())
            {
                // The whole body is buffered in memory before decoding, so a response costs its
                // full size in RAM.
                s.CopyTo(ms);
                return ms.ToArray();
            }
        }
    }
}
