/*
 * Builds the short reply strings a dialog's server handler sends back to the page, each shaped
 * like a JavaScript array literal of quoted fields. Each WindowsReturnAlert or WindowsReturnRun
 * overload writes the output of the matching WindowsReturnStr or WindowsReturnRunStr to the
 * current response. The Str methods can also be called alone to get the text without writing it.
 * The first field is a status: '1' when Ok is true, '0' for failures and plain messages, '-1' for
 * the login reply and '2' for a function to run. Later fields carry the message, an input ID, and
 * close or bubble flags, and End stops the response once the reply is out.
 */
using System.Web;
using Base.Fun;
using System;
using Base;

namespace VelbeVio.Window
{
    /// <summary>
    /// 模式构造背景返回方法
    /// 方法内容比较简单暂不进行类封装
    /// </summary>
    public class WindowsReturn
    {
        /// <summary>
        /// 登录
        /// </summary>
        /// <returns></returns>
        public static void Login()
        {
            // Login writes the same "['-1']" reply as WindowsReturnAlert with no arguments.
            WindowsReturnAlert();
        }

        /// <summary>
        /// 返回弹窗
        /// </summary>
        public static void WindowsReturnAlert()
        {
            HttpContext.Current.Response.Write(WindowsReturnStr());
        }

        /// <summary>
        /// 返回弹窗
        /// </summary>
        public static string WindowsReturnStr()
        {
            return "['-1']";
        }

        /// <summary>
        /// 完成一切操作的结束
        /// </summary>
        public static void End()
        {
            // Response.End stops the request, so nothing after a call to End runs in the handler;
            // call it only after the reply has been written.
            HttpContext.Current.Response.End();
        }

        /// <summary>
        /// 保存确认提交
        /// </summary>
        /// <param name="Ok">是否提交</param>
        public static void WindowsReturnAlert(bool Ok)
        {
            WindowsReturnAlert(Ok, "");
        }

        /// <summary>
        /// 保存确认提交
        /// </summary>
        public static void WindowsReturnAlert(bool Ok, string AlertMessage)
        {
            HttpContext.Current.Response.Write(WindowsReturnStr(Ok, AlertMessage));
        }

        /// <summary>
        /// 保存确认提交 弹窗返回str
        /// </summary>
        public static string WindowsReturnStr(bool Ok, string AlertMessage)
        {
            // Square brackets are stripped from the message before it is quoted;
            // WindowsReturnStr(true, "Saved [1]") gives "['1','Saved 1']". AlertMessage must not
            // be null, since Replace is called on it.
            return "['" + (Ok ? "1" : "0") + "','" + AlertMessage.Replace("[", "").Replace("]", "") + "']";
        }

        /// <summary>
        /// 保存确认提交 并指定错误的ID
        /// </summary>
        /// <param name="AlertMessage">提示消息</param>
        /// <param name="InputID">定位ID</param>
        public static void WindowsReturnAlert(string AlertMessage, string InputID)
        {
            HttpContext.Current.Response.Write(WindowsReturnStr(AlertMessage, InputID));
        }

        /// <summary>
        /// 保存确认提交 并指定错误的ID 弹窗返回str
        /// </summary>
        /// <param name="AlertMessage"></param>
        /// <param name="InputID"></param>
        public static string WindowsReturnStr(string AlertMessage, string InputID)
        {
            // Always reports failure. ("Name required", "txtName") gives "['0','Name
            // required','txtName']"; the ID is inserted without bracket removal.
            return "['0','" + AlertMessage.Replace("[", "").Replace("]", "") + "','" + InputID + "']";
        }

        /// <summary>
        /// 保存确认提交 弹出提示消息(适用于单运算完成操作)
        /// </summary>
        /// <param name="AlertMessage"></param>
        public static void WindowsReturnAlert(string AlertMessage)
        {
            HttpContext.Current.Response.Write(WindowsReturnStr(AlertMessage));
        }

        /// <summary>
        /// 保存确认提交 弹出提示消息(适用于单运算完成操作) 弹窗返回str
        /// </summary>
        /// <param name="AlertMessage"></param>
        public static string WindowsReturnStr(string AlertMessage)
        {
            // Two-field failure reply: "Done" gives "['0','Done']", the same text as
            // WindowsReturnStr(false, "Done").
            return "['0','" + AlertMessage.Replace("[", "").Replace("]", "") + "']";
        }

        /// <summary>
        /// 保存确认提交，并不关闭提交窗口
        /// </summary>
        /// <param name="Ok">是否提交</param>
        public static void WindowsReturnAlert(bool Ok, string AlertMessage, bool NoClose)
        {
            HttpContext.Current.Response.Write(WindowsReturnStr(Ok, AlertMessage, NoClose));
        }

        /// <summary>
        /// 保存确认提交 弹窗返回str
        /// </summary>
        public static string WindowsReturnStr(bool Ok, string AlertMessage, bool NoClose)
        {
            // With NoClose the reply gets an empty third field and '0' as the fourth, so (true,
            // "Saved", true) gives "['1','Saved','','0']"; without NoClose it is the two-field
            // form.
            return "['" + (Ok ? "1" : "0") + "','" + AlertMessage.Replace("[", "").Replace("]", "") + "'" + (NoClose ? ",'','0'" : "") + "]";
        }

        /// <summary>
        /// 保存确认提交，并不关闭提交窗口,且生成左下角气泡封装版
        /// </summary>
        /// <param name="Ok">是否提交</param>
        public static void WindowsReturnAlert(bool Ok, string AlertMessage, bool NoClose, bool IsBubble)
        {
            HttpContext.Current.Response.Write(WindowsReturnStr(Ok, AlertMessage, NoClose, IsBubble));
        }

        /// <summary>
        /// 保存确认提交 弹窗返回str
        /// </summary>
        public static string WindowsReturnStr(bool Ok, string AlertMessage, bool NoClose, bool IsBubble)
        {
            // The third field is always null here. (true, "Saved", true, true) gives
            // "['1','Saved',null,'0','1']", and with both flags false the result is
            // "['1','Saved',null,'']".
            return "['" + (Ok ? "1" : "0") + "','" + AlertMessage.Replace("[", "").Replace("]", "") + "',null,'" + (NoClose ? "0" : "") + "'" + (IsBubble ? ",'1'" : "") + "]";
        }

        /// <summary>
        /// 运行指定函数
        /// </summary>
        /// <param name="AlertMessage"></param>
        /// <param name="RunTime"></param>
        public static void WindowsReturnRun(string AlertMessage, int RunTime)
        {
            HttpContext.Current.Response.Write(WindowsReturnRunStr(AlertMessage, RunTime));
        }

        /// <summary>
        /// 运行指定函数 弹窗返回str
        /// </summary>
        /// <param name="AlertMessage"></param>
        /// <param name="RunTime"></param>
        public static string WindowsReturnRunStr(string AlertMessage, int RunTime)
        {
            // The message is URL-encoded after bracket removal, so spaces become '+'. ("reload",
            // 3) gives "['2','reload','3']", with RunTime written as a decimal number.
            return "['2','" + HttpUtility.UrlEncode(AlertMessage.Replace("[", "").Replace("]", "")) + "','" + RunTime + "']";
        }
    }
}
