using System.Web;
using System.Text;
using Base.Fun;

namespace VelbeVio.Window
{
    /// <summary>
    /// 文件上传(带有预览图)快捷方式
    /// </summary>
    public class UpFile
    {

        /// <summary>
        /// 添加上传文件 (其中fileIdBrowse控制上传按钮 file_Input 标识预览控制按钮)
        /// </summary>
        /// <param name="divView">预览框</param>
        /// <param name="inputName">表单名</param>
        /// <param name="inputId">表单ID</param>
        /// <param name="inputValue">表单值</param>
        /// <param name="upFileSize">上传文件大小</param>
        /// <param name="upFileExt">上传文件扩展名</param>
        /// <param name="syscutpic">剪切生成图片的大小("0:宽度|0:高度"也可以只写 "0")(多张图片组用逗号隔开)</param>
        /// <param name="isEdit">是否需求备注</param>
        /// <param name="cutType">剪切方式(-1 延迟 1 直接替换 2 创建新图片)(多张图片生成以逗号隔开)</param>
        /// <param name="width">预览框宽度</param>
        /// <param name="height">预览框高度</param>
        /// <param name="isInput">是否可以选择(默认可选)</param>
        /// <param name="isScriptTag">是否需要添加JS标记</param>
        /// <param name="title">无用字段建议直接为空</param>
        /// <param name="upType">空为单传 需要多传 填地址 || 多传支持图片地址|文件地址|视屏地址 (可以只填【非指定地址默认为任意地址】)</param>
        /// <returns>返回预览框Script</returns>
        public static string upFileView(string divView, string inputName, string inputId, string inputValue, string upFileSize, string upFileExt, string syscutpic, bool isEdit, string cutType, string width, string height, bool isInput, bool isScriptTag, string title, string upType)
        {
            // This overload always passes isSelect as true.
            return upFileView(divView, inputName, inputId, inputValue, upFileSize, upFileExt, syscutpic, isEdit, cutType, width, height, isInput, isScriptTag, title, upType, true);
        }

        /// <summary>
        /// 添加上传文件 (其中fileIdBrowse控制上传按钮 file_Input 标识预览控制按钮)
        /// </summary>
        /// <param name="divView">预览框</param>
        /// <param name="inputName">表单名</param>
        /// <param name="inputId">表单ID</param>
        /// <param name="inputValue">表单值</param>
        /// <param name="upFileSize">上传文件大小</param>
        /// <param name="upFileExt">上传文件扩展名</param>
        /// <param name="syscutpic">剪切生成图片的大小("0:宽度|0:高度"也可以只写 "0")(多张图片组用逗号隔开)</param>
        /// <param name="isEdit">是否需求备注</param>
        /// <param name="cutType">剪切方式(-1 延迟 1 直接替换 2 创建新图片)(多张图片生成以逗号隔开)</param>
        /// <param name="width">预览框宽度</param>
        /// <param name="height">预览框高度</param>
        /// <param name="isInput">是否可以选择(默认可选)</param>
        /// <param name="isScriptTag">是否需要添加JS标记</param>
        /// <param name="title">无用字段建议直接为空</param>
        /// <param name="upType">空为单传 需要多传 填地址 || 多传支持图片地址|文件地址|视屏地址 (可以只填【非指定地址默认为任意地址】)</param>
        /// <param name="isSelect">是否开启Select标记</param>
        /// <returns>返回预览框Script</returns>
        public static string upFileView(string divView, string inputName, string inputId, string inputValue, string upFileSize, string upFileExt, string syscutpic, bool isEdit, string cutType, string width, string height, bool isInput, bool isScriptTag, string title, string upType, bool isSelect)
        {
            StringBuilder return_Str = new StringBuilder();
            // The opening and closing script tags are added under the same flag, so they always
            // come as a pair.
            if (isScriptTag)
            {
                return_Str.Append("<script type=\"text/javascript\">");
            }
            // Arguments are placed out of order, so upType is sixth in the call and syscutpic
            // seventh. upFileSize, width, height and the flags go in unquoted and must be valid
            // script values. Width and height fall back to 120 when fun.pnumeric rejects them. The
            // flags become 1 or null, and isSelect is inverted: true gives null.
            return_Str.Append(string.Format("imgFileDiv(\"#{0}\", \"{1}\", \"{2}\", {3}, \"{4}\",\"{13}\",\"{5}\", {9}, {10},\"{6}\",{7},{11},'{8}','{12}',null, null, null, {14});", divView, inputName, inputId, upFileSize, upFileExt, syscutpic, inputValue, isEdit ? "1" : "null", cutType, fun.pnumeric(width) ? width : "120", fun.pnumeric(height) ? height : "120", isInput ? "1" : "null", title, upType, isSelect ? "null" : "1"));
            if (isScriptTag)
            {
                return_Str.Append("</script>");
            }
            return return_Str.ToString();
        }
    }
}
