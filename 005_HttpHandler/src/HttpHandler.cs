/*
 * Two ASP.NET handlers process requests. HttpHandler passes .dhtml pages, with their physical path
 * and decoded URL, to DHtmlToHtml.DhtmlFile; for other paths it only redirects to the configured
 * MobileWebsite when the user agent check matches. ImgProtectHadler compares the root domain of
 * the referrer with that of the requested host: a foreign referrer gets a generated 100x100 notice
 * image, and a matching or absent referrer gets the file itself. ServerDomain and IsIp produce the
 * root domains on both sides of that comparison.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.SessionState;
using Base.Fun;
using CmsHtml;

namespace HttpHandler
{
    public class HttpHandler : IHttpHandler, IReadOnlySessionState, IRequiresSessionState
    {
        public bool IsReusable
        {
            get
            {
                return true;
            }
        }

        public void ProcessRequest(HttpContext context)
        {
            string realPath = context.Request.PhysicalPath;
            // The suffix test ignores case, so page.DHTML is also rendered, and the return skips
            // the mobile redirect check.
            if (realPath.EndsWith(".dhtml", StringComparison.CurrentCultureIgnoreCase))
            {
                DHtmlToHtml.DhtmlFile(context, realPath, context.Server.UrlDecode(Fetch.CurrentUrl_Http));
                return;
            }
            string mobile = fun.getapp("MobileWebsite");
            // An empty MobileWebsite setting turns the redirect off.
            if (mobile.Length > 0 && fun.UserAgent().Equals("手机")) HttpContext.Current.Response.Redirect(mobile);
        }
    }

    public class ImgProtectHadler : IHttpHandler
    {
        public bool IsReusable
        {
            get
            {
                return true;
            }
        }

        public void ProcessRequest(HttpContext context)
        {
            string realPath = context.Request.PhysicalPath;
            string serverDomain = ServerDomain(context.Request.Url.Host);
            Uri urlRef = context.Request.UrlReferrer;

            // A request with no Referer header, such as a typed URL, skips this branch and
            // receives the file.
            if (urlRef != null && !ServerDomain(urlRef.Host).Equals(serverDomain, StringComparison.InvariantCultureIgnoreCase))
            {
                Bitmap bmp = null;
                Graphics g = null;
                MemoryStream ms = null;

                bmp = new Bitmap(100, 100);
                g = Graphics.FromImage(bmp);
                g.Clear(Color.White);
                System.Drawing.Font the_font = new System.Drawing.Font("Arial", 9);
                System.Drawing.SolidBrush the_brush = new System.Drawing.SolidBrush(System.Drawing.Color.Red);
                g.DrawString("非法链接。", the_font, the_brush, 3, 3);
                the_font.Dispose();
                the_brush.Dispose();
                ms = new MemoryStream();
                bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                context.Response.ClearContent();
                context.Response.ContentType = "image/Gif";
                context.Response.BinaryWrite(ms.ToArray());
                g.Dispose();
                ms.Dispose();
                bmp.Dispose();
                // End stops the response, so nothing more is written after the notice image.
                context.Response.End();
            }
            else
            {
                FileInfo fi = new FileInfo(realPath);
                // A missing file leaves the response empty.
                if (fi.Exists)
                {
                    context.Response.WriteFile(realPath);
                    // The type comes from the extension, so logo.png gives image/png.
                    context.Response.ContentType = "image/" + fi.Extension.Replace(".", "");
                }
                fi = null;
            }
            GC.Collect();
        }

        /// <summary>
        /// 取出根域名
        /// </summary>
        /// <param name="host">HTTP域名</param>
        /// <returns>去掉第一级子域名后的域名；IP地址、不足三段的域名或二级后缀为com/net/org/gov的域名原样返回</returns>
        private string ServerDomain(string host)
        {
            string[] hostArr = host.Split('.');
            if (hostArr.Length < 3 || IsIp(host))
                return host;

            string fullDomainName = host.Remove(0, host.IndexOf(".") + 1);
            if (fullDomainName.StartsWith("com.") || fullDomainName.StartsWith("net.") || fullDomainName.StartsWith("org.") || fullDomainName.StartsWith("gov."))
                return host;

            return fullDomainName;
        }

        /// <summary>
        /// 判断是不是IP地址
        /// </summary>
        /// <param name="s">需要判断的IP地址</param>
        /// <returns>如果字符串是IP地址则返回True，如果不是则返回False.</returns>
        private bool IsIp(string s)
        {
            // Any four dot-separated groups of one to three digits match, and no group is checked
            // against 255.
            string pattern = @"^\d{1,3}\.\d{1,3}\.\d{1,3}\.\d{1,3}$";
            return Regex.IsMatch(s, pattern);
        }
    }
}
