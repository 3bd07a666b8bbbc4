/*
 * Admin file permission flags, one bit per operation from 1 to 2048; for example, a stored value
 * of 5 holds View (1) and Add (4).
 */
namespace Web.Model
{
    /// <summary>
    /// 后台文件的操作权限类型，值为权限位(角色对文件的权限值按位包含)。
    /// 其余名称为调用处使用的同义名。
    /// </summary>
    public enum AdminFileType
    {
        View = 1,
        Operate = 2,
        Add = 4,
        Modi = 8,
        Del = 16,
        Audit = 32,
        Order = 64,
        Push = 128,
        Layout = 256,
        Export = 512,
        Recycle = 1024,
        Format = 2048,

        /// <summary>
        /// Aliases add no bits: Browse and 查看 both equal 1, and Enum.ToString on a shared value may
        /// return any of its names.
        /// </summary>
        Browse = View,
        OpenDoc = View,
        File = View,
        Files = View,
        _btype_view = View,
        查看 = View,
        查看权限 = View,
        网页 = View,

        Display = Operate,
        Operation_Specified = Operate,
        _btype_operate = Operate,

        Column = Add,

        Show = Modi,
        编辑权限 = Modi,

        删除权限 = Del,

        WebFile = Audit,

        Content = Push
    }
}
