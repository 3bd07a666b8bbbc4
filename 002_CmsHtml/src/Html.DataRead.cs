/*
 * Builds SQL text for the page's data reads and runs it. FromValue appends a join for a related
 * table to a FROM string, and FromValueDefaultValue adds extra join conditions from fields marked
 * as defaults. LikeFun and WordProperty turn a "table.field" name and a value into WHERE
 * fragments; GetValue supplies that value from the query string or the posted form. Relation and
 * field metadata come from a cache, or else from XML files or BLL reads, and are handed out as
 * fresh lists. ReadDataTable runs SQL through connections kept per link name in DataList, and
 * keeps copies of results in ReadDataTableList under an MD5 key; DisposeDataList and
 * DisposeReadData release both.
 */
using System;
using System.Data;
using System.Text;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Collections.Generic;
using Base.Conn;

namespace CmsHtml
{
    public partial class Html : System.Web.UI.Page, IDisposable
    {
        #region 一次性处理数据（合并数据）
        /// <summary>
        /// Returns ParamFromString with one join appended, for the first relation whose Relationid
        /// or Mdbid equals MdbIdn, and puts "(" in front of the whole text. Word_dt2 holds the
        /// fields of the ShortName side and Word_dt3 those of the joined side. Example: from "[A]
        /// as [a]", Jmdbname "b" and no default conditions give "([A] as [a] Left Join [B] as [b]
        /// On ([a].[x]=[b].[y]))". Calling it again on that result nests another level of balanced
        /// parentheses.
        /// </summary>
        private string FromValue(string ShortName, string ParamFromString, List<Web.Model.Admin.Tem.Relation> Relation_dr, string MdbIdn, string Jmdbname, List<Web.Model.Admin.Tem.Word> Word_dt2, List<Web.Model.Admin.Tem.Word> Word_dt3)
        {
            StringBuilder FromStrWhere = new StringBuilder();
            FromStrWhere.Append(ParamFromString);
            StringBuilder FormStrTable = new StringBuilder();
            // With no relations or an empty FROM text, nothing is added and the result equals
            // ParamFromString.
            if (Relation_dr.Count > 0 && FromStrWhere.Length > 0)
            {
                Web.Model.Admin.Tem.Mdb Mdbs = new Web.Model.Admin.Tem.Mdb();
                foreach (Web.Model.Admin.Tem.Relation R in Relation_dr)
                {
                    // Here the joined table is the relation's related side, so MdbWordid names the
                    // ShortName column and RelationWordid the joined column. The branch at 46
                    // swaps these roles.
                    if (R.Relationid.Equals(MdbIdn))
                    {
                        Mdbs = ReadRowsValue_Mdb(m => m.Id == MdbIdn);
                        // Only IsJoin "1" gives an inner join; any other value gives a left join.
                        if (R.IsJoin.Equals("1"))
                            FromStrWhere.Append(" inner Join ");
                        else
                            FromStrWhere.Append(" Left Join ");

                        FromStrWhere.Append("[" + Mdbs.Mdbname + "] as [" + Jmdbname + "]" + WithNOLOCK(Mdbs.SqlLink) + " ");
                        // ReadRowsValue_Word returns a blank Word when nothing matches, so a
                        // missing field gives an empty column name instead of an exception.
                        FromStrWhere.Append(" On ([" + ShortName + "].[" + ReadRowsValue_Word(Word_dt2, w => w.Id == R.MdbWordid).Wordname + "]=[" + Jmdbname + "].[" + ReadRowsValue_Word(Word_dt3, w => w.Id == R.RelationWordid).Wordname + "]");
                        FromStrWhere.Append(FromValueDefaultValue(MdbIdn, Jmdbname));
                        // The first ")" closes the On "(", and the second closes the "(" that
                        // FormStrTable puts in front of the whole FROM text at the return.
                        FromStrWhere.Append("))");
                        FormStrTable.Append("(");
                        // The break limits each call to one join, so FormStrTable never holds more
                        // than one "(" and the parentheses stay balanced.
                        break;
                    }
                    if (R.Mdbid.Equals(MdbIdn))
                    {
                        Mdbs = ReadRowsValue_Mdb(m => m.Id == MdbIdn);
                        if (R.IsJoin.Equals("1"))
                            FromStrWhere.Append(" inner Join ");
                        else
                            FromStrWhere.Append(" Left Join ");

                        FromStrWhere.Append("[" + Mdbs.Mdbname + "] as [" + Jmdbname + "]" + WithNOLOCK(Mdbs.SqlLink) + " ");
                        FromStrWhere.Append(" On ([" + ShortName + "].[" + ReadRowsValue_Word(Word_dt2, w => w.Id == R.RelationWordid).Wordname + "]=[" + Jmdbname + "].[" + ReadRowsValue_Word(Word_dt3, w => w.Id == R.MdbWordid).Wordname + "]");
                        FromStrWhere.Append(FromValueDefaultValue(MdbIdn, Jmdbname));
                        FromStrWhere.Append("))");
                        FormStrTable.Append("(");
                        break;
                    }
                }
            }
            // The prefix goes before the whole FROM text, which is what the "))" appended above
            // closes.
            return FormStrTable.ToString() + FromStrWhere.ToString();
        }

        /// <summary>
        /// Returns extra " and [Jmdbname].[field]=value" conditions for the join, but only when
        /// IsDefaultAt or IsPreview is set; otherwise it returns an empty string. IsDefaultAt takes
        /// fields whose IsDefault is "1" or "2", while IsPreview alone takes only "2". Only types
        /// "1", "5" and "6" contribute. Example: field State with default value 3 adds " and
        /// [b].[State]=" followed by the result of IsZero("3").
        /// </summary>
        private string FromValueDefaultValue(string MdbIdn, string Jmdbname)
        {
            StringBuilder FromWhereStr = new StringBuilder();
            if (IsDefaultAt || IsPreview)
            {
                // ReadWordList returns a copy of the cached list, so narrowing it here leaves the
                // cache untouched.
                List<Web.Model.Admin.Tem.Word> WordList = ReadWordList(MdbIdn);
                if (IsDefaultAt)
                    WordList = WordList.FindAll(w => w.Mdbid == MdbIdn && (w.IsDefault.Equals("1") || w.IsDefault.Equals("2")));
                else if (IsPreview)
                    WordList = WordList.FindAll(w => w.Mdbid == MdbIdn && w.IsDefault.Equals("2"));
                if (WordList != null && WordList.Count > 0)
                {
                    foreach (Web.Model.Admin.Tem.Word w in WordList)
                    {
                        if (w.Type.Equals("1") || w.Type.Equals("5") || w.Type.Equals("6"))
                        {
                            FromWhereStr.Append(" and [" + Jmdbname + "].[" + w.Wordname + "]=" + Base.Fun.fun.IsZero(w.DefaultValue) + "");
                        }
                    }
                }
                WordList = null;
            }
            return FromWhereStr.ToString();
        }

        /// <summary>
        /// Builds one WHERE fragment, starting with Atjoin, for Word ("table.field") and WordValue.
        /// Like is placed before the operators, and a trimmed Like of "not" turns = into &lt;&gt;.
        /// LikeString is a pattern whose "$" is replaced by the value. There are three paths: a
        /// numeric value on a field that is not type "4", not a property and not full-text; a type
        /// "1", "5" or "6" field otherwise; and plain text. An empty string means no condition.
        /// </summary>
        private string LikeFun(string SqlLink, Web.Model.Admin.Tem.Word WordModel, string Atjoin, string Word, string WordValue, string Like, string LikeString, string MdbId)
        {
            StringBuilder WhereStr = new StringBuilder();
            //处理字段名，为了区分同表名下的不同字段名
            string[] VW = Word.Split('.');
            // Word must contain a dot, or VW[1] throws. Only the first two parts are used, so
            // "News.Title" becomes "[News].[Title]".
            Word = "[" + VW[0] + "].[" + VW[1] + "]";
            VW = null;
            // ss is the BigN prefix for this link and is written directly before every quoted
            // literal below.
            string ss = Base.DataBase.Difference.BigN(SqlLink);
            // Spaces and commas are removed only for this test, so a list such as "3, 5 7" still
            // counts as numeric.
            if (Base.Fun.fun.pnumeric(WordValue.Replace(" ", "").Replace(",", "")) && WordModel.Type != "4" && WordModel.IsProperty.Equals("0") && !WordModel.IsFullSearch.Equals("1"))
            {
                //先判断是否为包含逗号的数字
                if (WordModel.Type == "1" || WordModel.Type == "6" || WordModel.Type == "5")
                {
                    // Outer commas are trimmed and spaces become commas before NumericValue runs.
                    // Example: ",3 5," becomes "3 5", then "3,5".
                    string dd = WordValue.TrimEnd(',');
                    WordValue = dd.TrimStart(',').Replace(" ", ",");
                    WordValue = Base.Fun.fun.NumericValue(WordValue);
                    if (!string.IsNullOrEmpty(WordValue))
                    {
                        // A single number gives = or <>; a list gives "in(...)" with Like in
                        // front, so Like " not" yields "[a].[b] not in(3,5)".
                        if (Base.Fun.fun.pnumeric(WordValue))
                        {

                            if (Like.Trim() == "not")
                                WhereStr.Append(Atjoin + Word + " <> " + WordValue);
                            else
                                WhereStr.Append(Atjoin + Word + " = " + WordValue);

                        }
                        else
                            WhereStr.Append(Atjoin + Word + Like + " in(" + WordValue + ")");
                    }
                    else
                    {
                        // If NumericValue leaves nothing, only fields with Iscolstat "1" get a
                        // zero test; other fields add no condition.
                        if (WordModel.Iscolstat.Equals("1"))
                        {
                            if (Like.Trim() == "not")
                                WhereStr.Append(Atjoin + Word + " <> 0");
                            else
                                WhereStr.Append(Atjoin + Word + " = 0");
                        }
                    }
                }
                else
                {
                    // A numeric value on another field type is matched as one element of a
                    // comma-separated list stored in the field.
                    WordValue = WordValue.Trim();
                    string WhereString = "";
                    string FStr = "";
                    char tt = (char)32;
                    //判断是否为含有空格或逗号或其它符号的数字
                    if (WordValue.Contains("+"))
                    {
                        FStr = " and ";
                        tt = ',';
                    }
                    else if (WordValue.Contains(",") || WordValue.Contains(" "))
                    {
                        FStr = " or  ";
                        tt = (char)32;
                    }

                    if (FStr.Length > 0)
                    {
                        string[] Str = WordValue.Split(tt);
                        for (int i = 0; i < Str.Length; i++)
                        {
                            if (Base.Fun.fun.pnumeric(Str[i]))
                            {
                                // The field is wrapped in commas through SplitJointString, and "$"
                                // becomes ",n,". Example: with LikeString "%$%" and piece 7, the
                                // pattern "%,7,%" matches the stored "3,7,9" as ",3,7,9,", but not
                                // "17".
                                WhereString += FStr + Base.DataBase.Difference.SplitJointString(SqlLink, new string[] { "','", Word, "','" }) + Like + " like " + ss + "'" + LikeString.Replace("$", "," + Str[i] + ",") + "'";

                            }
                        }
                        Str = null;
                        // Both connectors are five characters long, so Substring(4) drops the
                        // first connector and keeps a single leading space. When no piece was
                        // numeric, nothing is appended.
                        if (WhereString.Length > 4 && WhereString.Substring(4).Length > 0)
                            WhereStr.Append(Atjoin + "(" + WhereString.Substring(4) + ")");
                    }
                    else
                    {
                        // A single value with no separator becomes one like test against the
                        // comma-wrapped field.
                        WhereStr.Append(Atjoin + Base.DataBase.Difference.SplitJointString(SqlLink, new string[] { "','", Word, "','" }) + Like + " like " + ss + "'" + LikeString.Replace("$", "," + Base.Fun.fun.NoCon(WordValue) + ",") + "'");
                    }
                }

            }
            else if (WordModel.Type == "1" || WordModel.Type == "6" || WordModel.Type == "5")
            {
                // This branch is reached when the value fails pnumeric, or when the field is a
                // property or full-text field. Only "0", or a field with Iscolstat "1", produces a
                // zero test; any other value adds nothing.
                if (WordValue.Equals("0"))
                {
                    if (Like.Trim() == "not")
                        WhereStr.Append(Atjoin + Word + " <> 0");
                    else
                        WhereStr.Append(Atjoin + Word + " = 0");
                }
                else
                {
                    if (WordModel.Iscolstat.Equals("1"))
                    {
                        if (Like.Trim() == "not")
                            WhereStr.Append(Atjoin + Word + " <> 0");
                        else
                            WhereStr.Append(Atjoin + Word + " = 0");
                    }
                }
            }
            else
            {
                // The value is passed through NoCon and then trimmed; if nothing is left, no
                // condition is built.
                WordValue = Base.Fun.fun.NoCon(WordValue).Trim();
                if (WordValue.Length > 0)
                {
                    if (WordModel.IsFullSearch.Equals("1"))
                    {
                        // Full-text fields hand the whole value to FullText, and a trimmed Like of
                        // "not" is passed as a flag.
                        WhereStr.Append(Base.DataBase.Difference.FullText(SqlLink, Word, WordValue, Like.Trim() == "not"));
                    }
                    else
                    {
                        //判断是否含多空格或逗号的数据或是单一数据
                        if (WordValue.Contains(",") || WordValue.Contains(" "))
                        {
                            // Commas and spaces are both separators and empty parts are dropped.
                            // Example: "a, b" gives "(" then "[t].[f] like ...a... or [t].[f] like
                            // ...b... or " then ")".
                            string[] Str = WordValue.Split(new char[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                            WhereStr.Append(Atjoin + "(");
                            for (int i = 0; i < Str.Length; i++)
                            {
                                if (Str[i].Trim().Length > 0)
                                {
                                    WhereStr.Append(Word + Like + " like " + ss + "'" + LikeString.Replace("$", Str[i]) + "' or ");
                                }
                            }
                            // Replacing " or )" with ")" removes the trailing connector left by
                            // the loop.
                            WhereStr.Append(")"); WhereStr = WhereStr.Replace(" or )", ")");
                            Str = null;
                        }
                        else if (WordValue.Contains("+"))
                        {
                            // "+" is only checked when there is no comma or space, and it requires
                            // every part to match.
                            string[] Str = WordValue.Split('+');
                            WhereStr.Append(Atjoin + "(");
                            for (int i = 0; i < Str.Length; i++)
                            {
                                if (Str[i].Trim().Length > 0)
                                {
                                    WhereStr.Append(Word + Like + " like " + ss + "'" + LikeString.Replace("$", Str[i]) + "' and ");
                                }
                            }
                            WhereStr.Append(")"); WhereStr = WhereStr.Replace(" and )", ")");
                            Str = null;
                        }
                        else
                        {
                            WhereStr.Append(Atjoin + Word + Like + " like " + ss + "'" + LikeString.Replace("$", WordValue) + "'");
                        }
                    }
                }
            }
            return WhereStr.ToString();
        }

        /// <summary>
        /// 表达式
        /// </summary>
        private string WordProperty(Web.Model.Admin.Tem.Word WordModel, string Atjoin, string Word, string WordAdd, string WordValue, string MdbId, string SqlLink)
        {
            // As in LikeFun, Word must be "table.field" and becomes "[table].[field]". WordAdd is
            // the operator written between the field and the value.
            string[] VW = Word.Split('.');
            Word = "[" + VW[0] + "].[" + VW[1] + "]";
            VW = null;
            string strwhere = "";
            // Type "1" and "6" compare numbers and fall back to 0 for Iscolstat fields. Type "5"
            // compares numbers only. Type "3" reads a "[Unit]" prefix for date logic. Type "4"
            // builds like or null tests. Any other type compares with a quoted string. Cases that
            // do not apply leave strwhere empty.
            switch (WordModel.Type)
            {
                case "6":
                case "1":
                    // Line breaks are removed before the numeric test, so a value pasted with a
                    // newline still counts as a number.
                    WordValue = WordValue.Replace("\r", "").Replace("\n", "").Trim();
                    if (Base.Fun.fun.IsNumeric(WordValue))
                        strwhere = Atjoin + Word + WordAdd + Base.Fun.fun.NumericValue(WordValue);
                    else if (WordModel.Iscolstat.Equals("1"))
                        strwhere = Atjoin + Word + WordAdd + "0";
                    break;
                case "5":
                    WordValue = WordValue.Replace("\r", "").Replace("\n", "").Trim();
                    if (Base.Fun.fun.IsNumeric(WordValue))
                        strwhere = Atjoin + Word + WordAdd + Base.Fun.fun.NumericValue(WordValue);
                    break;
                case "3":
                    string ws = "";
                    // ws is the text from the second character up to the first "]". Example:
                    // "[Day]7" gives ws "Day" and NewstringWhere "7". A value without "]" leaves
                    // ws empty, no case matches, and no condition is built.
                    if (WordValue.Length > 1 && WordValue.Contains("]"))
                        ws = WordValue.Substring(1, WordValue.IndexOf("]") - 1);
                    string NewstringWhere = WordValue.Replace("[" + ws + "]", "");
                    switch (ws)
                    {
                        case "Date":
                            if (Base.Fun.fun.IsDate(NewstringWhere))
                                strwhere = Atjoin + Word + WordAdd + "'" + NewstringWhere + "'";
                            break;
                        // The field is compared with the link's current-time expression, and its
                        // "()" is rewritten as "( )".
                        case "Now":
                            strwhere = Atjoin + Word + WordAdd + Base.DataBase.Difference.Time_GetTimeFormat(SqlLink).Replace("()", "( )");
                            break;
                        case "Year":
                            // A number compares the year difference between the field and the
                            // current time with that number. Example: "[Year]2" with "<" tests a
                            // difference below 2. A date instead compares the difference to that
                            // date with 0. The Month to Second cases below follow the same
                            // pattern.
                            if (Base.Fun.fun.IsNumeric(NewstringWhere))
                                strwhere = Atjoin + Base.DataBase.Difference.Time_GetDatediff(SqlLink, Base.DataBase.Difference.Time_DateDiffParameter.Year, Word, Base.DataBase.Difference.Time_GetTimeFormat(SqlLink).Replace("()", "( )")) + WordAdd + NewstringWhere;
                            else if (Base.Fun.fun.IsDate(NewstringWhere))
                                strwhere = Atjoin + Base.DataBase.Difference.Time_GetDatediff(SqlLink, Base.DataBase.Difference.Time_DateDiffParameter.Year, Word, "'" + NewstringWhere + "'") + WordAdd + "0";
                            break;
                        case "Month":
                            if (Base.Fun.fun.IsNumeric(NewstringWhere))
                                strwhere = Atjoin + Base.DataBase.Difference.Time_GetDatediff(SqlLink, Base.DataBase.Difference.Time_DateDiffParameter.Month, Word, Base.DataBase.Difference.Time_GetTimeFormat(SqlLink).Replace("()", "( )")) + WordAdd + NewstringWhere;
                            else if (Base.Fun.fun.IsDate(NewstringWhere))
                                strwhere = Atjoin + Base.DataBase.Difference.Time_GetDatediff(SqlLink, Base.DataBase.Difference.Time_DateDiffParameter.Month, Word, "'" + NewstringWhere + "'") + WordAdd + "0";
                            break;
                        case "Day":
                            if (Base.Fun.fun.IsNumeric(NewstringWhere))
                                strwhere = Atjoin + Base.DataBase.Difference.Time_GetDatediff(SqlLink, Base.DataBase.Difference.Time_DateDiffParameter.Day, Word, Base.DataBase.Difference.Time_GetTimeFormat(SqlLink).Replace("()", "( )")) + WordAdd + NewstringWhere;
                            else if (Base.Fun.fun.IsDate(NewstringWhere))
                                strwhere = Atjoin + Base.DataBase.Difference.Time_GetDatediff(SqlLink, Base.DataBase.Difference.Time_DateDiffParameter.Day, Word, "'" + NewstringWhere + "'") + WordAdd + "0";
                            break;
                        case "Hour":
                            if (Base.Fun.fun.IsNumeric(NewstringWhere))
                                strwhere = Atjoin + Base.DataBase.Difference.Time_GetDatediff(SqlLink, Base.DataBase.Difference.Time_DateDiffParameter.Hour, Word, Base.DataBase.Difference.Time_GetTimeFormat(SqlLink).Replace("()", "( )")) + WordAdd + NewstringWhere;
                            else if (Base.Fun.fun.IsDate(NewstringWhere))
                                strwhere = Atjoin + Base.DataBase.Difference.Time_GetDatediff(SqlLink, Base.DataBase.Difference.Time_DateDiffParameter.Hour, Word, "'" + NewstringWhere + "'") + WordAdd + "0";
                            break;
                        case "Minute":
                            if (Base.Fun.fun.IsNumeric(NewstringWhere))
                                strwhere = Atjoin + Base.DataBase.Difference.Time_GetDatediff(SqlLink, Base.DataBase.Difference.Time_DateDiffParameter.Minute, Word, Base.DataBase.Difference.Time_GetTimeFormat(SqlLink).Replace("()", "( )")) + WordAdd + NewstringWhere;
                            else if (Base.Fun.fun.IsDate(NewstringWhere))
                                strwhere = Atjoin + Base.DataBase.Difference.Time_GetDatediff(SqlLink, Base.DataBase.Difference.Time_DateDiffParameter.Minute, Word, "'" + NewstringWhere + "'") + WordAdd + "0";
                            break;
                        case "Second":
                            if (Base.Fun.fun.IsNumeric(NewstringWhere))
                                strwhere = Atjoin + Base.DataBase.Difference.Time_GetDatediff(SqlLink, Base.DataBase.Difference.Time_DateDiffParameter.Second, Word, Base.DataBase.Difference.Time_GetTimeFormat(SqlLink).Replace("()", "( )")) + WordAdd + NewstringWhere;
                            else if (Base.Fun.fun.IsDate(NewstringWhere))
                                strwhere = Atjoin + Base.DataBase.Difference.Time_GetDatediff(SqlLink, Base.DataBase.Difference.Time_DateDiffParameter.Second, Word, "'" + NewstringWhere + "'") + WordAdd + "0";
                            break;
                    }
                    break;
                case "4":
                    // A value that is all whitespace becomes a null test: "=" asks for null and
                    // any other operator asks for not null. Other text switches "=" to like and
                    // every other operator to not like.
                    if (WordValue.Length > 0)
                    {
                        if (string.IsNullOrEmpty(WordValue.Trim()))
                        {
                            if (WordAdd.Equals("="))
                                strwhere = Atjoin + Base.DataBase.Difference.Ntext_IsNull(SqlLink, Word, true);
                            else
                                strwhere = Atjoin + Base.DataBase.Difference.Ntext_IsNull(SqlLink, Word, false);
                        }
                        else
                        {
                            if (WordAdd.Equals("=")) WordAdd = " like ";
                            else WordAdd = " not like ";
                            strwhere = Atjoin + Word + WordAdd + Base.DataBase.Difference.BigN(SqlLink) + "'" + Base.Fun.fun.NoCon(WordValue.Trim()) + "'";
                        }
                    }
                    break;
                default:
                    // Empty values add no condition; anything else is passed through NoCon,
                    // trimmed and quoted after the BigN prefix.
                    if (WordValue.Length > 0)
                        strwhere = Atjoin + Word + WordAdd + Base.DataBase.Difference.BigN(SqlLink) + "'" + Base.Fun.fun.NoCon(WordValue.Trim()) + "'";
                    break;
            }
            return strwhere;
        }

        /// <summary>
        /// Drops the table prefix, so "News.Title" looks up "Title". The query string held in
        /// SetQuerystring is tried first, then the posted form. The value is recorded with
        /// SaveSqlGetPost whether or not it is empty.
        /// </summary>
        private string GetValue(string Word)
        {
            if (Word.Contains("."))
                Word = Word.Split('.')[1];
            string GetValueString = "";
            GetValueString = Base.Fun.fun.GetRequest(Word, SetQuerystring);
            if (GetValueString.Length == 0)
                GetValueString = Base.Fun.Fetch.getpost(Word);
            SaveSqlGetPost(Word, GetValueString);
            return GetValueString;
        }
        #endregion
        #region 外观样式
        /// <summary>
        /// Only a numeric style name is read. It loads Template/System/Page/&lt;name&gt;.yq under
        /// YQTemDepth and appends its PageCss to _BaseCss; any other name is ignored.
        /// </summary>
        private void ReadPageCss(string PageStyle)
        {
            if (Base.Fun.fun.pnumeric(PageStyle))
            {
                Base.Page.Config Config = new Base.Page.Config();
                Config.ReadConfig(YQTemDepth + "Template/System/Page/" + PageStyle + ".yq");
                _BaseCss.Append(Config.PageCss);
            }
        }
        #endregion

        #region 转拼音及转繁体转简体
        /// <summary>
        /// fill is matched case-insensitively. An empty str or fill, or an unknown fill, returns
        /// str unchanged.
        /// </summary>
        private string Transformation(string str, string fill)
        {
            if (str.Length > 0 && fill.Length > 0)
            {
                fill = fill.ToLower();
                switch (fill)
                {
                    case "pinyin"://拼音
                        str = Base.Fun.CHS2PinYin.Convert(str, " ", true);
                        break;
                    case "traditional":
                        str = Base.Fun.CHS2PinYin.ToTChinese(str);
                        break;
                    case "simplified":
                        str = Base.Fun.CHS2PinYin.ToSChinese(str);
                        break;
                }
            }
            return str;
        }
        #endregion
        #region
        /// <summary>
        /// HtmlFat wins over SqlFat because of the else-if. UrlFat and then JsFat run after that,
        /// each on the previous result, and each first passes through FNoSql. Example: HtmlFat and
        /// JsFat both "1" apply NoSql, then HtmlDecode and htmltojavascript. Empty content or a
        /// null format is returned as given.
        /// </summary>
        private string HtmlFormatResponse(string LabelContent, CmsHtml.Model.HtmlFormat htmlFormat)
        {
            if (LabelContent.Length > 0 && htmlFormat != null)
            {
                if (htmlFormat.HtmlFat.Equals("1"))
                    LabelContent = Base.Fun.fun.NoSql(Base.Fun.fun.FNoSql(LabelContent));
                else if (htmlFormat.SqlFat.Equals("1"))
                    LabelContent = Base.Fun.fun.NoCon(Base.Fun.fun.FNoSql(LabelContent));
                if (htmlFormat.UrlFat.Equals("1"))
                    LabelContent = UrlHtml(Base.Fun.fun.FNoSql(LabelContent), 1);
                if (htmlFormat.JsFat.Equals("1"))
                    LabelContent = Base.Fun.JScript.htmltojavascript(HttpUtility.HtmlDecode(Base.Fun.fun.FNoSql(LabelContent)));
            }
            return LabelContent;
        }
        #endregion
        #region 读取数据区域
        /// <summary>
        /// 读取关系表数据
        /// </summary>
        private List<Web.Model.Admin.Tem.Relation> ReadRelation(string MdbId)
        {
            // Looks in the cache under "Relation_"+MdbId first. On a miss it reads through the BLL
            // when FtpLoadData is set or the XML file is absent, and otherwise loads the schema
            // file and the data file.
            List<Web.Model.Admin.Tem.Relation> Relation = null;
            Base.Cache.Cache Cache = new Base.Cache.Cache();
            object Obj = Cache.GetObject("Relation_" + MdbId, null, CacheTime);
            List<Web.Model.Admin.Tem.Relation> Relation_Obj = Obj as List<Web.Model.Admin.Tem.Relation>;
            Obj = null;
            if (Relation_Obj == null)
            {
                Web.BLL.Admin.Tem.Relation lastBone = new Web.BLL.Admin.Tem.Relation();
                if (FtpLoadData || !Base.IO.File.isexist(YQTemDepth + "/Template/System/DataBase/Relation_" + MdbId + ".yq"))
                {
                    Relation = lastBone.ReadListAll(MdbId);
                }
                else
                {
                    System.Data.DataTable RelationSchema = new System.Data.DataTable();
                    // The schema is read first, so ReadXml fills typed columns that DataRowToModel
                    // can map.
                    RelationSchema.ReadXmlSchema(YQTemDepth + "/Template/System/DataBase/Relation_" + MdbId + "_Schema.yq");
                    RelationSchema.ReadXml(YQTemDepth + "/Template/System/DataBase/Relation_" + MdbId + ".yq");
                    Relation = new List<Web.Model.Admin.Tem.Relation>();
                    foreach (System.Data.DataRow dr in RelationSchema.Rows)
                    {
                        Relation.Add(lastBone.DataRowToModel(dr));
                    }
                    RelationSchema.Dispose();
                }
                // The list is passed to GetObject again under the same key and CacheTime. It is a
                // separate copy from the one returned, so a caller that changes its list does not
                // change the stored one.
                Cache.GetObject("Relation_" + MdbId, (object)new List<Web.Model.Admin.Tem.Relation>(Relation), CacheTime);
            }
            else
            {
                // On a cache hit a new list is built, so callers never hold the cached list object
                // itself.
                Relation = new List<Web.Model.Admin.Tem.Relation>(Relation_Obj);
            }
            Cache.Dispose();
            return Relation;
        }
        /// <summary>
        /// 读取字段数据
        /// </summary>
        private List<Web.Model.Admin.Tem.Word> ReadWordList(string MdbId)
        {
            // Uses the same cache, file and BLL order as ReadRelation, with the key "Word_"+MdbId
            // and the Word files.
            List<Web.Model.Admin.Tem.Word> WordList = null;
            Base.Cache.Cache Cache = new Base.Cache.Cache();
            object Obj = Cache.GetObject("Word_" + MdbId, null, CacheTime);
            List<Web.Model.Admin.Tem.Word> object_Word = Obj as List<Web.Model.Admin.Tem.Word>;
            Obj = null;
            if (object_Word == null)
            {
                Web.BLL.Admin.Tem.Word wd = new Web.BLL.Admin.Tem.Word();
                if (FtpLoadData || !Base.IO.File.isexist(YQTemDepth + "/Template/System/DataBase/Word_" + MdbId + ".yq"))
                {
                    WordList = wd.ReadListALL(MdbId);
                }
                else
                {
                    System.Data.DataTable Word_dt1 = new System.Data.DataTable();
                    Word_dt1.ReadXmlSchema(YQTemDepth + "/Template/System/DataBase/Word_" + MdbId + "_Schema.yq");
                    Word_dt1.ReadXml(YQTemDepth + "/Template/System/DataBase/Word_" + MdbId + ".yq");
                    WordList = new List<Web.Model.Admin.Tem.Word>();
                    foreach (System.Data.DataRow dr in Word_dt1.Rows)
                    {
                        WordList.Add(wd.DataRowToModel(dr));
                    }
                    Word_dt1.Dispose();
                }
                // As with relations, one copy is stored and the list built here is returned.
                Cache.GetObject("Word_" + MdbId, (object)new List<Web.Model.Admin.Tem.Word>(WordList), CacheTime);
            }
            else
            {
                WordList = new List<Web.Model.Admin.Tem.Word>(object_Word);
            }
            Cache.Dispose();
            return WordList;
        }

        /// <summary>
        /// Returns " WITH(NOLOCK)" only when the type is ACCESS and an empty string for any other
        /// type. The overload below takes a link name instead of an open connection.
        /// </summary>
        private string WithNOLOCK(Base.Conn.Database db)
        {
            string WithNOLOCK = "";
            if (db.GetSQL() == Base.DataBase.DataBaseType.SqlDataBaseType.ACCESS)
                WithNOLOCK = " WITH(NOLOCK)";
            return WithNOLOCK;
        }
        private string WithNOLOCK(string SqlLink)
        {
            string WithNOLOCK = "";
            if (Base.DataBase.DataBaseType.GetDataBaseType(SqlLink) == Base.DataBase.DataBaseType.SqlDataBaseType.ACCESS)
                WithNOLOCK = " WITH(NOLOCK)";
            return WithNOLOCK;
        }


        /// <summary>
        /// Returns every match as a new list, which is empty when nothing matches.
        /// </summary>
        private List<Web.Model.Admin.Tem.Word> ReadRows_Word(List<Web.Model.Admin.Tem.Word> WordList, Predicate<Web.Model.Admin.Tem.Word> WordTJ)
        {
            return WordList.FindAll(WordTJ);
        }

        private List<Web.Model.Admin.Tem.Relation> ReadRows_Relation(List<Web.Model.Admin.Tem.Relation> RelationList, Predicate<Web.Model.Admin.Tem.Relation> RelationTJ)
        {
            return RelationList.FindAll(RelationTJ);
        }
        /// <summary>
        /// Searches the page's MdbList. A null predicate or no match gives a blank Mdb, so callers
        /// can read Mdbname and SqlLink without checking for null.
        /// </summary>
        private Web.Model.Admin.Tem.Mdb ReadRowsValue_Mdb(Predicate<Web.Model.Admin.Tem.Mdb> MdbTJ)
        {
            Web.Model.Admin.Tem.Mdb Rows = null;
            if (MdbTJ != null)
            {
                Rows = MdbList.Find(MdbTJ);
            }
            if (Rows == null)
            {
                Rows = new Web.Model.Admin.Tem.Mdb();
            }
            return Rows;
        }
        /// <summary>
        /// Gives a blank Word when nothing matches; FromValue relies on this when it reads
        /// Wordname.
        /// </summary>
        private Web.Model.Admin.Tem.Word ReadRowsValue_Word(List<Web.Model.Admin.Tem.Word> WordList, Predicate<Web.Model.Admin.Tem.Word> WordTJ)
        {
            Web.Model.Admin.Tem.Word Rows = WordList.Find(WordTJ);
            if (Rows == null)
            {
                Rows = new Web.Model.Admin.Tem.Word();
            }
            return Rows;
        }
        private Web.Model.Admin.Tem.Relation ReadRowsValue_Relation(List<Web.Model.Admin.Tem.Relation> RelationList, Predicate<Web.Model.Admin.Tem.Relation> RelationTJ)
        {
            Web.Model.Admin.Tem.Relation Rows = RelationList.Find(RelationTJ);
            if (Rows == null)
            {
                Rows = new Web.Model.Admin.Tem.Relation();
            }
            return Rows;
        }
        /// <summary>
        /// True when at least one field matches.
        /// </summary>
        private bool ReadRowsBool_Word(List<Web.Model.Admin.Tem.Word> WordList, Predicate<Web.Model.Admin.Tem.Word> WordTJ)
        {
            bool RowsB = WordList.Find(WordTJ) != null;
            return RowsB;
        }
        private bool ReadRowsBool_Relation(List<Web.Model.Admin.Tem.Relation> RelationList, Predicate<Web.Model.Admin.Tem.Relation> RelationTJ)
        {
            bool RowsB = RelationList.Find(RelationTJ) != null;
            return RowsB;
        }
        #endregion

        #region 读表数据区
        /// <summary>
        /// An empty link name uses the fixed key "VelbeVio". One Database per name is created on
        /// first use and reused from DataList until DisposeDataList runs.
        /// </summary>
        private Database ReadDataLink(string str)
        {
            if (str.Length == 0) str = "VelbeVio";
            if (!DataList.ContainsKey(str))
            {
                DataList.Add(str, new Database(str, Base.DataBase.DataBaseType.SqlDataBaseType.System, YQTemDepth, false));
            }
            return DataList[str];
        }

        private void DisposeDataList()
        {
            // Every connection is disposed before the dictionary is cleared, so later ReadDataLink
            // calls open new ones.
            var keyId = DataList.Keys;
            foreach (string key in keyId)
            {
                DataList[key].Dispose();
            }
            DataList.Clear();
        }
        //是否在HTML生成后销熟
        private void DisposeReadData()
        {
            // Disposes every cached table and clears both result caches; ReadDataStrList is
            // cleared without disposing its entries.
            var keyId = ReadDataTableList.Keys;
            foreach (string key in keyId)
            {
                ReadDataTableList[key].Dispose();
            }
            ReadDataTableList.Clear();
            ReadDataStrList.Clear();
        }

        private string SqlToMd5Str(string Sql)
        {
            // Spaces, dots, brackets, "=" and parentheses are removed before hashing, so "[a].[b]
            // = 1" and "a.b=1" give the same key.
            return Base.Fun.Md5.MD5(Sql.Replace(" ", "").Replace(".", "").Replace("[", "").Replace("]", "").Replace("=", "").Replace("(", "").Replace(")", ""));
        }

        private System.Data.DataTable ReadDataTable(string SqlLink, string Sql, string TemID, int RunDepth)
        {
            System.Data.DataTable ST = new System.Data.DataTable();
            // Only when IsDemo is 0 are results looked up in and added to ReadDataTableList.
            if (IsDemo.Equals(0))
            {
                //直接演示时不写入缓存
                string md5_Key = SqlToMd5Str(Sql);
                // The count is taken before the query and is used below for the 200-entry limit.
                int Read_Count = ReadDataTableList.Count;
                if (Read_Count > 0 && ReadDataTableList.ContainsKey(md5_Key))
                {
                    // On a hit the cached table itself is returned, not a copy, so callers share
                    // that instance.
                    ST = ReadDataTableList[md5_Key];
                }
                else
                {
                    // SaveSqlTime and StopSqlTime wrap the query and use the same MD5 key.
                    SaveSqlTime(Sql, RunDepth, TemID, md5_Key);
                    ST = ReadDataLink(SqlLink).GetData(Sql);
                    StopSqlTime(md5_Key);
                    bool isInt = true;
                    //如为第页调用缓存则失去意义
                    string htmlid = Base.Fun.fun.GetRequest("id", SetQuerystring);
                    if (Base.Fun.fun.pnumeric(htmlid))
                    {
                        // A space is appended so that "=id" also matches at the very end of the
                        // SQL. Example: with id=12, "where id=12" is not cached, because it would
                        // only serve this one item. SQL that contains newid() is not cached
                        // either.
                        if ((Sql + " ").Contains("=" + htmlid + " ") || Sql.Contains("newid()"))
                        {
                            isInt = false;
                        }
                    }
                    if (isInt)
                    {
                        // Only non-empty results are stored, and only while fewer than 200 are
                        // held. A copy is stored, so the table returned on this first read is
                        // separate from the cached one.
                        if (Read_Count < 200 && ST.Rows.Count > 0)
                        {
                            ReadDataTableList.Add(md5_Key, ST.Copy());
                        }
                    }
                }
            }
            else
            {
                // The timing here is started without a key, while StopSqlTime receives the MD5 of
                // the SQL.
                SaveSqlTime(Sql, RunDepth, TemID);
                ST = ReadDataLink(SqlLink).GetData(Sql);
                StopSqlTime(SqlToMd5Str(Sql));
            }
            return ST;
        }
        #endregion
    }
}
