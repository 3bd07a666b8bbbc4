/*
 * Operation codes 1 to 7 with English aliases. For example, Property and custom both equal 5, so
 * they cannot be told apart once stored.
 */
namespace Web.Model.BasicEnum
{
    /// <summary>
    /// 相关联生成的操作方式。添加、修改、删除的值与关联设置中勾选的常规操作值(1,2,3)一致；
    /// 英文名称为调用处使用的同义名。
    /// </summary>
    public enum ManageType
    {
        添加 = 1,
        修改 = 2,
        删除 = 3,
        排序 = 4,
        字段 = 5,
        栏目 = 6,
        内容页 = 7,

        Add = 添加,
        BeReplaceName = 修改,
        Property = 字段,
        custom = 字段,
        CategoryCreate = 栏目,
        BeCreatingHtml = 内容页
    }
}
