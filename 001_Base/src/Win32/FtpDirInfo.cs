using System;
using System.Text.RegularExpressions;

namespace Base.Win32
{
    /// <summary>
    /// FTP LIST 返回的一行文件信息
    /// </summary>
    public struct FileStruct
    {
        public string Name;
        public bool IsDirectory;
    }

    /// <summary>
    /// 解析 FTP LIST 行,支持 UNIX 格式(drwxr-xr-x 1 owner group 0 Jan 01 12:00 name)
    /// 与 Windows/IIS 格式(01-01-20  12:00PM  &lt;DIR&gt;  name)。
    /// 无法解析的行返回 Name 为空、IsDirectory 为 false。
    /// </summary>
    public class FtpDirInfo
    {
        private static readonly Regex Unix = new Regex(@"^([\-dlbcps])[\-rwxsStT]{9}\S*\s+\d+\s+\S+\s+\S+\s+\d+\s+\w{3}\s+\d{1,2}\s+(\d{1,2}:\d{2}|\d{4})\s(.+)$");
        private static readonly Regex Windows = new Regex(@"^\d{2}-\d{2}-\d{2,4}\s+\d{1,2}:\d{2}\s*[AaPp]?[Mm]?\s+(<DIR>|\d+)\s+(.+)$");

        public FileStruct GetList(string line)
        {
            FileStruct f = new FileStruct();
            f.Name = "";
            f.IsDirectory = false;
            if (string.IsNullOrEmpty(line)) return f;
            Match m = Unix.Match(line);
            if (m.Success)
            {
                f.IsDirectory = m.Groups[1].Value == "d";
                f.Name = m.Groups[3].Value;
                // A symbolic link is listed as "name -> target".
                if (m.Groups[1].Value == "l" && f.Name.Contains(" -> "))
                    f.Name = f.Name.Substring(0, f.Name.IndexOf(" -> "));
                return f;
            }
            m = Windows.Match(line);
            if (m.Success)
            {
                f.IsDirectory = m.Groups[1].Value.Equals("<DIR>", StringComparison.OrdinalIgnoreCase);
                f.Name = m.Groups[2].Value;
            }
            return f;
        }
    }
}
