/*
 * Wraps one XmlDocument, loaded from a file path or from an XML string, and answers XPath queries
 * on it. A missing node gives "" or 0 instead of an exception. Each public reader resolves the
 * path with Nodes, picks the i-th match with Node, and can pick the j-th named child with Child.
 * Text or Attribute then turns the node into a string. If loading fails the document stays empty
 * and every lookup finds nothing. Save writes back only when a file path was given. It returns the
 * XML text, without the <root> wrapper if the constructor added one.
 */
using System;
using System.Xml;

namespace Base.Xml
{
    /// <summary>
    /// XML 读写辅助类。
    /// 从文件（FilePath）或字符串（Content）载入；字符串不是单一根节点时（如 "&lt;a/&gt;&lt;b/&gt;"）包在 &lt;root&gt; 里载入。
    /// 路径为 XPath：以 / 开头的按文档查找，其余先相对根节点查找，找不到再相对文档查找，
    /// 所以 "velbevio" 既能找到根节点 &lt;velbevio&gt;，也能找到 &lt;root&gt; 下的 &lt;velbevio&gt;。
    /// 找不到节点时取值返回 ""，数量返回 0。
    /// </summary>
    public class XmlHelper : IDisposable
    {
        private XmlDocument doc = new XmlDocument();
        private string _FilePath = "";
        /// <summary>
        /// Set only when the string content had to be wrapped in &lt;root&gt; to load. Save then
        /// returns just the inner XML.
        /// </summary>
        private bool _Wrapped = false;

        public XmlHelper(string FilePath, string Content)
        {
            doc.XmlResolver = null;
            // A non-empty path takes precedence, and Content is ignored whenever a path is given.
            _FilePath = FilePath ?? "";
            try
            {
                if (_FilePath.Length > 0)
                {
                    doc.Load(_FilePath);
                }
                else if (!string.IsNullOrEmpty(Content))
                {
                    try
                    {
                        doc.LoadXml(Content);
                    }
                    catch (XmlException)
                    {
                        // A fresh document is used for the wrapped retry. For example, "<a/><b/>"
                        // fails because it has two roots, and loads as <root><a/><b/></root>.
                        doc = new XmlDocument();
                        doc.XmlResolver = null;
                        doc.LoadXml("<root>" + Content + "</root>");
                        _Wrapped = true;
                    }
                }
            }
            catch (XmlException)
            {
                // If the wrapped retry also fails, or the file is not well-formed, the helper
                // falls back to an empty document and clears _Wrapped.
                doc = new XmlDocument();
                _Wrapped = false;
            }
            catch (System.IO.IOException)
            {
                // A missing or unreadable file also leaves an empty document instead of throwing.
                // Exception types other than these two still propagate.
                doc = new XmlDocument();
            }
        }

        private XmlNodeList Nodes(string path)
        {
            if (doc.DocumentElement == null)
            {
                // This XPath can never match, so callers get an empty XmlNodeList with Count 0
                // instead of null.
                return doc.SelectNodes("/*[false()]");
            }
            if (path.StartsWith("/"))
            {
                return doc.SelectNodes(path);
            }
            // Relative paths are tried from the root element first. For
            // <velbevio><item/></velbevio>, "item" finds the child. Only when nothing matches is
            // the path tried from the document, where "velbevio" matches the root itself.
            XmlNodeList list = doc.DocumentElement.SelectNodes(path);
            if (list.Count == 0)
            {
                list = doc.SelectNodes(path);
            }
            return list;
        }

        private XmlNode Node(string path, int i)
        {
            XmlNodeList list = Nodes(path);
            // An index that is negative or past the end gives null, which Text and Attribute turn
            // into "".
            return i >= 0 && i < list.Count ? list[i] : null;
        }

        /// <summary>
        /// 节点下第 j 个名为 ChildName 的子节点
        /// </summary>
        private static XmlNode Child(XmlNode node, string ChildName, int j)
        {
            if (node == null)
            {
                return null;
            }
            // ChildName is an XPath relative to node, so it can also name a deeper path.
            XmlNodeList list = node.SelectNodes(ChildName);
            return j >= 0 && j < list.Count ? list[j] : null;
        }

        private static string Text(XmlNode node)
        {
            // InnerText joins the text of all descendants, not just the node's own text.
            return node == null ? "" : node.InnerText;
        }

        private static string Attribute(XmlNode node, string AttributeName)
        {
            if (node == null || node.Attributes == null || node.Attributes[AttributeName] == null)
            {
                return "";
            }
            return node.Attributes[AttributeName].Value;
        }

        /// <summary>
        /// 第一个匹配节点的文本
        /// </summary>
        public string GetValue(string path)
        {
            return Text(Node(path, 0));
        }

        /// <summary>
        /// 第 i 个匹配节点的文本
        /// </summary>
        public string GetValue(string path, int i)
        {
            return Text(Node(path, i));
        }

        /// <summary>
        /// 第 i 个匹配节点下第一个 ChildName 子节点的文本
        /// </summary>
        public string GetValue(string path, int i, string ChildName)
        {
            return Text(Child(Node(path, i), ChildName, 0));
        }

        /// <summary>
        /// 第 i 个匹配节点下第 j 个 ChildName 子节点的文本
        /// </summary>
        public string GetValue(string path, int i, string ChildName, int j)
        {
            return Text(Child(Node(path, i), ChildName, j));
        }

        /// <summary>
        /// 第一个匹配节点的属性值
        /// </summary>
        public string GetAttributeValue(string path, string AttributeName)
        {
            return Attribute(Node(path, 0), AttributeName);
        }

        /// <summary>
        /// 第 i 个匹配节点的属性值
        /// </summary>
        public string GetAttributeValue(string path, int i, string AttributeName)
        {
            return Attribute(Node(path, i), AttributeName);
        }

        /// <summary>
        /// 第 i 个匹配节点下第 j 个 ChildName 子节点的属性值
        /// </summary>
        public string GetAttributeValue(string path, int i, string ChildName, int j, string AttributeName)
        {
            return Attribute(Child(Node(path, i), ChildName, j), AttributeName);
        }

        /// <summary>
        /// 第一个匹配节点的子元素个数
        /// </summary>
        public int GetNodeLength(string path)
        {
            XmlNode node = Node(path, 0);
            if (node == null)
            {
                return 0;
            }
            int n = 0;
            // Only element children are counted; text, comment and whitespace nodes are skipped.
            foreach (XmlNode c in node.ChildNodes)
            {
                if (c.NodeType == XmlNodeType.Element)
                {
                    n++;
                }
            }
            return n;
        }

        /// <summary>
        /// 匹配节点的个数
        /// </summary>
        public int GetNodeListLength(string path)
        {
            return Nodes(path).Count;
        }

        /// <summary>
        /// 匹配的节点列表
        /// </summary>
        public XmlNodeList GetNodeList(string path)
        {
            return Nodes(path);
        }

        /// <summary>
        /// 设置第一个匹配节点的文本
        /// </summary>
        public void SetValue(string path, string value)
        {
            // A path that matches nothing is ignored, and no node is created.
            XmlNode node = Node(path, 0);
            if (node != null)
            {
                // Assigning InnerText replaces any child elements with a single text node.
                node.InnerText = value;
            }
        }

        /// <summary>
        /// 设置第一个匹配节点的属性，属性不存在时添加
        /// </summary>
        public void SetAttributeValue(string path, string AttributeName, string value)
        {
            XmlElement node = Node(path, 0) as XmlElement;
            if (node != null)
            {
                node.SetAttribute(AttributeName, value);
            }
        }

        /// <summary>
        /// 返回当前 XML 文本（包过 &lt;root&gt; 的返回其内部）；从文件载入的同时保存回文件
        /// </summary>
        public string Save()
        {
            if (doc.DocumentElement == null)
            {
                return "";
            }
            if (_FilePath.Length > 0)
            {
                // The file is overwritten before the text is returned, so each Save on a
                // file-loaded helper writes to disk.
                doc.Save(_FilePath);
            }
            return _Wrapped ? doc.DocumentElement.InnerXml : doc.OuterXml;
        }

        public void Dispose()
        {
            // Only an empty document is swapped in, so later calls behave as if loading had
            // failed, and nothing is saved.
            doc = new XmlDocument();
            _Wrapped = false;
        }
    }
}
