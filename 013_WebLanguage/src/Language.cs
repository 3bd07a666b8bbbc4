/*
 * Translates a key into text for the configured language, read from an XML file whose child
 * elements carry key and value attributes. The parsed dictionary is passed to a cache object under
 * "SystemLanguage" with a long duration, and later calls take it from there instead of reparsing.
 * Keys with no entry come back unchanged.
 */
using System.Collections.Generic;
using System.Xml;

namespace Web.Language
{
    public class Language
    {
        public static string getKeyValue(string key)
        {
            Base.Cache.Cache mycache = new Base.Cache.Cache();
            Dictionary<string, string> _dic =
                new Dictionary<string, string>();
            object _cache = mycache.GetObject("SystemLanguage", null, 0);
            if (_cache == null)
            {
                string _currentLanguage = Base.Fun.fun.getapp("lankey");
                if (string.IsNullOrEmpty(_currentLanguage))
                {
                    // Language code used when the "lankey" setting is missing or empty, giving a
                    // path such as language/cn.xml.
                    _currentLanguage = "cn";
                }
                string _path = Base.Fun.Management.RealDirectory() + "language/" + _currentLanguage + ".xml";
                // When the file is absent the empty dictionary is still cached, so every lookup
                // returns its key.
                if (Base.IO.File.isexist(_path))
                {
                    XmlDocument _xmlDoc = new XmlDocument();
                    // With no resolver, external resources referenced by the file are not fetched.
                    _xmlDoc.XmlResolver = null;
                    _xmlDoc.Load(_path);
                    XmlElement _xmlEle = _xmlDoc.DocumentElement;
                    foreach (XmlNode _xnode in _xmlEle.ChildNodes)
                    {
                        // Nodes such as comments or text have no attribute collection.
                        if (_xnode.Attributes == null)
                        {
                            continue;
                        }
                        XmlAttribute _xatt_key = _xnode.Attributes["key"];
                        if (_xatt_key != null)
                        {
                            if (!string.IsNullOrEmpty(_xatt_key.Value))
                            {
                                XmlAttribute _xatt_value = _xnode.Attributes["value"];
                                if (_xatt_value != null && !string.IsNullOrEmpty(_xatt_value.Value))
                                {
                                    // The first entry wins: if two elements share key "ok" with
                                    // values "Yes" then "OK", lookups give "Yes" and the key is
                                    // reported to the error log.
                                    if (_dic.ContainsKey(_xatt_key.Value))
                                    {
                                        Base.Error.Error.WriteError(_xatt_key.Value);
                                    }
                                    else
                                    {
                                        _dic.Add(_xatt_key.Value, _xatt_value.Value);
                                    }
                                }
                            }
                        }
                    }

                    _xmlDoc = null;
                }
                mycache.GetObject("SystemLanguage", _dic, 900000000);
            }
            else
            {
                _dic = _cache as Dictionary<string, string>;
            }
            // Fallback to the key itself when no translation exists.
            string _value = key;
            if (_dic.ContainsKey(key))
            {
                _value = _dic[key];
            }
            return _value;
        }
    }
}
