/*
 * Parses a marked-up label block with the Winista HTML parser, checks the exact round trip, which
 * top-level nodes are tags, and how attribute edits render.
 */
using Winista.Text.HtmlParser;
using Winista.Text.HtmlParser.Lex;
using Winista.Text.HtmlParser.Util;
using Xunit;

namespace Tests
{
    public class WinistaTests
    {
        [Fact]
        public void ParsesLabelBlockLikeHtmlDemoFor()
        {
            // HtmlDemoFor puts a marker text between adjacent tags, parses, and marks the top-level start tags.
            string label = "<div class=\"list\"><a href='/a.html'>A</a><br></div><!-- c --><img src=p.gif /><p>x<p>y</p></span>";
            // The marker text becomes a separate text node between adjacent tags.
            string marked = label.Replace("><", ">BjVelbeVio smCySjB<").Replace("/ >", "/>");
            NodeList nodes = new Parser(new Lexer(marked)).Parse(null);
            Assert.Equal(marked, nodes.ToHtml());

            string names = "";
            for (int i = 0; i < nodes.Count; i++)
            {
                ITag tag = nodes[i] as ITag;
                if (tag != null) names += (tag.IsEndTag() ? "/" : "") + tag.TagName + " ";
            }
            // The a and br nest inside the div, and the first p is closed by the second, so text,
            // comments and markers are not listed.
            Assert.Equal("DIV IMG P P /SPAN ", names);

            ITag div = (ITag)nodes[0];
            Assert.Equal("list", div.GetAttribute("CLASS"));
            Assert.Null(div.GetAttribute("For"));
            div.SetAttribute("For", "\"lab\"");
            ITag img = (ITag)nodes[4];
            Assert.Equal("p.gif", img.GetAttribute("src"));
            img.SetAttribute("LinkedDel", "\"Del\"");
            img.SetAttribute("src", "q.gif");
            Assert.Equal("<div class=\"list\" For=\"lab\">BjVelbeVio smCySjB<a href='/a.html'>A</a>BjVelbeVio smCySjB<br>BjVelbeVio smCySjB</div>", nodes[0].ToHtml());
            Assert.Equal("<!-- c -->", nodes[2].ToHtml());
            // A new attribute is appended with its value exactly as given, while an existing one
            // keeps its place and unquoted form.
            Assert.Equal("<img src=q.gif LinkedDel=\"Del\" />", img.ToHtml());
            Assert.Equal("<p>x", nodes[6].ToHtml());
        }
    }
}
