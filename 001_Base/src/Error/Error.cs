/*
 * Appends error records to a daily text file under Log/Error and lists those files as HTML table
 * rows. WriteError(Exception) picks a base folder and passes it to the two-argument overload. The
 * string overloads write a message the same way, but only into a folder that already exists. Each
 * record holds the time, the page URL and client IP when they can be read, and the error details,
 * and ends with a separator line. It is 3DES-encrypted unless the LogNoEncrypt3DES setting is
 * "yes". LogErrorList reads the same folder and renders the files newest first.
 */
using System;
using System.Text;
using System.IO;
using Base.Fun;
using Base.IO;
using File = System.IO.File;

namespace Base.Error
{
    /// <summary>
    /// 写入错误信息
    /// </summary>
    public class Error
    {
        /// <summary>  
        /// 写入错误的日志  
        /// </summary>  
        /// <param name="e"></param>  
        public static void WriteError(Exception e)
        {
            // The HtmlPathDepth setting is parsed outside any try block; a positive value moves
            // the log root that many parent folders up through Management.ParentPath.
            int HtmlPathDepth = int.Parse(fun.IsZero(fun.getapp("HtmlPathDepth")));

            string Path = "";
            // Inside a web request the site root from MapPath("~") is used; otherwise Dir.SysDir()
            // is used. If either call throws, Path stays empty and nothing is logged.
            try
            {
                if (System.Web.HttpContext.Current != null && System.Web.HttpContext.Current.Server != null)
                {
                    Path = System.Web.HttpContext.Current.Server.MapPath("~");
                }
                else
                {
                    Path = Dir.SysDir();
                }
            }
            catch (Exception) { }

            if (Path.Length > 0)
            {
                if (HtmlPathDepth > 0)
                {
                    Path = Management.ParentPath(Path, HtmlPathDepth);
                }

                WriteError(e, Path);
            }
        }


        public static void WriteError(Exception e, string Path)
        {
            try
            {
                // Thread-abort exceptions are skipped, matched by their Chinese or English message
                // text.
                if (!e.Message.Equals("正在中止线程。") && !e.Message.Equals("Thread was being aborted."))
                {
                    string str = "";

                    if (Path.Length > 0)
                    {
                        // A trailing '/' is trimmed so the separator is not doubled; the file name
                        // is the current day as yyyy-MM-dd.txt, so each day starts a new file.
                        str = Path.TrimEnd(new char[] { '/' }) + "/" + "Log/Error/" + DateTime.Today.ToString("yyyy-MM-dd") + ".txt";

                        if (!File.Exists(str))//不存在就创建一个
                        {
                            // Create returns an open FileStream, and it is closed at once so that
                            // AppendText can open the file. No folder check is made here, so a
                            // missing Log/Error folder makes Create throw, and the outer catch
                            // drops the record.
                            File.Create(str).Close();
                        }
                    }
                    else
                    {
                        str = Management.RealDirectory("Log/Error/" + DateTime.Today.ToString("yyyy-MM-dd") + ".txt");

                        if (!File.Exists(str))//不存在就创建一个
                        {
                            File.Create(str).Close();
                        }
                    }

                    StreamWriter streamWriter = File.AppendText(str);
                    try
                    {
                        StringBuilder builder = new StringBuilder();
                        builder.Append(string.Format("发生时间:{0}", DateTime.Now.ToString(System.Globalization.CultureInfo.InvariantCulture)) + "\r\n");

                        // The URL and IP lookups have their own catch, so a failure outside a
                        // request still leaves the time and exception details in the record.
                        try
                        {
                            builder.Append("发生异常页:" + System.Web.HttpUtility.UrlDecode(Fetch.CurrentUrl) + "\r\n");
                            builder.Append("操作IP:" + fun.GetRealIP() + "\r\n");
                        }
                        catch (Exception)
                        {
                        }//隐藏错误

                        builder.Append("异常信息:" + e.Message + "\r\n");

                        builder.Append("错误源:" + e.Source + "\r\n");
                        builder.Append("堆栈信息:" + e.StackTrace + "\r\n");
                        builder.Append("__________________________");
                        // The record is written as plain text only when the setting is exactly
                        // "yes"; any other value, including an empty one, writes the output of
                        // Encrypt3DES.
                        if (fun.getapp("LogNoEncrypt3DES").Equals("yes"))
                        {
                            streamWriter.WriteLine(builder.ToString());//是否3des加密
                        }
                        else
                        {
                            streamWriter.WriteLine(Fun.Encrypt.Encrypt3DES(builder.ToString()));//是否3des加密
                        }
                        builder = null;//清空资源

                        streamWriter.Flush();
                    }
                    finally
                    {
                        if (streamWriter != null)
                        {
                            ((IDisposable)streamWriter).Dispose();
                        }
                    }
                }
            }
            catch (Exception) { }
        }



        public static void WriteError(string str)
        {
            // An empty path sends the message down the Management.RealDirectory branch.
            WriteError(str, "");
        }

        public static void WriteError(string str, string Path)
        {
            try
            {
                string filePath = "";
                bool brunPeizhi = false;
                if (Path.Length > 0)
                {
                    // Path is joined with no separator, so the caller must pass it with a trailing
                    // slash.
                    filePath = Path + ("Log/Error/" + DateTime.Today.ToString("yyyy-MM-dd") + ".txt");
                    if (!File.Exists(filePath))//不存在就创建一个
                    {
                        // The file is created only when its folder already exists; otherwise
                        // brunPeizhi stays false and the message is dropped.
                        if (Dir.IsDir(Dir.ReMoveFileName(filePath)))
                        {
                            File.Create(filePath).Close();
                            brunPeizhi = true;
                        }
                    }
                    else
                    {
                        brunPeizhi = true;
                    }
                }
                else
                {
                    filePath = Management.RealDirectory("Log/Error/" + DateTime.Today.ToString("yyyy-MM-dd") + ".txt");

                    if (!File.Exists(filePath))//不存在就创建一个
                    {
                        if (Dir.IsDir(Dir.ReMoveFileName(filePath)))
                        {
                            File.Create(filePath).Close();
                            brunPeizhi = true;
                        }
                    }
                    else
                    {
                        brunPeizhi = true;
                    }
                }
                // brunPeizhi is true only when the target file exists or was just created.
                if (brunPeizhi)
                {
                    StreamWriter streamWriter = File.AppendText(filePath);
                    try
                    {
                        StringBuilder builder = new StringBuilder();
                        builder.Append(string.Format("发生时间:{0}", DateTime.Now.ToString(System.Globalization.CultureInfo.InvariantCulture)) + "\r\n");

                        try
                        {
                            builder.Append("发生异常页:" + System.Web.HttpUtility.UrlDecode(Fetch.CurrentUrl) + "\r\n");
                            builder.Append("操作IP:" + fun.GetRealIP() + "\r\n");
                        }
                        catch (Exception)
                        {
                        }//隐藏错误

                        builder.Append("输出信息:" + str + "\r\n");
                        builder.Append("__________________________");
                        if (fun.getapp("LogNoEncrypt3DES").Equals("yes"))
                        {
                            streamWriter.WriteLine(str.ToString());//是否3des加密
                        }
                        else
                        {
                            streamWriter.WriteLine(Fun.Encrypt.Encrypt3DES(builder.ToString()));//是否3des加密
                        }
                        builder = null;//清空资源

                        streamWriter.Flush();
                    }
                    finally
                    {
                        if (streamWriter != null)
                        {
                            ((IDisposable)streamWriter).Dispose();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure in this overload is printed to the console instead of being raised.
                System.Console.WriteLine(e);
            }
        }

        /// <summary>
        /// Holds one log file's name, creation time and formatted size, so the files can be sorted
        /// and rendered.
        /// </summary>
        public struct sFileInfo
        {
            public string FileName;
            public DateTime FileCreateTime;
            public string FileSize;
        }

        /// <summary>
        /// 错误日志列表
        /// </summary>
        /// <returns></returns>
        public static string LogErrorList()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            sFileInfo[] arrDirInfo;


            int iFileCount = 0;

            DirectoryInfo objDir = new DirectoryInfo(Fun.Management.RealDirectory("Log/Error/"));//获得文件夹
            try
            {
                FileInfo[] files = objDir.GetFiles("*.txt");//获得文件信息

                iFileCount = files.Length;
                arrDirInfo = new sFileInfo[iFileCount];
                int ik = 0;
                foreach (FileInfo nextFile in files)
                {
                    arrDirInfo[ik].FileName = nextFile.Name;
                    arrDirInfo[ik].FileCreateTime = nextFile.CreationTime;
                    arrDirInfo[ik].FileSize = Base.Fun.fun.ByteSize(nextFile.Length.ToString());
                    ik++;
                }
                //排序
                for (int i = 0; i < iFileCount; i++)
                {
                    for (int j = i + 1; j < iFileCount; j++)
                    {
                        if (System.DateTime.Compare(arrDirInfo[i].FileCreateTime, arrDirInfo[j].FileCreateTime) < 0)
                        {
                            sFileInfo TempD = arrDirInfo[i];
                            arrDirInfo[i] = arrDirInfo[j];
                            arrDirInfo[j] = TempD;
                        }
                    }
                }
                // ik numbers the visible rows from 1, while i gives each row a unique FileLog_ id
                // that the delete callback uses to remove it.
                ik = 0;
                for (int i = 0; i < iFileCount; i++)
                {
                    if (arrDirInfo[i].FileName.Length > 0)
                    {
                        // The label is the name up to its first '.', followed by the size. View
                        // passes the URL-encoded name to LogView. Delete asks for confirmation,
                        // posts FileName to Manager/Log/Del.aspx through AjaxFun and, once that
                        // call finishes, removes the row.
                        sb.Append("<tr id=\"FileLog_" + i.ToString() + "\"><td>" + (ik + 1).ToString() + "</td><td style=\"text-align:left;padding-left:5px;\">" + arrDirInfo[i].FileName.Split(new char[] { '.' })[0] + "&nbsp;&nbsp;[" + arrDirInfo[i].FileSize + "]</td><td><a href=\"#\" onclick=\"LogView('" + System.Web.HttpContext.Current.Server.UrlEncode(arrDirInfo[i].FileName) + "');return false;\" target=\"_blank\">查看</a> | <a href=\"\" onclick=\"Dialog.confirm('警告：您确认要删除所选吗？', function() {AjaxFun('Manager/Log/Del.aspx','FileName=" + arrDirInfo[i].FileName + "',' ',function(){$('#FileLog_" + i.ToString() + "').remove();});});return false;\">删除</a></td></tr>");
                        ik++;
                    }
                }
            }
            catch (Exception e)
            {
                // A missing folder or a failure while rendering is logged through WriteError(e),
                // and the rows built so far are still returned.
                WriteError(e);
            }
            finally
            {
                // The finally block releases the directory reference and forces a full garbage
                // collection on every call.
                objDir = null;
                //调用垃圾回收器，释放对象占有的资源。
                GC.Collect();
            }
            return sb.ToString();
        }
    }
}
