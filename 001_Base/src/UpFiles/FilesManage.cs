/*
 * Performs file and folder operations on paths resolved against the web application's directories.
 * Every operation reads FileName or FolderName through their getters. These recompute the full
 * path on each access from the stored relative name and the current PathDepth, so PathDepth must
 * be set before an operation runs. FileName is rooted at the application root from HttpContext,
 * while FolderName is rooted at Base.Fun.Management.RealDirectory(). The two existence properties
 * check the disk on every read.
 */
using System;
using System.Web;
using System.IO;
namespace Base.UpFiles
{
    /// <summary>
    /// FilesManage 的摘要说明
    /// </summary>
    public class FilesManage
    {
        /// <summary>
        /// 文件名称
        /// </summary>
        private string _FileName;
        /// <summary>
        /// 文件路径(写入的文件路径)
        /// </summary>
        private string _FolderName;
        /// <summary>
        /// 是否存在文件
        /// </summary>
        private bool _IsExistsFile;
        /// <summary>
        /// 是否存在文件夹
        /// </summary>
        private bool _IsExistsFolder;
        /// <summary>
        /// 构建文件夹
        /// </summary>
        public void BuildFolder()
        {

            //创建文件夹
            System.IO.Directory.CreateDirectory(FolderName);
        }
        /// <summary>
        /// 删除文件
        /// </summary>
        public void DeleteFile()
        {

            //删除指定路径的文件
            System.IO.File.Delete(FileName);
        }

        /// <summary>
        /// 删除文件夹
        /// </summary>
        public void DeleteFolder()
        {
            // Deletes recursively, including every file and subfolder, and throws if the folder
            // does not exist.
            System.IO.Directory.Delete(FolderName, true);
        }
        /// <summary>
        /// 读取文件内容
        /// </summary>
        /// <returns></returns>
        public string ReaderFileContent()
        {
            // Reads the whole file as UTF-8; FileMode.Open throws if the file is missing.
            string result;
            //打开要读取的文件
            FileStream fs = new FileStream(FileName, FileMode.Open, FileAccess.Read);
            //读取文件流
            StreamReader sr = new StreamReader(fs, System.Text.Encoding.UTF8);
            //将读取的内容返回到字符串指定的类型
            result = sr.ReadToEnd();
            // Closing the reader also closes the underlying FileStream.
            sr.Close();
            return result;
        }
        /// <summary>
        /// 写入内容到指定文件
        /// </summary>
        /// <param name="strContent"></param>
        public void WriteFileContent(string strContent)
        {
            //打开文件创建指定文件
            FileStream fs = new FileStream(FileName, FileMode.Create, FileAccess.Write);
            //创建写入文件流
            StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.UTF8);
            //写入内容
            sw.Write(strContent);
            //关闭文件写入流
            sw.Close();
            //关闭文件打开流
            fs.Close();
        }

        /// <summary>
        /// 上移目录(多层级用到)
        /// </summary>
        private int _PathDepth;
        /// <summary>
        /// 上移目录(多层级用到)
        /// </summary>
        public int PathDepth
        {
            get { return _PathDepth; }
            set { _PathDepth = value; }
        }
        /// <summary>
        /// 文件名称
        /// </summary>
        public string FileName
        {
            get
            {
                // MapPath("~") gives the physical application root and needs a current HTTP
                // request, since HttpContext.Current is null outside one.
                string RealPath = System.Web.HttpContext.Current.Server.MapPath("~");
                //如果不为空则减少目录
                if (PathDepth > 0)
                {
                    // The trailing backslash is dropped first so each following step removes one
                    // whole folder name.
                    if (RealPath.EndsWith("\\"))
                        RealPath = RealPath.Substring(0, RealPath.LastIndexOf("\\"));
                    // Walks up PathDepth folders: root C:\site\app\ with PathDepth 1 becomes
                    // C:\site, and a backslash is then added back. A depth larger than the number
                    // of separators makes LastIndexOf return -1, and Substring then throws.
                    for (int i = 0; i < PathDepth; i++)
                        RealPath = RealPath.Substring(0, RealPath.LastIndexOf("\\"));
                    RealPath += "\\";
                }
                // The stored name is appended as given. Replacing a backslash followed by a slash
                // lets a name that begins with "/" join cleanly, e.g. C:\site\ plus /up/a.txt
                // gives C:\site/up/a.txt.
                return (RealPath + _FileName).Replace("\\/", "/");
            }
            set
            {
                //设置文件名称
                _FileName = value;
            }
        }
        /// <summary>
        /// 文件路径(写入的文件路径)
        /// </summary>
        public string FolderName
        {
            get
            {
                // Same depth logic as FileName, but rooted at Base.Fun.Management.RealDirectory()
                // instead of MapPath.
                string RealPath = Base.Fun.Management.RealDirectory();
                //如果不为空则减少目录
                if (PathDepth > 0)
                {
                    if (RealPath.EndsWith("\\"))
                        RealPath = RealPath.Substring(0, RealPath.LastIndexOf("\\"));
                    for (int i = 0; i < PathDepth; i++)
                        RealPath = RealPath.Substring(0, RealPath.LastIndexOf("\\"));
                    RealPath += "\\";
                }
                return (RealPath + _FolderName).Replace("\\/", "/");
            }
            set
            {
                //设置文件路径
                _FolderName = value;
            }
        }
        /// <summary>
        /// 是否存在文件
        /// </summary>
        public bool IsExistsFile
        {
            // Recomputed from disk on every read, overwriting any stored value.
            get
            {
                //设置默认返回值为false
                this._IsExistsFile = false;
                //如果文件名称不为空则判断是否存在此文件
                if (System.IO.File.Exists(FileName))
                    this._IsExistsFile = true;
                return this._IsExistsFile;
            }
            set
            {
                this._IsExistsFolder = value;
            }
        }
        /// <summary>
        /// 是否存在文件夹
        /// </summary>
        public bool IsExistsFolder
        {
            // Recomputed from disk on every read, so a value assigned through the setter has no
            // lasting effect.
            get
            {
                //设置默认返回值为false
                this._IsExistsFolder = false;
                //如果文件路径不为空则判断是否存在该文件夹
                if (System.IO.Directory.Exists(FolderName))
                    this._IsExistsFolder = true;
                return this._IsExistsFolder;

            }
            set
            {
                this._IsExistsFolder = value;
            }
        }
    }
}
