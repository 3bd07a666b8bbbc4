// A small stand-in written for this project for the csscreate stylesheet tool that no registry serves.
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using NUglify;

namespace csscreate
{
    /// <summary>Stylesheet compression and highlighted display.</summary>
    public class csscreate
    {
        /// <summary>Compresses a stylesheet (comments and spaces removed, rules merged); text that does not parse is returned unchanged.</summary>
        public string AllIntegrationStyle(string css)
        {
            if (string.IsNullOrEmpty(css))
            {
                return "";
            }
            UglifyResult r = Uglify.Css(css);
            return r.HasErrors ? css : r.Code;
        }

        /// <summary>The stylesheet as HTML for display: encoded, selectors, properties and values in coloured spans, comments grey.</summary>
        public string brightstring(string css)
        {
            if (string.IsNullOrEmpty(css))
            {
                return "";
            }
            StringBuilder sb = new StringBuilder();
            foreach (Match m in Regex.Matches(css, @"/\*.*?\*/|([^{}]*)\{([^{}]*)\}|[^{}]+|[{}]", RegexOptions.Singleline))
            {
                if (m.Value.StartsWith("/*"))
                {
                    sb.Append("<span style=\"color:#808080\">" + Enc(m.Value) + "</span>");
                }
                else if (m.Groups[2].Success)
                {
                    sb.Append("<span style=\"color:#800000\">" + Enc(m.Groups[1].Value.Trim()) + "</span> {<br />");
                    foreach (string decl in m.Groups[2].Value.Split(';'))
                    {
                        int i = decl.IndexOf(':');
                        if (decl.Trim().Length == 0)
                        {
                            continue;
                        }
                        if (i > 0)
                        {
                            sb.Append("&nbsp;&nbsp;&nbsp;&nbsp;<span style=\"color:#ff0000\">" + Enc(decl.Substring(0, i).Trim()) + "</span>: <span style=\"color:#0000ff\">" + Enc(decl.Substring(i + 1).Trim()) + "</span>;<br />");
                        }
                        else
                        {
                            sb.Append("&nbsp;&nbsp;&nbsp;&nbsp;" + Enc(decl.Trim()) + "<br />");
                        }
                    }
                    sb.Append("}<br />");
                }
                else
                {
                    sb.Append(Enc(m.Value));
                }
            }
            return sb.ToString();
        }

        private static string Enc(string s)
        {
            return HttpUtility.HtmlEncode(s).Replace("\r\n", "<br />").Replace("\n", "<br />");
        }
    }
}
