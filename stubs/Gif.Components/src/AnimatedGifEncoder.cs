// A small stand-in written for this project for the GIF encoder library that no registry serves.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

namespace Gif.Components
{
    /// <summary>
    /// Writes an animated GIF89a: NETSCAPE2.0 loop block, and per frame a graphic control block
    /// with the delay, a local 6x6x6 colour table (index 216 is transparent) and LZW image data.
    /// </summary>
    public class AnimatedGifEncoder
    {
        private Stream output;
        private int delay;      // 1/100 s
        private int repeat = -1;
        private int width, height;
        private bool firstFrame = true;

        /// <summary>
        /// An error opening the file throws here, whereas the library's Start catches an
        /// IOException and returns false.
        /// </summary>
        public void Start(string file)
        {
            output = new FileStream(file, FileMode.Create, FileAccess.Write, FileShare.None);
            WriteString("GIF89a");
        }

        /// <summary>Delay after each frame, in milliseconds.</summary>
        public void SetDelay(int ms)
        {
            delay = (int)Math.Round(ms / 10f);
        }

        /// <summary>-1: play once, 0: loop for ever, n: loop n times.</summary>
        public void SetRepeat(int iter)
        {
            if (iter >= 0)
            {
                repeat = iter;
            }
        }

        /// <summary>
        /// Frames get this stub's fixed 216-colour cube with no dithering, unlike the library,
        /// which builds an adaptive palette by NeuQuant; pixels with alpha under 128 turn
        /// transparent here without any SetTransparent call, and a null image or a call before
        /// Start throws instead of returning false.
        /// </summary>
        public void AddFrame(Image im)
        {
            if (firstFrame)
            {
                width = im.Width;
                height = im.Height;
                WriteShort(width);
                WriteShort(height);
                output.WriteByte(0);     // no global colour table
                output.WriteByte(0);     // background index
                output.WriteByte(0);     // pixel aspect
                if (repeat >= 0)
                {
                    output.WriteByte(0x21); output.WriteByte(0xFF); output.WriteByte(11);
                    WriteString("NETSCAPE2.0");
                    output.WriteByte(3); output.WriteByte(1);
                    WriteShort(repeat);
                    output.WriteByte(0);
                }
                firstFrame = false;
            }
            bool transparent;
            byte[] indexed = Quantise(im, out transparent);

            // graphic control extension
            output.WriteByte(0x21); output.WriteByte(0xF9); output.WriteByte(4);
            output.WriteByte((byte)(transparent ? (2 << 2) | 1 : 0));
            WriteShort(delay);
            output.WriteByte((byte)(transparent ? 216 : 0));
            output.WriteByte(0);

            // image descriptor with a local colour table of 256 entries
            output.WriteByte(0x2C);
            WriteShort(0); WriteShort(0);
            WriteShort(width); WriteShort(height);
            output.WriteByte(0x87);
            for (int i = 0; i < 256; i++)
            {
                if (i < 216)
                {
                    output.WriteByte((byte)(i / 36 * 51));
                    output.WriteByte((byte)(i / 6 % 6 * 51));
                    output.WriteByte((byte)(i % 6 * 51));
                }
                else
                {
                    output.WriteByte(0); output.WriteByte(0); output.WriteByte(0);
                }
            }
            output.WriteByte(8);
            WriteSubBlocks(Lzw(indexed, 8));
        }

        /// <summary>
        /// Called without Start or called twice, this throws, whereas the library's Finish returns
        /// false.
        /// </summary>
        public void Finish()
        {
            output.WriteByte(0x3B);
            output.Flush();
            output.Close();
            output = null;
        }

        /// <summary>Draws the frame on a canvas of the screen size and maps each pixel to the palette.</summary>
        private byte[] Quantise(Image im, out bool transparent)
        {
            int[] argb = new int[width * height];
            using (Bitmap canvas = new Bitmap(width, height, PixelFormat.Format32bppArgb))
            {
                using (Graphics g = Graphics.FromImage(canvas))
                {
                    g.Clear(Color.Transparent);
                    g.DrawImage(im, new Rectangle(0, 0, width, height));
                }
                BitmapData data = canvas.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                for (int y = 0; y < height; y++)
                {
                    Marshal.Copy(new IntPtr(data.Scan0.ToInt64() + (long)y * data.Stride), argb, y * width, width);
                }
                canvas.UnlockBits(data);
            }
            transparent = false;
            byte[] indexed = new byte[argb.Length];
            for (int i = 0; i < argb.Length; i++)
            {
                int p = argb[i];
                if (((p >> 24) & 0xFF) < 128)
                {
                    indexed[i] = 216;
                    transparent = true;
                    continue;
                }
                int r = (((p >> 16) & 0xFF) + 25) / 51, gr = (((p >> 8) & 0xFF) + 25) / 51, b = ((p & 0xFF) + 25) / 51;
                indexed[i] = (byte)(r * 36 + gr * 6 + b);
            }
            return indexed;
        }

        /// <summary>Variable-length LZW as the GIF format uses it, codes packed least significant bit first.</summary>
        private static byte[] Lzw(byte[] pixels, int minCodeSize)
        {
            int clear = 1 << minCodeSize, eoi = clear + 1;
            int codeSize = minCodeSize + 1, next = clear + 2;
            Dictionary<int, int> table = new Dictionary<int, int>();
            MemoryStream bytes = new MemoryStream();
            int bitBuffer = 0, bitCount = 0;
            Action<int> emit = code =>
            {
                bitBuffer |= code << bitCount;
                bitCount += codeSize;
                while (bitCount >= 8)
                {
                    bytes.WriteByte((byte)(bitBuffer & 0xFF));
                    bitBuffer >>= 8;
                    bitCount -= 8;
                }
            };
            emit(clear);
            int prefix = pixels.Length > 0 ? pixels[0] : 0;
            for (int i = 1; i < pixels.Length; i++)
            {
                int k = pixels[i];
                int key = (prefix << 8) | k;
                int code;
                if (table.TryGetValue(key, out code))
                {
                    prefix = code;
                    continue;
                }
                emit(prefix);
                if (next < 4096)
                {
                    table[key] = next++;
                    if (next > (1 << codeSize) && codeSize < 12)
                    {
                        codeSize++;
                    }
                }
                else
                {
                    emit(clear);
                    table.Clear();
                    codeSize = minCodeSize + 1;
                    next = clear + 2;
                }
                prefix = k;
            }
            emit(prefix);
            // the decoder adds an entry on reading the last code, which may widen the end code
            if (next < 4096 && ++next > (1 << codeSize) && codeSize < 12)
            {
                codeSize++;
            }
            emit(eoi);
            if (bitCount > 0)
            {
                bytes.WriteByte((byte)(bitBuffer & 0xFF));
            }
            return bytes.ToArray();
        }

        private void WriteSubBlocks(byte[] data)
        {
            for (int pos = 0; pos < data.Length; pos += 255)
            {
                int n = Math.Min(255, data.Length - pos);
                output.WriteByte((byte)n);
                output.Write(data, pos, n);
            }
            output.WriteByte(0);
        }

        private void WriteShort(int v)
        {
            output.WriteByte((byte)(v & 0xFF));
            output.WriteByte((byte)((v >> 8) & 0xFF));
        }

        private void WriteString(string s)
        {
            foreach (char ch in s)
            {
                output.WriteByte((byte)ch);
            }
        }
    }
}
