/*
 * Plain data holder pairing a menu file's Url with its DirectoryName and PDirectoryName, all
 * strings.
 */
using System;

namespace Web.Model.Admin.Manager
{
    /// <summary>
    /// 菜单文件及其菜单组的完整地址信息
    /// </summary>
    public class MenuClassFile
    {
        public string Id { get; set; }
        public string Url { get; set; }
        public string DirectoryName { get; set; }
        public string PDirectoryName { get; set; }
    }
}
