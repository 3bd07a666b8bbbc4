/*
 * Parses one CMS label, held as an XML string, into the typed model on an HtmlLabel, and provides
 * helpers for scanning raw label text and for repeated URL encoding. XmlToModelType opens an
 * XmlTextReader on the string, reads the root element and takes its lower-cased type attribute.
 * LabelContentToModel switches on that type and hands the same reader, still on the root element,
 * to one XmlToModel_* parser. Each parser reads the root's attributes before any child or text
 * node, because XmlToModelNodeValue and the item loops move the reader away from the root. The
 * dictionary passed into LabelContentToModel records the latest varvalue label index for each
 * variable name, and GetHtmlArray_IsVar reads that record.
 */
using System;
using System.Text;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Xml;
using System.Collections.Generic;
using Base.Fun;

namespace CmsHtml
{
    public partial class Html : Page,IDisposable
    {
        /// <summary>
        /// 解析标签XML到标签内容模型中
        /// </summary>
        /// <param name="str_Label">标签XML字符串</param>
        /// <param name="labelModel">标签Model</param>
        private void LabelContentToModel(string str_Label, ref HtmlLabel labelModel, ref Dictionary<string, int> MaxVarValueNum)
        {
            string Type = "";
            // The reader comes back positioned on the root element, so every parser below can read
            // the label's attributes with GetAttribute straight away.
            XmlTextReader xml = XmlToModelType(str_Label, ref Type);
            // LabelType is set even when the type matches no case below; such a label then gets no
            // model object from this method.
            labelModel.LabelType = Type;
            // Each case fills exactly one Model_* property; the others on labelModel are left as
            // they were.
            switch (Type)
            {

                case "template":
                    labelModel.Model_Template = XmlToModel_Template(xml);
                    break;

                case "sys":
                    labelModel.Model_Sys = XmlToModel_Sys(xml);
                    break;

                case "get":
                    labelModel.Model_Get = XmlToModel_Get(xml);
                    break;

                case "list":
                    labelModel.Model_List = XmlToModel_List(xml);
                    break;

                case "navigate":
                    labelModel.Model_Navigate = XmlToModel_Navigate(xml);
                    break;

                case "seo":
                    labelModel.Model_Seo = XmlToModel_Seo(xml);
                    break;

                case "basictem":
                    labelModel.Model_BasicTem = XmlToModel_BasicTem(xml);
                    break;

                case "cookie":
                    labelModel.Model_Cookie = XmlToModel_Cookie(xml);
                    break;

                case "plus":
                    labelModel.Model_Plus = XmlToModel_Plus(xml);
                    break;

                case "form":
                    labelModel.Model_Form=XmlToModel_Form(xml);
                    break;

                case "count":
                    labelModel.Model_Count = XmlToModel_Count(xml);
                    break;

                case "factor_if":
                    labelModel.Model_If = XmlToModel_Factor_If(xml);
                    break;

                case "factor_for":
                    labelModel.Model_For = XmlToModel_Factor_For(xml);
                    break;

                case "factor_or":
                    labelModel.Model_Or = XmlToModel_Factor_Or(xml);
                    break;

                case "varvalue":
                    labelModel.Model_VarValue = XmlToModel_VarValue(xml);
                    // MaxVarValueNum maps a variable name to the LabelIndex of the varvalue label
                    // seen most recently. For example, varvalue labels named "title" at indexes 3
                    // and then 7 leave "title" mapped to 7.
                    if (!MaxVarValueNum.ContainsKey(labelModel.Model_VarValue.Name))
                    {
                        MaxVarValueNum.Add(labelModel.Model_VarValue.Name, labelModel.LabelIndex);
                    }
                    else
                    {
                        //重复则替换旧的
                        MaxVarValueNum[labelModel.Model_VarValue.Name] = labelModel.LabelIndex;
                    }
                    break;

                case "var":
                    labelModel.Model_Var = XmlToModel_Var(xml);
                    break;

                case "temsys":
                    labelModel.Model_TemSys = XmlToModel_TemSys(xml);
                    break;

                case "nav":
                    labelModel.Model_Nav = XmlToModel_Nav(xml);
                    break;

                case "pagelist":
                    labelModel.Model_PageList = XmlToModel_PageList(xml);
                    break;

                case "user_login":
                    labelModel.Model_Login = XmlToModel_UserLogin(xml);
                    break;

                case "sys_gotourl":
                    labelModel.Model_GoToUrl = XmlToModel_SysGoToUrl(xml);
                    break;

                case "word":
                    labelModel.Model_Word = XmlToModel_Word(xml);
                    break;
            }
            // The reader is closed here, after the parser has finished with it, because every
            // XmlToModel_* method reads from the reader without closing it.
            xml.Close();
            xml = null;
        }

        /// <summary>
        /// 得到变量最大下标值
        /// </summary>
        /// <param name="MaxVarValueNum"></param>
        /// <param name="LabelNum"></param>
        /// <param name="str"></param>
        /// <returns></returns>
        private bool GetHtmlArray_IsVar(Dictionary<string, int> MaxVarValueNum, int LabelNum, string str)
        {
            // Returns true when str refers to a variable whose last varvalue label comes after
            // LabelNum, so its value is not final at that point.
            bool IsVar = false;
            //循环判断是否有VarValue值在使用这个Label
            foreach (string st in MaxVarValueNum.Keys)
            {
                // Only variables whose recorded varvalue index is strictly greater than LabelNum
                // count. With {"title": 5}, LabelNum 3 passes this test and LabelNum 5 does not.
                if (MaxVarValueNum[st] > LabelNum)
                {
                    // && binds tighter than ||, so this is two tests: the raw XML form with
                    // type="Var" and name="title", or the URL-encoded form, where a quote appears
                    // as %22 and so leaves "22Var%" and "22title%" in the text.
                    if (str.Contains(" type=\"Var\"") && str.Contains("name=\"" + st + "\"") || str.Contains("22Var%") && str.Contains("22" + st + "%"))
                    {
                        IsVar = true;
                        break;
                    }
                }
            }
            return IsVar;
        }

        /// <summary>
        /// 判断Label是否存在于列表
        /// </summary>
        /// <param name="TypeList"></param>
        /// <param name="LabelString"></param>
        /// <returns></returns>
        private bool GetHtmlArray_IsTypeExist(string[] TypeList, string LabelString)
        {
            bool IsType = false;
            // A null TypeList matches every label; an empty array matches none, because the loop
            // never runs.
            if (TypeList != null)
            {
                foreach (string st in TypeList)
                {
                    // Looks for a type attribute anywhere in the label string, ignoring case, so a
                    // nested label's type also counts as a match.
                    if (LabelString.IndexOf(" type=\"" + st + "\"", StringComparison.OrdinalIgnoreCase) != -1)
                    {
                        IsType = true;
                        break;
                    }
                }
            }
            else
            {//为Null则所有
                IsType = true;
            }
            return IsType;
        }

        /// <summary>
        /// 判断Label是否为第一个存在
        /// </summary>
        /// <param name="TypeList"></param>
        /// <param name="LabelString"></param>
        /// <returns></returns>
        private bool GetHtmlArray_IsType(string[] TypeList, string LabelString)
        {
            bool IsType = false;
            if (TypeList != null)
            {
                foreach (string st in TypeList)
                {
                    // Unlike GetHtmlArray_IsTypeExist, this only matches when the first ` type="`
                    // in the string is one of the listed types, which is normally the outer
                    // label's own type. If the string has no ` type="` at all, both searches
                    // return -1 and the method returns true.
                    if (LabelString.IndexOf(" type=\"") == LabelString.IndexOf(" type=\"" + st + "\"", StringComparison.OrdinalIgnoreCase))
                    {//是第一个出现
                        IsType = true;
                        break;
                    }
                }
            }
            else
            {//为Null则所有
                IsType = true;
            }
            return IsType;
        }

        /// <summary>
        /// 标签替换
        /// </summary>
        /// <param name="Source"></param>
        /// <param name="ReplaceStr"></param>
        /// <param name="ReplaceValue"></param>
        /// <returns></returns>
        private string TextReplace(string Source, string ReplaceStr, string ReplaceValue)
        {
            // The shorter overload passes -1 as ReplaceNum to the four-argument form.
            return TextReplace(Source, ReplaceStr, ReplaceValue, -1);
        }

        /// <summary>
        /// 标签替换
        /// </summary>
        /// <param name="Source"></param>
        /// <param name="ReplaceStr"></param>
        /// <param name="ReplaceValue"></param>
        /// <param name="ReplaceNum"></param>
        /// <returns></returns>
        private string TextReplace(string Source, string ReplaceStr, string ReplaceValue, int ReplaceNum)
        {
            // The replacement itself is done by fun.Replace with the same four arguments.
            return fun.Replace(Source, ReplaceStr, ReplaceValue, ReplaceNum);
        }

        #region XML解析到Model

        /// <summary>
        /// XML解析到Model 类型.
        /// </summary>
        /// <param name="Xml">要解析的XML.</param>
        /// <returns>XmlTextReader</returns>
        private static XmlTextReader XmlToModelType(string Xml)
        {
            string Type = "";
            return XmlToModelType(Xml, ref Type);
        }

        /// <summary>
        /// Type is reset to "" first, so a string whose first node is not an element yields an
        /// empty type and matches no parser in LabelContentToModel.
        /// </summary>
        private static XmlTextReader XmlToModelType(string Xml, ref string Type)
        {
            Type = "";
            XmlTextReader TextReader = new XmlTextReader(new StringReader(Xml));
            // Whitespace nodes are skipped, so the Read that follows an element lands directly on
            // its text or on the next tag, which XmlToModelNodeValue depends on.
            TextReader.WhitespaceHandling = WhitespaceHandling.None;
            // With no resolver, external resources referenced by the label XML are not fetched.
            TextReader.XmlResolver = null;
            if (TextReader.Read() && TextReader.NodeType == XmlNodeType.Element)
            {
                // The type is lower-cased, so label types compare without regard to case in the
                // switch.
                Type = TextReader.GetAttribute("type").ToLower();
            }
            return TextReader;
        }

        /// <summary>
        /// XML解析到Model XElment.
        /// </summary>
        /// <param name="xml">要解析的XML.</param>
        /// <returns>CmsHtml.Model.Template.Template</returns>
        private CmsHtml.Model.Template.Template XmlToModel_Template(XmlTextReader xml)
        {
            // Object initializers run in order, so the three attributes are read before Name moves
            // the reader onto the element's text.
            return new CmsHtml.Model.Template.Template
            {
                ID = XmlToModelAttribute(xml, "id"),
                Parameter = XmlToModelAttribute(xml, "parameter"),
                TemID = XmlToModelAttribute(xml, "temid"),
                Name = XmlToModelNodeValue(xml)
            };
        }

        /// <summary>
        /// Builds the form model from four root attributes; no child nodes are read.
        /// </summary>
        private CmsHtml.Model.Form.Form XmlToModel_Form(XmlTextReader xml)
        {
            return new CmsHtml.Model.Form.Form
            {
                Name = XmlToModelAttribute(xml, "name"),
                Path = XmlToModelAttribute(xml, "path"),
                FormType = XmlToModelAttribute(xml, "formtype"),
                Language = XmlToModelAttribute(xml, "language")
            };
        }
      
        /// <summary>
        /// 字符串
        /// </summary>
        /// <param name="xml">要解析的XML</param>
        /// <returns></returns>
        private CmsHtml.Model.Word.Word XmlToModel_Word(XmlTextReader xml)
        {
            CmsHtml.Model.Word.Word word = new CmsHtml.Model.Word.Word();
            word.Name = XmlToModelAttribute(xml, "name");
            // A word with no name comes back with only Name set, as an empty string; the style
            // attributes are read only when a name exists.
            if (string.IsNullOrEmpty(word.Name))
            {
                return word;
            }
            else
            {
                word.Style= XmlToModelAttribute(xml, "style");
                word.FontPic = XmlToModelAttribute(xml, "fontpic");
                word.Special = XmlToModelAttribute(xml, "special");
            }
            return word;
        }

        /// <summary>
        /// XML解析到导航CmsHtml.Model.Label.Nav.
        /// </summary>
        /// <param name="xml">要解析的XML.</param>
        /// <returns>CmsHtml.Model.Label.Nav</returns>
        private CmsHtml.Model.Label.Nav XmlToModel_Nav(XmlTextReader xml)
        {
            CmsHtml.Model.Label.Nav Nav = new CmsHtml.Model.Label.Nav();
            Nav.Name = XmlToModelAttribute(xml, "name");
            // As in most parsers here, a label without a name returns early with the remaining
            // fields unset.
            if (string.IsNullOrEmpty(Nav.Name))
            {
                return Nav;
            }
            Nav.Depth = XmlToModelAttribute(xml, "depth");
            // The comparison is case-sensitive, so only the exact text "True" turns Current on.
            Nav.Current = XmlToModelAttribute(xml, "current").Equals("True");
            Nav.Link = XmlToModelAttribute(xml, "link");
            Nav.View = XmlToModelAttribute(xml, "view");
            Nav.Style = XmlToModelAttribute(xml, "style");
            Nav.AT = XmlToModelAttribute(xml, "at");
            // The vertical layout flag is taken from the style name rather than a separate
            // attribute; for example, a style of "menu_Vertical" sets IsVertical.
            Nav.IsVertical = Nav.Style.Contains("_Vertical");
            // The element's text is read last because XmlToModelNodeValue moves the reader off the
            // root, after which GetAttribute would no longer see the label's attributes.
            Nav.ParentID = HttpUtility.UrlDecode(XmlToModelNodeValue(xml));
            return Nav;
        }

        /// <summary>
        /// XML解析到模块系统导航CmsHtml.Model.Label.TemSys.
        /// </summary>
        /// <param name="xml">要解析的XML.</param>
        /// <returns>CmsHtml.Model.Label.TemSys</returns>
        private CmsHtml.Model.Label.TemSys XmlToModel_TemSys(XmlTextReader xml)
        {
            // Reads the root's settings first, then walks the child item elements, which hold
            // either a title or typed placeholder entries.
            CmsHtml.Model.Label.TemSys TemSys = new CmsHtml.Model.Label.TemSys();
            TemSys.Name = XmlToModelAttribute(xml, "name");
            if (string.IsNullOrEmpty(TemSys.Name))
            {
                return TemSys;
            }
            TemSys.At = XmlToModelAttribute(xml, "at");
            TemSys.GetWhere = XmlToModelAttribute(xml, "getwhere");
            TemSys.Order = XmlToModelAttribute(xml, "order");
            TemSys.GetOrder = XmlToModelAttribute(xml, "getorder");
            TemSys.Scope = XmlToModelAttribute(xml, "scope");
            TemSys.Page = XmlToModelAttribute(xml, "page");
            // Style and tem are stored URL-encoded in the label, so they are decoded here; the
            // other attributes are used as written.
            TemSys.Style = HttpUtility.UrlDecode(XmlToModelAttribute(xml, "style"));
            TemSys.Tem = HttpUtility.UrlDecode(XmlToModelAttribute(xml, "tem"));
            
            CmsHtml.Model.Label.TemSys_Item item = null;
            string LabelType = "";
            // The loop runs to the end of the document. Nodes are skipped unless their name is
            // item, ignoring case, so the root element and any text between items do not stop it.
            while (xml.Read())
            {
                if (string.Compare(xml.Name, "item", true) != 0) continue;
                if (xml.NodeType == XmlNodeType.Element)
                {//标签
                    // A non-empty type attribute on an item marks a reserved placeholder; an item
                    // without one holds the title.
                    LabelType = HttpUtility.UrlDecode(XmlToModelAttribute(xml, "type"));
                    if (LabelType.Length > 0)
                    {//类型属性存在则为预留标签
                        item = new CmsHtml.Model.Label.TemSys_Item();
                        item.Type = LabelType;
                        item.Word = HttpUtility.UrlDecode(XmlToModelAttribute(xml, "word"));
                        // For an item with content, XmlToModelNodeValue moves the reader onto the
                        // text node, so the item is added later when the matching end tag is read.
                        item.Value = xml.IsEmptyElement ? "" : HttpUtility.UrlDecode(XmlToModelNodeValue(xml));
                    }
                    else
                    {//类型属性不存在则为标题
                        // Title items never set the item variable, so nothing is added to the list
                        // for them; a later title item overwrites an earlier one.
                        TemSys.Title = xml.IsEmptyElement ? "" : HttpUtility.UrlDecode(XmlToModelNodeValue(xml));
                    }
                }

                // IsEnd is also true when an item like <item type="x"></item> has no text, because
                // XmlToModelNodeValue then stops on the end tag itself, and the item is added in
                // the same pass.
                bool IsEnd = (xml.NodeType == XmlNodeType.EndElement);

                // A self-closing item adds the item built just above, unless it had no type
                // and was a title. An item with content is added on its end tag.
                if ((xml.IsEmptyElement || IsEnd) && item != null)
                {
                    TemSys.Item.Add(item);
                    item = null;
                }
            }
            return TemSys;
        }

        /// <summary>
        /// XML解析到基本模块标签CmsHtml.Model.BasicTem.BasicTem.
        /// </summary>
        /// <param name="xml">要解析的XML.</param>
        /// <returns>CmsHtml.Model.BasicTem.BasicTem</returns>
        private CmsHtml.Model.BasicTem.BasicTem XmlToModel_BasicTem(XmlTextReader xml)
        {
            // Only the id attribute is taken; a basictem label carries no other data that this
            // parser reads.
            return new CmsHtml.Model.BasicTem.BasicTem
            {
                ID = XmlToModelAttribute(xml, "id"),
            };
        }

        /// <summary>
        /// XML解析到列表分页样式设定CmsHtml.Model.PageList.PageList.
        /// </summary>
        /// <param name="xml">要解析的XML.</param>
        /// <returns>CmsHtml.Model.PageList.PageList</returns>
        private CmsHtml.Model.PageList.PageList XmlToModel_PageList(XmlTextReader xml)
        {
            CmsHtml.Model.PageList.PageList model = new CmsHtml.Model.PageList.PageList();
            // The name is lower-cased before the emptiness check, so pagelist names compare
            // without regard to case later on.
            model.Name = XmlToModelAttribute(xml, "name").ToLower();
            if (string.IsNullOrEmpty(model.Name))
            {
                return model;
            }
            model.PageType = XmlToModelAttribute(xml, "pagetype");
            // XmlTextReader.GetAttribute matches names case-sensitively, so these two attributes
            // are found only when written exactly as LinkedDel and For.
            model.LinkedDel = XmlToModelAttribute(xml, "LinkedDel");
            model.For = XmlToModelAttribute(xml, "For");
            return model;
        }

        /// <summary>
        /// 模版变量（变量会具有特有的插入方式） Var
        /// </summary>
        /// <param name="xml">要解析的XML.</param>
        /// <returns>Var</returns>
        private CmsHtml.Model.Var.Var XmlToModel_Var(XmlTextReader xml)
        {
            // A Var label holds only a name plus optional formatting settings; its value comes
            // from varvalue labels.
            CmsHtml.Model.Var.Var model = new CmsHtml.Model.Var.Var();
            model.Name = HttpUtility.UrlDecode(XmlToModelAttribute(xml, "name"));
            if (string.IsNullOrEmpty(model.Name))
            {
                return model;
            }
            // The format attribute holds a whole URL-encoded word label. It is decoded and parsed
            // with its own reader so that XmlToModel_Word can read the name, style, fontpic and
            // special attributes of that inner element.
            string xm = xml.GetAttribute("format");
            if (!string.IsNullOrEmpty(xm))
            {
                
                model.Format = XmlToModel_Word(XmlToModelType(HttpUtility.UrlDecode(xm)));
            }
            // The style attribute is a packed string. Each of the four escaping settings is pulled
            // out of it by Regxp.RegExpValue under its key name.
            string xm_2 = xml.GetAttribute("style");
            if (!string.IsNullOrEmpty(xm_2))
            {
                model.htmlFormat = new Model.HtmlFormat();
                model.htmlFormat.JsFat = Regxp.RegExpValue(xm_2, "JsFat");
                model.htmlFormat.UrlFat = Regxp.RegExpValue(xm_2, "UrlFat");
                model.htmlFormat.HtmlFat = Regxp.RegExpValue(xm_2, "HtmlFat");
                model.htmlFormat.SqlFat = Regxp.RegExpValue(xm_2, "SqlFat");
            }
            return model;
        }

        /// <summary>
        /// 变量值（后期逐步变量插入） VarValue
        /// </summary>
        /// <param name="xml">要解析的XML.</param>
        /// <returns>VarValue</returns>
        private CmsHtml.Model.Var.VarValue XmlToModel_VarValue(XmlTextReader xml)
        {
            // A varvalue either carries a literal value in its text or points to a data source
            // through mdbname and at; it never holds both.
            CmsHtml.Model.Var.VarValue model = new CmsHtml.Model.Var.VarValue();
            model.Name = HttpUtility.UrlDecode(XmlToModelAttribute(xml, "name"));
            if (string.IsNullOrEmpty(model.Name))
            {
                return model;
            }
            model.MdbName = XmlToModelAttribute(xml, "mdbname");
            model.Replace = XmlToModelAttribute(xml, "replace");
            // With no mdbname, the element's text is the value. It is read after the attributes,
            // because reading it moves the reader off the root element.
            if (string.IsNullOrEmpty(model.MdbName))
            {
                model.Value = HttpUtility.UrlDecode(XmlToModelNodeValue(xml));
            }
            else
            {
                model.At = XmlToModelAttribute(xml, "at");
            }
            return model;
        }

        /// <summary>
        /// XML解析到Cookie标签CmsHtml.Model.Cookie.Cookie.
        /// </summary>
        /// <param name="xml">要解析的XML.</param>
        /// <returns>CmsHtml.Model.Cookie.Cookie</returns>
        private CmsHtml.Model.Cookie.Cookie XmlToModel_Cookie(XmlTextReader xml)
        {
            // Cookie labels use only the root attributes, and the rest are read only when a name
            // is present.
            CmsHtml.Model.Cookie.Cookie model=new Model.Cookie.Cookie();
            model.Name = XmlToModelAttribute(xml, "name");
            if (string.IsNullOrEmpty(model.Name))
            {
                return model;
            }
            model.Range = XmlToModelAttribute(xml, "range");
            model.Array = XmlToModelAttribute(xml, "array");
            model.Genre=XmlToModelAttribute(xml,"genre");
            return model;
        }

        /// <summary>
        /// XML解析到系统字符CmsHtml.Model.Sys.Sys.
        /// </summary>
        /// <param name="xml">要解析的XML.</param>
        /// <returns>CmsHtml.Model.Sys.Sys</returns>
        private CmsHtml.Model.Sys.Sys XmlToModel_Sys(XmlTextReader xml)
        {
            // Genre is a plain attribute, while the optional style attribute is a packed string
            // split by key with Regxp.RegExpValue.
            CmsHtml.Model.Sys.Sys model=new Model.Sys.Sys();
            model.Name = XmlToModelAttribute(xml, "name");
            if (string.IsNullOrEmpty(model.Name))
            {
                return model;
            }
            model.Genre = XmlToModelAttribute(xml, "genre");
            string str_Sys = xml.GetAttribute("style");
            if (!string.IsNullOrEmpty(str_Sys))
            {
                CmsHtml.Model.Sys.Sys_Style style = new Model.Sys.Sys_Style();
                style.Depth = Regxp.RegExpValue(str_Sys, "Depth");
                style.Type = Regxp.RegExpValue(str_Sys, "Type");
                // Format, Add and Word are URL-decoded after extraction, while Depth and Type are
                // used as they come out of the style string.
                style.Format = HttpUtility.UrlDecode(Regxp.RegExpValue(str_Sys, "Format"));
                style.Add = HttpUtility.UrlDecode(Regxp.RegExpValue(str_Sys, "Add"));
                style.Word = HttpUtility.UrlDecode(Regxp.RegExpValue(str_Sys, "Word"));
                model.Style = style;
            }
            return model;
        }

        /// <summary>
        /// XML解析到Get标签CmsHtml.Model.Get.Get.
        /// </summary>
        /// <param name="xml">要解析的XML.</param>
        /// <returns>CmsHtml.Model.Get.Get</returns>
        private CmsHtml.Model.Get.Get XmlToModel_Get(XmlTextReader xml)
        {
            // Besides value and confirm, a get label can carry a packed style string with
            // formatting and escaping settings.
            CmsHtml.Model.Get.Get model=new Model.Get.Get();
            model.Name = XmlToModelAttribute(xml, "name");
            if (string.IsNullOrEmpty(model.Name))
            {
                return model;
            }
            model.Value = XmlToModelAttribute(xml, "value");
            // Only the text "true" turns IsNoVarGet on, in any letter case; a missing attribute
            // gives "" and so false.
            model.IsNoVarGet = XmlToModelAttribute(xml, "novarget").Equals("true", StringComparison.OrdinalIgnoreCase);
            model.ConFirm = XmlToModelAttribute(xml, "confirm");
            // When there is no style attribute, model.Style is not assigned here, and htmlFormat
            // is created only together with a style.
            string str_Get = xml.GetAttribute("style");
            if (!string.IsNullOrEmpty(str_Get))
            {
                CmsHtml.Model.Get.Get_Style style=new Model.Get.Get_Style();
                style.Format = HttpUtility.UrlDecode(Regxp.RegExpValue(str_Get, "Format"));
                style.Added = HttpUtility.UrlDecode(Regxp.RegExpValue(str_Get, "Added"));
                style.Fill = HttpUtility.UrlDecode(Regxp.RegExpValue(str_Get, "Fill"));
                // Trans and the four escaping keys are kept as extracted; only Format, Added and
                // Fill are URL-decoded.
                style.Trans = Regxp.RegExpValue(str_Get, "Trans");
                style.htmlFormat = new Model.HtmlFormat();
                style.htmlFormat.JsFat = Regxp.RegExpValue(str_Get, "JsFat");
                style.htmlFormat.UrlFat = Regxp.RegExpValue(str_Get, "UrlFat");
                style.htmlFormat.HtmlFat = Regxp.RegExpValue(str_Get, "HtmlFat");
                style.htmlFormat.SqlFat = Regxp.RegExpValue(str_Get, "SqlFat");
                model.Style = style;
            }
            return model;
        }

        /// <summary>
        /// XML解析到SEO优化CmsHtml.Model.Label.Seo.
        /// </summary>
        /// <param name="xml">要解析的XML.</param>
        /// <returns>CmsHtml.Model.Label.Seo</returns>
        private CmsHtml.Model.Label.Seo XmlToModel_Seo(XmlTextReader xml)
        {
            // Reads the SEO settings from root attributes, turns two of them into flags and pulls
            // the Fill setting out of an optional packed style.
            CmsHtml.Model.Label.Seo model=new Model.Label.Seo();
            model.Name = XmlToModelAttribute(xml, "name");
            if (string.IsNullOrEmpty(model.Name))
            {
                return model;
            }
            model.View = XmlToModelAttribute(xml, "view");
            model.At = XmlToModelAttribute(xml, "at");
            model.Rec = XmlToModelAttribute(xml, "rec");
            model.Val = XmlToModelAttribute(xml, "val");
            // Sys and Html become true only for the exact lower-case text "true"; any other value
            // leaves them unassigned here.
            string IsSeoVar = XmlToModelAttribute(xml, "sys");
            if (IsSeoVar.Equals("true"))
            {
                model.Sys = true;
            }
            string IsNotSeo = XmlToModelAttribute(xml, "html");
            if (IsNotSeo.Equals("true"))
            {
                model.Html = true;
            }
            string str_Style = xml.GetAttribute("style");
            if (!string.IsNullOrEmpty(str_Style))
            {
                CmsHtml.Model.Label.Seo_Style seo_Styl=new Model.Label.Seo_Style();
                seo_Styl.Fill = Regxp.RegExpValue(str_Style, "Fill");
                model.Style = seo_Styl;
            }
            return model;
        }

        /// <summary>
        /// XML解析到内容面包屑CmsHtml.Model.Label.Navigate.
        /// </summary>
        /// <param name="xml">要解析的XML.</param>
        /// <returns>CmsHtml.Model.Label.Navigate</returns>
        private CmsHtml.Model.Label.Navigate XmlToModel_Navigate(XmlTextReader xml)
        {
            // A breadcrumb label reads its attributes first and its URL-decoded text last, since
            // reading the text moves the reader past the root.
            CmsHtml.Model.Label.Navigate model=new Model.Label.Navigate();
            model.Name = XmlToModelAttribute(xml, "name");
            if (string.IsNullOrEmpty(model.Name))
            {
                return model;
            }
            model.Way = XmlToModelAttribute(xml, "way");
            // The word attribute is a packed string holding the Title, Url and Fill texts. Without
            // it, model.Word is not assigned here.
            string str_Word = xml.GetAttribute("word");
            if (!string.IsNullOrEmpty(str_Word))
            {
                CmsHtml.Model.Label.Navigate_Word word=new Model.Label.Navigate_Word();
                word.Title = Regxp.RegExpValue(str_Word, "Title");
                word.Url = Regxp.RegExpValue(str_Word, "Url");
                word.Fill = Regxp.RegExpValue(str_Word, "Fill");
                model.Word = word;
            }
            model.At = XmlToModelAttribute(xml, "at");
            model.RecAt = XmlToModelAttribute(xml, "recat");
            model.Current = XmlToModelAttribute(xml, "current");
            model.Value = HttpUtility.UrlDecode(XmlToModelNodeValue(xml));
            return model;
        }

        /// <summary>
        /// XML解析到列表CmsHtml.Model.Label.List.
        /// </summary>
        /// <param name="xml">要解析的XML.</param>
        /// <returns>CmsHtml.Model.Label.List</returns>
        private CmsHtml.Model.Label.List XmlToModel_List(XmlTextReader xml)
        {
            // The list parser reads plain attributes, five optional packed settings and, only in
            // one case, the item template from the element text.
            CmsHtml.Model.Label.List List = new CmsHtml.Model.Label.List();
            List.Name = XmlToModelAttribute(xml, "name");
            if (string.IsNullOrEmpty(List.Name))
            {
                return List;
            }
            List.Help = XmlToModelAttribute(xml, "help");
            List.At = XmlToModelAttribute(xml, "at");
            // The where and order clauses are URL-decoded, while order itself is kept raw.
            List.GetWhere = HttpUtility.UrlDecode(XmlToModelAttribute(xml, "getwhere"));
            List.GetOrder = HttpUtility.UrlDecode(XmlToModelAttribute(xml, "getorder"));
            List.Order = XmlToModelAttribute(xml, "order");
            // Scope, page, pic, title, content and interval are each packed strings. Each is split
            // by key with Regxp.RegExpValue, and its sub-model is created only when the attribute
            // is present and non-empty.
            string xm = xml.GetAttribute("scope");
            if (!string.IsNullOrEmpty(xm))
            {
                List.Scope=new Model.Label.List_Scope();
                List.Scope.Start = Regxp.RegExpValue(xm, "Start");
                List.Scope.End = Regxp.RegExpValue(xm, "End");
            }
            string xm_2 = xml.GetAttribute("page");
            if (!string.IsNullOrEmpty(xm_2))
            {
                List.Page = new Model.Label.List_Page();
                List.Page.Style = HttpUtility.UrlDecode(Regxp.RegExpValue(xm_2, "Style"));
                List.Page.Size = HttpUtility.UrlDecode(Regxp.RegExpValue(xm_2, "Size"));
                List.Page.Max = HttpUtility.UrlDecode(Regxp.RegExpValue(xm_2, "Max"));
                List.Page.RecordName = HttpUtility.UrlDecode(Regxp.RegExpValue(xm_2, "RecordName"));
            }
            string xm_3 = xml.GetAttribute("pic");
            if (!string.IsNullOrEmpty(xm_3))
            {
                List.Pic = new Model.Label.List_Pic();
                List.Pic.Width = Regxp.RegExpValue(xm_3, "Width");
                List.Pic.Height = Regxp.RegExpValue(xm_3, "Height");
                List.Pic.Cut = Regxp.RegExpValue(xm_3, "Cut");
                // The logo flag is true only when the packed Logo value is exactly "1".
                List.Pic.Logo = (Regxp.RegExpValue(xm_3, "Logo").Equals("1"));
            }
            string xm_4 = xml.GetAttribute("title");
            if (!string.IsNullOrEmpty(xm_4))
            {
                List.Title = new Model.Label.List_Title();
                List.Title.Num = Regxp.RegExpValue(xm_4, "Num");
                List.Title.Added = HttpUtility.UrlDecode(Regxp.RegExpValue(xm_4, "Added"));
                List.Title.Cut = Regxp.RegExpValue(xm_4, "Cut");
            }
            List.Date = XmlToModelAttribute(xml, "date");
            string xm_5 = xml.GetAttribute("content");
            if (!string.IsNullOrEmpty(xm_5))
            {
                List.Content=new Model.Label.List_Content();
                List.Content.Content = Regxp.RegExpValue(xm_5, "Content");
                List.Content.Summary = Regxp.RegExpValue(xm_5, "Summary");
                List.Content.Added = HttpUtility.UrlDecode(Regxp.RegExpValue(xm_5, "Added"));
                List.Content.ContentCut = HttpUtility.UrlDecode(Regxp.RegExpValue(xm_5, "ContentCut"));
                List.Content.SummaryCut = HttpUtility.UrlDecode(Regxp.RegExpValue(xm_5, "SummaryCut"));
            }
            string xm_6 = xml.GetAttribute("interval");
            if (!string.IsNullOrEmpty(xm_6))
            {
                List.Interval = new Model.Label.List_Interval();
                List.Interval.LineSpace = HttpUtility.UrlDecode(Regxp.RegExpValue(xm_6, "LineSpace"));
                List.Interval.LineNum = HttpUtility.UrlDecode(Regxp.RegExpValue(xm_6, "LineNum"));
            }
            List.ContentPage = XmlToModelAttribute(xml, "contentpage");
            List.Style = XmlToModelAttribute(xml, "style");
            List.StyleModuleID = XmlToModelAttribute(xml, "stylemoduleid");
            // The inline item template is read from the element's text only when neither a style
            // name nor a style module id is given.
            if (string.IsNullOrEmpty(List.Style) && string.IsNullOrEmpty(List.StyleModuleID))
            {
                List.Item = HttpUtility.UrlDecode(XmlToModelNodeValue(xml));
            }
            return List;
        }

        /// <summary>
        /// XML解析到流程 或CmsHtml.Model.Factor.Or.
        /// </summary>
        /// <param name="xml">要解析的XML.</param>
        /// <returns>CmsHtml.Model.Factor.Or</returns>
        private CmsHtml.Model.Factor.Or XmlToModel_Factor_Or(XmlTextReader xml)
        {
            // An or label is a plain list of item texts; each item's text is URL-decoded, and an
            // empty <item/> becomes an empty string.
            CmsHtml.Model.Factor.Or Or = new CmsHtml.Model.Factor.Or();
            List<CmsHtml.Model.Factor.Item> itemlist = new List<CmsHtml.Model.Factor.Item>();
            CmsHtml.Model.Factor.Item item = null;
            // The loop reads to the end of the document; the root element and nodes named anything
            // other than item, ignoring case, are skipped.
            while (xml.Read())
            {
                if (string.Compare(xml.Name, "item", true) != 0) continue;
                if (xml.NodeType == XmlNodeType.Element)
                {
                    item = new CmsHtml.Model.Factor.Item();
                    // Reading the text moves the reader onto the text node, so an item with
                    // content is added when its end tag arrives on a later pass.
                    item.ItemV = xml.IsEmptyElement ? "" : HttpUtility.UrlDecode(XmlToModelNodeValue(xml));
                }

                // For <item></item>, XmlToModelNodeValue stops on the end tag, which adds the item
                // in the same pass with an empty value.
                if (xml.IsEmptyElement || (xml.NodeType == XmlNodeType.EndElement && item != null))
                {
                    itemlist.Add(item);
                    item = null;
                }
            }
            Or.Item = itemlist;
            return Or;
        }

        /// <summary>
        /// XML解析到流程 循环CmsHtml.Model.Factor.For.
        /// </summary>
        /// <param name="xml">要解析的XML.</param>
        /// <returns>CmsHtml.Model.Factor.For</returns>
        private CmsHtml.Model.Factor.For XmlToModel_Factor_For(XmlTextReader xml)
        {
            // A for label works in one of two modes, chosen by its for attribute: a list of items
            // when the attribute is empty, or a single text value otherwise.
            CmsHtml.Model.Factor.For For = new CmsHtml.Model.Factor.For();
            For.ForType = XmlToModelAttribute(xml, "for");
            For.At = XmlToModelAttribute(xml, "at");
            // In list mode, items are gathered exactly as in XmlToModel_Factor_Or; For.Value is
            // then left unassigned.
            if (For.ForType.Length == 0)
            {
                List<CmsHtml.Model.Factor.Item> itemlist = new List<CmsHtml.Model.Factor.Item>();
                CmsHtml.Model.Factor.Item item = null;
                while (xml.Read())
                {
                    if (string.Compare(xml.Name, "item", true) != 0) continue;
                    if (xml.NodeType == XmlNodeType.Element)
                    {
                        item = new CmsHtml.Model.Factor.Item();
                        item.ItemV = xml.IsEmptyElement ? "" : HttpUtility.UrlDecode(XmlToModelNodeValue(xml));
                    }

                    if (xml.IsEmptyElement || (xml.NodeType == XmlNodeType.EndElement && item != null))
                    {
                        itemlist.Add(item);
                        item = null;
                    }
                }
                For.Item = itemlist;
            }
            else
            {
                // With a for type given, only the URL-decoded text of the root is kept, and no
                // item list is built.
                For.Value = HttpUtility.UrlDecode(XmlToModelNodeValue(xml));
            }
            return For;
        }

        /// <summary>
        /// XML解析到流程判断CmsHtml.Model.Factor.If.
        /// </summary>
        /// <param name="xml">要解析的XML.</param>
        /// <returns>CmsHtml.Model.Factor.If</returns>
        private CmsHtml.Model.Factor.If XmlToModel_Factor_If(XmlTextReader xml)
        {
            // An if label holds value/for/at items plus an optional default element, and the
            // root's at attribute serves as a fallback for items that have none.
            CmsHtml.Model.Factor.If If = new CmsHtml.Model.Factor.If();
            // The root at is read before the loop, because once the reader moves to child nodes,
            // GetAttribute no longer sees the root's attributes.
            string at = HttpUtility.UrlDecode(XmlToModelAttribute(xml, "at"));
            List<CmsHtml.Model.Factor.If_Item> itemlist = new List<CmsHtml.Model.Factor.If_Item>();
            CmsHtml.Model.Factor.If_Item item = null;
            while (xml.Read())
            {
                if (string.Compare(xml.Name, "item", true) == 0)
                {
                    if (xml.NodeType == XmlNodeType.Element)
                    {
                        item = new CmsHtml.Model.Factor.If_Item();
                        item.Value = HttpUtility.UrlDecode(XmlToModelAttribute(xml, "value"));
                        item.For = HttpUtility.UrlDecode(XmlToModelAttribute(xml, "for"));
                        item.At = HttpUtility.UrlDecode(XmlToModelAttribute(xml, "at"));
                        // For example, with root at="x", an item with no at gets "x", while an
                        // item with at="y" keeps "y".
                        if (at.Length > 0 && item.At.Length == 0)
                        {
                            item.At = at;
                        }
                        item.ItemV = xml.IsEmptyElement ? "" : HttpUtility.UrlDecode(XmlToModelNodeValue(xml));
                    }

                    if (xml.IsEmptyElement || (xml.NodeType == XmlNodeType.EndElement && item != null))
                    {
                        itemlist.Add(item);
                        item = null;
                    }
                }
                else if (string.Compare(xml.Name, "default", true) == 0)
                {
                    // Only the start tag of default is handled. Its URL-decoded text becomes
                    // If.Default, and a later default element would replace an earlier one.
                    if (xml.NodeType == XmlNodeType.Element)
                    {
                        If.Default = xml.IsEmptyElement ? "" : HttpUtility.UrlDecode(XmlToModelNodeValue(xml));
                    }
                }
            }

            If.Item = itemlist;
            return If;
        }

        /// <summary>
        /// XML解析到统计标签CmsHtml.Model.Label.Count.
        /// </summary>
        /// <param name="xml">要解析的XML.</param>
        /// <returns>CmsHtml.Model.Label.Count</returns>
        private CmsHtml.Model.Label.Count XmlToModel_Count(XmlTextReader xml)
        {
            CmsHtml.Model.Label.Count model = new CmsHtml.Model.Label.Count();
            // The style string is taken before the text is read, because reading the text moves
            // the reader off the root.
            string str_Style = XmlToModelAttribute(xml, "style");
            model.Content = HttpUtility.UrlDecode(XmlToModelNodeValue(xml));
            if (str_Style.Length > 0)
            {
                model.Num = Base.Fun.Regxp.RegExpValue(str_Style, "Num");
                // When a style is given but has no Num key, Num falls back to "2". Without any
                // style, Num and Max are not assigned here.
                if (model.Num.Length == 0)
                {
                    model.Num = "2";
                }
                model.Max = Base.Fun.Regxp.RegExpValue(str_Style, "Max");
            }
            return model;
        }

        /// <summary>
        /// XML解析到插件标签CmsHtml.Model.Plus.Plus.
        /// </summary>
        /// <param name="xml">要解析的XML.</param>
        /// <returns>CmsHtml.Model.Plus.Plus</returns>
        private CmsHtml.Model.Plus.Plus XmlToModel_Plus(XmlTextReader xml)
        {
            // A plus label names a plugin and lists its items. Each item keeps its value attribute
            // raw and its URL-decoded text in Item.
            CmsHtml.Model.Plus.Plus Plus = new CmsHtml.Model.Plus.Plus();
            Plus.Name = XmlToModelAttribute(xml, "name");
            Plus.PlusName = XmlToModelAttribute(xml, "plusname");
            List<CmsHtml.Model.Plus.Plus_Item> itemlist = new List<CmsHtml.Model.Plus.Plus_Item>();
            CmsHtml.Model.Plus.Plus_Item item = null;
            while (xml.Read())
            {
                if (string.Compare(xml.Name, "item", true) != 0) continue;
                if (xml.NodeType == XmlNodeType.Element)
                {
                    item = new CmsHtml.Model.Plus.Plus_Item();
                    item.Value = XmlToModelAttribute(xml, "value");
                    string pass = XmlToModelAttribute(xml, "pass");
                    // Only a pass attribute of exactly "1" sets Pass; any other value, or a
                    // missing one, leaves Pass unassigned here.
                    if (!string.IsNullOrEmpty(pass) && pass.Equals("1"))
                    {
                        item.Pass = true;
                    }
                    item.Item = xml.IsEmptyElement ? "" : HttpUtility.UrlDecode(XmlToModelNodeValue(xml));
                }

                // Items are added on a self-closing tag or on the matching end tag, so an item
                // with text is added one pass after its start tag was read.
                if (xml.IsEmptyElement || (xml.NodeType == XmlNodeType.EndElement && item != null))
                {
                    itemlist.Add(item);
                    item = null;
                }
            }

            Plus.Item = itemlist;
            return Plus;
        }

        /// <summary>
        /// XML解析到用户登陆标签CmsHtml.Model.User.Login.
        /// </summary>
        /// <param name="xml">要解析的XML.</param>
        /// <returns>CmsHtml.Model.User.Login</returns>
        private CmsHtml.Model.User.Login XmlToModel_UserLogin(XmlTextReader xml)
        {
            // Takes the return, message and url attributes of a login label as written, with no
            // decoding.
            return new CmsHtml.Model.User.Login
            {
                Return = XmlToModelAttribute(xml, "return"),
                Message = XmlToModelAttribute(xml, "message"),
                Url = XmlToModelAttribute(xml, "url"),
            };
        }

        /// <summary>
        /// Builds a GoUrl model holding only the raw url attribute of the root.
        /// </summary>
        private CmsHtml.Model.User.GoUrl XmlToModel_UserGoUrl(XmlTextReader xml)
        {
            return new CmsHtml.Model.User.GoUrl
            {
                Url = XmlToModelAttribute(xml, "url"),
            };
        }

        /// <summary>
        /// XML解析到SysGoToUrl系统跳转标签CmsHtml.Model.Sys.GoToUrl.
        /// </summary>
        /// <param name="xml">要解析的XML.</param>
        /// <returns>CmsHtml.Model.Sys.GoToUrl</returns>
        private CmsHtml.Model.Sys.GoToUrl XmlToModel_SysGoToUrl(XmlTextReader xml)
        {
            // The jump target is stored URL-encoded in the label and decoded here.
            return new CmsHtml.Model.Sys.GoToUrl
            {
                url = HttpUtility.UrlDecode(XmlToModelAttribute(xml, "url"))
            };
        }

        /// <summary>
        /// XML解析文本值.
        /// </summary>
        /// <param name="xml">要解析的XML.</param>
        /// <returns>System.String</returns>
        private static string XmlToModelNodeValue(XmlTextReader xml)
        {
            string val = "";
            // This advances the reader by one node, so it must come after all attribute reads on
            // the element. If the next node is not text, such as an end tag or a child element, ""
            // is returned and the reader stays on that node.
            if (xml.Read() && xml.NodeType == XmlNodeType.Text)
            {
                val = xml.Value;
            }
            return val;
        }

        /// <summary>
        /// XML解析属性值.
        /// </summary>
        /// <param name="xml">要解析的XML.</param>
        /// <param name="AttributName">属性</param>
        /// <returns>System.String</returns>
        private static string XmlToModelAttribute(XmlTextReader xml, string AttributName)
        {
            // A missing attribute and an empty one both become "", so callers can use Length and
            // Equals without null checks.
            string val = xml.GetAttribute(AttributName);
            if (string.IsNullOrEmpty(val))
            {
                val = "";
            }
            return val;
        }
        #endregion

        /// <summary>
        /// 多次URL编码
        /// </summary>
        /// <param name="str"></param>
        /// <param name="lx"></param>
        /// <returns></returns>
        public static string UrlHtml(string str, int lx)
        {
            // A zero or negative lx returns str unchanged.
            if (lx > 0)
            {
                for (int i = 0; i < lx; i++)
                {
                    // Each pass encodes the previous output as UTF-8 and turns "+" into "%20". For
                    // example, "a b" becomes "a%20b" after one pass and "a%2520b" after two,
                    // because the % itself is encoded.
                    str = HttpUtility.UrlEncode(str, Encoding.UTF8).Replace("+", "%20");
                }
            }
            return str;
        }

        /// <summary>
        /// 多次URL解码
        /// </summary>
        /// <param name="str"></param>
        /// <param name="lx"></param>
        /// <returns></returns>
        public static string ToUrlHtml(string str, int lx)
        {
            // This undoes UrlHtml when given the same count; a zero or negative lx leaves str
            // unchanged.
            for (int i = 0; i < lx; i++)
            {
                str = HttpUtility.UrlDecode(str, Encoding.UTF8);
            }
            return str;
        }

        /// <summary>
        /// 判断插件与调用的CSS调用
        /// </summary>
        public void GetRealPlusCssAndPage(string HtmlContent,ref List<string> PageList,ref List<string[]> CssList)
        {
            // Collects, from the plus labels in HtmlContent, the page style entries and the CSS
            // entries, each paired with its plugin name; content that is only whitespace adds
            // nothing.
            if (!string.IsNullOrEmpty(HtmlContent.Trim()))
            {
                // Only labels of type plus are requested, so Model_Plus is the model read below.
                List<HtmlLabel> LabelList = GetHtmlArrayNoReplace(HtmlContent, "plus", VelbeVioDepthDefault);
                foreach (HtmlLabel item in LabelList)
                {
                    // Items with empty text are ignored, and so are items whose value is neither
                    // pagestyle nor cssstyle.
                    foreach (CmsHtml.Model.Plus.Plus_Item Model in item.Model_Plus.Item)
                    {
                        if (!string.IsNullOrEmpty(Model.Item))
                        {
                            // Both value checks ignore case. A pagestyle item adds its text to
                            // PageList, and the continue keeps it from being checked again as
                            // cssstyle.
                            if (Model.Value.Equals("pagestyle", StringComparison.OrdinalIgnoreCase))
                            {
                                PageList.Add(Model.Item);
                                continue;
                            }

                            // Each CSS entry is a two-element array: the plugin name first, then
                            // the item text.
                            if (Model.Value.Equals("cssstyle", StringComparison.OrdinalIgnoreCase))
                            {
                                CssList.Add(new string[] { item.Model_Plus.PlusName, Model.Item });
                                continue;
                            }
                        }
                    }
                }
            }
        }
    }
}
