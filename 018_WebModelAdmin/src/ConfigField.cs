/*
 * System fields whose display can be customised. Each field is a negative ID stored as
 * Config.FieldID, with its default name in a Description attribute. Category and page fields run
 * from -1 to -15 and article text fields from -100 to -107, and no two members share a value.
 */
using System.ComponentModel;

namespace Web.Model.Admin
{
    /// <summary>
    /// 可自定义显示的系统字段，值即 Config.FieldID，Description 为默认名称
    /// </summary>
    public enum ConfigField
    {
        [Description("栏目名称")] ClassName = -1,
        [Description("栏目地址")] ClassUrl = -2,
        [Description("内容地址")] ContentUrl = -3,
        [Description("栏目图片")] CategoryPicture = -4,
        [Description("栏目大图")] CategoryBigPicture = -5,
        [Description("名称")] HtmlName = -6,
        [Description("链接")] Link = -7,
        [Description("生成地址")] HtmlUrl = -8,
        [Description("图片")] PicUrl = -9,
        [Description("封面")] ClassPic = -10,
        [Description("专题名称")] 专题名称 = -11,
        [Description("专题URL")] 专题URL = -12,
        [Description("模型生成文件")] 模型生成文件 = -13,
        [Description("封面图片")] 封面图片 = -14,
        [Description("频道封面")] 频道封面 = -15,
        /// <summary>
        /// Text fields restart at -100, leaving -16 to -99 unused.
        /// </summary>
        [Description("标题")] Text_Title = -100,
        [Description("缩略图")] Text_Thumb = -101,
        [Description("外部链接")] Text_Outlink = -102,
        [Description("作者")] Text_Author = -103,
        [Description("来源")] Text_Source = -104,
        [Description("设计师")] Text_Designer = -105,
        [Description("录入员")] Text_Import = -106,
        [Description("责任编辑")] Text_Editor = -107
    }
}
