using System;

namespace Base.Error
{
    /// <summary>
    /// 写入错误信息(页面中使用的简写)
    /// </summary>
    public class WriteError
    {
        /// <summary>
        /// 写入错误的日志
        /// </summary>
        public static void WriteErrors(Exception e)
        {
            Error.WriteError(e);
        }
    }
}
