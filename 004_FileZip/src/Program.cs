/*
 * Command-line entry point that picks its job by argument count: exactly two arguments unzip an
 * archive, and three or more compress files into one, both through Base.IO.ZipClass.
 */
using System;
using System.Collections.Generic;

namespace FileZip
{
    class Program
    {

        //参数分两种，一种是2个参数，用于解压缩，第一个是解压目标文件夹，第二个是需要解压缩的zip压缩包，
        //另一种是3个以上的参数，用于压缩文件，第一个是源文件地址，第二是生成文件地址，第三个及以上是源文件相对于第一个参数文件夹的路径

        //第一个参数无论是对于解压，还是压缩都可以指定文件夹，这样可以在多文件压缩时减少参数长度，避免路径太长报错问题。

        static void Main(string[] args)
        {

            if (args.Length == 2)
            {
                string filesRootPath = args[0].Trim();

                string zipPath = args[1].Trim();

                if (zipPath.Length > 0 && filesRootPath.Length > 0)
                {
                    // Unzipping runs only when the archive exists; otherwise the program ends
                    // without any message.
                    if (Base.IO.File.isexist(zipPath))
                    {
                        Base.IO.ZipClass zipClass = new Base.IO.ZipClass();
                        zipClass.UnZipFile(zipPath, filesRootPath, "", true);
                    }
                }

            }
            else if (args.Length > 2)
            {

                string filesRootPath = args[0].Trim();

                // Paths are joined by plain concatenation with no separator added, so the root
                // should end with one, e.g. "C:\data\" + "out.zip" gives "C:\data\out.zip".
                string zipPath = filesRootPath + args[1].Trim();

                if (filesRootPath.Length > 0 && zipPath.Length > 0)
                {
                    List<string> fileList = new List<string>();
                    for (int i = 2; i < args.Length; i++)
                    {
                        // Unlike the first two arguments, the relative paths are appended
                        // untrimmed.
                        fileList.Add(filesRootPath + args[i]);
                    }

                    try
                    {
                        Base.IO.ZipClass zipClass = new Base.IO.ZipClass();
                        zipClass.Compress(fileList, zipPath);

                        return;

                    }
                    catch (Exception ex)
                    {
                        // Compression errors are written to the console and swallowed.
                        System.Console.WriteLine(ex);
                        System.Console.WriteLine(ex.Source);
                        System.Console.WriteLine(ex.TargetSite);
                    }

                    finally
                    {
                        // Runs after success too, since finally executes even after the return.
                        GC.Collect();
                    }

                }

            }

        }
    }
}
