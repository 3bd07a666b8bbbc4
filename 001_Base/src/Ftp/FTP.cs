/*
 * Wraps FtpWebRequest to list, download, upload, delete, rename and size files, and to test,
 * create and remove directories, on one FTP server whose host, credentials, port and passive mode
 * are fixed at construction. Each operation calls Connect to build a fresh request in the shared
 * reqFTP field, sets the FTP method, runs it and aborts that request in a finally block, so one
 * instance must not run two operations at once. Failures are caught rather than thrown: methods
 * return false, 0, null or a partial list, and leave the exception text in StrErrormessage.
 * DeleteDir combines the two private detail listings, file deletes and recursive calls to clear a
 * whole tree from the bottom up.
 */
using System;

using System.Collections.Generic;

using System.Linq;

using System.Text;

using System.IO;




using System.Net;

using Base.Win32;


namespace Base.Ftp
{
    /// <summary>
    /// FTP辅助类 
    /// </summary>
    public class FTP
    {
        private string ftpServerIP;

        private string ftpUserID;

        private string ftpPassword;

        /// <summary>
        /// Connect writes this into the URI only when it differs from 21, the standard FTP control
        /// port.
        /// </summary>
        private int strRemotePort = 21;//ftp端口
        /// <summary>
        /// The two constructors that take no usePassive argument leave this true.
        /// </summary>
        private bool usePassive = true;//默认为被动模式

        /// <summary>
        /// Holds the message of the most recent caught exception. No method clears it on success,
        /// so it can still describe an earlier failure.
        /// </summary>
        string strErrormessage = "";//错误信息

        /// <summary>
        /// The overloads differ only in whether the port and passive mode are set; an omitted port
        /// stays 21 and omitted passive mode stays true.
        /// </summary>
        public FTP(string ftpServerIP, string ftpUserID, string ftpPassword, Boolean usePassive)
        {
            this.ftpServerIP = ftpServerIP;

            this.ftpUserID = ftpUserID;

            this.ftpPassword = ftpPassword;
            this.usePassive = usePassive;
        }
        public FTP(string ftpServerIP, string ftpUserID, string ftpPassword, int strRemotePort, Boolean usePassive)
        {
            this.ftpServerIP = ftpServerIP;

            this.ftpUserID = ftpUserID;

            this.ftpPassword = ftpPassword;
            this.strRemotePort = strRemotePort;
            this.usePassive = usePassive;
        }
        public FTP(string ftpServerIP, string ftpUserID, string ftpPassword, int strRemotePort)
        {
            this.ftpServerIP = ftpServerIP;

            this.ftpUserID = ftpUserID;

            this.ftpPassword = ftpPassword;
            this.strRemotePort = strRemotePort;
        }
        public FTP(string ftpServerIP, string ftpUserID, string ftpPassword)
        {
            this.ftpServerIP = ftpServerIP;

            this.ftpUserID = ftpUserID;

            this.ftpPassword = ftpPassword;
        }
        #region 建立FTP链接
        /// <summary>
        /// Shared by all operations: each Connect replaces it and each operation's finally block
        /// aborts it, so it only ever refers to the latest request.
        /// </summary>
        private FtpWebRequest reqFTP;

        private void Connect(string path)
        {
            string port = "";
            if (strRemotePort != 21)
            {
                port = ":" + strRemotePort.ToString();
            }
            reqFTP = (FtpWebRequest)FtpWebRequest.Create(new Uri("ftp://" + ftpServerIP + port + "/" + path));
            reqFTP.UseBinary = true;

            reqFTP.Credentials = new NetworkCredential(ftpUserID, ftpPassword);
            // With keep-alive off, the control connection closes after each request, so no login
            // session carries over between calls.
            reqFTP.KeepAlive = false;//保持活动 


            // ReadWriteTimeout bounds each read or write on the data stream; Timeout bounds the
            // wait in GetResponse or GetRequestStream.
            reqFTP.ReadWriteTimeout = 30000;//30秒超时
            reqFTP.Timeout = 10000;//10秒
            // A null Proxy sends the request directly and ignores any system proxy setting.
            reqFTP.Proxy = null;
            reqFTP.UsePassive = usePassive;
            // This is a process-wide default that applies to every service point created
            // afterwards, not only to FTP ones.
            ServicePointManager.DefaultConnectionLimit = 200;
            reqFTP.ServicePoint.Expect100Continue = false;
            // Runs on every Connect, so each operation pays for a full garbage collection.
            GC.Collect();

        }
        #endregion
        /// <summary>
        /// 错误信息
        /// </summary>
        public string StrErrormessage
        {
            // Check this after a false, 0, null or empty result. A successful call does not reset
            // it, so compare it against an earlier value if needed.
            get
            {
                return strErrormessage;
            }
        }
        /// <summary>
        /// 获取文件列表
        /// </summary>
        /// <param name="path">ftp地址</param>
        /// <param name="WRMethods">方式列表方式包括nlst和list</param>
        /// <returns></returns>
        private List<string> GetFileList(string path, string WRMethods)
        {
            // Runs a listing command on path and returns the raw response lines in order, decoded
            // with Encoding.Default. The command is ListDirectory or ListDirectoryDetails. It
            // never returns null: on failure it returns the lines read before the exception (often
            // none) and sets StrErrormessage.
            WebResponse response = null;

            StreamReader reader = null;

            List<string> downloadFiles = new List<string>();

            try
            {

                Connect(path);

                reqFTP.Method = WRMethods;
                response = reqFTP.GetResponse();

                reader = new StreamReader(response.GetResponseStream(), System.Text.Encoding.Default);
                string line = reader.ReadLine();

                while (line != null)
                {

                    downloadFiles.Add(line);

                    line = reader.ReadLine();

                }
            }
            catch (Exception ex)
            {
                strErrormessage = ex.Message;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();

                }
                if (response != null)
                {

                    response.Close();

                }
                if (reqFTP != null)
                {
                    reqFTP.Abort();
                }
            }
            return downloadFiles;
        }

        /// <summary>
        /// 获取文件绝对路径列表
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public List<string> GetFileList(string path)
        {
            // Uses NLST, so each line is a name in whatever form the server sends; nothing is
            // filtered out.
            return GetFileList(path, WebRequestMethods.Ftp.ListDirectory);
        }
        /// <summary>
        /// 获取当前目录下文件列表(仅文件)
        /// </summary>
        /// <returns></returns>
        public List<string> GetFileList()
        {
            return GetFileList("", WebRequestMethods.Ftp.ListDirectory);
        }
        /// <summary>

        /// 从FTP下载文件
        /// </summary>

        /// <param name="filePath">下载文件的本地绝对路径</param>

        /// <param name="fileName">下载文件的服务器绝对路径</param>

        #region 从FTP服务器下载文件
        public bool Download(string filePath, string fileName)
        {
            // Returns true only when the whole transfer finishes without an exception. The local
            // file is created or truncated once the server has answered, so a failure partway
            // through leaves a partial file behind.
            bool flag = true;

            FileStream outputStream = null;

            FtpWebResponse response = null;

            Stream ftpStream = null;

            try
            {
                // When Base.IO.File.GetFileName finds no name in filePath, the remote file's last
                // segment is appended. For example, filePath "D:/in/" with fileName "out/a.txt"
                // becomes "D:/in/a.txt", so filePath must then end with a separator.
                if (Base.IO.File.GetFileName(filePath).Length <= 0)
                {
                    FileInfo fileInfo = new FileInfo(fileName);

                    filePath = filePath + fileInfo.Name;

                }
                Connect(fileName);
                reqFTP.Method = WebRequestMethods.Ftp.DownloadFile;
                response = (FtpWebResponse)reqFTP.GetResponse();
                ftpStream = response.GetResponseStream();
                // FileMode.Create overwrites any existing local file of the same name.
                outputStream = new FileStream(filePath, FileMode.Create);
                long cl = response.ContentLength;

                int bufferSize = 2048;
                int readCount;

                // Copies in 2048-byte chunks until Read returns 0, which marks the end of the data
                // stream.
                byte[] buffer = new byte[bufferSize];

                readCount = ftpStream.Read(buffer, 0, bufferSize);

                while (readCount > 0)
                {

                    outputStream.Write(buffer, 0, readCount);

                    readCount = ftpStream.Read(buffer, 0, bufferSize);

                }
            }
            catch (Exception ex)
            {
                flag = false;

                strErrormessage = ex.Message;
            }
            finally
            {
                if (ftpStream != null)
                {
                    ftpStream.Close();

                }
                if (outputStream != null)
                {
                    outputStream.Close();

                }
                if (response != null)
                {
                    response.Close();

                }
                if (reqFTP != null)
                {
                    reqFTP.Abort();
                }
            }
            return flag;
        }

        #endregion

        /// <summary>

        /// 上传文件

        /// </summary>

        /// <param name="path">服务器路径(如果当前路径压即为"" 否则以"/"结尾)</param>
        /// 
        /// <param name="filename">本地文件完整路径</param>
        #region 上传文件
        public bool Upload(string path, string filename)
        {
            // The remote name is path plus the local file's name: path "in/" and filename
            // "C:/x/a.txt" give "in/a.txt". So path must be "" or end in "/", otherwise the two
            // run together. Returns true once every byte has been written to the request stream
            // without an exception.
            bool flag = true;
            FileStream fs = null;
            Stream strm = null;
            try
            {

                FileInfo fileInf = new FileInfo(filename);
                Connect(path + fileInf.Name);
                reqFTP.Method = WebRequestMethods.Ftp.UploadFile;

                reqFTP.ContentLength = fileInf.Length;

                int bufferLength = 2048;
                byte[] buff = new byte[bufferLength];
                int contentLen;

                fs = fileInf.OpenRead();

                strm = reqFTP.GetRequestStream();

                contentLen = fs.Read(buff, 0, bufferLength);

                while (contentLen != 0)
                {

                    strm.Write(buff, 0, contentLen);

                    contentLen = fs.Read(buff, 0, bufferLength);

                }
            }
            catch (Exception ex)
            {
                flag = false;
                strErrormessage = ex.Message;
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                }
                if (strm != null)
                {
                    strm.Close();
                }
                if (reqFTP != null)
                {
                    reqFTP.Abort();
                }
            }
            return flag;
        }
        #endregion
        /// <summary>

        /// 删除文件

        /// </summary>

        /// <param name="path">文件的路径</param>

        /// <param name="fileName">要删除的文件名</param>

        #region 删除FTP文件


        public bool DeleteFileName(string Path, string fileName)
        {
            // Path is prefixed unchanged, while any "//" inside fileName collapses to "/". So
            // DeleteDir's call with path + "/" and a bare name yields "dir/name". A refused DELE,
            // for example for a missing file, throws from GetResponse and ends as false.
            bool flag = true;
            FtpWebResponse response = null;

            try
            {
                Connect(Path + fileName.Replace("//", "/"));

                reqFTP.Method = WebRequestMethods.Ftp.DeleteFile;

                response = (FtpWebResponse)reqFTP.GetResponse();
            }
            catch (Exception ex)
            {
                flag = false;

                strErrormessage = ex.Message;
            }
            finally
            {
                if (response != null)
                {
                    response.Close();
                }

                if (reqFTP != null)
                {

                    reqFTP.Abort();
                }
            }
            return flag;
        }

        #endregion
        /// <summary>

        /// 创建文件夹

        /// </summary>

        /// <param name="dirName"></param>

        #region 是否存在文件夹
        public bool IsExistDir(string dirName)
        {
            // Treats the directory as present when a detailed listing of dirName succeeds. Any
            // exception, including a timeout or a failed login, counts as absent and overwrites
            // StrErrormessage.
            bool flag = true;
            FtpWebResponse response = null;
            try
            {
                Connect(dirName);

                reqFTP.Method = WebRequestMethods.Ftp.ListDirectoryDetails;

                response = (FtpWebResponse)reqFTP.GetResponse();

            }
            catch (Exception ex)
            {
                flag = false;
                strErrormessage = ex.Message;
            }
            finally
            {
                if (response != null)
                {
                    response.Close();
                }

                if (reqFTP != null)
                {

                    reqFTP.Abort();
                }
            }
            return flag;
        }
        /// <summary>
        /// 新建目录
        /// </summary>
        /// <param name="dirName"></param>
        /// <returns></returns>
        public bool MakeDir(string dirName)
        {
            // Returns true without sending MKD when IsExistDir already succeeds. When the
            // directory is missing, the failed listing has already set StrErrormessage, and that
            // text stays there even after a successful create.
            bool flag = true;
            FtpWebResponse response = null;
            try
            {
                // IsExistDir runs and aborts its own request before Connect here replaces reqFTP,
                // so the two requests never overlap.
                if (!IsExistDir(dirName))
                {
                    Connect(dirName);

                    reqFTP.Method = WebRequestMethods.Ftp.MakeDirectory;

                    response = (FtpWebResponse)reqFTP.GetResponse();
                }
            }
            catch (Exception ex)
            {
                flag = false;
                strErrormessage = ex.Message;
            }
            finally
            {
                if (response != null)
                {
                    response.Close();
                }

                if (reqFTP != null)
                {

                    reqFTP.Abort();
                }
            }
            return flag;
        }

        #endregion
        /// <summary>

        /// 删除文件夹

        /// </summary>

        /// <param name="dirName"></param>

        #region 删除文件夹
        public bool delDir(string dirName)
        {
            // Sends RMD for dirName. DeleteDir calls this only after it has deleted the
            // directory's files and subdirectories.
            bool flag = true;
            FtpWebResponse response = null;
            try
            {
                Connect(dirName);

                reqFTP.Method = WebRequestMethods.Ftp.RemoveDirectory;

                response = (FtpWebResponse)reqFTP.GetResponse();
            }
            catch (Exception ex)
            {
                flag = false;
                strErrormessage = ex.Message;
            }
            finally
            {
                if (response != null)
                {
                    response.Close();
                }

                if (reqFTP != null)
                {

                    reqFTP.Abort();
                }
            }
            return flag;
        }

        #endregion
        /// <summary>

        /// 获取文件大小

        /// </summary>

        /// <param name="filename"></param>

        #region 获取某文件的大小
        public long GetFileSize(string filename)
        {

            // Returns the SIZE reply read through ContentLength. On any failure it returns 0,
            // which is the same value as for an empty file, so StrErrormessage is the only way to
            // tell the two apart.
            long fileSize = 0;
            FtpWebResponse response = null;
            try
            {
                FileInfo fileInf = new FileInfo(filename);
                Connect(filename);
                reqFTP.Method = WebRequestMethods.Ftp.GetFileSize;

                response = (FtpWebResponse)reqFTP.GetResponse();

                fileSize = response.ContentLength;
            }
            catch (Exception ex)
            {
                strErrormessage = ex.Message;
            }
            finally
            {
                if (response != null)
                {
                    response.Close();
                }

                if (reqFTP != null)
                {

                    reqFTP.Abort();
                }
            }
            return fileSize;
        }

        #endregion

        /// <summary>

        /// 更改文件名

        /// </summary>

        /// <param name="currentFilename"></param>

        /// <param name="newFilename"></param>

        #region 更改文件名
        public bool Rename(string currentFilename, string newFilename)
        {
            // Returns true when the rename command raises no exception; newFilename is passed to
            // RenameTo exactly as given.
            bool flag = true;
            FtpWebResponse response = null;
            try
            {
                FileInfo fileInf = new FileInfo(currentFilename);
                // currentFilename is used as given, directory part included.
                // newFilename is sent as given.
                Connect(currentFilename);

                reqFTP.Method = WebRequestMethods.Ftp.Rename;

                reqFTP.RenameTo = newFilename;
                response = (FtpWebResponse)reqFTP.GetResponse();
            }
            catch (Exception ex)
            {
                flag = false;
                strErrormessage = ex.Message;
            }
            finally
            {
                if (response != null)
                {
                    response.Close();
                }

                if (reqFTP != null)
                {

                    reqFTP.Abort();
                }
            }
            return flag;
        }

        #endregion
        /// <summary>
        /// 获取文件详情列表
        /// </summary>
        /// <returns></returns>
        public List<string> GetFilesDetailList()
        {
            // Returns raw LIST lines whose column layout comes from the server; the delete helpers
            // below parse the same format with FtpDirInfo.GetList.
            return GetFileList("", WebRequestMethods.Ftp.ListDirectoryDetails);
        }
        /// <summary>
        /// 获取文件详情列表
        /// </summary>
        /// <returns></returns>
        public List<string> GetFilesDetailList(string path)
        {
            return GetFileList(path, WebRequestMethods.Ftp.ListDirectoryDetails);
        }


        /// <summary>

        /// 返回一个字符串 包含着要删除的文件名和文件夹名

        /// 删除文件夹时用到

        /// </summary>

        /// <returns>删除的文件名和文件夹</returns>

        #region 返回所有文件名和文件夹名
        private string[] GetDeleteFolderArray(string path)
        {
            // Lists path in detail, parses each line with FtpDirInfo.GetList, and keeps the names
            // whose FileStruct has IsDirectory set. Names are joined with "\n", the last "\n" is
            // removed and the text is split: folders "a" and "b" give "a\nb\n", then "a\nb", then
            // ["a","b"]. Returns null when no folder is found or the request fails; "." and ".."
            // are filtered later by DeleteDir.
            FtpDirInfo ftpDirInfo=new FtpDirInfo();
            string[] strArrayFolder = null;

            StreamReader sr = null;

            WebResponse response = null;
            try
            {
                StringBuilder result = new StringBuilder();
                
                Connect(path);

                reqFTP.Method = WebRequestMethods.Ftp.ListDirectoryDetails;
                response = reqFTP.GetResponse();

                // A StreamReader built without an encoding decodes as UTF-8, unlike GetFileList,
                // which uses Encoding.Default.
                sr = new StreamReader(response.GetResponseStream());

                string line = sr.ReadLine();
                // Set once any folder is added. Without that guard, LastIndexOf would return -1 on
                // the empty builder and Remove would throw.
                bool flag_Folder = false;

                while (line != null)
                {
                    FileStruct flstruct;
                    flstruct = ftpDirInfo.GetList(line);
                    string name = flstruct.Name;

                    if (flstruct.IsDirectory)
                    {
                        result.Append(name);
                        result.Append("\n");
                        flag_Folder = true;
                        line = sr.ReadLine();
                    }
                    else
                    {
                        line = sr.ReadLine();
                    }
                }
                if (flag_Folder)
                {
                    result.Remove(result.ToString().LastIndexOf("\n"), 1);

                    strArrayFolder = result.ToString().Split('\n');
                }

            }
            catch (Exception e)
            {
                strErrormessage = e.Message;
            }
            finally
            {
                if (sr != null)
                {
                    sr.Close();
                }

                if (response != null)
                {

                    response.Close();
                }

                if (reqFTP != null)
                {
                    reqFTP.Abort();
                }
            }

            return strArrayFolder;
        }
        #endregion
        #region 获取文件列表详细
        /// <summary>

        /// 返回一个字符串 包含着要删除的文件名和文件夹名

        /// 删除文件夹时用到

        /// </summary>

        /// <returns>删除的文件名和文件夹</returns>
        private string[] GetDeleteFileArray(string path)
        {
            // Uses the same listing and parsing as GetDeleteFolderArray but keeps the entries that
            // are not directories; here flag_Folder means at least one file was found. Returns
            // null when there are none or when the request fails.
            FtpDirInfo ftpDirInfo = new FtpDirInfo();
            string[] strArrayFolder = null;

            StreamReader sr = null;

            FtpWebResponse response = null;
            StringBuilder result = new StringBuilder();
            try
            {
                
                Connect(path);

                reqFTP.Method = WebRequestMethods.Ftp.ListDirectoryDetails;
                response = (FtpWebResponse)reqFTP.GetResponse();

                sr = new StreamReader(response.GetResponseStream());

                string line = sr.ReadLine();
                bool flag_Folder = false;

                while (line != null)
                {
                    FileStruct flstruct;
                    flstruct = ftpDirInfo.GetList(line);
                    string name = flstruct.Name;

                    if (!flstruct.IsDirectory)
                    {
                        result.Append(name);
                        result.Append("\n");
                        flag_Folder = true;
                        line = sr.ReadLine();
                    }
                    else
                    {
                        line = sr.ReadLine();
                    }
                }
                if (flag_Folder)
                {
                    result.Remove(result.ToString().LastIndexOf("\n"), 1);

                    strArrayFolder = result.ToString().Split('\n');
                }

            }
            catch (Exception e)
            {
                strErrormessage = e.Message;
            }
            finally
            {
                if (sr != null)
                {
                    sr.Close();
                }
                if (response != null)
                {

                    response.Close();
                }
                if (reqFTP != null)
                {
                    reqFTP.Abort();
                }
            }
            return strArrayFolder;
        }

        #endregion
        /// <summary>

        /// 删除所有文件和文件夹

        /// </summary>

        /// <param name="path">ftp目录</param>

        #region 删除文件夹
        public void DeleteDir(string path)
        {
            // Deletes path and everything below it, depth first: it lists path twice (folders,
            // then files), deletes each file, recurses into each subfolder and finally removes
            // path itself. A folder "x" holding file "f" and folder "s" sends DELE "x/f", recurses
            // into "x/s", then sends RMD "x". A failed step does not stop the rest; it only
            // updates StrErrormessage, which is the sole failure signal since nothing is returned.
            try
            {
                string[] FilesFolder = this.GetDeleteFolderArray(path);

                string[] FilesFile = this.GetDeleteFileArray(path);

                List<string> list_folder = new List<string>();

                List<string> list_file = new List<string>();

                if (FilesFolder != null)
                {
                    for (int i = 0; i < FilesFolder.Length; i++)
                    {
                        // Dropping "." and ".." keeps the recursion from revisiting the same or
                        // the parent directory. An empty string can come out of the split when a
                        // parsed name is empty.
                        if (FilesFolder[i] != "." && FilesFolder[i] != ".." && FilesFolder[i] != "")
                        {
                            list_folder.Add(FilesFolder[i]);
                        }
                    }

                }
                if (FilesFile != null)
                {
                    for (int i = 0; i < FilesFile.Length; i++)
                    {
                        if (FilesFile[i] != "")
                        {
                            list_file.Add(FilesFile[i]);
                        }
                    }
                }

                // The four branches cover every mix of empty and non-empty lists, and each ends
                // with delDir(path). When both listings fail and return null, only this first
                // branch runs and it just tries RMD.
                if (list_folder.Count == 0 && list_file.Count == 0)
                {

                    this.delDir(path);

                }
                else if (list_folder.Count == 0 && list_file.Count != 0)
                {
                    for (int i = 0; i < list_file.Count; i++)
                    {
                        DeleteFileName(path + "/", list_file[i].ToString());

                    }

                    delDir(path);
                }
                else if (list_folder.Count != 0 && list_file.Count != 0)
                {
                    for (int i = 0; i < list_file.Count; i++)
                    {
                        this.DeleteFileName(path + "/", list_file[i].ToString());
                    }

                    // Files go first and subfolders second, so by the time delDir(path) runs the
                    // directory has been emptied as far as those deletes succeeded.
                    for (int i = 0; i < list_folder.Count; i++)
                    {
                        this.DeleteDir(path + "/" + list_folder[i].ToString());
                    }
                    this.delDir(path);
                }
                else if (list_folder.Count != 0 && list_file.Count == 0)
                {
                    for (int i = 0; i < list_folder.Count; i++)
                    {
                        this.DeleteDir(path + "/" + list_folder[i].ToString());
                    }
                    this.delDir(path);
                }
            }
            catch ( Exception ex)
            {
                strErrormessage = ex.Message;
            }
        }


        #endregion
    }


}
