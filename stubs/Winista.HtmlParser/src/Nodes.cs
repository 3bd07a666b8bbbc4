// A small stand-in written for this project for the Winista HTML parser, which no registry serves.
using System;
using System.Collections.Generic;
using System.Text;

namespace Winista.Text.HtmlParser
{
    /// <summary>A node of the parsed page: a tag, a text run or a comment.</summary>
    public interface INode
    {
        /// <summary>The HTML of the node, its children and its end tag.</summary>
        string ToHtml();
    }

    /// <summary>A start or end tag.</summary>
    public interface ITag : INode
    {
        /// <summary>The tag name in upper case, without "/" for end tags.</summary>
        string TagName { get; }
        bool IsEndTag();
        /// <summary>The attribute value (name compared ignoring case), "" for an attribute without value, null if absent.</summary>
        string GetAttribute(string name);
        /// <summary>Sets the value; a value wrapped in quotes gives those quotes. A new attribute goes at the end, before a closing "/".</summary>
        void SetAttribute(string name, string value);
    }

    /// <summary>Chooses nodes for Parser.Parse.</summary>
    public interface INodeFilter
    {
        bool Accept(INode node);
    }

    internal class TextNode : INode
    {
        internal string Text;
        internal bool IsRemark;
        internal TextNode(string text, bool isRemark) { Text = text; IsRemark = isRemark; }
        public string ToHtml() { return Text; }
    }

    internal class TagAttribute
    {
        internal string Space, Name, Eq, Value;
        internal char Quote;
        internal void Render(StringBuilder sb)
        {
            sb.Append(Space).Append(Name);
            if (Eq == null) return;
            sb.Append(Eq);
            if (Quote != '\0') sb.Append(Quote).Append(Value).Append(Quote); else sb.Append(Value);
        }
    }

    internal class TagNode : ITag
    {
        internal string RawName;
        internal bool EndTag, SelfClosing, Closed;
        internal string SlashSpace = "", Tail = "";
        internal List<TagAttribute> Attributes = new List<TagAttribute>();
        internal List<INode> Children = new List<INode>();
        internal TagNode End;

        public string TagName { get { return RawName.ToUpperInvariant(); } }
        public bool IsEndTag() { return EndTag; }

        TagAttribute Find(string name)
        {
            foreach (TagAttribute a in Attributes)
                if (string.Equals(a.Name, name, StringComparison.OrdinalIgnoreCase)) return a;
            return null;
        }

        public string GetAttribute(string name)
        {
            TagAttribute a = Find(name);
            return a == null ? null : (a.Value ?? "");
        }

        public void SetAttribute(string name, string value)
        {
            value = value ?? "";
            TagAttribute a = Find(name);
            if (a == null)
            {
                a = new TagAttribute { Space = " ", Name = name, Quote = '"' };
                Attributes.Add(a);
            }
            else if (a.Eq == null) a.Quote = '"';
            a.Eq = a.Eq ?? "=";
            if (value.Length >= 2 && (value[0] == '"' || value[0] == '\'') && value[value.Length - 1] == value[0])
            {
                a.Quote = value[0];
                value = value.Substring(1, value.Length - 2);
            }
            a.Value = value;
        }

        internal string StartHtml()
        {
            StringBuilder sb = new StringBuilder("<");
            if (EndTag) sb.Append('/');
            sb.Append(RawName);
            foreach (TagAttribute a in Attributes) a.Render(sb);
            if (SelfClosing) sb.Append(SlashSpace).Append('/');
            sb.Append(Tail);
            if (Closed) sb.Append('>');
            return sb.ToString();
        }

        public string ToHtml()
        {
            StringBuilder sb = new StringBuilder(StartHtml());
            foreach (INode n in Children) sb.Append(n.ToHtml());
            if (End != null) sb.Append(End.StartHtml());
            return sb.ToString();
        }
    }
}
