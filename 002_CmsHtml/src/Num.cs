/*
 * Turns a numeric string into Chinese uppercase money text. The integer part is read digit by
 * digit from the left. Each nonzero digit is written with its unit within a four-digit group, one
 * 零 stands for any run of zeros that is followed by a nonzero digit, and a group name is added at
 * each group boundary. The fraction is rounded to cents and written as 角 and 分.
 */
using System;
using System.Text;

namespace CmsHtml
{
    /// <summary>
    /// 数字转中文大写金额
    /// </summary>
    public class Num
    {
        private static readonly string[] Digit = { "零", "壹", "贰", "叁", "肆", "伍", "陆", "柒", "捌", "玖" };
        private static readonly string[] Unit = { "", "拾", "佰", "仟" };
        /// <summary>
        /// Indexed by pos / 4: positions 0-3 have no group name, 4-7 use 万, 8-11 use 亿 and 12-15
        /// use 万亿.
        /// </summary>
        private static readonly string[] Group = { "", "万", "亿", "万亿" };

        /// <summary>
        /// 金额转大写，如 1203.45 为 壹仟贰佰零叁元肆角伍分；非数字原样返回
        /// </summary>
        public string ConvertSum(string str)
        {
            decimal money;
            if (!decimal.TryParse(str.Trim(), out money))
            {
                return str;
            }
            StringBuilder sb = new StringBuilder();
            if (money < 0)
            {
                sb.Append("负");
                money = -money;
            }
            money = Math.Round(money, 2, MidpointRounding.AwayFromZero);
            string intPart = decimal.Truncate(money).ToString("0");
            // Rounding comes first, so 12.345 becomes 12.35 and cents is 35.
            int cents = (int)((money - decimal.Truncate(money)) * 100);
            if (intPart != "0")
            {
                bool zero = false;
                int len = intPart.Length;
                for (int i = 0; i < len; i++)
                {
                    int d = intPart[i] - '0';
                    int pos = len - 1 - i;
                    if (d == 0)
                    {
                        // A zero only sets a flag. So 1005 gives 壹仟零伍, with one 零 for both zeros,
                        // and the trailing zeros of 1200 write nothing.
                        zero = true;
                    }
                    else
                    {
                        if (zero)
                        {
                            sb.Append(Digit[0]);
                            zero = false;
                        }
                        sb.Append(Digit[d]).Append(Unit[pos % 4]);
                    }
                    if (pos % 4 == 0 && pos > 0)
                    {
                        // 本组有非零数字才写组名
                        int start = Math.Max(0, i - 3);
                        // Looks at the up to four digits ending at i. For 100000000 the 万 group is
                        // 0000, so the result is 壹亿元整 with no 万.
                        if (intPart.Substring(start, i - start + 1).Trim('0').Length > 0)
                        {
                            sb.Append(Group[pos / 4]);
                        }
                    }
                }
                sb.Append("元");
            }
            if (cents == 0)
            {
                if (intPart == "0")
                {
                    // An amount of 0, or one that rounds to 0.00, gives 零元整.
                    sb.Append("零元");
                }
                sb.Append("整");
            }
            else
            {
                if (cents / 10 > 0)
                {
                    sb.Append(Digit[cents / 10]).Append("角");
                }
                else if (intPart != "0")
                {
                    // With a nonzero integer part and no 角, 零 marks the gap, so 3.05 becomes
                    // 叁元零伍分.
                    sb.Append(Digit[0]);
                }
                if (cents % 10 > 0)
                {
                    sb.Append(Digit[cents % 10]).Append("分");
                }
            }
            return sb.ToString();
        }
    }
}
