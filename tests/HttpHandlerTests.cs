/*
 * Drives the image protection handler through a hand-built worker request that records status,
 * headers and body instead of writing them out, and checks that a same-host Referer gets the
 * original PNG back while another host gets a generated replacement image.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using System.Web;
using System.Web.Hosting;
using Xunit;

namespace Tests
{
    // ImgProtectHadler answers an image request for a file in a temp folder, with the Referer header
    // of a page on the same host or on another one; the response is caught at the worker request.
    public class HttpHandlerTests
    {
        /// <summary>
        /// Each Send override captures what the runtime would write to the client, so the test can
        /// inspect the response after Flush.
        /// </summary>
        class ImageRequest : SimpleWorkerRequest
        {
            readonly string host, referer, file;
            public readonly MemoryStream Body = new MemoryStream();
            /// <summary>
            /// Header names are matched ignoring case, and a later header of the same name replaces
            /// the earlier one.
            /// </summary>
            public readonly Dictionary<string, string> Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            public int Status;

            public ImageRequest(string dir, string page, string host, string referer)
                : base("/", dir, page, "", new StringWriter())
            {
                this.host = host;
                this.referer = referer;
                file = Path.Combine(dir, page);
            }

            public override string GetServerName() { return host; }
            public override string GetFilePathTranslated() { return file; }
            /// <summary>
            /// Maps a virtual path under the temp folder, e.g. "/logo.png" to the folder joined
            /// with "logo.png".
            /// </summary>
            public override string MapPath(string path) { return Path.Combine(GetAppPathTranslated(), path.TrimStart('/')); }
            /// <summary>
            /// Only Host and Referer are supplied by the test; every other known header falls back
            /// to the base request.
            /// </summary>
            public override string GetKnownRequestHeader(int index)
            {
                if (index == HeaderHost) return host;
                if (index == HeaderReferer) return referer;
                return base.GetKnownRequestHeader(index);
            }
            public override void SendStatus(int statusCode, string statusDescription) { Status = statusCode; }
            public override void SendKnownResponseHeader(int index, string value) { Headers[GetKnownResponseHeaderName(index)] = value; }
            public override void SendUnknownResponseHeader(string name, string value) { Headers[name] = value; }
            public override void SendResponseFromMemory(byte[] data, int length) { Body.Write(data, 0, length); }
            public override void SendResponseFromFile(string filename, long offset, long length)
            {
                using (FileStream fs = File.OpenRead(filename))
                {
                    // A negative length means "to the end of the file": for a 300-byte file sent
                    // from offset 0 it becomes 300.
                    if (length < 0) length = fs.Length - offset;
                    byte[] data = new byte[length];
                    fs.Position = offset;
                    fs.Read(data, 0, data.Length);
                    Body.Write(data, 0, data.Length);
                }
            }
            public override void SendResponseFromFile(IntPtr handle, long offset, long length) { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Writes a 7x5 PNG with one blue pixel, keeps its bytes as the expected body and runs the
        /// handler on a request for it.
        /// </summary>
        static ImageRequest Request(string host, string referer, out byte[] image)
        {
            string dir = Path.Combine(Path.GetTempPath(), "httph" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, "logo.png");
            using (Bitmap bmp = new Bitmap(7, 5))
            {
                bmp.SetPixel(3, 2, Color.Blue);
                bmp.Save(path, ImageFormat.Png);
            }
            image = File.ReadAllBytes(path);
            ImageRequest wr = new ImageRequest(dir, "logo.png", host, referer);
            HttpContext context = new HttpContext(wr);
            try
            {
                new HttpHandler.ImgProtectHadler().ProcessRequest(context);
            }
            catch (ThreadAbortException)
            {
                Thread.ResetAbort();
            }
            // Flush pushes the buffered headers and body through the overrides above; the folder
            // is removed only afterwards, since a body sent from the file is read at that point.
            context.Response.Flush();
            Directory.Delete(dir, true);
            return wr;
        }

        [Fact]
        public void ServesImageToSameHostReferer()
        {
            byte[] image;
            ImageRequest wr = Request("www.example.com", "http://www.example.com/news/1.html", out image);
            Assert.Equal(200, wr.Status);
            Assert.Equal("image/png", wr.Headers["Content-Type"].Split(';')[0]);
            Assert.Equal(image, wr.Body.ToArray());
        }

        [Fact]
        public void RefusesImageToOtherHost()
        {
            byte[] image;
            ImageRequest wr = Request("www.example.com", "http://www.other.net/steal.html", out image);
            // Refused: not an error status but a 100x100 JPEG drawn with a warning, sent as image/Gif.
            Assert.Equal(200, wr.Status);
            Assert.Equal("image/Gif", wr.Headers["Content-Type"].Split(';')[0]);
            byte[] body = wr.Body.ToArray();
            Assert.NotEqual(image, body);
            using (Image sent = Image.FromStream(new MemoryStream(body)))
            {
                // Formats are compared by Guid, as RawFormat is a different ImageFormat object
                // from ImageFormat.Jpeg.
                Assert.Equal(ImageFormat.Jpeg.Guid, sent.RawFormat.Guid);
                Assert.Equal(new Size(100, 100), sent.Size);
            }
        }
    }
}
