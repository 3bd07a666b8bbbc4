/*
 * Turns the stored value of one two-part label field into its rendered output by passing it
 * through a fixed chain of stages in a single method. The stages are demo placeholders, optional
 * XPath or regex extraction from the label's special settings, separator-based segment selection,
 * and then one branch chosen by the field's property kind or data type: text length limits,
 * page-break marking, picture resize URLs, or date and number formats. After that the text can be
 * rendered into a cached image file, and the result gets a path prefix and output encoding. Each
 * stage writes back into WordValue and result, so every later stage works on the output of the one
 * before. The method reads the instance state HtmlValue, WriteDemo, PicCitUrl, YQTemDepth and
 * UploadPath, and it appends each picture or text image it generates to CreateFileList.
 */
using System;
using System.Web;
using System.Text.RegularExpressions;
using Base.Fun;
using Base.IO;
using Base.Time;
using picfun;
using Base.EditorCode;
using System.Xml;
using System.Text;
using CmsHtml.Model;

namespace CmsHtml
{
    public partial class Html
    {
        /// <summary>
        /// WordLabelModel supplies the Style, FontPic and Special settings strings. Info supplies
        /// IsProperty and Type, which pick the formatting branch. LabelFormat supplies XML defaults
        /// that are used when the style gives no type. RunDepth and DataPageCount are only passed
        /// on to VelbeVioLabel when a length setting is itself a label.
        /// </summary>
        private string WordReplaceFormat(CmsHtml.Model.Word.Word WordLabelModel, string WordName, string WordValue, bool IsDemo, WordInfoModel Info, WordXmlInfoModel LabelFormat, int RunDepth, CmsHtml.Model.PageData DataPageCount)
        {
            // result starts as the raw value. That is what comes back when the field is empty
            // outside demo mode, when the name does not have exactly two parts, or when Info is
            // null.
            string result = WordValue;
            // Work is done for a non-empty value, or for any value in demo mode. Demo mode is
            // either per call (IsDemo) or instance-wide (WriteDemo equal to 1), so an empty field
            // can still get a placeholder in a preview.
            if ((WordValue.Length > 0) || IsDemo || WriteDemo.Equals(1))
            {
                string labelName = WordName;
                char[] separator = new char[] { '.' };
                // For example, "news.title" splits into two parts and is processed, while "title"
                // or "a.b.c" gives one or three parts and the value is returned as it came in.
                string[] nameParts = labelName.Split(separator);
                if ((nameParts.Length == 2) && (Info != null))
                {
                    string isProperty = Info.IsProperty;
                    string type = Info.Type;
                    // An empty value in a demo call is replaced by a placeholder. When WriteDemo
                    // is 1, every value is replaced, including real non-empty ones.
                    if ((string.IsNullOrEmpty(WordValue) && (IsDemo != false)) || WriteDemo.Equals(1))
                    {
                        // Property kind "4" is the picture kind handled further down, so a demo
                        // picture gets a fixed template image path that still goes through the
                        // picture branch.
                        if (isProperty.Equals("4"))
                        {
                            WordValue = "/Template/NOimage.jpg";
                            result = WordValue;
                        }
                        else
                        {
                            // A numeric Type indexes HtmlValue to get a sample value. A
                            // non-numeric Type leaves WordValue as it was, possibly empty, and the
                            // check below then skips all formatting.
                            if (fun.pnumeric(type))
                            {
                                WordValue = this.HtmlValue[int.Parse(type)];
                            }
                            result = WordValue;
                        }
                    }
                    // From here on, result equals WordValue. A value that is still empty, even
                    // after demo substitution, skips every formatting stage and the method returns
                    // the empty string.
                    if (WordValue.Length > 0)
                    {
                        string style = WordLabelModel.Style;
                        string fontPic = WordLabelModel.FontPic;
                        // Special extraction runs only for real output, never in demo calls, and
                        // only when the label has a Special settings string. Six keyed values are
                        // read from it with Regxp.RegExpValue; text and view are URL-decoded, and
                        // the other four are used as read.
                        if (!IsDemo && (WordLabelModel.Special.Length > 0))
                        {
                            string specialType = Regxp.RegExpValue(WordLabelModel.Special, "type");
                            string specialText = HttpUtility.UrlDecode(Regxp.RegExpValue(WordLabelModel.Special, "text"));
                            string specialView = HttpUtility.UrlDecode(Regxp.RegExpValue(WordLabelModel.Special, "view"));
                            string specialOne = Regxp.RegExpValue(WordLabelModel.Special, "one");
                            string specialProperty = Regxp.RegExpValue(WordLabelModel.Special, "property");
                            string specialSpace = Regxp.RegExpValue(WordLabelModel.Special, "space");
                            // type, text and view must all be non-empty, or the value passes
                            // through untouched. one, property and space are optional.
                            if (((specialType.Length > 0) && (specialText.Length > 0)) && (specialView.Length > 0))
                            {
                                string specialKind = specialType;
                                if (specialKind != null)
                                {
                                    // Any kind other than "regexp" or "xml" leaves result as the
                                    // current value, which is then written back unchanged below.
                                    if (!(specialKind == "regexp"))
                                    {
                                        if (specialKind == "xml")
                                        {
                                            // With XmlResolver set to null, LoadXml does not
                                            // resolve external DTDs or entities referenced in the
                                            // field value.
                                            XmlDocument document = new XmlDocument();
                                            document.XmlResolver = null;
                                            XmlElement documentElement = null;
                                            try
                                            {
                                                // A value without an XML declaration is treated as a
                                                // fragment and wrapped in a root element, so several
                                                // top-level nodes can parse: "<a>1</a><a>2</a>"
                                                // becomes "<root><a>1</a><a>2</a></root>". A value
                                                // with its own declaration must already be one
                                                // well-formed document.
                                                if (!result.Contains("<?xml "))
                                                {
                                                    document.LoadXml("<?xml version='1.0' encoding='utf-8'?><root>" + result + "</root>");
                                                }
                                                else
                                                {
                                                    document.LoadXml(result);
                                                }
                                                // If LoadXml throws, the catch leaves result as the
                                                // unparsed value. result is cleared only after
                                                // parsing succeeds, so a failing XPath or a query
                                                // with no matching node yields an empty string
                                                // instead.
                                                documentElement = document.DocumentElement;
                                                result = "";
                                                // specialText is evaluated as an XPath expression
                                                // relative to the document element, which for
                                                // fragments is the wrapper root added above.
                                                XmlNodeList list = documentElement.SelectNodes(specialText);
                                                if (list.Count > 0)
                                                {
                                                    // With one set to "true", only the first matching
                                                    // node counts. Its attribute named by property, or
                                                    // its inner text when property is empty, replaces
                                                    // every "$value$" in the view template.
                                                    if (specialOne.Equals("true"))
                                                    {
                                                        if (specialProperty.Length > 0)
                                                        {
                                                            result = list[0].Attributes[specialProperty].Value;
                                                        }
                                                        else
                                                        {
                                                            result = list[0].InnerText;
                                                        }
                                                        result = Base.Fun.fun.Replace(specialView, "$value$", result);
                                                    }
                                                    else
                                                    {
                                                        // Every node is rendered through the view and the
                                                        // pieces are concatenated, skipping nodes whose
                                                        // value is empty. space is added after a rendered
                                                        // piece unless it came from the last node. Example:
                                                        // view "<li>$value$</li>", nodes "A" and "B" and
                                                        // space "," give "<li>A</li>,<li>B</li>".
                                                        string nodeValue = "";
                                                        for (int i = 0; i < list.Count; i++)
                                                        {
                                                            if (specialProperty.Length > 0)
                                                            {
                                                                // If a node lacks the named attribute, the lookup
                                                                // throws, and the catch keeps whatever result had
                                                                // built up to that node.
                                                                nodeValue = list[i].Attributes[specialProperty].Value;
                                                            }
                                                            else
                                                            {
                                                                nodeValue = list[i].InnerText;
                                                            }
                                                            if (nodeValue.Length > 0)
                                                            {
                                                                result = result + Base.Fun.fun.Replace(specialView, "$value$", nodeValue);
                                                                if ((specialSpace.Length > 0) && (i + 1 != list.Count))
                                                                {
                                                                    result = result + specialSpace;
                                                                }
                                                            }
                                                        }
                                                    }
                                                    list = null;
                                                }
                                            }
                                            catch (Exception)
                                            {
                                            }
                                            finally
                                            {
                                                documentElement = null;
                                                document = null;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        try
                                        {
                                            // Matching is case-insensitive and multiline, so ^ and
                                            // $ also match at line breaks. An invalid pattern
                                            // throws in this constructor before result is cleared,
                                            // so the catch keeps the original value.
                                            Regex regex = new Regex(specialText, RegexOptions.Multiline | RegexOptions.IgnoreCase);
                                            MatchCollection matchs = regex.Matches(result);
                                            // matchArray is only used for its length, which is the
                                            // match count.
                                            string[] matchArray = new string[matchs.Count];
                                            result = "";
                                            if (matchArray.Length > 0)
                                            {
                                                if (specialOne.Equals("true"))
                                                {
                                                    // Each match is rewritten by running the same regex
                                                    // Replace over just the matched text, with view as
                                                    // the replacement, so view can use group references.
                                                    // Example: pattern "(\d+)px" with view "$1" turns
                                                    // the match "12px" into "12".
                                                    result = regex.Replace(matchs[0].Value, specialView);
                                                }
                                                else
                                                {
                                                    string matchValue = "";
                                                    // Each match is rewritten the same way and the
                                                    // pieces are concatenated. Empty pieces are skipped,
                                                    // and space goes between pieces by match index, as
                                                    // in the XML branch.
                                                    for (int j = 0; j < matchs.Count; j++)
                                                    {
                                                        matchValue = regex.Replace(matchs[j].Value, specialView);
                                                        if (matchValue.Length > 0)
                                                        {
                                                            result = result + matchValue;
                                                            if ((specialSpace.Length > 0) && (j + 1 != matchs.Count))
                                                            {
                                                                result = result + specialSpace;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            matchs = null;
                                            regex = null;
                                        }
                                        catch (Exception)
                                        {
                                        }
                                    }
                                }
                                // The extracted text becomes the value that the segment, property
                                // and type stages below work on.
                                WordValue = result;
                            }
                        }
                        // LabelFormat gives XML defaults for titles, content and summaries,
                        // pictures and dates. The branches below consult them only when the style
                        // leaves the matching setting unset.
                        CmsHtml.Model.Label.List_Title xmlTitle = LabelFormat.XmlTitle;
                        CmsHtml.Model.Label.List_Content xmlContent = LabelFormat.XmlContent;
                        CmsHtml.Model.Label.List_Pic xmlPic = LabelFormat.XmlPic;
                        string xmlDate = LabelFormat.XmlDate;
                        string styleType = "";
                        string styleFormat = "";
                        string styleTime = "";
                        string styleAdded = "";
                        string styleFill = "";
                        string styleClear = "";
                        // format collects the jsfat, urlfat, htmlfat and sqlfat settings from the
                        // style. It is used only at the very end, in HtmlFormatResponse.
                        HtmlFormat format = new HtmlFormat();
                        string picWidth = "";
                        string picHeight = "";
                        string picCut = "";
                        string picLogo = "";
                        string cutEn = "";
                        string cutHtml = "";
                        // The style string holds keyed settings read with Regxp.RegExpValue.
                        // format, added, fill and clear are URL-decoded, while type, time and the
                        // picture settings are used as read. styleFormat means different things in
                        // different branches: a split separator, a maximum length, a date pattern
                        // or a number format code.
                        if (style.Length > 0)
                        {
                            styleType = Regxp.RegExpValue(style, "type");
                            styleFormat = HttpUtility.UrlDecode(Regxp.RegExpValue(style, "format"));
                            styleTime = Regxp.RegExpValue(style, "time");
                            styleAdded = HttpUtility.UrlDecode(Regxp.RegExpValue(style, "added"));
                            styleFill = HttpUtility.UrlDecode(Regxp.RegExpValue(style, "fill"));
                            styleClear = HttpUtility.UrlDecode(Regxp.RegExpValue(style, "clear"));
                            format.JsFat = Regxp.RegExpValue(style, "jsfat");
                            format.UrlFat = Regxp.RegExpValue(style, "urlfat");
                            format.HtmlFat = Regxp.RegExpValue(style, "htmlfat");
                            format.SqlFat = Regxp.RegExpValue(style, "sqlfat");
                            picWidth = Regxp.RegExpValue(style, "picwidth");
                            picHeight = Regxp.RegExpValue(style, "picheight");
                            picCut = Regxp.RegExpValue(style, "piccut");
                            picLogo = Regxp.RegExpValue(style, "piclogo");
                            // The cut setting is itself an encoded settings string. After
                            // decoding, its en flag and its html list are read from it, and
                            // cutHtml is replaced by that inner html list.
                            cutHtml = Regxp.RegExpValue(style, "cut");
                            if (cutHtml.Length > 0)
                            {
                                cutHtml = HttpUtility.UrlDecode(cutHtml);
                                cutEn = Regxp.RegExpValue(cutHtml, "en");
                                cutHtml = Regxp.RegExpValue(cutHtml, "html");
                            }
                        }
                        // Segment mode runs when the style has a format but no type; format is
                        // then a separator rather than a length. The examples below use the value
                        // "a|b|c|d" with format "|".
                        if ((styleType.Length == 0) && (styleFormat.Length > 0))
                        {
                            string splitSource = WordValue;
                            string[] splitSeparator = new string[] { styleFormat };
                            string[] segments = splitSource.Split(splitSeparator, StringSplitOptions.None);
                            if (segments.Length > 0)
                            {
                                // With fill set but added empty, every separator is swapped for
                                // fill: "a|b|c" with fill "-" gives "a-b-c".
                                if (string.IsNullOrEmpty(styleAdded) && !string.IsNullOrEmpty(styleFill))
                                {
                                    StringBuilder builder = new StringBuilder();
                                    for (int k = 0; k < segments.Length; k++)
                                    {
                                        builder.Append(segments[k] + ((k + 1 != segments.Length) ? styleFill : ""));
                                    }
                                    result = builder.ToString();
                                    builder = null;
                                }
                                else
                                {
                                    int index;
                                    int rangeStart = 0;
                                    int rangeEnd = 0;
                                    // added selects segments by zero-based index, either a single
                                    // index such as "1" or an inclusive range such as "1-2". Each
                                    // part goes through fun.IsZero before int.Parse, and int.Parse
                                    // throws out of this method if what comes back is not an
                                    // integer.
                                    if (styleAdded.Contains("-"))
                                    {
                                        string[] rangeParts = styleAdded.Split(new char[] { '-' });
                                        string startText = fun.IsZero(rangeParts[0]);
                                        rangeStart = int.Parse(startText);
                                        string endText = fun.IsZero(rangeParts[1]);
                                        rangeEnd = int.Parse(endText);
                                        // A range end of 0, or one past the last segment, means
                                        // "up to the last segment". With four segments, "1-0" and
                                        // "1-9" both become 1 to 3.
                                        if ((rangeEnd == 0) || (rangeEnd > (segments.Length - 1)))
                                        {
                                            rangeEnd = segments.Length - 1;
                                        }
                                    }
                                    else
                                    {
                                        // A single index is capped at the last segment, so "7"
                                        // with four segments selects index 3.
                                        rangeStart = rangeEnd = Math.Min(int.Parse(fun.IsZero(styleAdded)), segments.Length - 1);
                                    }
                                    // The start is clamped into the range from 0 to the last
                                    // index, so segments[rangeStart] below stays within the array.
                                    if (rangeStart < 0)
                                    {
                                        rangeStart = 0;
                                    }
                                    if (rangeStart > (segments.Length - 1))
                                    {
                                        rangeStart = segments.Length - 1;
                                    }
                                    StringBuilder builder2 = new StringBuilder();
                                    // With fill set, the output keeps every position and separator
                                    // and only swaps unselected segments for fill. fill was
                                    // already URL-decoded when it was read, and it is decoded a
                                    // second time here.
                                    if (!string.IsNullOrEmpty(styleFill))
                                    {
                                        styleFill = HttpUtility.UrlDecode(styleFill);
                                        if (rangeStart != rangeEnd)
                                        {
                                            // For a range, segments before the start and after the
                                            // end become fill. Example: "a|b|c|d" with added "1-2"
                                            // and fill "x": index 0 gives "x|", indexes 1 and 2
                                            // give "b|c|", and index 3 gives "x", so the result is
                                            // "x|b|c|x".
                                            for (index = 0; index < rangeStart; index++)
                                            {
                                                builder2.Append(styleFill + ((index + 1 != segments.Length) ? styleFormat : ""));
                                            }
                                            for (index = rangeStart; index <= rangeEnd; index++)
                                            {
                                                builder2.Append(segments[index] + ((index + 1 != segments.Length) ? styleFormat : ""));
                                            }
                                            for (index = rangeEnd + 1; index < segments.Length; index++)
                                            {
                                                builder2.Append(styleFill + ((index + 1 != segments.Length) ? styleFormat : ""));
                                            }
                                        }
                                        else
                                        {
                                            // A single index keeps every segment up to and
                                            // including it and fills the rest, so added "1" with
                                            // fill "x" gives "a|b|x|x".
                                            for (index = 0; index <= rangeStart; index++)
                                            {
                                                builder2.Append(segments[index] + ((index + 1 != segments.Length) ? styleFormat : ""));
                                            }
                                            for (index = rangeStart + 1; index < segments.Length; index++)
                                            {
                                                builder2.Append(styleFill + ((index + 1 != segments.Length) ? styleFormat : ""));
                                            }
                                        }
                                    }
                                    else if (rangeStart != rangeEnd)
                                    {
                                        for (index = rangeStart; index <= rangeEnd; index++)
                                        {
                                            builder2.Append(segments[index] + ((index != rangeEnd) ? styleFormat : ""));
                                        }
                                    }
                                    else
                                    {
                                        builder2.Append(segments[rangeStart]);
                                    }
                                    result = builder2.ToString();
                                    builder2 = null;
                                }
                            }
                            segments = null;
                            // styleFormat is cleared after splitting so the branches below do not
                            // read the separator as a length or a date pattern. They fall back to
                            // the LabelFormat defaults, or apply no limit.
                            styleFormat = "";
                        }
                        // result holds the segment output if segment mode ran; otherwise it is
                        // still the extracted value.
                        WordValue = result;
                        // Only a non-empty value gets property or type formatting. The font-image
                        // step below still runs, and the final step checks the length again.
                        if (WordValue.Length > 0)
                        {
                            // The property kind is checked before the data type: kinds "1" to "4"
                            // are tested first. Only a value of another kind reaches the tests on
                            // type and styleType, which run in order, and only the first branch
                            // that matches is applied.
                            string propertyKind = isProperty;
                            if (propertyKind == "1")
                            {
                                // The title length, suffix and cut rules are taken from the label
                                // XML only when the style has no type. The length is resolved
                                // through VelbeVioLabel, so it can itself be a label.
                                if ((styleType.Length == 0) && (xmlTitle != null))
                                {
                                    styleFormat = fun.IsZero(this.VelbeVioLabel(xmlTitle.Num, RunDepth, "", DataPageCount));
                                    styleAdded = xmlTitle.Added;
                                    if (xmlTitle.Cut.Length > 0)
                                    {
                                        cutEn = Regxp.RegExpValue(xmlTitle.Cut, "en");
                                        cutHtml = Regxp.RegExpValue(xmlTitle.Cut, "html");
                                    }
                                }
                                // A length of "0" or empty means no limit, and the title keeps its
                                // markup. Any other length must parse as an integer, or int.Parse
                                // throws out of this method.
                                if ((styleFormat.Equals("0") || (styleFormat.Length == 0)))
                                {
                                    result = WordValue;
                                }
                                else
                                {
                                    // With a cut html list, its commas become pipes for
                                    // EditorCode.HtmlClear, and EditorCode.HtmlLenValue then
                                    // applies the length. Without a list, all markup is stripped
                                    // first and Fetch.Intercept_Char is applied to the plain text.
                                    if (cutHtml.Length > 0)
                                    {
                                        WordValue = EditorCode.HtmlClear(WordValue, cutHtml.Replace(",", "|"), 0);
                                        result = EditorCode.HtmlLenValue(WordValue, int.Parse(styleFormat));
                                    }
                                    else
                                    {
                                        WordValue = fun.StripHtml(WordValue);
                                        result = Base.Fun.Fetch.Intercept_Char(WordValue, int.Parse(styleFormat), 2);
                                    }
                                    // The en step (when the cut's en flag is "1") and the added
                                    // suffix are applied only when the length step changed the
                                    // text. A title that comes back unchanged gets no suffix.
                                    if (!result.Equals(WordValue))
                                    {
                                        if (cutEn.Equals("1"))
                                        {
                                            result = fun.EnString(result, WordValue);
                                        }
                                        result = result + styleAdded;
                                    }
                                }
                                // Transformation gets the style's fill for every title, whether it
                                // was shortened or not.
                                result = this.Transformation(result, styleFill);
                            }
                            else if (propertyKind == "2")
                            {
                                // Kind "2" takes its length, suffix and cut rules from the Content
                                // and ContentCut settings of the content XML, under the same
                                // no-type condition as titles.
                                if ((styleType.Length == 0) && (xmlContent != null))
                                {
                                    styleFormat = fun.IsZero(this.VelbeVioLabel(xmlContent.Content, RunDepth, "", DataPageCount));
                                    styleAdded = xmlContent.Added;
                                    if (xmlContent.ContentCut.Length > 0)
                                    {
                                        cutEn = Regxp.RegExpValue(xmlContent.ContentCut, "en");
                                        cutHtml = Regxp.RegExpValue(xmlContent.ContentCut, "html");
                                    }
                                }
                                if ((styleFormat.Equals("0") || (styleFormat.Length == 0)))
                                {
                                    // Content without a length goes through fun.ContentHtmlCode.
                                    // Then each page-break div is replaced whole by one canonical
                                    // form; the pattern allows optional spaces but needs the
                                    // semicolon after "always", for example '<div
                                    // style="page-break-after: always;"><span>x</span></div>'.
                                    result = fun.ContentHtmlCode(WordValue);
                                    result = Regex.Replace(result, "<div([ ]+)style([ ]?)=([ ]?)\"([ ]?)page-break-after([ ]?):([ ]?)always([ ]?);([ ]?)\"([ ]?)>([\\s\\S]*?)<\\/span>([\\s\\S]*?)<\\/div>", "<div style=\"page-break-after: always\"><span style=\"display: none\">&nbsp;</span></div>", RegexOptions.Multiline | RegexOptions.IgnoreCase);
                                    // If a canonical page break is present, the whole content is
                                    // wrapped in a <YQPAGE> marker at each end. Content without a
                                    // break is left unwrapped.
                                    if (result.Contains("<div style=\"page-break-after: always\"><span style=\"display: none\">&nbsp;</span></div>"))
                                    {
                                        result = "<YQPAGE>" + result + "<YQPAGE>";
                                    }
                                }
                                else
                                {
                                    if (cutHtml.Length > 0)
                                    {
                                        WordValue = EditorCode.HtmlClear(WordValue, cutHtml.Replace(",", "|"), 0);
                                        result = EditorCode.HtmlLenValue(WordValue, int.Parse(styleFormat));
                                    }
                                    else
                                    {
                                        // Without a cut list, the text is stripped, passed through
                                        // fun.FNoSql, HTML-decoded and stripped again. The second
                                        // strip runs after decoding, so it also sees tags that
                                        // were only entities before.
                                        WordValue = fun.StripHtml(HttpUtility.HtmlDecode(fun.FNoSql(fun.StripHtml(WordValue))));
                                        // Setting clear to "Enter" removes carriage returns and
                                        // line feeds before the length is applied, so they are not
                                        // kept in the shortened text.
                                        if (styleClear.Equals("Enter"))
                                        {
                                            WordValue = WordValue.Replace("\r", "").Replace("\n", "");
                                        }
                                        result = Base.Fun.Fetch.Intercept_Char(WordValue, int.Parse(styleFormat), 2);
                                    }
                                    if (!result.Equals(WordValue))
                                    {
                                        if (cutEn.Equals("1"))
                                        {
                                            result = Base.Fun.fun.EnString(result, WordValue);
                                        }
                                        result = result + styleAdded;
                                    }
                                    // Only plain-text results get fun.NoSql on the trimmed result.
                                    // A cut-list result keeps the markup that EditorCode left in
                                    // it.
                                    if (cutHtml.Length == 0)
                                    {
                                        result = fun.NoSql(result.Trim());
                                    }
                                }
                                result = this.Transformation(result, styleFill);
                            }
                            else if (propertyKind == "3")
                            {
                                // Kind "3" follows the same flow as content, but uses the Summary
                                // length and SummaryCut from the content XML.
                                if ((styleType.Length == 0) && (xmlContent != null))
                                {
                                    styleFormat = fun.IsZero(this.VelbeVioLabel(xmlContent.Summary, RunDepth, "", DataPageCount));
                                    styleAdded = xmlContent.Added;
                                    if (xmlContent.SummaryCut.Length > 0)
                                    {
                                        cutEn = Regxp.RegExpValue(xmlContent.SummaryCut, "en");
                                        cutHtml = Regxp.RegExpValue(xmlContent.SummaryCut, "html");
                                    }
                                }
                                // A summary without a length only goes through
                                // fun.ContentHtmlCode; it gets no page-break normalization and no
                                // markers.
                                if ((styleFormat.Equals("0") || (styleFormat.Length == 0)))
                                {
                                    result = fun.ContentHtmlCode(WordValue);
                                }
                                else
                                {
                                    if (cutHtml.Length > 0)
                                    {
                                        WordValue = EditorCode.HtmlClear(WordValue, cutHtml.Replace(",", "|"), 0);
                                        result = EditorCode.HtmlLenValue(WordValue, int.Parse(styleFormat));
                                    }
                                    else
                                    {
                                        // Unlike content, the plain-text path here also runs
                                        // ReplaceFormat on the stripped and decoded text.
                                        WordValue = ReplaceFormat(fun.StripHtml(HttpUtility.HtmlDecode(fun.FNoSql(fun.StripHtml(WordValue)))));
                                        if (styleClear.Equals("Enter"))
                                        {
                                            WordValue = WordValue.Replace("\r", "").Replace("\n", "");
                                        }
                                        result = Base.Fun.Fetch.Intercept_Char(WordValue, int.Parse(styleFormat), 2);
                                    }
                                    if (!result.Equals(WordValue))
                                    {
                                        if (cutEn.Equals("1"))
                                        {
                                            result = Base.Fun.fun.EnString(result, WordValue);
                                        }
                                        result = result + styleAdded;
                                    }
                                    if (cutHtml.Length == 0)
                                    {
                                        result = fun.NoSql(result.Trim());
                                    }
                                }
                                result = this.Transformation(result, styleFill);
                            }
                            else if (propertyKind == "4")
                            {
                                // Size, cut and logo come from the picture XML only when the style
                                // gives neither width nor height; a style with just one of them
                                // keeps its own values. The logo flag becomes "1" or "0", the form
                                // the style's piclogo value is compared against.
                                if (((picWidth.Length == 0) && (picHeight.Length == 0)) && (xmlPic != null))
                                {
                                    string logoFlag;
                                    picWidth = xmlPic.Width;
                                    picHeight = xmlPic.Height;
                                    picCut = xmlPic.Cut;
                                    if (xmlPic.Logo)
                                    {
                                        logoFlag = "1";
                                    }
                                    else
                                    {
                                        logoFlag = "0";
                                    }
                                    picLogo = logoFlag;
                                }
                                // Picture handling needs both sizes numeric and at least one of
                                // them non-zero. "120" and "0" is handled; "0" and "0", or an
                                // empty width, leaves the value unchanged.
                                if ((fun.IsNumeric(picWidth) && fun.IsNumeric(picHeight)) && (!picWidth.Equals("0") || !picHeight.Equals("0")))
                                {
                                    bool isAbsoluteUrl = false;
                                    // FilePathRemoveWeb sets isAbsoluteUrl by reference. The flag
                                    // is used below to put the prefix back on the resized path.
                                    result = this.FilePathRemoveWeb(result, ref isAbsoluteUrl);
                                    // Only local paths, with no "://" and not starting with "//",
                                    // are resized by GetSrc.HtmlSrcUrl, and only outside demo
                                    // calls. The resized path is recorded in CreateFileList.
                                    if (!result.Contains("://") && !result.StartsWith("//"))
                                    {
                                        if (!IsDemo)
                                        {
                                            result = GetSrc.HtmlSrcUrl(this.YQTemDepth, result, picWidth, picHeight, picCut, picLogo.Equals("1"));
                                            if (isAbsoluteUrl)
                                            {
                                                result = this.FilePathAddWeb(result);
                                            }
                                            this.CreateFileList.Add(result);
                                        }
                                        else if (this.PicCitUrl.Length > 0)
                                        {
                                            result = this.PicCitUrl + result + "&width=" + picWidth + "&height=" + picHeight + "&cut=" + picCut;
                                        }
                                    }
                                    else if (this.PicCitUrl.Length > 0)
                                    {
                                        result = this.PicCitUrl + result + "&width=" + picWidth + "&height=" + picHeight + "&cut=" + picCut;
                                    }
                                }
                            }
                            else if (type.Equals("3"))
                            {
                                // Data type "3" is formatted as a date only when fun.IsDate
                                // accepts the value; other values pass through unchanged.
                                if (fun.IsDate(WordValue))
                                {
                                    // The time setting takes priority over any date pattern.
                                    // "format" passes the date and the current time to
                                    // Time.FormatDate. "SS", "MI" and "HH" call Time.TimeBad with
                                    // the second, minute or hour unit, and any other non-empty
                                    // value uses the day unit.
                                    if (styleTime.Length > 0)
                                    {
                                        string timeMode = styleTime;
                                        if (timeMode == "format")
                                        {
                                            result = Time.FormatDate(WordValue, DateTime.Now.ToString());
                                        }
                                        else if (timeMode == "SS")
                                        {
                                            result = Time.TimeBad(WordValue, DateTime.Now.ToString(), "秒").ToString();
                                        }
                                        else if (timeMode == "MI")
                                        {
                                            result = Time.TimeBad(WordValue, DateTime.Now.ToString(), "分").ToString();
                                        }
                                        else if (timeMode == "HH")
                                        {
                                            result = Time.TimeBad(WordValue, DateTime.Now.ToString(), "时").ToString();
                                        }
                                        else
                                        {
                                            result = Time.TimeBad(WordValue, DateTime.Now.ToString(), "天").ToString();
                                        }
                                    }
                                    else if (styleFormat.Length == 0)
                                    {
                                        // With no style pattern, including when segment mode
                                        // cleared it, the label XML date pattern is URL-decoded
                                        // and used. If neither pattern exists, the value stays as
                                        // it is.
                                        if (xmlDate.Length > 0)
                                        {
                                            result = fun.Get_Date(DateTime.Parse(WordValue), HttpUtility.UrlDecode(xmlDate));
                                        }
                                    }
                                    else
                                    {
                                        // The style's format is URL-decoded and used as the date
                                        // pattern for fun.Get_Date. DateTime.Parse reads the value
                                        // using the current culture.
                                        result = fun.Get_Date(DateTime.Parse(WordValue), HttpUtility.UrlDecode(styleFormat));
                                    }
                                }
                            }
                            else if (type.Equals("2") && styleType.Equals("1"))
                            {
                                // Data type "2" with style type "1" is length-limited the same way
                                // as a summary, but without the final fun.NoSql step. A length of
                                // "0" or empty keeps the text whole.
                                if ((styleFormat.Equals("0") || (styleFormat.Length == 0)))
                                {
                                    result = WordValue;
                                }
                                else
                                {
                                    if (cutHtml.Length > 0)
                                    {
                                        WordValue = EditorCode.HtmlClear(WordValue, cutHtml.Replace(",", "|"), 0);
                                        result = EditorCode.HtmlLenValue(WordValue, int.Parse(styleFormat));
                                    }
                                    else
                                    {
                                        WordValue = ReplaceFormat(fun.StripHtml(HttpUtility.HtmlDecode(fun.FNoSql(fun.StripHtml(WordValue)))));
                                        if (styleClear.Equals("Enter"))
                                        {
                                            WordValue = WordValue.Replace("\r", "").Replace("\n", "");
                                        }
                                        result = Base.Fun.Fetch.Intercept_Char(WordValue, int.Parse(styleFormat), 2);
                                    }
                                    if (!result.Equals(WordValue))
                                    {
                                        if (cutEn.Equals("1"))
                                        {
                                            result = fun.EnString(result, WordValue);
                                        }
                                        result = result + styleAdded;
                                    }
                                }
                                result = this.Transformation(result, styleFill);
                            }
                            else if (type.Equals("4") && styleType.Equals("1"))
                            {
                                // Data type "4" with style type "1" works like content. Without a
                                // length, the text goes through fun.FNoSqlNobr and page-break
                                // normalization; with a length, it is limited and then passed
                                // through fun.NoSql.
                                if ((styleFormat.Equals("0") || (styleFormat.Length == 0)))
                                {
                                    result = fun.FNoSqlNobr(WordValue);
                                    // The two TextReplace calls normalize the same page-break
                                    // markup, written with a plain space or with &nbsp;, into one
                                    // exact form before the marker check.
                                    result = this.TextReplace(result, "<div style=\"page-break-after: always;\"><span style=\"display: none;\"> </span></div>", "<div style=\"page-break-after: always\"><span style=\"display: none\">&nbsp;</span></div>");
                                    result = this.TextReplace(result, "<div style=\"page-break-after: always;\"><span style=\"display: none;\">&nbsp;</span></div>", "<div style=\"page-break-after: always\"><span style=\"display: none\">&nbsp;</span></div>");
                                    // As with content, the text is wrapped in <YQPAGE> markers
                                    // only if it contains the canonical break.
                                    if (result.Contains("<div style=\"page-break-after: always\"><span style=\"display: none\">&nbsp;</span></div>"))
                                    {
                                        result = "<YQPAGE>" + result + "<YQPAGE>";
                                    }
                                }
                                else
                                {
                                    if (cutHtml.Length > 0)
                                    {
                                        WordValue = EditorCode.HtmlClear(WordValue, cutHtml.Replace(",", "|"), 0);
                                        result = EditorCode.HtmlLenValue(WordValue, int.Parse(styleFormat));
                                    }
                                    else
                                    {
                                        WordValue = ReplaceFormat(fun.StripHtml(HttpUtility.HtmlDecode(fun.FNoSql(fun.StripHtml(WordValue)))));
                                        if (styleClear.Equals("Enter"))
                                        {
                                            WordValue = WordValue.Replace("\r", "").Replace("\n", "");
                                        }
                                        result = Base.Fun.Fetch.Intercept_Char(WordValue, int.Parse(styleFormat), 2);
                                    }
                                    if (!result.Equals(WordValue))
                                    {
                                        if (cutEn.Equals("1"))
                                        {
                                            result = fun.EnString(result, WordValue);
                                        }
                                        result = result + styleAdded;
                                    }
                                    if (cutHtml.Length == 0)
                                    {
                                        result = fun.NoSql(result.Trim());
                                    }
                                }
                                result = this.Transformation(result, styleFill);
                            }
                            else if (styleType.Equals("3"))
                            {
                                // Style type "3" formats numbers, and only for data type "1" or
                                // "5"; format is then a code, not a pattern. "0" uses
                                // Num.ConvertSum. "1", "2" and "3" use the .NET currency,
                                // scientific and number formats of the current culture: 1234.5
                                // gives "1.234500E+003" with "2" and "1,234.50" under en-US with
                                // "3". Non-numeric values and other codes are left unchanged.
                                if ((type.Equals("1") || type.Equals("5")) && (styleFormat != null))
                                {
                                    if (styleFormat.Equals("0"))
                                    {
                                        Num num = new Num();
                                        result = num.ConvertSum(WordValue);
                                    }
                                    else if (styleFormat.Equals("1"))
                                    {
                                        if (fun.IsNumeric(WordValue))
                                        {
                                            result = double.Parse(WordValue).ToString("C");
                                        }
                                    }
                                    else if (styleFormat.Equals("2"))
                                    {
                                        if (fun.IsNumeric(WordValue))
                                        {
                                            result = double.Parse(WordValue).ToString("E");
                                        }
                                    }
                                    else if (styleFormat.Equals("3"))
                                    {
                                        if (fun.IsNumeric(WordValue))
                                        {
                                            result = double.Parse(WordValue).ToString("N");
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Any other combination outputs the value as it stands after
                                // extraction and segment selection.
                                result = WordValue;
                            }
                        }
                        // A FontPic setting turns the current result text into an image file. The
                        // font, colours, size, offsets, alpha, shadow and style are each read by
                        // key.
                        if (fontPic.Length > 0)
                        {
                            string fontType = Regxp.RegExpValue(fontPic, "Type");
                            string fontName = Regxp.RegExpValue(fontPic, "Font");
                            string fontSize = Regxp.RegExpValue(fontPic, "Size");
                            string fontColor = Regxp.RegExpValue(fontPic, "Color");
                            string fontWidth = Regxp.RegExpValue(fontPic, "Width");
                            string fontHeight = Regxp.RegExpValue(fontPic, "Height");
                            string fontTop = Regxp.RegExpValue(fontPic, "Top");
                            string fontLeft = Regxp.RegExpValue(fontPic, "Left");
                            string fontBgColor = Regxp.RegExpValue(fontPic, "PColor");
                            string fontBgPic = Regxp.RegExpValue(fontPic, "Pic");
                            string fontAlpha = Regxp.RegExpValue(fontPic, "Alpha");
                            string fontShadow = Regxp.RegExpValue(fontPic, "Shadow");
                            string fontStyle = Regxp.RegExpValue(fontPic, "Style");
                            // The path works as a cache key. It is built from the font type
                            // folder, the font name converted by CHS2PinYin after
                            // File.FileNameSpecial, and the size. Then comes an MD5 over the
                            // colours, the background picture, the style with commas removed and
                            // the converted stripped text, followed by width, height, top and
                            // left. Identical text and settings map to the same file, so it is
                            // drawn once; changing any of them gives a new file.
                            string fontFile = this.UploadPath + "Font_" + fontType + "/" + CHS2PinYin.Convert(File.FileNameSpecial(fontName), "") + "/" + fontSize + "/" + Md5.MD5(fontColor + fontBgColor + fontBgPic + fontStyle.Replace(",", "") + CHS2PinYin.Convert(File.FileNameSpecial(fun.StripHtml(result)))) + "_" + fontWidth + "_" + fontHeight + "_" + fontTop + "_" + fontLeft + "." + fontType.ToLower();
                            // If the file already exists, its path is reused without redrawing it
                            // and is not added to CreateFileList again.
                            if (!File.isexist(this.YQTemDepth + fontFile))
                            {
                                // The target directory is created before TextToMark writes the
                                // image.
                                Dir.CheckDir(Dir.ReMoveFileName(this.YQTemDepth + fontFile));
                                TextToMark mark = new TextToMark();
                                mark.Text = result;
                                if (fontShadow.Equals("true"))
                                {
                                    mark.Shadow = true;
                                }
                                else
                                {
                                    mark.Shadow = false;
                                }
                                // Size, alpha, width, height, top and left are parsed with
                                // int.Parse, so a missing or non-numeric value throws out of this
                                // method. Every "#" is removed from the colours, so "#FF0000"
                                // becomes "FF0000".
                                mark.FontSize = int.Parse(fontSize);
                                mark.FontColor = fontColor.Replace("#", "");
                                mark.FontFamily = fontName;
                                mark.SaveExt = fontType;
                                mark.Alpha = int.Parse(fontAlpha);
                                mark.ResultImage = this.YQTemDepth + fontFile;
                                mark.Width = int.Parse(fontWidth);
                                mark.Height = int.Parse(fontHeight);
                                mark.Top = int.Parse(fontTop);
                                mark.Left = int.Parse(fontLeft);
                                mark.FontStyleStr = fontStyle;
                                // A background picture is used only if it is named and exists
                                // under YQTemDepth; otherwise the background colour is set.
                                if ((fontBgPic.Length > 0) && File.isexist(this.YQTemDepth + fontBgPic))
                                {
                                    mark.BackgroundImage = this.YQTemDepth + fontBgPic;
                                }
                                else
                                {
                                    mark.BgColor = fontBgColor.Replace("#", "");
                                }
                                // If Create returns false, result keeps the text instead of a path
                                // and nothing is recorded.
                                if (mark.Create())
                                {
                                    result = fontFile;
                                    this.CreateFileList.Add(result);
                                }
                            }
                            else
                            {
                                result = fontFile;
                            }
                        }
                        // FilePathAddWeb and HtmlFormatResponse are applied to every non-empty
                        // result, whether it is text, a picture path or a font image path.
                        // HtmlFormatResponse uses the four encoding settings collected from the
                        // style.
                        if (result.Length > 0)
                        {
                            result = this.FilePathAddWeb(result);
                            result = this.HtmlFormatResponse(result, format);
                        }
                    }
                }
                nameParts = null;
            }
            // When any guard above fails, this returns the untouched input; otherwise it returns
            // the value from the last stage that ran.
            return result;
        }
    }
}
