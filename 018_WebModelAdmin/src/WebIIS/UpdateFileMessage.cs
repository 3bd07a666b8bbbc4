/*
 * One entry of an upgrade file listing, a directory or a file told apart by IsFile; the
 * constructor sets all three properties, and FileSize is kept as text.
 */
using System;

namespace Web.Model.Admin.WebIIS
{
    /// <summary>
    /// 升级文件列表中的一项(目录或文件)
    /// </summary>
    public class UpdateFileMessage
    {
        public UpdateFileMessage(bool isFile, string name, string fileSize)
        {
            IsFile = isFile;
            Name = name;
            FileSize = fileSize;
        }

        public bool IsFile { get; set; }
        public string Name { get; set; }
        public string FileSize { get; set; }
    }
}
