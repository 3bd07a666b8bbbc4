/*
 * Runs the content stage of a collection job and then its export. For each link record not yet
 * downloaded, it fetches the page and extracts each configured field. A field is extracted by
 * narrowing with options, splitting, clearing HTML, replacing text and completing links. The
 * fields are saved as an XML file per record, and the record is marked downloaded. These files are
 * the handoff between stages: ModiContent edits them, the delete methods remove them, and
 * ContentExportToArti reads them back. The export rule itself is built by ContentExport, saved by
 * SaveContentExport, and applied row by row in ExportOne, which inserts into the model table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml;
using Base.Fun;
using Base.Web;
using Base.Xml;
using Web.Model.Admin.System;

namespace Web.UI.Admin.System
{
    using Language = global::Web.Language.Language;

    /// <summary>
    /// 采集内容：按采集配置读取内容页，字段存为 XML 文件(App_Data/Acquisition/采集ID/内容ID.xml)，再按导出规则写入栏目的模型表
    /// </summary>
    public class Acquisition_Content
    {
        /// <summary>
        /// WebPath is joined to this without a separator, so every WebPath passed in must end with
        /// one.
        /// </summary>
        private const string ContentDir = "App_Data/Acquisition/";

        /// <summary>
        /// Example: WebPath "D:/site/", AcqID "3" and ID "15" give
        /// "D:/site/App_Data/Acquisition/3/15.xml".
        /// </summary>
        private static string ContentFile(string WebPath, string AcqID, string ID)
        {
            return WebPath + ContentDir + AcqID + "/" + ID + ".xml";
        }

        #region 链接补全
        /// <summary>
        /// 把页面中 href、src 的相对地址补全为以 Url 为基准的完整地址
        /// </summary>
        public static string ReadRegexUrlContent(string Content, string Url)
        {
            if (string.IsNullOrEmpty(Content) || string.IsNullOrEmpty(Url))
            {
                // A null Content comes back as "" rather than null.
                return Content ?? "";
            }
            // The pattern captures the attribute prefix as "a" and an optional opening quote as
            // "q", and \k<q> requires the same closing quote. An unquoted value has an empty "q"
            // and stops at whitespace or ">".
            return Regex.Replace(Content, "(?<a>\\s(?:href|src)\\s*=\\s*)(?<q>[\"']?)(?<u>[^\"'\\s>]*)\\k<q>", delegate (Match m)
            {
                string u = m.Groups["u"].Value;
                // Empty values, "#" anchors and script, mail, data, about or tel links are kept as
                // found; anything else is rewritten by Acquisition.PageLinkBuQuan against Url.
                if (u.Length == 0 || u.StartsWith("#") || Regex.IsMatch(u, "^(javascript|mailto|data|about|tel):", RegexOptions.IgnoreCase))
                {
                    return m.Value;
                }
                return m.Groups["a"].Value + m.Groups["q"].Value + Acquisition.PageLinkBuQuan(Url, u) + m.Groups["q"].Value;
            }, RegexOptions.IgnoreCase);
        }
        #endregion

        #region 采集内容页
        /// <summary>
        /// 采集所有未采集的内容页
        /// </summary>
        /// <param name="AcqID">采集ID</param>
        /// <param name="WebPath">网站物理路径</param>
        /// <param name="IsResponse">是否输出进度</param>
        public static void RunReadContent(string AcqID, string WebPath, bool IsResponse)
        {
            Web.Model.Admin.System.Acquisition AcqModel = new Web.BLL.Admin.System.Acquisition().ReadOne(AcqID);
            // A job that is missing or has no option XML in Content does nothing.
            if (AcqModel == null || string.IsNullOrEmpty(AcqModel.Content))
            {
                return;
            }
            List<Acquisition_ContentMain> Fields = Acquisition.ReadXmlToModel(AcqID);
            // This wraps the job's option XML and is used only by ContentPages to read the
            // contentpage options.
            XmlHelper xml = new XmlHelper("", AcqModel.Content);
            Web.BLL.Admin.System.Acquisition_Content bll = new Web.BLL.Admin.System.Acquisition_Content();
            List<object> list = bll.ReadNoDown(AcqID);
            for (int i = 0; i < list.Count; i++)
            {
                // Each row carries the record ID in [0] and its page URL in [1].
                string[] row = (string[])list[i];
                if (IsResponse)
                {
                    // Writes a progress script into the parent frame's "Createspaceused1" element,
                    // and Flush sends it at once during the long loop.
                    HttpContext.Current.Response.Write("<script type=\"text/javascript\">parent.document.getElementById(\"Createspaceused1\").innerHTML=\"<div style='float:left;'>" + Language.getKeyValue("采集内容") + "：</div><div style='float:left;width:200px;'>" + string.Format(Language.getKeyValue("第{0}个，"), (i + 1).ToString()) + string.Format(Language.getKeyValue("总{0}个。"), list.Count.ToString()) + "</div>\";</script>");
                    HttpContext.Current.Response.Flush();
                }
                // A failure on one page is logged and the loop goes on; that record is not marked
                // downloaded, so a later run retries it.
                try
                {
                    Dictionary<string, string> values = ReadPage(AcqModel, xml, Fields, row[1]);
                    // An empty result, from an unreadable page or no named fields, writes no file
                    // and leaves the record undownloaded.
                    if (values.Count > 0)
                    {
                        SaveContentFile(ContentFile(WebPath, AcqID, row[0]), row[1], values);
                        bll.SetIsDown(row[0]);
                    }
                }
                catch (Exception ex)
                {
                    Base.Error.Error.WriteError(ex);
                }
            }
            xml.Dispose();
        }

        /// <summary>
        /// 读取一个内容页的所有字段
        /// </summary>
        private static Dictionary<string, string> ReadPage(Web.Model.Admin.System.Acquisition AcqModel, XmlHelper xml, List<Acquisition_ContentMain> Fields, string Url)
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            // WebContent.Read receives the encoding by ref; it works on a local copy, so
            // AcqModel.DoMainCode stays as configured.
            string code = AcqModel.DoMainCode;
            string html = WebContent.Read(Url, AcqModel.LinkUrl, ref code);
            if (string.IsNullOrEmpty(html))
            {
                return values;
            }
            // The list of extra pages is built at most once per content page and shared by every
            // field that pages.
            List<string> pages = null;
            foreach (Acquisition_ContentMain main in Fields)
            {
                if (main.Value == null)
                {
                    continue;
                }
                foreach (Acquisition_ContentMain_Value value in main.Value)
                {
                    if (string.IsNullOrEmpty(value.Name))
                    {
                        continue;
                    }
                    string text = FieldValue(html, main, value, Url);
                    //内容分页：按内容分页选项取得其余各页，依次追加
                    if ("1".Equals(value.Page))
                    {
                        if (pages == null)
                        {
                            pages = ContentPages(AcqModel, xml, Url);
                        }
                        foreach (string page in pages)
                        {
                            string pagecode = AcqModel.DoMainCode;
                            // Every extra page is downloaded again for each paging field, and its
                            // extracted text is appended with no separator.
                            text += FieldValue(WebContent.Read(page, AcqModel.LinkUrl, ref pagecode), main, value, page);
                        }
                    }
                    text = text.Trim();
                    if (text.Length == 0 && !string.IsNullOrEmpty(value.Default))
                    {
                        text = value.Default;
                    }
                    // When two field entries share a name, the later one overwrites the earlier
                    // one.
                    values[value.Name] = text;
                }
            }
            return values;
        }

        /// <summary>
        /// 内容页的分页地址（按 contentpage 选项），没有设置时为空
        /// </summary>
        private static List<string> ContentPages(Web.Model.Admin.System.Acquisition AcqModel, XmlHelper xml, string Url)
        {
            List<string> pages = new List<string>();
            // With no contentpage options, the list stays empty and only the main page is used.
            if (xml.GetNodeListLength("contentpage/option") > 0)
            {
                // This temporary job uses the content page as its Url, so Acquisition.ReadLink
                // collects the links found on that page.
                Web.Model.Admin.System.Acquisition PageModel = new Web.Model.Admin.System.Acquisition();
                PageModel.DoMainCode = AcqModel.DoMainCode;
                PageModel.LinkUrl = AcqModel.LinkUrl;
                PageModel.Url = Url;
                foreach (string link in Acquisition.ReadLink(PageModel, xml, "", "3").Keys)
                {
                    // Fragments are cut off before completion, and empty links, the page itself
                    // and duplicates are skipped.
                    string page = Acquisition.PageLinkBuQuan(Url, link.Split('#')[0].Trim());
                    if (page.Length > 0 && !page.Equals(Url, StringComparison.OrdinalIgnoreCase) && !pages.Contains(page))
                    {
                        pages.Add(page);
                    }
                }
            }
            return pages;
        }

        /// <summary>
        /// 按选项(从后往前逐层缩小范围)、拆分、清除与替换规则取得一个字段的值
        /// </summary>
        private static string FieldValue(string Html, Acquisition_ContentMain Main, Acquisition_ContentMain_Value Value, string Url)
        {
            string text = Html ?? "";
            if (Main.Option != null)
            {
                // Options run from last to first, each one working on the previous option's
                // result.
                for (int i = Main.Option.Count - 1; i >= 0; i--)
                {
                    Acquisition_ContentMain_Option option = Main.Option[i];
                    if (!string.IsNullOrEmpty(option.TagName))
                    {
                        text = Acquisition.ReadContent(text, fun.IsZero(option.Num), option.All ?? "", option.TagName, option.NodeValue ?? "", false);
                    }
                }
            }
            //拆分：按拆分字符取第 Num 段（从 0 起），Exist 为 1 时找不到拆分字符则为空
            if (Value.Split != null)
            {
                foreach (Acquisition_ContentMain_Value_Split split in Value.Split)
                {
                    if (string.IsNullOrEmpty(split.SplitValue))
                    {
                        continue;
                    }
                    // Splits chain on the running text. Example: "a|b|c" with SplitValue "|" and
                    // Num 1 gives "b", and Num 5 gives "". When the separator is missing, the text
                    // is kept unless Exist is 1.
                    if (!text.Contains(split.SplitValue))
                    {
                        if (split.Exist == 1)
                        {
                            text = "";
                        }
                        continue;
                    }
                    string[] parts = text.Split(new string[] { split.SplitValue }, StringSplitOptions.None);
                    text = split.Num >= 0 && split.Num < parts.Length ? parts[split.Num] : "";
                }
            }
            //清除 HTML：DelAll 为 1 时清除全部标签，否则按 HtmlCode 列出的标签与 HtmlType 方式清除
            if ("1".Equals(Value.DelAll))
            {
                // This removes anything between "<" and the next ">".
                text = Regex.Replace(text, "<[^>]*>", "");
            }
            else if (!string.IsNullOrEmpty(Value.HtmlCode))
            {
                // HtmlType is passed through fun.IsZero before int.Parse.
                text = Base.EditorCode.EditorCode.HtmlClear(text, Value.HtmlCode, int.Parse(fun.IsZero(Value.HtmlType)));
            }
            //替换：每行一条 “原内容|新内容”
            if (!string.IsNullOrEmpty(Value.Replace))
            {
                // The rule text is URL-decoded before use, then split on CR or LF with empty lines
                // dropped.
                foreach (string line in HttpUtility.UrlDecode(Value.Replace).Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    // Example: "foo|bar" replaces foo with bar, while "foo" or "foo|" removes foo.
                    // A line starting with "|" has an empty old value and is skipped.
                    int bar = line.IndexOf('|');
                    string oldValue = bar >= 0 ? line.Substring(0, bar) : line;
                    if (oldValue.Length > 0)
                    {
                        text = text.Replace(oldValue, bar >= 0 ? line.Substring(bar + 1) : "");
                    }
                }
            }
            //链接与图片补全为绝对地址，图片绝对路径开启时以其地址为基准
            return ReadRegexUrlContent(text, Value.ImgSrc != null && Value.ImgSrc.Open && !string.IsNullOrEmpty(Value.ImgSrc.Join) ? Value.ImgSrc.Join : Url);
        }
        #endregion

        #region 内容文件
        /// <summary>
        /// Writes &lt;content url="..."&gt; with one &lt;value name="..."&gt; child per field, in
        /// dictionary order, after making sure the folder exists.
        /// </summary>
        private static void SaveContentFile(string FilePath, string Url, Dictionary<string, string> Values)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("content");
            root.SetAttribute("url", Url);
            doc.AppendChild(root);
            foreach (KeyValuePair<string, string> kv in Values)
            {
                XmlElement node = doc.CreateElement("value");
                node.SetAttribute("name", kv.Key);
                node.InnerText = kv.Value;
                root.AppendChild(node);
            }
            Base.IO.Dir.CheckDir(Base.IO.Dir.ReMoveFileName(FilePath));
            doc.Save(FilePath);
        }

        /// <summary>
        /// A missing file gives an empty dictionary and leaves Url as the caller's default; a
        /// repeated name keeps its last value.
        /// </summary>
        private static Dictionary<string, string> ReadContentFile(string FilePath, ref string Url)
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            if (Base.IO.File.isexist(FilePath))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(FilePath);
                Url = doc.DocumentElement.GetAttribute("url");
                foreach (XmlElement node in doc.DocumentElement.SelectNodes("value"))
                {
                    values[node.GetAttribute("name")] = node.InnerText;
                }
            }
            return values;
        }

        /// <summary>
        /// 查看或保存(action=save)一条采集内容
        /// </summary>
        public static string ModiContent(string action, string ID)
        {
            Web.BLL.Admin.System.Acquisition_Content bll = new Web.BLL.Admin.System.Acquisition_Content();
            Web.Model.Admin.System.Acquisition_Content model = bll.ReadOne(ID);
            if (model == null)
            {
                return VelbeVio.Window.WindowsReturn.WindowsReturnStr(Language.getKeyValue("错误：参数传递错误。"));
            }
            string file = ContentFile(Management.RealDirectory(), model.AcqID, ID);
            // The record's SourceUrl is the fallback when the file is missing.
            string url = model.SourceUrl;
            Dictionary<string, string> values = ReadContentFile(file, ref url);
            // Textarea Value_i is paired with names[i] by position. Both the form and the save
            // step rebuild this list from the same file, so the pairing holds as long as the file
            // is unchanged between the two requests.
            List<string> names = new List<string>(values.Keys);
            if (action.Equals("save"))
            {
                for (int i = 0; i < names.Count; i++)
                {
                    values[names[i]] = Fetch.post("Value_" + i);
                }
                // If the file was missing, names is empty, so this writes a file with no values
                // and still marks the record downloaded.
                SaveContentFile(file, url, values);
                bll.SetIsDown(ID);
                return VelbeVio.Window.WindowsReturn.WindowsReturnStr(true, Language.getKeyValue("修改成功！"));
            }
            StringBuilder sb = new StringBuilder();
            sb.Append("<form method=\"post\" action=\"Modi.aspx?action=save&id=" + ID + "\">");
            sb.Append("<div><a href=\"" + HttpUtility.HtmlAttributeEncode(url) + "\" target=\"_blank\">" + HttpUtility.HtmlEncode(url) + "</a></div>");
            for (int i = 0; i < names.Count; i++)
            {
                sb.Append("<div><b>" + HttpUtility.HtmlEncode(names[i]) + "</b><br /><textarea name=\"Value_" + i + "\" style=\"width:98%;height:80px;\">" + HttpUtility.HtmlEncode(values[names[i]]) + "</textarea></div>");
            }
            if (names.Count == 0)
            {
                sb.Append("<div>" + Language.getKeyValue("没有采集到内容。") + "</div>");
            }
            sb.Append("<div><input type=\"submit\" value=\"" + Language.getKeyValue("保存") + "\" /></div></form>");
            return sb.ToString();
        }
        #endregion

        #region 删除
        /// <summary>
        /// 删除采集配置的全部内容
        /// </summary>
        public static void Del(string AcqID)
        {
            // Records are deleted for any AcqID, but the folder is removed only when AcqID passes
            // fun.pnumeric.
            new Web.BLL.Admin.System.Acquisition_Content().DeleteOnAcqID(AcqID);
            if (fun.pnumeric(AcqID))
            {
                Base.IO.Dir.DelDir(Management.RealDirectory() + ContentDir + AcqID);
            }
        }

        /// <summary>
        /// 删除采集内容记录与内容文件
        /// </summary>
        /// <param name="IDs">用“,”隔开的ID</param>
        public static void Delete(string IDs)
        {
            // Files go first because DeleteonContent needs the records to find each AcqID;
            // deleting the records first would leave the files behind.
            DeleteonContent(IDs);
            new Web.BLL.Admin.System.Acquisition_Content().Delete(IDs);
        }

        /// <summary>
        /// 只删除采集到的内容文件，记录改回未采集，可重新采集
        /// </summary>
        /// <param name="IDs">用“,”隔开的ID</param>
        public static void DeleteonContent(string IDs)
        {
            Web.BLL.Admin.System.Acquisition_Content bll = new Web.BLL.Admin.System.Acquisition_Content();
            string WebPath = Management.RealDirectory();
            foreach (string ID in IDs.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // IDs that fail the check or have no record skip file deletion, but the whole IDs
                // string still goes to SetIsDownZero.
                Web.Model.Admin.System.Acquisition_Content model = fun.pnumeric(ID) ? bll.ReadOne(ID) : null;
                if (model != null)
                {
                    Base.IO.File.DelFileNoDir(ContentFile(WebPath, model.AcqID, ID));
                }
            }
            bll.SetIsDownZero(IDs);
        }
        #endregion

        #region 导出规则
        /// <summary>
        /// 导出规则表单：每个采集字段选择导出到模型的哪个字段
        /// </summary>
        /// <param name="Type">0 栏目</param>
        /// <param name="AcqID">采集ID</param>
        /// <param name="ModelID">模型ID</param>
        public static string ContentExport(int Type, string AcqID, string ModelID)
        {
            // Old choices are preselected only when the saved rule is for the same ModelID, so
            // choosing another model shows a blank rule.
            Acquisition_ContentExport export = Acquisition.ReadXmlToModelOnExport(AcqID);
            List<Web.Model.Admin.Content.Model_Field> fields = ExportFields(ModelID, Management.RealDirectory());
            // Row i posts Name_i, Field_i and the checkboxes; SaveContentExport rebuilds names
            // through FieldNames in the same order instead of reading Name_i.
            List<string> names = FieldNames(AcqID);
            StringBuilder sb = new StringBuilder();
            sb.Append("<input type=\"hidden\" name=\"Type\" value=\"" + Type + "\" />");
            sb.Append("<table class=\"table\" width=\"100%\"><tr><th>" + Language.getKeyValue("采集字段") + "</th><th>" + Language.getKeyValue("导出到") + "</th><th>" + Language.getKeyValue("不能为空") + "</th><th>" + Language.getKeyValue("不能重复") + "</th><th>" + Language.getKeyValue("替换关键词") + "</th></tr>");
            for (int i = 0; i < names.Count; i++)
            {
                Acquisition_ContentExport_Value old = null;
                if (export.Value != null && ModelID.Equals(export.ModelID))
                {
                    old = export.Value.Find(v => v.Name == names[i]);
                }
                sb.Append("<tr><td>" + HttpUtility.HtmlEncode(names[i]) + "<input type=\"hidden\" name=\"Name_" + i + "\" value=\"" + HttpUtility.HtmlAttributeEncode(names[i]) + "\" /></td>");
                sb.Append("<td><select name=\"Field_" + i + "\"><option value=\"\">" + Language.getKeyValue("不导出") + "</option>");
                foreach (Web.Model.Admin.Content.Model_Field f in fields)
                {
                    sb.Append("<option value=\"" + f.FieldName + "\"" + (old != null && f.FieldName.Equals(old.Field) ? " selected=\"selected\"" : "") + ">" + HttpUtility.HtmlEncode(f.Description) + "(" + f.FieldName + ")</option>");
                }
                sb.Append("</select></td>");
                sb.Append("<td><input type=\"checkbox\" name=\"IsNotNull_" + i + "\" value=\"1\"" + (old != null && "1".Equals(old.IsNotNull) ? " checked=\"checked\"" : "") + " /></td>");
                sb.Append("<td><input type=\"checkbox\" name=\"IsExist_" + i + "\" value=\"1\"" + (old != null && "1".Equals(old.IsExist) ? " checked=\"checked\"" : "") + " /></td>");
                sb.Append("<td><input type=\"checkbox\" name=\"IsKeyWords_" + i + "\" value=\"1\"" + (old != null && "1".Equals(old.IsKeyWords) ? " checked=\"checked\"" : "") + " /></td></tr>");
            }
            sb.Append("</table><div>");
            sb.Append("<label><input type=\"checkbox\" name=\"Pic\" value=\"1\"" + ("1".Equals(export.Pic) ? " checked=\"checked\"" : "") + " />" + Language.getKeyValue("下载远程图片") + "</label> ");
            sb.Append("<label><input type=\"checkbox\" name=\"DelXml\" value=\"1\"" + ("1".Equals(export.DelXml) ? " checked=\"checked\"" : "") + " />" + Language.getKeyValue("导出后删除采集内容") + "</label> ");
            sb.Append("<label><input type=\"checkbox\" name=\"IsAudit\" value=\"1\"" + ("1".Equals(export.IsAudit) ? " checked=\"checked\"" : "") + " />" + Language.getKeyValue("审核") + "</label>");
            sb.Append("</div>");
            return sb.ToString();
        }

        /// <summary>
        /// 保存导出规则，一个字段都没有指定导出时返回 false
        /// </summary>
        public static bool SaveContentExport(string ClassID, string ModelID, string AcqID)
        {
            List<string> names = FieldNames(AcqID);
            List<string> modelFields = new List<string>();
            foreach (Web.Model.Admin.Content.Model_Field f in ExportFields(ModelID, Management.RealDirectory()))
            {
                modelFields.Add(f.FieldName);
            }
            StringBuilder values = new StringBuilder();
            for (int i = 0; i < names.Count; i++)
            {
                string field = Fetch.post("Field_" + i);
                // A field is kept only if it is a name in the model's exportable list; an empty
                // choice means the field is not exported.
                if (field.Length > 0 && modelFields.Contains(field))
                {
                    // A checked box posts "1"; an unchecked box posts nothing, which goes through
                    // fun.IsZero. Names are XML-escaped.
                    values.Append("<value name=\"" + SecurityElement.Escape(names[i]) + "\" field=\"" + SecurityElement.Escape(field) + "\" isnotnull=\"" + fun.IsZero(Fetch.post("IsNotNull_" + i)) + "\" isexist=\"" + fun.IsZero(Fetch.post("IsExist_" + i)) + "\" iskeywords=\"" + fun.IsZero(Fetch.post("IsKeyWords_" + i)) + "\" />");
                }
            }
            if (values.Length == 0)
            {
                // With nothing selected, the stored rule is left unchanged.
                return false;
            }
            string xml = "<export classid=\"" + SecurityElement.Escape(ClassID) + "\" modelid=\"" + SecurityElement.Escape(ModelID) + "\" pic=\"" + fun.IsZero(Fetch.post("Pic")) + "\" delxml=\"" + fun.IsZero(Fetch.post("DelXml")) + "\" isaudit=\"" + fun.IsZero(Fetch.post("IsAudit")) + "\">" + values.ToString() + "</export>";
            new Web.BLL.Admin.System.Acquisition().SetExport(AcqID, xml);
            return true;
        }

        /// <summary>
        /// 采集配置中的字段名，按配置顺序、不重复
        /// </summary>
        private static List<string> FieldNames(string AcqID)
        {
            List<string> names = new List<string>();
            foreach (Acquisition_ContentMain main in Acquisition.ReadXmlToModel(AcqID))
            {
                if (main.Value != null)
                {
                    foreach (Acquisition_ContentMain_Value value in main.Value)
                    {
                        if (!string.IsNullOrEmpty(value.Name) && !names.Contains(value.Name))
                        {
                            names.Add(value.Name);
                        }
                    }
                }
            }
            return names;
        }

        /// <summary>
        /// 模型中可导出的字段（未禁用的一级字段）
        /// </summary>
        private static List<Web.Model.Admin.Content.Model_Field> ExportFields(string ModelID, string WebPath)
        {
            List<Web.Model.Admin.Content.Model_Field> list = new Web.BLL.Admin.Content.Model_Field().GetAllModel_Field(ModelID, WebPath, SiteInfo.CacheTime);
            // Only enabled top-level fields that have a name are offered or accepted.
            return list.FindAll(f => f.IsDisable == 0 && f.ParentID == 0 && !string.IsNullOrEmpty(f.FieldName));
        }
        #endregion

        #region 导出到文章
        /// <summary>
        /// 把已采集、未导出的内容按导出规则写入栏目
        /// </summary>
        public static void ContentExportToArti(string AcqID, bool IsResponse)
        {
            ContentExportToArti(AcqID, IsResponse, Management.RealDirectory());
        }

        /// <summary>
        /// 把已采集、未导出的内容按导出规则写入栏目
        /// </summary>
        /// <param name="AcqID">采集ID</param>
        /// <param name="IsResponse">是否输出进度</param>
        /// <param name="WebPath">网站物理路径</param>
        public static void ContentExportToArti(string AcqID, bool IsResponse, string WebPath)
        {
            Acquisition_ContentExport export = Acquisition.ReadXmlToModelOnExport(AcqID);
            string table = fun.pnumeric(export.ModelID) ? Web.UI.Admin.Content.Model.GetModelTableName(export.ModelID) : "";
            // Export stops when ClassID fails the check, the model has no table, or the rule maps
            // no fields.
            if (!fun.pnumeric(export.ClassID) || table.Length == 0 || export.Value == null || export.Value.Count == 0)
            {
                if (IsResponse)
                {
                    HttpContext.Current.Response.Write(VelbeVio.Window.WindowsReturn.WindowsReturnStr(Language.getKeyValue("错误：一个都没有指定导出。")));
                }
                return;
            }
            // Case-insensitive lookup from field name to model field, so rule field names match
            // regardless of case.
            Dictionary<string, Web.Model.Admin.Content.Model_Field> fields = new Dictionary<string, Web.Model.Admin.Content.Model_Field>(StringComparer.OrdinalIgnoreCase);
            foreach (Web.Model.Admin.Content.Model_Field f in ExportFields(export.ModelID, WebPath))
            {
                fields[f.FieldName] = f;
            }
            string UpFilePath = new SiteInfo().GetInfo().UpFilePath;
            Web.BLL.Admin.System.Acquisition_Content bll = new Web.BLL.Admin.System.Acquisition_Content();
            List<Web.Model.Admin.System.Acquisition_Content> list = bll.ReadNoExport(AcqID);
            for (int i = 0; i < list.Count; i++)
            {
                if (IsResponse)
                {
                    HttpContext.Current.Response.Write("<script type=\"text/javascript\">parent.document.getElementById(\"Createspaceused1\").innerHTML=\"<div style='float:left;'>" + Language.getKeyValue("导出内容") + "：</div><div style='float:left;width:200px;'>" + string.Format(Language.getKeyValue("第{0}个，"), (i + 1).ToString()) + string.Format(Language.getKeyValue("总{0}个。"), list.Count.ToString()) + "</div>\";</script>");
                    HttpContext.Current.Response.Flush();
                }
                try
                {
                    string file = ContentFile(WebPath, AcqID, list[i].ID);
                    string url = "";
                    Dictionary<string, string> values = ReadContentFile(file, ref url);
                    // A record is marked exported only when its file had values and ExportOne
                    // inserted a row; otherwise it stays for a later run. The file is deleted
                    // afterwards only when DelXml is "1".
                    if (values.Count > 0 && ExportOne(table, fields, export, values, WebPath, UpFilePath))
                    {
                        bll.SetIsExport(list[i].ID);
                        if ("1".Equals(export.DelXml))
                        {
                            Base.IO.File.DelFileNoDir(file);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Base.Error.Error.WriteError(ex);
                }
            }
        }

        /// <summary>
        /// 写入一条；不能为空的字段为空或不能重复的字段已存在时不写入
        /// </summary>
        private static bool ExportOne(string Table, Dictionary<string, Web.Model.Admin.Content.Model_Field> Fields, Acquisition_ContentExport Export, Dictionary<string, string> Values, string WebPath, string UpFilePath)
        {
            Dictionary<string, object> row = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            Base.Conn.Database db = new Base.Conn.Database();
            try
            {
                foreach (Acquisition_ContentExport_Value v in Export.Value)
                {
                    if (string.IsNullOrEmpty(v.Field) || !Fields.ContainsKey(v.Field))
                    {
                        continue;
                    }
                    string text;
                    // A collected name missing from the file becomes "".
                    Values.TryGetValue(v.Name ?? "", out text);
                    text = text ?? "";
                    // Keyword replacement and image download run before the not-empty and
                    // duplicate checks, so those checks see the final text.
                    if ("1".Equals(v.IsKeyWords))
                    {
                        text = Acquisition_KeyWord.ReplaceKeyWords(text);
                    }
                    if ("1".Equals(Export.Pic))
                    {
                        text = DownPic(text, WebPath, UpFilePath);
                    }
                    if ("1".Equals(v.IsNotNull) && text.Trim().Length == 0)
                    {
                        return false;
                    }
                    // The duplicate check counts rows whose column equals the text, passed as a
                    // parameter; empty text is never checked.
                    if ("1".Equals(v.IsExist) && text.Length > 0 && int.Parse(fun.IsZero(db.GetValue("SELECT COUNT(*) FROM [" + Table + "] WHERE [" + Fields[v.Field].FieldName + "]=@v", db.CreateParameter("@v", text)).ToString())) > 0)
                    {
                        return false;
                    }
                    // If two rules map to the same model field, the later one wins.
                    row[Fields[v.Field].FieldName] = text;
                }
                if (row.Count == 0)
                {
                    return false;
                }
                //栏目、添加时间、审核按字段类型填写
                foreach (Web.Model.Admin.Content.Model_Field f in Fields.Values)
                {
                    if (row.ContainsKey(f.FieldName))
                    {
                        continue;
                    }
                    switch ((f.FieldType ?? "").ToLower())
                    {
                        case "catid": row[f.FieldName] = Export.ClassID; break;
                        case "addtime": row[f.FieldName] = DateTime.Now; break;
                        case "isaudit": row[f.FieldName] = "1".Equals(Export.IsAudit) ? 1 : 0; break;
                    }
                }
                StringBuilder names = new StringBuilder();
                StringBuilder parms = new StringBuilder();
                List<DbParameter> ps = new List<DbParameter>();
                // Example: a row of Title and CatID builds "INSERT INTO [T] ([Title],[CatID])
                // VALUES (@p0,@p1)", with the values bound in the same order.
                foreach (KeyValuePair<string, object> kv in row)
                {
                    names.Append((names.Length > 0 ? "," : "") + "[" + kv.Key + "]");
                    parms.Append((parms.Length > 0 ? "," : "") + "@p" + ps.Count);
                    ps.Add(db.CreateParameter("@p" + ps.Count, kv.Value));
                }
                // Success means the new ID returned by GetNewID passes fun.pnumeric.
                return fun.pnumeric(Convert.ToString(db.GetNewID("INSERT INTO [" + Table + "] (" + names + ") VALUES (" + parms + ")", ps.ToArray())));
            }
            finally
            {
                // The connection is disposed on every path, including the early false returns.
                db.Dispose();
            }
        }

        /// <summary>
        /// 下载内容中的远程图片到上传目录，地址换成本地地址
        /// </summary>
        private static string DownPic(string Content, string WebPath, string UpFilePath)
        {
            // Group 1 is the img tag up to src= and any opening quote, and group 2 is the http or
            // https address. The closing quote lies outside the match, so it stays in place.
            return Regex.Replace(Content, "(<img\\b[^>]*?\\ssrc\\s*=\\s*[\"']?)(https?://[^\"'\\s>]+)", delegate (Match m)
            {
                // The query string is removed before the extension is taken, and only jpg, jpeg,
                // gif, png and bmp are downloaded.
                string ext = Base.IO.File.FileExt(m.Groups[2].Value.Split('?')[0]).ToLower();
                if (!("|jpg|jpeg|gif|png|bmp|").Contains("|" + ext + "|"))
                {
                    return m.Value;
                }
                string local = Base.UpFiles.UpFiles.FileUploadPath(UpFilePath, ext);
                string saved = Base.Network.Down.Download(m.Groups[2].Value, Base.IO.Dir.ReMoveFileName(WebPath + local), Base.IO.File.GetFileName(local));
                // When the download returns an empty name, the remote address is kept.
                return saved.Length > 0 ? m.Groups[1].Value + local : m.Value;
            }, RegexOptions.IgnoreCase);
        }
        #endregion
    }
}
