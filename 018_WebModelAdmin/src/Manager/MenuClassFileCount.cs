using System;

namespace Web.Model.Admin.Manager
{
    /// <summary>
    /// 菜单组及其文件数
    /// </summary>
    public class MenuClassFileCount
    {
    }
}
