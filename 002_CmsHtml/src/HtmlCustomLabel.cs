/*
 * Turns template label attributes into SQL text and HTML fragments. SelFunWhile reads title,
 * keyword and description columns for a model and, when they are empty, follows a model relation
 * to a linked record and tries there. ReadNavigate walks parent links upward to build a breadcrumb
 * trail. AtFunToStr parses a label and passes its At string to AtFun. AtFun turns
 * semicolon-separated field conditions into a WHERE fragment, joins related models into a FROM
 * string shared by ref, and records request parameters in GetPostString. Both recursive walks stop
 * after one hundred levels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Web;
using System.Text;
using System.ComponentModel;
using System.Xml.Linq;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Base.Fun;
using CmsHtml.Model;
using Winista.Text.HtmlParser;
using Winista.Text.HtmlParser.Lex;
using Winista.Text.HtmlParser.Util;

namespace CmsHtml
{
    /// <summary>
    /// 
    /// 自定义标签
    /// </summary>
    public partial class Html
    {
        // 自定义变量 使用
        private string SelFunWhile(HtmlLabel LabelHtml, string TemID, ref int WhileI, string MdbID, string Name, string[] valField, int valI, string[] rec, int recI, string[] view, bool ishtml, string AtString, Model.Label.Seo_Style styleModel)
        {
            // Builds title, keywords and description text from one row of model MdbID filtered by
            // AtString. When those columns are all empty but the row holds a numeric link value,
            // it recurses into a related model with a WHERE on that link. WhileI is passed by ref,
            // so the hundred-call limit counts every level of one chain.
            string fills = "";
            if (styleModel != null)
            {
                fills = styleModel.Fill;
            }
            System.Text.StringBuilder str = new System.Text.StringBuilder();
            // Once one hundred calls have run, this level returns an empty string.
            if (WhileI < 100)
            {
                WhileI++;
                // 填充内容 标题 关键词 简述
                string[] Wall = valField[valI].Split(new char[] { ',' });
                string WebTitle = "";
                string WebKeyWords = "";
                string WebDescription = "";
                if (Wall.Length == view.Length)
                {
                    for (int i = 0; i < view.Length; i++)
                    {
                        switch (view[i])
                        {
                            case "0": WebTitle = Wall[i]; break;
                            case "1": WebKeyWords = Wall[i]; break;
                            case "2": WebDescription = Wall[i]; break;
                        }
                    }
                    // The first comma-separated part of rec[recI] names the model to fall back to.
                    // A ",1" suffix on the same entry is checked further down.
                    string RecName = rec[recI].Split(new char[] { ',' })[0];
                    // 读取模型关系
                    var RelationList = ReadRelation(MdbID);
                    var WordList = ReadWordList(MdbID);
                    Web.Model.Admin.Tem.Mdb mdbmodel = ReadRowsValue_Mdb(m => m.Id == MdbID);
                    // The model table is aliased as Name, so every column below is written as
                    // [Name].[field]. The recursive call reuses the same alias scheme with the new
                    // model's name.
                    string FlomSqlId = "[" + mdbmodel.Mdbname + "] as [" + Name + "]" + WithNOLOCK(mdbmodel.SqlLink) + " ";
                    // Each chosen field name goes through fun.NoCon and is kept only if the word
                    // list shows it as a field of this model. Otherwise it is blanked and left out
                    // of the SELECT.
                    if (WebTitle.Length > 0)
                    {
                        WebTitle = fun.NoCon(WebTitle);
                        if (!ReadRowsBool_Word(WordList, w => w.Mdbid == MdbID && w.Wordname == WebTitle)) WebTitle = "";
                    }
                    if (WebKeyWords.Length > 0)
                    {
                        WebKeyWords = fun.NoCon(WebKeyWords);
                        if (!ReadRowsBool_Word(WordList, w => w.Mdbid == MdbID && w.Wordname == WebKeyWords)) WebKeyWords = "";
                    }
                    if (WebDescription.Length > 0)
                    {
                        WebDescription = fun.NoCon(WebDescription);
                        if (!ReadRowsBool_Word(WordList, w => w.Mdbid == MdbID && w.Wordname == WebDescription)) WebDescription = "";
                    }
                    // When no valid field is left, no query runs and the result stays empty.
                    if (WebTitle.Length > 0 || WebKeyWords.Length > 0 || WebDescription.Length > 0)
                    {
                        string MdbWName = "";
                        string RelWName = "";
                        string nMdbId = "";
                        // Looks up the fallback model by short name and, if its id is numeric, the
                        // relation from this model to it. MdbWName is this model's link column and
                        // RelWName is the column it matches in the related model. Only the first
                        // matching relation is used.
                        if (RecName.Length > 0)
                        {
                            nMdbId = ReadRowsValue_Mdb(m => m.Shortname == RecName).Id;
                            if (fun.pnumeric(nMdbId))
                            {
                                var MdbRelationList = ReadRows_Relation(RelationList, r => r.Relationid == nMdbId && r.Mdbid == MdbID);
                                if (MdbRelationList.Count > 0)
                                {
                                    string MdbWordId = MdbRelationList[0].MdbWordid;
                                    string RelWordId = MdbRelationList[0].RelationWordid;
                                    MdbWName = ReadRowsValue_Word(WordList, w => w.Id == MdbWordId).Wordname;
                                    RelWName = ReadRowsValue_Word(WordList, w => w.Id == RelWordId).Wordname;
                                }
                                MdbRelationList.Clear(); MdbRelationList = null;
                            }
                        }
                        string SqlString = mdbmodel.SqlLink;
                        // Each present column is listed with a trailing comma, and TrimEnd removes
                        // the last one. The link column MdbWName is selected too, so its value can
                        // drive the recursion. Example: only a title and a link give "Select
                        // [N].[Title],[N].[Pid] From ...".
                        string list = ("Select " + (WebTitle.Length>0? "["+Name+"].["+WebTitle+"]," : "") + (WebKeyWords.Length>0? "["+Name+"].["+WebKeyWords+"]," : "") +
                            (WebDescription.Length>0? "["+Name+"].["+WebDescription+"]," : "") + (MdbWName.Length>0? "["+Name+"].["+MdbWName+"]," : "")).TrimEnd(',') + 
                            " From "+FlomSqlId+" "+AtString;
                        DataTable pt = ReadDataTable(SqlString, list, TemID, LabelHtml.RunDepth);
                        if (pt.Rows.Count > 0)
                        {
                            bool isvar = false;
                            // Checks only the first row and at most view.Length columns. The link
                            // column does not count, so a row that holds nothing but a link value
                            // goes to the relation branch instead.
                            for (int col = 0; col < pt.Columns.Count && col < view.Length; col++)
                            {
                                if (pt.Rows[0][col].ToString().Length > 0 && !pt.Columns[col].ColumnName.Equals(MdbWName)) { isvar = true; }
                            }
                            // 如果有变量
                            if (isvar)
                            {
                                // Each non-empty value is run through Transformation with the
                                // style's Fill. With ishtml it is wrapped in a title or meta tag
                                // ending in a line break; otherwise the raw texts are simply
                                // concatenated.
                                if(!string.IsNullOrEmpty(WebTitle) && pt.Rows[0][WebTitle].ToString().Length > 0)
                                {
                                    if (ishtml) str.Append("\t<title>" + Transformation(pt.Rows[0][WebTitle].ToString(), fills) + "</title>\r\n");
                                    else str.Append(Transformation(pt.Rows[0][WebTitle].ToString(), fills));
                                }
                                if (!string.IsNullOrEmpty(WebKeyWords) && pt.Rows[0][WebKeyWords].ToString().Length > 0)
                                {
                                    if (ishtml) str.Append("\t<meta name=\"Keywords\" content=\"" + Transformation(pt.Rows[0][WebKeyWords].ToString(), fills) + "\" />\r\n");
                                    else str.Append(Transformation(pt.Rows[0][WebKeyWords].ToString(), fills));
                                }
                                if (!string.IsNullOrEmpty(WebDescription) && pt.Rows[0][WebDescription].ToString().Length > 0)
                                {
                                    if (ishtml) str.Append("\t<meta name=\"Description\" content=\"" + Transformation(pt.Rows[0][WebDescription].ToString(), fills) + "\" />\r\n");
                                    else str.Append(Transformation(pt.Rows[0][WebDescription].ToString(), fills));
                                }
                            }
                            else if (RelWName.Length > 0 && MdbWName.Length > 0 && fun.pnumeric(pt.Rows[0][MdbWName].ToString()))
                            {
                                // 读取新地址
                                if (rec[recI].EndsWith(",1"))
                                {
                                    // A ",1" suffix on the current rec entry moves the walk to the
                                    // fallback model whose relation was read above.
                                    Name = RecName;
                                    MdbID = nMdbId;
                                }
                                else if (recI + 1 < rec.Length)
                                {
                                    // Otherwise the next rec entry names the model to move to, and
                                    // its id is looked up by short name. When neither applies,
                                    // Name and MdbID keep their current values.
                                    recI++;
                                    Name = rec[recI].Split(new char[] { ',' })[0];
                                    MdbID = ReadRowsValue_Mdb(m => m.Shortname == Name).Id;
                                }
                                // The recursive call filters the new model by its RelWName column
                                // equal to the numeric link value read here, for example " Where
                                // [Cat].[Id]=12". Its output becomes this level's result.
                                if (Name.Length > 0 && fun.pnumeric(MdbID) && valI + 1 <= valField.Length)
                                    str.Append(SelFunWhile(LabelHtml, TemID, ref WhileI, MdbID, Name, valField, valI, rec, recI, view, ishtml, " Where [" + Name + "].[" + RelWName + "]=" + pt.Rows[0][MdbWName].ToString(), styleModel));
                            }
                        }
                        pt.Dispose();
                    }
                    WordList.Clear(); WordList = null;
                    RelationList.Clear(); RelationList = null;
                }
            }
            return str.ToString();
        }

        private string ReadNavigate(HtmlLabel LabelHtml, string TemID, string From, string Word, string Where, string Way, string WString, string RelWord, int Jl, string RecWhere, string WordUrl, string sqlLink, string Current, string WordTitleFill)
        {
            // Builds a breadcrumb by reading one row, emitting it, and recursing with the row's
            // first column as the RelWord value of the next row. Jl is passed by value, so after
            // this increment it equals the depth of the current call. Columns are used by position
            // in Word: index 0 is the link, 2 the shown title and 3 the URL.
            Jl++;
            StringBuilder str = new StringBuilder();
            if (Jl < 100)
            {
                // When RecWhere is set and the current row also satisfies it, isRec becomes false
                // and this row's item is left out, while the walk still continues through its
                // link. The extra query appends " and (...)", so Where must already hold a Where
                // clause.
                bool isRec = true;
                if (RecWhere.Length > 0)
                {
                    if (ReadDataStr(sqlLink, "Select top 1 " + Word + " " + From + " " + Where + " and (" + RecWhere + ")", TemID, LabelHtml.RunDepth).Length > 0) isRec = false;
                }
                DataTable pt = ReadDataTable(sqlLink, "Select "+Word+" "+From+" "+Where, TemID, LabelHtml.RunDepth);
                if (pt.Rows.Count > 0)
                {
                    // 结合Relation.IsHtml 去掉或 增加 标页匹配  默认匹配
                    bool isActive = Jl == 1 && Current.Length > 0;
                    // Only the row at depth one gets the Current class, either on its link or as a
                    // span around its title. Way "0" emits this row first, each item preceded by
                    // WString, then its ancestors. Any other Way emits ancestors first and follows
                    // each item with WString. Example: rows A then its parent B give
                    // WString+A+WString+B for Way "0" and B+WString+A+WString otherwise.
                    if (Way.Equals("0"))
                    {
                        str.Append(
                            (isRec ? WString +
                            (WordUrl.Length > 0 && pt.Rows[0][3].ToString().Length > 0 ?
                            "<a href=\"" + pt.Rows[0][3].ToString() + "\""+(isActive? " class=\""+Current+"\"" : "")+">" + Transformation(pt.Rows[0][2].ToString(), WordTitleFill) + "</a>" :
                            (isActive?"<span class=\""+Current+"\">":"") + Transformation(pt.Rows[0][2].ToString(), WordTitleFill) + (isActive ? "</span>" : "")) : "") +
                            (fun.pnumeric(pt.Rows[0][0].ToString()) ? ReadNavigate(LabelHtml, TemID, From, Word, "Where " + RelWord + "=" + pt.Rows[0][0].ToString(), Way, WString, RelWord, Jl, RecWhere, WordUrl, sqlLink, Current, WordTitleFill) : "")
                            );
                    }
                    else
                    {
                        // The builder is still empty, so inserting at index 0 acts as an append.
                        // Recursion happens only while column 0 is numeric; a non-numeric link
                        // ends the trail.
                        str.Insert(0, (fun.pnumeric(pt.Rows[0][0].ToString()) ? ReadNavigate(LabelHtml, TemID, From, Word, "Where " + RelWord + "=" + pt.Rows[0][0].ToString(), Way, WString, RelWord, Jl, RecWhere, WordUrl, sqlLink, Current, WordTitleFill) : "") +
                            (isRec ? (WordUrl.Length > 0 && pt.Rows[0][3].ToString().Length > 0 ?
                            "<a href=\"" + pt.Rows[0][3].ToString() + "\"" + (isActive ? " class=\"" + Current + "\"" : "") + ">" + Transformation(pt.Rows[0][2].ToString(), WordTitleFill) + "</a>" :
                            (isActive ? "<span class=\"" + Current + "\">" : "") + Transformation(pt.Rows[0][2].ToString(), WordTitleFill) + (isActive ? "</span>" : "")) + WString : "")
                            );
                    }
                }
                pt.Dispose();
            }
            return str.ToString();
        }

        /// <summary>
        /// Resolves the GetWhere or At attribute of a label string into a condition for model MdbId
        /// aliased as Name. Returns an empty string when AT is empty or the label yields no list
        /// model.
        /// </summary>
        public string AtFunToStr(string SqlLink, string AT, string MdbId, string Name)
        {
            string list = "";
            if (AT.Length > 0)
            {
                // 标签分析
                HtmlLabel Html = new HtmlLabel();
                Dictionary<string, int> pLabInt = new Dictionary<string, int>();
                LabelContentToModel(AT, ref Html, ref pLabInt);
                if (Html.Model_List != null)
                {
                    int RunDepth = 1;
                    // GetWhere takes priority and is expanded as a label with TemID "0" and no
                    // page data; At is then ignored.
                    if (Html.Model_List.GetWhere.Length > 0) //自定义变量中
                    {
                        list = VelbeVioLabel(Html.Model_List.GetWhere, RunDepth, "0", (Model.PageData)null);
                    }
                    else if (Html.Model_List.At.Length > 0)
                    {
                        // A fresh join list and FROM string are used. The FROM text that AtFun
                        // builds for related models is discarded, and only the condition is
                        // returned.
                        List<string> YMdbCon = new List<string>();
                        string FromString = "";
                        var RelationList = ReadRelation(MdbId);
                        var WordList = ReadWordList(MdbId);
                        list = AtFun(SqlLink, Html.Model_List.At, MdbId, Name, ref YMdbCon, ref FromString, RelationList, WordList, "0", RunDepth, null);WordList.Clear(); WordList = null; RelationList.Clear(); RelationList = null; YMdbCon.Clear(); YMdbCon = null;
                    }
                }
                pLabInt.Clear();
            }
            return list;
        }

        /// AT / 关系查询 
        private string AtFun(string SqlLink, string AT, string MdbId, string Name, ref List<string> YMdbCon, ref string FromString, List<Web.Model.Admin.Tem.Relation> RelationList, List<Web.Model.Admin.Tem.Word> WordList, string TemID, int RunDepth, Model.PageData DataPageCount)
        {
            // Converts an At string into SQL condition text for model MdbId aliased as Name.
            // Conditions on other models are allowed only when RelationList links them to MdbId.
            // Each such model is joined once: it is tracked in YMdbCon and appended to FromString
            // through FromValue, and both are shared with the caller by ref. The result is finally
            // combined with the model's default condition.
            string list = "";
            string wheres = "";
            System.Text.StringBuilder wordList = new StringBuilder();
            if (AT.Length > 0)
            {
                // HTML-escaped comparison signs are restored before parsing, so "&lt;" in a label
                // works as an operator.
                AT = AT.Replace("&lt;", "<").Replace("&gt;", ">");//AT转义
                string[] atWorkList = AT.Split(new char[] { ';' });
                string wStr = " and ";
                string iGet = "";
                if (atWorkList.Length > 0)
                {
                    /// 标识（0 = 方法 1 = 参数）
                    if (atWorkList[0].Split(new char[] { ':' }).Length >= 4)
                    {
                        // 方法查询
                        wStr = "";
                        // Four or more colon-separated parts in the first entry select the form
                        // Connector:OpenParen:Model.Field:Operator[:Value][:CloseParen]. wStr is
                        // empty because the connector comes from attrib[0], not from the fragment
                        // builders.
                        wheres = "";
                        bool YadSql = false;
                        List<Web.Model.Admin.Tem.Word> nWordList = new List<Web.Model.Admin.Tem.Word>();
                        List<Web.Model.Admin.Tem.Relation> nRelationList = new List<Web.Model.Admin.Tem.Relation>();
                        Web.Model.Admin.Tem.Word nWord = new Web.Model.Admin.Tem.Word();
                        for (int i = 0; i < atWorkList.Length; i++)
                        {
                            if (atWorkList[i].Trim().Length > 0)
                            {
                                string[] attrib = atWorkList[i].Split(new char[] { ':' });
                                string[] modelName = attrib[2].Split(new char[] { '.' });
                                // Only Model.Field references are handled. The model is found by
                                // short name, and the field must exist in that model's word list;
                                // otherwise the entry adds nothing.
                                if (modelName.Length > 1)
                                {
                                    // 指定模型内容处理 如 Select News.Name Article from News
                                    string nMdbId = ReadRowsValue_Mdb(m => m.Shortname == modelName[0]).Id;
                                    if (fun.pnumeric(nMdbId))
                                    {
                                        nWordList = ReadWordList(nMdbId);
                                        nWord = ReadRowsValue_Word(nWordList, w => w.Mdbid == nMdbId && w.Wordname == modelName[1]);
                                        // 关键内容存在
                                        if (!string.IsNullOrEmpty(nWord.Wordname))
                                        {
                                            // 模型重复时 不进行模型关系验证
                                            if (!YMdbCon.Contains(modelName[0]) && MdbId != nMdbId)
                                            {
                                                // A model not yet joined and different from MdbId
                                                // needs a relation in either direction. With one, it
                                                // is recorded in YMdbCon and joined into FromString
                                                // once. Without one, continue skips the whole entry,
                                                // including its parentheses.
                                                nRelationList = ReadRows_Relation(RelationList, r => r.Mdbid == MdbId && r.Relationid == nMdbId || r.Mdbid == nMdbId && r.Relationid == MdbId);
                                                if (nRelationList.Count > 0)
                                                {
                                                    YMdbCon.Add(modelName[0]);
                                                    FromString = FromValue(Name, FromString, nRelationList, nMdbId, modelName[0], WordList, nWordList);
                                                }
                                                else continue;
                                            }
                                            //类型（0 = SYS 1 = GET）
                                            if (attrib.Length >= 5)
                                            {
                                                // The value part is URL-decoded. If it looks like a
                                                // velbevio label with a type, it is rendered first
                                                // and its output becomes the value.
                                                iGet = System.Web.HttpUtility.UrlDecode(attrib[4]);
                                                if (iGet.Length > 2 && iGet.Contains("velbevio") && iGet.Contains("type")) iGet = VelbeVioLabel(iGet, RunDepth, TemID, DataPageCount);
                                                string wa = "";
                                                switch (attrib[3])
                                                {
                                                    case "SYS":
                                                    case "GET":
                                                        // With exactly five parts, the value slot may hold
                                                        // the closing ")"; then the field reference
                                                        // attrib[2] itself is the request key. GetValue
                                                        // reads the value for that key. The lower-cased text
                                                        // before the first dot is stored URL-encoded in
                                                        // GetPostString (for "News.Id" the key is "news"),
                                                        // and the first value recorded for a name is kept.
                                                        if (iGet == ")") iGet = System.Web.HttpUtility.UrlDecode(attrib[2]);
                                                        wa = GetValue(iGet);
                                                        string paramStr = iGet.Split(new char[] { '.' })[0].ToLower();
                                                        if (!GetPostString.ContainsKey(paramStr)) { GetPostString.Add(paramStr, System.Web.HttpUtility.UrlEncode(wa)); }//记录传值
                                                        wheres = WordProperty(nWord, wStr, attrib[2], "=", wa, nMdbId, SqlLink);
                                                        break;
                                                    case "LIKE":
                                                        // The LIKE variants differ only in the pattern text
                                                        // and the " not " flag passed to LikeFun. Any other
                                                        // operator goes to WordProperty with the value as
                                                        // given.
                                                        wheres = LikeFun(SqlLink, nWord, wStr, attrib[2], iGet, "", "%$%", nMdbId);
                                                        break;
                                                    case "LLIKE":
                                                        wheres = LikeFun(SqlLink, nWord, wStr, attrib[2], iGet, "", "%$", nMdbId);
                                                        break;
                                                    case "RLIKE":
                                                        wheres = LikeFun(SqlLink, nWord, wStr, attrib[2], iGet, "", "$%", nMdbId);
                                                        break;
                                                    case "NOTLIKE":
                                                        wheres = LikeFun(SqlLink, nWord, wStr, attrib[2], iGet, " not ", "%$%", nMdbId);
                                                        break;
                                                    default:
                                                        wheres = WordProperty(nWord, wStr, attrib[2], attrib[3], iGet, nMdbId, SqlLink);
                                                        break;
                                                }
                                            }
                                            else if (attrib.Length == 4)
                                            {
                                                // 同页传值
                                                if ( attrib[3].Equals("GET") || attrib[3].Equals("SYS")) {
                                                    // With four parts no value is given, so the field
                                                    // reference attrib[2] is the request key. The
                                                    // lower-cased field name is the key recorded in
                                                    // GetPostString.
                                                    string strs = GetValue(attrib[2]);
                                                    string paramStr = modelName[1].ToLower();
                                                    if (!GetPostString.ContainsKey(paramStr)) { GetPostString.Add(paramStr, System.Web.HttpUtility.UrlEncode(strs)); }//记录传值
                                                    wheres = WordProperty(nWord, wStr, attrib[2], "=", strs, nMdbId, SqlLink);
                                                }
                                            }

                                            // A connector from attrib[0] (AND or OR) is written
                                            // only between conditions, never at the start or
                                            // directly after an opening parenthesis.
                                            YadSql = !string.IsNullOrEmpty(wheres.Trim());
                                            if (YadSql && wordList.Length > 0 && !wordList.ToString().EndsWith("("))
                                            {
                                                if (attrib[0] == "AND") wordList.Append(" and "); else if (attrib[0] == "OR") wordList.Append(" or ");
                                            }
                                            if (attrib[1] == "(") wordList.Append("(");
                                            if (YadSql) wordList.Append(wheres);
                                            // A closing part ends the group. If the group got no
                                            // condition, its lone "(" is removed instead, so no
                                            // empty pair is left behind.
                                            if (attrib[attrib.Length - 1] == ")")
                                            {
                                                if (!wordList.ToString().EndsWith("(")) wordList.Append(")"); 
                                                else wordList.Remove(wordList.Length - 1, 1);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        nRelationList.Clear(); nRelationList = null;
                        nWordList.Clear(); nWordList = null;
                        // Any empty pair still left is removed, and "( )" is collapsed to "()".
                        wordList.Replace("()", "");
                        wordList.Replace("( )", "()");
                        list = wordList.ToString();
                    }
                    else
                    {
                        /// 参数查询
                        List<Web.Model.Admin.Tem.Word> nWordList = new List<Web.Model.Admin.Tem.Word>();
                        // In this form each entry is Model.Field:Operator:Value or
                        // Model.Field:GET, and a lone "(" or ")" groups entries. wStr is the
                        // connector handed to WordProperty and LikeFun: " or " inside a group and
                        // " and " outside.
                        List<Web.Model.Admin.Tem.Relation> nRelationList = new List<Web.Model.Admin.Tem.Relation>();
                        Web.Model.Admin.Tem.Word nWord = new Web.Model.Admin.Tem.Word();
                        for (int i = 0; i < atWorkList.Length; i++)
                        {
                            if (atWorkList[i].Trim().Length > 0)
                            {
                                /// 判断右括号距离，来判断字符串间隔
                                if (atWorkList[i].Equals("(")) { wordList.Append("("); wStr = " or "; }
                                if (atWorkList[i].Equals(")")) { wordList.Append(")"); wStr = " and "; }
                                string[] str = atWorkList[i].Split(new char[] { ':' });
                                string[] atDotField = str[0].Split(new char[] { '.' });
                                if (atDotField.Length > 1)
                                {
                                    // 指定模型内容处理 如 Select News.Name Article from News
                                    string nMdbId = ReadRowsValue_Mdb(m => m.Shortname == atDotField[0]).Id;
                                    if (fun.pnumeric(nMdbId))
                                    {
                                        nWordList = ReadWordList(nMdbId);
                                        nWord = ReadRowsValue_Word(nWordList, w => w.Mdbid == nMdbId && w.Wordname == atDotField[1]);
                                        // 关键内容存在
                                        if (!string.IsNullOrEmpty(nWord.Wordname))
                                        {
                                            if (!YMdbCon.Contains(atDotField[0]) && MdbId != nMdbId)
                                            {
                                                nRelationList = ReadRows_Relation(RelationList, r => r.Mdbid == MdbId && r.Relationid == nMdbId || r.Mdbid == nMdbId && r.Relationid == MdbId);
                                                if (nRelationList.Count > 0)
                                                {
                                                    YMdbCon.Add(atDotField[0]);
                                                    FromString = FromValue(Name, FromString, nRelationList, nMdbId, atDotField[0], WordList, nWordList);
                                                }
                                                else continue;
                                            }
                                            //类型（0 = SYS 1 = GET）
                                            if (str.Length == 3)
                                            {
                                                iGet = System.Web.HttpUtility.UrlDecode(str[2]);
                                                if (iGet.Length > 2 && iGet.Contains("velbevio") && iGet.Contains("type")) iGet = VelbeVioLabel(iGet, RunDepth, TemID, DataPageCount);
                                                switch (str[1])
                                                {
                                                    case "SYS":
                                                    case "GET":
                                                        string paramStr = iGet.Split(new char[] { '.' })[0].ToLower();
                                                        if (!GetPostString.ContainsKey(paramStr)) { GetPostString.Add(paramStr, System.Web.HttpUtility.UrlEncode(GetValue(iGet))); }//记录传值
                                                        wordList.Append(WordProperty(nWord, wStr, str[0], "=", GetValue(iGet), nMdbId, SqlLink));
                                                        break;
                                                    case "LIKE":
                                                        wordList.Append(LikeFun(SqlLink, nWord, wStr, str[0], iGet, "", "%$%", nMdbId));
                                                        break;
                                                    case "LLIKE":
                                                        wordList.Append(LikeFun(SqlLink, nWord, wStr, str[0], iGet, "", "%$", nMdbId));
                                                        break;
                                                    case "RLIKE":
                                                        wordList.Append(LikeFun(SqlLink, nWord, wStr, str[0], iGet, "", "$%", nMdbId));
                                                        break;
                                                    case "NOTLIKE":
                                                        wordList.Append(LikeFun(SqlLink, nWord, wStr, str[0], iGet, " not ", "%$%", nMdbId));
                                                        break;
                                                    default:
                                                        wordList.Append(WordProperty(nWord, wStr, str[0], str[1], iGet, nMdbId, SqlLink));
                                                        break;
                                                }
                                            }
                                            else if (str.Length == 2)
                                            {
                                                // 同页传值
                                                if (str[1].Equals("GET") || str[1].Equals("SYS"))
                                                {
                                                    // In the two-part form, the field reference is both
                                                    // the request key and, by its field name alone, the
                                                    // recorded parameter name.
                                                    string paramStr = atDotField[1].ToLower();
                                                    if (!GetPostString.ContainsKey(paramStr)) { GetPostString.Add(paramStr, System.Web.HttpUtility.UrlEncode(GetValue(str[0]))); }//记录传值
                                                    wordList.Append(WordProperty(nWord, wStr, str[0], "=", GetValue(str[0]), nMdbId, SqlLink));
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        nRelationList.Clear(); nRelationList = null;
                        nWordList.Clear(); nWordList = null;
                        /// 完旧类查询
                        list = wordList.ToString().TrimEnd('('); wordList = null;
                        // Unclosed "(" at the end were trimmed just above. A group starting with
                        // "( or " has that inner " or " moved out as " and (". Substring(4) then
                        // drops the leading connector: all of " or ", or " and" leaving a space
                        // that the final Trim removes. Example, if each condition starts with its
                        // connector: "( or X or Y)" becomes " and ( X or Y)", then " ( X or Y)".
                        if (list.Length > 0)
                        {
                            if (list.EndsWith("("))
                                list = list.TrimEnd(')');
                            else if (list.Equals(" or "))
                                list += ")";
                            list = list.Replace("( or ", " and ( ").Replace("()", "").Replace("( )", "()").Substring(4);
                        }
                    }
                }
            }
            // 向模型字段添加 MdbId
            string FromListDefault = "";
            // The model's default condition is combined with whatever was built. Substring(5)
            // drops its first five characters and " and " is appended; with an empty condition the
            // last four characters are cut again. Example: a default "abcdeX" gives "X and ", then
            // "X and " plus the conditions, or "X " trimmed to "X" when there are none.
            FromListDefault = FromValueDefaultValue(MdbId, Name);
            if (FromListDefault.Length > 0) { FromListDefault = FromListDefault.Substring(5) + " and "; }
            if (list.Trim().Length > 0) { if (FromListDefault.Length > 0) list = FromListDefault + list; }
            else
            { if (FromListDefault.Length > 0) list = FromListDefault.Remove(FromListDefault.Length - 4, 4).ToString(); }
            return list.Trim();
        }

    }
}
