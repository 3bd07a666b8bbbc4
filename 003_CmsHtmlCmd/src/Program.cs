/*
 * Reads a queued job text file, deletes it, saves the text to a .run file tagged with an id, and
 * passes the text and that .run path to CreateArti.Create. The number of *.run files in the
 * RunFile folder, checked against a RunCount setting, decides whether a job may start. After each
 * job the .run file is deleted, and Main calls itself on the first .txt left in RunFile, passing
 * the same id and the finished .run path as a fourth argument.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace CmsHtmlCmd
{
    class Program
    {

        static void Main(string[] args)
        {
            //generate str parameter.
            if (args.Length > 1)
            {
                string DataDirPath = args[0].Trim();
                string str = args[1].Trim();
                string id = "";
                string path = "";

                if (args.Length > 2)
                {
                    id = args[2].Trim();
                    if (args.Length > 3)
                    {
                        path = args[3].Trim();
                    }
                }
                else
                {
                    // With only two arguments the value from getProcessID becomes the id, so run
                    // file names can differ between processes.
                    id = Base.Process.ProcessFun.getProcessID().ToString();
                }

                if (DataDirPath.Length > 0 && str.Length > 0)
                {
                    try
                    {
                        string runFileDir = "RunFile/";

                        // Paths are joined by plain concatenation, so DataDirPath is expected to
                        // end with a separator; the Replace collapses a "\/" join into "\".
                        int count = Base.IO.Dir.ReadDirFileCount((DataDirPath + runFileDir).Replace("\\/", "\\"), "*.run");

                        if (path.Length > 0)
                        {
                            // On a chained call the count drops by one: with RunCount 1 and two
                            // .run files, count becomes 1 and the job still starts.
                            count--;
                        }
                        int RunCount = int.Parse(Base.Fun.fun.IsZero(Base.Fun.fun.getapp("RunCount")));
                        if (RunCount < 1)
                        {
                            RunCount = 1;
                        }

                        // When too many .run files exist, the .txt file is left in place and
                        // nothing else happens.
                        if (count <= RunCount)
                        {
                            //get str and del file.
                            string strstr = Base.IO.File.ReadFile(str);
                            Base.IO.File.DelFileNoDir(str);

                            // For example "a.txt" with id 42 becomes "a_42.run"; every ".txt" in
                            // the path is replaced.
                            str = str.Replace(".txt", "_" + id + ".run");
                            try
                            {
                                if (strstr.Length > 0)
                                {
                                    Base.IO.File.createfile(strstr, str);
                                    Web.UI.Admin.CreateArti.Create(strstr, str, DataDirPath);

                                }
                            }
                            catch (Exception ex)
                            {
                                Base.Error.Error.WriteError(ex, DataDirPath);
                            }
                            finally
                            {
                                Base.IO.File.DelFileNoDir(str);
                                List<string> DirFilePath = Base.IO.Dir.ReadDirFile((DataDirPath + runFileDir).Replace("\\/", "\\"), "*.txt");
                                string FilePath = "";
                                if (DirFilePath.Count > 0)
                                {
                                    FilePath = DirFilePath[0];
                                }
                                DirFilePath.Clear();
                                if (FilePath.Length > 0)
                                {
                                    // Each queued file adds one level of recursion.
                                    Main(new string[] { DataDirPath, DataDirPath + runFileDir + FilePath, id, str });
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Base.Error.Error.WriteError(ex, DataDirPath);
                    }
                    finally
                    {
                        GC.Collect();
                    }
                }
            }
        }
    }
}
