/*
 * Edits an XML configuration file in memory with XmlDocument and writes it to disk only when
 * saveConfigDoc is called. The constructor loads the file, or starts from an empty <configuration>
 * root when the file does not exist, so a later save creates it. The appSettings methods wrap the
 * general selector-based ones. modifyElement finds or creates an element by a key attribute and
 * sets its attributes. removeElement deletes elements whose attributes all match. GetValue reports
 * a found attribute through the Message field rather than through its return value.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Base.Xml
{
    /// <summary>
    /// 配置文件（web.config、*.exe.config）修改类，改完调用 saveConfigDoc 保存
    /// </summary>
    public class Config
    {
        private XmlDocument doc = new XmlDocument();
        private string _FilePath;

        /// <summary>
        /// ConfigType 为 0：当前程序自己的配置文件（网站为 web.config）
        /// </summary>
        public Config(int ConfigType)
            : this(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile)
        {
        }

        /// <summary>
        /// The path is kept for saveConfigDoc even when the file does not exist yet.
        /// </summary>
        public Config(string FilePath)
        {
            _FilePath = FilePath;
            // Keeping whitespace lets a save keep the file's own indentation and line breaks
            // instead of reformatting them.
            doc.PreserveWhitespace = true;
            // With no resolver, external DTDs or entities referenced by the file are not fetched
            // while it loads.
            doc.XmlResolver = null;
            if (System.IO.File.Exists(FilePath))
            {
                doc.Load(FilePath);
            }
            else
            {
                doc.LoadXml("<?xml version=\"1.0\"?>\r\n<configuration>\r\n</configuration>");
            }
        }

        /// <summary>
        /// Returns the appSettings element and creates it when it is absent. The new element
        /// reaches disk only if the caller later saves.
        /// </summary>
        private XmlElement AppSettings()
        {
            XmlElement node = doc.SelectSingleNode("/configuration/appSettings") as XmlElement;
            if (node == null)
            {
                node = doc.CreateElement("appSettings");
                // PrependChild places the new appSettings before any other section under
                // <configuration>.
                doc.DocumentElement.PrependChild(node);
            }
            return node;
        }

        /// <summary>
        /// 修改 appSettings 中 key 的值，没有时添加
        /// </summary>
        public void modifyElement(string key, string value)
        {
            Dictionary<string, string> list = new Dictionary<string, string>();
            list.Add("key", key);
            list.Add("value", value);
            // Elements are matched on the key attribute, so an existing <add key=...> is updated
            // in place and a missing one is appended. Setting key again from the dictionary writes
            // the same value.
            SetElement(AppSettings(), "add", "key", key, list);
        }

        /// <summary>
        /// 删除 appSettings 中的 key
        /// </summary>
        public void removeElement(string key)
        {
            Dictionary<string, string> list = new Dictionary<string, string>();
            list.Add("key", key);
            // Every add element with that key is removed, including duplicates.
            removeElement("/configuration/appSettings", "add", list);
        }

        /// <summary>
        /// 在 selector（XPath）选中的每个节点下，找 AttributeName=AttributeValue 的 ElementName 元素，
        /// 没有时添加，再把 AttributeList 中的属性写入
        /// </summary>
        public void modifyElement(string selector, string ElementName, string AttributeName, string AttributeValue, Dictionary<string, string> AttributeList)
        {
            // Each node the XPath selects gets its own match or new element. A selector that
            // selects nothing changes nothing, and the cast requires each selected node to be an
            // element.
            foreach (XmlNode parent in doc.SelectNodes(selector))
            {
                SetElement((XmlElement)parent, ElementName, AttributeName, AttributeValue, AttributeList);
            }
        }

        private void SetElement(XmlElement parent, string ElementName, string AttributeName, string AttributeValue, Dictionary<string, string> AttributeList)
        {
            XmlElement element = null;
            foreach (XmlNode n in parent.ChildNodes)
            {
                // Only the first matching child is updated, and later duplicates are left as they
                // are. GetAttribute returns "" for a missing attribute, so an AttributeValue of ""
                // matches elements that lack the attribute.
                if (n.NodeType == XmlNodeType.Element && n.Name == ElementName && ((XmlElement)n).GetAttribute(AttributeName) == AttributeValue)
                {
                    element = (XmlElement)n;
                    break;
                }
            }
            if (element == null)
            {
                element = doc.CreateElement(ElementName);
                parent.AppendChild(element);
            }
            // The match attribute is set first, so a newly created element carries it even when
            // AttributeList leaves it out.
            element.SetAttribute(AttributeName, AttributeValue);
            if (AttributeList != null)
            {
                foreach (KeyValuePair<string, string> kv in AttributeList)
                {
                    element.SetAttribute(kv.Key, kv.Value);
                }
            }
        }

        /// <summary>
        /// 删除 selector 选中节点下属性与 AttributeList 全部相同的 ElementName 元素，AttributeList 为空时删除全部 ElementName 元素
        /// </summary>
        public void removeElement(string selector, string ElementName, Dictionary<string, string> AttributeList)
        {
            foreach (XmlNode parent in doc.SelectNodes(selector))
            {
                // Matches are collected first and removed afterwards, because removing children
                // inside the foreach would change the live ChildNodes list being enumerated.
                List<XmlNode> del = new List<XmlNode>();
                foreach (XmlNode n in parent.ChildNodes)
                {
                    if (n.NodeType != XmlNodeType.Element || n.Name != ElementName)
                    {
                        continue;
                    }
                    bool same = true;
                    // A null list leaves same true, so every ElementName child is deleted; an
                    // empty dictionary does the same.
                    if (AttributeList != null)
                    {
                        foreach (KeyValuePair<string, string> kv in AttributeList)
                        {
                            if (((XmlElement)n).GetAttribute(kv.Key) != kv.Value)
                            {
                                same = false;
                                break;
                            }
                        }
                    }
                    if (same)
                    {
                        del.Add(n);
                    }
                }
                foreach (XmlNode n in del)
                {
                    parent.RemoveChild(n);
                }
            }
        }

        /// <summary>
        /// GetValue 读到的值
        /// </summary>
        public string Message = "";

        /// <summary>
        /// 读取 appSettings 中 key 的值到 Message，有此 key 时返回 true
        /// </summary>
        public bool GetValue(string key)
        {
            return GetValue("/configuration/appSettings", "add", "key", key, "value");
        }

        /// <summary>
        /// 在 selector 选中的节点下找 AttributeName=AttributeValue 的 ElementName 元素，找到时返回 true，
        /// 并把它的 ValueAttribute 属性值读到 Message
        /// </summary>
        public bool GetValue(string selector, string ElementName, string AttributeName, string AttributeValue, string ValueAttribute)
        {
            // Message is cleared first, so a failed lookup leaves it empty instead of holding the
            // previous result.
            Message = "";
            foreach (XmlNode parent in doc.SelectNodes(selector))
            {
                foreach (XmlNode n in parent.ChildNodes)
                {
                    if (n.NodeType == XmlNodeType.Element && n.Name == ElementName && ((XmlElement)n).GetAttribute(AttributeName) == AttributeValue)
                    {
                        // A found element that lacks ValueAttribute still returns true, with
                        // Message set to "".
                        Message = ((XmlElement)n).GetAttribute(ValueAttribute);
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 保存配置文件
        /// </summary>
        public void saveConfigDoc()
        {
            // Writes to the path given at construction and overwrites what is there.
            doc.Save(_FilePath);
        }
    }
}
