// Stand-in for the HelpSoft big-file upload module: progress of a posted upload, kept by its UploadID.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;

namespace HelpSoft
{
    /// <summary>
    /// Progress of one upload.
    /// </summary>
    public class UploadContext
    {
        private readonly DateTime start = DateTime.Now;
        public string UploadID { get; private set; }
        public long TotalLength { get; internal set; }
        public long Readedlength { get; internal set; }
        public string CurrentFile { get; internal set; }
        public bool Abort { get; set; }
        internal bool Finished { get; set; }

        internal UploadContext(string uploadID, long totalLength)
        {
            UploadID = uploadID;
            TotalLength = totalLength;
            CurrentFile = "";
        }

        /// <summary>Bytes per second so far.</summary>
        public long Ratio
        {
            get
            {
                double s = (DateTime.Now - start).TotalSeconds;
                return s > 0 ? (long)(Readedlength / s) : 0;
            }
        }

        /// <summary>Seconds still to go at the present rate.</summary>
        public long LeftTime
        {
            get
            {
                long r = Ratio;
                return r > 0 ? (TotalLength - Readedlength) / r : 0;
            }
        }

        public string FormatStatus
        {
            get { return Abort ? "Aborted" : (Finished ? "Completed" : "Uploading"); }
        }

        /// <summary>Ends the upload's record; Remove drops it from the factory at once.</summary>
        public void Dispose(bool Remove)
        {
            if (Remove)
            {
                UploadContextFactory.Remove(UploadID);
            }
        }
    }

    public static class UploadContextFactory
    {
        private static readonly ConcurrentDictionary<string, UploadContext> list = new ConcurrentDictionary<string, UploadContext>();

        /// <summary>The upload's progress; throws KeyNotFoundException for an unknown UploadID.</summary>
        public static UploadContext GetUploadContext(string UploadID)
        {
            return list[UploadID];
        }

        internal static UploadContext Create(string UploadID, long TotalLength)
        {
            UploadContext c = new UploadContext(UploadID, TotalLength);
            list[UploadID] = c;
            return c;
        }

        internal static void Remove(string UploadID)
        {
            UploadContext c;
            list.TryRemove(UploadID, out c);
        }
    }

    /// <summary>
    /// Reads a multipart post that carries UploadID in its query string in parts, recording the
    /// bytes read and the file being sent; the read body stays there for Request.Form and Files.
    /// </summary>
    public class BigFileUploadModuleHandle : IHttpModule
    {
        private static readonly Regex FileName = new Regex("filename=\"([^\"]*)\"", RegexOptions.IgnoreCase);

        public void Init(HttpApplication context)
        {
            context.BeginRequest += delegate (object sender, EventArgs e)
            {
                HttpApplication app = (HttpApplication)sender;
                HttpRequest request = app.Request;
                string id = request.QueryString["UploadID"];
                if (string.IsNullOrEmpty(id) || request.HttpMethod != "POST" || request.ContentType == null
                    || !request.ContentType.StartsWith("multipart/form-data", StringComparison.OrdinalIgnoreCase))
                {
                    return;
                }
                UploadContext c = UploadContextFactory.Create(id, request.ContentLength);
                Stream body = request.GetBufferedInputStream() ?? request.InputStream;
                byte[] buffer = new byte[65536];
                int n;
                while ((n = body.Read(buffer, 0, buffer.Length)) > 0)
                {
                    c.Readedlength += n;
                    Match m = FileName.Match(request.ContentEncoding.GetString(buffer, 0, n));
                    if (m.Success)
                    {
                        c.CurrentFile = Path.GetFileName(m.Groups[1].Value.Replace('\\', '/'));
                    }
                    if (c.Abort)
                    {
                        app.CompleteRequest();
                        return;
                    }
                }
                if (body.CanSeek)
                {
                    body.Position = 0;
                }
                c.Readedlength = c.TotalLength;
                c.Finished = true;
            };
        }

        public void Dispose()
        {
        }
    }
}
