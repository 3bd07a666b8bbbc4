/*
 * Turns image addresses from a request or from page markup into resized, cut or watermarked copies
 * by handing them to picfun, and saves GDI+ images to disk as PNG or JPEG at a set quality. Each
 * GetSrc entry point builds a PicCutModel from application settings through GetWatermark and
 * filters the address with IsCutPic. Only after both steps does it call picfun. The file class
 * must be filled by one of its GetFileInf overloads before SaveFile is called. SaveFile writes the
 * image and then appends the saved name to a log beside the original file. GetSrcUrl stores a
 * gifopen value per request in HttpContext.Items, and it overrides the configured GifOpen setting.
 */
using System;
using Base;
using Base.Fun;
using Base.IO;
using System.Text;
using System.Web;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;



namespace picfun
{
    /// <summary>
    /// Carries one save job: a GetFileInf overload fills the fields, then SaveFile writes the image
    /// and logs it.
    /// </summary>
    public class file   //接口方式在不同环境中调用所需
    {
        /// <summary>
        /// Keeps the given image object as is, so the caller still owns it; Path is prefixed to
        /// both the saved name and the log name.
        /// </summary>
        public void GetFileInf(string Path, string oldFileName, string filename, Image bitmap, string Quality)
        {
            this.Path = Path;
            this.oldFileName = oldFileName;
            this.FileName = filename;
            this.bitmap = bitmap;
            this.Quality = Quality;
        }

        public void GetFileInf(string SaveFilenamePath, string FileNamePath, string Quality)
        {
            this.Path = "";
            this.oldFileName = "";
            this.FileName = SaveFilenamePath;
            // The loaded image is copied into a new Bitmap and disposed at once, because GDI+
            // keeps a file locked while an image from FromFile lives; this lets SaveFile overwrite
            // the source path. Path and oldFileName stay empty here, so no log is written.
            using (Image img = Image.FromFile(FileNamePath))
            {
                bitmap = new Bitmap(img);
            }
            this.Quality = Quality;
        }


        private string FileName;
        private Image bitmap;

        //GDI+ 的图片类型操作对象非常强大，无论是操作BMP或JPEG格式的图片都可以兼顾。但是要拿来做jpeg无损的尺寸放大缩小不行。
        //用GDI+做图片基本上是把图片先画到一张内存里头，再把它的另存副本画到画布上，最后再在某种条件下存档。另存路径若和来源路径相同则更已存档覆盖掉原始图档。

        //方法很简单，但缺点是不管系统图片格式，撇除都会以“有损”得方式做处理。

        #region 获取图片编码信息

        public static ImageCodecInfo GetEncoderInfo(String mimeType)
        {
            int j;
            ImageCodecInfo[] encoders;
            // Linear search over the installed encoders by exact, case-sensitive MIME match;
            // returns null when none matches.
            encoders = ImageCodecInfo.GetImageEncoders();
            for (j = 0; j < encoders.Length; ++j)
            {
                if (encoders[j].MimeType == mimeType)
                {
                    return encoders[j];
                }
            }
            return null;
        }
        #endregion

        #region TMPE
        private string Path = "";
        private string oldFileName = "";
        /// <summary>
        /// Must parse as a long, since SaveFile hands it to long.Parse.
        /// </summary>
        private string Quality = "99";

        public void SaveFile()
        {
            try
            {

                //得到图片编码
                ImageCodecInfo codecInfo;
                // Only a png extension picks the PNG encoder; every other name, including .gif or
                // .bmp, is written as JPEG, so the bytes can differ from the extension.
                codecInfo = GetEncoderInfo(File.FileExt(Path + FileName).Equals("png", StringComparison.CurrentCultureIgnoreCase) ? "image/png" : "image/jpeg");


                //createObj>>
                System.Drawing.Imaging.Encoder encoder = System.Drawing.Imaging.Encoder.Quality;
                EncoderParameters encoderParams = new EncoderParameters(1);
                // Quality must be numeric text, e.g. "99" gives 99; a non-numeric value throws
                // here and the whole save ends silently in the catch.
                EncoderParameter encoderParam = new EncoderParameter(encoder, long.Parse(Quality));
                encoderParams.Param[0] = encoderParam;
                //生成>>
                // GDI+ opens the file itself: the path's "\" must be the system's separator.
                bitmap.Save((Path + FileName).Replace('\\', System.IO.Path.DirectorySeparatorChar), codecInfo, encoderParams);
                //释放缓冲
                encoderParam.Dispose();
                encoderParams.Dispose();
                codecInfo = null;
                encoderParam = null;
                encoderParams = null;
                encoder = null;

                // Reached only after a successful save, since any earlier exception skips this
                // call.
                CreateFileLog();
                //保存临时日志>>
            }
            catch (Exception ex)
            {
            }
        }

        private void CreateFileLog()
        {
            // Logging is limited to local sources: names with a scheme or starting with "//" are
            // skipped, as are jobs from the second GetFileInf overload, which leave oldFileName
            // and Path empty.
            if (!oldFileName.Contains("://") && !oldFileName.StartsWith("//") && oldFileName.Length > 0 && Path.Length > 0)
            {
                string OldExt = File.FileExt(oldFileName);
                // The extension is used without its dot, so "pic/a.jpg" with extension "jpg" gives
                // "pic/a_Log.config"; Replace changes every ".jpg" in the name, not just the last.
                string FileLog = oldFileName.Replace("." + OldExt, "_Log.config");

                // Appends the new name and a CRLF, so the log gathers one line per copy saved from
                // the same source.
                File.addFileCon(FileName + "\r\n", Path + FileLog);
            }
        }

        #endregion
    }

    public class GetSrc   //特殊函数>接口方式切割src里的文件所需
    {
        /// <summary>
        /// Matching is by substring on the lowercased address, so an extension anywhere counts,
        /// e.g. "/a.png?x=1" passes. For absolute addresses with a site list configured and
        /// IsWebSite true, the extension is not checked; the address must name the current host or
        /// a listed site instead.
        /// </summary>
        private static bool IsCutPic(string url, PicCutModel pcm, bool IsWebSite)
        {
            bool IsCut = false;
            url = url.ToLower();
            if (url.Contains("://") || url.StartsWith("//"))
            {
                if (pcm.websiteurl.Length == 0 || !IsWebSite)
                {
                    if (url.Contains(".jpg") || url.Contains(".jpeg") || url.Contains(".gif") || url.Contains(".bmp") || url.Contains(".png"))
                    {
                        IsCut = true;
                    }
                }
                else
                {
                    string host = Fetch.GetDoMain();
                    string item = host.Split(':')[0];
                    if (url.Contains("." + item) || url.Contains("/" + item))
                    {
                        IsCut = true;
                    }
                    else
                    {
                        // Empty entries are removed, so ",," never yields an empty pattern, which
                        // as "." or "/" would match nearly any address.
                        string[] websiteurl = pcm.websiteurl.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string item2 in websiteurl)
                        {
                            if (url.Contains("." + item2) || url.Contains("/" + item2))
                            {
                                IsCut = true;
                                break;
                            }
                        }

                    }
                }
            }
            else if (url.Contains(".jpg") || url.Contains(".jpeg") || url.Contains(".gif") || url.Contains(".bmp") || url.Contains(".png"))
            {
                IsCut = true;
            }
            return IsCut;
        }

        /// <summary>
        /// Reads src, width, height, cut, save and gifopen from the request and leaves the output
        /// to picfun's InternetPic; nothing is returned.
        /// </summary>
        public static void GetSrcUrl()
        {
            string url = Fetch.get("src");
            string width = Fetch.get("width");
            string height = Fetch.get("height");
            string mode = Fetch.get("cut");
            string Pathinf = Fetch.get("save");
            // Must be set before GetWatermark runs, because GetWatermark reads this per-request
            // value to override GifOpen.
            gifopen = Fetch.get("gifopen");
            if (mode == "" || mode == null)
            { mode = "Cut"; }
            // Only values longer than five characters that are not numeric fall back to 50; other
            // values go to Convert.ToInt32 inside the try, where a conversion failure is swallowed
            // along with any processing error.
            if (width.Length > 5 && !fun.pnumeric(width))
            {
                width = "50";
            }
            if (height.Length > 5 && !fun.pnumeric(height))
            {
                height = "50";
            }
            if (url != "" && url != null)
            {
                PicCutModel pc = GetWatermark();
                // Passing true makes the configured site list apply to absolute addresses.
                if (IsCutPic(url, pc, true))
                {
                    try
                    {
                        picfun PF = new picfun(pc);
                        PF.InternetPic(url, Convert.ToInt32(width), Convert.ToInt32(height), mode, Pathinf);
                        PF = null;
                    }
                    catch (Exception ex)
                    {
                    }
                }
            }
        }

        #region NEEDS

        public static string HtmlSrcUrl(string Path, string url, string w1, string h1, string cut)
        {
            return HtmlSrcUrl(Path, url, w1, h1, cut, true);
        }

        /// <summary>
        /// Returns the new picture address from HtmlPic, or an empty string when the address is
        /// empty, rejected by IsCutPic, or processing throws.
        /// </summary>
        public static string HtmlSrcUrl(string Path, string url, string w1, string h1, string cut,bool logo)
        {
            string picurl = "";
            #region 模式类型
            if (cut == "" || cut == null)
            {
                cut = "Cut";
            }
            #endregion

            #region 检测宽高是否为数字
            if (w1.Length > 5 && !fun.pnumeric(w1))
            {
                w1 = "50";
            }
            if (h1.Length > 5 && !fun.pnumeric(h1))
            {
                h1 = "50";
            }
            #endregion

            if (url != "" && url != null)
            {
                // Decodes apostrophes that markup carries as &#39; so the real file address is
                // checked and processed.
                url = url.Replace("&#39;", "'");

                PicCutModel pc = GetWatermark();

                //是图片情况下切割
                if (IsCutPic(url, pc, false))
                {
                    try
                    {
                        picfun PF = new picfun(pc);
                        picurl = PF.HtmlPic(Path, url, Convert.ToInt32(w1), Convert.ToInt32(h1), cut, logo);

                        PF = null;
                    }
                    catch (Exception ex)
                    {
                    }
                }

            }
            return picurl;
        }



        /// <summary>
        /// 获得src普通类型的路径
        /// </summary>
        /// <param name="SavePath">save地址</param>
        public static string GetSpecialNativeSrcUrl(string Url, string SavePath, PicCutMessage whstr, string Path, bool Logo)
        {
            // There is no try block here, so errors from picfun reach the caller; rejected
            // addresses return an empty string.
            string Src = Url.Replace("&#39;", "'");

            PicCutModel pc = GetWatermark();

            if (IsCutPic(Src, pc, false))
            {
                return new picfun(pc).SpecialNativePic(Src, SavePath, whstr, Path, Logo);
            }
            return "";
        }

        /// <summary>
        /// 获得src普通类型的路径
        /// </summary>
        /// <param name="width">切图宽度</param>
        /// <param name="height">切图高度</param>
        /// <param name="mode">cut/thumb/Free</param>
        /// <param name="SavePath">save地址</param>
        public static string GetNativeSrcUrl(string Url, int width, int height, string mode, string SavePath)
        {
            string Src = Url.Replace("&#39;", "'");

            PicCutModel pc = GetWatermark();

            if (IsCutPic(Src, pc, false))
            {
                // Relative addresses pass IsCutPic on their extension but are refused here, so
                // only absolute or "//" addresses reach NativePic.
                if (Src.Contains("://") || Src.StartsWith("//"))
                {
                    picfun PF = new picfun(pc);

                    return PF.NativePic(Src, width, height, mode, SavePath);
                }
            }
            return "";
        }

        /// <summary>
        /// 获得src普通类型的路径
        /// </summary>
        /// <param name="width">切图宽度</param>
        /// <param name="height">切图高度</param>
        /// <param name="mode">cut/thumb/Free</param>
        /// <param name="SavePath">save地址</param>
        public static string GetNetSrcUrl(string Url, int width, int height, string mode, string SavePath, bool isWebPageCall = true)
        {
            // The lowercased copy is used only for the checks; NetPic receives the original Url,
            // so case in paths and queries is kept.
            string Src = Url.ToLower().Replace("&#39;", "'");

            PicCutModel pc = GetWatermark();

            // With isWebPageCall false the extension and site filter is skipped entirely, but the
            // address must still be absolute or start with "//".
            if ((isWebPageCall && IsCutPic(Src, pc, false)) || !isWebPageCall)
            {
                if (Src.Contains("://") || Src.StartsWith("//"))
                {
                    picfun PF = new picfun(pc);

                    return PF.NetPic(Url, width, height, mode, SavePath);
                }
            }
            return "";
        }

        #endregion

        #region STATIC
        /// <summary>
        /// Builds a new PicCutModel from settings on every call; non-numeric OutTime and Quality
        /// fall back to 5000 and 99.
        /// </summary>
        private static PicCutModel GetWatermark()
        {
            PicCutModel pcm = new PicCutModel();
            #region 水印获取
            pcm.Watermark = fun.getapp("Watermark");
            pcm.Watermark_WH = fun.getapp("Watermark_WH");
            pcm.Watermark_Cont = fun.getapp("Watermark_Cont");
            pcm.Watermark_Font = fun.getapp("Watermark_Font");
            pcm.Watermark_FontSize = fun.getapp("Watermark_FontSize");
            pcm.Watermark_FontColor = fun.getapp("Watermark_FontColor");
            pcm.Watermark_PositionNum = fun.getapp("Watermark_PositionNum");
            pcm.Watermark_Position = fun.getapp("Watermark_Position");
            // The {app} token lets the watermark picture path be given relative to the
            // application's base directory.
            pcm.Watermark_Pic = fun.getapp("Watermark_Pic").Replace("{app}", AppDomain.CurrentDomain.SetupInformation.ApplicationBase);
            pcm.Watermark_OutTime = fun.getapp("Watermark_OutTime");
            pcm.websiteurl = fun.getapp("Watermark_websiteurl");
            if (!fun.IsNumeric(pcm.Watermark_OutTime))
            {
                pcm.Watermark_OutTime = "5000";
            }

            pcm.GifOpen = fun.getapp("GifOpen");
            // A non-empty per-request gifopen wins over the configured GifOpen; outside a web
            // request it is always empty.
            if (gifopen.Length > 0)
            {
                pcm.GifOpen = gifopen;
            }

            //是否有损图片  
            //未配置则99
            pcm.Watermark_Quality = fun.getapp("Watermark_Quality");
            if (!fun.IsNumeric(pcm.Watermark_Quality))
            {
                pcm.Watermark_Quality = "99";
            }

            pcm.Watermark_Depth = fun.IsZero(fun.getapp("Watermark_Depth"));
            #endregion
            return pcm;
        }

        private static string gifopen
        {
            // Kept in HttpContext.Items rather than a static field, so each request has its own
            // value and concurrent requests do not see each other's; with no current context the
            // getter returns an empty string and the setter drops the value.
            get { return HttpContext.Current != null ? (HttpContext.Current.Items["picfun_gifopen"] as string ?? "") : ""; }
            set { if (HttpContext.Current != null) HttpContext.Current.Items["picfun_gifopen"] = value; }
        }
        #endregion
    }
}
