/*
 * Regular-expression helpers that pull values out of key/value strings and HTML: single values,
 * all matches, balanced tags of one name, link texts, and the URLs of a and img tags. Most
 * patterns run with the shared Opt flags, so matching ignores case and . also matches newlines.
 * Names and tags given by callers go through Regex.Escape, while pattern arguments are used as
 * regular expressions directly.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace Base.Fun
{
    /// <summary>
    /// 正则读取函数
    /// </summary>
    public class Regxp
    {
        private const RegexOptions Opt = RegexOptions.IgnoreCase | RegexOptions.Singleline;

        /// <summary>
        /// 读取"名称:值;"格式中名称对应的值，如 RegExpValue("Class:3;List:7;", "List") 得 "7"
        /// </summary>
        public static string RegExpValue(string str, string name)
        {
            return RegExpValue(str, name, ":", ";");
        }

        /// <summary>
        /// 读取"名称{分隔符}值{结束符}"格式中名称对应的值，如连接字符串中的 Data Source=...;
        /// </summary>
        public static string RegExpValue(string str, string name, string separator, string end)
        {
            if (string.IsNullOrEmpty(str) || string.IsNullOrEmpty(name)) return "";
            // The lookbehind stops a name from matching inside a longer word, so List does not hit
            // SubList:. The \s* allows spaces before the separator, and the lazy group runs to the
            // first end marker or the end of the string. Only the first occurrence counts. For
            // example, Data Source = x;User=y with name Data Source, separator = and end ; gives x
            // after Trim.
            Match m = Regex.Match(str, @"(?<![\w-])" + Regex.Escape(name) + @"\s*" + Regex.Escape(separator) + "(.*?)(?:" + Regex.Escape(end) + "|$)", Opt);
            return m.Success ? m.Groups[1].Value.Trim() : "";
        }

        /// <summary>
        /// 所有匹配的文本
        /// </summary>
        public static List<string> RegExpValueArray(string str, string pattern)
        {
            List<string> list = new List<string>();
            if (!string.IsNullOrEmpty(str))
            {
                foreach (Match m in Regex.Matches(str, pattern, Opt)) list.Add(m.Value);
            }
            return list;
        }

        /// <summary>
        /// 所有匹配的文本，以换行连接
        /// </summary>
        public static string RegExpListValue(string str, string pattern)
        {
            return string.Join("\r\n", RegExpValueArray(str, pattern).ToArray());
        }

        /// <summary>
        /// 是否匹配（不区分大小写）
        /// </summary>
        public static bool IsMatch(string str, string pattern)
        {
            return str != null && Regex.IsMatch(str, pattern, Opt);
        }

        /// <summary>
        /// 是否为数字
        /// </summary>
        public static bool IsNumeric(string str)
        {
            return fun.IsNumeric(str);
        }

        /// <summary>
        /// 是否为电子邮件地址
        /// </summary>
        public static bool IsEmail(string str)
        {
            return !string.IsNullOrEmpty(str) && Regex.IsMatch(str, @"^[\w.+-]+@[\w-]+(\.[\w-]+)+$");
        }

        /// <summary>
        /// 转义正则特殊字符（含右括号），使文本可作正则字面匹配
        /// </summary>
        public static string PlaceRegexString(string str)
        {
            if (string.IsNullOrEmpty(str)) return "";
            StringBuilder sb = new StringBuilder();
            foreach (char c in str)
            {
                // Unlike Regex.Escape, this list also escapes ] and }, and it leaves whitespace
                // and # untouched.
                if ("\\^$.|?*+()[]{}".IndexOf(c) >= 0) sb.Append('\\');
                sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// 读取所有指定标签（可含同名嵌套）
        /// </summary>
        /// <param name="str">HTML</param>
        /// <param name="tagName">标签名</param>
        /// <param name="otherMessage">开始标签内须含的文字，如 class="a"</param>
        /// <param name="isTagName">true返回含标签本身的整段，false只返回标签内的内容</param>
        public static List<string> ReadRegexpArray(string str, string tagName, string otherMessage, bool isTagName)
        {
            List<string> list = new List<string>();
            if (string.IsNullOrEmpty(str) || string.IsNullOrEmpty(tagName)) return list;
            string t = Regex.Escape(tagName);
            string other = string.IsNullOrEmpty(otherMessage) ? "" : "[^>]*?" + Regex.Escape(otherMessage);
            // Balancing groups track nesting. Each inner opening tag pushes onto o and each
            // closing tag pops it. The atomic group prevents backtracking into another split, and
            // (?(o)(?!)) rejects any candidate left unbalanced, so the match ends at the closing
            // tag paired with the outer one. For <div><div>x</div></div> with div, the in group is
            // <div>x</div>. The \b after the name keeps a from matching <abbr>.
            string pattern = "<" + t + @"\b" + other + "[^>]*>(?<in>(?>(?<o><" + t + @"\b[^>]*>)|(?<-o></" + t + @"\s*>)|(?!</?" + t + @"\b).)*(?(o)(?!)))</" + t + @"\s*>";
            // Matches do not overlap, so a nested tag of the same name is returned only as part of
            // its outer match.
            foreach (Match m in Regex.Matches(str, pattern, Opt))
            {
                list.Add(isTagName ? m.Value : m.Groups["in"].Value);
            }
            return list;
        }

        /// <summary>
        /// 读取所有指定标签，含标签本身
        /// </summary>
        public static List<string> ReadRegexpArray(string str, string tagName, string otherMessage)
        {
            return ReadRegexpArray(str, tagName, otherMessage, true);
        }

        /// <summary>
        /// 读取第num个（从1开始）指定标签，不存在时返回空
        /// </summary>
        public static string ReadRegex(string str, string tagName, string otherMessage, bool isTagName, int num)
        {
            List<string> list = ReadRegexpArray(str, tagName, otherMessage, isTagName);
            // num counts from 1; zero, negative or too-large values give an empty string.
            return num >= 1 && num <= list.Count ? list[num - 1] : "";
        }

        /// <summary>
        /// 读取所有链接：键为地址，值为链接文字
        /// </summary>
        public static Dictionary<string, string> ReadRegexLink(string str)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            if (string.IsNullOrEmpty(str)) return dic;
            // The \1 backreference makes the closing quote match the opening one, or none. Empty
            // hrefs are skipped, and for a repeated URL the first link text is kept while later
            // ones are ignored.
            foreach (Match m in Regex.Matches(str, @"<a\b[^>]*?\shref\s*=\s*([""']?)(?<url>[^""'\s>]*)\1[^>]*>(?<text>.*?)</a\s*>", Opt))
            {
                string url = m.Groups["url"].Value.Trim();
                if (url.Length > 0 && !dic.ContainsKey(url)) dic.Add(url, fun.StripHtml(m.Groups["text"].Value).Trim());
            }
            return dic;
        }

        /// <summary>
        /// 读取所有带href的a标签
        /// </summary>
        public static List<Regxp_HtmlLabel> ReadRegexAllLink(string str)
        {
            return ReadLabels(str, "a", "href");
        }

        /// <summary>
        /// 读取所有带src的img标签
        /// </summary>
        public static List<Regxp_HtmlLabel> ReadRegexAllImg(string str)
        {
            return ReadLabels(str, "img", "src");
        }

        private static List<Regxp_HtmlLabel> ReadLabels(string str, string tag, string attr)
        {
            List<Regxp_HtmlLabel> list = new List<Regxp_HtmlLabel>();
            if (string.IsNullOrEmpty(str)) return list;
            // Only the opening tag is matched. The attribute must follow whitespace, so data-href
            // is not taken for href. The start group holds the attribute name, the equals sign and
            // any opening quote, which is what UrlStart reports.
            foreach (Match m in Regex.Matches(str, "<" + tag + @"\b[^>]*?\s(?<start>" + attr + @"\s*=\s*([""']?))(?<url>[^""'\s>]*)[^>]*>", Opt))
            {
                list.Add(new Regxp_HtmlLabel { HtmlCode = m.Value, UrlStart = m.Groups["start"].Value, Url = m.Groups["url"].Value });
            }
            return list;
        }
    }
}
