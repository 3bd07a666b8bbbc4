// A small stand-in written for this project for the Winista HTML parser, which no registry serves.
using System;
using System.Collections.Generic;
using Winista.Text.HtmlParser.Lex;
using Winista.Text.HtmlParser.Util;

namespace Winista.Text.HtmlParser
{
    /// <summary>Builds the node tree from a lexer: a start tag holds what follows it up to its end tag.</summary>
    public class Parser
    {
        static readonly string[] Void = { "AREA", "BASE", "BR", "COL", "EMBED", "HR", "IMG", "INPUT", "LINK", "META", "PARAM", "SOURCE", "TRACK", "WBR" };
        static readonly string[] Block = { "P", "DIV", "UL", "OL", "DL", "TABLE", "H1", "H2", "H3", "H4", "H5", "H6", "PRE", "BLOCKQUOTE", "FORM", "HR", "ADDRESS", "FIELDSET", "SECTION", "ARTICLE", "HEADER", "FOOTER", "NAV", "ASIDE" };
        readonly Lexer lexer;

        public Parser(Lexer lexer)
        {
            this.lexer = lexer;
        }

        /// <summary>With no filter, the top-level nodes; otherwise every node of the tree, in document order, that the filter accepts.</summary>
        public NodeList Parse(INodeFilter filter)
        {
            List<INode> top = new List<INode>();
            List<TagNode> open = new List<TagNode>();
            INode node;
            while ((node = lexer.NextNode()) != null)
            {
                TagNode tag = node as TagNode;
                if (tag != null && tag.EndTag)
                {
                    int i = open.Count - 1;
                    while (i >= 0 && open[i].TagName != tag.TagName) i--;
                    if (i >= 0)
                    {
                        open[i].End = tag;
                        open.RemoveRange(i, open.Count - i);
                        continue;
                    }
                }
                else if (tag != null)
                {
                    while (open.Count > 0 && ClosedBy(open[open.Count - 1].TagName, tag.TagName)) open.RemoveAt(open.Count - 1);
                }
                if (open.Count > 0) open[open.Count - 1].Children.Add(node);
                else top.Add(node);
                if (tag != null && !tag.EndTag && !tag.SelfClosing && tag.RawName.Length > 0 && char.IsLetter(tag.RawName[0]) && Array.IndexOf(Void, tag.TagName) < 0)
                    open.Add(tag);
            }
            NodeList list = new NodeList();
            foreach (INode n in top) Collect(n, filter, list);
            return list;
        }

        static void Collect(INode node, INodeFilter filter, NodeList list)
        {
            if (filter == null || filter.Accept(node)) list.Add(node);
            TagNode tag = node as TagNode;
            if (filter != null && tag != null)
                foreach (INode child in tag.Children) Collect(child, filter, list);
        }

        /// <summary>An open element that ends without its end tag when the next tag starts.</summary>
        static bool ClosedBy(string open, string next)
        {
            switch (open)
            {
                case "P": return Array.IndexOf(Block, next) >= 0;
                case "LI": return next == "LI";
                case "DT": case "DD": return next == "DT" || next == "DD";
                case "TD": case "TH": return next == "TD" || next == "TH" || next == "TR";
                case "TR": case "OPTION": return next == open;
                default: return false;
            }
        }
    }
}
