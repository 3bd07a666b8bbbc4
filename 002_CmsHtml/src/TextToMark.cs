/*
 * Renders the Text string into an image file with GDI+, taking its settings from the public
 * fields. Create builds a font from the style words and sizes the canvas from Width and Height, or
 * by measuring the text. It fills the background from an image, a hex colour or transparency, then
 * draws an optional shadow and the text. It saves to ResultImage in the format chosen from
 * SaveExt. Any exception, such as a bad path or colour string, becomes a false return.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;

namespace CmsHtml
{
    /// <summary>
    /// 文字转图片
    /// </summary>
    public class TextToMark
    {
        public string Text = "";
        public bool Shadow = false;
        public int FontSize = 12;
        //字体颜色(不带#的十六进制)
        public string FontColor = "000000";
        public string FontFamily = "";
        //Bold,Italic,Underline,Strikeout 的组合
        public string FontStyleStr = "";
        //保存格式 gif/jpg/png/bmp
        public string SaveExt = "png";
        //文字透明度 0-255
        public int Alpha = 255;
        public string ResultImage = "";
        public int Width = 0;
        public int Height = 0;
        public int Top = 0;
        public int Left = 0;
        public string BackgroundImage = "";
        //背景颜色(不带#的十六进制)，空为透明
        public string BgColor = "";

        /// <summary>
        /// 生成图片到ResultImage，成功返回true
        /// </summary>
        public bool Create()
        {
            try
            {
                FontStyle style = FontStyle.Regular;
                // Words are matched as substrings, so "Bold,Italic" and "bolditalic" both give
                // bold italic, and any other text is ignored.
                string s = FontStyleStr.ToLower();
                if (s.Contains("bold")) style |= FontStyle.Bold;
                if (s.Contains("italic")) style |= FontStyle.Italic;
                if (s.Contains("underline")) style |= FontStyle.Underline;
                if (s.Contains("strikeout")) style |= FontStyle.Strikeout;
                // GraphicsUnit.Pixel makes FontSize a pixel size rather than points; a size that
                // is not positive falls back to 12.
                using (Font font = new Font(FontFamily.Length > 0 ? FontFamily : "Arial", FontSize > 0 ? FontSize : 12, style, GraphicsUnit.Pixel))
                {
                    int w = Width, h = Height;
                    if (w <= 0 || h <= 0)
                    {
                        // The 1x1 bitmap only provides a Graphics for MeasureString. Each
                        // dimension that is zero or negative is measured on its own, and a
                        // positive one is kept.
                        using (Bitmap b = new Bitmap(1, 1))
                        using (Graphics g0 = Graphics.FromImage(b))
                        {
                            SizeF size = g0.MeasureString(Text, font);
                            // The offset and a one-pixel shadow margin are added so the drawn text
                            // fits. For example, text 40.2 wide with Left 5 and a shadow gives 41
                            // + 5 + 1 = 47.
                            if (w <= 0) w = (int)Math.Ceiling(size.Width) + Math.Max(Left, 0) + (Shadow ? 1 : 0);
                            if (h <= 0) h = (int)Math.Ceiling(size.Height) + Math.Max(Top, 0) + (Shadow ? 1 : 0);
                        }
                    }
                    using (Bitmap bmp = new Bitmap(w, h, PixelFormat.Format32bppArgb))
                    using (Graphics g = Graphics.FromImage(bmp))
                    {
                        g.SmoothingMode = SmoothingMode.AntiAlias;
                        g.TextRenderingHint = TextRenderingHint.AntiAlias;
                        if (BackgroundImage.Length > 0)
                        {
                            using (Image bg = Image.FromFile(BackgroundImage))
                            {
                                // The background image is stretched to the whole canvas, ignoring
                                // its aspect ratio.
                                g.DrawImage(bg, 0, 0, w, h);
                            }
                        }
                        else if (BgColor.Length > 0)
                        {
                            g.Clear(HexColor(BgColor, 255));
                        }
                        else
                        {
                            g.Clear(Color.Transparent);
                        }
                        // Alpha is clamped to 0-255 so Color.FromArgb never receives an
                        // out-of-range value; the shadow uses half of it.
                        int a = Math.Max(0, Math.Min(255, Alpha));
                        if (Shadow)
                        {
                            using (SolidBrush sb = new SolidBrush(Color.FromArgb(a / 2, 0, 0, 0)))
                            {
                                // The shadow is black at half the text alpha and is drawn one
                                // pixel down and right before the text, so the text covers it.
                                g.DrawString(Text, font, sb, Left + 1, Top + 1);
                            }
                        }
                        using (SolidBrush brush = new SolidBrush(HexColor(FontColor, a)))
                        {
                            g.DrawString(Text, font, brush, Left, Top);
                        }
                        // JPEG has no alpha channel, so transparent areas cannot stay transparent
                        // in a jpg result.
                        bmp.Save(ResultImage, Format(SaveExt));
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        private static Color HexColor(string hex, int alpha)
        {
            hex = hex.Trim().TrimStart('#');
            if (hex.Length == 3)
            {
                // Three-digit shorthand is doubled, so "f80" becomes "ff8800".
                hex = new string(new char[] { hex[0], hex[0], hex[1], hex[1], hex[2], hex[2] });
            }
            // Any other length after trimming gives black. Six characters that are not hex make
            // Convert.ToInt32 throw, and Create reports that as false.
            int rgb = hex.Length == 6 ? Convert.ToInt32(hex, 16) : 0;
            return Color.FromArgb(alpha, (rgb >> 16) & 255, (rgb >> 8) & 255, rgb & 255);
        }

        private static ImageFormat Format(string ext)
        {
            // Lowercasing and trimming the dot let ".JPG" and "jpeg" both choose JPEG.
            switch (ext.ToLower().TrimStart('.'))
            {
                case "gif": return ImageFormat.Gif;
                case "jpg":
                case "jpeg": return ImageFormat.Jpeg;
                case "bmp": return ImageFormat.Bmp;
                // Unknown extensions, and "png" itself, save as PNG.
                default: return ImageFormat.Png;
            }
        }
    }
}
