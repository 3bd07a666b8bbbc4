/*
 * Wraps System.IO file work behind site-aware paths: each method that touches a disk path first
 * passes it through Real, which during a web request maps "~" and site-relative "/" paths to
 * physical ones and returns other paths unchanged. Writes, appends, copies and moves create the
 * target folder first. ReadFile and the metadata calls return "" or "0" for a missing file instead
 * of throwing, and DelFileNoDir swallows errors. The DownFile overloads stream a disk file or a
 * string to the browser through the current HttpResponse. DirExtend forwards string extension
 * calls to Dir.
 */
using System;
using System.IO;
using System.Text;
using System.Web;
using System.Text.RegularExpressions;

namespace Base.IO
{
    /// <summary>
    /// 文件操作辅助类
    /// </summary>
    public static class File
    {
        /// <summary>
        /// 路径中不允许出现的上级目录标记
        /// </summary>
        public const string Separator = "..";

        /// <summary>
        /// 站点相对路径（如 "/Template/a.yq" 或 "~/a.yq"）在网站中转成物理路径，物理路径原样返回
        /// </summary>
        private static string Real(string path)
        {
            // Mapping only happens inside a web request and only for paths starting with "~" or
            // "/"; any path containing ':', such as "C:\web\a.yq", falls through to the unchanged
            // return at the end.
            if (HttpContext.Current != null && (path.StartsWith("~") || path.StartsWith("/")) && !path.Contains(":"))
            {
                // Backslashes become '/' so the folder test below can split on '/'; when nothing
                // is mapped, the caller's original string is returned, not this copy.
                string p = path.Replace("\\", "/");
                // A path already under the site root, or whose first folder exists on disk, is physical.
                if (path.StartsWith("~") || (!Dir.UnderSiteRoot(p) && !System.IO.Directory.Exists("/" + p.TrimStart('/').Split('/')[0])))
                {
                    // E.g. "~/a.yq": TrimStart('~') then TrimStart('/') leave "a.yq", so MapPath
                    // receives "~/a.yq"; "/Template/a.yq" is mapped the same way unless
                    // Dir.UnderSiteRoot accepts it or a folder "/Template" exists.
                    return HttpContext.Current.Server.MapPath("~/" + p.TrimStart('~').TrimStart('/'));
                }
            }
            return path;
        }

        /// <summary>
        /// 文件编码名称转成编码，空为带BOM的UTF-8（Encod 据BOM识别，ReadFile 读回不会误判）
        /// </summary>
        private static Encoding Encode(string TextBm)
        {
            // Encoding.GetEncoding throws ArgumentException for an unknown name, so createfile and
            // the text DownFile fail rather than fall back to UTF-8.
            return string.IsNullOrEmpty(TextBm) ? Encoding.UTF8 : Encoding.GetEncoding(TextBm);
        }

        /// <summary>
        /// 文件是否存在
        /// </summary>
        public static bool isexist(this string FilePath)
        {
            // A null or empty path gives false before Real is reached, since Real calls StartsWith
            // on it.
            return !string.IsNullOrEmpty(FilePath) && System.IO.File.Exists(Real(FilePath));
        }

        /// <summary>
        /// 读取文件内容，按文件自身编码读取，文件不存在返回""
        /// </summary>
        public static string ReadFile(string FilePath)
        {
            FilePath = Real(FilePath);
            if (!System.IO.File.Exists(FilePath))
            {
                return "";
            }
            // Encod.GetEncoding supplies the encoding for a file without a BOM; the detect flag on
            // StreamReader lets a BOM at the start of the file take precedence.
            Encoding code = Encod.GetEncoding(FilePath);
            using (StreamReader sr = new StreamReader(FilePath, code, true))
            {
                return sr.ReadToEnd();
            }
        }

        /// <summary>
        /// 写入文件（覆盖），目录不存在时创建
        /// </summary>
        public static void createfile(string content, string FilePath)
        {
            // An empty name gives Encoding.UTF8, so this overload writes a BOM before the content.
            createfile(content, FilePath, Encode(""));
        }

        /// <summary>
        /// 按编码名称（如 utf-8、gb2312）写入文件
        /// </summary>
        public static void createfile(string content, string FilePath, string TextBm)
        {
            createfile(content, FilePath, Encode(TextBm));
        }

        public static void createfile(string content, string FilePath, Encoding code)
        {
            FilePath = Real(FilePath);
            string dir = Path.GetDirectoryName(FilePath);
            // A bare file name has an empty folder part, so nothing is created and the file is
            // written relative to the process's current directory.
            if (!string.IsNullOrEmpty(dir) && !System.IO.Directory.Exists(dir))
            {
                System.IO.Directory.CreateDirectory(dir);
            }
            // Null content produces an empty file; an existing file is replaced, not appended to.
            System.IO.File.WriteAllText(FilePath, content ?? "", code);
        }

        /// <summary>
        /// 在文件末尾追加内容，文件不存在时创建
        /// </summary>
        public static void addFileCon(string content, string FilePath)
        {
            FilePath = Real(FilePath);
            string dir = Path.GetDirectoryName(FilePath);
            if (!string.IsNullOrEmpty(dir) && !System.IO.Directory.Exists(dir))
            {
                System.IO.Directory.CreateDirectory(dir);
            }
            // AppendAllText adds to the end and creates the file when it is absent, using the same
            // UTF-8 default as createfile.
            System.IO.File.AppendAllText(FilePath, content, Encode(""));
        }

        /// <summary>
        /// 内容按写入文件后的样子返回（统一为\r\n换行），用于与已存文件比较
        /// </summary>
        public static string CreateFileContent(string content)
        {
            // The order matters: "\r\n" is folded to "\n" first so it is not counted as two
            // breaks. E.g. "a\rb\r\nc" becomes "a\nb\nc", then "a\r\nb\r\nc".
            return (content ?? "").Replace("\r\n", "\n").Replace("\r", "\n").Replace("\n", "\r\n");
        }

        /// <summary>
        /// 删除文件，所在目录为空时一并删除
        /// </summary>
        public static void DelFile(string FilePath)
        {
            // The path is resolved here so that the folder taken below is the physical folder that
            // held the file.
            FilePath = Real(FilePath);
            DelFileNoDir(FilePath);
            string dir = Path.GetDirectoryName(FilePath);
            if (!string.IsNullOrEmpty(dir) && System.IO.Directory.Exists(dir))
            {
                // The parent folder is handed to Dir.AirDelDir only when it still exists.
                Dir.AirDelDir(dir);
            }
        }

        /// <summary>
        /// 删除文件，不删除目录，出错不抛出
        /// </summary>
        public static void DelFileNoDir(string FilePath)
        {
            FilePath = Real(FilePath);
            // Any failure, such as a locked file or a missing permission, is ignored, so callers
            // get no signal that the file remains.
            try
            {
                if (System.IO.File.Exists(FilePath))
                {
                    // Clearing the attributes first allows read-only files to be deleted, because
                    // File.Delete refuses them.
                    System.IO.File.SetAttributes(FilePath, FileAttributes.Normal);
                    System.IO.File.Delete(FilePath);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 复制文件（覆盖）；目标以 / 或 \ 结尾或是已有目录时，复制到该目录下同名文件
        /// </summary>
        public static void CopyFile(string FilePath, string ToPath)
        {
            FilePath = Real(FilePath);
            ToPath = Real(ToPath);
            if (!System.IO.File.Exists(FilePath))
            {
                // A missing source does nothing, and nothing is created at the target.
                return;
            }
            if (ToPath.EndsWith("/") || ToPath.EndsWith("\\") || System.IO.Directory.Exists(ToPath))
            {
                // E.g. ToPath "D:/bak/" with FilePath "D:/up/a.jpg" gives "D:/bak/a.jpg"; trailing
                // separators are trimmed first so none is doubled.
                ToPath = ToPath.TrimEnd('/', '\\') + "/" + GetFileName(FilePath);
            }
            string dir = Path.GetDirectoryName(ToPath);
            if (!string.IsNullOrEmpty(dir) && !System.IO.Directory.Exists(dir))
            {
                System.IO.Directory.CreateDirectory(dir);
            }
            System.IO.File.Copy(FilePath, ToPath, true);
        }

        /// <summary>
        /// 移动（改名）文件，目标已存在时覆盖
        /// </summary>
        public static void MdFileName(string FilePath, string ToPath)
        {
            FilePath = Real(FilePath);
            ToPath = Real(ToPath);
            if (!System.IO.File.Exists(FilePath))
            {
                return;
            }
            string dir = Path.GetDirectoryName(ToPath);
            if (!string.IsNullOrEmpty(dir) && !System.IO.Directory.Exists(dir))
            {
                System.IO.Directory.CreateDirectory(dir);
            }
            if (System.IO.File.Exists(ToPath))
            {
                // File.Move fails when the destination exists, so the old target is deleted first;
                // it is then gone even if the move itself fails.
                System.IO.File.Delete(ToPath);
            }
            System.IO.File.Move(FilePath, ToPath);
        }

        /// <summary>
        /// 扩展名，不含点，如 "a/b.JPG" 返回 "JPG"，无扩展名返回""
        /// </summary>
        public static string FileExt(string FileName)
        {
            // Taking the file name first keeps dots in folder names out of the result:
            // "v1.2/readme" gives "" and "a.tar.gz" gives "gz".
            FileName = GetFileName(FileName);
            int i = FileName.LastIndexOf('.');
            return i == -1 ? "" : FileName.Substring(i + 1);
        }

        /// <summary>
        /// 文件名（含扩展名），路径分隔符 / 与 \ 都可
        /// </summary>
        public static string GetFileName(string FilePath)
        {
            if (string.IsNullOrEmpty(FilePath))
            {
                return "";
            }
            // LastIndexOfAny returns -1 when there is no separator, so +1 takes the whole string;
            // a path ending in a separator, such as "up/", gives "".
            return FilePath.Substring(FilePath.LastIndexOfAny(new char[] { '/', '\\' }) + 1);
        }

        /// <summary>
        /// 文件字节数，文件不存在返回"0"
        /// </summary>
        public static string FileSize(string FilePath)
        {
            FileInfo fi = new FileInfo(Real(FilePath));
            // The byte count comes back as text, e.g. "1024".
            return fi.Exists ? fi.Length.ToString() : "0";
        }

        /// <summary>
        /// 文件最后修改时间，文件不存在返回""
        /// </summary>
        public static string ReadFileDate(string FilePath)
        {
            FileInfo fi = new FileInfo(Real(FilePath));
            // ToString uses the server's current culture, so the date text follows its settings.
            return fi.Exists ? fi.LastWriteTime.ToString() : "";
        }

        /// <summary>
        /// 文件创建时间，文件不存在返回""
        /// </summary>
        public static string ReadFileCreateDate(string FilePath)
        {
            FileInfo fi = new FileInfo(Real(FilePath));
            return fi.Exists ? fi.CreationTime.ToString() : "";
        }

        /// <summary>
        /// 去掉文件名中不能用的字符（含路径分隔符）
        /// </summary>
        public static string FileNameSpecial(string FileName)
        {
            // Strips \ / : * ? " < > | and control characters 0x00 to 0x1F, then trims spaces;
            // e.g. "a/b:c?.txt " becomes "abc.txt".
            return Regex.Replace(FileName ?? "", "[\\\\/:*?\"<>|\\x00-\\x1f]", "").Trim();
        }

        /// <summary>
        /// 去掉路径中不能用的字符，保留 / 分隔符，去掉上级目录标记 ".."
        /// </summary>
        public static string FileNameSpecialNoX(string FilePath)
        {
            // This is the same character set as FileNameSpecial without '/', so folder separators
            // survive.
            FilePath = Regex.Replace(FilePath ?? "", "[\\\\:*?\"<>|\\x00-\\x1f]", "");
            // The loop repeats until no ".." is left, so the result never contains it; e.g.
            // "up/../cfg/a" becomes "up//cfg/a", while single dots as in "a.b" are kept.
            while (FilePath.Contains(Separator))
            {
                FilePath = FilePath.Replace(Separator, "");
            }
            return FilePath.Trim();
        }

        /// <summary>
        /// 取HTML中声明的字符集（meta charset），没有时为 utf-8
        /// </summary>
        public static string SystemCode(string Html)
        {
            // Matches both <meta charset="gbk"> and the http-equiv form content="text/html;
            // charset=GB2312", taking the first match. The name is lowercased, e.g. "gb2312".
            Match m = Regex.Match(Html ?? "", "<meta[^>]+charset\\s*=\\s*[\"']?([\\w-]+)", RegexOptions.IgnoreCase);
            return m.Success ? m.Groups[1].Value.ToLower() : "utf-8";
        }

        /// <summary>
        /// 把服务器文件发给浏览器下载；下载名没有扩展名时加上原文件的扩展名；IsDel 为 true 时发送后删除文件
        /// </summary>
        public static void DownFile(string FilePath, string SaveFileName, bool IsDel)
        {
            FilePath = Real(FilePath);
            if (!System.IO.File.Exists(FilePath))
            {
                return;
            }
            string ext = FileExt(FilePath);
            // E.g. FilePath "x/report.xlsx" with SaveFileName "报表" sends "报表.xlsx"; a save name
            // that already has any extension is kept as it is.
            if (FileExt(SaveFileName).Length == 0 && ext.Length > 0)
            {
                SaveFileName += "." + ext;
            }
            // This must be called during a request, since HttpContext.Current supplies the
            // response.
            HttpResponse response = HttpContext.Current.Response;
            // Clear drops anything already buffered, so the body holds only the file bytes.
            response.Clear();
            response.ContentType = "application/octet-stream";
            // The name is URL-encoded as UTF-8 so non-ASCII names fit in the header; spaces become
            // '+'.
            response.AddHeader("Content-Disposition", "attachment; filename=" + HttpUtility.UrlEncode(SaveFileName, Encoding.UTF8));
            response.AddHeader("Content-Length", new FileInfo(FilePath).Length.ToString());
            response.WriteFile(FilePath);
            response.Flush();
            // Deletion comes after Flush has sent the response. It goes through DelFileNoDir, so
            // errors are ignored and the folder is kept.
            if (IsDel)
            {
                DelFileNoDir(FilePath);
            }
        }

        /// <summary>
        /// 把文字内容作为文件发给浏览器下载，TextBm 为编码名称，空为UTF-8
        /// </summary>
        public static void DownFile(string SaveFileName, string content, string TextBm)
        {
            // Content-Length is the encoded byte count, not the character count: "中文" is 6 bytes
            // in UTF-8. GetBytes emits no BOM, unlike createfile.
            byte[] bytes = Encode(TextBm).GetBytes(content ?? "");
            HttpResponse response = HttpContext.Current.Response;
            response.Clear();
            response.ContentType = "application/octet-stream";
            response.AddHeader("Content-Disposition", "attachment; filename=" + HttpUtility.UrlEncode(SaveFileName, Encoding.UTF8));
            response.AddHeader("Content-Length", bytes.Length.ToString());
            response.BinaryWrite(bytes);
            response.Flush();
        }
    }

    /// <summary>
    /// 目录操作的字符串扩展写法，如 path.IsDir()、path.CheckDir()
    /// </summary>
    public static class DirExtend
    {
        /// <summary>
        /// Thin extension forwarders that let a path string call Dir directly.
        /// </summary>
        public static bool IsDir(this string path)
        {
            return Dir.IsDir(path);
        }

        public static string CheckDir(this string path)
        {
            return Dir.CheckDir(path);
        }
    }
}
