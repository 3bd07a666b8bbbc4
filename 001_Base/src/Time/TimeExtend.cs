using System;

namespace Base.Time
{
    /// <summary>
    /// 时间比较的扩展写法
    /// </summary>
    public static class TimeExtend
    {
        /// <summary>
        /// dt1 早于 dt2 时返回 true
        /// </summary>
        public static bool TimeBad(this DateTime dt1, DateTime dt2)
        {
            return Time.TimeBad(dt1, dt2);
        }

        /// <summary>
        /// 两个时间相差的分钟数（dat2 - dat1）
        /// </summary>
        public static int TimeBad(this string dat1, string dat2)
        {
            return Time.TimeBad(dat1, dat2);
        }

        /// <summary>
        /// 两个时间相差的数量，Type 为 毫秒/秒/分/时/天
        /// </summary>
        public static int TimeBad(this string dat1, string dat2, string Type)
        {
            return Time.TimeBad(dat1, dat2, Type);
        }
    }
}
