/*
 * Evaluates simple arithmetic written as text, such as "(1+2)*3", and returns the result as a
 * string, or the original text when evaluation fails. RunStringHtml strips whitespace, checks
 * parentheses and repeatedly replaces the innermost parenthesised group with its value. Count
 * evaluates a flat expression in a multiply/divide/remainder pass and then an add/subtract pass.
 * CountStr reduces one binary operation at a time by rewriting the string, and CountValue applies
 * a single operator. Any stage can set the shared ref bool to false, and RunStringHtml then
 * returns its input unchanged.
 */
using System;
using System.Linq;
using Base.Fun;

namespace CmsHtml
{
    /// <summary>
    ///字符内的数字识别
    /// </summary>
    public class Number
    {
        #region 简易运算公式整合

        /// <summary>
        ///简单运算
        /// </summary>
        private static string Count(string str, ref bool bo)
        {
            // For "2+3*4" the high-priority pass gives "2+12" and the following pass gives "14".
            if (str.Contains("*") || str.Contains("/") || str.Contains("%"))
            {
                str = CountStr(str, true, ref bo);
            }
            // With isheight false CountStr reduces only one operation and returns, so "1+2+3"
            // comes back as "3+3"; RunStringHtml's loop calls Count again until the text is a
            // number.
            str = CountStr(str, false, ref bo);
            return str;
        }
        private static string CountStr(string str, bool isheight, ref bool bo)
        {
            // num1 is NaN until a left operand is read. num3 is the index being scanned, num4 the
            // start of the left operand, numstr the digits collected so far, ysf the pending
            // operator and num5 the last result.
            double num1 = double.NaN;
            double num2 = -1;
            string ch1 = "";
            string numstr = "";
            string ysf = "";
            int num3 = -1;
            int num4 = -1;
            double num5 = 0;
            //先拆分数字
            str += " ";
            while (fun.IsNumeric(str.Trim()) == false && bo != false)
            {
                num3 = -1;
                num4 = -1;
                ysf = "";
                foreach (char ch in str)
                {
                    num3++;
                    ch1 = ch.ToString();
                    // A "-" belongs to a number only at position 0 or right after an operator
                    // before any digit. So "3*-2" reads -2 as the right operand, while in "3-2"
                    // the minus is the operator.
                    if ("0123456789.".Contains(ch1) || (num3 == 0 && ch1.Equals("-")) || (ysf.Length > 0 && ch1.Equals("-") && numstr.Length == 0))
                    {
                        if (num4 == -1)
                        {
                            num4 = num3;
                        }
                        numstr += ch1;
                    }
                    else
                    {
                        if (double.IsNaN(num1))
                        {
                            // An empty or malformed left operand, as in text starting with "*",
                            // fails the parse and aborts the whole evaluation.
                            if (!Double.TryParse(numstr, out num1))
                            {
                                bo = false;
                                break;
                            }
                            numstr = "";
                            ysf = ch1;
                        }
                        else
                        {
                            if (ysf.Length > 0)
                            {
                                //进行运算符验证
                                if (isheight == false || (isheight == true && (ysf.Contains("*") || ysf.Contains("/") || ysf.Contains("%"))))
                                {
                                    if (num2 == -1)
                                    {
                                        if (numstr.Length > 0)
                                        {
                                            // Reaching the character after the right operand
                                            // computes the pair and ends the scan, so each pass of
                                            // the outer loop reduces one operation.
                                            num2 = Double.Parse(numstr);
                                            numstr = "";
                                            num5 = CountValue(num1, num2, ysf, ref bo);
                                            num1 = double.NaN;
                                            num2 = -1;
                                            ysf = "";
                                        }
                                        else
                                        {
                                            bo = false;
                                        }
                                        break;
                                    }
                                    else
                                    {
                                        bo = false;
                                        break;
                                    }
                                }
                                else
                                {
                                    // In the high-priority pass, the scan moves past a
                                    // low-priority operator only when "*", "/" or "%" is still
                                    // present in the text.
                                    if (isheight && (str.Contains("*") || str.Contains("/") || str.Contains("%")))
                                    {
                                        //计算完一段之后
                                        if (!Double.TryParse(numstr, out num1))
                                        {
                                            bo = false;
                                            break;
                                        }
                                        // num4 moves back to the start of the new left operand, so
                                        // in "2+3*4" only "3*4" is replaced and "2+" is kept.
                                        num4 = num3 - numstr.Length;
                                        numstr = "";
                                        ysf = ch1;
                                        num2 = -1;
                                    }
                                    else
                                    {
                                        break;
                                    }

                                }
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                }
                if (bo)
                {
                    // The span from num4 up to but not including num3 is replaced by the result.
                    // In "2+3*4 " that is "3*4" at indices 2 to 4, which becomes "12", and the
                    // terminating space is added back.
                    str = (str.Substring(0, num4) + num5.ToString() + str.Substring(num3)).Trim() + " ";
                    // The high-priority pass loops while any "*", "/" or "%" remains; the
                    // low-priority pass always stops after one reduction.
                    if (isheight && (str.Contains("*") || str.Contains("/") || str.Contains("%")))
                    {
                        continue;
                    }
                    else
                    {
                        break;
                    }

                }
            }
            return str.Trim();
        }
        private static double CountValue(double d1, double d2, string ysf, ref bool bo)
        {
            double d3 = 0;
            // Any operator other than these five falls to default and yields 0 without marking
            // failure.
            switch (ysf)
            {
                case "+": d3 = d1 + d2; break;
                case "-": d3 = d1 - d2; break;
                case "*": d3 = d1 * d2; break;
                case "/":
                    //除数不能为0
                    if (d2 == 0)
                    {
                        bo = false;
                    }
                    else
                    {
                        d3 = d1 / d2;
                    }
                    break;
                case "%":
                    if (d2 == 0)
                    {
                        bo = false;
                    }
                    else
                    {
                        d3 = d1 % d2;
                    }
                    break;
                default:
                    break;
            }
            return d3;
        }
        public static string RunStringHtml(string ATStr, bool IsMax, int Num)
        {
            string ATStr1 = ATStr;
            if (ATStr1.Length > 0)
            {
                char[] brr = new char[]{'+','-','*','/','%','(',')','.'};
                bool bo = true;
                // With the length check, only text containing at least one of these characters
                // goes on; text without them, such as "12" or a word, is returned as it is.
                string TempStr = string.Join("", ATStr1.Split(brr, StringSplitOptions.RemoveEmptyEntries));
                //如果去掉运算符和小数点之后是个纯数字
                if (fun.IsNumeric(TempStr) && TempStr.Trim().Length < ATStr1.Trim().Length)
                {
                    // Spaces and tabs are removed so operands and operators are adjacent for the
                    // scanning in CountStr.
                    ATStr1 = string.Join("", ATStr1.Split(" \x0009".ToCharArray(), StringSplitOptions.RemoveEmptyEntries));
                    int j2 = 0;
                    int k1 = -1;
                    int k2 = -1;
                    string s1 = "";
                    string s2 = "";
                    string s3 = "";
                    // Comparing split counts checks only that "(" and ")" occur equally often, not
                    // their order; ")1+2(" passes here and then fails when no "(" precedes the
                    // first ")".
                    int i1 = ATStr1.Split('(').Length;
                    int i2 = ATStr1.Split(')').Length;
                    if (i1 == i2)
                    {
                        while (fun.IsNumeric(ATStr1) == false)
                        {
                            if (ATStr1.Contains("(") && ATStr1.Contains(")"))
                            {
                                // The first ")" and the last "(" before it enclose an innermost
                                // group, so "(1+(2*3))" evaluates "(2*3)" first.
                                k1 = ATStr1.IndexOf(")");
                                if (k1 != -1)
                                {
                                    s1 = ATStr1.Substring(0, k1 + 1);
                                    k2 = s1.LastIndexOf("(");
                                    if (k2 != -1)
                                    {
                                        s2 = s1.Substring(k2);
                                        s3 = Count(s2.TrimStart('(').TrimEnd(')'), ref bo);
                                        if (bo)
                                        {
                                            // A group that reduced to a number loses its
                                            // parentheses; otherwise it is re-wrapped so the next
                                            // iteration finds it again.
                                            ATStr1 = ATStr1.Substring(0, k2) + (fun.IsNumeric(s3) ? s3 : "(" + s3 + ")") + ATStr1.Substring(k1 + 1);
                                        }
                                        else
                                        {
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        bo = false;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                ATStr1 = Count(ATStr1, ref bo);
                                if (bo == false)
                                {
                                    break;
                                }
                            }
                            j2 = j2 + 1;
                            // The 200-iteration cap ends as a failure any text that never becomes
                            // a number, such as a group that keeps being re-wrapped.
                            if (j2 > 200)
                            {
                                bo = false;
                                break;
                            }
                        }
                    }
                    else
                    {
                        bo = false;
                    }
                    if (bo == false)
                    {
                        // On failure the untouched input is returned, spaces included.
                        ATStr1 = ATStr;
                    }
                    else
                    {
                        if (IsMax)
                        {
                            // IsMax rounds up to an integer, 2.1 to 3 and -2.1 to -2. Otherwise
                            // Math.Round keeps Num decimals with its default half-to-even rule, so
                            // 2.5 with Num 0 gives 2, and it throws when Num is outside 0 to 15.
                            ATStr1 = (Math.Ceiling(Double.Parse(ATStr1))).ToString();
                        }
                        else
                        {
                            ATStr1 = (Math.Round(Double.Parse(ATStr1), Num)).ToString();
                        }
                    }
                }
                brr = null;
            }
            return ATStr1;
        }

        #endregion
    }
}
