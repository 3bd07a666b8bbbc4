/*
 * Static collection of helpers used across the site: input tests for numbers, dates, IPs and
 * identifiers, and paired text encoders and decoders (NoSql with FNoSql, NoCon with FNoCon). It
 * also holds case-insensitive string utilities, date formatting with custom tokens, configuration
 * lookups, and facts about the current request such as client IP, device, OS and browser. Several
 * tests are extension methods on string. The request helpers read HttpContext.Current and return
 * empty or default values when there is no current request.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace Base.Fun
{
    /// <summary>
    /// 常用函数
    /// </summary>
    public static class fun
    {
        #region 数字判断
        /// <summary>
        /// 是否为正整数（只含数字0-9且不为0）："0"（IsZero 的缺省值）不算，调用处以此区分顶级栏目、未选择的模型等
        /// </summary>
        public static bool pnumeric(this string str)
        {
            // The pattern demands at least one digit from 1 to 9, so 007 passes while 0, 000,
            // signs, spaces and decimals fail. There is no length limit.
            return !string.IsNullOrEmpty(str) && Regex.IsMatch(str, "^[0-9]*[1-9][0-9]*$");
        }

        /// <summary>
        /// 是否为逗号分隔的正整数列表，如 1,2,3
        /// </summary>
        public static bool pnumericArray(this string str)
        {
            if (string.IsNullOrEmpty(str)) return false;
            foreach (string s in str.Split(','))
            {
                // Items are not trimmed, so 1, 2 fails, and 1,,2 fails on its empty item.
                if (!pnumeric(s)) return false;
            }
            return true;
        }

        /// <summary>
        /// 是否为数字（可带正负号和小数）
        /// </summary>
        public static bool IsNumeric(this string str)
        {
            // Digits are required on both sides of a decimal point: +3 and -1.5 pass, while .5,
            // 5., 1e3 and 1,000 fail.
            return !string.IsNullOrEmpty(str) && Regex.IsMatch(str, @"^[+-]?[0-9]+(\.[0-9]+)?$");
        }

        /// <summary>
        /// 是否为逗号分隔的数字列表
        /// </summary>
        public static bool IsNumericArray(string str)
        {
            if (string.IsNullOrEmpty(str)) return false;
            foreach (string s in str.Split(','))
            {
                if (!IsNumeric(s)) return false;
            }
            return true;
        }

        /// <summary>
        /// 是数字时原样返回，否则返回"0"
        /// </summary>
        public static string IsZero(this string str)
        {
            // Null, empty or non-numeric input becomes "0"; numeric text is returned unchanged,
            // signs and leading zeros included.
            return IsNumeric(str) ? str : "0";
        }

        /// <summary>
        /// 是否为大于0的整数
        /// </summary>
        public static bool NumericNoZero(string str)
        {
            return pnumeric(str) && str.TrimStart('0').Length > 0;
        }

        /// <summary>
        /// 保留逗号列表中的数字项，返回以逗号连接的结果
        /// </summary>
        public static string NumericValue(string str)
        {
            if (string.IsNullOrEmpty(str)) return "";
            List<string> list = new List<string>();
            foreach (string s in str.Split(','))
            {
                // Items are trimmed before the test and the trimmed form is kept, so " 1, x,2 "
                // becomes 1,2.
                if (IsNumeric(s.Trim())) list.Add(s.Trim());
            }
            return string.Join(",", list.ToArray());
        }

        /// <summary>
        /// 是否为日期
        /// </summary>
        public static bool IsDate(this string str)
        {
            DateTime dt;
            // DateTime.TryParse follows the current culture, so the accepted formats depend on the
            // server's culture settings.
            return !string.IsNullOrEmpty(str) && DateTime.TryParse(str, out dt);
        }

        /// <summary>
        /// 是否为IPv4地址
        /// </summary>
        public static bool IsIP(string str)
        {
            IPAddress ip;
            // The four-part check rejects short forms that IPAddress.TryParse would accept, such
            // as a single number or three parts, and it also rules out IPv6.
            return !string.IsNullOrEmpty(str) && str.Split('.').Length == 4 && IPAddress.TryParse(str, out ip);
        }

        /// <summary>
        /// 是否为空（null、空串或只有空白）
        /// </summary>
        public static bool isempty(string str)
        {
            return string.IsNullOrEmpty(str) || str.Trim().Length == 0;
        }

        /// <summary>
        /// 只含字母和数字，长度在min与max之间
        /// </summary>
        public static bool AscAZ19(string str, int min, int max)
        {
            // Only ASCII letters and digits count, and a min above max makes every input fail.
            return !string.IsNullOrEmpty(str) && str.Length >= min && str.Length <= max && Regex.IsMatch(str, "^[A-Za-z0-9]+$");
        }
        #endregion

        #region 内容过滤
        /// <summary>
        /// 过滤文本：去首尾空白，引号与尖括号转为实体，换行转为&lt;br/&gt;
        /// </summary>
        public static string NoSql(string str)
        {
            if (string.IsNullOrEmpty(str)) return "";
            // CRLF is replaced before lone LF and CR so that one Windows line break yields one
            // <br/>, not two. & is left alone, so existing entities pass through unchanged.
            // Example: a<b, CRLF, c becomes a&lt;b<br/>c.
            return str.Trim().Replace("'", "&#39;").Replace("\"", "&quot;").Replace("<", "&lt;").Replace(">", "&gt;")
                .Replace("\r\n", "<br/>").Replace("\n", "<br/>").Replace("\r", "<br/>");
        }

        /// <summary>
        /// 还原NoSql过滤的文本
        /// </summary>
        public static string FNoSql(this string str)
        {
            return FNoSqlNobr(str).Replace("<br/>", "\r\n");
        }

        /// <summary>
        /// 还原NoSql过滤的文本，保留&lt;br/&gt;换行
        /// </summary>
        public static string FNoSqlNobr(string str)
        {
            if (string.IsNullOrEmpty(str)) return "";
            return str.Replace("&#39;", "'").Replace("&quot;", "\"").Replace("&lt;", "<").Replace("&gt;", ">");
        }

        /// <summary>
        /// 转换内容中的单引号为实体，可安全放入SQL字符串与脚本字符串；标签原样保留(模板、样式经它保存后仍按标签检查与生成)
        /// </summary>
        public static string NoCon(this string str)
        {
            if (string.IsNullOrEmpty(str)) return "";
            return str.Replace("'", "&#39;");
        }

        /// <summary>
        /// 还原NoCon转换的内容
        /// </summary>
        public static string FNoCon(string str)
        {
            // HtmlDecode decodes every entity, not only &#39;, so text that already held &lt; or
            // &amp; before NoCon comes back as < or &.
            return string.IsNullOrEmpty(str) ? "" : HttpUtility.HtmlDecode(str);
        }

        /// <summary>
        /// 正文内容输出：还原存储时转换的HTML
        /// </summary>
        public static string ContentHtmlCode(string str)
        {
            return FNoCon(str);
        }

        /// <summary>
        /// 编辑器内容显示：保留HTML，去除脚本块
        /// </summary>
        public static string ViewContent(string str)
        {
            if (string.IsNullOrEmpty(str)) return "";
            // Removes whole script elements in any letter case, each lazily up to the nearest
            // closing tag; all other markup is kept.
            return Regex.Replace(str, @"<script[\s\S]*?</script\s*>", "", RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// 去除HTML标记（含脚本、样式块）
        /// </summary>
        public static string StripHtml(string str)
        {
            if (string.IsNullOrEmpty(str)) return "";
            // The \1 backreference makes the closing tag match the opening one, so a style block
            // is not ended by </script>. After that every remaining tag is dropped, and entities
            // stay encoded.
            str = Regex.Replace(str, @"<(script|style)[\s\S]*?</\1\s*>", "", RegexOptions.IgnoreCase);
            return Regex.Replace(str, "<[^>]*>", "");
        }

        /// <summary>
        /// 清除脚本、样式块与注释，保留其它HTML
        /// </summary>
        public static string StripHtmlClearScript(string str)
        {
            if (string.IsNullOrEmpty(str)) return "";
            str = Regex.Replace(str, @"<(script|style|noscript)[\s\S]*?</\1\s*>", "", RegexOptions.IgnoreCase);
            return Regex.Replace(str, "<!--[\\s\\S]*?-->", "");
        }

        /// <summary>
        /// 转换HTML的开始与结束符号，供文本框显示
        /// </summary>
        public static string ReplaceHtmlStartEnd(string str)
        {
            if (string.IsNullOrEmpty(str)) return "";
            // & is encoded first so the &lt; and &gt; produced next are not encoded again: <a&b>
            // becomes &lt;a&amp;b&gt;.
            return str.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
        }

        /// <summary>
        /// 去除全文检索语法的特殊字符
        /// </summary>
        public static string ClearluceneStr(string str)
        {
            if (string.IsNullOrEmpty(str)) return "";
            // Whitespace is kept; only the listed operator characters are removed.
            return Regex.Replace(str, "[+\\-&|!(){}\\[\\]^\"~*?:/']", "");
        }

        /// <summary>
        /// 连接字符串中的值：含分号、引号或首尾空白时加引号
        /// </summary>
        public static string XmlStr(string str)
        {
            // Values with no ;, no quote and no outer spaces pass unchanged, and null becomes
            // empty. Otherwise the value is wrapped in double quotes; if it contains a double
            // quote it is wrapped in single quotes instead; if it holds both kinds, its double
            // quotes are doubled inside double quotes. Examples: a;b gives "a;b", and say "hi"
            // gives 'say "hi"'.
            if (string.IsNullOrEmpty(str) || (str.IndexOfAny(new char[] { ';', '\'', '"' }) < 0 && str.Trim() == str)) return str ?? "";
            if (!str.Contains("\"")) return "\"" + str + "\"";
            if (!str.Contains("'")) return "'" + str + "'";
            return "\"" + str.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// URL解码
        /// </summary>
        public static string UrlDecode(string str)
        {
            return string.IsNullOrEmpty(str) ? "" : HttpUtility.UrlDecode(str);
        }
        #endregion

        #region 字符串
        /// <summary>
        /// 不区分大小写替换全部
        /// </summary>
        public static string Replace(string str, string oldValue, string newValue)
        {
            return Replace(str, oldValue, newValue, -1);
        }

        /// <summary>
        /// 不区分大小写替换，count为替换次数，-1为全部
        /// </summary>
        public static string Replace(string str, string oldValue, string newValue, int count)
        {
            // Empty text, an empty oldValue or a count of 0 returns the text unchanged, with null
            // as empty; a negative count means no limit.
            if (string.IsNullOrEmpty(str) || string.IsNullOrEmpty(oldValue) || count == 0) return str ?? "";
            StringBuilder sb = new StringBuilder();
            int start = 0, index, n = 0;
            // Matching is ordinal and ignores case. The search resumes after each inserted value,
            // so newValue is never rescanned. Example: Replace("aAa", "a", "b", 2) gives bba.
            while ((count < 0 || n < count) && (index = str.IndexOf(oldValue, start, StringComparison.OrdinalIgnoreCase)) >= 0)
            {
                sb.Append(str, start, index - start).Append(newValue);
                start = index + oldValue.Length;
                n++;
            }
            return sb.Append(str.Substring(start)).ToString();
        }

        /// <summary>
        /// 正则替换（不区分大小写）
        /// </summary>
        public static string ReplaceText(string str, string pattern, string replacement)
        {
            if (string.IsNullOrEmpty(str)) return "";
            // pattern is a regular expression, and replacement may use $ substitutions such as $1.
            return Regex.Replace(str, pattern, replacement, RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// 返回第一个匹配的文本，无匹配返回空
        /// </summary>
        public static string RegexGet(string str, string pattern)
        {
            if (string.IsNullOrEmpty(str)) return "";
            Match m = Regex.Match(str, pattern, RegexOptions.IgnoreCase);
            return m.Success ? m.Value : "";
        }

        /// <summary>
        /// 重复字符串
        /// </summary>
        public static string RepeatString(string str, int num)
        {
            StringBuilder sb = new StringBuilder();
            // A zero or negative num gives an empty string.
            for (int i = 0; i < num; i++) sb.Append(str);
            return sb.ToString();
        }

        /// <summary>
        /// 重复字符串
        /// </summary>
        public static string String(string str, int num)
        {
            return RepeatString(str, num);
        }

        /// <summary>
        /// 字符码转字符
        /// </summary>
        public static string Chr(int code)
        {
            return ((char)code).ToString();
        }

        /// <summary>
        /// 截断后的英文单词不完整时，退回到上一个单词边界
        /// </summary>
        /// <param name="str">截断后的文本</param>
        /// <param name="allStr">截断前的文本</param>
        public static string EnString(string str, string allStr)
        {
            if (string.IsNullOrEmpty(str) || allStr == null || str.Length >= allStr.Length || !allStr.StartsWith(str)) return str ?? "";
            Func<char, bool> w = c => c < 128 && char.IsLetterOrDigit(c);
            // Backing off happens only when the cut falls inside a word, that is when the last
            // kept character and the next original one are both ASCII letters or digits. CJK text
            // never counts as a word and is left alone. Input that is not a shorter prefix of
            // allStr is returned unchanged.
            if (!w(str[str.Length - 1]) || !w(allStr[str.Length])) return str;
            int i = str.Length - 1;
            while (i >= 0 && w(str[i])) i--;
            // Walks back over the partial word. If the whole text is one word it is kept as it is;
            // otherwise trailing spaces are trimmed. Example: Hello wor cut from Hello world
            // becomes Hello.
            return i < 0 ? str : str.Substring(0, i + 1).TrimEnd();
        }

        /// <summary>
        /// 按"值:文本"逗号列表取值对应的文本，没有对应项时返回空
        /// </summary>
        public static string ActionGet(string str, string valueList)
        {
            if (string.IsNullOrEmpty(str) || string.IsNullOrEmpty(valueList)) return str ?? "";
            foreach (string item in valueList.Split(','))
            {
                int i = item.IndexOf(':');
                string key = i < 0 ? item : item.Substring(0, i);
                // Keys are compared exactly, with case, and the first match wins. An item without
                // a colon returns its own text. Example: 0 against 1:on,0:off gives off.
                if (key.Equals(str)) return i < 0 ? key : item.Substring(i + 1);
            }
            return "";
        }

        /// <summary>
        /// 从"a=1&amp;b=2"格式的字符串中取参数值（不区分大小写）
        /// </summary>
        public static string GetRequest(string name, string queryString)
        {
            if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(queryString)) return "";
            int q = queryString.IndexOf('?');
            // Everything up to the first ? is dropped, so both a whole URL and a bare query string
            // work.
            if (q >= 0) queryString = queryString.Substring(q + 1);
            foreach (string item in queryString.Split('&'))
            {
                int i = item.IndexOf('=');
                // Items without = or with an empty name are skipped. The first matching name wins
                // and its value is URL-decoded: name B in a=1&b=2 gives 2.
                if (i > 0 && item.Substring(0, i).Trim().Equals(name, StringComparison.OrdinalIgnoreCase))
                {
                    return HttpUtility.UrlDecode(item.Substring(i + 1));
                }
            }
            return "";
        }

        /// <summary>
        /// 随机字符串，Type："1"数字，"2"小写字母与数字，其它为大小写字母与数字
        /// </summary>
        public static string GetGuidRandom(int length, string type)
        {
            string chars = type == "1" ? "0123456789" : type == "2" ? "0123456789abcdefghijklmnopqrstuvwxyz"
                : "0123456789abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ";
            byte[] data = new byte[Math.Max(length, 0)];
            // Bytes come from a cryptographic generator, and each byte picks a character by its
            // value modulo the set size. A negative length gives an empty string.
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create()) rng.GetBytes(data);
            StringBuilder sb = new StringBuilder();
            foreach (byte b in data) sb.Append(chars[b % chars.Length]);
            return sb.ToString();
        }

        /// <summary>
        /// 字节数格式化为B、KB、MB、GB、TB
        /// </summary>
        public static string ByteSize(string size)
        {
            double d;
            // Input that cannot be parsed leaves d at 0 and gives 0 B. Parsing and output use the
            // invariant culture, so the decimal separator is always a period.
            double.TryParse(size, NumberStyles.Any, CultureInfo.InvariantCulture, out d);
            string[] units = { "B", "KB", "MB", "GB", "TB" };
            int i = 0;
            // Divides by 1024 until the value is below 1024 or the unit reaches TB, then rounds to
            // two places: 1536 gives 1.5 KB.
            while (Math.Abs(d) >= 1024 && i < units.Length - 1) { d /= 1024; i++; }
            return Math.Round(d, 2).ToString(CultureInfo.InvariantCulture) + " " + units[i];
        }

        /// <summary>
        /// 以KB为单位的大小格式化
        /// </summary>
        public static string ByteSizeKB(string size)
        {
            double d;
            double.TryParse(size, NumberStyles.Any, CultureInfo.InvariantCulture, out d);
            // Example: 1536 KB becomes 1572864 bytes, shown as 1.5 MB.
            return ByteSize((d * 1024).ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// 格式化日期：YY04四位年、YY02两位年、MM月、MEJ英文月简写、MEA英文月全写、DD日、HH时、MI分、SS秒、WE星期，
        /// [12个月样式依逗号分隔]取当月项
        /// </summary>
        public static string Get_Date(DateTime dt, string format)
        {
            if (string.IsNullOrEmpty(format)) return "";
            CultureInfo en = CultureInfo.InvariantCulture;
            // Alternation order matters. Bracket groups come first, YY04 and YY02 are tried before
            // YY, and MEJ and MEA before MM, so longer tokens are not split. Replacement is a
            // single pass, so produced text such as month names is never rescanned for tokens.
            return Regex.Replace(format, @"\[[^\[\]]*\]|YY04|YY02|YY|MEJ|MEA|MM|DD|HH|MI|SS|WE", m =>
            {
                switch (m.Value)
                {
                    // YY on its own also yields a four-digit year.
                    case "YY04": case "YY": return dt.ToString("yyyy");
                    case "YY02": return dt.ToString("yy");
                    case "MEJ": return dt.ToString("MMM", en);
                    case "MEA": return dt.ToString("MMMM", en);
                    case "MM": return dt.ToString("MM");
                    case "DD": return dt.ToString("dd");
                    case "HH": return dt.ToString("HH");
                    case "MI": return dt.ToString("mm");
                    case "SS": return dt.ToString("ss");
                    // DayOfWeek counts from Sunday as 0, which indexes 日.
                    case "WE": return "星期" + "日一二三四五六"[(int)dt.DayOfWeek];
                }
                string[] months = m.Value.Trim('[', ']').Split(',');
                // A bracket with exactly twelve comma items becomes the current month's item. Any
                // other bracket is left in the output with its brackets, and tokens inside a
                // bracket are never replaced.
                return months.Length == 12 ? months[dt.Month - 1] : m.Value;
            });
        }

        /// <summary>
        /// 星期转数字，星期一为1，星期日为7
        /// </summary>
        public static int Week2Int(DateTime dt)
        {
            return dt.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)dt.DayOfWeek;
        }

        /// <summary>
        /// 值（逗号列表）中包含项时返回选中属性
        /// </summary>
        public static string isChecked(string values, string item)
        {
            // Wrapping both sides in commas forces whole-item matches, so item 2 is not found in
            // 12,3; an empty item never matches.
            return !string.IsNullOrEmpty(item) && ("," + values + ",").Contains("," + item + ",") ? " checked=\"checked\"" : "";
        }

        /// <summary>
        /// 两值相等时返回选中属性
        /// </summary>
        public static string isSelected(string value, string item)
        {
            // The comparison is ordinal and case-sensitive, and a null value never matches.
            return value != null && value.Equals(item) ? " selected=\"selected\"" : "";
        }
        #endregion

        #region 配置
        /// <summary>
        /// 读取appSettings，不存在时返回空
        /// </summary>
        public static string getapp(string name)
        {
            return ConfigurationManager.AppSettings[name] ?? "";
        }

        /// <summary>
        /// 读取connectionStrings的连接字符串
        /// </summary>
        public static string GetConnectionstrings(string name)
        {
            ConnectionStringSettings cs = ConfigurationManager.ConnectionStrings[name];
            return cs == null ? "" : cs.ConnectionString ?? "";
        }

        /// <summary>
        /// 读取connectionStrings的providerName
        /// </summary>
        public static string GetProviderName(string name)
        {
            ConnectionStringSettings cs = ConfigurationManager.ConnectionStrings[name];
            return cs == null ? "" : cs.ProviderName ?? "";
        }

        /// <summary>
        /// 站点配置中的数据库连接：[i,0]名称，[i,1]providerName（不含machine.config中的项）
        /// </summary>
        public static string[,] WebConfigSqlLinkString()
        {
            ConnectionStringSettingsCollection machine = null;
            // If machine.config cannot be opened, machine stays null and every connection string
            // is listed.
            try { machine = ConfigurationManager.OpenMachineConfiguration().ConnectionStrings.ConnectionStrings; }
            catch (Exception) { }
            List<ConnectionStringSettings> list = new List<ConnectionStringSettings>();
            foreach (ConnectionStringSettings cs in ConfigurationManager.ConnectionStrings)
            {
                // An entry is left out when machine.config has one with the same name, so
                // inherited machine-level entries are hidden.
                if (machine == null || machine[cs.Name] == null) list.Add(cs);
            }
            string[,] result = new string[list.Count, 2];
            for (int i = 0; i < list.Count; i++)
            {
                result[i, 0] = list[i].Name;
                result[i, 1] = list[i].ProviderName ?? "";
            }
            return result;
        }
        #endregion

        #region 请求信息
        private static HttpRequest Request
        {
            get { return HttpContext.Current == null ? null : HttpContext.Current.Request; }
        }

        /// <summary>
        /// 是否为POST提交
        /// </summary>
        public static bool ispost()
        {
            return Request != null && Request.HttpMethod.Equals("POST", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// 来源页是否为本站
        /// </summary>
        public static bool IsSelfRefer()
        {
            HttpRequest r = Request;
            // Only host names are compared, so scheme and port are ignored; a missing Referer
            // returns false.
            return r != null && r.UrlReferrer != null && string.Equals(r.UrlReferrer.Host, r.Url.Host, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// 访问者真实IP（优先X-Forwarded-For）
        /// </summary>
        public static string GetRealIP()
        {
            HttpRequest r = Request;
            if (r == null) return "";
            string ip = r.ServerVariables["HTTP_X_FORWARDED_FOR"];
            if (!string.IsNullOrEmpty(ip))
            {
                // Only the first X-Forwarded-For entry is used, and only if it parses as an IP
                // address; otherwise the connection address is returned.
                ip = ip.Split(',')[0].Trim();
                IPAddress a;
                if (IPAddress.TryParse(ip, out a)) return ip;
            }
            return r.UserHostAddress ?? "";
        }

        /// <summary>
        /// 服务器IP
        /// </summary>
        public static string GetHostIp()
        {
            HttpRequest r = Request;
            string ip = r == null ? null : r.ServerVariables["LOCAL_ADDR"];
            if (!string.IsNullOrEmpty(ip) && IsIP(ip)) return ip;
            try
            {
                foreach (IPAddress a in Dns.GetHostAddresses(Dns.GetHostName()))
                {
                    if (a.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork) return a.ToString();
                }
            }
            catch (Exception) { }
            return "127.0.0.1";
        }

        /// <summary>
        /// 站点主机标识：访问域名（不含端口）的MD5
        /// </summary>
        public static string GetHostKey()
        {
            // The port is removed and the host lower-cased before hashing, so the key stays the
            // same across ports and letter case.
            return Md5.MD5(Fetch.GetDoMain().Split(':')[0].ToLower()).ToUpper();
        }

        /// <summary>
        /// 服务器标识：机器名与服务器IP的MD5
        /// </summary>
        public static string NewGetHostKey()
        {
            // Joins the lower-cased machine name and GetHostIp with | before hashing, so the key
            // changes when the server IP changes.
            return Md5.MD5(Environment.MachineName.ToLower() + "|" + GetHostIp()).ToUpper();
        }

        /// <summary>
        /// Web服务器软件，如 Microsoft-IIS/7.5
        /// </summary>
        public static string IISVersion()
        {
            return Request == null ? "" : Request.ServerVariables["SERVER_SOFTWARE"] ?? "";
        }

        private static string Agent
        {
            // Empty when there is no request or no User-Agent header, so the detection methods
            // below never see null.
            get { return Request == null ? "" : Request.UserAgent ?? ""; }
        }

        /// <summary>
        /// 访问设备："手机"或"电脑"
        /// </summary>
        public static string UserAgent()
        {
            // Any listed keyword, in any case, marks the visitor as mobile; everything else,
            // including an empty agent, counts as a computer.
            return Regex.IsMatch(Agent, "Mobile|Android|iPhone|iPod|Windows Phone|BlackBerry|Symbian|UCWEB|MIDP", RegexOptions.IgnoreCase) ? "手机" : "电脑";
        }

        /// <summary>
        /// 访问者操作系统
        /// </summary>
        public static string SysSortName()
        {
            string a = Agent;
            string[,] os = { { "Windows NT 10", "Windows 10" }, { "Windows NT 6.3", "Windows 8.1" }, { "Windows NT 6.2", "Windows 8" },
                { "Windows NT 6.1", "Windows 7" }, { "Windows NT 6.0", "Windows Vista" }, { "Windows NT 5.2", "Windows 2003" },
                { "Windows NT 5.1", "Windows XP" }, { "Windows Phone", "Windows Phone" }, { "Windows", "Windows" }, { "Android", "Android" },
                { "iPhone", "iOS" }, { "iPad", "iOS" }, { "Mac OS", "Mac OS" }, { "Linux", "Linux" }, { "Unix", "Unix" } };
            // The table is checked in order and the first hit wins, so specific entries sit above
            // general ones. Windows Phone comes before Windows, Android before Linux (Android
            // agents also mention Linux), and iPhone and iPad before Mac OS.
            for (int i = 0; i < os.GetLength(0); i++)
            {
                if (a.IndexOf(os[i, 0], StringComparison.OrdinalIgnoreCase) >= 0) return os[i, 1];
            }
            return "Unknown";
        }

        /// <summary>
        /// 访问者浏览器
        /// </summary>
        public static string Browser()
        {
            string a = Agent;
            string[,] br = { { "Edg", "Edge" }, { "OPR", "Opera" }, { "Opera", "Opera" }, { "MicroMessenger", "WeChat" }, { "UCBrowser", "UC" },
                { "Firefox", "Firefox" }, { "Chrome", "Chrome" }, { "Safari", "Safari" }, { "MSIE", "Internet Explorer" }, { "Trident", "Internet Explorer" } };
            // Order matters because agents carry several names. Edge agents also mention Chrome
            // and Safari, OPR agents mention Chrome, and Chrome agents mention Safari, so each
            // name is tested before the names it contains.
            for (int i = 0; i < br.GetLength(0); i++)
            {
                if (a.IndexOf(br[i, 0], StringComparison.OrdinalIgnoreCase) >= 0) return br[i, 1];
            }
            // When no keyword is found, ASP.NET's own browser detection supplies the name; Unknown
            // is returned only when there is no request.
            return Request == null ? "Unknown" : Request.Browser.Browser;
        }
        #endregion
    }
}
