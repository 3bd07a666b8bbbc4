/*
 * Builds SQL text fragments in the right dialect, so callers can write one query that runs on SQL
 * Server, MySQL, SQLite or an Access-style default. Every public method takes a connection link
 * and asks DataBaseType.GetDataBaseType for its dialect. It starts from a default fragment and
 * overwrites it in a switch for the dialects it knows, then returns plain text for the caller to
 * put into a larger statement. No state is kept between calls, so the methods can be called in any
 * order. Field names and expressions are inserted as given; only FullText escapes quotes and
 * backslashes in search words.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Base.DataBase
{
    /// <summary>
    /// Static helpers only. Each result is a text fragment, not an executed query, and a dialect
    /// the switch does not list always gets the fallback assigned before the switch.
    /// </summary>
    public class Difference
    {       
        /// <summary>
        /// Returns the N prefix that marks a Unicode string literal on SQL Server and an empty
        /// string elsewhere, so BigN(link) + "'text'" becomes N'text' only where that prefix is
        /// used.
        /// </summary>
        public static string BigN(string SqlLink)
        {
            string tmpstr = "";
            DataBaseType.SqlDataBaseType SqlType = DataBaseType.GetDataBaseType(SqlLink);
            if (SqlType == DataBaseType.SqlDataBaseType.SqlServer)
            {
                tmpstr = "N";
            }

            return tmpstr;
        }
        /// <summary>
        /// str1 is the text sought and str2 the text searched. The default instr form takes them in
        /// the reverse order of CHARINDEX, which is why the arguments swap: str1 "'a'" and str2
        /// "Name" give instr(Name,'a') by default and CharIndex('a',Name) on SQL Server.
        /// </summary>
        public static string CharIndex(string SqlLink, string str1, string str2)
        {
            string tmpstr = "instr(" + str2 + "," + str1 + ")";
            DataBaseType.SqlDataBaseType SqlType = DataBaseType.GetDataBaseType(SqlLink);
            if (SqlType == DataBaseType.SqlDataBaseType.SqlServer)
            {
                tmpstr = "CharIndex(" + str1 + "," + str2 + ")";
            }

            return tmpstr;
        }

        /// <summary>
        /// Unit for Time_GetDatediff. The lower-case minute and DateSecond entries are aliases with
        /// the same underlying values as Minute and Second, so every switch that matches Minute or
        /// Second also handles them.
        /// </summary>
        public enum Time_DateDiffParameter
        {
            Year,
            Month,
            Week,
            Day,
            Hour,
            Minute,
            Second,
            // 调用处使用的同义名
            minute = Minute,
            DateSecond = Second
        }

        /// <summary>
        /// 全搜索
        /// </summary>
        public static string FullText(string SqlLink, string FieldName, string WordValue, bool IsNot)
        {
            // Builds a full-text predicate. Commas or spaces in WordValue mean any word may match,
            // plus signs mean all must match, and anything else is used whole. Only SQL Server and
            // MySQL are handled; every other dialect gets an empty string, which the caller must
            // be ready for.
            string Resturn = "";
            System.Text.StringBuilder stb = new System.Text.StringBuilder();
            DataBaseType.SqlDataBaseType SqlType = DataBaseType.GetDataBaseType(SqlLink);
            switch (SqlType)
            {

                case DataBaseType.SqlDataBaseType.SqlServer:
                    // Comma and space are tested before plus, so "a+b c" is split on the space
                    // into "a+b" and "c" rather than treated as an AND search.
                    if (WordValue.Contains(",") || WordValue.Contains(" "))
                    {
                        string[] Str = WordValue.Split(new char[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
                        for (int i = 0; i < Str.Length; i++)
                        {
                            // Each word passes through the Fun.fun helpers, loses inner spaces and
                            // is wrapped in double quotes as a CONTAINS phrase, followed by " or".
                            stb.Append(" \"" + Fun.fun.NoCon(Fun.fun.ClearluceneStr(Fun.fun.FNoSql(Str[i]))).Replace(" ", "") + "\" or");
                        }
                        if (stb.Length > 0)
                        {
                            // Removes the last three characters, the trailing " or". For "a,b" the
                            // builder holds  "a" or "b" or, which becomes  "a" or "b" and yields
                            // contains(Field,N' "a" or "b"'). If the split left no pieces, nothing
                            // is appended and the empty result stays.
                            stb = stb.Remove(stb.Length - 3, 3);
                            Resturn = (IsNot ? " not" : "") + " contains(" + FieldName + ",N'" + stb.ToString() + "')";
                        }
                    }
                    else if (WordValue.Contains("+"))
                    {
                        string[] Str = WordValue.Split(new char[] { '+' }, StringSplitOptions.RemoveEmptyEntries);
                        for (int i = 0; i < Str.Length; i++)
                        {
                            stb.Append(" \"" + Fun.fun.NoCon(Fun.fun.ClearluceneStr(Fun.fun.FNoSql(Str[i]))).Replace(" ", "") + "\" and");
                        }
                        if (stb.Length > 0)
                        {
                            // The connector here is " and", so dropping three characters removes
                            // "and" and leaves a single trailing space inside the literal.
                            stb = stb.Remove(stb.Length - 3, 3);
                            Resturn = (IsNot ? " not" : "") + " contains(" + FieldName + ",N'" + stb.ToString() + "')";
                        }
                    }
                    else
                    {
                        // A single word skips the Fun.fun helpers. Only its single quotes are
                        // doubled, so it stays inside the N'...' literal.
                        Resturn = (IsNot ? " not" : "") + " contains(" + FieldName + ",N'" + WordValue.Replace("'", "''") + "')";
                    }
                    break;
                case DataBaseType.SqlDataBaseType.MySql:
                    // IsNot is not written as a NOT around the predicate. It is expressed inside
                    // the boolean-mode query by putting a minus sign before each word.
                    if (WordValue.Contains(",") || WordValue.Contains(" "))
                    {
                        string[] Str = WordValue.Split(new char[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
                        for (int i = 0; i < Str.Length; i++)
                        {
                            // Without IsNot the words are joined by spaces with no operator, which
                            // in boolean mode lets any of them match. Backslashes are doubled
                            // because MySQL treats backslash as an escape inside string literals.
                            // For "a b" the result is MATCH (F) AGAINST (' a b' IN BOOLEAN MODE).
                            stb.Append((IsNot ? " -" : " ") + Fun.fun.NoCon(Fun.fun.ClearluceneStr(Fun.fun.FNoSql(Str[i]))).Replace("\\", "\\\\"));
                        }
                        if (stb.Length > 0)//- 前面必须空格才可以支持排除
                        {
                            Resturn = " MATCH (" + FieldName + ") AGAINST ('" + stb.ToString() + "' IN BOOLEAN MODE)";
                        }
                    }
                    else if (WordValue.Contains("+") && !WordValue.Contains("-"))
                    {
                        string[] Str = WordValue.Split(new char[] { '+' }, StringSplitOptions.RemoveEmptyEntries);
                        for (int i = 0; i < Str.Length; i++)
                        {
                            // A plus prefix marks every word as required, matching the AND meaning
                            // the SQL Server branch gives to plus. With IsNot every word is
                            // excluded instead.
                            stb.Append((IsNot ? " -" : " +") + Fun.fun.NoCon(Fun.fun.ClearluceneStr(Fun.fun.FNoSql(Str[i]))).Replace("\\", "\\\\"));
                        }
                        if (stb.Length > 0)
                        {
                            Resturn = " MATCH (" + FieldName + ") AGAINST ('" + stb.ToString() + "' IN BOOLEAN MODE)";
                        }
                    }
                    else
                    {
                        // The minus for IsNot is added only when WordValue has no minus of its
                        // own, so a value that already carries operators is used as written. Its
                        // backslashes and single quotes are doubled.
                        Resturn = " MATCH (" + FieldName + ") AGAINST ('" + ((IsNot && !WordValue.Contains("-")) ? " -" : " ") + WordValue.Replace("\\", "\\\\").Replace("'", "''") + "' IN BOOLEAN MODE)";
                    }
                    break;
            }
            return Resturn;
        }

        /// <summary>
        /// Rewrites a "select top n ..." statement into a LIMIT form for MySQL and SQLite and
        /// returns SqlString unchanged for other dialects. Example: "select top 10 * from t"
        /// becomes "Select * from t limit 10" on MySQL and "Select * from t limit 0,10" on SQLite.
        /// </summary>
        public static string SelectTop(string SqlLink, string SqlString)
        {
            DataBaseType.SqlDataBaseType _SqlType = DataBaseType.GetDataBaseType(SqlLink);

            switch (_SqlType)
            {
                case DataBaseType.SqlDataBaseType.SqLite:
                case DataBaseType.SqlDataBaseType.MySql:

                    if (SqlString.StartsWith("select", StringComparison.CurrentCultureIgnoreCase))
                    {
                        // Six characters is the length of "select". The rest is trimmed next so
                        // the top keyword can be found at the start.
                        SqlString = SqlString.Substring(6);
                    }
                    SqlString = SqlString.Trim();
                    string Top = "";
                    if (SqlString.StartsWith("top", StringComparison.CurrentCultureIgnoreCase))
                    {

                        SqlString = SqlString.Substring(3).Trim();

                        // Collects the leading characters for which Fun.fun.IsNumeric holds, one
                        // at a time, and stops at the first that fails, so "10 * from t" yields
                        // Top "10".
                        foreach (char c in SqlString)
                        {
                            if (!Fun.fun.IsNumeric(c.ToString()))
                            {
                                break;
                            }
                            Top += c.ToString();
                        }
                        // Drops exactly the collected digits from the front, leaving the column
                        // list that follows the count.
                        SqlString = SqlString.Substring(Top.Length).Trim();
                    }
                    if (_SqlType.Equals(DataBaseType.SqlDataBaseType.MySql))
                    {
                        // The limit clause is appended at the very end of the rebuilt statement.
                        // The SQLite form writes an explicit offset of 0, while MySQL takes the
                        // row count alone.
                        SqlString = "Select " + SqlString + " limit " + Top;
                    }
                    else
                    {
                        SqlString = "Select " + SqlString + " limit 0," + Top;
                    }
                    break;

            }
            return SqlString;
           
        }

        /// <summary>
        /// 是ntext
        /// </summary>
        public static string Ntext_IsNull(string SqlLink, string FieldName, bool IsNull)
        {
            // Builds a test for an empty or non-empty field. The generic default only checks for
            // NULL, while the dialect forms also treat a zero-length value as empty.
            string Rstring = "";
            if (IsNull)
            {
                Rstring = " " + FieldName + " is null ";
                DataBaseType.SqlDataBaseType _SqlType = DataBaseType.GetDataBaseType(SqlLink);
                switch (_SqlType)
                {
                    case DataBaseType.SqlDataBaseType.SqlServer:
                        // datalength is used because ntext values cannot be compared with = ''.
                        // Wrapping it in isnull turns a NULL field into length 0, so both NULL and
                        // zero-length text match.
                        Rstring = " isnull(datalength(" + FieldName + "),0)=0 ";
                        break;
                    case DataBaseType.SqlDataBaseType.SqLite:
                        // ifnull maps NULL to an empty string, so one comparison covers both
                        // cases; SQLite accepts == as equality.
                        Rstring = " ifnull(" + FieldName + ",'')==''";
                        break;
                    case DataBaseType.SqlDataBaseType.MySql:
                        Rstring = "ifnull(" + FieldName + ",'')=''";
                        break;
                }
                return Rstring;

            }
            else
            {
                // Mirror of the branch above: the default only rules out NULL, while the dialect
                // forms also rule out zero-length values.
                Rstring = " " + FieldName + " is not null ";
                DataBaseType.SqlDataBaseType _SqlType = DataBaseType.GetDataBaseType(SqlLink);
                switch (_SqlType)
                {
                    case DataBaseType.SqlDataBaseType.SqlServer:
                        Rstring = " isnull(datalength(" + FieldName + "),0)<>0 ";
                        break;
                    case DataBaseType.SqlDataBaseType.SqLite:
                        Rstring = " ifnull(" + FieldName + ",'')<>''";
                        break;
                    case DataBaseType.SqlDataBaseType.MySql:
                        Rstring = "ifnull(" + FieldName + ",'')<>''";
                        break;
                }
                return Rstring;

            }
        }
        /// <summary>
        /// Returns an expression for random ordering, such as ORDER BY RanDowID(link, "ID").
        /// newid() is the fallback, so it serves SQL Server, and only the Access form uses the
        /// IdName column.
        /// </summary>
        public static string RanDowID(string SqlLink, string IdName)
        {
            string Rstring = "newid()";
            switch (DataBaseType.GetDataBaseType(SqlLink))
            {
                case DataBaseType.SqlDataBaseType.Access:
                    Rstring = "Rnd(" + IdName + ")";
                    break;
                case DataBaseType.SqlDataBaseType.SqLite:
                case DataBaseType.SqlDataBaseType.MySql:
                    Rstring = "Rand()";
                    break;
            }
            return Rstring;
        }
        /// <summary>
        /// Returns the with(nolock) table hint for SQL Server, to be written after a table name,
        /// and an empty string for other dialects, so callers can append it every time.
        /// </summary>
        public static string nolock(string SqlLink)
        {
            string Rstring = "";
            DataBaseType.SqlDataBaseType _SqlType = DataBaseType.GetDataBaseType(SqlLink);
            if (_SqlType == DataBaseType.SqlDataBaseType.SqlServer)
            {
                Rstring = " with(nolock)";
            }
            return Rstring;
        }
        #region 日期格式化
        /// <summary>
        /// sql 当前时间格式
        /// </summary>
        public static string Time_GetTimeFormat(string SqlLink)
        {
            // Shortcut that asks for the full date and time rather than the date only.
            return Time_GetTimeFormat(SqlLink, true);
        }
        /// <summary>
        /// sql 当前日期/格式
        /// </summary>
        public static string Time_GetTimeFormat(string SqlLink, bool IsTime)
        {
            // Resolves the dialect from the link and hands off to the overload that takes the
            // dialect directly.
            return Time_GetTimeFormat(DataBaseType.GetDataBaseType(SqlLink), IsTime);
        }
        /// <summary>
        /// Returns an expression for the current moment: with IsTime the date and time, without it
        /// the date only. NOW() is the default for dialects not listed.
        /// </summary>
        public static string Time_GetTimeFormat(DataBaseType.SqlDataBaseType DbType, bool IsTime)
        {
            string Rstring = "NOW()";
            switch (DbType)
            {
                case DataBaseType.SqlDataBaseType.SqlServer:
                    if (IsTime)
                    {
                        Rstring = "GetDate()";
                    }
                    else
                    {
                        // Style 120 gives yyyy-mm-dd hh:mi:ss, and varchar(10) keeps only the
                        // first ten characters, the yyyy-mm-dd date.
                        Rstring = "convert(varchar(10),getdate(),120)";
                    }
                    break;
                case DataBaseType.SqlDataBaseType.SqLite:
                    if (IsTime)
                    {
                        // The localtime modifier makes SQLite use local rather than UTC time, in
                        // line with GetDate() and NOW() on the other servers.
                        Rstring = "strftime('%Y-%m-%d %H:%M:%S',datetime('now', 'localtime'))";
                    }
                    else
                    {
                        Rstring = "strftime('%Y-%m-%d',datetime('now', 'localtime'))";
                    }
                    break;
                case DataBaseType.SqlDataBaseType.MySql:
                    if (IsTime)
                    {
                        Rstring = "NOW()";
                    }
                    else
                    {
                        Rstring = "CURDATE()";
                    }
                    break;
            } return Rstring;
        }
        #endregion
        #region 日期操作
        /// <summary>
        /// 日期比较
        /// </summary>
        /// <param name="Parameter1">比较关键字</param>
        /// <param name="Parameter2">参数1</param>
        /// <param name="Parameter3">参数2</param>
        public static string Time_GetDatediff(string SqlLink, Difference.Time_DateDiffParameter Parameter1, string Parameter2, string Parameter3)//关键字,参数1,参数2
        {
            // Builds an expression for the number of Parameter1 units from Parameter2 to
            // Parameter3, which may be date literals or SQL expressions such as column names. The
            // default form quotes the interval keyword from DateDiffParameter1, and SQL Server
            // writes it bare.
            DataBaseType.SqlDataBaseType _SqlType = DataBaseType.GetDataBaseType(SqlLink);
            string Rstring = "Datediff('" + DateDiffParameter1(_SqlType, Parameter1) + "'," + Parameter2 + "," + Parameter3 + ")";
            switch (_SqlType)
            {
                case DataBaseType.SqlDataBaseType.SqlServer:
                    Rstring = "Datediff(" + DateDiffParameter1(_SqlType, Parameter1) + "," + Parameter2 + "," + Parameter3 + ")";
                    break;
                case DataBaseType.SqlDataBaseType.SqLite:
                    // Values that Fun.fun.IsDate accepts are literal dates and need quotes.
                    // Anything else is taken as a column or expression and passed unquoted.
                    if (Fun.fun.IsDate(Parameter2))
                    {
                        Parameter2 = "strftime('%Y-%m-%d %H:%M:%S','" + Parameter2 + "')";
                    }
                    else
                    {
                        Parameter2 = "strftime('%Y-%m-%d %H:%M:%S'," + Parameter2 + ")";
                    }
                    if (Fun.fun.IsDate(Parameter3))
                    {
                        Parameter3 = "strftime('%Y-%m-%d %H:%M:%S','" + Parameter3 + "')";
                    }
                    else
                    {
                        Parameter3 = "strftime('%Y-%m-%d %H:%M:%S'," + Parameter3 + ")";
                    }
                    // The gap is taken in days as a julianday difference and then scaled to the
                    // unit. Subtracting 0.5 before rounding to zero places truncates positive
                    // results: 2.7 days gives round(2.2,0) = 2 for Day.
                    switch (Parameter1)
                    {
                        case Time_DateDiffParameter.Year:// years
                            // Years and months are approximated as 365 and 30 days, ignoring leap
                            // years and month lengths. For example, 45 days gives
                            // round(45/30-0.5,0) = round(1.0,0) = 1 month.
                            Rstring = "round((julianday(" + Parameter3 + ")-julianday(" + Parameter2 + "))/365-0.5,0)";
                            break;
                        case Time_DateDiffParameter.Week: //天=》周
                            Rstring = "round((julianday(" + Parameter3 + ")-julianday(" + Parameter2 + "))/7-0.5,0)";
                            break;
                        case Time_DateDiffParameter.Second:
                            // One day is 86400 seconds, 1440 minutes or 24 hours, so for these
                            // units the day difference is multiplied rather than divided.
                            Rstring = "round((julianday(" + Parameter3 + ")-julianday(" + Parameter2 + "))*86400-0.5,0)";//天=》秒
                            break;
                        case Time_DateDiffParameter.Month: //天转化为月份
                            Rstring = "round((julianday(" + Parameter3 + ")-julianday(" + Parameter2 + "))/30-0.5,0)";
                            break;
                        case Time_DateDiffParameter.Minute://天=》分
                            Rstring = "round((julianday(" + Parameter3 + ")-julianday(" + Parameter2 + "))*1440-0.5,0)";
                            break;
                        case Time_DateDiffParameter.Hour://天=》小时
                            Rstring = "round((julianday(" + Parameter3 + ")-julianday(" + Parameter2 + "))*24-0.5,0)";
                            break;
                        case Time_DateDiffParameter.Day:
                            Rstring = "round((julianday(" + Parameter3 + ")-julianday(" + Parameter2 + "))-0.5,0)";//天转化为天

                            break;
                    }
                    break;
                case DataBaseType.SqlDataBaseType.MySql:
                    // Unlike the SQLite branch, values that are not dates are passed unchanged,
                    // and only date literals are quoted and formatted. TIMESTAMPDIFF(unit, start,
                    // end) counts whole units from Parameter2 to Parameter3.
                    if (Fun.fun.IsDate(Parameter2))
                    {
                        Parameter2 = "DATE_FORMAT('" + Parameter2 + "','%Y-%m-%d %H:%i:%S')";
                    }
                    if (Fun.fun.IsDate(Parameter3))
                    {
                        Parameter3 = "DATE_FORMAT('" + Parameter3 + "','%Y-%m-%d %H:%i:%S')";
                    }
                    switch (Parameter1)
                    {
                        case Time_DateDiffParameter.Year:
                            Rstring = "TIMESTAMPDIFF(YEAR," + Parameter2 + "," + Parameter3 + ")";
                            break;
                        case Time_DateDiffParameter.Week:
                            Rstring = "TIMESTAMPDIFF(WEEK," + Parameter2 + "," + Parameter3 + ")";
                            break;
                        case Time_DateDiffParameter.Second:
                            Rstring = "TIMESTAMPDIFF(SECOND," + Parameter2 + "," + Parameter3 + ")";
                            break;
                        case Time_DateDiffParameter.Month:
                            Rstring = "TIMESTAMPDIFF(MONTH," + Parameter2 + "," + Parameter3 + ")";
                            break;
                        case Time_DateDiffParameter.Minute:
                            Rstring = "TIMESTAMPDIFF(MINUTE," + Parameter2 + "," + Parameter3 + ")";
                            break;
                        case Time_DateDiffParameter.Hour:
                            Rstring = "TIMESTAMPDIFF(HOUR," + Parameter2 + "," + Parameter3 + ")";
                            break;
                        case Time_DateDiffParameter.Day:
                            Rstring = "TIMESTAMPDIFF(DAY," + Parameter2 + "," + Parameter3 + ")";
                            break;
                    }
                    break;
            }
            return Rstring;
        }
        /// <summary>
        /// Formats a date field as yyyy-mm-dd text. The default uses the format function with a
        /// double-quoted pattern; SQL Server again uses style 120 cut to ten characters.
        /// </summary>
        public static string Time_Format(string SqlLink, string FieldName)
        {
            string Rstring = "format(" + FieldName + ",\"yyyy-mm-dd\")";
            switch (DataBaseType.GetDataBaseType(SqlLink))
            {
                case DataBaseType.SqlDataBaseType.SqlServer:
                    Rstring = "convert(varchar(10)," + FieldName + ",120)";
                    break;
                case DataBaseType.SqlDataBaseType.SqLite:
                    Rstring = "strftime('%Y-%m-%d'," + FieldName + ")";
                    break;
                case DataBaseType.SqlDataBaseType.MySql:
                    Rstring = "DATE_FORMAT(" + FieldName + ",'%Y-%m-%d')";
                    break;

            }
            return Rstring;
        }
        #endregion

        /// <summary>
        /// 将一个字段，转为 字符串类型
        /// </summary>
        public static string ToString(string SqlLink, string FieldName)
        {
            // Casts a field to text. SQLite gets the field back with no cast at all; the default
            // is the cstr function.
            string Rstring = "cstr(" + FieldName + ")";
            switch (DataBaseType.GetDataBaseType(SqlLink))
            {
                case DataBaseType.SqlDataBaseType.SqlServer:
                    Rstring = "CONVERT(nvarchar," + FieldName + ")";
                    break;
                case DataBaseType.SqlDataBaseType.SqLite:
                    Rstring = "" + FieldName + "";
                    break;
                case DataBaseType.SqlDataBaseType.MySql:
                    Rstring = "CONVERT(" + FieldName + ",CHAR)";
                    break;

            }
            return Rstring;
        }

        /// <summary>
        /// 将一个字段，转为number类型
        /// </summary>
        public static string ToNum(string SqlLink, string FieldName)
        {
            // Casts a field to a number. SQL Server uses decimal with scale 0, so the result has
            // no fractional digits. MySQL converts to a signed integer, and SQLite and the default
            // return the field unchanged.
            string Rstring = FieldName;
            switch (DataBaseType.GetDataBaseType(SqlLink))
            {
                case DataBaseType.SqlDataBaseType.SqlServer:
                    Rstring = "CONVERT(decimal(18, 0)," + FieldName + ")";
                    break;
                case DataBaseType.SqlDataBaseType.SqLite:
                    Rstring = "" + FieldName + "";
                    break;
                case DataBaseType.SqlDataBaseType.MySql:
                    Rstring = "CONVERT(" + FieldName + ",SIGNED)";
                    break;

            }
            return Rstring;

        }

        /// <summary>
        /// 拼接多个字符串
        /// </summary>
        public static string SplitJointString(string SqlLink, params  string[] Str)
        {
            // Concatenates SQL expressions. SQL Server and the default use +, SQLite uses ||, and
            // MySQL separates the parts with commas inside concat(). For "a" and "b" this gives a
            // +b, a||b or concat(a ,b).
            DataBaseType.SqlDataBaseType _SqlDataBaseType = DataBaseType.GetDataBaseType(SqlLink);
            string tmpJoin = " +";
            switch (_SqlDataBaseType)
            {
                case DataBaseType.SqlDataBaseType.SqLite:
                    tmpJoin = "||";
                    break;
                case DataBaseType.SqlDataBaseType.MySql:
                    tmpJoin = " ,";
                    break;
            }
            System.Text.StringBuilder stb = new System.Text.StringBuilder();
            foreach (string s in Str)
            {
                stb.Append(s + tmpJoin);

            }
            if (stb.Length > 0)
            {
                // Every separator is two characters long, so removing two characters drops exactly
                // the last one. With no arguments nothing is removed, giving an empty string, or
                // concat() on MySQL.
                stb.Remove(stb.Length - 2, 2);
            }
            if (_SqlDataBaseType.Equals(DataBaseType.SqlDataBaseType.MySql))
            {
               return  "concat(" + stb.ToString()+")";
            }
            return stb.ToString();
        }
        /// <summary>
        /// Maps a unit to the interval keyword each dialect uses, with Year falling to the default
        /// case. SQLite and unlisted dialects get an empty string, and the SQLite branch of
        /// Time_GetDatediff replaces the whole expression anyway.
        /// </summary>
        private static string DateDiffParameter1(DataBaseType.SqlDataBaseType dbt, Time_DateDiffParameter Parameter)
        {
            string Rstring = "";
            switch (dbt)
            {
                case DataBaseType.SqlDataBaseType.SqlServer:
                    switch (Parameter)
                    {
                        case Time_DateDiffParameter.Month:
                            Rstring = "M";//月份转换
                            break;

                        case Time_DateDiffParameter.Week:
                            Rstring = "ww";//天转换为周
                            break;
                        case Time_DateDiffParameter.Day:
                            Rstring = "D";//天转换为天
                            break;
                        case Time_DateDiffParameter.Hour:
                            Rstring = "hh";//天转换为小时
                            break;
                        case Time_DateDiffParameter.Minute:
                            Rstring = "mi";//分转换
                            break;
                        case Time_DateDiffParameter.Second:
                            Rstring = "s";//秒转换
                            break;
                        default:
                            Rstring = "YY";// years
                            break;
                    }
                    break;
                case DataBaseType.SqlDataBaseType.Access:
                    switch (Parameter)
                    {
                        case Time_DateDiffParameter.Month:
                            Rstring = "m";//月份转换
                            break;

                        case Time_DateDiffParameter.Week:
                            Rstring = "ww";//天转换为周
                            break;
                        case Time_DateDiffParameter.Day:
                            Rstring = "d";//天转换为天
                            break;
                        case Time_DateDiffParameter.Hour:
                            Rstring = "h";//天转换为小时
                            break;
                        case Time_DateDiffParameter.Minute:
                            // Access uses n for minutes because m already means month.
                            Rstring = "n";//分转换
                            break;
                        case Time_DateDiffParameter.Second:
                            Rstring = "s";//秒转换
                            break;
                        default:
                            Rstring = "yyyy";// years
                            break;
                    }
                    break;
                case DataBaseType.SqlDataBaseType.MySql:
                    switch (Parameter)
                    {
                        case Time_DateDiffParameter.Month:
                            Rstring = "MM";//月份转换
                            break;

                        case Time_DateDiffParameter.Week:
                            Rstring = "ww";//天转换为周
                            break;
                        case Time_DateDiffParameter.Day:
                            Rstring = "DD";//天转换为天
                            break;
                        case Time_DateDiffParameter.Hour:
                            Rstring = "hh";//天转换为小时
                            break;
                        case Time_DateDiffParameter.Minute:
                            Rstring = "MM";//分转换
                            break;
                        case Time_DateDiffParameter.Second:
                            Rstring = "SS";//秒转换
                            break;
                        default:
                            Rstring = "YYYY";// years
                            break;
                    }
                    break;
            }
            return Rstring;
        }
    }
}
