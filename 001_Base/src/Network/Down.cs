/*
 * Wraps System.Net.WebClient with the default credentials for three kinds of download: a file
 * saved to disk, a page read as UTF-8 text, and raw bytes. Download and DownloadContent append a
 * random VelbeVioTime query parameter before the request, and DownloadBytes sends the URL
 * unchanged. Failures do not throw: Download returns "", and the other two return empty content
 * and put the exception message into the ref Error parameter.
 */
using System;
using System.Text;
using System.IO;
using System.Net;
using Base.Fun;
using Base.IO;
using Base.Error;

namespace Base.Network
{
    /// <summary>
    /// 应用WebClient 文件下载方法。
    /// </summary>
    public class Down
    {
        public static string Download(string URL, string Dir)
        {
            // The file name is the part after the last "/" with any query string removed. For
            // example, "/a/b.zip?x=1" is saved as "b.zip".
            string DefaultFileName = URL.Substring(URL.LastIndexOf("/") + 1).Split(new char[] { '?' })[0];
            return Download(URL, Dir, DefaultFileName);
        }
        public static string Download(string URL, string Dir, string fileName)
        {
            System.Net.WebClient webClient = new System.Net.WebClient();
            webClient.Credentials = System.Net.CredentialCache.DefaultCredentials;
            // Setting Proxy to null makes WebClient connect directly instead of using a configured
            // proxy.
            webClient.Proxy = null;
            // A backslash is added only when the folder has no trailing separator. An empty Dir is
            // left as it is, so the file name alone is used as the path.
            if (Dir.Length > 0 && !Dir.EndsWith("/") && !Dir.EndsWith("\\")) Dir += "\\";
            if (!Dir.IsDir()) Dir.CheckDir();
            // This full path is returned on success, so callers can open the saved file directly.
            string downred = Dir + fileName;
            try
            {
                // A random VelbeVioTime parameter prevents a cached response; the Log class strips
                // this parameter again.
                if (URL.IndexOf("?") != -1) URL = URL + "&VelbeVioTime=" + fun.GetGuidRandom(5, "1");
                else URL = URL + "?VelbeVioTime=" + fun.GetGuidRandom(5, "1");
                webClient.DownloadFile(URL, downred);
            }
            catch (Exception)
            {
                // An empty string signals failure. The exception itself is discarded, so callers
                // must test the result.
                downred = "";
            }
            finally
            {
                webClient.Dispose();
                webClient = null;
            }
            return downred;
        }
        public static string DownloadContent(string PageUrl)
        {
            string Error = "";
            // This overload discards the error message. Use the ref overload to learn why "" came
            // back.
            return DownloadContent(PageUrl, ref Error);
        }
        /// <summary>
        /// 下载指定页面的字符串
        /// </summary>
        /// <param name="PageUrl">页面地址</param>
        public static string DownloadContent(string PageUrl, ref string Error)
        {
            string HtmlContent = "";
            System.Net.WebClient myWebClient = new System.Net.WebClient();
            myWebClient.Credentials = System.Net.CredentialCache.DefaultCredentials;
            try
            {
                if (PageUrl.IndexOf("?") != -1) PageUrl = PageUrl + "&VelbeVioTime=" + fun.GetGuidRandom(5, "1");
                else PageUrl = PageUrl + "?VelbeVioTime=" + fun.GetGuidRandom(5, "1");
                Stream stream = myWebClient.OpenRead(PageUrl);
                // The response is always decoded as UTF-8, whatever charset the server declares.
                StreamReader stream2 = new StreamReader(stream, Encoding.UTF8);
                HtmlContent = stream2.ReadToEnd();
                stream.Close();
            }
            catch (Exception ex)
            {
                // Error is only written on failure. On success it keeps the value the caller
                // passed in, so callers should start it empty.
                Error = ex.Message;
            }
            myWebClient.Dispose();
            return HtmlContent;
        }


        /// <summary>
        /// 下载指定页面的内容并返回bytes
        /// </summary>
        /// <param name="PageUrl">页面地址</param>
        public static byte[] DownloadBytes(string PageUrl, ref string Error)
        {
            System.Net.WebClient myWebClient = new System.Net.WebClient();
            myWebClient.Credentials = System.Net.CredentialCache.DefaultCredentials;
            // An empty array, not null, is returned when the download fails, so callers can check
            // Length.
            byte[] HtmlBytes = new byte[0];
            try
            {
                HtmlBytes = myWebClient.DownloadData(PageUrl);
            }
            catch (Exception ex)
            {
                Error = ex.Message ;
            }
            finally
            {
                myWebClient.Dispose();
            }
            return HtmlBytes;
        }
    }
}
