/*
 * Builds zip archives with System.IO.Compression and extracts them with SharpZipLib's FastZip.
 * Compress walks each listed file or folder: AddDir recurses through folders and AddFile writes
 * each entry under a '/'-separated name. UnZipFile returns a bool and puts the failure reason in
 * ErrMessage, which each call resets, so it should be read right after a false return.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using ICSharpCode.SharpZipLib.Zip;

namespace Base.IO
{
    /// <summary>
    /// Zip 压缩与解压
    /// </summary>
    public class ZipClass
    {
        /// <summary>
        /// 解压失败的原因
        /// </summary>
        public string ErrMessage = "";

        /// <summary>
        /// On systems whose separator is '/', backslashes are converted so Windows-style input
        /// still resolves; on Windows, paths pass through unchanged.
        /// </summary>
        private static string Plain(string path)
        {
            return Path.DirectorySeparatorChar == '/' ? path.Replace('\\', '/') : path;
        }

        /// <summary>
        /// 压缩文件或文件夹到 ZipPath（覆盖）。文件以文件名入包；文件夹以 / 或 \ 结尾时其内容放在包根，
        /// 否则以文件夹名为包内目录。有路径不存在或出错时返回 false
        /// </summary>
        public bool Compress(List<string> FileList, string ZipPath)
        {
            // A listed path that is neither a file nor a folder clears this flag, but the loop
            // continues, so the archive still holds the rest and the result is false.
            bool all = true;
            ZipPath = Plain(ZipPath);
            try
            {
                string dir = Path.GetDirectoryName(ZipPath);
                if (!string.IsNullOrEmpty(dir) && !System.IO.Directory.Exists(dir))
                {
                    System.IO.Directory.CreateDirectory(dir);
                }
                // FileMode.Create truncates any archive already at ZipPath.
                using (FileStream fs = new FileStream(ZipPath, FileMode.Create))
                using (ZipArchive zip = new ZipArchive(fs, ZipArchiveMode.Create))
                {
                    foreach (string item in FileList)
                    {
                        string path = Plain(item);
                        if (System.IO.File.Exists(path))
                        {
                            AddFile(zip, path, File.GetFileName(path), ZipPath);
                        }
                        else if (System.IO.Directory.Exists(path))
                        {
                            // E.g. "D:/site/" puts "index.html" at the archive root, while
                            // "D:/site" stores it as "site/index.html".
                            bool inner = path.EndsWith("/") || path.EndsWith("\\");
                            AddDir(zip, path, inner ? "" : File.GetFileName(path) + "/", true, ZipPath);
                        }
                        else
                        {
                            all = false;
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any exception, including an unreadable source file, ends the whole call with
                // false.
                return false;
            }
            return all;
        }

        /// <summary>
        /// 压缩文件夹的内容到 ZipPath，SubDir 为 true 时包含子文件夹
        /// </summary>
        public bool Compress(string DirPath, string ZipPath, bool SubDir)
        {
            DirPath = Plain(DirPath);
            if (!System.IO.Directory.Exists(DirPath))
            {
                return false;
            }
            if (SubDir)
            {
                // Appending '/' makes the list overload place the folder's contents at the archive
                // root.
                return Compress(new List<string> { DirPath.TrimEnd('/', '\\') + "/" }, ZipPath);
            }
            // Without SubDir, only the folder's top-level files are added, each under its file
            // name.
            List<string> files = new List<string>(System.IO.Directory.GetFiles(DirPath));
            return Compress(files, ZipPath);
        }

        /// <summary>
        /// Full paths are compared ignoring case, so "D:/A.zip" and "d:\a.zip" count as the same
        /// file.
        /// </summary>
        private static void AddFile(ZipArchive zip, string FilePath, string EntryName, string ZipPath)
        {
            // The archive being written is never put into itself.
            if (Path.GetFullPath(FilePath).Equals(Path.GetFullPath(ZipPath), StringComparison.OrdinalIgnoreCase))
            {
                return;
            }
            zip.CreateEntryFromFile(FilePath, EntryName, CompressionLevel.Optimal);
        }

        private static void AddDir(ZipArchive zip, string DirPath, string Prefix, bool SubDir, string ZipPath)
        {
            string[] files = System.IO.Directory.GetFiles(DirPath);
            string[] dirs = SubDir ? System.IO.Directory.GetDirectories(DirPath) : new string[0];
            // An empty folder gets an explicit "name/" entry so it survives extraction; the
            // archive root, with its empty Prefix, gets none.
            if (files.Length == 0 && dirs.Length == 0 && Prefix.Length > 0)
            {
                zip.CreateEntry(Prefix);
            }
            foreach (string f in files)
            {
                AddFile(zip, f, Prefix + File.GetFileName(f), ZipPath);
            }
            foreach (string d in dirs)
            {
                // Each level appends its folder name and '/', e.g. Prefix "site/" with folder
                // "img" gives "site/img/".
                AddDir(zip, d, Prefix + File.GetFileName(d) + "/", SubDir, ZipPath);
            }
        }

        /// <summary>
        /// 解压 ZipPath 到 TargetDir（不存在时创建），Password 非空时按密码解密，OverWrite 为 false 时不覆盖已有文件。
        /// 失败返回 false
        /// </summary>
        public bool UnZipFile(string ZipPath, string TargetDir, string Password, bool OverWrite)
        {
            ZipPath = Plain(ZipPath);
            TargetDir = Plain(TargetDir);
            // Cleared first so a message from an earlier call never remains after a success.
            ErrMessage = "";
            if (!System.IO.File.Exists(ZipPath))
            {
                ErrMessage = "文件不存在：" + Path.GetFileName(ZipPath);
                return false;
            }
            try
            {
                FastZip fz = new FastZip();
                if (!string.IsNullOrEmpty(Password))
                {
                    fz.Password = Password;
                }
                // With restoreDateTime true, extracted files take the times stored in the archive;
                // with Overwrite.Never, existing files are skipped rather than replaced.
                fz.ExtractZip(ZipPath, TargetDir, OverWrite ? FastZip.Overwrite.Always : FastZip.Overwrite.Never, null, "", "", true);
            }
            catch (Exception ex)
            {
                ErrMessage = ex.Message;
                return false;
            }
            return true;
        }
    }
}
