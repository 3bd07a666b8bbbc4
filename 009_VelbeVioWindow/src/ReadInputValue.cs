using System.Web;
using Base.Conn;
using Base.Fun;
using Base;

namespace VelbeVio.Window
{
    /// <summary>
    /// 对话框读取父窗口的值
    /// </summary>
    public class ReadInputValue
    {

        /// <summary>
        /// 此函数将自动寻找指定父窗体的Id 写入值
        /// </summary>
        /// <param name="FromName"></param>
        /// <returns></returns>
        public static string ReadInputValueString(string FromName)
        {
            // FromName must not contain a single quote, since it is put inside a quoted script
            // argument as is.
            return "ReadInputValue('" + FromName + "');";
        }

    }
}
