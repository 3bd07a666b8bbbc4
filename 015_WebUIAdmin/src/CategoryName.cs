/*
 * Lists the admin areas a category type can be made available in, each member carrying its display
 * label in a Description attribute.
 */
using System.ComponentModel;

namespace Web.UI.Admin
{
    /// <summary>
    /// 栏目类型可用范围（栏目类型的 ViewContent 以逗号保存选中的名称，"all" 为全部）
    /// </summary>
    public enum CategoryName
    {
        [Description("内容管理")]
        Arti,
        [Description("内容模型")]
        Model,
        [Description("模板设置")]
        Tem,
        [Description("生成静态")]
        Create,
        [Description("专题")]
        Special
    }
}
