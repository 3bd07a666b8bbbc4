/*
 * Carries settings between callers without acting on them. PicCutMessage bundles integer crop and
 * placement coordinates, sizes and a colour into one object. PicCutModel holds watermark and
 * related options as strings with defaults. Both types only store what they are given.
 */
using System.Web;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace picfun
{
    /// <summary>
    /// Each constructor copies its arguments into the identically named public fields, which stay
    /// writable afterwards.
    /// </summary>
    public class PicCutMessage
    {
        public int Left;
        public int Top;
        /// <summary>
        /// This initializer is overwritten by both constructors, so it never survives construction.
        /// </summary>
        public Color c = Color.Transparent;
        public int toLeft;
        public int toTop;
        public int Width;
        public int Height;
        public int NewWidth;
        public int NewHeight;
        public int picWidth;
        public int picHeight;

        public PicCutMessage(
            int Left,
            int Top,
            int toLeft,
            int toTop,
            int Width,
            int Height,
            int NewWidth,
            int NewHeight,
            int picWidth,
            int picHeight,
            Color c)
        {
            this.Left = Left;
            this.Top = Top;
            this.toLeft = toLeft;
            this.toTop = toTop;
            this.Width = Width;
            this.Height = Height;
            this.NewWidth = NewWidth;
            this.NewHeight = NewHeight;
            this.picWidth = picWidth;
            this.picHeight = picHeight;
            this.c = c;
        }
        /// <summary>
        /// Same as the constructor above but fixes the colour to Transparent, for callers that have
        /// no colour to pass.
        /// </summary>
        public PicCutMessage(
            int Left,
            int Top,
            int toLeft,
            int toTop,
            int Width,
            int Height,
            int NewWidth,
            int NewHeight,
            int picWidth,
            int picHeight)
        {
            this.Left = Left;
            this.Top = Top;
            this.toLeft = toLeft;
            this.toTop = toTop;
            this.Width = Width;
            this.Height = Height;
            this.NewWidth = NewWidth;
            this.NewHeight = NewHeight;
            this.picWidth = picWidth;
            this.picHeight = picHeight;
            this.c = Color.Transparent;
        }
    }

    /// <summary>
    /// Every option is a string, so numeric options arrive as text. Fields that are not set keep
    /// the defaults here, e.g. Watermark and GifOpen "0" and empty strings for most of the rest.
    /// </summary>
    public class PicCutModel
    {
        public string Watermark = "0";
        public string Watermark_WH = "";
        public string Watermark_Cont = "";
        public string Watermark_Font = "";
        public string Watermark_FontSize = "";
        public string Watermark_FontColor = "";
        public string Watermark_PositionNum = "";
        public string Watermark_Position = "";
        public string Watermark_Pic = "";
        public string Watermark_OutTime = "5000";
        public string GifOpen = "0";
        public string Watermark_Quality = "99";
        public string Watermark_Depth = "";
        public string websiteurl = "";
    }
}
