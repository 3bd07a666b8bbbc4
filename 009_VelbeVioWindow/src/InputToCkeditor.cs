using System;

namespace VelbeVio.Window
{
    /// <summary>
    /// InputToCkeditor 的摘要说明
    /// </summary>
    public class InputToCkeditor
    {
        /// <summary>
        /// 不带脚本
        /// 后期扩展CkeditorView
        /// </summary>
        /// <param name="InputID"></param>
        /// <param name="CkeditorObject"></param>
        /// <returns></returns>
        public static string CkeditorViewNoScript(String InputID, String CkeditorObject)
        {
            // Returns only the call expression, with no script tag and no trailing semicolon.
            // InputID is inserted unescaped inside single quotes.
            return "CkeditorView('" + InputID + "', " + CkeditorObject + ")";
        }

        /// <summary>
        /// 不带脚本
        /// </summary>
        /// <param name="InputID"></param>
        /// <param name="CkeditorObject"></param>
        /// <returns></returns>
        public static string CkeditorViewNoScript(String InputID, String CkeditorObject, string PageViewList)
        {
            // PageViewList is quoted, so it reaches the script as a string such as '3', not as a
            // number.
            return "CkeditorView('" + InputID + "', " + CkeditorObject + ",'" + PageViewList + "')";
        }

        /// <summary>
        /// Ckeditor显示
        /// </summary>
        /// <param name="InputID"></param>
        /// <param name="CkeditorObject">Ckeditor对象
        /// { CkeditorWidth:"520",                    编辑框长度 默认为根据实际情况，可以带参数，如520
        /// CkeditorHeight:"179",                       编辑框高度  可以带参数，如520
        /// CkeditorDefault:0,                          CkeditorDefault是指样式选择默认id，为最终选择的样式表，如果没有找到CkeditorStyle，自动采用该id
        /// CkeditorStyle:0,                            样式表（强烈建议进行AJAX读取方式）
        /// CkeditorFont:"宋体",                         字体名
        /// CkeditorFontSize:"12px",                    字体大小
        /// CkeditorUpload:"AdminFun/UploadFiles.aspx",  上传程序地址
        /// CkeditorConfig:"Default"                    配置文件 Default/Small/Basic
        /// CkeditorAutoGrow:"0/1",                     自动升长模式   
        /// CkeditorReadOnly:"0/1"                      是否只读模式   
        /// CkeditorBasePath:"   "                      基础库路径 编辑器目录 需要从根目录开始 
        /// CkeditorPasteWordRemoveFontStyles:true      从word清除背景从颜色
        /// CkeditorPasteWordRemoveStyles:true          清楚从word引号后面 分号后面的字体 也就是提带某些样式
        /// CkeditorEnterMode:0,                        0是br，1是p，2是div
        /// CkeditorShiftEnterMode:1,                   1是p，2是div,0是br,强制br 等同于CkeditorEnterMode
        /// CkeditorUseCssStyle:1                       强制css样式模式
        /// CkeditorAutoPageBreakMode:0                 0采用代码横行排版模式，1采用代码XHTML标准5模式，2采用代码分页模式
        /// CkeditorModeStyle:1                         采用编辑器中的样式模式的文字编辑区域
        /// CkeditorStyleSet              采用编辑器中的样式模式的文字编辑区域
        /// CkeditorExtraPlugins              扩展插件
        /// CkeditorMyPlugins              当前插件
        /// CkeditorPageViewList
        /// </param>
        /// <returns></returns>
        public static string CkeditorView(String InputID, String CkeditorObject)
        {
            // The hidden InputID___Config marker with the ___Config class is written before the
            // script that initialises the editor. CkeditorObject must be a valid object literal,
            // because it is inserted raw.
            return "<input type=\"hidden\" id=\"" + InputID + "___Config\" class=\"___Config\" value=\"1\" /><script type=\"text/javascript\">CkeditorView('" + InputID + "', " + CkeditorObject + ")</script>";

        }

        /// <summary>
        /// 继续为以上类型加上PageViewList属性
        /// 是否RENDER全部并缓存分页视图  2012业务需求
        /// 0：正常不开启
        /// 1：正常但分页
        /// 2：A使用未开启B缓存
        /// 3：A使用已开启B缓存//ajax返回是依赖content参数返回的
        /// 4：A使用未开启B分页
        /// 5：A使用已开启B分页//ajax返回是依赖content参数返回的
        /// </summary>
        /// <param name="InputID"></param>
        /// <param name="CkeditorObject"></param>
        /// <param name="PageViewList"></param>
        /// <returns></returns>
        public static string CkeditorView(String InputID, String CkeditorObject, string PageViewList)
        {
            // Same output as above, with PageViewList added as a quoted third argument.
            return "<input type=\"hidden\" id=\"" + InputID + "___Config\" class=\"___Config\" value=\"1\" /><script type=\"text/javascript\">CkeditorView('" + InputID + "', " + CkeditorObject + ",'" + PageViewList + "')</script>";

        }
    }
}
