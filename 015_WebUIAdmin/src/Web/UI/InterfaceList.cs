/*
 * Lists the classes in the application's assembly folder that implement an interface given by its
 * full name. It loads each .dll and .exe there and returns "file:type" strings in file-name order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Web.UI
{
    /// <summary>
    /// 查找程序目录(bin)中实现指定接口的类
    /// </summary>
    public class InterfaceList
    {
        /// <summary>
        /// 读取实现接口的类，每项为 "程序集文件名:类全名"
        /// </summary>
        /// <param name="InterfaceName">接口全名，如 Web.Interface.Task</param>
        public static List<string> readList(string InterfaceName)
        {
            List<string> list = new List<string>();
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            if (!string.IsNullOrEmpty(AppDomain.CurrentDomain.RelativeSearchPath))
            {
                // In a web application this adds the private bin folder to the base directory.
                dir = Path.Combine(dir, AppDomain.CurrentDomain.RelativeSearchPath);
            }
            if (!Directory.Exists(dir))
            {
                return list;
            }
            List<string> files = new List<string>(Directory.GetFiles(dir, "*.dll"));
            files.AddRange(Directory.GetFiles(dir, "*.exe"));
            // Sorting without regard to case gives a stable order across runs.
            files.Sort(StringComparer.OrdinalIgnoreCase);
            foreach (string file in files)
            {
                Type[] types;
                try
                {
                    types = Assembly.LoadFrom(file).GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    // When only some types load, the exception still carries the ones that did;
                    // the failed entries are null, which the check below skips.
                    types = e.Types;
                }
                catch (Exception)
                {
                    // A file that can't be loaded as an assembly is skipped.
                    continue;
                }
                foreach (Type t in types)
                {
                    if (t == null || !t.IsClass || t.IsAbstract)
                    {
                        continue;
                    }
                    try
                    {
                        foreach (Type i in t.GetInterfaces())
                        {
                            // Matches by full name rather than by Type, so an interface loaded
                            // from another copy of its assembly still counts.
                            if (i.FullName == InterfaceName)
                            {
                                list.Add(Path.GetFileName(file) + ":" + t.FullName);
                                // Stops after the first match so each class is listed once.
                                break;
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            return list;
        }
    }
}
