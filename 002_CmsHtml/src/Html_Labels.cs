/*
 * Renders the factor and variable labels of the page template: style-module fragments, if/for/or
 * labels, and labels that set or read page variables. Each factor resolves its operands and bodies
 * by calling VelbeVioLabel recursively, passing a RunDepth raised by one so that nested variables
 * get a deeper Range. Variables live in the shared appvarlist as VarItem entries tagged with the
 * depth that set them; readers only see entries whose Range is at or below their own depth. When
 * an operand still holds a velbevio tag with a type, the factor returns its LabelCon unchanged so
 * a later pass can evaluate it. The YQcssCreate, WriteDemo and ReadALL flags switch if/for into a
 * mode that renders every body without testing conditions.
 */
using System;
using System.Text;
using System.Data;
using System.Web;
using System.Web.UI;
using CmsHtml.Model;
using Base.Fun;
using CmsHtml.Model.Label;
using System.Collections.Generic;
using CmsHtml.Model.Var;

namespace CmsHtml
{
    public partial class Html : Page, IDisposable
    {
        #region Factor
        /// <summary>
        /// Returns one fragment of the style module TemID, chosen by Page: 0 Item, 1 NoItem, 2
        /// HeaderItem, 3 FooterItem, 4 SeparItem, 5 AlterItem. Any other Page, a non-numeric ID or
        /// a missing module yields an empty string.
        /// </summary>
        private string BasicTemFun(Model.BasicTem.BasicTem BasicTemModel, int Page, PageData DataPageCount)
        {
            string Temp_Cache = "";
            string TemID = BasicTemModel.ID;
            // Only numeric IDs are looked up, so a TemID such as "abc" returns "" without reading
            // anything.
            if (fun.pnumeric(TemID))
            {
                // FtpLoadData picks the source. When it is true the fields are read through the
                // StyleModule business object. When it is false each part is read from a .yq file
                // under YQTemDepth + "Template/Velbevio_StyleModule/".
                if (FtpLoadData)
                {
                    Web.BLL.Admin.Tem.StyleModule ms = new Web.BLL.Admin.Tem.StyleModule();
                    Web.Model.Admin.Tem.StyleModule smm = ms.Read(TemID);
                    // A failed read returns null, and the result then stays empty.
                    if (smm != null)
                    {
                        switch (Page)
                        {
                            case 0:
                                Temp_Cache = smm.Item;
                                string SM_Css = smm.Css;
                                // The module's CSS is collected only when the Item fragment (Page
                                // 0) is requested. Empty CSS adds nothing; otherwise a CRLF
                                // follows it so the next block starts on its own line.
                                _BaseCss.Append((SM_Css.Length > 0 ? SM_Css + "\r\n" : ""));
                                break;
                            case 1:
                                Temp_Cache = smm.NoItem;
                                break;
                            case 2:
                                Temp_Cache = smm.HeaderItem;
                                break;
                            case 3:
                                Temp_Cache = smm.FooterItem;
                                break;
                            case 4:
                                Temp_Cache = smm.SeparItem;
                                break;
                            case 5:
                                Temp_Cache = smm.AlterItem;
                                break;
                        }
                    }
                }
                else
                {
                    switch (Page)
                    {
                        case 0:
                            // The file name is the part name plus the ID. For TemID "12" this
                            // reads ".../Item_12.yq" under the name "StyleModule_Item_12", and the
                            // CSS comes from "Css_12.yq".
                            Temp_Cache = fun.FNoCon(ReadFileContent("StyleModule_Item_" + TemID, YQTemDepth + "Template/Velbevio_StyleModule/Item_" + TemID + ".yq"));
                            string SM_Css = fun.FNoCon(ReadFileContent("StyleModule_Css_" + TemID, YQTemDepth + "Template/Velbevio_StyleModule/Css_" + TemID + ".yq"));
                            _BaseCss.Append((SM_Css.Length > 0 ? SM_Css + "\r\n" : ""));
                            break;
                        case 1:
                            Temp_Cache = fun.FNoCon(ReadFileContent("StyleModule_NoItem_" + TemID, YQTemDepth + "Template/Velbevio_StyleModule/NoItem_" + TemID + ".yq"));
                            break;
                        case 2:
                            Temp_Cache = fun.FNoCon(ReadFileContent("StyleModule_HeaderItem_" + TemID, YQTemDepth + "Template/Velbevio_StyleModule/HeaderItem_" + TemID + ".yq"));
                            break;
                        case 3:
                            Temp_Cache = fun.FNoCon(ReadFileContent("StyleModule_FooterItem_" + TemID, YQTemDepth + "Template/Velbevio_StyleModule/FooterItem_" + TemID + ".yq"));
                            break;
                        case 4:
                            Temp_Cache = fun.FNoCon(ReadFileContent("StyleModule_SeparItem_" + TemID, YQTemDepth + "Template/Velbevio_StyleModule/SeparItem_" + TemID + ".yq"));
                            break;
                        case 5:
                            Temp_Cache = fun.FNoCon(ReadFileContent("StyleModule_AlterItem_" + TemID, YQTemDepth + "Template/Velbevio_StyleModule/AlterItem_" + TemID + ".yq"));
                            break;
                    }
                }
            }
            return Temp_Cache;
        }

        /// <summary>
        /// Evaluates an if label. Items are tested in order, and the first one whose condition
        /// holds has its ItemV rendered. If none holds, Default is rendered. When IsCss is set,
        /// every item and the default are rendered together so that all branch markup is produced.
        /// If an operand still contains an unresolved velbevio tag, the original LabelCon is returned
        /// unchanged.
        /// </summary>
        private string Factor_IF(string LabelCon, Model.Factor.If IfModel, string TemID, int RunDepth, PageData DataPageCount)
        {
            #region
            // Conditions and bodies are rendered one level deeper than the label, so variables
            // they set carry Range RunDepth+1.
            RunDepth++;

            StringBuilder Temp_Cache = new StringBuilder();
            bool IsCss = false;
            // Render-all mode is on when YQcssCreate is "1", WriteDemo is 1, or ReadALL is true.
            if (YQcssCreate.Equals("1") || WriteDemo.Equals(1))
            {
                IsCss = true;
            }
            if (!IsCss)
            {
                if (ReadALL) IsCss = ReadALL;
            }
            bool EndFor = false;
            int W_Num = 0;
            // A null Item list counts as empty. With no items IsPace is set at once, so only
            // Default is rendered.
            if (IfModel.Item != null)
            {
                W_Num = IfModel.Item.Count;
            }
            bool IsRule = false;
            bool IsPace = false;
            if (W_Num == 0)
            {
                IsPace = true;
            }
            else
            {
                for (int W_i = 0; W_i < W_Num; W_i++)
                {
                    // Both operands are resolved before any comparison. A result of a single space
                    // is then turned into "", so " " and "" compare equal.
                    IfModel.Item[W_i].Value = VelbeVioLabel(IfModel.Item[W_i].Value, RunDepth, TemID, DataPageCount);
                    IfModel.Item[W_i].At = VelbeVioLabel(IfModel.Item[W_i].At, RunDepth, TemID, DataPageCount);

                    if (IfModel.Item[W_i].Value.Equals(" "))
                    {
                        IfModel.Item[W_i].Value = "";
                    }
                    if (IfModel.Item[W_i].At.Equals(" "))
                    {
                        IfModel.Item[W_i].At = "";
                    }
                    // An operand that still holds a velbevio tag with a type breaks out with IsPace
                    // false. EndFor then stays false and LabelCon is emitted as is, so the label
                    // can be evaluated on a later pass.
                    if (!IsCss && ((IfModel.Item[W_i].Value.Contains("<velbevio") && IfModel.Item[W_i].Value.Contains("type=")) || (IfModel.Item[W_i].At.Contains("<velbevio") && IfModel.Item[W_i].At.Contains("type="))))
                    {
                        break;
                    }

                    // In render-all mode the first test is always true, so every item goes through
                    // this branch, is appended without any check, and the loop does not break.
                    if (IsCss || IfModel.Item[W_i].For == "like")
                    {
                        // "like" holds when Value contains At. For example, Value "abcde" with At
                        // "cd" matches. An empty At always matches, because every string contains
                        // "".
                        if (IsCss || IfModel.Item[W_i].Value.Contains(IfModel.Item[W_i].At))
                        {
                            Temp_Cache.Append(VelbeVioLabel(IfModel.Item[W_i].ItemV, RunDepth, TemID, DataPageCount));
                            IsRule = true;
                            IsPace = true;
                            if (!IsCss) break;
                        }
                    }
                    else if (IsCss || IfModel.Item[W_i].For == "flike")
                    {
                        // "flike" is the reverse test: At must contain Value.
                        if (IsCss || IfModel.Item[W_i].At.Contains(IfModel.Item[W_i].Value))
                        {
                            Temp_Cache.Append(VelbeVioLabel(IfModel.Item[W_i].ItemV, RunDepth, TemID, DataPageCount));
                            IsRule = true;
                            IsPace = true;
                            if (!IsCss) break;
                        }
                    }
                    else if (IsCss || IfModel.Item[W_i].For == "<>")
                    {
                        // "<>" is an ordinal string inequality, so "1" and "1.0" count as
                        // different.
                        if (IsCss || !IfModel.Item[W_i].Value.Equals(IfModel.Item[W_i].At))
                        {
                            Temp_Cache.Append(VelbeVioLabel(IfModel.Item[W_i].ItemV, RunDepth, TemID, DataPageCount));
                            IsRule = true;
                            IsPace = true;
                            if (!IsCss) break;
                        }
                    }
                    else if (IsCss || IfModel.Item[W_i].For == ">")
                    {
                        // The numeric operators need both operands to pass fun.IsNumeric;
                        // otherwise the item simply does not match. Values are compared as
                        // doubles, so "10" > "9" holds, although it would fail as a string
                        // comparison.
                        if (IsCss || (fun.IsNumeric(IfModel.Item[W_i].Value) && fun.IsNumeric(IfModel.Item[W_i].At) && Double.Parse(IfModel.Item[W_i].Value) > Double.Parse(IfModel.Item[W_i].At)))
                        {
                            Temp_Cache.Append(VelbeVioLabel(IfModel.Item[W_i].ItemV, RunDepth, TemID, DataPageCount));
                            IsRule = true;
                            IsPace = true;
                            if (!IsCss) break;
                        }
                    }
                    else if (IsCss || IfModel.Item[W_i].For == "<")
                    {
                        if (IsCss || (fun.IsNumeric(IfModel.Item[W_i].Value) && fun.IsNumeric(IfModel.Item[W_i].At) && Double.Parse(IfModel.Item[W_i].Value) < Double.Parse(IfModel.Item[W_i].At)))
                        {
                            Temp_Cache.Append(VelbeVioLabel(IfModel.Item[W_i].ItemV, RunDepth, TemID, DataPageCount));
                            IsRule = true;
                            IsPace = true;
                            if (!IsCss) break;
                        }
                    }
                    else if (IsCss || IfModel.Item[W_i].For == ">=")
                    {
                        if (IsCss || (fun.IsNumeric(IfModel.Item[W_i].Value) && fun.IsNumeric(IfModel.Item[W_i].At) && Double.Parse(IfModel.Item[W_i].Value) >= Double.Parse(IfModel.Item[W_i].At)))
                        {
                            Temp_Cache.Append(VelbeVioLabel(IfModel.Item[W_i].ItemV, RunDepth, TemID, DataPageCount));
                            IsRule = true;
                            IsPace = true;
                            if (!IsCss) break;
                        }
                    }
                    else if (IsCss || IfModel.Item[W_i].For == "<=")
                    {
                        if (IsCss || (fun.IsNumeric(IfModel.Item[W_i].Value) && fun.IsNumeric(IfModel.Item[W_i].At) && Double.Parse(IfModel.Item[W_i].Value) <= Double.Parse(IfModel.Item[W_i].At)))
                        {
                            Temp_Cache.Append(VelbeVioLabel(IfModel.Item[W_i].ItemV, RunDepth, TemID, DataPageCount));
                            IsRule = true;
                            IsPace = true;
                            if (!IsCss) break;
                        }
                    }
                    else if (IsCss || IfModel.Item[W_i].For == "%")
                    {
                        // "%" matches when Value is an exact multiple of At. "12" with "4" gives
                        // remainder 0 and matches; "10" with "4" gives 2 and does not. With At "0"
                        // the double remainder is NaN, which never equals 0.
                        if (IsCss || (fun.IsNumeric(IfModel.Item[W_i].Value) && fun.IsNumeric(IfModel.Item[W_i].At) && Double.Parse(IfModel.Item[W_i].Value) % Double.Parse(IfModel.Item[W_i].At) == 0))
                        {
                            Temp_Cache.Append(VelbeVioLabel(IfModel.Item[W_i].ItemV, RunDepth, TemID, DataPageCount));
                            IsRule = true;
                            IsPace = true;
                            if (!IsCss) break;
                        }
                    }
                    else
                    {
                        // Any other For value, including an empty one, falls back to ordinal
                        // string equality.
                        if (IsCss || IfModel.Item[W_i].Value.Equals(IfModel.Item[W_i].At))
                        {
                            Temp_Cache.Append(VelbeVioLabel(IfModel.Item[W_i].ItemV, RunDepth, TemID, DataPageCount));
                            IsRule = true;
                            IsPace = true;
                            if (!IsCss) break;
                        }
                    }
                    // IsPace becomes true only after the last item has been tested. A loop that
                    // left early because of an unresolved operand therefore leaves it false.
                    if (W_i + 1 == W_Num) IsPace = true;
                }
            }
            // Default is appended only when no item matched, or in render-all mode.
            if (IsCss || IsPace)
            {
                string W_Default = IfModel.Default;
                if (IsCss || !IsRule)
                {
                    if (!string.IsNullOrEmpty(W_Default)) Temp_Cache.Append(VelbeVioLabel(W_Default, RunDepth, TemID, DataPageCount));
                }
                EndFor = true;
            }
            // Reached only after the early break on an unresolved operand. The raw label is kept
            // so a later pass can evaluate it.
            if (!EndFor)
            {
                Temp_Cache.Append(LabelCon);
            }
            return Temp_Cache.ToString();
            #endregion
        }
        /// <summary>
        /// Removes every "Value" variable whose Range is at or above RunDepth. Factor_FOR calls it
        /// with its own depth + 1, so loop values pushed inside the loop go away, while a Value set
        /// at the caller's depth or lower stays.
        /// </summary>
        private void Factor_FOR_DelValue(int RunDepth)
        {
            appvarlist.RemoveAll(i => i.VarName == "Value" && !(i.Range < RunDepth));
        }
        /// <summary>
        /// Expands a for label in one of three modes chosen by ForType: "num" counts between
        /// bounds, "string" iterates over the parts of a split string, and any other type picks a
        /// single Item by the current page index. In the first two modes every iteration puts a
        /// VarValue tag carrying the URL-encoded current value in front of the body, so the body
        /// can read it as the variable Value. MyFor_PageCount supplies Index and MaxCount to the
        /// body.
        /// </summary>
        private string Factor_FOR(string LabelCon, Model.Factor.For ForModel, string TemID, int RunDepth, PageData DataPageCount)
        {
            #region
            // Captured before RunDepth is raised, so the cleanup at the end removes only
            // loop-level Value entries.
            int W_MaxRange = RunDepth + 1;

            StringBuilder Temp_Cache = new StringBuilder();
            bool IsCss = false;
            if (YQcssCreate.Equals("1") || WriteDemo.Equals(1))
            {
                IsCss = true;
            }
            if (!IsCss)
            {
                if (ReadALL) IsCss = ReadALL;
            }
            bool EndFor = false;
            bool IsItemFor = false;
            // A_Num caps every loop at 10000 iterations.
            int A_Num = 10000;
            string TempFor_Value = "";
            PageData MyFor_PageCount = new PageData();
            MyFor_PageCount.IsNoPage = true;

            switch (ForModel.ForType)
            {
                case "num":
                    #region Num
                    // from, to and add are read from At and URL-decoded. If any of the three is
                    // empty, EndFor stays false and the label is returned unevaluated.
                    string W_Num_From = HttpUtility.UrlDecode(Regxp.RegExpValue(ForModel.At, "from"));
                    string W_Num_To = HttpUtility.UrlDecode(Regxp.RegExpValue(ForModel.At, "to"));
                    string W_Num_Add = HttpUtility.UrlDecode(Regxp.RegExpValue(ForModel.At, "add"));
                    if (W_Num_From.Length > 0 && W_Num_To.Length > 0 && W_Num_Add.Length > 0)
                    {
                        W_Num_From = VelbeVioLabel(W_Num_From, RunDepth, TemID, DataPageCount);
                        W_Num_To = VelbeVioLabel(W_Num_To, RunDepth, TemID, DataPageCount);
                        W_Num_Add = VelbeVioLabel(W_Num_Add, RunDepth, TemID, DataPageCount);

                        // After the bounds are resolved, a remaining velbevio tag also defers the
                        // label, unless render-all mode is on.
                        if (IsCss || (!(W_Num_From.Contains("<velbevio") && W_Num_From.Contains("type=")) && !(W_Num_To.Contains("<velbevio") && W_Num_To.Contains("type=")) && !(W_Num_Add.Contains("<velbevio") && W_Num_Add.Contains("type="))))
                        {
                            int W_Num_I_From = 0;
                            int W_Num_I_To = 0;
                            int W_Num_I_Add = 0;
                            RunDepth++;
                            // Render-all mode renders the body once with no loop value.
                            if (IsCss)
                            {
                                Temp_Cache.Append(VelbeVioLabel(ForModel.Value, RunDepth, TemID, DataPageCount));
                            }
                            else
                            {
                                // If any bound fails to parse as an int, nothing is emitted but
                                // EndFor is still set, so the result is an empty string.
                                if (Int32.TryParse(W_Num_From, out W_Num_I_From) &&
                                Int32.TryParse(W_Num_To, out W_Num_I_To) &&
                                Int32.TryParse(W_Num_Add, out W_Num_I_Add))
                                {
                                    // A positive add counts up. For from=1, to=5, add=2 the loop
                                    // gives i=1, 3 and 5. MaxCount is always to − from + 1 (here
                                    // 5), whatever the step.
                                    if (W_Num_I_Add > 0)
                                    {
                                        MyFor_PageCount.MaxCount = (W_Num_I_To - W_Num_I_From) + 1;
                                        for (int i = W_Num_I_From, FOR_count = 0; i <= W_Num_I_To && FOR_count < A_Num; FOR_count++)
                                        {
                                            MyFor_PageCount.Index = FOR_count + 1;
                                            // The tag uses replace="Depth", which lets VarValueFun
                                            // update an existing Value entry with a matching Range
                                            // instead of appending a new one each iteration.
                                            TempFor_Value = VelbeVioLabel("<velbevio type=\"VarValue\" name=\"Value\" replace=\"Depth\">" + HttpUtility.UrlEncode(i.ToString()) + "</velbevio>" + ForModel.Value, RunDepth, TemID, MyFor_PageCount);
                                            Temp_Cache.Append(TempFor_Value);
                                            i += W_Num_I_Add;
                                        }
                                    }
                                    else
                                    {
                                        // A zero or negative add counts down. For from=5, to=1,
                                        // add=-2 the loop gives 5, 3 and 1. With add 0 and from ≥
                                        // to, i never changes, so the body repeats until the 10000
                                        // cap.
                                        MyFor_PageCount.MaxCount = (W_Num_I_From - W_Num_I_To) + 1;
                                        for (int i = W_Num_I_From, FOR_count = 0; i >= W_Num_I_To && FOR_count < A_Num; FOR_count++)
                                        {
                                            MyFor_PageCount.Index = FOR_count + 1;
                                            TempFor_Value = VelbeVioLabel("<velbevio type=\"VarValue\" name=\"Value\" replace=\"Depth\">" + HttpUtility.UrlEncode(i.ToString()) + "</velbevio>" + ForModel.Value, RunDepth, TemID, MyFor_PageCount);
                                            Temp_Cache.Append(TempFor_Value);
                                            i += W_Num_I_Add;
                                        }
                                    }
                                }
                            }
                            EndFor = true;
                        }
                    }
                    #endregion
                    break;
                case "string":
                    #region String
                    // The options are string, split, orderby (which is not URL-decoded), num,
                    // start, index and repeat. index and repeat are on only for the exact text
                    // "true".
                    string W_String_String = HttpUtility.UrlDecode(Regxp.RegExpValue(ForModel.At, "string"));
                    string W_String_Split = HttpUtility.UrlDecode(Regxp.RegExpValue(ForModel.At, "split"));
                    string W_String_OrderBy = Regxp.RegExpValue(ForModel.At, "orderby");
                    string W_String_Num = HttpUtility.UrlDecode(Regxp.RegExpValue(ForModel.At, "num"));
                    string W_String_Start = HttpUtility.UrlDecode(Regxp.RegExpValue(ForModel.At, "start"));
                    bool W_String_Index = HttpUtility.UrlDecode(Regxp.RegExpValue(ForModel.At, "index")).Equals("true");
                    bool W_String_Repeat = HttpUtility.UrlDecode(Regxp.RegExpValue(ForModel.At, "repeat")).Equals("true");

                    // If string or split is empty, EndFor is set with no output. The result is
                    // then "" rather than the original label.
                    if (W_String_String.Length > 0 && W_String_Split.Length > 0)
                    {
                        W_String_String = VelbeVioLabel(W_String_String, RunDepth, TemID, DataPageCount);
                        W_String_Split = VelbeVioLabel(W_String_Split, RunDepth, TemID, DataPageCount);
                        W_String_Num = VelbeVioLabel(W_String_Num, RunDepth, TemID, DataPageCount);
                        W_String_Start = VelbeVioLabel(W_String_Start, RunDepth, TemID, DataPageCount);

                        if (IsCss || (!(W_String_String.Contains("<velbevio") && W_String_String.Contains("type=")) &&
                            !(W_String_Split.Contains("<velbevio") && W_String_Split.Contains("type=")) &&
                            !(W_String_Num.Contains("<velbevio") && W_String_Num.Contains("type=")) &&
                            !(W_String_Start.Contains("<velbevio") && W_String_Start.Contains("type="))))
                        {
                            RunDepth++;
                            if (IsCss)
                            {
                                Temp_Cache.Append(VelbeVioLabel(ForModel.Value, RunDepth, TemID, DataPageCount));
                            }
                            else
                            {
                                // num and start go through fun.IsZero before Int32.Parse. A num of
                                // 0 means no limit.
                                int W_String_INum = Int32.Parse(fun.IsZero(W_String_Num.Trim()));
                                int W_String_IStart = Int32.Parse(fun.IsZero(W_String_Start.Trim()));

                                // Empty parts are dropped: "a,,b" split on "," gives ["a","b"].
                                string[] W_String_Values = W_String_String.Split(new string[] { W_String_Split }, StringSplitOptions.RemoveEmptyEntries);
                                Dictionary<string, string> W_StringD_Values = new Dictionary<string, string>();
                                int W_String_Values_Num = W_String_Values.Length;

                                // start is clamped to 1..Length. With 3 parts, a start of 5
                                // becomes 3, and a start of 0 or less becomes 1.
                                if (W_String_IStart <= 0) W_String_IStart = 1;
                                else if (W_String_IStart > W_String_Values.Length) W_String_IStart = Math.Max(W_String_Values.Length, 1);

                                if (W_String_OrderBy.Equals("desc", StringComparison.OrdinalIgnoreCase))
                                {
                                    MyFor_PageCount.MaxCount = (W_String_Values_Num - W_String_IStart) + 1;

                                    // Descending order starts at position Length − start. For
                                    // parts [a,b,c] and start 1 the order is c, b, a; with start 2
                                    // it is b, a.
                                    for (int i = W_String_Values_Num - W_String_IStart, String_count = 0; i >= 0 && String_count < A_Num; i--, String_count++)
                                    {
                                        // index=true gives each body its 1-based position in the
                                        // split array. Otherwise it gets a running count.
                                        if (W_String_Index)
                                        {
                                            MyFor_PageCount.Index = i + 1;
                                        }
                                        else
                                        {
                                            MyFor_PageCount.Index = String_count + 1;
                                        }

                                        // repeat=true skips values already emitted. A skipped part
                                        // still advances String_count, so count-based Index values
                                        // then have gaps.
                                        if (W_String_Repeat)
                                        {
                                            if (W_StringD_Values.ContainsKey(W_String_Values[i])) continue;
                                            W_StringD_Values.Add(W_String_Values[i], "");
                                        }
                                        TempFor_Value = VelbeVioLabel("<velbevio type=\"VarValue\" name=\"Value\" replace=\"Depth\">" + HttpUtility.UrlEncode(W_String_Values[i]) + "</velbevio>" + ForModel.Value, RunDepth, TemID, MyFor_PageCount);
                                        Temp_Cache.Append(TempFor_Value);

                                        // The stop test uses array position, not the number of
                                        // parts emitted. With 5 parts, num 2 and start 1, the loop
                                        // emits positions 5 and 4 and stops at 5 − 3 = 2 ≥ 2. With
                                        // start 3 it stops after one part.
                                        if (W_String_INum != 0 && (W_String_Values_Num - i) >= W_String_INum) break;
                                    }
                                }
                                else
                                {
                                    // MaxCount is the number of parts from start onward: 5 parts
                                    // with start 2 gives 4.
                                    MyFor_PageCount.MaxCount = (W_String_Values_Num - W_String_IStart) + 1;

                                    for (int i = W_String_IStart - 1, String_count = 0; i < W_String_Values_Num && String_count < A_Num; i++, String_count++)
                                    {
                                        if (W_String_Index)
                                        {
                                            MyFor_PageCount.Index = i + 1;
                                        }
                                        else
                                        {
                                            MyFor_PageCount.Index = String_count + 1;
                                        }

                                        if (W_String_Repeat)
                                        {
                                            if (W_StringD_Values.ContainsKey(W_String_Values[i])) continue;
                                            W_StringD_Values.Add(W_String_Values[i], "");
                                        }
                                        TempFor_Value = VelbeVioLabel("<velbevio type=\"VarValue\" name=\"Value\" replace=\"Depth\">" + HttpUtility.UrlEncode(W_String_Values[i]) + "</velbevio>" + ForModel.Value, RunDepth, TemID, MyFor_PageCount);
                                        Temp_Cache.Append(TempFor_Value);

                                        // The ascending stop test also uses position: it stops
                                        // once position i+1 reaches num. With start 3 and num 4 it
                                        // emits positions 3 and 4, which is 2 parts.
                                        if (W_String_INum != 0 && (i + 1) >= W_String_INum) break;
                                    }
                                }

                                W_StringD_Values.Clear();
                                W_StringD_Values = null;
                            }
                            EndFor = true;
                        }
                    }
                    else
                    {
                        EndFor = true;
                    }
                    #endregion
                    break;
                default:
                    IsItemFor = true;
                    break;
            }

            // Any other ForType picks a single Item using the caller's PageList Index, made
            // 0-based and clamped at 0. The Count > 0 check keeps the modulo at "1" from dividing
            // by zero.
            if (IsItemFor && ForModel != null && ForModel.Item.Count > 0)
            {
                int W_Num = Int32.Parse(fun.IsZero(VelbeVioLabel("<velbevio type=\"PageList\" name=\"Index\"/>", RunDepth, TemID, DataPageCount)));
                W_Num--;
                if (W_Num < 0) W_Num = 0;

                int W_FOR_Num = ForModel.Item.Count;

                RunDepth++;
                switch (ForModel.At)
                {
                    // At "0" takes the item at the index itself. When the index is past the last
                    // item nothing is emitted.
                    case "0":
                        if (W_Num < W_FOR_Num)
                        {
                            Temp_Cache.Append(VelbeVioLabel(ForModel.Item[W_Num].ItemV, RunDepth, TemID, DataPageCount));
                        }
                        break;
                    // At "1" cycles through the items: with 3 items, Index 5 gives 4 % 3 = 1,
                    // which is the second item.
                    case "1":
                        Temp_Cache.Append(VelbeVioLabel(ForModel.Item[W_Num % W_FOR_Num].ItemV, RunDepth, TemID, DataPageCount));
                        break;
                    // Any other At n takes the item at index + n − 1. For example, Index 1 with At
                    // "3" picks the third item; out-of-range offsets emit nothing.
                    default:
                        int W_Forget = W_Num + Int32.Parse(fun.IsZero(ForModel.At)) - 1;
                        if (W_Forget >= 0 && W_Forget < W_FOR_Num)
                        {
                            Temp_Cache.Append(VelbeVioLabel(ForModel.Item[W_Forget].ItemV, RunDepth, TemID, DataPageCount));
                        }
                        break;
                }
                EndFor = true;
            }

            if (!EndFor)
            {
                Temp_Cache.Append(LabelCon);
            }
            // Runs on every path, including a deferred label, so loop values never outlive this
            // call.
            Factor_FOR_DelValue(W_MaxRange);
            return Temp_Cache.ToString();
            #endregion
        }
        /// <summary>
        /// Renders items in order and returns the first output that is not blank after trimming. If
        /// every item is blank, the last rendering is returned as is, whitespace included. A null
        /// model or null list returns "".
        /// </summary>
        private string Factor_OR(string LabelCon, Model.Factor.Or OrModel, string TemID, int RunDepth, PageData DataPageCount)
        {
            RunDepth++;
            string Temp_Cache = "";
            if (OrModel != null && OrModel.Item != null)
            {
                for (int W_Num = OrModel.Item.Count, i = 0; i < W_Num; i++)
                {
                    Temp_Cache = VelbeVioLabel(OrModel.Item[i].ItemV, RunDepth, TemID, DataPageCount);
                    if (Temp_Cache.Trim().Length > 0) break;
                }
            }
            return Temp_Cache;
        }
        #endregion

        #region Var
        private string VarValueFun(HtmlLabel LabelHtml, string TemID, string LabelCon, Model.Var.VarValue VarValueModel, int RunDepth, PageData DataPageCount)
        {
            #region
            // Resets the shared WebGetValue["Var"] flag. It is read again near the end, after the
            // nested rendering below, so anything that sets it during that rendering changes what
            // is returned.
            if (WebGetValue.ContainsKey("Var"))
            {
                WebGetValue["Var"] = false;
            }
            else
            {
                WebGetValue.Add("Var", false);
            }
            string Temp_Cache = VarValueModel.Value;
            // An empty Name stores nothing, but the return logic below still runs.
            if (VarValueModel.Name.Length > 0)
            {
                // With MdbName the variable holds the first row of a table query. The table is
                // found by short name, excluding Id "0" and allowing only IsSys "0", or IsSys "2"
                // with Sortrank 0.
                if (VarValueModel.MdbName.Length > 0)
                {
                    DataTable W_Table = null;
                    Web.Model.Admin.Tem.Mdb W_Mdb = ReadRowsValue_Mdb(m => (m.Id != "0" && (m.IsSys == "0" || (m.IsSys == "2" && m.Sortrank == 0))) && m.Shortname == VarValueModel.MdbName);
                    if (fun.pnumeric(W_Mdb.Id))
                    {
                        List<Web.Model.Admin.Tem.Relation> W_Relation_Model = ReadRelation(W_Mdb.Id);
                        List<Web.Model.Admin.Tem.Word> W_Word_Model = ReadWordList(W_Mdb.Id);

                        // Builds the FROM clause "[table] as [alias]" so that AtFun conditions can
                        // refer to the alias.
                        string selecttabename = "[" + W_Mdb.Mdbname + "] as [" + VarValueModel.MdbName + "]" + WithNOLOCK(W_Mdb.SqlLink) + " ";

                        string W_AtSql = "";

                        // The query runs only when At is not empty. Otherwise W_Table stays null
                        // and the variable is stored with no table.
                        if (VarValueModel.At.Length > 0)
                        {
                            List<string> W_Parameters = new List<string>();
                            string W_WhereSQL = "";

                            W_AtSql = AtFun(W_Mdb.SqlLink, VarValueModel.At, W_Mdb.Id, VarValueModel.MdbName, ref W_Parameters, ref W_WhereSQL, W_Relation_Model, W_Word_Model, "", RunDepth, DataPageCount);

                            W_Parameters.Clear();

                            W_Table = ReadDataTable(W_Mdb.SqlLink, Base.DataBase.Difference.SelectTop(W_Mdb.SqlLink, "Select top 1 * From " + selecttabename + (!string.IsNullOrEmpty(W_AtSql) ? " Where " + W_AtSql : "")), TemID, RunDepth);
                        }
                        W_Relation_Model.Clear();
                        W_Word_Model.Clear();
                    }
                    // Replace "Depth" targets the latest entry of the name with Range at or below
                    // RunDepth. Any other non-empty Replace targets the latest entry of the name
                    // at any depth. An empty Replace always appends a new entry.
                    int Replace_Php = -1;
                    if (VarValueModel.Replace.Length > 0)
                    {
                        if (VarValueModel.Replace.Equals("Depth"))
                        {
                            Replace_Php = appvarlist.FindLastIndex(vi => vi.Range <= RunDepth && vi.VarName.Equals(VarValueModel.Name));
                        }
                        else
                        {
                            Replace_Php = appvarlist.FindLastIndex(vi => vi.VarName.Equals(VarValueModel.Name));
                        }
                    }
                    if (Replace_Php == -1)
                    {
                        // Table variables are stored with Type "1" and their data in DT.
                        appvarlist.Add(new VarItem(VarValueModel.Name, RunDepth, "1", "", W_Table));
                    }
                    else
                    {
                        appvarlist[Replace_Php].Str = "";
                        appvarlist[Replace_Php].DT = W_Table;
                        appvarlist[Replace_Php].Type = "1";
                    }
                    if (W_Table != null) W_Table.Dispose();
                }
                else if (Temp_Cache.Length > 0)
                {
                    #region 没数据库权限
                    // Without MdbName the literal Value is rendered one level deeper before it is
                    // stored.
                    Temp_Cache = VelbeVioLabel(Temp_Cache, RunDepth + 1, TemID, DataPageCount);
                    int Replace_Php = -1;
                    // Names and values pair up by position. Name "a,b,c" with Value "1,2" sets
                    // a=1, b=2 and c="". Blank names are skipped.
                    if (VarValueModel.Name.Contains(","))
                    {
                        var name1 = VarValueModel.Name.Split(',');
                        var CValue_Arr = Temp_Cache.Split(',');
                        for (int W_i = 0; W_i < name1.Length; W_i++)
                        {
                            name1[W_i] = name1[W_i].Trim();
                            var CValue = "";
                            if (W_i < CValue_Arr.Length) CValue = CValue_Arr[W_i];
                            if (name1[W_i].Length > 0)
                            {
                                Replace_Php = -1;
                                if (VarValueModel.Replace.Length > 0)
                                {
                                    if (VarValueModel.Replace.Equals("Depth"))
                                    {
                                        Replace_Php = appvarlist.FindLastIndex(vi => vi.Range <= RunDepth && vi.VarName.Equals(name1[W_i]));
                                    }
                                    else
                                    {
                                        Replace_Php = appvarlist.FindLastIndex(vi => vi.VarName.Equals(name1[W_i]));
                                    }
                                }
                                if (Replace_Php == -1)
                                {
                                    appvarlist.Add(new VarItem(name1[W_i], RunDepth, "0", CValue, null));
                                }
                                else
                                {
                                    // "Add" appends with a comma and drops empty parts: "1,2" plus
                                    // "3" gives "1,2,3", and "" plus "3" gives "3". Any other
                                    // Replace overwrites. The entry becomes a string variable
                                    // (Type "0", no DT).
                                    if (VarValueModel.Replace.Equals("Add"))
                                    {
                                        appvarlist[Replace_Php].Str = String.Join(",", (appvarlist[Replace_Php].Str + "," + CValue).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
                                    }
                                    else
                                    {
                                        appvarlist[Replace_Php].Str = CValue;
                                    }

                                    appvarlist[Replace_Php].DT = null;
                                    appvarlist[Replace_Php].Type = "0";
                                }
                            }
                        }
                    }
                    else
                    {
                        if (VarValueModel.Replace.Length > 0)
                        {
                            if (VarValueModel.Replace.Equals("Depth"))
                            {
                                // Single-name lookups require DT == null, so a table variable with
                                // the same name is not picked; a new string entry is added
                                // instead.
                                Replace_Php = appvarlist.FindLastIndex(vi => vi.Range <= RunDepth && vi.VarName.Equals(VarValueModel.Name) && vi.DT == null);
                            }
                            else
                            {
                                Replace_Php = appvarlist.FindLastIndex(vi => vi.VarName.Equals(VarValueModel.Name) && vi.DT == null);
                            }
                        }
                        if (Replace_Php == -1)
                        {
                            appvarlist.Add(new VarItem(VarValueModel.Name, RunDepth, "0", Temp_Cache, null));
                        }
                        else
                        {
                            if (VarValueModel.Replace.Equals("Add"))
                            {
                                appvarlist[Replace_Php].Str = String.Join(",", (appvarlist[Replace_Php].Str + "," + Temp_Cache).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
                            }
                            else
                            {
                                appvarlist[Replace_Php].Str = Temp_Cache;
                            }

                            appvarlist[Replace_Php].DT = null;
                            appvarlist[Replace_Php].Type = "0";
                        }
                    }
                    #endregion
                }
            }
            bool IsVarValueSet = false;
            string Temp_VarValue = "";
            // The return value depends on the page. For a numeric TemID, a non-zero IsDemo or a
            // FileExt other than "dhtml" the label renders as "". Otherwise, a named string
            // variable with the flag still false becomes a Handle tag that carries its URL-encoded
            // value.
            if (fun.pnumeric(TemID) || IsDemo != 0 || !FileExt.Equals("dhtml"))
            {
                Temp_VarValue = "";
                IsVarValueSet = true;
            }
            else
            {
                if (!WebGetValue["Var"] && !String.IsNullOrEmpty(VarValueModel.Name) && String.IsNullOrEmpty(VarValueModel.MdbName))
                {
                    Temp_VarValue = "<velbevio type=\"VarValue\" velbevio=\"Handle\" name=\"" + VarValueModel.Name + "\">" + HttpUtility.UrlEncode(Temp_Cache) + "</velbevio>";
                    IsVarValueSet = true;
                }
            }
            if (!IsVarValueSet)
            {
                // Every other case returns the original label with velbevio="Handle" inserted
                // after the type attribute. For example, <velbevio type="VarValue" name="x">
                // becomes <velbevio type="VarValue" velbevio="Handle" name="x">.
                Temp_VarValue = LabelCon.Replace("type=\"VarValue\"", "type=\"VarValue\" velbevio=\"Handle\"");
            }
            return Temp_VarValue;
            #endregion
        }
        /// <summary>
        /// Reads a variable visible at RunDepth, meaning the latest entry whose Range is at or
        /// below it. A three-part name "v.x.col" reads column col of the first row of table
        /// variable v; the middle part is not used. Any other name returns the entry's Str. The
        /// output passes through HtmlFormatResponse with htmlFormat.
        /// </summary>
        private string VarFun(Model.Var.Var VarModel, int RunDepth, PageData DataPageCount)
        {
            string Temp_Cache = "";

            int W_i = -1;
            // An empty appvarlist yields "".
            if (appvarlist.Count > 0)
            {
                string[] ArrVarName = VarModel.Name.Split('.');
                if (ArrVarName.Length == 3)
                {
                    W_i = appvarlist.FindLastIndex(vi => vi.Range <= RunDepth && vi.VarName.Equals(ArrVarName[0]));

                    // With WriteDemo 1 a missing variable still continues, which gives "".
                    if (W_i != -1 || WriteDemo == 1)
                    {
                        DataTable dt = (W_i != -1 ? appvarlist[W_i].DT : null);
                        // A missing table or a table with no rows yields "", as does a column that
                        // is not in the table.
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            if (W_i != -1 && dt.Columns.Contains(ArrVarName[2]))
                            {
                                if (VarModel.Format == null)
                                {
                                    Temp_Cache = HtmlFormatResponse(dt.Rows[0][ArrVarName[2]].ToString(), VarModel.htmlFormat);
                                }
                                else
                                {
                                    // A Format name of the form "alias.field" looks up that
                                    // field's metadata so that WordReplaceFormat can format the
                                    // value. Any other form, or an alias that does not resolve to
                                    // a numeric Id, leaves the result "".
                                    string[] W_Name1 = VarModel.Format.Name.Split('.');
                                    if (W_Name1.Length == 2)
                                    {
                                        string MdbIdn = ReadRowsValue_Mdb(m => m.Shortname == W_Name1[0]).Id;
                                        if (fun.pnumeric(MdbIdn))
                                        {
                                            List<Web.Model.Admin.Tem.Word> W_Word_Model = ReadWordList(MdbIdn);
                                            Web.Model.Admin.Tem.Word W_Model = ReadRowsValue_Word(W_Word_Model, w => w.Mdbid == MdbIdn && w.Wordname == W_Name1[1]);
                                            WordInfoModel W_Word_Info = new WordInfoModel(W_Model.IsProperty, W_Model.Type);

                                            W_Word_Model.Clear();
                                            W_Word_Model = null;

                                            Temp_Cache = HtmlFormatResponse(WordReplaceFormat(VarModel.Format, VarModel.Format.Name, dt.Rows[0][ArrVarName[2]].ToString(), false, W_Word_Info, new WordXmlInfoModel(), RunDepth, DataPageCount), VarModel.htmlFormat);
                                        }
                                    }
                                }
                            }
                            dt.Dispose();
                        }
                        else
                        {
                            Temp_Cache = "";
                        }
                    }
                }
                else
                {
                    // Names without exactly three parts, including dotless ones, match the whole
                    // name against VarName and return the stored string.
                    W_i = appvarlist.FindLastIndex(vi => vi.Range <= RunDepth && vi.VarName.Equals(VarModel.Name));

                    if (W_i != -1 || WriteDemo == 1)
                    {
                        Temp_Cache = HtmlFormatResponse((W_i != -1 ? appvarlist[W_i].Str : ""), VarModel.htmlFormat);
                    }
                }
            }
            return Temp_Cache;
        }
        #endregion
    }
}
