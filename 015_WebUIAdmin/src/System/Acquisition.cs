/*
 * Drives the admin side of web content collection. It reads, adds, updates and deletes collection
 * configs through the business layer, then crawls list pages for content links and hands them to
 * Acquisition_Content for fetching and export. A config's Content holds XML rules. Crawl reads the
 * page settings from it, builds the list-page URLs, calls ReadLink on each page to pull links
 * filtered by the option rules, and stores each link not yet recorded as a content row.
 * PageLinkBuQuan makes relative links absolute, ReadPageMessage infers a page-number pattern from
 * a page's links, and ReadXmlToModel and ReadXmlToModelOnExport turn the field and export XML into
 * model objects. When IsResponse is true, progress and errors are written as script into the
 * current HTTP response for the parent frame.
 */
using System;
using System.Text.RegularExpressions;
using System.IO;
using System.Collections.Generic;
using System.Xml;
using System.Text;
using System.Web;
using Base.Xml;
using Web.Model.Admin.System;
using Web.BLL.Admin.System;
using Web.BLL.Admin;
using Base.Web;
using Base.Fun;
using Web.Language;
using Base.Log;

namespace Web.UI.Admin.System
{
    using Language = Web.Language.Language;

    /// <summary>
    /// 采集配置
    /// </summary>
    public class Acquisition
    {
        /// <summary>
        /// Business-layer object used by the instance methods. The static methods create their own
        /// instance instead, so they work without an Acquisition object.
        /// </summary>
        Web.BLL.Admin.System.Acquisition AcqBLL = new Web.BLL.Admin.System.Acquisition();

        /// <summary>
        /// 采集配置列表
        /// </summary>
        /// <returns></returns>
        public string View()
        {
            // Returns the list view from the business layer, sized by the site's configured page
            // size.
            return AcqBLL.View(Base.Web.SiteInfo.GetPageSize());
        }

        public Web.Model.Admin.System.Acquisition View(string ID)
        {
            // Loads one config by ID. Crawl relies on a null result from the same call to report a
            // missing config.
            return AcqBLL.ReadOne(ID);
        }

        public Boolean Update(Web.Model.Admin.System.Acquisition AcqModel)
        {
            // Only a positive affected-row count counts as success, and only then is a modify
            // entry logged against Sys_Acquisition.
            if (AcqBLL.Update(AcqModel) > 0)
            {
                Log.Add(LogType.修改, "Sys_Acquisition");
                return true;
            }
            return false;
        }


        /// <summary>
        /// 增加采集配置
        /// </summary>
        /// <param name="AcqModel"></param>
        /// <returns></returns>
        public Boolean Add(Web.Model.Admin.System.Acquisition AcqModel)
        {
            Boolean b = false;
            // Success is judged from the model returned by Insert. The add is logged and true
            // returned only if the returned ID passes fun.pnumeric.
            AcqModel = AcqBLL.Insert(AcqModel);
            if (fun.pnumeric(AcqModel.ID))
            {
                Log.Add(LogType.增加, "Sys_Acquisition");
                b = true;
            }
            return b;
        }

        public Web.Model.Admin.System.Acquisition Insert(Web.Model.Admin.System.Acquisition AcModel)
        {
            // Unlike Add, returns the inserted model itself and writes no log entry.
            return AcqBLL.Insert(AcModel);
        }

        /// <summary>
        /// 检测是否已经生成内容
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public static bool GetExport(string ID)
        {
            Web.BLL.Admin.System.Acquisition bll = new Web.BLL.Admin.System.Acquisition();
            // True when the stored export config string is non-empty. ReadXmlToModelOnExport
            // parses that same string.
            if (bll.GetExport(ID).Length > 0)
            {
                return true;
            }
            
                return false;
        }
        /// <summary>
        /// 删除采集内容
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public static bool Del(string ID)
        {
            Web.BLL.Admin.System.Acquisition bll = new Web.BLL.Admin.System.Acquisition();
            // Removes the config row first, then the collected content tied to the same ID through
            // Acquisition_Content.Del.
            bll.Delete(ID);

            Acquisition_Content.Del(ID);
            return true;
        }

        /// <summary>
        /// 计划任务采集
        /// </summary>
        /// <param name="Content">采集配置</param>
        /// <param name="ID">ID</param>
        /// <param name="WebPath">网站路径</param>
        public static void AutoTaskBak(string Content, string ID,string WebPath)
        {
            // Entry point for scheduled collection, and an empty config string does nothing. The
            // pagetype and export values are URL-decoded before comparison. Pagetype "0" turns on
            // page-URL building in Crawl, and export "1" sends the collected content to articles
            // afterwards. IsResponse is false because no response is written.
            if (!string.IsNullOrEmpty(Content))
            {
                Base.Xml.XmlHelper xmlHelper = new Base.Xml.XmlHelper("", Content);
                string listPageIsEnable = HttpUtility.UrlDecode(xmlHelper.GetValue("pagetype"));
                string export = HttpUtility.UrlDecode(xmlHelper.GetValue("export"));
                // The helper is disposed right after the two values are read, since Crawl loads
                // its own copy of the config by ID.
                xmlHelper.Dispose();
                Acquisition AcqObjClass = new Acquisition();
                AcqObjClass.Crawl(ID, false, WebPath, listPageIsEnable.Equals("0"));

                if (export.Equals("1"))
                {
                    Acquisition_Content.ContentExportToArti(ID, false, WebPath);
                }
            }
        }

        public void Crawl(string id,Boolean IsResponse)
        {
             // Interactive shortcut that uses Management.RealDirectory() as the path and always
             // builds page URLs.
             Crawl(id, IsResponse, Management.RealDirectory(), true);
        }

        public static string GetPage(int PageSize, string AcqId)
        {
            // Reads a page of Sys_Acquisition rows keyed by id, newest first, using the site page
            // size. AcqId is passed as the first argument to PageMessage.ReadPage.
            return PageMessage.ReadPage(AcqId, Base.Web.SiteInfo.GetPageSize(), "Sys_Acquisition", "id", "", "order by id desc");
        }
        /// <summary>
        /// 采集内容
        /// </summary>
        /// <param name="id"></param>
        public void Crawl(string id, Boolean IsResponse, string Path, bool IsPage)
        {
            // Crawl collects list-page URLs, extracts content links from each through ReadLink,
            // stores the new ones as Acquisition_Content rows, then calls
            // Acquisition_Content.RunReadContent. A missing config or an empty Content string only
            // reports an error, and only when IsResponse is true.
            Web.Model.Admin.System.Acquisition AcqModel = AcqBLL.ReadOne(id);
            if (AcqModel != null)
            {
                if (AcqModel.Content.Length > 0)
                {
                    // The last-run time is stamped before any page is fetched, so it is set even
                    // if the crawl stops partway.
                    AcqBLL.SetLastTime(id);
                    List<string> linksHttp = new List<string>();
                    XmlHelper xml = new XmlHelper("", AcqModel.Content);
                    // The start URL is always the first list page, so at least one page is
                    // crawled.
                    linksHttp.Add(AcqModel.Url);
                    //根据分页设置规则构造分页地址
                    if (IsPage)
                    {
                        // The page/create rule holds a URL with a literal [分页] placeholder. Its
                        // start, end, num (step) and digit (zero-pad width) attributes each pass
                        // through fun.IsZero before int.Parse.
                        string pageBase = xml.GetValue("page/create");//不完全分页地址
                        if (pageBase.Length > 0)
                        {
                            pageBase = HttpUtility.UrlDecode(pageBase);
                            int pageStart = int.Parse(fun.IsZero(xml.GetAttributeValue("page/create", "start")));//第页开始
                            int pageEnd = int.Parse(fun.IsZero(xml.GetAttributeValue("page/create", "end")));//第页结束
                            int pageGo = int.Parse(fun.IsZero(xml.GetAttributeValue("page/create", "num")));//步进
                            int pageDigit = int.Parse(fun.IsZero(xml.GetAttributeValue("page/create", "digit")));//补0
                            string currpage = "";
                            // The pageGo > 0 guard keeps a zero or negative step from looping
                            // forever. Example: start 2, end 6, num 2, digit 3 gives "002", "004"
                            // and "006" substituted into the placeholder.
                            for (int i = pageStart; pageGo > 0 && i <= pageEnd; i += pageGo)
                            {
                                currpage = i.ToString();
                                if (currpage.Length < pageDigit)
                                {
                                    currpage = currpage.PadLeft(pageDigit, '0');
                                }
                                // Generated pages follow the start URL in ascending order. A page
                                // string already wider than digit is used as it is.
                                linksHttp.Add(pageBase.Replace("[分页]", currpage));
                            }
                        }
                        //列表分页地址
                        string bulkpage = xml.GetValue("page/list");
                        if (bulkpage.Length > 0)
                        {
                             // The page/list rule is a URL-decoded block with one URL per line.
                             // Splitting on both CR and LF with empty entries removed handles
                             // either line-break style and blank lines.
                             string[] bulkPages = HttpUtility.UrlDecode(bulkpage).Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                            foreach (string item in bulkPages)
                            {
                                linksHttp.Add(item);
                            }
                        }
                    }

                    Web.BLL.Admin.System.Acquisition_Content content = new Web.BLL.Admin.System.Acquisition_Content();
                    // One content model is reused for every insert, and only SourceUrl changes
                    // between rows. AcqID ties each row to this config.
                    Web.Model.Admin.System.Acquisition_Content Model = new Web.Model.Admin.System.Acquisition_Content();
                    Model.AcqID = AcqModel.ID;

                    Dictionary<string, string> PageLink = new Dictionary<string, string>();

                    if (IsResponse)
                    {
                        // Writes a script block that updates the parent frame's Createspaceused1
                        // element, then flushes so the browser sees progress while the crawl
                        // continues.
                        HttpContext.Current.Response.Write("<script type=\"text/javascript\">parent.document.getElementById(\"Createspaceused1\").innerHTML=\"" + Language.getKeyValue("正在获取内容页地址...") + "\";</script>");
                        HttpContext.Current.Response.Flush();
                    }

                    // LinkNum is the total shown in the "n of total" progress text.
                    int LinkNum = linksHttp.Count;
                    if (linksHttp.Count > 0)
                    {
                        int j = 0;
                        #region 顺序采集
                        // OrderBy "0" walks list pages first to last and stores links in page
                        // order. Any other value walks pages last to first and also reverses each
                        // page's links.
                        if (AcqModel.OrderBy.Equals("0"))
                        {
                            //从第一页开始采集
                            foreach (string linkhttp in linksHttp)
                            {
                                //读取内容页链接
                                AcqModel.Url = linkhttp;
                                if (IsResponse)
                                {
                                    HttpContext.Current.Response.Write("<script type=\"text/javascript\">parent.document.getElementById(\"Createspaceused1\").innerHTML=\"<div style='float:left;'>" + Language.getKeyValue("获取分页列表") + "：</div><div style='float:left;width:200px;'>" + string.Format(Language.getKeyValue("第{0}个，"), (j + 1).ToString()) + string.Format(Language.getKeyValue("总{0}个。"), LinkNum.ToString()) + "</div>\";</script>");
                                    HttpContext.Current.Response.Flush();
                                }
                                // ReadLink fetches AcqModel.Url, which was just set to the current
                                // list page. The Url is changed only in memory and is not written
                                // back within this method. Type "0" selects the lists option
                                // rules, and an empty optionmd5 applies no type filter.
                                PageLink = ReadLink(AcqModel, xml, "", "0");

                                // Keys are the links, so a link appearing twice on one page is
                                // handled once. IsExist is checked before each insert, so links
                                // already stored by this page, an earlier page or an earlier run
                                // are skipped.
                                foreach (string item in PageLink.Keys)
                                {
                                    Model.SourceUrl = item;
                                    //如果该链接对应的内容页记录没有插入
                                    if (!fun.pnumeric(content.IsExist(Model)))
                                    {
                                        content.Insert(Model);
                                    }
                                }
                                // j counts list pages processed and feeds the current-page number
                                // in the progress text.
                                j++;
                            }
                        }
                        #endregion
                        #region 倒序采集
                        else
                        {
                            //采集倒数一页
                            List<string> aclurls = new List<string>();
                            for (int i = linksHttp.Count - 1; i >= 0; i--)
                            {
                                //读取内容页链接
                                AcqModel.Url = linksHttp[i];
                                if (IsResponse)
                                {
                                    HttpContext.Current.Response.Write("<script type=\"text/javascript\">parent.document.getElementById(\"Createspaceused1\").innerHTML=\"<div style='float:left;'>" + Language.getKeyValue("获取分页列表") + "：</div><div style='float:left;width:200px;'>" + string.Format(Language.getKeyValue("第{0}个，"), (j + 1).ToString()) + string.Format(Language.getKeyValue("总{0}个。"), LinkNum.ToString()) + "</div>\";</script>");
                                    HttpContext.Current.Response.Flush();
                                }

                                PageLink = ReadLink(AcqModel, xml, "", "0");

                                aclurls.Clear();
                                //反排序
                                foreach (string item in PageLink.Keys)
                                {
                                    // Inserting each key at index 0 reverses the key enumeration
                                    // order. Links a, b, c from one page are stored as c, b, a.
                                    aclurls.Insert(0, item);
                                }

                                foreach (string item in aclurls)
                                {
                                    Model.SourceUrl = item;
                                    //如果该链接对应的内容页记录没有插入
                                    if (!fun.pnumeric(content.IsExist(Model)))
                                    {
                                        content.Insert(Model);
                                    }
                                }
                                j++;
                            }
                        }
                        #endregion
                    }

                    // Link collection ends by handing the config ID and output path to
                    // Acquisition_Content.RunReadContent, which reads the stored content pages.
                    Acquisition_Content.RunReadContent(id, Path, IsResponse);
                }
                else
                {
                    if (IsResponse)
                    {
                        // Content is empty, so the parent page's LoadWarting is called with a
                        // no-config error. With IsResponse false, this case is silent.
                        HttpContext.Current.Response.Write("<script type=\"text/javascript\">parent.LoadWarting(\"" + Language.getKeyValue("错误") + "\", \"" + Language.getKeyValue("错误：没有配置采集信息。") + "\", \"error\", 0);</script>");
                    }
                }
            }
            else
            {
                if (IsResponse)
                {
                    // No config with this ID exists. It is reported the same way, and is silent
                    // when IsResponse is false.
                    HttpContext.Current.Response.Write("<script type=\"text/javascript\">parent.LoadWarting(\"" + Language.getKeyValue("错误") + "\", \"" + Language.getKeyValue("错误：未找到相关采集配置信息。") + "\", \"error\", 0);</script>");
                }
            }
        }
        /// <summary>
        /// 读取生成配置转成生成模型
        /// </summary>
        /// <returns></returns>
        public static Acquisition_ContentExport ReadXmlToModelOnExport(string AcqID)
        {
            // Builds the export model from the export config. A missing or empty config returns an
            // empty model, and any absent attribute leaves that property at its default.
            Acquisition_ContentExport model = new Acquisition_ContentExport();
            Web.BLL.Admin.System.Acquisition bll = new Web.BLL.Admin.System.Acquisition();
            string ExportConfig = bll.GetExport(AcqID);
            if (!string.IsNullOrEmpty(ExportConfig))
            {
                XmlDocument xmlDoc = new XmlDocument();
                // The stored config is a fragment, so it is wrapped in a root element to parse as
                // one document. Malformed XML makes LoadXml throw.
                xmlDoc.LoadXml("<?xml version='1.0' encoding='utf-8'?><root>" + ExportConfig + "</root>");

                XmlNode exportNode = xmlDoc.SelectSingleNode("root/export");
                if (exportNode != null)
                {
                    XmlAttribute exportAtt = exportNode.Attributes["classid"];
                    if (exportAtt != null)
                    {
                        model.ClassID = exportAtt.Value;
                    }
                    exportAtt = exportNode.Attributes["modelid"];
                    if (exportAtt != null)
                    {
                        model.ModelID = exportAtt.Value;
                    }
                    exportAtt = exportNode.Attributes["pic"];
                    if (exportAtt != null)
                    {
                        model.Pic = exportAtt.Value;
                    }
                    exportAtt = exportNode.Attributes["delxml"];
                    if (exportAtt != null)
                    {
                        model.DelXml = exportAtt.Value;
                    }
                    exportAtt = exportNode.Attributes["isaudit"];
                    if (exportAtt != null)
                    {
                        model.IsAudit = exportAtt.Value;
                    }


                    // The localurl element's text is the local URL, and its add attribute is the
                    // page URL. The go value, by contrast, is read from the export element itself.
                    XmlNode localUrlNode = exportNode.SelectSingleNode("localurl");
                    if (localUrlNode != null)
                    {
                        model.LocalUrl = localUrlNode.InnerText;
                        exportAtt = localUrlNode.Attributes["add"];
                        if (exportAtt != null)
                        {
                            model.LocalPageUrl = exportAtt.Value;
                        }
                    }
                    exportAtt = exportNode.Attributes["go"];
                    if (exportAtt != null)
                    {
                        model.LocalPageUrlGo = exportAtt.Value;
                    }

                    // Each value element becomes one field mapping with name, field and flag
                    // attributes. Its list children become that field's list entries.
                    XmlNodeList fieldsNodeList = exportNode.SelectNodes("value");
                    if (fieldsNodeList.Count > 0)
                    {
                        List<Acquisition_ContentExport_Value> fieldValueList = new List<Acquisition_ContentExport_Value>();
                        for (int i = 0; i < fieldsNodeList.Count; i++)
                        {
                            Acquisition_ContentExport_Value fieldValue = new Acquisition_ContentExport_Value();

                            exportAtt = fieldsNodeList[i].Attributes["name"];
                            if (exportAtt != null)
                            {
                                fieldValue.Name = exportAtt.Value;
                            }

                            exportAtt = fieldsNodeList[i].Attributes["field"];
                            if (exportAtt != null)
                            {
                                fieldValue.Field = exportAtt.Value;
                            }

                            exportAtt = fieldsNodeList[i].Attributes["isnotnull"];
                            if (exportAtt != null)
                            {
                                fieldValue.IsNotNull = exportAtt.Value;
                            }

                            exportAtt = fieldsNodeList[i].Attributes["isexist"];
                            if (exportAtt != null)
                            {
                                fieldValue.IsExist = exportAtt.Value;
                            }
                            exportAtt = fieldsNodeList[i].Attributes["iskeywords"];
                            if (exportAtt != null)
                            {
                                fieldValue.IsKeyWords = exportAtt.Value;
                            }

                            XmlNodeList listNodeList = fieldsNodeList[i].SelectNodes("list");
                            if (listNodeList.Count > 0)
                            {
                                List<Acquisition_ContentExport_Value_List> valueList = new List<Acquisition_ContentExport_Value_List>();
                                for (int j = 0; j < listNodeList.Count; j++)
                                {
                                    Acquisition_ContentExport_Value_List listValue = new Acquisition_ContentExport_Value_List();

                                    exportAtt = listNodeList[j].Attributes["type"];
                                    if (exportAtt != null)
                                    {
                                        listValue.Type = exportAtt.Value;
                                    }

                                    exportAtt = listNodeList[j].Attributes["num"];
                                    if (exportAtt != null)
                                    {
                                        listValue.Num = exportAtt.Value;
                                    }

                                    exportAtt = listNodeList[j].Attributes["field"];
                                    if (exportAtt != null)
                                    {
                                        listValue.Field = exportAtt.Value;
                                    }

                                    valueList.Add(listValue);                                
                                }
                                fieldValue.List = valueList;
                            }
                            fieldValueList.Add(fieldValue);
                        }
                        model.Value = fieldValueList;
                    }
                }
            }

            return model;
        }

        /// <summary>
        /// 读取配置转成模型
        /// </summary>
        /// <returns></returns>
        public static List<Acquisition_ContentMain> ReadXmlToModel(string ID)
        {
            // Turns the fields/field elements of the config into Acquisition_ContentMain items. A
            // missing config or empty Content returns an empty list. A field with no option or
            // value children still gets empty lists.
            List<Acquisition_ContentMain> list = new List<Acquisition_ContentMain>();
            Web.BLL.Admin.System.Acquisition bll = new Web.BLL.Admin.System.Acquisition();
            Web.Model.Admin.System.Acquisition model = bll.ReadOne(ID);
            if (model != null)
            {
                if (model.Content.Length > 0)
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    // Wrapped in a root element, as in ReadXmlToModelOnExport, because Content is
                    // a fragment.
                    xmlDoc.LoadXml("<?xml version='1.0' encoding='utf-8'?><root>" + model.Content + "</root>");

                    XmlNodeList fieldsNodeList = xmlDoc.SelectNodes("root/fields/field");
                    if (fieldsNodeList.Count > 0)
                    {
                        for (int i = 0; i < fieldsNodeList.Count; i++)
                        {
                            Acquisition_ContentMain fielditem = new Acquisition_ContentMain();

                            List<Acquisition_ContentMain_Option> fieldOptionList = new List<Acquisition_ContentMain_Option>();
                            List<Acquisition_ContentMain_Value> fieldValueList = new List<Acquisition_ContentMain_Value>();

                            // Option elements carry all, num and tagname attributes with the rule
                            // text as inner text. These are the same attribute names ReadLink
                            // reads through XmlHelper.
                            XmlNodeList fieldOptions = fieldsNodeList[i].SelectNodes("option");
                            if (fieldOptions.Count > 0)
                            {
                                for (int j = 0; j < fieldOptions.Count; j++)
                                {
                                    Acquisition_ContentMain_Option fieldOption = new Acquisition_ContentMain_Option();
                                    XmlAttribute arrtibute = fieldOptions[j].Attributes["all"];
                                    if (arrtibute != null)
                                    {
                                        fieldOption.All = arrtibute.Value;
                                    }
                                    arrtibute = fieldOptions[j].Attributes["num"];
                                    if (arrtibute != null)
                                    {
                                        fieldOption.Num = arrtibute.Value;
                                    }
                                    arrtibute = fieldOptions[j].Attributes["tagname"];
                                    if (arrtibute != null)
                                    {
                                        fieldOption.TagName = arrtibute.Value;
                                    }
                                    fieldOption.NodeValue = fieldOptions[j].InnerText;
                                    fieldOptionList.Add(fieldOption);
                                }
                            }

                            // Each value element describes one named output with delall, page,
                            // htmlcode and htmltype flags. It may also have default, replace,
                            // imgsrc and list children.
                            XmlNodeList fieldValues = fieldsNodeList[i].SelectNodes("value");
                            if (fieldValues.Count > 0)
                            {
                                for (int k = 0; k < fieldValues.Count; k++)
                                {
                                    Acquisition_ContentMain_Value fieldValue = new Acquisition_ContentMain_Value();

                                    XmlAttribute arrtibute = fieldValues[k].Attributes["name"];
                                    if (arrtibute != null)
                                    {
                                        fieldValue.Name = arrtibute.Value;
                                    }
                                    arrtibute = fieldValues[k].Attributes["delall"];
                                    if (arrtibute != null)
                                    {
                                        fieldValue.DelAll = fieldValues[k].Attributes["delall"].Value;
                                    }
                                    arrtibute = fieldValues[k].Attributes["page"];
                                    if (arrtibute != null)
                                    {
                                        fieldValue.Page = fieldValues[k].Attributes["page"].Value;
                                    }
                                    arrtibute = fieldValues[k].Attributes["htmlcode"];
                                    if (arrtibute != null)
                                    {
                                        fieldValue.HtmlCode = fieldValues[k].Attributes["htmlcode"].Value;
                                    }
                                    arrtibute = fieldValues[k].Attributes["htmltype"];
                                    if (arrtibute != null)
                                    {
                                        fieldValue.HtmlType = fieldValues[k].Attributes["htmltype"].Value;
                                    }

                                    XmlNode fieldDefaultNode = fieldValues[k].SelectSingleNode("default");
                                    if (fieldDefaultNode != null)
                                    {
                                        fieldValue.Default = fieldDefaultNode.InnerText;
                                    }

                                    XmlNode replaceNode = fieldValues[k].SelectSingleNode("replace");
                                    if (replaceNode != null)
                                    {
                                        fieldValue.Replace = replaceNode.InnerText;
                                    }

                                    //图片绝对路径
                                    List<Acquisition_ContentMain_Value_Split> ValueSplitList = new List<Acquisition_ContentMain_Value_Split>();
                                    XmlNode imagesSrcNode = fieldValues[k].SelectSingleNode("imgsrc");
                                    if (imagesSrcNode != null)
                                    {
                                        arrtibute = imagesSrcNode.Attributes["open"];
                                        if (arrtibute != null)
                                        {
                                            // ImgSrc.Open is true only for the exact string "1".
                                            // The inner text is read as Join whether or not open
                                            // is present.
                                            fieldValue.ImgSrc.Open = arrtibute.Value.Equals("1");
                                        }
                                        
                                        fieldValue.ImgSrc.Join = imagesSrcNode.InnerText;
                                    }

                                    XmlNodeList layoutNodes = fieldValues[k].SelectNodes("list");
                                    // Each list child becomes a split rule, with num and exist
                                    // passed through fun.IsZero before int.Parse. Missing
                                    // attributes leave the split's defaults.
                                    for (int j = 0; j < layoutNodes.Count; j++)
                                    {
                                        Acquisition_ContentMain_Value_Split ValueSplit = new Acquisition_ContentMain_Value_Split();
                                        arrtibute = layoutNodes[j].Attributes["num"];
                                        if (arrtibute != null)
                                        {
                                            ValueSplit.Num = int.Parse(fun.IsZero(arrtibute.Value));
                                        }
                                        arrtibute = layoutNodes[j].Attributes["exist"];
                                        if (arrtibute != null)
                                        {
                                            ValueSplit.Exist = int.Parse(fun.IsZero(arrtibute.Value));
                                        }
                                        ValueSplit.SplitValue = layoutNodes[j].InnerText;
                                        ValueSplitList.Add(ValueSplit);
                                    }
                                    fieldValue.Split = ValueSplitList;

                                    fieldValueList.Add(fieldValue);
                                }
                            }

                            fielditem.Value = fieldValueList;
                            fielditem.Option = fieldOptionList;

                            list.Add(fielditem);
                        }
                    }
                    xmlDoc = null;

                }
            }
            return list;
        }

        /// <summary>
        /// 补全链接
        /// 先判断当前页面地址是不是以文件结尾分别做出处理
        /// </summary>
        /// <param name="PageStartUrl">采集起始地址</param>
        /// <param name="LinkUrl">匹配到的地址</param>
        /// <returns></returns>
        public static string PageLinkBuQuan(string PageStartUrl, string LinkUrl)
        {
            // Links that already contain a scheme (://) or are protocol-relative (//) are returned
            // unchanged.
            if (!LinkUrl.Contains("://") && !LinkUrl.StartsWith("//"))
            {
                string[] PageStartUrlA = PageStartUrl.Split('/');
                if (PageStartUrlA.Length > 3 && PageStartUrlA[PageStartUrlA.Length - 1].Contains("."))
                {
                    PageStartUrl = PageStartUrl.Substring(0, PageStartUrl.LastIndexOf("/"));
                }
                PageStartUrl = PageStartUrl.TrimEnd('/') + "/";

                //以./开头的情况补全当前目录
                if (LinkUrl.StartsWith("./"))
                {
                    LinkUrl = PageStartUrl + LinkUrl.Substring(2);
                }
                //绝对路径
                else if (LinkUrl.StartsWith("/"))
                {
                    PageStartUrl = "";
                    for (int i = 0; i < PageStartUrlA.Length && i < 3; i++)
                    {
                        PageStartUrl += PageStartUrlA[i] + "/";
                    }
                    LinkUrl = PageStartUrl.TrimEnd('/') + LinkUrl;
                }
                //以../开头的情况有多级的情况
                else
                {
                    while (LinkUrl.StartsWith("../"))
                    {
                        PageStartUrl = PageStartUrl.Substring(0, PageStartUrl.TrimEnd('/').LastIndexOf("/") + 1);
                        LinkUrl = LinkUrl.Substring(3);
                    }
                    string s = PageStartUrl.TrimEnd('/');
                    LinkUrl = s + "/" + LinkUrl.TrimStart('/');
                }
            }
            return LinkUrl;
        }

        /// <summary>
        /// 列表页分页处理
        /// </summary>
        /// <param name="PageLink">页面中链接集合</param>
        /// <param name="PageStartUrl">初始页面地址</param>
        /// <param name="MaxPage">最大分页数</param>
        /// <param name="PageUrl">分页地址规则</param>
        /// <param name="PageDigit">补0位数数</param>
        public static void ReadPageMessage(Dictionary<string, string> PageLink, string PageStartUrl, ref  string MaxPage, ref string PageUrl, ref int PageDigit)
        {
            // Guesses a page URL pattern from a page's links. PageDigit is reset to 0, while
            // MaxPage and PageUrl keep their passed values unless the pattern steps below change
            // them.
            PageDigit = 0;
            List<string> trueLinkHttp = new List<string>();
            string trueLinkUrl = "";
            int PageNum = 0;
            foreach (string item in PageLink.Keys)
            {
                // The part after '#' is dropped and blank links are skipped. Each remaining link
                // is made absolute and kept only when it differs, ignoring case, from the start
                // URL.
                trueLinkUrl = item.Split(new char[] { '#' })[0].Trim();
                if (!string.IsNullOrEmpty(trueLinkUrl))
                {

                    trueLinkUrl = Acquisition.PageLinkBuQuan(PageStartUrl, trueLinkUrl);
                    if (string.Compare(PageStartUrl, trueLinkUrl, true) != 0)
                    {
                        trueLinkHttp.Add(trueLinkUrl);
                    }
                    PageNum++;
                } 
            }
            if (trueLinkHttp.Count > 0)
            {
                //取得相同地址段落
                int MinLen = 0;
                for (int i = 0; i < trueLinkHttp[0].Length; i++)
                {
                    //从第二个http需要匹配的开始
                    for (int j = 1; j < trueLinkHttp.Count; j++)
                    {
                        if (trueLinkHttp[j].Length > i)
                        {
                            if (!trueLinkHttp[0].Substring(0, i + 1).Equals(trueLinkHttp[j].Substring(0, i + 1)))
                            {
                                MinLen = i;
                                break;
                            }
                        }
                    }
                    if (MinLen != 0)
                    {
                        break;
                    }
                }
                //取得页码数量
                int MaxLen = trueLinkHttp[0].Length;
                // Extends from MinLen while the substring stays numeric, so MaxLen becomes the
                // index just after the last page-number digit. In the example above "2." is not numeric at
                // index 19, so MaxLen is 19.
                for (int i = MinLen; i < trueLinkHttp[0].Length; i++)
                {
                    // If every character from MinLen to the end is numeric, MaxLen stays at the
                    // full length of the first link.
                    if (!fun.IsNumeric(trueLinkHttp[0].Substring(MinLen, i - MinLen + 1)))
                    {
                        MaxLen = i;
                        if (MaxLen < MinLen)
                        {
                            MaxLen = MinLen;
                            break;
                        }
                        break;
                    }
                }
                if (MinLen != 0 && MaxLen != 0 && MaxLen >= MinLen)
                {
                    PageUrl = trueLinkHttp[0].Substring(0, MinLen) + "[" + Language.getKeyValue("分页") + "]" + trueLinkHttp[0].Substring(MaxLen);

                    //匹配这个分页规则是不是满足
                    Boolean b = true;
                    //页码
                    string PageString = "";
                    // The placeholder, as escaped by Regxp.PlaceRegexString, becomes a named group
                    // of digits. Every link can then be tested against the pattern and its page
                    // number captured.
                    string RegexString = Regxp.PlaceRegexString(PageUrl).Replace("\\[" + Language.getKeyValue("分页") + "\\]", "(?<PageNum>\\d*)");
                    MatchCollection matchs;
                    int ZeroDigit = 0;
                    foreach (string url in trueLinkHttp)
                    {
                        // A single link that does not fit rejects the pattern: PageUrl is cleared
                        // and PageDigit reset below.
                        if (!Regxp.IsMatch(url, RegexString))
                        {
                            b = false;
                            break;
                        }

                        Regex reg = new Regex(RegexString, RegexOptions.IgnoreCase);
                        matchs = reg.Matches(url);
                        if (matchs.Count > 0)
                        {
                            PageString = matchs[0].Groups["PageNum"].Value;
                        }
                        matchs = null;
                        reg = null;

                        if (fun.pnumeric(PageString))
                        {                        
                            ZeroDigit = 0;
                            // ZeroDigit is the position just after the last '0' in the page
                            // string, so "010" gives 3, "05" gives 1 and "7" gives 0. PageDigit
                            // keeps the largest value over all links.
                            for (int i = 0; i < PageString.Length; i++)
                            {
                                if (PageString.Substring(i, 1).Equals("0"))
                                {
                                    ZeroDigit = i + 1;
                                }
                            }
                            if (ZeroDigit > PageDigit)
                            {
                                PageDigit = ZeroDigit;
                            }
                            // MaxPage ends as the number of the last matching link in list order,
                            // not the largest, with leading zeros dropped: "007" becomes "7".
                            MaxPage = int.Parse(PageString).ToString();//不是0开头
                        }
                    }

                    if (!b)
                    {
                        PageUrl = "";
                        PageDigit = 0;
                    }
                }
            }
        }

        /// <summary>
        /// 取得单个或者多个内容
        /// </summary>
        /// <param name="Content">内容</param>
        /// <param name="Acq_List_Num">选第几个</param>
        /// <param name="Acq_List_All">全部</param>
        /// <returns></returns>
        public static string ReadContent(string Content, string Acq_List_Num, string Acq_List_All, string ObjTagName, string ObjOtherMessage, Boolean IsTagName)
        {
            StringBuilder sb = new StringBuilder();
            // Applies one tag rule to Content. Empty Content or an empty tag name returns an empty
            // string.
            if (!string.IsNullOrEmpty(Content) && !string.IsNullOrEmpty(ObjTagName))
            {
                // With all set to "1", every match is concatenated in order. Otherwise a single
                // match is taken.
                if (Acq_List_All.Equals("1"))
                {
                    List<string> VALUES = Regxp.ReadRegexpArray(Content, ObjTagName, ObjOtherMessage, IsTagName);
                    //选择所有
                    if (VALUES.Count > 0)
                    {
                        foreach (string VAL in VALUES)
                        {
                            sb.Append(VAL);
                        }
                    }
                }
                else
                {
                    // Acq_List_Num is passed to ReadRegex plus one, so "0" asks for position 1. A
                    // non-numeric value makes int.Parse throw.
                    sb.Append(Regxp.ReadRegex(Content, ObjTagName, ObjOtherMessage, IsTagName, int.Parse(Acq_List_Num) + 1));
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// 采集链接
        /// </summary>
        /// <param name="AcqModel"></param>
        /// <param name="xml">采集配置</param>
        /// <param name="optionmd5">选项filemd5</param>
        /// <param name="AcquisitionType">采集类型=0时采集列表链接，=1时采集分页，=3时采集内容页链接</param>
        public static Dictionary<string, string> ReadLink(Web.Model.Admin.System.Acquisition AcqModel, XmlHelper xml, string optionmd5, string AcquisitionType)
        {
            Dictionary<string, string> PageLink = new Dictionary<string, string>();
            //获取当前的HTML编码
            if (!string.IsNullOrEmpty(AcqModel.DoMainCode) && !string.IsNullOrEmpty(AcqModel.Url))
            {
                // Fetches the page at AcqModel.Url and returns its links after the option rules
                // narrow the markup. An empty DoMainCode or Url returns an empty dictionary.
                string DomainCode = AcqModel.DoMainCode;
                // DoMainCode is copied into a local before being passed by ref, so anything
                // WebContent.Read writes back leaves the model unchanged. Scripts are stripped
                // before Acquisition_Content.ReadRegexUrlContent processes the markup against the
                // page URL.
                string DomainContent = Acquisition_Content.ReadRegexUrlContent(fun.StripHtmlClearScript(WebContent.Read(AcqModel.Url, AcqModel.LinkUrl, ref DomainCode)), AcqModel.Url);

                if (optionmd5.Length > 0)
                {
                    // A non-empty optionmd5 becomes an XPath predicate on the type attribute,
                    // selecting one typed option group, as in lists[@type='x'].
                    optionmd5 = "" + "[@type='" + optionmd5 + "']" + "";
                }

                //取得列表页选项
                string optionTag = "";
                // Type "0" reads lists rules, "1" reads page rules and "3" reads contentpage
                // rules. Any other type applies no rules, so links come from the whole page.
                switch (AcquisitionType)
                {
                    //如果是列表页面的采集
                    case "0": optionTag = "lists"; break;
                    //如果是分页页面采集
                    case "1": optionTag = "page"; break;
                    //如果是内容页的采集
                    case "3": optionTag = "contentpage"; break;
                }

                if (!string.IsNullOrEmpty(optionTag))
                {
                    int OptionNodeNum = xml.GetNodeListLength(optionTag + optionmd5 + "/option");
                    // Option rules are applied from last to first, each one narrowing
                    // DomainContent for the next. For page rules, all is forced to "1" so every
                    // match is kept.
                    for (int i = OptionNodeNum - 1; i >= 0; i--)
                    {
                        DomainContent = ReadContent(DomainContent, fun.IsZero(xml.GetAttributeValue(optionTag + optionmd5 + "/option", i, "num")), (optionTag.Equals("page") ? "1" : xml.GetAttributeValue(optionTag + optionmd5 + "/option", i, "all")), xml.GetAttributeValue(optionTag + optionmd5 + "/option", i, "tagname"), xml.GetValue(optionTag + optionmd5 + "/option", i), false);
                    }
                }
                //要保留 不然%20这样的字符采不出来
                if (!string.IsNullOrEmpty(DomainContent))
                {
                    // Crawl and ReadPageMessage treat the returned keys as the links.
                    PageLink = Regxp.ReadRegexLink(DomainContent);
                }
            }
            return PageLink;
        }
    }
}
