/*
 * Produces resized, cropped and optionally watermarked copies of images during an ASP.NET request,
 * caching them on disk and writing them to the HTTP response. Sources are read from disk or
 * downloaded. Entry methods such as InternetPic, HtmlPic, NativePic, NetPic and SpecialNativePic
 * derive an output path and load the source through ReadFile or DownFile. SlicePicWH then turns a
 * mode and target size into a PicCutMessage, SlicePic draws it, PicCut watermarks it, and the
 * @file helper saves it. Animated GIFs are re-encoded frame by frame in GifPut. The instance paths
 * share the Watermark settings and read HttpContext.Current, so they need a live request and
 * settings supplied before use.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using Gif.Components;
using Base.Fun;
using System.Web;
using Base.IO;

namespace picfun
{
    /// <summary>
    /// The only per-instance state is the Watermark settings; the static helpers work purely on
    /// their arguments and the current HttpContext.
    /// </summary>
    public class picfun
    {
        /// <summary>
        /// Settings read throughout: Watermark_Depth by GetMapPath, GifOpen for GIF handling and
        /// kept extensions, Watermark_Quality when saving, Watermark and its font, picture and
        /// position fields in PicCut, and Watermark_OutTime as the download timeout.
        /// </summary>
        private PicCutModel Watermark = new PicCutModel();
        /// <summary>
        /// Keeps the default settings object; supply real settings with getWatermark before
        /// processing.
        /// </summary>
        public picfun()
        { }
        public picfun(PicCutModel pcm)
        {
            Watermark = pcm;
        }
        /// <summary>
        /// Replaces the settings used by every later call on this instance; it returns nothing.
        /// </summary>
        public void getWatermark(PicCutModel pcm)
        {
            Watermark = pcm;
        }
        /// <summary>
        /// Returns the physical site root moved up Watermark_Depth directory levels, always ending
        /// in a backslash when depth is positive. Example: root "C:\a\b\c\" with depth 1 is trimmed
        /// to "C:\a\b\c", cut at the last backslash to "C:\a\b", and returned as "C:\a\b\".
        /// </summary>
        private string GetMapPath()
        {
            // The result of fun.IsZero is parsed with int.Parse, so a non-numeric value throws
            // FormatException here.
            int len = int.Parse(fun.IsZero(Watermark.Watermark_Depth));
            string tag = HttpContext.Current.Server.MapPath("~");
            if (len > 0)
            {
                tag = tag.TrimEnd('\\');
                for (int i = 0; i < len; i++)
                {
                    // Each pass drops one trailing segment; a depth larger than the number of
                    // backslashes makes LastIndexOf return -1 and Substring throw.
                    tag = tag.Substring(0, tag.LastIndexOf("\\"));
                }
                tag += "\\";
            }
            return tag;
        }

        /// <summary>
        /// Serves a processed image for Url straight into the response and returns "" on every
        /// path. The result is cached under the path from FormatUrl and reused on later calls. save
        /// "no" streams without writing a cache file, while "other" forces the cache to be rebuilt.
        /// </summary>
        public string InternetPic(string Url, int width, int height, string mode, string save)
        {
            string desFile = FormatUrl(Url, width, height, mode, Watermark.GifOpen);
            // Deleting the cached file forces regeneration; a failed delete is ignored, and the
            // old file is then transmitted by the else branch below.
            if (save.Equals("other"))
            {
                try
                {
                    if (System.IO.File.Exists(desFile))
                    {
                        System.IO.File.Delete(desFile);
                    }
                }
                catch (Exception)
                {
                }
            }
            if (!System.IO.File.Exists(desFile))
            {
                Image originalImage = null;
                // Absolute and protocol-relative URLs are either mapped back to this site's disk
                // or downloaded; anything else is treated as a site-relative path.
                if (Url.Contains("://") || Url.StartsWith("//"))
                {
                    string weburl = GetUrl();
                    // GetUrl returns "//host[:port]", so only protocol-relative URLs to this host
                    // match here; scheme-qualified URLs to this host are mapped to disk inside
                    // DownFile instead.
                    if (Url.StartsWith(weburl))//本地
                    {
                        // The host prefix is replaced by the physical root, and doubled slashes
                        // from the join are collapsed.
                        originalImage = ReadFile((GetMapPath() + Url.Replace(weburl, "")).Replace("//", "/"));
                    }
                    else//远程
                    {
                        originalImage = DownFile(Url);
                    }
                }
                else//路径
                {
                    originalImage = ReadFile((GetMapPath() + Url).Replace("//", "/"));
                }
                // An empty mode becomes "Cut", which no case in SlicePicWH names, so it takes the
                // default aspect-ratio crop.
                if (mode.Length <= 0)
                {
                    mode = "Cut";
                }
                // CreateMd always returns true, so this waits only for a loaded image; when
                // saving, it also creates the cache directory first.
                if (originalImage != null && (save.Equals("no") || CreateMd(desFile, "")))
                {
                    try
                    {
                        // The static pipeline runs when not saving, when the URL does not mention
                        // ".gif", or when GIF support is off; otherwise the frames are re-encoded
                        // by GifPut.
                        if (save.Equals("no") || !Url.Contains(".gif") || !Watermark.GifOpen.Equals("1"))
                        {//gif动态图片转换！
                            PicCutMessage whstr = SlicePicWH(originalImage, width, height, mode);
                            originalImage = SlicePic(originalImage, whstr);
                            // With type true, PicCut writes the finished image to the response
                            // before the cache file is written below.
                            originalImage = PicCut(desFile, originalImage, whstr, true);
                            if (!save.Equals("no"))
                            {//生成不为空时生成文件！
                                @file httpfile = new @file();
                                httpfile.GetFileInf("", "", desFile, originalImage, Watermark.Watermark_Quality);
                                httpfile.SaveFile();
                            }
                        }
                        else
                        {//图片是动态gif时
                            // desFile is already a full physical path, so Path is passed as "";
                            // GifPut's default type true streams the written file.
                            GifPut(originalImage, width, height, mode, desFile, "", "");
                        }
                    }
                    catch (Exception)
                    {
                        // A failure returns the same "" as success; any partial output already
                        // flushed stays in the response.
                        return "";
                    }
                    finally
                    {
                        // Runs after SlicePic has already disposed the source, so this disposes
                        // whichever bitmap the variable last held.
                        originalImage.Dispose();
                        originalImage = null;
                    }
                }
            }
            else
            {
                // A cached result exists, so the file is transmitted as is, without touching the
                // source.
                ReadFileUrl(desFile);
            }
            return "";
        }

        /// <summary>
        /// 删除已经生成的水印图片（根据配置文件）
        /// </summary>
        /// <param name="Path">图片应用程序相对物理路径</param>
        /// <param name="FileUrl">图片在网站的相对路径</param>
        public static List<string> DelFile(string Path, string FileUrl)
        {
            // Deletes the files recorded in the log file beside FileUrl, then the log itself, and
            // returns the recorded names. Example: FileUrl "/up/a.jpg" has extension "jpg", so the
            // log read is Path + "/up/a_Log.config".
            List<string> tag = new List<string>();
            try
            {
                string ExtendName = Base.IO.File.FileExt(FileUrl);
                string ConfigFiles = FileUrl.Replace("." + ExtendName, "_Log.config");
                if (Base.IO.File.isexist(Path + ConfigFiles))
                {
                    string Url = Base.IO.File.ReadFile(Path + ConfigFiles);
                    // Splitting on both CR and LF with empty entries removed yields one entry per
                    // listed name for either line-ending style.
                    string[] UrlList = Url.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string URL in UrlList)
                    {
                        // Listed names are relative to Path, the same prefix used for the log
                        // file.
                        Base.IO.File.DelFileNoDir(Path + URL);
                        tag.Add(URL);
                    }
                    Base.IO.File.DelFileNoDir(Path + ConfigFiles);
                }
            }
            catch (Exception)
            {
                // On any failure, the names handled so far are returned and the log file is left
                // in place.
                return tag;
            }
            return tag;
        }
        /// <summary>
        /// 读取图片宽高
        /// </summary>
        /// <param name="FileUrl">图片路径</param>
        /// <returns>返回宽高</returns>
        public static int[] FileWidthHeight(string FileUrl)
        {
            // Stays {0, 0} when the file is missing or cannot be loaded as an image, so callers
            // cannot tell these cases from a real size.
            int[] arr = new int[2] { 0, 0 };
            if (System.IO.File.Exists(FileUrl))
            {
                Image img = ReadFile(FileUrl);
                if (img != null)
                {
                    arr[0] = img.Width;
                    arr[1] = img.Height;
                    img.Dispose();
                }
            }
            return arr;
        }
        /// <summary>
        /// 剪切网页图片
        /// </summary>
        public string HtmlPic(string Path, string Url, int width, int height, string mode, bool logo)
        {
            // Path is a physical prefix joined to the relative Url, and the generated relative
            // name is returned. An existing output is returned without loading the source again.
            // Example: "/up/a.png", mode "Cut", 200x100, logo true and GifOpen "1" gives
            // "/up/a_Cut200100_1.png".
            string FileName = FormatFileName(Url, width, height, mode, Watermark.GifOpen, logo);
            if (!System.IO.File.Exists(Path + FileName))
            {
                if (mode.Length <= 0)
                {
                    mode = "Cut";
                }
                Image originalImage = ReadFile(Path + Url);
                if (originalImage != null)
                {
                    // The GIF branch calls GifPut with type false, so nothing is sent to the
                    // response from this method.
                    if (Url.Contains(".gif") && Watermark.GifOpen.Equals("1"))//gif图片
                    {
                        GifPut(originalImage, width, height, mode, FileName, Url, Path, false);
                    }
                    else
                    {
                        PicCutMessage whstr = SlicePicWH(originalImage, width, height, mode);
                        originalImage = SlicePic(originalImage, whstr);
                        // Without logo, the cropped image is saved unwatermarked; the "_1" name
                        // suffix keeps both variants as separate cached files.
                        if (logo)
                        {
                            originalImage = PicCut(FileName, originalImage, whstr, false);
                        }
                        @file httpfile = new @file(); httpfile.GetFileInf(Path, Url, FileName, originalImage, Watermark.Watermark_Quality); httpfile.SaveFile();
                    }
                    // After SlicePic this is the new bitmap, because SlicePic already disposed the
                    // loaded source.
                    originalImage.Dispose();
                }
                originalImage = null;
            }
            return FileName;
        }
        /// <summary>
        /// Re-encodes an animated GIF by applying the same crop and watermark to each frame. When
        /// type is true, the file is sent to the response. If anything fails, it falls back to
        /// saving one static image.
        /// </summary>
        public void GifPut(Image imgGif, int width, int height, string mode, string FileName, string OldFileName, string Path, bool type = true)
        {
            try
            {
                // The geometry is computed once from the image's overall size and reused for every
                // frame, so all frames share one crop.
                PicCutMessage whstr = SlicePicWH(imgGif, width, height, mode);
                // The first frame dimension of an animated GIF is the time dimension, so
                // GetFrameCount returns the number of animation frames.
                FrameDimension fd = new FrameDimension(imgGif.FrameDimensionsList[0]);
                int c = imgGif.GetFrameCount(fd);
                AnimatedGifEncoder s = new AnimatedGifEncoder();
                s.Start(Path + FileName);
                // One fixed delay applies to every frame; the source frames' own delays are not
                // read.
                s.SetDelay(500);
                //-1:no repeat,0:always repeat
                s.SetRepeat(0);
                for (int i = 0; i < c; i++)
                {
                    imgGif.SelectActiveFrame(fd, i);
                    // The active frame is copied into a new Bitmap, which SlicePic disposes after
                    // drawing; imgGif itself stays open for the next SelectActiveFrame.
                    Image Image1 = SlicePic(new Bitmap(imgGif), whstr);
                    // type false keeps PicCut from streaming each frame; the whole file is sent
                    // once below.
                    Image1 = PicCut(Path + FileName, Image1, whstr, false);
                    s.AddFrame(Image1);
                }
                s.Finish();
                if (type)
                {
                    ReadFileUrl(Path + FileName);
                }
            }
            catch (Exception)
            {
                // The fallback treats imgGif as a single still image. Here type is passed to
                // PicCut, so with type true the image is written to the response by PicCut and
                // again by ReadFileUrl.
                try
                {
                    PicCutMessage whstr = SlicePicWH(imgGif, width, height, mode);
                    imgGif = SlicePic(imgGif, whstr);
                    imgGif = PicCut(Path + FileName, imgGif, whstr, type);
                    @file httpfile = new @file(); httpfile.GetFileInf(Path, OldFileName, FileName, imgGif, Watermark.Watermark_Quality); httpfile.SaveFile();
                    if (type)
                    {
                        ReadFileUrl(Path + FileName);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// 特定水印图片剪切生成新图片
        /// </summary>
        /// <returns></returns>
        public string SpecialNativePic(string Url, string SavePath, PicCutMessage whstr, string Path, bool Logo)
        {
            // Crops a local image using a geometry supplied by the caller, not one computed by
            // SlicePicWH. It watermarks only when Logo is set and returns the output name, or ""
            // if the source is missing, whstr is null or processing fails.
            Path = Path.Length > 0 ? Path : GetMapPath();
            string inPath = Path + Url;
            // The output name is built before the existence check, so NativeFileName's directory
            // creation happens even when nothing is written.
            string outUrl = NativeFileName(SavePath, Url, Watermark.GifOpen, "Spe", whstr, Path);
            if (System.IO.File.Exists(inPath) && whstr != null)
            {
                Image image = Image.FromFile(inPath.Replace('\\', System.IO.Path.DirectorySeparatorChar));
                // Copying into a new Bitmap and disposing the FromFile image releases the lock
                // GDI+ holds on the source file.
                Image originalImage = new Bitmap(image);
                image.Dispose();
                try
                {
                    originalImage = SlicePic(originalImage, whstr);
                    if (Logo)
                    {
                        originalImage = PicCut(Path + outUrl, originalImage, whstr, false);
                    }
                    @file httpfile = new @file(); httpfile.GetFileInf(Path, Url, outUrl, originalImage, Watermark.Watermark_Quality); httpfile.SaveFile();
                    return outUrl;
                }
                catch (Exception)
                {
                    return "";
                }
                finally
                {
                    originalImage.Dispose();
                    originalImage = null;
                }
            }
            return "";
        }
        /// <summary>
        /// 生成新图片并剪切
        /// </summary>
        public string NativePic(string Url, int width, int height, string mode, string SavePath)
        {
            // Re-saves a site image, cropped and watermarked when mode is non-empty, and returns
            // the output name or "" on a missing file or failure.
            string WebPath = GetMapPath();
            string inPath = WebPath + Url;
            string outUrl = Url;
            // With an empty SavePath the output name is Url itself; otherwise NativeFileName
            // builds a dated random name under SavePath.
            if (SavePath.Length != 0)
            {
                outUrl = NativeFileName(SavePath, outUrl, Watermark.GifOpen, mode, null, "");
            }
            if (System.IO.File.Exists(inPath))
            {
                Image image = Image.FromFile(inPath.Replace('\\', System.IO.Path.DirectorySeparatorChar));
                Image originalImage = new Bitmap(image);
                image.Dispose();
                try
                {
                    // An empty mode skips resizing and watermarking, so the image is saved
                    // unchanged apart from re-encoding.
                    if (mode.Length > 0)
                    {
                        PicCutMessage whstr = SlicePicWH(originalImage, width, height, mode);
                        originalImage = SlicePic(originalImage, whstr);
                        originalImage = PicCut(inPath, originalImage, whstr, false);
                    }
                    // The full physical inPath is handed over as the source name, while HtmlPic
                    // and SpecialNativePic pass the relative Url.
                    @file httpfile = new @file(); httpfile.GetFileInf(WebPath, inPath, outUrl, originalImage, Watermark.Watermark_Quality); httpfile.SaveFile();
                    return outUrl;
                }
                catch (Exception)
                {
                    return "";
                }
                finally
                {
                    originalImage.Dispose();
                }
            }
            return "";
        }


        /// <summary>
        /// 下载网络图片保存至本地计算机
        /// </summary>
        public string NetPic(string Url, int width, int height, string mode, string SavePath)
        {
            // Downloads Url through DownFile, optionally crops and watermarks it, saves it and
            // returns the generated name, or "" on any failure.
            string ImgUrl = NativeFileName(SavePath, Url, Watermark.GifOpen, mode, null, "");
            string weburl = ImgUrl;
            // A name without ":" is not a Windows physical path, so the site root becomes the save
            // prefix and the name is used as is.
            if (!ImgUrl.Contains(":"))
            {
                SavePath = GetMapPath();
            }
            else if (SavePath.Length > 0)
            {
                // For a physical SavePath such as "D:\data\", the name "D:\data\Images/..."
                // becomes "/Images/...", which is then joined back to SavePath below.
                weburl = weburl.Replace(SavePath, "/");
            }
            Image imgPhoto = null;
            try
            {
                imgPhoto = DownFile(Url);
                // DownFile returns null for internal hosts, non-image responses and errors, and
                // all of these lead to "".
                if (imgPhoto != null && CreateMd(ImgUrl, ""))
                {
                    if (mode.Length > 0)
                    {
                        PicCutMessage whstr = SlicePicWH(imgPhoto, width, height, mode);
                        imgPhoto = SlicePic(imgPhoto, whstr);
                        imgPhoto = PicCut(SavePath + weburl, imgPhoto, whstr, false);
                    }
                    @file httpfile = new @file(); httpfile.GetFileInf(SavePath, Url, weburl, imgPhoto, Watermark.Watermark_Quality); httpfile.SaveFile();
                    return ImgUrl;
                }
                return "";
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Applies the configured watermark to bitmap, drawing on it in place, and returns it.
        /// Watermark "1" draws text and "2" draws the image file named by Watermark_Pic; any other
        /// value leaves the bitmap untouched. When type is true the result is also written to the
        /// response.
        /// </summary>
        private Image PicCut(string FileName, Image bitmap, PicCutMessage whstr, bool type)
        {
            if (Watermark.Watermark == "1")
            {
                // Slots 0 to 5 are text, font, size, colour, x and y; AddWater reads them in that
                // order, and x and y are filled once a position is known.
                string[] str = new string[6] { Watermark.Watermark_Cont, Watermark.Watermark_Font, Watermark.Watermark_FontSize, Watermark.Watermark_FontColor, "", "" };
                // float.Parse accepts a fractional size here, but AddWater converts the same value
                // with Convert.ToInt32, so the size must be a whole number.
                Font ft = new Font(Watermark.Watermark_Font, float.Parse(Watermark.Watermark_FontSize));
                // A throwaway 1x1 bitmap provides a Graphics object just for MeasureString, and
                // the sizes are truncated to whole pixels.
                Bitmap b = new Bitmap(1, 1);
                System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(b);
                SizeF fz = g.MeasureString(Watermark.Watermark_Cont, ft);
                int text_width = (int)fz.Width;
                int text_height = (int)fz.Height;
                g.Dispose();
                b.Dispose();
                int[] bitmapWH = new int[2] { whstr.NewWidth, whstr.NewHeight };
                int[] textWH = new int[2] { text_width, text_height };
                // The watermark is drawn only when the drawn image area is strictly wider and
                // taller than it; an equal or larger mark is silently skipped.
                if (bitmapWH[0] > textWH[0] && bitmapWH[1] > textWH[1])
                {
                    int[] wh = Position(bitmapWH, textWH, Convert.ToInt32(Watermark.Watermark_PositionNum), Watermark.Watermark_Position);
                    str[4] = wh[0].ToString(); str[5] = wh[1].ToString();
                    bitmap = AddWater(bitmap, str);
                }
            }
            else if (Watermark.Watermark == "2" && isexist(Watermark.Watermark_Pic))
            {
                // The watermark image is copied and its file handle released, the same way
                // ReadFile does.
                System.Drawing.Image image = System.Drawing.Image.FromFile(Watermark.Watermark_Pic.Replace('\\', System.IO.Path.DirectorySeparatorChar));
                Image copyImage = new Bitmap(image);
                image.Dispose();
                int[] bitmapWH = new int[2] { whstr.NewWidth, whstr.NewHeight };
                int[] copyImageWH = new int[2] { copyImage.Width, copyImage.Height };
                if (bitmapWH[0] > copyImageWH[0] && bitmapWH[1] > copyImageWH[1])
                {
                    int[] picwh = Position(bitmapWH, copyImageWH, Convert.ToInt32(Watermark.Watermark_PositionNum), Watermark.Watermark_Position);
                    int[] str1 = new int[4] { copyImage.Width, copyImage.Height, picwh[0], picwh[1] };
                    bitmap = AddWaterPic(bitmap, copyImage, str1);
                }
                copyImage.Dispose();
            }

            if (type)
            {
                // HtmlType both picks the encoder and sets the response Content-Type, so it must
                // run before the image is written.
                ImageFormat ImageType = HtmlType(FileName);
                //处理后的文件直接返回
                bitmap.Save(HttpContext.Current.Response.OutputStream, ImageType);
                HttpContext.Current.Response.Flush();
            }
            return bitmap;
        }
        /// <summary>
        /// Maps the file extension to an encoder and sets the matching response Content-Type. GIF
        /// and PNG are kept only when GifOpen is "1"; everything else, including an uppercase
        /// "GIF", is encoded as JPEG.
        /// </summary>
        private ImageFormat HtmlType(string FileName)
        {
            ImageFormat ImageType = ImageFormat.Jpeg;
            string ExtendName = Base.IO.File.FileExt(FileName);
            if (Watermark.GifOpen.Equals("1"))
            {
                if (ExtendName.Equals("gif"))
                {
                    HttpContext.Current.Response.ContentType = "image/gif";
                    ImageType = ImageFormat.Gif;
                }
                else if (ExtendName.Equals("png"))
                {
                    HttpContext.Current.Response.ContentType = "image/png";
                    ImageType = ImageFormat.Png;
                }
                else
                {
                    HttpContext.Current.Response.ContentType = "image/jpg";
                }
            }
            else
            {
                HttpContext.Current.Response.ContentType = "image/jpg";
            }
            return ImageType;
        }

        /// <summary>
        /// Builds an output name and creates its directory. With a non-empty path it builds a dated
        /// folder with a time-and-random file name; otherwise it suffixes Filename with the mode
        /// and, when whstr is present, its geometry. Example: "/up/a.png", mode "Spe", geometry
        /// 10,20,300,200,150,100 and type "1" gives "/up/a_png_Spe_10_20_300_200_150_100.png".
        /// </summary>
        private static string NativeFileName(string path, string Filename, string type, string mode, PicCutMessage whstr, string WebPath)
        {
            // The text after the last dot is taken as the extension; a name with no dot yields the
            // whole name.
            string[] shuzhu = Filename.Split(new char[1] { '.' });
            string pathname = "";
            if (path.Length > 0)
            {
                DateTime dt = DateTime.Now;
                pathname = dt.Year.ToString() + "/" + dt.Month.ToString() + "/" + dt.Day.ToString() + "/";
                pathname = "Images/" + pathname; pathname = path + pathname;
                // The long time string with colons removed, followed by an eight-character value
                // from fun.GetGuidRandom, makes the file name; the time format follows the server
                // culture.
                string randomFileName = dt.ToLongTimeString().Replace(":", "") + fun.GetGuidRandom(8, "2");
                pathname += "/" + randomFileName + "."; ;
            }
            else
            {
                // Lowercasing happens before the mode is appended, so the mode keeps its case.
                pathname = Filename.Replace('.', '_').ToLower();
                pathname += "_" + mode; if (whstr != null)
                {
                    pathname += "_" + whstr.Left.ToString();
                    pathname += "_" + whstr.Top.ToString();
                    pathname += "_" + whstr.Width.ToString();
                    pathname += "_" + whstr.Height.ToString();
                    pathname += "_" + whstr.NewWidth.ToString();
                    pathname += "_" + whstr.NewHeight.ToString();
                }
                pathname += ".";
            }

            // The original extension is kept only when GifOpen is "1" and the lowercase extension
            // appears in the list; otherwise the file becomes ".jpg".
            if (type.Equals("1") && ("jpg|jpeg|gif|bmp|png").Contains(shuzhu[shuzhu.Length - 1].ToLower()))
            { pathname += shuzhu[shuzhu.Length - 1]; }//jpg|jpeg|gif|bmp|png
            else { pathname += "jpg"; }
            // The directory is created as a side effect, resolved against WebPath when that is
            // given.
            CreateMd(pathname, WebPath);
            return pathname;
        }

        /// <summary>
        /// 图片来按特定比则进行剪切，即固定宽高，自动按中间比则进行剪切生成位置与大小
        /// </summary>
        private static PicCutMessage SlicePicWH(Image originalImage, int width, int height, string mode)
        {
            // Turns a mode and target size into a plan. It sets the source region (x, y, ow, oh),
            // its drawn offset and size (ox, oy, towidth, toheight) and the canvas size (width,
            // height), then passes them to PicCutMessage in that order with the background colour.
            int towidth = width;
            int toheight = height;

            int x = 0;
            int y = 0;
            int ox = 0;
            int oy = 0;

            int ow = originalImage.Width;
            int oh = originalImage.Height;

            //新图片底色
            Color bgcolor = Color.Transparent;
            // Matching is case-insensitive, and any unlisted mode, including "Cut", falls to
            // default.
            switch (mode.ToUpper())
            {
                // The image is fitted inside the box and centred on a white canvas of the full
                // target size. Example: 800x600 into 400x400 compares 0.5 with 0.667, so t =
                // 600*400/800 = 300, oy = 50, and the image is drawn 400x300 at (0,50).
                case "HW"://指定高宽缩放（可能变形）
                    if ((double)towidth / (double)ow > (double)toheight / (double)oh)
                    {
                        int t = ow * toheight / oh;
                        ox = (towidth - t) / 2;
                        oy = 0;
                        towidth = t;
                        bgcolor = Color.White;
                    }
                    else
                    {
                        int t = oh * towidth / ow;
                        oy = (toheight - t) / 2;
                        ox = 0;
                        toheight = t;
                        bgcolor = Color.White;
                    }
                    break;
                // Images already narrow enough keep their size, so nothing is enlarged. Example:
                // 800x600 at width 400 gives 400x300.
                case "W"://指定宽，高按比例
                    if (ow <= width)
                    {
                        toheight = oh;
                        towidth = ow;
                    }
                    else
                    {
                        toheight = oh * width / ow;
                        towidth = width;
                    }
                    width = towidth;
                    height = toheight;
                    break;
                // Mirrors "W" on the height: 800x600 at height 300 gives 400x300, and shorter
                // images keep their size.
                case "H"://指定高度，宽度按比例
                    if (oh <= height)
                    {
                        toheight = oh;
                        towidth = ow;
                    }
                    else
                    {
                        towidth = ow * height / oh;
                        toheight = height;
                    }
                    width = towidth;
                    height = toheight;
                    break;
                // Crops to the target aspect ratio around the centre and scales to the target,
                // except where the source is smaller in one direction. Example: 800x600 into
                // 200x200 compares 4 with 3, so t = 600, x = 100, and a 600x600 centre square is
                // scaled down.
                case "CEN"://居中剪裁 需要指定宽高
                    if (ow <= towidth)
                    {
                        if (oh > toheight)
                        {
                            // Narrow but tall source, for example 100x400 into 200x200: y = (400 -
                            // 100)/2 = 150, moved to 149, and a 100x100 region is enlarged to
                            // 200x200.
                            y = (oh - toheight * ow / towidth) / 2;
                            if (y > 0) { y = y - 1; } else { y = y + 1; }
                            oh = ow * toheight / towidth;
                            x = 0;
                        }
                        else if ((double)ow / (double)towidth > (double)oh / (double)toheight)
                        {
                            towidth = towidth * oh / toheight;
                            toheight = oh;
                            x = (ow - towidth) / 2;
                            y = 0;
                            oh = toheight;
                            ow = towidth;
                        }
                        else
                        {
                            toheight = toheight * ow / towidth;
                            towidth = ow;
                            x = 0;
                            y = (oh - toheight) / 2;
                            oh = toheight;
                            ow = towidth;
                        }
                    }
                    else if (oh <= toheight)
                    {
                        // Wide but short source: the height is kept, and since toheight now equals
                        // oh, towidth is unchanged. Example: 400x100 into 200x200 crops 200x100 at
                        // x = 100, unscaled.
                        toheight = oh;
                        towidth = towidth * oh / toheight;
                        x = (ow - towidth) / 2;
                        y = 0;
                        oh = toheight;
                        ow = towidth;
                    }
                    else if ((double)ow / (double)towidth > (double)oh / (double)toheight)
                    {
                        int t = oh * towidth / toheight;
                        x = (ow - t) / 2;
                        y = 0;
                        ow = t;
                    }
                    else
                    {
                        int t = ow * toheight / towidth;
                        y = (oh - t) / 2;
                        x = 0;
                        oh = t;
                    }
                    width = towidth;
                    height = toheight;
                    break;
                // Fits inside the box keeping the aspect ratio, with no enlargement and no crop
                // despite the mode's label. Example: 800x600 into 400x400 compares 1.5 with 2, so
                // the result is 400x300.
                case "HWC"://一定宽高按最佳方案缩放(可能裁剪)
                    if ((oh > height || ow > width))
                    {
                        if ((double)oh / (double)height > (double)ow / (double)width)
                        {
                            towidth = ow * height / oh;
                            toheight = height;
                        }
                        else
                        {
                            toheight = oh * width / ow;
                            towidth = width;
                        }
                    }
                    else
                    {
                        towidth = ow;
                        toheight = oh;
                    }
                    width = towidth;
                    height = toheight;
                    break;
                // Crops the source to the target aspect ratio and scales it to the full target
                // size. Example: 800x600 into 200x200 is too wide, so ow = 600 and x = 100.
                default://原比列剪切
                    if ((double)ow / (double)oh > (double)towidth / (double)toheight)
                    {//原图太宽
                        ow = oh * towidth / toheight;
                        y = 0;
                        x = (originalImage.Width - ow) / 2;
                    }
                    else
                    {//原图太高或者一样
                        // For a too-tall source such as 600x800 into 200x200, oh = 600 and rs = 1,
                        // so the crop is centred at y = 100.
                        oh = ow * height / towidth;
                        x = 0;
                        double rs = (double)oh / (double)toheight / ((double)ow / (double)towidth);//上个比例/现在比例
                        // When rs exceeds 1.5, the crop starts at the top edge instead of the
                        // middle.
                        if (rs <= 1.5)
                        {
                            y = (originalImage.Height - oh) / 2;
                        }
                        else
                        {
                            y = 0;
                        }
                    }
                    width = towidth;
                    height = toheight;
                    break;
            }
            return new PicCutMessage(x, y, ox, oy, ow, oh, towidth, toheight, width, height, bgcolor);
        }

        /// <summary>
        /// 单纯切割生成图片
        /// </summary>
        private static Image SlicePic(Image originalImage, PicCutMessage str)
        {
            // Renders a PicCutMessage onto a new canvas cleared to its background colour and takes
            // ownership of the source: originalImage is disposed, so callers must switch to the
            // returned bitmap.
            Image bitmap = new Bitmap(str.picWidth, str.picHeight);
            Graphics g = Graphics.FromImage(bitmap);
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            //清除画布,填充背景色
            g.Clear(str.c);
            // Draws the source rectangle (Left, Top, Width, Height) scaled into the destination
            // rectangle (toLeft, toTop, NewWidth, NewHeight), measured in pixels.
            g.DrawImage(originalImage, new Rectangle(str.toLeft, str.toTop, str.NewWidth, str.NewHeight), new Rectangle(str.Left, str.Top, str.Width, str.Height), GraphicsUnit.Pixel);
            g.Dispose();
            originalImage.Dispose();
            return bitmap;
        }
        /// <summary>
        /// 添加文字水印
        /// </summary>
        private static Image AddWater(Image bitmap, string[] str)
        {
            // Draws str[0] onto bitmap in place using the layout built in PicCut and returns the
            // same object.
            string text = str[0];
            Graphics g = System.Drawing.Graphics.FromImage(bitmap);
            // The size goes through Convert.ToInt32, so a fractional string such as "12.5" throws
            // FormatException here.
            Font ft = new Font(str[1], Convert.ToInt32(str[2]));
            System.Drawing.Brush bru = new SolidBrush(Base.Fun.RebColor.toColor(str[3]));
            g.DrawString(text, ft, bru, Convert.ToInt32(str[4]), Convert.ToInt32(str[5]));
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            g.Dispose();
            ft.Dispose();
            bru.Dispose();
            text = null;
            return bitmap;
        }
        /// <summary>
        /// 计算水印位置
        /// </summary>
        /// <param name="wh1">底图宽高</param>
        /// <param name="wh2">获取宽高</param>
        /// <param name="Side">距离边框</param>
        /// <param name="pos">位置编号</param>
        private static int[] Position(int[] wh1, int[] wh2, int Side, string pos)
        {
            // Returns the top-left point for a box of size wh2 on a base of size wh1. Codes "0"
            // centre, "2" top centre, "3" top right, "4" right middle, "5" bottom right, "6"
            // bottom centre, "7" bottom left, "8" left middle, and anything else top left.
            // Example: base 400x300, box 100x20, Side 10, code "5" gives (290, 270).
            int[] tag = new int[2];
            switch (pos)
            {
                case "0":
                    tag[0] = (wh1[0] - wh2[0]) / 2;
                    tag[1] = (wh1[1] - wh2[1]) / 2; break;
                case "2":
                    tag[0] = (wh1[0] - wh2[0]) / 2; tag[1] = Side; break;
                case "3":
                    tag[0] = wh1[0] - wh2[0] - Side; tag[1] = Side; break;
                case "4":
                    tag[0] = wh1[0] - wh2[0] - Side;
                    tag[1] = (wh1[1] - wh2[1]) / 2; break;
                case "5":
                    tag[0] = wh1[0] - wh2[0] - Side;
                    tag[1] = wh1[1] - wh2[1] - Side; break;
                case "6":
                    tag[0] = (wh1[0] - wh2[0]) / 2;
                    tag[1] = wh1[1] - wh2[1] - Side; break;
                case "7":
                    tag[0] = Side; tag[1] = wh1[1] - wh2[1] - Side; break;
                case "8":
                    tag[0] = Side;
                    tag[1] = (wh1[1] - wh2[1]) / 2; break;
                default:
                    tag[0] = Side; tag[1] = Side; break;
            }
            return tag;
        }
        /// <summary>
        /// 添加图片水印
        /// </summary>
        /// <param name="str">width,height,x,y</param>
        private static Image AddWaterPic(Image bitmap, Image copyImage, int[] str)
        {
            // Draws the watermark at its natural size, with str as width, height, x and y, copying
            // from its top-left corner.
            Graphics g = Graphics.FromImage(bitmap);
            g.DrawImage(copyImage, new Rectangle(str[2], str[3], str[0], str[1]), 0, 0, str[0], str[1], GraphicsUnit.Pixel);
            g.Dispose();
            return bitmap;
        }

        /// <summary>
        /// 通过抓取地址，下载图片
        /// </summary>
        private Image DownFile(string URL)
        {
            // Returns an image for URL, or null when the host resolves to an internal address, the
            // response is not an image, or anything fails. URLs pointing at this site are read
            // from disk instead of being fetched.
            string weburl = GetUrl();
            // The length check matters because Contains("") is always true; without it, a failed
            // GetUrl would send every URL to the disk branch.
            if (URL.Contains(weburl) && weburl.Length > 0)
            {
                return ReadFile(GetMapPath() + URL.Replace(weburl, ""));
            }
            try
            {
                System.Net.WebResponse response = null;
                //只抓取外网地址：本机、内网与链路本地地址不抓取
                foreach (System.Net.IPAddress ip in System.Net.Dns.GetHostAddresses(new Uri(URL).DnsSafeHost))
                {
                    // A single internal address among the host's resolved addresses rejects the
                    // whole URL; URI or DNS failures reach the catch and also give null.
                    if (IsInternalAddress(ip))
                    {
                        return null;
                    }
                }
                System.Net.HttpWebRequest request = ((System.Net.HttpWebRequest)(System.Net.WebRequest.Create(URL)));//通过指定URI创建请求。
                if (URL.ToLower().Contains("https://"))//是否验证
                {
                    // This sets the protocol on the process-wide ServicePointManager, so it also
                    // affects later requests made elsewhere in the process.
                    System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                }
                request.AllowAutoRedirect = false;//不跟随重定向，重定向的地址不经上面的检查
                request.UserAgent = "Mozilla/5.0 (compatible;Windows NT 6.1; WOW64;Trident/6.0;MSIE 9.0) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/33.0.1750.27 Safari/537.36";//请求客户端
                // HttpWebRequest.Timeout is in milliseconds; a non-numeric setting throws and ends
                // in null.
                request.Timeout = int.Parse(Watermark.Watermark_OutTime);//超时
                response = request.GetResponse();
                request = null;
                string ImageExt = response.ContentType.ToString().ToLower();//GetResponse向internet资源发送请求正式访问，并返回所请求的资源[web响应对像]
                // The content type must mention "image" and must not start with "text/".
                if (!ImageExt.StartsWith("text/") && ImageExt.Contains("image") && ImageExt.Length > 0)
                {//请求是图象
                    // The body is copied in 1 KB chunks into a memory stream, because
                    // Image.FromStream needs a seekable stream.
                    byte[] bt = new byte[1024]; Stream memStream = new MemoryStream();
                    Stream newStream = response.GetResponseStream();//获得了对指定URL所标识资源的字节形式的访问;
                    int read;
                    do
                    {
                        read = newStream.Read(bt, 0, bt.Length);
                        if (read > 0)
                        {
                            memStream.Write(bt, 0, read);
                        }
                    } while (read > 0); bt = null; response.Close();
                    response = null; memStream.Flush();
                    // Rewinding is required because FromStream reads from the current position;
                    // the memory stream stays open because GDI+ needs it for the image's lifetime.
                    memStream.Seek(0, SeekOrigin.Begin);
                    newStream.Close(); newStream = null;
                    return Image.FromStream(memStream);
                }
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 是否为本机、内网或链路本地地址
        /// </summary>
        private static bool IsInternalAddress(System.Net.IPAddress ip)
        {
            // Classifies an address as loopback, private, link-local or unspecified.
            if (ip.IsIPv4MappedToIPv6)
            {
                ip = ip.MapToIPv4();
            }
            byte[] b = ip.GetAddressBytes();
            if (b.Length == 16)
            {
                // Covers IPv6 loopback, link-local fe80::/10, site-local fec0::/10, unique-local
                // fc00::/7 (first byte with its low bit masked equal to 0xFC) and the unspecified
                // address.
                return System.Net.IPAddress.IsLoopback(ip) || ip.IsIPv6LinkLocal || ip.IsIPv6SiteLocal || (b[0] & 0xFE) == 0xFC || ip.Equals(System.Net.IPAddress.IPv6Any);
            }
            // Covers 0/8, 10/8, 127/8, 169.254/16, 172.16/12 and 192.168/16. For example, 172.20
            // masks to 16 and is internal, while 172.32 masks to 32 and is not.
            return b[0] == 0 || b[0] == 10 || b[0] == 127 || (b[0] == 169 && b[1] == 254) || (b[0] == 172 && (b[1] & 0xF0) == 16) || (b[0] == 192 && b[1] == 168);
        }

        /// <summary>
        /// Ensures the directory part of md exists and always returns true. md must contain a '/'
        /// or '\', otherwise Substring throws before the try.
        /// </summary>
        private static bool CreateMd(string md, string WebPath)
        {
            // The directory is everything before the last separator of either kind.
            int a = md.LastIndexOfAny(new char[] { '/', '\\' });
            string b = md.Substring(0, a);
            // Without a drive letter (Linux), a path under the site's root is physical too.
            if (!b.Contains(":") && !Base.IO.Dir.UnderSiteRoot(b))
            {
                // A path starting with "/" is taken as site-rooted and prefixed with WebPath, or
                // with the physical site root when WebPath is empty.
                if (b.StartsWith("/") && !b.StartsWith(".") && !b.Contains(":/"))
                {
                    if (WebPath.Length > 0)
                    {
                        b = WebPath + b;
                    }
                    else
                    {
                        b = HttpContext.Current.Server.MapPath("~") + b;
                    }
                }
                else if (WebPath.Length > 0)
                {
                    // Other relative forms drop leading "~", "\" and "/" so they join cleanly to
                    // WebPath.
                    b = WebPath + b.TrimStart('~').TrimStart('\\').TrimStart('/');
                }
                else
                {
                    // With no WebPath, Server.MapPath resolves "~/" style or relative names
                    // against the current request.
                    b = HttpContext.Current.Server.MapPath(b);
                }
            }
            try
            {
                // CreateDirectory does nothing when the directory exists; failures are swallowed,
                // so a later save may still fail.
                System.IO.Directory.CreateDirectory(b);
            }
            catch (Exception)
            {
            }
            return true;
        }

        private static string FormatUrl(string Url, int width, int height, string mode, string type)
        {
            string ExtendName = Base.IO.File.FileExt(Url);
            // Dots become underscores before the scheme is stripped, so the host's dots are
            // replaced too.
            string fileUrl = Url.Replace('.', '_').ToLower();
            fileUrl = fileUrl.Replace("http://", "");
            fileUrl = fileUrl.Replace("https://", "");
            if (fileUrl.StartsWith("//"))
            {
                fileUrl = fileUrl.Substring(2);
            }
            // Width and height are joined with no separator between them, and the mode follows the
            // name directly.
            fileUrl = @"cache\" + fileUrl + "_" + mode + width.ToString() + height.ToString() + ".";
            if (type.Equals("1") && ExtendName.Length > 0)
            {
                fileUrl += ExtendName;
            }
            else
            {
                fileUrl += "jpg";
            }
            // Colons, for instance from a port, become underscores so the name is a valid file
            // path; the result is relative to the current request's directory.
            fileUrl = HttpContext.Current.Server.MapPath(".") + "\\" + fileUrl.Replace(":", "_");
            return fileUrl;
        }
        /// <summary>
        /// Appends "_&lt;mode&gt;&lt;width&gt;&lt;height&gt;" plus "_1" when logo is set, before
        /// the extension. The extension is kept when type is "1"; otherwise it becomes jpg.
        /// </summary>
        private static string FormatFileName(string Url, int width, int height, string mode, string type, bool logo)
        {
            string temp = Url; string NewUrl;
            // A name that already carries this exact suffix is returned unchanged, so passing a
            // generated name back in does not suffix it twice.
            if (!temp.Contains(mode + width.ToString() + height.ToString() + (logo ? "_1" : "") + "."))
            {
                int pos = Url.LastIndexOf(".");
                NewUrl = (pos != -1 ? Url.Substring(0, pos) : Url) + "_" + mode + width.ToString() + height.ToString() + (logo ? "_1" : "") + "."; ;
                if (type.Equals("1"))
                {
                    // A name without a dot gets "jpg" even when extensions are being kept.
                    NewUrl += pos != -1 ? Url.Substring(pos + 1) : "jpg";
                }
                else
                {
                    NewUrl += "jpg";
                }
            }
            else
            {
                NewUrl = Url;
            }
            return NewUrl;
        }
        /// <summary>
        /// 返回缓存底图
        /// </summary>
        private static Image ReadFile(string sfile)
        {
            // Loads a copy of the image so the file is not left locked, and returns null when it
            // is missing or cannot be decoded.
            try
            {
                if (isexist(sfile))
                {
                    // GDI+ opens the file itself: the path's "\" must be the system's separator.
                    Image b = System.Drawing.Image.FromFile(sfile.Replace('\\', System.IO.Path.DirectorySeparatorChar));
                    // GDI+ keeps the source file locked while the FromFile image lives, so the
                    // pixels are copied before disposing it.
                    Image im = new Bitmap(b);
                    b.Dispose();
                    return im;
                }
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// HTML文件读取并输出--IIS要求实际物理路径于文件一致
        /// </summary>
        /// <param name="sfile">文件物理路径</param>
        private void ReadFileUrl(string sfile)
        {
            // Replaces any pending response body with the file at sfile, sets its Content-Type and
            // flushes; failures leave the response as it was.
            try
            {
                HttpContext.Current.Response.ClearContent(); HttpContext.Current.ClearError();
                HttpContext.Current.Response.TransmitFile(sfile);
                // Called only for its Content-Type side effect; the returned format is ignored.
                HtmlType(sfile);
                HttpContext.Current.Response.Flush();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Returns "//" plus the server name, with ":port" added for any port other than "80", for
        /// example "//host:8080"; an exception yields whatever was built so far.
        /// </summary>
        private static string GetUrl()
        {
            string weburl = "";
            try
            {
                weburl = "//" + HttpContext.Current.Request.ServerVariables["SERVER_NAME"];//域名
                // The comparison is on the string "80", so port 443 is appended as well.
                if (HttpContext.Current.Request.ServerVariables["SERVER_PORT"] != "80")
                {
                    weburl = weburl + ":" + HttpContext.Current.Request.ServerVariables["SERVER_PORT"];//端口
                }
            }
            catch (Exception)
            {
            }
            return weburl;
        }

        /// <summary>
        /// 判断文件是否存在
        /// </summary>
        /// <param name="path">文件名称</param>
        private static bool isexist(string path)
        {
            // Uses FileInfo.Exists, which is false for directories and for paths that cannot be
            // accessed.
            FileInfo file = new FileInfo(path);

            //系统文件
            if (file.Exists)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

    }
}
