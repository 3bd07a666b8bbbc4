/*
 * Converts text to a System.Drawing.Color, reading r,g,b triples itself and leaving hex and named
 * colors to ColorTranslator.FromHtml.
 */
using System;
using System.Drawing;
using System.Text.RegularExpressions;

namespace Base.Fun
{
    /// <summary>
    /// 颜色转换
    /// </summary>
    public class RebColor
    {
        /// <summary>
        /// 文字转颜色：支持 "r,g,b"、"#RRGGBB"、"RRGGBB"、"#RGB" 与颜色名
        /// </summary>
        public static Color toColor(string str)
        {
            str = (str ?? "").Trim();
            string[] rgb = str.Split(',');
            if (rgb.Length == 3)
            {
                return Color.FromArgb(int.Parse(rgb[0].Trim()), int.Parse(rgb[1].Trim()), int.Parse(rgb[2].Trim()));
            }
            // Bare hex such as ff0000 gets a leading # so FromHtml reads it as #ff0000.
            if (Regex.IsMatch(str, "^([0-9a-fA-F]{3}|[0-9a-fA-F]{6})$"))
            {
                str = "#" + str;
            }
            return ColorTranslator.FromHtml(str);
        }
    }
}
