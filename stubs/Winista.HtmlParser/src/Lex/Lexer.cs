// A small stand-in written for this project for the Winista HTML parser, which no registry serves.
using System;
using System.Text;

namespace Winista.Text.HtmlParser.Lex
{
    /// <summary>Splits HTML into tags (with their attributes), text runs and comments, in order.</summary>
    public class Lexer
    {
        static readonly string[] RawText = { "SCRIPT", "STYLE", "TEXTAREA", "TITLE" };
        readonly string html;
        int pos;
        string rawUntil;

        public Lexer(string html)
        {
            this.html = html ?? "";
        }

        /// <summary>The next node, or null at the end of the text.</summary>
        internal INode NextNode()
        {
            // NextNode is internal in this stub, while the library's Lexer exposes NextNode
            // publicly.
            if (pos >= html.Length) return null;
            int start = pos;
            if (rawUntil != null)
            {
                int end = html.IndexOf("</" + rawUntil, pos, StringComparison.OrdinalIgnoreCase);
                rawUntil = null;
                pos = end < 0 ? html.Length : end;
                if (pos > start) return new TextNode(html.Substring(start, pos - start), false);
            }
            // Comments come back as a TextNode with its second argument true, where the library
            // gives a RemarkNode.
            if (string.CompareOrdinal(html, pos, "<!--", 0, 4) == 0)
            {
                int end = html.IndexOf("-->", pos + 4, StringComparison.Ordinal);
                pos = end < 0 ? html.Length : end + 3;
                return new TextNode(html.Substring(start, pos - start), true);
            }
            if (TagStarts(pos)) return ReadTag();
            pos++;
            while (pos < html.Length && !(html[pos] == '<' && (TagStarts(pos) || string.CompareOrdinal(html, pos, "<!--", 0, 4) == 0))) pos++;
            return new TextNode(html.Substring(start, pos - start), false);
        }

        bool TagStarts(int i)
        {
            if (i + 1 >= html.Length || html[i] != '<') return false;
            char c = html[i + 1];
            if (c == '/') return i + 2 < html.Length && char.IsLetter(html[i + 2]);
            return char.IsLetter(c) || c == '!' || c == '?';
        }

        bool At(char c) { return pos < html.Length && html[pos] == c; }

        string Span(Func<char, bool> take)
        {
            int s = pos;
            while (pos < html.Length && take(html[pos])) pos++;
            return html.Substring(s, pos - s);
        }

        TagNode ReadTag()
        {
            TagNode tag = new TagNode();
            pos++;
            if (At('/')) { tag.EndTag = true; pos++; }
            tag.RawName = Span(c => !char.IsWhiteSpace(c) && c != '>' && c != '/');
            while (true)
            {
                string space = Span(char.IsWhiteSpace);
                if (pos >= html.Length || At('>')) { tag.Tail = space; break; }
                if (At('/'))
                {
                    int p = pos + 1;
                    while (p < html.Length && char.IsWhiteSpace(html[p])) p++;
                    if (p >= html.Length || html[p] == '>')
                    {
                        tag.SelfClosing = true;
                        tag.SlashSpace = space;
                        pos++;
                        tag.Tail = Span(char.IsWhiteSpace);
                        break;
                    }
                }
                TagAttribute a = new TagAttribute { Space = space };
                pos++;
                a.Name = html[pos - 1] == '/' ? "/" : html[pos - 1] + Span(c => !char.IsWhiteSpace(c) && c != '=' && c != '>' && c != '/');
                int back = pos;
                string eq = Span(char.IsWhiteSpace);
                if (a.Name != "/" && At('='))
                {
                    pos++;
                    a.Eq = eq + "=" + Span(char.IsWhiteSpace);
                    if (At('"') || At('\''))
                    {
                        int close = html.IndexOf(html[pos], pos + 1);
                        if (close >= 0)
                        {
                            a.Quote = html[pos];
                            a.Value = html.Substring(pos + 1, close - pos - 1);
                            pos = close + 1;
                        }
                        else a.Value = Span(c => true);
                    }
                    else a.Value = Span(c => !char.IsWhiteSpace(c) && c != '>');
                }
                else pos = back;
                tag.Attributes.Add(a);
            }
            if (At('>')) { tag.Closed = true; pos++; }
            if (!tag.EndTag && !tag.SelfClosing && Array.IndexOf(RawText, tag.TagName) >= 0) rawUntil = tag.RawName;
            return tag;
        }
    }
}
