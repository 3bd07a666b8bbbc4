using System.Web;
using Base.Fun;

namespace VelbeVio.Window
{
    /// <summary>
    /// 调用富文本框
    /// </summary>
    public class TextArea
    {
        /// <summary>
        /// 返回函数
        /// </summary>
        /// <param name="InputID"></param>
        /// <returns></returns>
        public static string GetTextAreaFun(string InputID)
        {
            //第二个参数为区分富文本框的编辑方式 1:默认方式 2:显示图片专用模式
            return "TextClick($('#" + InputID + "').get(0), \"1\", \"Up\");";
        }
    }
}
