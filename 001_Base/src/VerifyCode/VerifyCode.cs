/*
 * Produces a random code from a 31-character set and separately renders a given code as a noisy
 * JPEG sent in the response. The two methods share no state; the caller passes in the code to
 * draw.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Security.Cryptography;
using System.Web;

namespace Base.VerifyCode
{
    /// <summary>
    /// 验证码：生成随机字符并输出为图片
    /// </summary>
    public class VerifyCode
    {
        // 去掉易混淆的 0 O 1 I L
        private const string Chars = "23456789ABCDEFGHJKMNPQRSTUVWXYZ";

        /// <summary>
        /// 生成指定长度的随机验证码
        /// </summary>
        public string CreateVerifyCode(int length)
        {
            // Characters come from cryptographic random bytes; a length of 0 gives "" and a
            // negative length throws.
            byte[] data = new byte[length];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create()) rng.GetBytes(data);
            char[] code = new char[length];
            // Each byte picks index byte % 31, e.g. byte 200 gives 200 - 186 = 14, which is 'G'.
            for (int i = 0; i < length; i++) code[i] = Chars[data[i] % Chars.Length];
            return new string(code);
        }

        /// <summary>
        /// 把验证码画成JPEG图片写入当前响应
        /// </summary>
        public void CreateImageOnPage(string code, HttpContext context)
        {
            Random rnd = new Random();
            // Each character gets a 15-pixel slot plus 12 pixels of margin, e.g. 4 characters give
            // a 72 by 24 pixel image.
            int width = code.Length * 15 + 12, height = 24;
            using (Bitmap image = new Bitmap(width, height))
            using (Graphics g = Graphics.FromImage(image))
            using (Font font = new Font(FontFamily.GenericSansSerif, 13, FontStyle.Bold, GraphicsUnit.Pixel))
            using (MemoryStream ms = new MemoryStream())
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.Clear(Color.White);
                for (int i = 0; i < 12; i++)
                {
                    // Noise lines use light channels from 150 to 229 while the text uses dark ones
                    // from 0 to 119, which keeps the characters readable over the lines.
                    using (Pen pen = new Pen(Color.FromArgb(rnd.Next(150, 230), rnd.Next(150, 230), rnd.Next(150, 230))))
                        g.DrawLine(pen, rnd.Next(width), rnd.Next(height), rnd.Next(width), rnd.Next(height));
                }
                for (int i = 0; i < code.Length; i++)
                {
                    // Character i is drawn at x = 6 + 15i, with a random y offset of 1 to 5
                    // pixels.
                    using (Brush brush = new SolidBrush(Color.FromArgb(rnd.Next(0, 120), rnd.Next(0, 120), rnd.Next(0, 120))))
                        g.DrawString(code[i].ToString(), font, brush, 6 + i * 15, rnd.Next(1, 6));
                }
                // The 60 random pixels are set after the text, so some can land on the characters.
                for (int i = 0; i < 60; i++) image.SetPixel(rnd.Next(width), rnd.Next(height), Color.FromArgb(rnd.Next(256), rnd.Next(256), rnd.Next(256)));
                g.DrawRectangle(Pens.Silver, 0, 0, width - 1, height - 1);
                // The image is fully encoded into a MemoryStream before the response is touched.
                image.Save(ms, ImageFormat.Jpeg);
                // ClearContent drops any buffered output, so the body is only the JPEG bytes.
                context.Response.ClearContent();
                context.Response.ContentType = "image/JPEG";
                context.Response.BinaryWrite(ms.ToArray());
            }
        }
    }
}
