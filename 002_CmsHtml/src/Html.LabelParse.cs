/*
 * Turns template text containing velbevio label tags into output pieces for the partial Html page
 * class. GetHtmlArray scans the text in up to VelbeVioDepth passes, swaps each wanted label for a
 * "[RunDepth]LabelIndex" position token and records an HtmlLabel for it; callers such as
 * BasicStyleModuleFun later replace those tokens with rendered output. WordLabelFun collects word
 * labels from a style module's five item sections and builds the field list, FROM text and group
 * list for its query, keeping the result per model and module id in StyleModuleWordList.
 * ReadDataStr runs scalar SQL and, outside demo mode, keeps each non-empty result keyed by a hash
 * of the query. The remaining methods are text helpers: HTML to document.writeln script, For and
 * LinkedDel attributes on demo markup, appending a class value, and loading name:value pairs into
 * appvarlist.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using System.Web;
using System.Text;
using System.Collections.Generic;
using Base;
using Base.Fun;
using Base.Xml;
using Web.Model;
using Web.BLL;
using CmsHtml.Model;
using CmsHtml.Model.Var;
using Winista.Text.HtmlParser;
using Winista.Text.HtmlParser.Lex;
using Winista.Text.HtmlParser.Util;

//Version 1.0 

namespace CmsHtml {
    public partial class Html : System.Web.UI.Page, IDisposable { 

        #region Html

        /// <summary>
        /// Html 读取Sql数据
        /// </summary>
        /// <param name="SqlLink">数据库连接</param>
        /// <param name="Sql">查询语句</param>
        /// <param name="TemID"> 模板编号</param>
        /// <param name="RunDepth">调用深度</param>
        /// <returns></returns>
        private string ReadDataStr(string SqlLink, string Sql, string TemID, int RunDepth)
        {
            // An empty string is returned when the query is answered from neither the cache nor
            // the database, so callers can test Length instead of checking for null.
            string result = "";
            // Only when IsDemo is 0 are results kept in ReadDataStrList, keyed by SqlToMd5Str of
            // the SQL text, so the same query text runs against the database once and later calls
            // read the dictionary.
            if (IsDemo.Equals(0))
            {
                string md5_Key = SqlToMd5Str(Sql);

                int DataStrCount = ReadDataStrList.Count;
                // The Count check skips the key lookup while the cache is still empty.
                if (DataStrCount > 0 && ReadDataStrList.ContainsKey(md5_Key))
                {
                    result = ReadDataStrList[md5_Key];
                }
                else
                {
                    // SaveSqlTime and StopSqlTime bracket the database call with the same hash
                    // key, so the timing entry is opened before the query and closed right after
                    // it.
                    SaveSqlTime(Sql, RunDepth, TemID, md5_Key);
                    result = ReadDataLink(SqlLink).GetValue(Sql).ToString();
                    StopSqlTime(md5_Key);
                    // Empty results are never stored, so a query that returned nothing is sent to
                    // the database again on its next call.
                    if (result.Length > 0)
                    {
                        //读取固定的数据
                        bool bol = true;
                        // Results that depend on this request are not stored: a numeric "id"
                        // request value written as "=id " in the SQL, or any use of newid().
                        // Example: id=15 and "select t from a where id=15" gives "…id=15 " after
                        // the space is appended, which contains "=15 ", so the value is not
                        // cached; the appended space lets a match at the very end of the SQL count
                        // while "=150" does not match "=15 ".
                        string myid = fun.GetRequest("id", SetQuerystring);
                        if (fun.pnumeric(myid))
                        {
                            if ((Sql + " ").Contains("=" + myid + " ") || Sql.Contains("newid()"))
                            {
                                bol = false;
                            }
                        }
                        if (bol)
                        {
                            ReadDataStrList.Add(md5_Key, result);
                        }
                    }
                }
            }
            else
            {
                //演示模式
                SaveSqlTime(Sql, RunDepth, TemID);
                // In demo mode nothing is cached and every call queries the database; SaveSqlTime
                // is called without a key here, while StopSqlTime still gets the computed hash.
                result = ReadDataLink(SqlLink).GetValue(Sql).ToString();
                StopSqlTime(SqlToMd5Str(Sql));
            }

            return result;
        }
       
        /// <summary>
        /// 获取传过来的参数
        /// </summary>
        /// <returns></returns>
        private string FunGetPostString()
        {
            // Builds "&key=value" for each entry of GetPostString in its enumeration order, values
            // appended as stored. Example: a=1 and b=2 give "&a=1&b=2"; no keys give an empty
            // string.
            StringBuilder Result = new StringBuilder();
            foreach (string I_Key in GetPostString.Keys)
            {
                Result.Append("&" + I_Key + "=" + GetPostString[I_Key]);
            }
            return Result.ToString();
        }
       /// <summary>
        /// javascript 转换为 js
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        private string HtmlJavaScript(string content)
        {
            // Turns markup into script text line by line: lines outside a script block become
            // document.writeln("…") calls with the line passed through JScript.htmltojavascript,
            // lines inside a block are copied as they are, and blank lines are dropped. Example:
            // "<p>x</p>", "<script>", "var a=1;", "</script>" give one document.writeln call
            // followed by "var a=1;".
            string[] csjs = Regex.Split(content, "\n");
            StringBuilder returnString = new StringBuilder();

            // isCsJs is 0 outside a script block, 1 inside it and 2 on the line that closes it; 2
            // keeps the closing line raw and is reset to 0 after that line is written.
            int isCsJs = 0;
            for (int i = 0; i < csjs.Length; i++)
            {
                if ((csjs[i].IndexOf("<script ", StringComparison.OrdinalIgnoreCase) != -1 || csjs[i].IndexOf("<script>", StringComparison.OrdinalIgnoreCase) != -1))
                {
                    isCsJs = 1;
                    // The whole opening script tag, attributes included, is removed from the line;
                    // a line holding both the opening and closing tag sets 1 then 2 and is written
                    // raw once.
                    csjs[i] = Regex.Replace(csjs[i], "<script(.*?)>", "", RegexOptions.IgnoreCase);
                }
                if (csjs[i].IndexOf("</script>", StringComparison.OrdinalIgnoreCase) != -1)
                {
                    isCsJs = 2;
                    csjs[i] = TextReplace(csjs[i], "</script>", "");
                }
                // Trim makes lines of only whitespace, such as a lone carriage return left by the
                // split on "\n", count as blank.
                if (csjs[i].Trim().Length > 0)
                {
                    if (isCsJs == 0)
                    {
                        returnString.Append("document.writeln(\"" + JScript.htmltojavascript(csjs[i]) + "\");\r\n");
                    }
                    else
                    {
                        returnString.Append(csjs[i] + "\r\n");
                    }
                }
                if (isCsJs == 2)
                {
                    isCsJs = 0;
                }
            }
            return returnString.ToString();
        }
        
        /// <summary>
        /// Html Demo 处理 ,并为其添加demo属性
        /// </summary>
        /// <param name="LabelContent"></param>
        /// <param name="LabelHtmlContent"></param>
        /// <param name="ErrMessage"></param>
        /// <returns></returns>
        public static string HtmlDemoFor(string LabelContent, string LabelHtmlContent, ref string ErrMessage)
        {
            // Empty LabelContent is returned unchanged without parsing.
            if (LabelContent.Length > 0)
            {
                try
                {
                    // The marker text is placed between every pair of adjacent tags so the parser
                    // yields a text node there, and "/ >" is made "/>" first; the marker is
                    // stripped again from the rendered result.
                    Lexer m_Lexer = new Lexer(LabelContent.Replace("><", ">BjVelbeVio smCySjB<").Replace("/ >", "/>"));
                    Parser m_Parser = new Parser(m_Lexer);
                    NodeList nodes = m_Parser.Parse(null);
                    // The value is passed through UrlPathEncode and then UrlEncode before it is
                    // written into For attributes, and it is the encoded form that later string
                    // replacements search for.
                    LabelHtmlContent = System.Web.HttpUtility.UrlEncode(System.Web.HttpUtility.UrlPathEncode(LabelHtmlContent));

                    if (nodes.Count > 0)
                    {
                        // bodyOffset counts opening tags handled so far: the first one (offset 0)
                        // gets For with the encoded content and every later one gets
                        // LinkedDel="Del".
                        int bodyOffset = 0;
                        List<string[]> deletelink = new List<string[]>();
                        string tagName = "";
                        string outHtml = "";

                        for (int i = 0; i < nodes.Count; i++)
                        {
                            ITag tag = nodes[i] as ITag;
                            if (tag != null)
                            {
                                // End tags are skipped; when LabelHtmlContent is empty no tag is
                                // changed and the loop only checks text nodes.
                                if (!tag.IsEndTag() && LabelHtmlContent.Length > 0)
                                {
                                    tagName = tag.TagName;
                                    outHtml = "";
                                    if (bodyOffset > 0)
                                    {
                                        // For link, meta, title, velbevio and script tags the
                                        // attribute goes into the rendered text by a single string
                                        // replace and is applied after rendering, not through
                                        // SetAttribute.
                                        if ((tagName.Equals("link", StringComparison.OrdinalIgnoreCase) ||
                                            tagName.Equals("meta", StringComparison.OrdinalIgnoreCase) ||
                                            tagName.Equals("title", StringComparison.OrdinalIgnoreCase) ||
                                            tagName.Equals("velbevio", StringComparison.OrdinalIgnoreCase) ||
                                            tagName.Equals("script", StringComparison.OrdinalIgnoreCase)))
                                        {
                                            outHtml = tag.ToHtml();
                                            // Each pair holds the tag's rendered HTML and the same
                                            // text with the attribute inserted after the first
                                            // "<tagName", for one replacement in the final output.
                                            deletelink.Add(new string[] { outHtml, fun.Replace(outHtml, "<" + tagName, "<" + tagName + " LinkedDel=\"Del\"", 1) });
                                        }
                                        else
                                        {
                                            // With the attribute already present the plain value
                                            // is set; otherwise the value handed to SetAttribute
                                            // is wrapped in double quotes.
                                            if (!string.IsNullOrEmpty(tag.GetAttribute("LinkedDel")))
                                            {
                                                tag.SetAttribute("LinkedDel", "Del");
                                            }
                                            else
                                            {
                                                tag.SetAttribute("LinkedDel", "\"Del\"");
                                            }
                                        }
                                    }
                                    else
                                    {

                                        if ((tagName.Equals("link", StringComparison.OrdinalIgnoreCase) ||
                                            tagName.Equals("meta", StringComparison.OrdinalIgnoreCase) ||
                                            tagName.Equals("title", StringComparison.OrdinalIgnoreCase) ||
                                            tagName.Equals("velbevio", StringComparison.OrdinalIgnoreCase) ||
                                            tagName.Equals("script", StringComparison.OrdinalIgnoreCase)))
                                        {
                                            outHtml = tag.ToHtml();
                                            // The encoded content is inserted as For="…" right
                                            // after the tag name, e.g. "<title>" becomes "<title
                                            // For=\"…\">" in the final text.
                                            deletelink.Add(new string[] { outHtml, fun.Replace(outHtml, "<" + tagName, "<" + tagName + " For=\"" + LabelHtmlContent + "\"", 1) });
                                        }
                                        else
                                        {
                                            if (!string.IsNullOrEmpty(tag.GetAttribute("For")))
                                            {
                                                tag.SetAttribute("For", LabelHtmlContent);
                                            }
                                            else
                                            {
                                                tag.SetAttribute("For", "\"" + LabelHtmlContent + "\"");
                                            }
                                        }
                                    }
                                    bodyOffset++;
                                }
                            }
                            else if (LabelHtmlContent.Length == 0)
                            {
                                // Only reached for non-tag nodes when there is no content to
                                // attach: text left after removing the marker must sit directly
                                // between ">" and "<" in the original, otherwise ErrMessage is set
                                // and the scan stops. Example: "abc<p>x</p>" fails because "abc"
                                // is not preceded by ">".
                                string returngString = nodes[i].ToHtml();
                                if (returngString.Replace("BjVelbeVio smCySjB", "").Replace("[\\s\\S]+", "").Trim().Length > 0)
                                {
                                    if (!LabelContent.Contains(">" + returngString + "<"))
                                    {
                                        ErrMessage = "没被html所包裹。";
                                        break;
                                    }
                                }
                            }
                            tag = null;
                        }

                        if (LabelHtmlContent.Length > 0)
                        {
                            // The markers are removed and self-closing tags are rearranged so the
                            // attribute comes before the slash: "<img src=\"a\"/ For=\"X\">"
                            // becomes "<img src=\"a\" For=\"X\"/>", and a doubled space before For
                            // is collapsed.
                            LabelContent = nodes.ToHtml().Replace(">BjVelbeVio smCySjB<", "><")
                                .Replace("/ For=\"" + LabelHtmlContent + "\">", " For=\"" + LabelHtmlContent + "\"/>")
                                .Replace("  For=\"", " For=\"")
                                .Replace("/ LinkedDel=\"Del\"", " LinkedDel=\"Del\" />");


                            // Deferred tags are replaced one at a time with the marker also
                            // removed from both strings, so they match the text produced above.
                            foreach (string[] Del_S in deletelink)
                            {
                                LabelContent = fun.Replace(LabelContent, Del_S[0].Replace(">BjVelbeVio smCySjB<", "><")
                                    , Del_S[1].Replace(">BjVelbeVio smCySjB<", "><"), 1);
                            }
                        }
                        deletelink.Clear();
                        deletelink = null;
                    }
                    nodes = null;
                    m_Parser = null;
                    m_Lexer = null;
                }
                catch (Exception ex)
                {
                    // A parse or render failure leaves its message in ErrMessage and LabelContent
                    // keeps whatever value it had when the exception was thrown.
                    ErrMessage = ex.Message;
                }
            }

            return LabelContent;
        }
           
        /// <summary>
        /// 添加属性 class
        /// </summary>
        /// <param name="LabelContent"></param>
        /// <param name="ClassName"></param>
        /// <param name="Name"></param>
        /// <returns></returns>
        public string CssAdd(string LabelContent, string ClassName, string Name)
        {
            // An empty ClassName leaves the content unchanged; otherwise only the first tag in the
            // text is changed.
            if (ClassName.Length > 0)
            {
                int LabelContentIndex = 0;
                // The end of the first tag is its first ">", or an earlier "/>" so the new
                // attribute goes before the slash. Example: "<img src=\"a\"/>" is cut to "<img
                // src=\"a\"" and "/>" stays in the remainder.
                LabelContentIndex = LabelContent.IndexOf(">");
                int LabelContentIndex2 = LabelContent.IndexOf("/>");
                if (LabelContentIndex2 > 0 && LabelContentIndex2 < LabelContentIndex)
                {
                    LabelContentIndex = LabelContentIndex2;
                }
                string classString = "";
                string classString2 = "";

                // With no ">" at all the content is returned unchanged.
                if (LabelContentIndex != -1)
                {
                    classString2 = LabelContent.Substring(0, LabelContentIndex);

                    // Any opening tag whose text contains the letters br or hr anywhere,
                    // case-insensitive, is left as it is.
                    if (classString2.IndexOf("br", StringComparison.OrdinalIgnoreCase) == -1 && classString2.IndexOf("hr", StringComparison.OrdinalIgnoreCase) == -1)
                    {
                        // Name is placed into the pattern as given and only the first match inside
                        // the opening tag is used.
                        Regex rx = new Regex(Name + "=['|\"](.*?)['|\"]", RegexOptions.IgnoreCase);
                        MatchCollection matches = rx.Matches(classString2);

                        if (matches.Count > 0)
                        {
                            classString = matches[0].Value.ToString();
                        }

                        if (classString.Length > 0)
                        {
                            // An existing value gets ClassName added after a space, with single
                            // quotes made double. Example: Name "class", ClassName "x" and "<div
                            // class='a'>" give "class=\"a" plus " x\"", so "<div class=\"a x\">".
                            LabelContent = classString2.Replace(classString, classString.Trim().Replace("'", "\"").Substring(0, classString.Length - 1) + " " + ClassName + "\"") + LabelContent.Substring(LabelContentIndex);
                        }
                        else
                        {
                            // Without the attribute it is appended to the opening tag: "<div>"
                            // with class and x becomes "<div class=\"x\">".
                            LabelContent = classString2 + " " + Name + "=\"" + ClassName + "\"" + LabelContent.Substring(LabelContentIndex);
                        }
                    }
                }
            }
            return LabelContent;
        }
        
        #endregion

        #region 标签

        private void TemplateFun_Parameter(string parameter, int RunDepth)
        {
            if (parameter.Length > 0)
            {
                // Parameters come as "name:value;name:value"; values are URL-decoded after the
                // split, so a value holding ':' must be sent encoded, e.g. "b:x%3Ay" sets b to
                // "x:y".
                string[] parameter_A = parameter.Split(';');
                if (parameter_A.Length > 0)
                {
                    int appvarindex = -1;
                    foreach (string parameter_S1 in parameter_A)
                    {
                        string[] parameter_Arr1 = parameter_S1.Split(':');
                        // Pieces that do not split into exactly two non-blank parts around ':' are
                        // ignored.
                        if (parameter_Arr1.Length == 2 && parameter_Arr1[0].Trim().Length > 0 && parameter_Arr1[1].Trim().Length > 0)
                        {
                            //声明一个变量

                            appvarindex = appvarlist.FindIndex(i => i.VarName == parameter_Arr1[0]);
                            // An existing variable with the same untrimmed name is overwritten as
                            // type "0" with the decoded text and its DT cleared.
                            if (appvarindex > -1)
                            {
                                appvarlist[appvarindex].Type = "0";
                                appvarlist[appvarindex].Str = HttpUtility.UrlDecode(parameter_Arr1[1]);
                                appvarlist[appvarindex].DT = null;
                            }
                            else
                            {
                                // New variables are inserted at the front of appvarlist with the
                                // caller's RunDepth, type "0" and no DT.
                                appvarlist.Insert(0, new VarItem(parameter_Arr1[0], RunDepth, "0", HttpUtility.UrlDecode(parameter_Arr1[1]), null));
                            }

                        }
                    }
                }
                parameter_A = null;
            }
        }
        
        #endregion

        #region 热备模块

        /// <summary>
        /// 读取基础热备模块
        /// </summary>
        /// <param name="Content"></param>
        /// <param name="TemID"></param>
        /// <param name="RunDepth"></param>
        /// <returns></returns>
        private string BasicStyleModuleFun(string Content, string TemID, int RunDepth)
        {
            // Nothing is done unless the content contains both "velbevio" and "BasicTem".
            if (Content.Contains("velbevio") && Content.Contains("BasicTem"))
            {
                List<HtmlLabel> BMLabelList = new List<HtmlLabel>();
                // GetHtmlArray replaces each BasicTem label in Content with its position token and
                // fills BMLabelList, so the tokens exist before the loop below swaps them.
                GetHtmlArray(ref Content, "BasicTem", VelbeVioDepthDefault
                    ,ref BMLabelList);

                if (BMLabelList.Count > 0)
                {
                    for (int i = 0; i < BMLabelList.Count; i++)
                    {
                        BMLabelList[i].RunDepth = RunDepth;
                        // Every label is rendered at the caller's RunDepth; Replace swaps all
                        // copies of a token, which covers repeated identical labels that share one
                        // position token.
                        Content = Content.Replace(BMLabelList[i].LabelPosition, Label2Html(BMLabelList[i], 0, 0, TemID, null));
                    }
                }
            }
            return Content;
        }

        /// <summary>
        /// 运行Word类型标签的属性
        /// </summary>
        /// <param name="SMWord"></param>
        /// <param name="ModelName"></param>
        private void WordLabelFun(ref StyleModule_Word SMWord, string ModelName)
        {
            // The cache key "StyleModule_{ModelName}_{Id}" is only built for a numeric module Id;
            // other modules are rebuilt on every call and never stored.
            string i = "";
            if (Base.Fun.fun.pnumeric(SMWord.StyleModuleModel.Id))
            {
                i = "StyleModule_" + ModelName + "_" + SMWord.StyleModuleModel.Id;
            }
            if (i.Length > 0 && StyleModuleWordList.ContainsKey(i))
            {
                // A cached module replaces the caller's SMWord, and FromString is set from its own
                // dictionary, which holds the value stored with the entry.
                SMWord = StyleModuleWordList[i];
                SMWord.FromString = StyleModuleWordListFormString[i];
                return;
            }
            List<HtmlLabel> WordLabelList = new List<HtmlLabel>();
            // 获取所有标签,为后面使用 , 判断是否能读取数据库
            #region 获取所有标签

            string strs = "";
            // Each of the five sections is scanned for word labels and rewritten with position
            // tokens; all labels go into one list, so LabelIndex and thus the tokens stay unique
            // across sections.
            if (SMWord.StyleModuleModel.Item.Length > 0)
            {
                strs = SMWord.StyleModuleModel.Item;
                GetHtmlArray(ref strs, "word", VelbeVioDepthDefault, ref WordLabelList);
                SMWord.StyleModuleModel.Item = strs;
                   
            }
            if (SMWord.StyleModuleModel.HeaderItem.Length > 0)
            {
                strs = SMWord.StyleModuleModel.HeaderItem;
                GetHtmlArray(ref strs, "word", VelbeVioDepthDefault, ref WordLabelList);
                SMWord.StyleModuleModel.HeaderItem = strs;
            }
            if (SMWord.StyleModuleModel.AlterItem.Length > 0)
            {
                strs = SMWord.StyleModuleModel.AlterItem;
                GetHtmlArray(ref strs, "word", VelbeVioDepthDefault, ref WordLabelList);
                SMWord.StyleModuleModel.AlterItem = strs;
            }
            if (SMWord.StyleModuleModel.SeparItem.Length > 0)
            {
                strs = SMWord.StyleModuleModel.SeparItem;
                GetHtmlArray(ref strs, "word", VelbeVioDepthDefault, ref WordLabelList);
                SMWord.StyleModuleModel.SeparItem = strs;
            }
            if (SMWord.StyleModuleModel.FooterItem.Length > 0)
            {
                strs = SMWord.StyleModuleModel.FooterItem;
                GetHtmlArray(ref strs, "word", VelbeVioDepthDefault, ref WordLabelList);
                SMWord.StyleModuleModel.FooterItem = strs;
            }
            #endregion

            // WordLabel gets its own copy because WordLabelList is cleared on the next line.
            SMWord.WordLabel = new List<HtmlLabel>(WordLabelList);
            WordLabelList.Clear();
            List<string> wordString = new List<string>();
            List<string> wordStringA = new List<string>();
            #region 初始化东西
            List<Web.Model.Admin.Tem.Word> wordListTemp = new List<Web.Model.Admin.Tem.Word>();

            List<Web.Model.Admin.Tem.Relation> relationListTemp = new List<Web.Model.Admin.Tem.Relation>();
            #endregion
            // groupStatement turns true once any field uses avg or distinct and decides whether a
            // group list is built.
            bool groupStatement = false;

            //读取主模型
             SMWord.MdbModel = ReadRowsValue_Mdb(m => string.Compare(m.Shortname, ModelName,true)==0);
            // The main model is matched by Shortname ignoring case; if none is found nothing else
            // is built and nothing is cached.
            if (SMWord.MdbModel != null)
            {
                string MdbModel_ID = SMWord.MdbModel.Id;
                if (Base.Fun.fun.pnumeric(MdbModel_ID))
                {
                    #region 设置主体 数据读取属性

                    SMWord.SqlLink = SMWord.MdbModel.SqlLink;
                    SMWord.GroupMdb.Add(ModelName);
                   
                    // The FROM text starts with the main table aliased by ModelName plus the
                    // WithNOLOCK text; joined models are added later by FromValue.
                    SMWord.FromString = "[" + SMWord.MdbModel.Mdbname + "] as [" + ModelName + "]" + WithNOLOCK(SMWord.MdbModel.SqlLink) + " ";

                    string MdbIdn = "0";
                    SMWord.RelationList = ReadRelation(MdbModel_ID);
                    SMWord.WordList = ReadWordList(MdbModel_ID);
                    #endregion
                    // Every label adds exactly one WordLabelName entry, -1 when it cannot be
                    // resolved and otherwise an index into WordName, so the two lists stay aligned
                    // by position.
                    foreach (HtmlLabel I_Label in SMWord.WordLabel)
                    {

                        if (I_Label.Model_Word != null)
                        {
                            SMWord.WordLabelHtml.Add(I_Label.UrlCount);
                            SMWord.WordLabelStyle.Add(I_Label.Model_Word);
                           
                            // A word label name must have the form "Model.Field"; any other number
                            // of dot parts gives -1.
                            string[] W_Name1 = I_Label.Model_Word.Name.Split('.');
                            if (W_Name1.Length == 2)
                            {
                              //看属于哪个模型表
                                if (W_Name1[0].Equals(ModelName))
                                {
                                    MdbIdn = MdbModel_ID;
                                }
                                else
                                {
                                    // Other models are looked up by an exact, case-sensitive
                                    // Shortname match, unlike the main model.
                                    MdbIdn = ReadRowsValue_Mdb(m => m.Shortname == W_Name1[0]).Id;
                                }

                                if (Base.Fun.fun.pnumeric(MdbIdn))
                                {
                              
                                        wordListTemp.Clear();
                                        wordListTemp = ReadWordList(MdbIdn);
                                 
                                       
                                    //连接的表存在
                                 
                                    Web.Model.Admin.Tem.Word wordModel = ReadRowsValue_Word(wordListTemp,  w => w.Mdbid == MdbIdn && w.Wordname == W_Name1[1]);
                                    // A word with an empty Wordname counts as not found and the
                                    // label gets -1.
                                    if (!string.IsNullOrEmpty(wordModel.Wordname))
                                    {
                                      
                                        relationListTemp.Clear();
                                        relationListTemp= new List<Web.Model.Admin.Tem.Relation>();
                                        if (!W_Name1[0].Equals(ModelName))
                                        {
                                            // A field from another model needs a relation between
                                            // that model and the main one in either direction;
                                            // without one the label gets -1 and the loop moves on.
                                            if ((relationListTemp = ReadRows_Relation(SMWord.RelationList, r => r.Mdbid == MdbModel_ID && r.Relationid == MdbIdn || r.Mdbid == MdbIdn && r.Relationid == MdbModel_ID)).Count <=0)
                                            {
                                                //没找到相应的关系
                                                SMWord.WordLabelName.Add(-1);
                                                continue;
                                            }
                                        }

                                        // Each other model is joined into FromString once;
                                        // GroupMdb records which models are already present.
                                        if (!W_Name1[0].Equals(ModelName) && !SMWord.GroupMdb.Contains(W_Name1[0]))
                                        {
                                            SMWord.GroupMdb.Add(W_Name1[0]);
                                            SMWord.FromString = FromValue(ModelName, SMWord.FromString, relationListTemp, MdbIdn, W_Name1[0], SMWord.WordList, wordListTemp);
                                        }

                                        #region 声明主体
                                        // Labels naming the same field share one WordName entry,
                                        // so the field is selected once.
                                        int WordName_I = SMWord.WordName.IndexOf(I_Label.Model_Word.Name);
                                        if (WordName_I == -1)
                                        {
                                            // The Fun value from the label's Style is only used
                                            // when it appears in the comma-separated SqlFun list;
                                            // wrapping both in commas makes only whole names
                                            // match, so "avg" matches but "av" does not.
                                            string w_Fun = Base.Fun.Regxp.RegExpValue(I_Label.Model_Word.Style, "Fun");
                                       
                                            if (w_Fun.Length > 0  && SqlFun.Contains("," + w_Fun + ","))
                                            {
                                                if (!groupStatement && ",avg,distinct,".Contains("," + w_Fun + ","))
                                                {
                                                    groupStatement = true;
                                                }
                                                wordString.Add(w_Fun);
                                            }
                                            else
                                            {
                                                wordString.Add("");
                                            }
                                            SMWord.WordName.Add(I_Label.Model_Word.Name);
                                            SMWord.WordInfo.Add(new WordInfoModel(wordModel.IsProperty, wordModel.Type));
                                            SMWord.WordLabelName.Add(SMWord.WordName.Count - 1);
                                        }
                                        else
                                        {
                                            SMWord.WordLabelName.Add(WordName_I);
                                        }
                                        #endregion
                                    }
                                    else
                                    {
                                        SMWord.WordLabelName.Add(-1);
                                    }

                                }
                                else
                                {
                                    SMWord.WordLabelName.Add(-1);
                                }
                            }
                            else
                            {
                                SMWord.WordLabelName.Add(-1);
                            }
                        }
                        else
                        {
                            SMWord.WordLabelName.Add(-1);
                        }
                    }

                    // wordString was filled in step with WordName, so index w_I gives the function
                    // for that field.
                    if (SMWord.WordName.Count > 0)
                    {
                        string[] W_Arr = null;
                        for (int w_I = 0; w_I < SMWord.WordName.Count; w_I++)
                        {
                            W_Arr = SMWord.WordName[w_I].Split('.');
                            // Only fields whose model is in GroupMdb are selected.
                            if (SMWord.GroupMdb.Contains(W_Arr[0]))
                            {
                                if (wordString[w_I].Length > 0)
                                {
                                    if (wordString[w_I].Equals("distinct", StringComparison.CurrentCultureIgnoreCase))
                                    {
                                        // distinct is moved to the front of the list. Example: M.a
                                        // with distinct and M.b plain give "distinct
                                        // [M].[a],[M].[b],", and avg on M.c adds "avg([M].[c]),".
                                        SMWord.WordString.Insert(0, wordString[w_I]);
                                        SMWord.WordString.Append(" [" + W_Arr[0] + "].[" + W_Arr[1] + "],");
                                    }
                                    else
                                    {
                                        SMWord.WordString.Append(wordString[w_I] + "([" + W_Arr[0] + "].[" + W_Arr[1] + "]),");
                                    }
                                }
                                else
                                {
                                    SMWord.WordString.Append("[" + W_Arr[0] + "].[" + W_Arr[1] + "],");
                                }
                                // With grouping on, every field not wrapped in avg is added once
                                // to the group list, in the unbracketed "Model.Field" form.
                                if (groupStatement && !wordString[w_I].Equals("avg", StringComparison.OrdinalIgnoreCase) && wordStringA.IndexOf(SMWord.WordName[w_I].ToString()) == -1)
                                {
                                    wordStringA.Add(SMWord.WordName[w_I].ToString());
                                }
                            }
                        }
                        W_Arr = null;
                        if (SMWord.WordString.Length > 0)
                        {
                            // The trailing comma left by the loop is removed.
                            SMWord.WordString = SMWord.WordString.Remove(SMWord.WordString.Length - 1, 1);
                        }
                        if (groupStatement && wordStringA.Count > 0)
                        {

                            for (int w_I = 0; w_I < wordStringA.Count; w_I++)
                            {
                                SMWord.WordGroup.Append(wordStringA[w_I].ToString() + ",");
                            }
                            if (SMWord.WordGroup.Length > 0)
                            {
                                SMWord.WordGroup = SMWord.WordGroup.Remove(SMWord.WordGroup.Length - 1, 1);
                            }
                        }
                    }

                    // Only modules with a numeric Id are cached, together with the FromString
                    // built here.
                    if (i.Length > 0)
                    {
                        StyleModuleWordList.Add(i, SMWord);
                        StyleModuleWordListFormString.Add(i, SMWord.FromString);
                    }
                }
            }
            wordListTemp.Clear();
            relationListTemp.Clear();
            wordString.Clear();
            wordStringA.Clear();
        }
        
        #endregion

        #region 标签处理

        /// <summary>
        /// 获取标签,不改变传入内容
        /// </summary>
        /// <param name="HtmlContent"></param>
        /// <param name="Type"></param>
        /// <param name="VelbeVioDepth"></param>
        /// <returns></returns>
        public List<HtmlLabel> GetHtmlArrayNoReplace(string HtmlContent, string Type, int VelbeVioDepth)
        {
            // The string is passed by value, so the token rewriting done inside GetHtmlArray
            // changes only the local copy and the caller's text stays as it was.
            return GetHtmlArray(ref HtmlContent, Type, VelbeVioDepth);
        }
        public List<HtmlLabel> GetHtmlArray(ref string HtmlContent, string Type, int VelbeVioDepth)
        {
            List<HtmlLabel> HtmlLabelList = new List<HtmlLabel>();
            GetHtmlArray(ref HtmlContent, Type, VelbeVioDepth, ref HtmlLabelList);
            return HtmlLabelList;
        }
        public void GetHtmlArray(ref string HtmlContent, string Type, int VelbeVioDepth,ref List<HtmlLabel> HtmlLabelList)
        {
            // Content without both "velbevio" and "type" leaves the list and the text unchanged.
            if (HtmlContent.Contains("velbevio") && HtmlContent.Contains("type"))
            {
                // Type is lowercased and split on '|', so "list|var" accepts either label type.
                string[] TypeArray = Type.ToLower().Split('|');
                // MHtml is the working copy that is scanned and cut down, while HtmlContent
                // receives the position tokens.
                string MHtml = HtmlContent;

                // varCache keys run from 1 in insertion order and match the "()(V{key}V)()"
                // placeholders used below.
                Dictionary<int, HtmlLabel> varCache = new Dictionary<int, HtmlLabel>();
                #region 对于 For 和 Var 以及 List 循环体识别后续操作
                // For word and pagelist scans, list, var and factor_for labels are found first and
                // their bodies or format values stashed behind placeholders, so word labels inside
                // them are not collected by this scan.
                if (Type.Equals("word") || Type.Equals("pagelist"))
                {
                    List<HtmlLabel> ListTemp = GetHtmlArray(ref  MHtml, Type.Equals("pagelist") ? "list|factor_for" : "list|var", VelbeVioDepthDefault);
                    if (ListTemp.Count > 0)
                    {
                        string labelContent = "";
                        string outString = "";
                        bool noReplace = true;
                        foreach (HtmlLabel item in ListTemp)
                        {
                            labelContent = item.LabelString;
                            try
                            {
                                switch (item.LabelType)
                                {
                                    case "var":
                                        if (item.Model_Var.Format != null && item.Model_Var.Format.Name.Length > 0)
                                        {
                                            XmlHelper Xmlh = new XmlHelper("", labelContent);

                                            string tempstr = Xmlh.GetAttributeValue("velbevio", "format");
                                            noReplace = true;
                                            // The first stashed item gets key 1 and placeholder
                                            // "()(V1V)()", the second key 2, and so on.
                                            varCache.Add(varCache.Count + 1, item);
                                            Xmlh.SetAttributeValue("velbevio", "format", "()(V" + varCache.Count.ToString() + "V)()");
                                            varCache[varCache.Count].LabelHtmlString = tempstr;
                                            labelContent = Xmlh.Save();
                                            Xmlh.Dispose();
                                        }
                                        else
                                        {
                                            noReplace = false;
                                        }
                                        break;
                                    case "list":
                                        if (item.Model_List.Item.Trim().Length > 0)
                                        {
                                            XmlHelper Xmlh = new XmlHelper("", labelContent);
                                            outString = Xmlh.GetValue("velbevio");
                                            noReplace = true;
                                            varCache.Add(varCache.Count + 1, item);
                                            Xmlh.SetValue("velbevio", "()(V" + varCache.Count.ToString() + "V)()");
                                            varCache[varCache.Count].LabelHtmlString = outString;

                                            labelContent = Xmlh.Save();
                                            Xmlh.Dispose();
                                        }
                                        else
                                        {
                                            noReplace = false;
                                        }
                                        break;
                                    case "factor_for":
                                        if (item.Model_For.Item.Count > 0)
                                        {
                                            XmlHelper Xmlh = new XmlHelper("", labelContent);
                                            outString = Xmlh.GetValue("velbevio");
                                            noReplace = true;
                                            varCache.Add(varCache.Count + 1, item);
                                            Xmlh.SetValue("velbevio", "()(V" + varCache.Count.ToString() + "V)()");
                                            varCache[varCache.Count].LabelHtmlString = outString;

                                            labelContent = Xmlh.Save();
                                            Xmlh.Dispose();
                                        }
                                        else
                                        {
                                            noReplace = false;
                                        }
                                        break;
                                }
                            }
                            catch (Exception)
                            {
                                noReplace = false;
                            }

                            // A stashed label goes back into MHtml with its placeholder version
                            // through UrlHtml; a label with nothing to stash, or whose XML
                            // handling threw, is restored as its original text.
                            if (noReplace)
                            {
                                MHtml = MHtml.Replace(item.LabelPosition, UrlHtml(labelContent, item.UrlCount));
                            }
                            else
                            {
                                MHtml = MHtml.Replace(item.LabelPosition, item.LabelHtmlString);
                            }
                        }
                        // HtmlContent takes the placeholder version only when something was
                        // stashed.
                        if (varCache.Count > 0)
                        {
                            HtmlContent = MHtml;
                        }
                    }
                    ListTemp.Clear();
                    ListTemp = null;
                }
                #endregion
                int iDepth = 0;
                #region  循环标签为 TypeArray 内容 字符串数组
                for (iDepth = 0; iDepth < VelbeVioDepth; iDepth++)
                {
                    if (!MHtml.Contains("<velbevio") || !MHtml.Contains("type=") || !GetHtmlArray_TypeExist(TypeArray, MHtml))
                    {
                        // Stops early once no velbevio tag with a wanted type is left, so VelbeVioDepth
                        // is only an upper bound on passes.
                        break;
                    }

                    // The pass index is handed on as each label's UrlCount and is the level passed
                    // to UrlHtml when forming the text matched in HtmlContent.
                    ForGetHtmlArray(ref HtmlContent, ref MHtml, ref HtmlLabelList, TypeArray, iDepth);

                    // Literal angle brackets are removed and ToUrlHtml is applied with 1, so the
                    // next pass only finds tags that show up as "<velbevio" after this step.
                    MHtml = MHtml.Replace("<", "").Replace(">", "");
                    MHtml = ToUrlHtml(MHtml, 1);
                }
                #endregion
                #region 对于var和 list 内容替换HtmlContent内容
                // The stashed content is put back through UrlHtml with each item's UrlCount after
                // all passes, so it never took part in the scan.
                if (varCache.Count > 0)
                {
                    string value = "";
                    foreach (int I_Key in varCache.Keys)
                    {
                        value = UrlHtml(varCache[I_Key].LabelHtmlString, varCache[I_Key].UrlCount);
                        HtmlContent = HtmlContent.Replace("()(V" + I_Key.ToString() + "V)()", value);
                    }
                }
                #endregion
            }
        }
        /// <summary>
        /// 判断 类型是否存在
        /// </summary>
        /// <param name="TypeList"></param>
        /// <param name="LabelString"></param>
        /// <returns></returns>
        private bool GetHtmlArray_TypeExist(string[] TypeList, string LabelString)
        {
            // A null type list accepts every label.
            bool result = false;
            if (TypeList != null)
            {
                foreach (string Type_S in TypeList)
                {
                    // A type matches either as " type=\"x\"" ignoring case, or in percent-encoded
                    // form where "20type%" and "22x%" both appear (space as %20, quote as %22).
                    if (LabelString.IndexOf(" type=\"" + Type_S + "\"", StringComparison.OrdinalIgnoreCase) != -1
                           || (LabelString.Contains("20type%") && LabelString.IndexOf("22" + Type_S + "%", StringComparison.OrdinalIgnoreCase) != -1))
                    {
                        result = true;
                        break;
                    }
                }
            }
            else
            {
                result = true;
            }
            return result;
        }
        private void ForGetHtmlArray(ref string HtmlContent,ref string strs,ref List<HtmlLabel> HtmlLabelList, string[] TypeArray, int Html_I)
        {
            // Labels from the filtered passes always get RunDepth 0.
            GetHtmlArray(ref HtmlContent, ref strs, ref HtmlLabelList, 0, TypeArray, Html_I);
        }
        private void GetHtmlArray(ref string HtmlContent, ref List<HtmlLabel> HtmlLabelList, int RunDepth)
        {
            // This overload scans a copy of the whole text with no type filter and the caller's
            // RunDepth.
            string strs = HtmlContent;
            GetHtmlArray(ref HtmlContent,ref strs,ref HtmlLabelList, RunDepth, null, 0);
        }
        private void GetHtmlArray(ref string HtmlContent,ref string HtmlIndexOfContent, ref List<HtmlLabel> HtmlLabelList, int RunDepth
            ,string[] TypeList, int Html_I)
        {
           
            //初始化变量
            if (HtmlIndexOfContent.Contains("<velbevio ") && HtmlIndexOfContent.Contains(" type=\"") && GetHtmlArray_IsTypeExist(TypeList, HtmlIndexOfContent))
            {
                // Each piece after splitting on "<velbevio " begins with that tag's attributes; empty
                // pieces are dropped.
                string[] strs_A = HtmlIndexOfContent.Split(new string[] { "<velbevio " }, StringSplitOptions.RemoveEmptyEntries);
                // The locals are reused for every piece and reset where needed.
                int tempindex = -1;
                string outString = "";
                string velbevioStr = "";
                bool bol = false;
                int isIndex = -1;
                // attribute is filled by LabelContentToModel, consulted by GetHtmlArray_IsVar when
                // an identical label was already recorded, and cleared when the call ends.
                Dictionary<string, int> attribute = new Dictionary<string, int>();

                foreach (string Str_A in strs_A)
                {
                    bol = false;
                    // Only pieces whose first attribute is type=" are treated as labels; a tag
                    // with any attribute before type is skipped.
                    if (Str_A.StartsWith("type=\"")) //忽略空的
                    {
                        tempindex = Str_A.IndexOf("</velbevio>");
                        if (tempindex == -1)
                        {
                            // With no closing </velbevio> the tag is taken as self-contained and cut
                            // at the first '>'.
                            outString = "<velbevio " + Str_A.Substring(0, Str_A.IndexOf(">")) + ">";
                        }
                        else
                        {
                            // The label runs to the first "</velbevio>" in this piece, which is
                            // the nearest one because any nested opening tag starts a separate
                            // piece.
                            outString = "<velbevio " + Str_A.Substring(0, tempindex) + "</velbevio>";

                            // If the opening tag itself ends with '/>', the tag is self-closing and
                            // the text after it belongs to other markup, so it is cut there.
                            tempindex = outString.IndexOf("/>");
                            // The cut is made only when "/>" is the first ">" of the label.
                            if (tempindex != -1 && tempindex + 1 == outString.IndexOf(">"))
                            {
                                outString = outString.Substring(0, tempindex) + "/>";
                            }
                        }

                        // Tags already marked velbevio="Handle" are skipped, so a tag is never picked
                        // up twice.
                        if (!outString.Contains("velbevio=\"Handle\"") && GetHtmlArray_IsType(TypeList, outString))
                        {
                            #region  第一次读取
                            velbevioStr = UrlHtml(outString, Html_I);
                            // The newest recorded label with the same UrlHtml text is reused
                            // unless GetHtmlArray_IsVar asks for a new record.
                            isIndex = HtmlLabelList.FindLastIndex(l => l.LabelHtmlString == velbevioStr);
                            if (isIndex == -1)
                            {
                                bol = true;
                            }
                            else
                            {
                                if (GetHtmlArray_IsVar(attribute, HtmlLabelList[isIndex].LabelIndex, outString))
                                {
                                    bol = true;
                                }
                            }
                            if (bol)
                            {
                                HtmlLabel htmlItem = new HtmlLabel();
                                htmlItem.LabelString = outString;
                                htmlItem.UrlCount = Html_I;
                                htmlItem.RunDepth = RunDepth;
                                // LabelIndex is the list position, giving tokens like "[0]3" for
                                // the fourth label at RunDepth 0.
                                htmlItem.LabelIndex = HtmlLabelList.Count;

                                LabelContentToModel(outString, ref htmlItem, ref attribute);

                                htmlItem.LabelHtmlString = velbevioStr;

                                //标签重组
                                htmlItem.LabelPosition = "[" + htmlItem.RunDepth.ToString() + "]" + htmlItem.LabelIndex.ToString();

                                // The label's UrlHtml text in HtmlContent is swapped for its token
                                // and the raw label is removed from the scan copy, each through
                                // TextReplace with a count of 1.
                                HtmlContent = TextReplace(HtmlContent, htmlItem.LabelHtmlString, htmlItem.LabelPosition, 1);
                                HtmlIndexOfContent = TextReplace(HtmlIndexOfContent, htmlItem.LabelString, "", 1);
                                HtmlLabelList.Add(htmlItem);
                            }
                            else
                            {
                                //第二次读取   
                                HtmlLabelList[isIndex].ReplaceCount += 1;

                                var htmlLabel = HtmlLabelList[isIndex];

                                HtmlContent = TextReplace(HtmlContent, htmlLabel.LabelHtmlString, htmlLabel.LabelPosition, 1);
                                HtmlIndexOfContent = TextReplace(HtmlIndexOfContent, htmlLabel.LabelString, "", 1);
                            }
                            #endregion
                        }
                    }
                }
                // The piece array and attribute values are dropped so nothing carries over to the
                // next call.
                strs_A = null;
                attribute.Clear();
            }
        }
        #endregion
    }
}
