/*
 * Extracts the main text block of a web page as paragraph HTML. GetMainContent downloads the page
 * and uses GetTags to collect every balanced div element. It keeps those with at least 300 Chinese
 * characters, sorts them with CompareDinosByChineseLength by share of Chinese characters, and
 * takes the highest. That block is reduced through the EditorCode helpers and HtmlComplete.fix,
 * wrapped in paragraphs and given the pindent class. The result is "" when the page is empty or no
 * div qualifies.
 */
using Base.EditorCode;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
namespace Base.Web
{
    /// <summary>
    /// 读取网页正文工具
    /// </summary>
    public class GetMainContentHelper
    {
        /// <summary>
        /// Comparison for List.Sort: nulls sort first, then strings are ordered by ascending ratio
        /// of characters in the range 一 to 龥 to total length. For example, 30 of 100 (0.3) sorts
        /// after 50 of 250 (0.2). Equal ratios fall back to string.CompareTo.
        /// </summary>
        private static int CompareDinosByChineseLength(string x, string y)
        {
            if (x == null)
            {
                if (y == null)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            else
            {
                if (y == null)
                {
                    return 1;
                }
            }
            Regex p = new Regex("[一-龥]");
            float r1 = (float)p.Matches(x).Count / (float)x.Length;
            float r2 = (float)p.Matches(y).Count / (float)y.Length;
            int retval = r1.CompareTo(r2);
            if (retval != 0)
            {
                return retval;
            }
            else
            {
                return x.CompareTo(y);
            }
        }
        /// <summary>
        /// 不用正则获得特定标签段
        /// </summary>
        /// <param name="input">字符串</param>
        /// <param name="tag">需要获得的标签名</param>
        /// <returns></returns>
        private static List<string> GetTags(string input, string tag)
        {
            // Scans one character at a time: pos is the index into input, match counts '<'
            // characters not yet closed by '>', and top holds where the latest '<' began.
            StringReader sr = new StringReader(input);
            int match = 0;
            int top = 0;
            Stack<int> stack = new Stack<int>();
            List<string> list = new List<string>();
            int pos = 0;
            while (true)
            {
                // The finally advances pos on every path, including the continue below, so pos
                // stays aligned with the reader's position.
                try
                {
                    int dot = sr.Read();
                    if (dot == -1)
                    {
                        break;
                    }
                    char ch = Convert.ToChar(dot);
                    // At each '>', the text from the last '<' is one tag. Openers push their start
                    // offset; closers pop the nearest opener and record the whole span. The prefix
                    // test is case-sensitive, so uppercase tags are not matched.
                    if (match > 0 && ch == '>')
                    {
                        match--;
                        string s = input.Substring(top, pos - top + 1);
                        if (s.StartsWith(string.Format("<{0}", tag)))
                        {
                            stack.Push(top);
                        }
                        if (s.StartsWith(string.Format("</{0}", tag)))
                        {
                            if (stack.Count < 1)
                            {
                                // A closing tag with no opener left is ignored.
                                continue;
                            }
                            // Nested divs close innermost first, so for <div><div>x</div></div>
                            // the list holds the inner <div>x</div> before the whole outer
                            // element, which still contains the inner one.
                            int push = stack.Pop();
                            string tagString = input.Substring(push, pos - push + 1);
                            list.Add(tagString);
                        }
                    }
                    if (ch == '<')
                    {
                        match++;
                        top = pos;
                    }
                }
                finally
                {
                    pos++;
                }
            }
            sr.Dispose();
            return list;
        }
        /// <summary>
        /// 根据网页的URL读取网页正文，目前只支持读取出现在DIV中的正文
        /// </summary>
        /// <param name="url">要读取的URL</param>
        /// <returns>该网页的正文</returns>
        public static string GetMainContent(string url)
        {
            //先读出网页的代码
            string HTML = Base.Web.WebContent.Read(url);
            //下面只处理有内容的网页
            if (!string.IsNullOrEmpty(HTML))
            {
                //这个list中装着所有符合条件的DIV
                List<string> list = GetTags(HTML, "div");
                //这个List中装着要删除的DIV
                List<string> delList = new List<string>();
                // The count covers the div's full text including nested divs, so any outer wrapper
                // of a qualifying div also qualifies.
                foreach (string div in list)
                {
                    //获得DIV中文字的个数
                    Regex p = new Regex("[一-龥]");
                    //不足300个字符的，我们认为不是正文，把该DIV放进要删除的DIV集合
                    if (p.Matches(div).Count < 300)
                    {
                        delList.Add(div);
                    }
                }
                //删除符合条件的DIV
                foreach (string delDiv in delList)
                {
                    // Remove drops the first equal string; duplicates appear in delList once per
                    // occurrence, so every copy is removed.
                    list.Remove(delDiv);
                }
                //对现有的DIV按文字的比例排序
                list.Sort(CompareDinosByChineseLength);
                //安全检查
                if (list.Count < 1)
                {
                    // No div reached 300 characters, so there is no main content.
                    return "";
                }
                //取得文字比例最大的DIV，我们认为，这个DIV就是正文所在的DIV
                HTML = list[list.Count - 1];
                //除掉正文以外的标签
                HTML = Base.EditorCode.EditorCode.ThidNameClass(HTML);
                //把<br/>换成正常的段落标签
                HTML = Regex.Replace(HTML, @"<br([ |\\/]*)>", "</p><p>", RegexOptions.IgnoreCase);
                //除掉更多的标签
                HTML = Base.EditorCode.EditorCode.HtmlClear(HTML, @"img|p|b|span|strong|i|u|ul|li|ol|table|tr|td|th|thead|tbody|tfoot", 0).Trim();
                HTML = HtmlComplete.fix(HTML);
                //下面这句是为了防止HtmlClear方法将<p></p>标签除掉，如果除掉了就补上
                if (!HTML.StartsWith("<p") || !HTML.EndsWith("p>"))
                {
                    // Any result not both starting with "<p" and ending with "p>" gets one extra
                    // outer paragraph, e.g. "abc" becomes "<p>abc</p>".
                    HTML = string.Format("<p>{0}</p>", HTML);
                }
                HTML = Base.EditorCode.EditorCode.ReplaceEmptyP(HTML);
                //文本格式调整
                HTML = HTML.Replace("<p", "<p class=\"pindent\"");
                // Every "<p" above became a pindent paragraph. This step strips whitespace right
                // after an opening tag that has no other attributes, so "<p class="pindent">
                // text" becomes "<p class="pindent">text".
                HTML = Regex.Replace(HTML, @"<p class=""pindent"">([ \s]+)", @"<p class=""pindent"">", RegexOptions.IgnoreCase);
                return HTML;
            }
            // A null or empty download gives "".
            return "";
        }
    }
}
