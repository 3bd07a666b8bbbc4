/*
 * Checks picfun resizing and cropping, its refusal to fetch from this machine, and the bundled
 * animated GIF encoder, all against files on disk. DrawSource paints four 100-pixel colour bands
 * into a new temporary folder, so the colour at a point of the output shows which horizontal part
 * of the source landed there. Near compares colours with a tolerance because scaling and JPEG
 * output shift colours slightly. The temporary folders and files are left in place.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using Gif.Components;
using Xunit;

namespace Tests
{
    public class PicFunTests
    {
        /// <summary>
        /// The order matters: band i covers source x from i*100 to i*100+99, and the GIF test uses
        /// the first three bands as frame colours.
        /// </summary>
        private static readonly Color[] Bands = { Color.Red, Color.Lime, Color.Blue, Color.Yellow };

        // A 400x200 picture of four 100 pixel wide bands: red, green, blue, yellow.
        private static string DrawSource(string dir)
        {
            // NewDir returns a path that does not exist yet, so the folder is created here.
            Directory.CreateDirectory(dir);
            using (Bitmap b = new Bitmap(400, 200))
            using (Graphics g = Graphics.FromImage(b))
            {
                for (int i = 0; i < 4; i++)
                {
                    using (SolidBrush brush = new SolidBrush(Bands[i]))
                    {
                        g.FillRectangle(brush, i * 100, 0, 100, 200);
                    }
                }
                b.Save(Path.Combine(dir, "src.png"), ImageFormat.Png);
            }
            // The trailing separator lets tests open the output as dir + name while passing the
            // folder and file name to HtmlPic separately.
            return dir + Path.DirectorySeparatorChar;
        }

        private static void Near(Color expected, Color actual)
        {
            // Each channel may differ by less than 40.
            Assert.True(Math.Abs(expected.R - actual.R) < 40 && Math.Abs(expected.G - actual.G) < 40 && Math.Abs(expected.B - actual.B) < 40,
                "expected " + expected + " got " + actual);
        }

        private static string NewDir()
        {
            return Path.Combine(Path.GetTempPath(), "vb_picfun_" + Guid.NewGuid().ToString("N"));
        }

        [Fact]
        public void ThumbnailKeepsTheWholePictureAtTheGivenWidth()
        {
            string dir = DrawSource(NewDir());
            // "W" scales the whole 400x200 picture to 100 wide, giving 100x50. The output name is
            // the source name plus mode, width and height as a .jpg. At that scale x=10 maps to
            // source x 40 (red) and x=90 to source x 360 (yellow).
            string name = new picfun.picfun().HtmlPic(dir, "src.png", 100, 50, "W", false);
            Assert.Equal("src_W10050.jpg", name);
            using (Bitmap t = new Bitmap(dir + name))
            {
                Assert.Equal(new Size(100, 50), t.Size);
                Near(Color.Red, t.GetPixel(10, 25));
                Near(Color.Yellow, t.GetPixel(90, 25));
            }
        }

        [Fact]
        public void CutKeepsTheMiddleOfTheWiderPicture()
        {
            string dir = DrawSource(NewDir());
            // The assertions expect the 400x200 source to be scaled to 200x100 with the middle 100
            // columns kept, which is source x 100 to 299. Then x=20 comes from source x 140 (lime)
            // and x=80 from source x 260 (blue).
            string name = new picfun.picfun().HtmlPic(dir, "src.png", 100, 100, "Cut", false);
            using (Bitmap t = new Bitmap(dir + name))
            {
                Assert.Equal(new Size(100, 100), t.Size);
                Near(Color.Lime, t.GetPixel(20, 50));
                Near(Color.Blue, t.GetPixel(80, 50));
            }
        }

        // The admin hands picfun paths joined with "\" (Management.RealDirectory), as the crop page does.
        [Fact]
        public void CutReadsAPathJoinedWithBackslashes()
        {
            string dir = DrawSource(NewDir());
            // The result is opened through the forward-slash path, so the backslashed folder must
            // resolve to the same place.
            string name = new picfun.picfun().HtmlPic(dir.Replace('/', '\\'), "src.png", 100, 100, "Cut", false);
            using (Bitmap t = new Bitmap(dir + name))
            {
                Assert.Equal(new Size(100, 100), t.Size);
            }
        }

        // The picture tool (VelbeVio/Pic) fetches the pictures of other sites; a picture at an address of this
        // machine is not asked for.
        [Fact]
        public void PictureAtAnInternalAddressIsNotFetched()
        {
            // Port 0 lets the system choose a free loopback port, which the URL below then names.
            TcpListener server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            try
            {
                picfun.PicCutModel settings = new picfun.PicCutModel();
                // The timeout is short so that a request, if one were made, would not hold the
                // test for long.
                settings.Watermark_OutTime = "1000";
                // DownFile is private and is reached through reflection on the picfun instance
                // built with these settings.
                object image = typeof(picfun.picfun).GetMethod("DownFile", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(new picfun.picfun(settings), new object[] { "http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port + "/a.png" });
                Assert.Null(image);
                // Pending being false shows that no connection even reached the listener, not
                // merely that the download returned nothing.
                Assert.False(server.Pending());
            }
            finally
            {
                server.Stop();
            }
        }

        [Fact]
        public void GifEncoderWritesAnAnimationThatReadsBack()
        {
            // NewDir is used here as a file path with a .gif extension, not as a folder.
            string file = NewDir() + ".gif";
            AnimatedGifEncoder s = new AnimatedGifEncoder();
            s.Start(file);
            s.SetDelay(500);
            // Repeat 0 and a 500 delay are passed to the encoder as given, and Finish writes the
            // file after the last frame.
            s.SetRepeat(0);
            for (int i = 0; i < 3; i++)
            {
                using (Bitmap frame = new Bitmap(40, 30))
                using (Graphics g = Graphics.FromImage(frame))
                {
                    g.Clear(Bands[i]);
                    // The frames are red, lime and blue. The third frame, index 2, is blue and is
                    // compared exactly through ToArgb, since a single flat colour passes through
                    // the GIF palette unchanged.
                    s.AddFrame(frame);
                }
            }
            s.Finish();
            using (Image gif = Image.FromFile(file))
            {
                Assert.Equal(3, gif.GetFrameCount(FrameDimension.Time));
                Assert.Equal(new Size(40, 30), gif.Size);
                gif.SelectActiveFrame(FrameDimension.Time, 2);
                using (Bitmap b = new Bitmap(gif))
                {
                    Assert.Equal(Color.Blue.ToArgb(), b.GetPixel(20, 15).ToArgb());
                }
            }
        }
    }
}
