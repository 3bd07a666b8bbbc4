/*
 * Provides admin-side handling of template blocks and site field descriptions. The Tem class
 * validates a block's HTML and stores blocks through the Tem business layer. It also mirrors each
 * block's Html, Css, IsJs and Label text into .yq files under /Template/Velbevio_Tem, named by
 * block id. IsLegal renders CMS tags in demo mode through CmsHtml.Html, then checks the result's
 * first tag and tag balance: it returns an error array string for parse or balance failures and
 * leaves other findings in TemMessage. CssModiTime compares a stored block with new content and
 * with the dates of linked Plus style files, and stamps a new CSS modification time when anything
 * differs; Add calls it once the insert has produced an id. WebSiteInfo saves descriptions of
 * WebSiteInfo columns and renders an edit table for them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CmsHtml;
using Base;
using Base.IO;
using Base.Fun;
using Web.Model.Admin;
using Web.Model.Admin.System;
using Web.Model.Admin.Tem;
using Base.Log;
using Base.Xml;
using Web.Language;
using Web.UI.Admin.System;
using Web.BLL.Admin.Tem;
using Base.DataBase;
using Base.EditorCode;
using Base.Time;

namespace Web.UI.Admin.Tem
{
    public class Tem
    {
        /// <summary>
        /// Instance methods share this business-layer object; the static CssModiTime cannot reach
        /// it and creates its own.
        /// </summary>
        Web.BLL.Admin.Tem.Tem TemBLL = new Web.BLL.Admin.Tem.Tem();
        //页面验证
        public bool AddTrue(Web.Model.Admin.Tem.Tem TemModel)
        {
            // Returns true when the business-layer count is positive. A model whose Id passes
            // fun.pnumeric is checked with ExistID, and any other model with Exist; both branches
            // overwrite the initial true.
            bool flag = true;
            //是否添加
            if (fun.pnumeric(TemModel.Id))
            {
                flag = TemBLL.ExistID(TemModel) > 0;
            }
            else
            {
                flag = TemBLL.Exist(TemModel) > 0;
            }
            return flag;
        }
        /// <summary>
        /// Strips what the checks should not see: runs of tabs, CDATA open and close markers, whole
        /// script elements (case-insensitive, shortest match) and short comments such as &lt;!--
        /// note --&gt;; a comment holding '&gt;' after its first character is kept. An empty string
        /// comes back unchanged, and a null one throws on Length. IsLegal runs it on the raw block
        /// and again on rendered output.
        /// </summary>
        private string LegalReplace(string Rhtml)
        {
            if (Rhtml.Length > 0)
            {
                Rhtml = Regex.Replace(Rhtml.Trim(), "[\t]+", "");
                Rhtml = fun.Replace(Rhtml, "<![CDATA[", "");
                Rhtml = Rhtml.Replace("]]>", "");
                Rhtml = Regex.Replace(Rhtml, @"<script[^>]*?>([\s\S]*?)</script>", "", RegexOptions.IgnoreCase);
                Rhtml = Regex.Replace(Rhtml, @"<!--(.[^>]+)-->", "", RegexOptions.IgnoreCase | RegexOptions.Multiline);
            }
            return Rhtml;
        }
        /// <summary>
        /// Returns an array-like string ['0','message','',0] only when rendering throws an
        /// XmlException or HtmlComplete.check fails, and an empty string otherwise. Other findings,
        /// such as a wrong first tag or text outside tags, go to TemModel.TemMessage instead. That
        /// field is set on every call that does not return early, and is set to an empty string
        /// when nothing was found. TemModel is passed by ref, and its Listid may be filled from the
        /// stored record.
        /// </summary>
        public string IsLegal(ref Web.Model.Admin.Tem.Tem TemModel)
        {
            //是否合法
            string sReturnInformation = "";
            string ht = LegalReplace(TemModel.Html);
            // ht keeps the cleaned text in its own case; text is a lowercased copy used for the
            // velbevio tests.
            string text = ht.ToLower();
            // Blocks that start with a velbevio tag are rendered in demo mode first, so that the
            // checks below see the real output HTML rather than the tag.
            if (text.StartsWith("<velbevio"))
            {
                if (text.Contains(" type=\"varvalue\""))
                {
                    // Removes every velbevio element of type varvalue together with its content.
                    // The pattern needs at least one character between type="varvalue" and the
                    // closing '>'.
                    text = Regex.Replace(text, @"<velbevio type=\""varvalue\""[^>]+>([\s\S]*?)</velbevio>", "", RegexOptions.IgnoreCase | RegexOptions.Multiline);
                    text = text.Trim();
                }
                // Only when a velbevio tag is still at the start after that removal is the block
                // rendered.
                if (text.StartsWith("<velbevio"))
                {
                    List listBLL = new List();
                    //获取模块列表的父节点目录
                    string listid = TemModel.Listid;
                    // An edited block may arrive without a Listid; the stored record's Listid is
                    // then used, provided Id is numeric. The parent path from ReadParentPath is
                    // handed to the renderer as TemContentPath.
                    if (!fun.pnumeric(listid) && fun.pnumeric(TemModel.Id))
                    {
                        var oldTem = TemBLL.Read(TemModel.Id);
                        if (oldTem != null) listid = oldTem.Listid;
                    }
                    string TemContentPath = listBLL.ReadParentPath(listid);
                    // A label left unclosed makes CreateHtml throw; the block is refused with the
                    // parser's message, as an html mismatch is below.
                    try
                    {
                        // Renders the full original Html, not the stripped test copy, with
                        // WriteDemo and IsDemo set to 1. The output is trimmed and lowercased so
                        // the tag tests below see lowercase tags.
                        ht = new CmsHtml.Html()
                        {
                            TemContentPath = TemContentPath,
                            TemContent = TemModel.Html,
                            WriteDemo = 1,
                            IsDemo = 1
                        }.CreateHtml().Trim().ToLower();
                    }
                    catch (global::System.Xml.XmlException err)
                    {
                        // The parser message is passed through fun.NoSql before being embedded,
                        // and this early return skips setting TemMessage.
                        return "['0','" + Web.Language.Language.getKeyValue("区块【调用标签显示结果】中存在html不匹配或单标签不合法。") + "<br /><b>" + Web.Language.Language.getKeyValue("详细信息如下") + "：</b><br />" + fun.NoSql(err.Message) + "','',0]";
                    }
                }
                else
                {
                    // No velbevio tag is left after the varvalue elements are removed, so the
                    // lowercased remainder is checked directly.
                    ht = text;
                }
            }
            string returnInformation = "";
            #region 测试区块判断
            {
                // The tests run in order, and only the first match sets a message; each tag is
                // accepted either with attributes ('<tr ') or bare ('<tr>'). Example: '<li>a</li>'
                // stops at the li test, sets the li message in TemMessage, returns an empty string
                // and skips the balance check below.
                ht = ht.Trim();
                if (ht.StartsWith("<script ") || ht.StartsWith("<script>"))
                {
                    returnInformation = Web.Language.Language.getKeyValue("区块【调用标签显示结果】不能依script开头，可以放到区块其它html的下面。");
                }
                else if (ht.StartsWith("<style ") || ht.StartsWith("<style>"))
                {
                    returnInformation = Web.Language.Language.getKeyValue("区块【调用标签显示结果】不能依style开头，可以放到模块其它html的下面。");
                }
                else if (ht.StartsWith("<tbody ") || ht.StartsWith("<thead ") || ht.StartsWith("<tfoot ") || ht.StartsWith("<tr ") || ht.StartsWith("<td ") || ht.StartsWith("<th ") || ht.StartsWith("<tbody>") || ht.StartsWith("<thead>") || ht.StartsWith("<tfoot>") || ht.StartsWith("<tr>") || ht.StartsWith("<td>") || ht.StartsWith("<th>"))
                {
                    returnInformation = Web.Language.Language.getKeyValue("区块【调用标签显示结果】中必须依table为一完整的整体(tbody,thead,tfoot,tr,td,th不可单独存在）。");
                }
                else if (ht.StartsWith("<li ") || ht.StartsWith("<li>"))
                {
                    returnInformation = Web.Language.Language.getKeyValue("区块【调用标签显示结果】中li必须与ul或ol整体使用。");
                }
                else if (ht.StartsWith("<dt ") || ht.StartsWith("<dd ") || ht.StartsWith("<dt>") || ht.StartsWith("<dd>"))
                {
                    returnInformation = Web.Language.Language.getKeyValue("区块【调用标签显示结果】中dt、dd必须与dl整体使用。");
                }
                else if (ht.StartsWith("<param ") || ht.StartsWith("<param>"))
                {
                    returnInformation = Web.Language.Language.getKeyValue("区块【调用标签显示结果】中param必须与object整体使用。");
                }
                else if (ht.StartsWith("<optgroup ") || ht.StartsWith("<option ") || ht.StartsWith("<optgroup>") || ht.StartsWith("<option>"))
                {
                    returnInformation = Web.Language.Language.getKeyValue("区块【调用标签显示结果】中optgroup和option必须与select整体使用。");
                }
                else if (!ht.StartsWith("<"))
                {
                    // Anything not starting with '<', for example plain text 'hello', is reported
                    // as not wrapped in an HTML tag.
                    returnInformation = Web.Language.Language.getKeyValue("区块【调用标签显示结果】没有被html标签包裹。");
                }
                else
                {
                    //处理CMS标签，转换为HTML
                    if (ht.Contains("velbevio") && ht.Contains("type="))
                    {
                        // Output that still carries velbevio text and a type attribute is rendered
                        // here from TemModel.Html in demo mode. This happens both for blocks that
                        // skipped the first rendering and for output that still contains such
                        // tags.
                        List list1BLL = new List();
                        //获取模块列表的父节点目录
                        if (!fun.pnumeric(TemModel.Listid))
                        {
                            var oldTem_ = TemBLL.Read(TemModel.Id);
                            // The stored Listid is written back onto the ref model, so the caller
                            // sees it after IsLegal returns.
                            if (oldTem_ != null) TemModel.Listid = oldTem_.Listid;
                        }
                        string content1 = list1BLL.ReadParentPath(TemModel.Listid);
                        // The using block disposes this renderer once the array extraction below
                        // is done.
                        using (CmsHtml.Html html = new CmsHtml.Html())
                        {
                            html.TemContentPath = content1;
                            html.TemContent = TemModel.Html;
                            html.WriteDemo = 1;
                            html.IsDemo = 1;
                            try
                            {
                                ht = html.CreateHtml().Trim().ToLower();
                            }
                            catch (global::System.Xml.XmlException err)
                            {
                                return "['0','" + Web.Language.Language.getKeyValue("区块【调用标签显示结果】中存在html不匹配或单标签不合法。") + "<br /><b>" + Web.Language.Language.getKeyValue("详细信息如下") + "：</b><br />" + fun.NoSql(err.Message) + "','',0]";
                            }
                            if (ht.Contains(" type=") && ht.Contains("velbevio"))
                            {
                                // Tags that survive rendering are handed with the "var|pagelist"
                                // selector to GetHtmlArray, which takes ht by ref and may rewrite
                                // it before the balance check.
                                html.GetHtmlArray(ref ht, "var|pagelist", 1);
                            }
                        }
                    }
                    //排除sycms标签
                    string velbevio = "";
                    // Cleaning is applied again because the rendered output was not cleaned after
                    // CreateHtml.
                    ht = LegalReplace(ht);
                    // HtmlDemoFor gets the cleaned text and an empty second argument, and returns
                    // leftover text through the velbevio ref string.
                    CmsHtml.Html.HtmlDemoFor(ht, "", ref velbevio);
                    // If HtmlDemoFor leaves any text in velbevio, part of the block is outside an
                    // HTML tag. This sets the message but still goes on to the tag-matching check.
                    if (velbevio.Trim().Length > 0)
                    {
                        returnInformation = Web.Language.Language.getKeyValue("区块【调用标签显示结果】没有被html标签包裹。");
                    }
                    //检测HTML是否合法
                    string returnInformation1 = "";
                    // When the completeness check fails, any detail it writes to
                    // returnInformation1 is passed through fun.NoSql and appended after a bold
                    // heading; an empty detail is left out.
                    if (!Base.EditorCode.HtmlComplete.check(ht, ref returnInformation1))
                    {
                        sReturnInformation = "['0','" + Web.Language.Language.getKeyValue("区块【调用标签显示结果】中存在html不匹配或单标签不合法。") + (!string.IsNullOrEmpty(returnInformation1) ? "<br /><b>" + Web.Language.Language.getKeyValue("详细信息如下") + "：</b><br />" + fun.NoSql(returnInformation1) : "") + "','',0]";
                    }
                }
            }
            #endregion
            // This is also set when the balance check has produced an error string, so a caller
            // can receive both a TemMessage and a failure.
            TemModel.TemMessage = returnInformation;
            return sReturnInformation;
        }
        //检测css是否修改过
        public static void CssModiTime(string TemID, string Css, string HtmlContent)
        {
            // Nothing happens when TemID matches no stored record.
            Web.BLL.Admin.Tem.Tem TemBLL = new Web.BLL.Admin.Tem.Tem();
            var m = TemBLL.Read(TemID);
            if (m != null)
            {
                #region 生成时间设置
                bool isAlter = false;
                //样式有变化
                if (!m.Css.Equals(Css, StringComparison.CurrentCultureIgnoreCase))
                {
                    isAlter = true;
                }
                //css表达式有变化
                if (!isAlter)
                {
                    List<string> ListCss = new List<string>();
                    List<string[]> ListCssPlusPC = new List<string[]>();
                    List<string> ListCssOld = new List<string>();
                    List<string[]> ListCssPlusPCOld = new List<string[]>();
                    // GetRealPlusCssAndPage fills two lists from a block's HTML: a list of strings
                    // and a list of string arrays, whose elements 0 and 1 build the Plus
                    // style-file path below. The new HtmlContent and the stored Html are parsed
                    // the same way.
                    CmsHtml.Html Bll = new CmsHtml.Html();
                    //读取新内容
                    Bll.GetRealPlusCssAndPage(HtmlContent, ref ListCss, ref ListCssPlusPC);
                    //读取库原有内容
                    Bll.GetRealPlusCssAndPage(m.Html, ref ListCssOld, ref ListCssPlusPCOld);
                    //全静态由单独css样式非发生变化，直接返回
                    if (!(ListCss.Count == 0 && ListCssOld.Count == 0 && ListCssPlusPC.Count == 0 && ListCssPlusPCOld.Count == 0))
                    {
                        #region 联动CSS样式变化
                        //如果联动样式数发生变化
                        if (ListCss.Count != ListCssOld.Count || ListCssPlusPC.Count != ListCssPlusPCOld.Count)
                        {
                            // Differing counts mark a change. Example: Add passes empty Css and
                            // HTML. If the stored Css is non-empty, the Css test above already
                            // fires; if it is empty and the stored Html yields one entry, the
                            // counts are 0 against 1 and the time is set.
                            isAlter = true;
                        }
                        else
                        {
                            #region 查找联动标签个数
                            //获取联动标签个数
                            foreach (string str in ListCss)
                            {
                                // Each new string must appear in the old list; Find returns null
                                // when no entry matches.
                                if (ListCssOld.Find(s => s == str) == null)
                                {
                                    isAlter = true;
                                    break;
                                }
                            }
                            //如果联动样式模板发生变化
                            if (!isAlter)
                            {
                                foreach (string[] str in ListCssPlusPC)
                                {
                                    // Arrays are matched only on element 1, the segment after
                                    // /Css/ in the style path; element 0 is not compared.
                                    if (ListCssPlusPCOld.Find(s => s[1] == str[1]) == null)
                                    {
                                        isAlter = true;
                                        break;
                                    }
                                }
                            }
                            #endregion

                            #region 判断联动标签文件生成是否有修改
                            if (!isAlter)
                            {
                                // With a valid stored CssModiTime, the date of each old linked
                                // file <RealDirectory>/Plus/<a[0]>/Css/<a[1]>/Style.Css is read
                                // and passed with the stored time to Time.TimeBad. The first true
                                // result marks a change.
                                if (fun.IsDate(m.CssModiTime))
                                {
                                    string stime = "";
                                    //目的目录物理路径
                                    string listplus = Management.RealDirectory();
                                    foreach (string[] ArrayValue in ListCssPlusPCOld)
                                    {
                                        //获取请求地址
                                        stime = Base.IO.File.ReadFileDate(listplus + "/Plus/" + ArrayValue[0] + "/Css/" + ArrayValue[1] + "/Style.Css");
                                        if (Time.TimeBad(DateTime.Parse(m.CssModiTime), DateTime.Parse(stime)))
                                        {
                                            isAlter = true;
                                            break;
                                        }
                                    }
                                }
                                else if (ListCssPlusPCOld.Count > 0)
                                {
                                    // Old linked styles with no usable stored time also count as a
                                    // change, so the time gets set.
                                    isAlter = true;
                                }
                            }
                            #endregion
                        }

                        #endregion
                    }
                }
                //参照文件有变化，更加时间
                if (isAlter)
                {
                    // Only the id is passed, so the business layer chooses the time value.
                    TemBLL.SetCssModiTime(TemID);
                }
                #endregion
            }
        }
        /// <summary>
        /// Inserts the block and then uses its new Id. CssModiTime runs with empty Css and HTML, so
        /// any stored CSS or linked Plus style sets the time. The Label XML gets an id attribute on
        /// its velbevio element, and the .yq files are written. Returns false, with nothing
        /// written, when Insert yields a non-numeric Id; TemModel is replaced by the inserted model
        /// through ref.
        /// </summary>
        public bool Add(ref Web.Model.Admin.Tem.Tem TemModel)
        {
            bool flag = true;
            TemModel = TemBLL.Insert(TemModel);
            if (!fun.pnumeric(TemModel.Id))
            {
                flag = false;
            }
            else
            {
                //样式有无变化，发生变化则设置修改时间
                CssModiTime(TemModel.Id, "", "");
                string TemPath = Management.RealDirectory("Template/");
                //扩展Xml属性
                XmlHelper xml = new XmlHelper("", TemModel.Label);
                xml.SetAttributeValue("velbevio", "id", TemModel.Id);
                TemModel.Label = xml.Save();
                TemBLL.SetLabel(TemModel.Label, TemModel.Id);
                Web.UI.File.createfile(TemModel.Html, "/Template/Velbevio_Tem/Html_" + TemModel.Id + ".yq");
                // An empty Css removes any existing Css file instead of writing an empty one. This
                // test does not trim, so whitespace-only Css is written here, while Modiy deletes
                // it.
                if (TemModel.Css.Length > 0)
                {
                    Web.UI.File.createfile(TemModel.Css, "/Template/Velbevio_Tem/Css_" + TemModel.Id + ".yq");
                }
                else
                {
                    Web.UI.File.DelFile("/Template/Velbevio_Tem/Css_" + TemModel.Id + ".yq");
                }
                Web.UI.File.createfile(TemModel.IsJs, "/Template/Velbevio_Tem/IsJs_" + TemModel.Id + ".yq");
                Web.UI.File.createfile(TemModel.Label, "/Template/Velbevio_Tem/Label_" + TemModel.Id + ".yq");
                //生成日志
                Log.Add(LogType.添加, Web.BLL.TablePrefix.GetTableName("Tem_Tem_Tem"), "ID=" + TemModel.Id);
            }
            return flag;

        }
        public bool Modiy(Web.Model.Admin.Tem.Tem TemModel)
        {
            //修改数据
            bool flag = true;
            // An Update that affects 0 rows means failure and leaves the files untouched. On
            // success all four .yq files are rewritten from the model as given, Label included.
            if (TemBLL.Update(TemModel) == 0)
            {
                flag = false;
            }
            else
            {
                Web.UI.File.createfile(TemModel.Html, "/Template/Velbevio_Tem/Html_" + TemModel.Id + ".yq");
                if (TemModel.Css.Trim().Length > 0)
                {
                    Web.UI.File.createfile(TemModel.Css, "/Template/Velbevio_Tem/Css_" + TemModel.Id + ".yq");
                }
                else
                {
                    Web.UI.File.DelFile("/Template/Velbevio_Tem/Css_" + TemModel.Id + ".yq");
                }
                Web.UI.File.createfile(TemModel.IsJs, "/Template/Velbevio_Tem/IsJs_" + TemModel.Id + ".yq");
                Web.UI.File.createfile(TemModel.Label, "/Template/Velbevio_Tem/Label_" + TemModel.Id + ".yq");
                //生成日志
                Log.Add(LogType.修改, Web.BLL.TablePrefix.GetTableName("Tem_Tem_Tem"), "ID=" + TemModel.Id);
            }
            return flag;
        }
        //封装删除区块前的部分数据
        private void DelFile(string id)
        {
            //文件物理目录
            string TemPath = Management.RealDirectory("Template/");
            //----------------------------------------------以下删除区块的相关文件
            Base.IO.File.DelFile(TemPath + "Velbevio_Tem/Html_" + id + ".yq");
            Base.IO.File.DelFile(TemPath + "Velbevio_Tem/Css_" + id + ".yq");
            Base.IO.File.DelFile(TemPath + "Velbevio_Tem/IsJs_" + id + ".yq");
            Base.IO.File.DelFile(TemPath + "Velbevio_Tem/Label_" + id + ".yq");
            // Each file is removed twice: through Base.IO.File by physical path under
            // RealDirectory("Template/") above, and through Web.UI.File by site-relative path
            // here.
            Web.UI.File.DelFile("/Template/Velbevio_Tem/Html_" + id + ".yq");
            Web.UI.File.DelFile("/Template/Velbevio_Tem/Css_" + id + ".yq");
            Web.UI.File.DelFile("/Template/Velbevio_Tem/IsJs_" + id + ".yq");
            Web.UI.File.DelFile("/Template/Velbevio_Tem/Label_" + id + ".yq");
        }

        //单一删除区块
        public string Del(string action, string id)
        {
            // Starts from the success message. For any action other than "del",
            // Relationship.DelTemView is called with the block's id and Listid. The row is deleted
            // only when action is "del" or that call returned an empty string; otherwise its text
            // is returned as is.
            string returnInformation = "['1','" + Web.Language.Language.getKeyValue("删除成功！") + "']";
            if (!action.Equals("del"))
            {
                Web.Model.Admin.Tem.Tem TemModel = View(id);
                if (TemModel != null)
                {
                    returnInformation = Relationship.DelTemView(id, TemModel.Listid);
                }
            }
            if (action.Equals("del") || returnInformation.Length == 0)
            {
                // After a delete that affects at least one row, the relationship records and
                // mirrored files are removed and a log entry is added. A zero result leaves them
                // in place and returns the failure message.
                int result = TemBLL.Delete(id);
                if (result == 0)
                {
                    returnInformation = "['0','" + Web.Language.Language.getKeyValue("删除失败！") + "']";
                }
                else
                {
                    returnInformation = "['1','" + Web.Language.Language.getKeyValue("删除成功！") + "']";
                    Relationship.DelTem(id);
                    DelFile(id);
                    //生成日志
                    Log.Add(LogType.删除, Web.BLL.TablePrefix.GetTableName("Tem_Tem_Tem"));
                }
            }
            return returnInformation;
        }
        //删除某列表下的所有区块
        public bool ListDel(string listid)
        {
            bool flag = true;
            // Block ids are read before Delete_List, while the rows still exist, so their files
            // can be found. The files are removed first, and the result reports only whether
            // Delete_List affected any row.
            List<Web.Model.Admin.Tem.Tem> list = TemBLL.ReadList_IDTitle(listid);
            //删除区块文件
            foreach (Web.Model.Admin.Tem.Tem TemM in list)
            {
                DelFile(TemM.Id);
            }
            //执行删除操作
            if (TemBLL.Delete_List(listid) == 0)
            {
                flag = false;
            }
            return flag;
        }
        public string ViewOption(string listid, string id)
        {
            StringBuilder html = new StringBuilder();
            List<Web.Model.Admin.Tem.Tem> list = TemBLL.ReadList_IDTitle(listid);
            //绑定下拉列表
            foreach (Web.Model.Admin.Tem.Tem TemM in list)
            {
                // Each option is prefixed by its IsJs value: "0" shows 静态, "1" shows JS and any
                // other value 动态. The entry whose Id equals id is marked selected. Example: Id
                // "5", IsJs "1", Title News and id "5" give <option value="5"
                // selected>[JS]News</option>.
                html.Append("<option value=\"" + TemM.Id + "\" " + (id.Equals(TemM.Id) ? "selected" : "") + ">[" + (TemM.IsJs.Equals("0") ? "静态" : (TemM.IsJs.Equals("1") ? "JS" : "动态")) + "]" + TemM.Title + "</option>");
            }
            return html.ToString();
        }
        public string ViewList(string listid)
        {
            // The page size comes from site settings, and Relationship.UseNum builds an argument
            // from the ID column name and "0". The business layer's string is returned unchanged.
            return TemBLL.View(Web.UI.Admin.System.SiteInfo.GetPageSize(), listid, Relationship.UseNum("[Tem_Tem_Tem].[ID]", "0"));
        }
        public Web.Model.Admin.Tem.Tem View(string id)
        {
            // Returns whatever TemBLL.Read yields; Del treats a null result as no such block.
            return TemBLL.Read(id);
        }
        public static string GetIsJs(string isjs)
        {
            // Maps "1" and "2" to their labels. Every other value, null included, keeps the
            // default 标准 label; each label is looked up through Language.getKeyValue.
            string strIsJs = Web.Language.Language.getKeyValue("标准");
            switch (isjs)
            {
                case "1":
                    strIsJs = Web.Language.Language.getKeyValue("静态调用");
                    break;
                case "2":
                    strIsJs = Web.Language.Language.getKeyValue("动态调用");
                    break;
            }
            return strIsJs;
        }

    }


    //添加
    public class WebSiteInfo
    {
        /// <summary>
        /// Each instance has its own business-layer object for saved column descriptions.
        /// </summary>
        Web.BLL.Admin.Tem.WebSiteInfo WSIBLL = new Web.BLL.Admin.Tem.WebSiteInfo();
        /// <summary>
        /// Only calls SetIsBeingValue and reports true whatever the business layer did; Add2
        /// likewise only calls Delete_IsBeing.
        /// </summary>
        public bool Add1()
        {
            bool flag = true;
            WSIBLL.SetIsBeingValue();
            return flag;
        }
        /// <summary>
        /// Saves one entry only when WordName and Title are both non-empty; otherwise it does
        /// nothing and returns true. ReadIsBeing_ID decides between update and insert: a numeric id
        /// is updated. False means either 0 rows updated or an insert that gave no numeric Id.
        /// </summary>
        public bool Add(Web.Model.Admin.Tem.WebSiteInfo WSIModel)
        {
            bool flag = true;
            if (WSIModel.WordName.Length > 0 && WSIModel.Title.Length > 0)
            {
                //编辑，如果为空则添加
                WSIModel.Id = WSIBLL.ReadIsBeing_ID();
                if (fun.pnumeric(WSIModel.Id))
                {
                    if (WSIBLL.Update(WSIModel) == 0)
                    {
                        flag = false;
                    }
                }
                else
                {
                    WSIModel = WSIBLL.Insert(WSIModel);
                    if (!fun.pnumeric(WSIModel.Id))
                    {
                        flag = false;
                    }
                }
            }
            return flag;
        }
        public bool Add2()
        {
            bool flag = true;
            WSIBLL.Delete_IsBeing();
            return flag;
        }
        public List<Web.Model.Admin.Tem.WebSiteInfo> ViewData()
        {
            return WSIBLL.ReadList();
        }
        public string View()
        {
            // Builds the edit table from the column list of the WebSiteInfo table and the saved
            // entries; an empty column list yields an empty string.
            string returnInformation = "";
            int IsBeing = 0;
            Web.BLL.Admin.FieldMessage FMBLL = new Web.BLL.Admin.FieldMessage();
            //读取目前模块表的结构
            List<Base.DataBase.Model.Word> FieldMessageList = FMBLL.ReadList("WebSiteInfo");
            //现有数据库中的网站字段信息数据
            List<Web.Model.Admin.Tem.WebSiteInfo> WfList = WSIBLL.ReadList();
            // RowsCount counts every column, including those skipped for ColStat, so it equals the
            // highest input index plus one, not the number of rows shown.
            int TROW = FieldMessageList.Count;
            if (TROW > 0)
            {
                returnInformation += "<table class=\"StyleView\" border=\"0\" cellspacing=\"0\" scellpadding=\"0\"><input type=\"hidden\" name=\"RowsCount\" value=\"" + TROW.ToString() + "\" />";
                string WSITitle = "";
                int iu = 0;
                foreach (Base.DataBase.Model.Word fm in FieldMessageList)
                {
                    if (!fm.ColStat)
                    {
                        //显示
                        Web.Model.Admin.Tem.WebSiteInfo WSIModel = WfList.Find(w => w.WordName == fm.ColName);
                        // A saved entry with the same WordName supplies the title and the true
                        // icon. Otherwise the description from ReadDataDescription is shown with
                        // the false icon.
                        if (WSIModel != null)
                        {
                            WSITitle = WSIModel.Title;
                            IsBeing = 1;
                        }
                        else
                        {
                            WSITitle = FMBLL.ReadDataDescription("WebSiteInfo", fm.ColName, "");
                            IsBeing = 0;
                        }
                        //以TABLE显示
                        returnInformation += "<tr><th width=\"80px;\" align=\"right\"><img src=\"images/icon/" + (IsBeing == 1 ? "true" : "false") + ".png\">" + Web.Language.Language.getKeyValue("字段名称") + "：</th><td align=\"left\"><input type=\"hidden\" name=\"Word_" + iu.ToString() + "\" value=\"" + fm.ColName + "\" size=\"50\" />" + fm.ColName + "</td><th width=\"80px;\" align=\"right\">" + Web.Language.Language.getKeyValue("字段描述") + "：</th><td align=\"left\"><input type=\"text\" name=\"Title_" + iu.ToString() + "\" id=\"Title_" + iu.ToString() + "\" value=\"" + WSITitle + "\" size=\"50\" maxlength=\"50\" class=\"validate[length[0,50]]\"></td></tr>";
                    }
                    // iu advances for every column, shown or not, so Word_n and Title_n keep the
                    // column's position. Example: columns A (ColStat true), B and C give RowsCount
                    // 3, with inputs Word_1/Title_1 for B and Word_2/Title_2 for C, and no index
                    // 0.
                    iu = iu + 1;
                }
                returnInformation += "</table>";
            }
            return returnInformation;
        }
    }
}
