/*
 * Regex-based helpers that read and rewrite editor HTML: they pull src addresses or pattern groups
 * out as string arrays, strip or whitelist tags, drop id/name/class attributes and empty
 * paragraphs, cut content to a visible length, and clean Word-saved markup. Each method first
 * turns a null HTML or content argument into an empty string, and none keeps state between calls.
 * HtmlWhole and HtmlLenValue both pass their final string to HtmlComplete.fix; HtmlLenValue does
 * its own cutting before that call. Tags arguments are spliced into the patterns unescaped, so "|"
 * acts as alternation and any other regex syntax in them is interpreted too.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace Base.EditorCode
{
    /// <summary>
    /// 编辑器内容（HTML）处理
    /// </summary>
    public static class EditorCode
    {
        /// <summary>
        /// 取出指定标签（如 "img|embed"，不区分大小写）的 src 地址
        /// </summary>
        public static string[] GetImgUrl(string Html, string Tags)
        {
            List<string> list = new List<string>();
            // The src value may be double-quoted, single-quoted or bare up to whitespace or ">".
            // The lazy [^>]*? takes the first src in each tag, and \b stops a name such as "xsrc"
            // from matching.
            foreach (Match m in Regex.Matches(Html ?? "", "<(?:" + Tags + ")[^>]*?\\bsrc\\s*=\\s*(?:\"([^\"]*)\"|'([^']*)'|([^\\s>]+))", RegexOptions.IgnoreCase))
            {
                // Only one of the three groups succeeds per match. For example, <img src='a.png'>
                // fills group 2 and gives "a.png". An empty src="" gives "" and is skipped below.
                string url = m.Groups[1].Success ? m.Groups[1].Value : (m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value);
                if (url.Length > 0)
                {
                    list.Add(url);
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// 按正则取出全部匹配：正则有两个以上分组时取第 2 组（如 "(url\()(.+?)(\))" 取括号内地址），
        /// 只有一个分组时取第 1 组，没有分组时取整个匹配
        /// </summary>
        public static string[] Positive2Array(string Content, string Pattern)
        {
            List<string> list = new List<string>();
            Regex r = new Regex(Pattern, RegexOptions.IgnoreCase);
            // GetGroupNumbers includes group 0, so g is the count of explicit groups. For
            // "(url\()(.+?)(\))" the numbers are 0..3, so g = 3 and group 2 is read. One group
            // gives g = 1, and none gives g = 0, the whole match.
            int g = r.GetGroupNumbers().Length - 1;
            foreach (Match m in r.Matches(Content ?? ""))
            {
                list.Add(m.Groups[g >= 2 ? 2 : g].Value);
            }
            return list.ToArray();
        }

        /// <summary>
        /// 清除HTML标签，保留标签中的文字。Type 为 0 时只保留 Tags 中列出的标签（如 "p|img|table"），
        /// 为 1 时只清除 Tags 中列出的标签。script、style 块连内容一起清除
        /// </summary>
        public static string HtmlClear(string Html, string Tags, int Type)
        {
            // Script and style blocks, and comments, are removed with their contents first;
            // otherwise the tag pass below would leave their inner text behind. The \1
            // backreference makes the closing name match the opening one.
            Html = Regex.Replace(Html ?? "", "<(script|style)\\b[^>]*>[\\s\\S]*?</\\1\\s*>|<!--[\\s\\S]*?-->", "", RegexOptions.IgnoreCase);
            // The anchors make "p" match only the name p, not "pre" or "param".
            Regex keep = new Regex("^(?:" + Tags + ")$", RegexOptions.IgnoreCase);
            // Only names starting with a letter count as tags, so text like "a < b" is left alone;
            // opening and closing tags are both tested by name.
            return Regex.Replace(Html, "</?([a-zA-Z][\\w:-]*)[^>]*>", delegate (Match m)
            {
                bool listed = keep.IsMatch(m.Groups[1].Value);
                // Type 0 keeps listed tags, and any other Type keeps unlisted ones. For example,
                // ("<p><b>x</b></p>", "p", 0) gives "<p>x</p>".
                return (Type == 0 ? listed : !listed) ? m.Value : "";
            });
        }

        /// <summary>
        /// 只保留 Tags 中列出的标签
        /// </summary>
        public static string HtmlClear(string Html, string Tags)
        {
            return HtmlClear(Html, Tags, 0);
        }

        /// <summary>
        /// 去掉标签上的 id、name、class 属性
        /// </summary>
        public static string ThidNameClass(string Html)
        {
            return Regex.Replace(Html ?? "", "<[a-zA-Z][^>]*>", delegate (Match m)
            {
                // The leading \s means only whole attribute names match; "data-id" is kept because
                // "id" there follows "-", not whitespace.
                return Regex.Replace(m.Value, "\\s(?:id|name|class)\\s*=\\s*(?:\"[^\"]*\"|'[^']*'|[^\\s>]+)", "", RegexOptions.IgnoreCase);
            });
        }

        /// <summary>
        /// 去掉空段落，如 &lt;p&gt;&amp;nbsp;&lt;/p&gt;、&lt;p class="a"&gt; &lt;/p&gt;
        /// </summary>
        public static string ReplaceEmptyP(string Html)
        {
            // A paragraph is dropped only when it holds nothing but whitespace, &nbsp;, &#160;,
            // U+3000 or br tags; any other element inside keeps it.
            return Regex.Replace(Html ?? "", "<p\\b[^>]*>(?:\\s|&nbsp;|&#160;|\u3000|<br\\s*/?>)*</p>", "", RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// 补齐HTML片段（如分页后的一页）中未闭合或缺少开始的标签
        /// </summary>
        public static string HtmlWhole(string Html)
        {
            return HtmlComplete.fix(Html ?? "");
        }

        /// <summary>
        /// 截取前 Length 个文字（标签不计数），保留标签，并补齐截断后未闭合的标签
        /// </summary>
        public static string HtmlLenValue(string Html, int Length)
        {
            StringBuilder sb = new StringBuilder();
            int count = 0;
            // Each token is a whole tag, an entity such as &nbsp; (counted as one character), or a
            // single character. A "<" with no closing ">" falls through to the single-character
            // branch.
            foreach (Match m in Regex.Matches(Html ?? "", "<[^>]*>|&#?\\w+;|[\\s\\S]"))
            {
                // The Length > 1 test lets a lone "<" be counted as text rather than kept as a
                // tag.
                if (m.Value.StartsWith("<") && m.Value.Length > 1)
                {
                    sb.Append(m.Value);
                    continue;
                }
                // Tags are appended before this check, so tags that come before the first excess
                // character survive. For example, "<b>abc</b>" with Length 2 becomes "<b>ab", and
                // fix receives that string. For "<b>ab</b>c" the result is "<b>ab</b>".
                if (count >= Length)
                {
                    break;
                }
                sb.Append(m.Value);
                count++;
            }
            return HtmlComplete.fix(sb.ToString());
        }

        /// <summary>
        /// 清理 Word 另存的HTML：去掉注释与条件注释、xml/style/meta/link 块、o:p 等带前缀的标签、Mso 类名与 mso- 样式、lang 属性
        /// </summary>
        public static string CleanWordHtml(this string Html)
        {
            Html = Regex.Replace(Html ?? "", "<!--[\\s\\S]*?-->|<!\\[[\\s\\S]*?\\]>", "");
            Html = Regex.Replace(Html, "<(xml|style)\\b[^>]*>[\\s\\S]*?</\\1>|<(meta|link)\\b[^>]*>", "", RegexOptions.IgnoreCase);
            // Any tag whose name has a prefix, such as <o:p> or </v:shape>, is removed while the
            // text inside is kept.
            Html = Regex.Replace(Html, "</?\\w+:[^>]*>", "");
            Html = Regex.Replace(Html, "\\sclass\\s*=\\s*[\"']?Mso\\w*[\"']?", "", RegexOptions.IgnoreCase);
            Html = Regex.Replace(Html, "\\slang\\s*=\\s*(?:\"[^\"]*\"|'[^']*'|[^\\s>]+)", "", RegexOptions.IgnoreCase);
            // This must run before the next line: removing mso- declarations can leave style=""
            // behind, and the next line then drops it.
            Html = Regex.Replace(Html, "mso-[^:;\"']+:[^;\"']+;?", "", RegexOptions.IgnoreCase);
            Html = Regex.Replace(Html, "\\sstyle\\s*=\\s*(\"\\s*\"|'\\s*')", "", RegexOptions.IgnoreCase);
            return Html;
        }
    }
}
