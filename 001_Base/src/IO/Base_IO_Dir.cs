/*
 * Filesystem helpers for a web application: path joining and trimming, creating, copying, moving,
 * deleting and sizing directories, and listing subdirectories and files. Many methods first pass
 * their path through Plain, which normalises separators, cuts off a query string, adds a trailing
 * "/" and, inside a web request, maps site-relative paths to physical ones with Server.MapPath.
 * UnderSiteRoot keeps paths already below the site's physical root from being mapped again. The
 * file listings share GetFiles for case-insensitive wildcard matching, and many methods swallow
 * exceptions and return an empty list or do nothing instead.
 */
using System;
using System.Web;
using System.IO;
using System.Collections.Generic;

namespace Base.IO
{

    /// <summary>
    /// Dir 文件夹操作辅助类
    /// </summary>
    /// 
    public class DirMessage
    {
        /// <summary>
        /// ReadDirArray passes the name and the creation and last-write times as "u" format
        /// strings. The parameterless constructor leaves Name empty and both times null.
        /// </summary>
        public DirMessage() { }
        public DirMessage(string _Name,string _CreateTime,string _LastWriteTime)
        {
            this._Name = _Name;
            this._CreateTime = _CreateTime;
            this._LastWriteTime = _LastWriteTime;
        }
        private string _Name = "";
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        private string _CreateTime;
        public string CreateTime
        {
            get { return _CreateTime; }
            set { _CreateTime = value; }
        }
        private string _LastWriteTime;
        public string LastWriteTime
        {
            get { return _LastWriteTime; }
            set { _LastWriteTime = value; }
        }
    }
    /// <summary>
    /// Same shape as DirMessage plus FileSize, which holds the text Base.Fun.fun.ByteSize returns
    /// for the file's length; ReadDirFileArray fills it.
    /// </summary>
    public class FileMessage
    {
        public FileMessage() { }
        public FileMessage(string _Name, string _CreateTime, string _LastWriteTime,string _FileSize)
        {
            this._Name = _Name;
            this._CreateTime = _CreateTime;
            this._LastWriteTime = _LastWriteTime;
            this._FileSize = _FileSize;
        }
        private string _Name = "";
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        private string _CreateTime;
        public string CreateTime
        {
            get { return _CreateTime; }
            set { _CreateTime = value; }
        }
        private string _LastWriteTime;
        public string LastWriteTime
        {
            get { return _LastWriteTime; }
            set { _LastWriteTime = value; }
        }
        private string _FileSize = "";
        public string FileSize
        {
            get { return _FileSize; }
            set { _FileSize = value; }
        }
    }
    
    /// <summary>
    /// Paths may be virtual ("~/x", "/x"), relative or physical; Plain decides which kind each one
    /// is before any disk access.
    /// </summary>
    public class Dir

    {

        // Without a drive letter (Linux), a path under the site's physical root is physical too.
        public static bool UnderSiteRoot(string path)
        {
            // True only inside a web request, and only when path (with "\" turned into "/") starts
            // with the application's physical root treated the same way. For example, root
            // "/srv/app/" and path "/srv/app/img" give true. The comparison is case-sensitive.
            return HttpContext.Current != null && path.Replace("\\", "/").StartsWith(HttpRuntime.AppDomainAppPath.Replace("\\", "/"));
        }

        /// <summary>
        /// 合并地址
        /// </summary>
        /// <param name="Path1"></param>
        /// <param name="Path2"></param>
        /// <param name="OtherPath"></param>
        /// <returns></returns>
        public static string Combine(string Path1, string Path2,params string[] OtherPath)
        {
            // A Path2 containing ":" (a drive letter or a URL scheme), or lying under the site
            // root, is taken as absolute and returned alone, ignoring Path1 and OtherPath.
            // Otherwise the parts are joined with exactly one "/" between them: Combine("a\\b\\",
            // "/c", "d") gives "a/b" + "/c" = "a/b/c", then "a/b/c/d". OtherPath entries are not
            // converted from "\" to "/".
            string ret_Path = "";
            if (!Path2.Contains(":") && !UnderSiteRoot(Path2))
            {
                Path1 = Path1.Replace("\\", "/").Replace("//", "/");
                Path2 = Path2.Replace("\\", "/").Replace("//", "/");

                ret_Path = Path1.TrimEnd('/') + "/" + Path2.TrimStart('/');
                if (OtherPath != null)
                {
                    foreach (string str in OtherPath)
                    {
                        ret_Path = ret_Path.TrimEnd('/') + "/" + str.TrimStart('/');
                    }
                }
            }
            else
            {
                ret_Path = Path2;
            }
            return ret_Path.Replace("//","/");
        }
        /// <summary>
        /// 去除路径的 文件名
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string ReMoveFileName(string path)
        {
            path = path.Replace("\\", "/").Replace("//", "/").Replace(":/","://");
            if (!path.EndsWith("/") && path.Contains(".") )
            {
                path = path.Substring(0, path.LastIndexOf('/')+1);
            }
            return path;
        }

        /// <summary>

        /// 规范化路径并转换为物理路径

        /// </summary>

        /// <param name="path">目录路径</param>

        private static string Plain(string path)
        {
            path = path.Replace("\\", "/").Replace("//", "/").Replace(":/", "://");
            if (path.Contains("?"))
            {
                // Everything from the first "?" on is dropped, so "img/a?v=2" becomes "img/a".
                path = path.Split('?')[0];
            }
            // In the unmapped case the result always ends in "/", which CopyDir and ReadDirFile
            // rely on when they append a name directly.
            path = path.TrimEnd('/') + "/";
            // A physical path (a drive letter, or under the site's root) stays as it is, and so does
            // any path outside a web request.
            if (!path.Contains(":") && HttpContext.Current != null && !UnderSiteRoot(path))
            {
                // A path starting with "/" is made application-relative with "~", so "/up/"
                // becomes "~/up/". Anything else, such as "up/" or "~/up/", goes to MapPath as it
                // is, and MapPath resolves a bare relative path against the current request's
                // directory.
                if (path.StartsWith("/") && !path.StartsWith("~"))
                {
                    path = HttpContext.Current.Server.MapPath("~" + path);
                }
                else
                {
                    path = HttpContext.Current.Server.MapPath(path);
                }
            }
            return path;
        }
        /// <summary>
        /// Removes DirPath when it has no subdirectories and holds either no files or only a single
        /// Thumbs.db (in any letter case), then repeats on its parent, so a chain of emptied
        /// folders disappears from the bottom up. It stops at the first directory that still holds
        /// something or does not exist, or when the trimmed path has no "/" left.
        /// </summary>
        public static void AirDelDir(string DirPath)
        {
            DirPath = Plain(DirPath);
            DirectoryInfo objDir = new DirectoryInfo(DirPath);
            if (objDir.Exists)
            {
                bool delFlag = false;
                if (objDir.GetFiles().Length == 0)
                {
                    delFlag = true;
                }
                else if (objDir.GetFiles().Length == 1)
                {
                    foreach (FileInfo objfile in objDir.GetFiles())
                    {
                        if (objfile.Name.ToLower().Equals("thumbs.db"))
                        {
                            delFlag = true;
                        }
                    }
                }
                //如果无文件并且无文件夹
                if (delFlag && objDir.GetDirectories().Length == 0)
                {
                    // Deleted with its contents, so a Thumbs.db left in it goes too.
                    objDir.Delete(true);
                    objDir = null;

                    DirPath = DirPath.TrimEnd('/');
                    if (DirPath.IndexOf("/") != -1)
                    {
                        AirDelDir(DirPath.Substring(0, DirPath.TrimEnd('/').LastIndexOf("/")));
                    }
                }
            }
            objDir = null;
        }

        /// <summary>
        /// Copies every file and subdirectory of source into d recursively, creating d when it is
        /// missing and overwriting files of the same name. Does nothing when source is not a
        /// directory; a file that fails to copy is skipped without notice.
        /// </summary>
        public static void CopyDir(string source, string d)
        {
            source = Plain(source);
            d = Plain(d);
            if (IsDir(source))
            {
                DirectoryInfo source1 = new DirectoryInfo(source);
                if (!IsDir(d))
                {
                    CheckDir(d);//如果子目录不存在，则创建子目录 
                }

                foreach (FileInfo file in source1.GetFiles())
                {
                    try
                    {
                        file.CopyTo(d + file.Name, true);//设置true是为了覆盖掉目标目录下的同名文件 
                    }
                    catch (Exception)
                    {
                    }
                }

                foreach (DirectoryInfo dirin in source1.GetDirectories())
                {
                    // source + name goes back through Plain, which may call MapPath again on an
                    // already physical path, which it leaves as it is.
                    CopyDir(source + dirin.Name, d + dirin.Name);
                }
            }
        }
        /// <summary>

        /// 检查目录是否存在

        /// </summary>

        /// <param name="path">目录绝对路径</param>
        /// <returns></returns>
        public static string CheckDir(string path)
        {
            // Directory.CreateDirectory also creates every missing parent. The returned string is
            // the path after Plain, so callers get its normalised or mapped form.
            path = Plain(path);
            if (!System.IO.Directory.Exists(path))
            {
                System.IO.Directory.CreateDirectory(path);
            }
            return path;
        }


        /// <summary>

        /// 读取目录创建日期

        /// </summary>

        /// <param name="Path">目录绝对路径</param>

        public static DateTime ReadDirDate(string Path)
        {
            Path = Plain(Path);
            DirectoryInfo objDir = new DirectoryInfo(Path);
            // new DateTime() is DateTime.MinValue, which is what a missing directory returns.
            DateTime objDirDate = new DateTime();
            if (objDir.Exists)
            {
                objDirDate = objDir.CreationTime;
            }
            objDir = null;
            return objDirDate;
        }

        /// <summary>

        /// 检查目录是否存在

        /// </summary>

        /// <param name="Path">目录绝对路径</param>

        public static bool IsDir(string Path)
        {
            Path = Plain(Path);
            // Directory.Exists returns false rather than throwing for a missing, inaccessible or
            // malformed path.
            if (System.IO.Directory.Exists(Path))
            {
                return true;
            }
            return false;
        }

        /// <summary>

        /// 删除目录

        /// </summary>

        /// <param name="Path">目录绝对路径</param>

        public static void DelDir(string Path)
        {
            Path = Plain(Path);
            try
            {
                // Deletes recursively. Any failure, including a missing directory, is swallowed,
                // so the caller cannot tell whether anything was removed.
                System.IO.Directory.Delete(Path, true);
            }
            catch (Exception e1)
            {
            }
        }

        /// <summary>

        /// 移动目录

        /// </summary>

        /// <param name="Path">原目录绝对路经</param>

        /// <param name="ToPath">目标目录绝对路经</param>

        /// <param name="IsDel">是否删除原目录</param>

        public static void MoveDir(string Path, string ToPath, bool IsDel)
        {
            Path = Plain(Path);
            ToPath = Plain(ToPath);
            try
            {
                // Directory.Move throws when ToPath already exists or lies on another volume; like
                // every other error here, that is swallowed.
                Directory.Move(Path, ToPath);
                if (IsDel)
                {
                    DelDir(Path);
                }
            }
            catch (Exception e1)
            {
            }
        }


        /// <summary>
        /// Returns only the names of the immediate subdirectories; a missing or unreadable
        /// directory yields an empty list.
        /// </summary>
        public static List<string> ReadDir(string dir)
        {
            List<string> myList = new List<string>();

            dir = Plain(dir);
            DirectoryInfo objDir = new DirectoryInfo(dir);
            try
            {
                foreach (DirectoryInfo s in objDir.GetDirectories())
                {
                    myList.Add(s.Name);
                }
            }
            catch (Exception e1)
            {
            }
            return myList;
        }
        /// <summary>
        /// 获取文件夹列表
        /// </summary>
        /// <param name="dir">路径</param>
        /// <returns></returns>
        public static List<DirMessage> ReadDirArray(string dir)
        {
            List<DirMessage> myList = new List<DirMessage>();

            dir = Plain(dir);
            DirectoryInfo objDir = new DirectoryInfo(dir);
            try
            {
                foreach (DirectoryInfo s in objDir.GetDirectories())
                {
                    // "u" writes the local times in the sortable "yyyy-MM-dd HH:mm:ssZ" form
                    // without converting them to UTC, so the trailing Z does not mean UTC here.
                    myList.Add(new DirMessage(s.Name,s.CreationTime.ToString("u"),s.LastWriteTime.ToString("u")));
                }
            }
            catch (Exception e1)
            {
            }
            return myList;
        }
        /// <summary>
        /// 读取文件夹大小
        /// </summary>
        /// <param name="path">目录</param>
        /// <returns></returns>
        public static long getDirectorySize(string path)
        {
            // Does not go through Plain, so path must already be physical. It sums file lengths
            // over the whole tree by recursion and lets exceptions, such as a missing directory,
            // propagate to the caller.
            System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(path);
            long size = 0;
            System.IO.FileInfo fi;
            foreach (System.IO.FileSystemInfo fsi in di.GetFileSystemInfos())
            {
                if ((fsi.Attributes & FileAttributes.Directory) == FileAttributes.Directory)
                {
                    size += getDirectorySize(fsi.FullName);
                }
                else
                {
                    fi = new System.IO.FileInfo(fsi.FullName);
                    if (fi.Exists)
                    {
                        size += fi.Length;
                    }
                    fi = null;
                }
            }
            di = null;

            return size;
        }


        /// <summary>

        /// 获取文件名列表(递归)

        /// </summary>

        /// <param name="dir">目录</param>

        /// <returns>目录下文件列表</returns>

        public static List<string> ReadDirFile(string dir)
        {
            // Lists every file in the whole tree, with names relative to dir.
            return ReadDirFile(dir, "", true, "*.*");
        }


        /// <summary>

        /// 获取文件名列表

        /// </summary>

        /// <param name="dir">目录路径</param>

        /// <param name="DirDepth">是否递归查询</param>

        /// <returns>目录下文件列表</returns>

        public static List<string> ReadDirFile(string dir, bool DirDepth)
        {
            return ReadDirFile(dir, "", DirDepth ? false : true, "*.*");
        }


        /// <summary>

        /// 获取文件名列表

        /// </summary>

        /// <param name="dir">目录路径</param>

        /// <param name="fileext">文件类型如:*.jpg|*.ddd</param>

        /// <returns>目录下文件列表</returns>

        public static List<string> ReadDirFile(string dir, string fileext)
        {
            return ReadDirFile(dir, "", true, fileext);
        }



        /// <summary>

        /// 获取文件名列表

        /// </summary>

        /// <param name="dir">目录路径</param>

        /// <param name="fileext">文件类型*.jpg|*.ddd</param>

        /// <param name="DirDepth">是否递归查询</param>

        /// <returns>目录下文件列表</returns>

        public static List<string> ReadDirFile(string dir, string fileext, bool DirDepth)
        {
            return ReadDirFile(dir, "", DirDepth, fileext);
        }

        /// <summary>

        /// 递归获取目录下的文件

        /// </summary>

        /// <param name="dir">目录</param>

        /// <param name="NameDir">读取目录 如文件目录1/文件目录2</param>

        /// <param name="DirDepth">是否递归</param>

        /// <param name="fileext">文件扩展名如 *.jpg|*.gif|*.png</param>

        /// <returns>目录下文件列表</returns>

        public static List<string> ReadDirFile(string dir, string NameDir, bool DirDepth, string fileext)
        {
            // Returns names relative to the starting dir, prefixed with NameDir. A dir holding
            // "a.jpg" and a subfolder "s" with "b.jpg" gives ["a.jpg", "s/b.jpg"], with a
            // directory's own files before its subfolders' files. An exception stops only the
            // level where it occurs: that level returns what it had gathered, and the parent goes
            // on with its other subfolders.
            List<string> myList = new List<string>();
            dir = Plain(dir);
            // NameDir is trimmed and given one trailing "/", so nested prefixes join as "s/t/"
            // while the top level stays "".
            NameDir = NameDir.TrimEnd('/');
            if (!string.IsNullOrEmpty(NameDir))
            {
                NameDir += "/";
            }
            DirectoryInfo objDir = new DirectoryInfo(dir);

            try
            {
                foreach (FileInfo s in GetFiles(objDir, fileext))//"*.*"
                {
                    myList.Add(NameDir + s.Name);
                }
                if (DirDepth)
                {
                    foreach (DirectoryInfo s2 in objDir.GetDirectories())
                    {
                        myList.AddRange(ReadDirFile(dir.TrimEnd('/') + "/" + s2.Name, NameDir + s2.Name, DirDepth, fileext));
                    }
                }
            }
            catch (Exception e1)
            {
            }
            return myList;
        }


        /// <summary>
        /// 按 fileext 模式（如 *.css）取文件，与 Windows 一样不分大小写：Mono 下 GetFiles 的模式区分大小写
        /// </summary>
        static FileInfo[] GetFiles(DirectoryInfo objDir, string fileext)
        {
            // Turns the wildcard into an anchored regex: "*.css" is escaped to "\*\.css" and
            // becomes "^.*\.css$", which matches "A.CSS" because of IgnoreCase. Regex.Escape
            // escapes every other metacharacter too, so only "*" and "?" act as wildcards.
            string pattern = "^" + System.Text.RegularExpressions.Regex.Escape(fileext).Replace(@"\*", ".*").Replace(@"\?", ".") + "$";
            // "*.*" skips the regex and returns all files, including names without a dot.
            return Array.FindAll(objDir.GetFiles(), f => fileext == "*.*" || System.Text.RegularExpressions.Regex.IsMatch(f.Name, pattern, System.Text.RegularExpressions.RegexOptions.IgnoreCase));
        }

        /// <summary>
        /// Counts matching files in dir only, not in subfolders. Unlike the listing methods it has
        /// no catch, so a missing dir throws.
        /// </summary>
        public static int ReadDirFileCount(string dir, string fileext)
        {
            dir = Plain(dir);
            DirectoryInfo objDir = new DirectoryInfo(dir);
            int MaxPendingRequests = GetFiles(objDir, fileext).Length;
            objDir = null;
            return MaxPendingRequests;
        }
        /// <summary>
        /// 获取文件列表
        /// </summary>
        /// <param name="dir"></param>
        /// <returns></returns>
        public static List<FileMessage> ReadDirFileArray(string dir)
        {
            return ReadDirFileArray(dir, "*.*");
        }
        /// <summary>
        /// 获取文件列表
        /// </summary>
        /// <param name="dir"></param>
        /// <param name="fileext"></param>
        /// <returns></returns>
        public static List<FileMessage> ReadDirFileArray(string dir, string fileext)
        {
            // Lists matching files of dir only, not of subfolders, with "u" format times and
            // ByteSize's text for the length; an error yields an empty or partial list.
            List<FileMessage> myList = new List<FileMessage>();
            dir = Plain(dir);
            DirectoryInfo objDir = new DirectoryInfo(dir);

            try
            {
                foreach (FileInfo s in GetFiles(objDir, fileext))//"*.*"
                {
                    myList.Add(new FileMessage(s.Name,s.CreationTime.ToString("u"),s.LastWriteTime.ToString("u"), Base.Fun.fun.ByteSize(s.Length.ToString())));
                }
            }
            catch (Exception e1)
            {
            }
            return myList;
        }
        /// <summary>
        /// 获取系统盘目录
        /// </summary>
        /// <returns></returns>
        public static string SysDir()
        {
            // Returns the parent of the system folder, for example "C:\Windows" when the system
            // folder is "C:\Windows\System32".
            string winPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.System);
            string sysPath = Path.GetDirectoryName(winPath);
            return  sysPath;
        }

    }


}
