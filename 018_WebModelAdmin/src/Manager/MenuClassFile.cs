using System;

namespace Web.Model.Admin.Manager
{
    /// <summary>
    /// 菜单文件及其菜单组的完整地址信息
    /// </summary>
    public class MenuClassFile
    {
    }
}
