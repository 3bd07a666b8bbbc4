/*
 * Links a keyword in HTML text without touching tags or text that is already inside <a> elements.
 * The content is split into alternating text and tag pieces. Tags are copied through while a
 * counter tracks anchor nesting. Only text outside any anchor has the keyword replaced, up to
 * Count times across the whole content.
 */
using System.Text;
using System.Text.RegularExpressions;

namespace CmsHtml
{
    public partial class Html
    {
        /// <summary>
        /// 正文关键字加链接：只替换标签之外、已有链接之外的文字
        /// </summary>
        /// <param name="Content">正文</param>
        /// <param name="KeyWord">关键字</param>
        /// <param name="Url">链接地址</param>
        /// <param name="IsBlank">是否新窗口打开</param>
        /// <param name="Title">链接提示，空则不加</param>
        /// <param name="Count">最多替换次数，0 为不限</param>
        /// <param name="IsLink">为 false 时不加链接，原文返回</param>
        public static string Replace(string Content, string KeyWord, string Url, bool IsBlank, string Title, int Count, bool IsLink)
        {
            if (!IsLink || string.IsNullOrEmpty(Content) || string.IsNullOrEmpty(KeyWord))
            {
                return Content;
            }
            // Url and KeyWord go into the link as given; only quotes in Title are escaped.
            string link = "<a href=\"" + Url + "\"" + (IsBlank ? " target=\"_blank\"" : "") + (string.IsNullOrEmpty(Title) ? "" : " title=\"" + Title.Replace("\"", "&quot;") + "\"") + ">" + KeyWord + "</a>";
            StringBuilder sb = new StringBuilder();
            int done = 0;
            int inLink = 0;
            // The capturing group keeps the tags in the split result. For "a<b>c</b>" the pieces
            // are "a", "<b>", "c", "</b>" and "".
            foreach (string part in Regex.Split(Content, "(<[^>]*>)"))
            {
                if (part.StartsWith("<"))
                {
                    if (Regex.IsMatch(part, "^<a[\\s>]", RegexOptions.IgnoreCase))
                    {
                        inLink++;
                    }
                    else if (inLink > 0 && Regex.IsMatch(part, "^</a\\s*>", RegexOptions.IgnoreCase))
                    {
                        inLink--;
                    }
                    sb.Append(part);
                    continue;
                }
                string text = part;
                int pos = 0;
                while (inLink == 0 && (Count <= 0 || done < Count) && (pos = text.IndexOf(KeyWord, pos, System.StringComparison.Ordinal)) >= 0)
                {
                    text = text.Substring(0, pos) + link + text.Substring(pos + KeyWord.Length);
                    // Moving past the inserted link keeps the keyword in the link text from
                    // matching again. With Count 2, text "x x x" and keyword x, only the first two
                    // are linked.
                    pos += link.Length;
                    done++;
                }
                sb.Append(text);
            }
            return sb.ToString();
        }
    }
}
