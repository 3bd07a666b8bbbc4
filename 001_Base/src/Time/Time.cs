/*
 * Static helpers that convert between Unix timestamps and DateTime and measure the gap between two
 * dates. Every conversion measures from the Unix epoch converted with
 * TimeZone.CurrentTimeZone.ToLocalTime, so results are local times and the to-time and to-number
 * methods use the same origin. The string-based gap methods accept dat1 only if fun.IsDate passes,
 * parse it with DateTime.Parse, and use DateTime.Now when dat2 is not a date.
 */
using System;
using Base.Fun;

namespace Base.Time
{
    public class Time
    {
        /// <summary>
        /// Unix时间转换微整形转换为标准时间,末位数可有可无
        /// </summary>
        /// <param name="timeStamp"></param>
        /// <returns></returns>
        public static DateTime UnixTimeToTime(string timeStamp)
        {
            DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            // Pads the text to 17 digits and keeps the first 17, then reads them as ticks (100 ns
            // each). A 10-digit seconds stamp 1700000000 becomes 17000000000000000 ticks, which is
            // the same number of seconds, and a 13-digit millisecond stamp gives the same result.
            // Extra digits are cut off, and non-digits make long.Parse throw.
            long lTime = long.Parse((timeStamp + "00000000000000000").Substring(0, 17));
            TimeSpan toNow = new TimeSpan(lTime);
            return dtStart.Add(toNow);
        }
        public static DateTime UnixTimeMilliToTime(string timeStamp)
        {
            DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            long lTime = long.Parse(timeStamp);
            // Takes milliseconds only; for example, 1500 adds 1.5 seconds.
            TimeSpan toNow = new TimeSpan(lTime * TimeSpan.TicksPerMillisecond);
            return dtStart.Add(toNow);
        }

        /// <summary>
        /// DateTime时间格式转换为Unix时间戳格式
        /// </summary>
        /// <param name="time"> DateTime时间格式</param>
        /// <returns>Unix时间戳格式</returns>
        public static int ConvertDateTimeInt(System.DateTime time)
        {
            System.DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
            // The cast drops fractions of a second. Times before the origin give negative values.
            return (int)(time - startTime).TotalSeconds;
        }
        public static long ConvertDateTimeMilliInt(System.DateTime time)
        {
            System.DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
            return (long)(time - startTime).TotalMilliseconds;
        }

        public static bool TimeBad(DateTime dt1, DateTime dt2)
        {
            // Returns true when dt1 is earlier than dt2, because a negative TimeSpan's text starts
            // with "-". Equal times return false.
            if (dt1.Subtract(dt2).ToString().Substring(0, 1) == "-")
            {
                return true;
            }
            return false;
        }

        //转换为距离当前时间的天，小时，分钟
        public static string FormatDate(string dat1, string dat2)
        {
            if (fun.IsDate(dat1))
            {
                
                DateTime _dat1 = DateTime.Parse(dat1);
                DateTime _dat2;
                if (fun.IsDate(dat2))
                {
                    _dat2 = DateTime.Parse(dat2);
                }
                else
                {
                    _dat2 = DateTime.Now;
                }
                TimeSpan TS = _dat2 - _dat1; //计算时间差
                int Num=0;
                // "#00" rounds to a whole number. For example, 59.6 minutes becomes 60 and moves
                // to the hours branch, where 0.99 hours rounds to 1. A negative gap, where dat1 is
                // after dat2, gives a negative number and lands in the minutes branch.
                Num = int.Parse(TS.TotalMinutes.ToString("#00"));
                if (Num < 60)
                {
                    if (Num == 0)
                    {
                        return "刚刚";
                    }
                    return Num.ToString() + "分钟前";
                }
                else
                {
                    Num = int.Parse(TS.TotalHours.ToString("#00"));
                    if (Num < 24)
                    {
                        return Num.ToString() + "小时前";
                    }
                    else
                    { 
                        // Days are rounded as well, so a 40-hour gap (1.67 days) reads as 2 days.
                        Num = int.Parse(TS.TotalDays.ToString("#00"));
                        return Num.ToString() + "天前";
                    }
                }
            }
            // Returns empty text when dat1 is not a date.
            return "";
        }

        public static int TimeBad(string dat1, string dat2)
        {
         return TimeBad(dat1,dat2,"分");
        }
        /// <summary>
        /// Type selects the unit, and any other value returns 0. int.Parse throws when the rounded
        /// gap exceeds the int range, which for milliseconds is about 24.8 days.
        /// </summary>
        public static int TimeBad(string dat1, string dat2,string Type)
        {
            if (fun.IsDate(dat1))
            {
                DateTime _dat1 = DateTime.Parse(dat1);
                DateTime _dat2;
                if (fun.IsDate(dat2))
                {
                    _dat2 = DateTime.Parse(dat2);
                }
                else
                {
                    _dat2=DateTime.Now;
                }
                TimeSpan TS = _dat2 - _dat1; //计算时间差
                int Num = 0;
                if (Type.Equals("毫秒"))
                { 
                    Num=int.Parse(TS.TotalMilliseconds.ToString("#0"));
                }
                else if (Type.Equals("秒"))
                {
                    Num = int.Parse(TS.TotalSeconds.ToString("#0"));
                }
                else if (Type.Equals("分"))
                {
                    Num = int.Parse(TS.TotalMinutes.ToString("#00"));
                }
                else if (Type.Equals("天"))
                {
                    Num = int.Parse(TS.TotalDays.ToString("#00"));
                }
                else if (Type.Equals("时"))
                {
                    Num =int.Parse(TS.TotalHours.ToString("#00"));
                }
                return Num;
            }
            return 0;

        }
    }
}
