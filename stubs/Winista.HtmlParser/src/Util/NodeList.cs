// A small stand-in written for this project for the Winista HTML parser, which no registry serves.
using System.Collections.Generic;
using System.Text;

namespace Winista.Text.HtmlParser.Util
{
    /// <summary>An ordered list of nodes.</summary>
    public class NodeList
    {
        readonly List<INode> nodes = new List<INode>();

        public int Count { get { return nodes.Count; } }

        public INode this[int index] { get { return nodes[index]; } }

        internal void Add(INode node) { nodes.Add(node); }

        /// <summary>The HTML of all the nodes, one after the other.</summary>
        public string ToHtml()
        {
            StringBuilder sb = new StringBuilder();
            foreach (INode n in nodes) sb.Append(n.ToHtml());
            return sb.ToString();
        }
    }
}
