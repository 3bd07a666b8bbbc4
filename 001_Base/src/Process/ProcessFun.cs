/*
 * Starts, finds and ends operating-system processes through System.Diagnostics.Process. Static
 * members end a process by id, return the current process id, list process names, and count
 * processes that match a name and a path fragment. On Unix the count also covers mono-hosted
 * executables, found by reading /proc. Instance members start a program through RunExe, keep the
 * started process in proc, and pass its output lines and its exit to eventHandler with the keys
 * "run", "close" and "error". With distance true the call blocks until the program exits and then
 * disposes it; otherwise it returns right after start.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Base;
using Base.IO;

namespace Base.Process
{
    public class ProcessFun
    {
        /// <summary>
        /// 结束进程
        /// </summary>
        /// <param name="Pid"></param>
        public static void Kill(int Pid)
        {
            // GetProcessById throws when no process has that id; this catch swallows that and any
            // Kill failure, so the method returns silently.
            try
            {
                System.Diagnostics.Process tmp = System.Diagnostics.Process.GetProcessById(@Pid);
                if (tmp != null)
                {
                    // CloseMainWindow returns false when there is no main window or the close
                    // message could not be sent, and only then is the process killed outright.
                    if (!tmp.CloseMainWindow())
                    {
                        tmp.Kill();
                    }
                }
            }
            catch
            {
               //没有查询到进程
            }
        }
        
        /// <summary>
        /// 查询当前进程的ID
        /// </summary>
        /// <returns></returns>
        public static int getProcessID()
        {
            System.Diagnostics.Process current = System.Diagnostics.Process.GetCurrentProcess();
            int PID = 0;
            if (current != null)
            {
                PID = current.Id;
            }
            return PID;
        }
        /// <summary>
        /// 查询已启动的进程数
        /// </summary>
        /// <param name="ProcessName">进程名称</param>
        /// <param name="WorkPath">进程所在路径</param>
        /// <returns></returns>
        public static int getRuningProcess(string ProcessName, string WorkPath)
        {
            List<string> PID = new List<string>();
            // The id list is thrown away, so this overload returns only the count.
            return getRuningProcess(ProcessName, WorkPath, ref PID);
        }
        /// <summary>
        /// 查询已启动的进程数
        /// </summary>
        /// <param name="ProcessName">进程名称</param>
        /// <param name="WorkPath">进程所在路径</param>
        /// <param name="PID">返回一个进程的ID列表</param>
        /// <returns></returns>
        public static int getRuningProcess(string ProcessName, string WorkPath, ref List<string> PID)
        {
            int key = 0;
            // A null WorkPath throws here, outside any try block.
            WorkPath = WorkPath.Replace("/", "\\");
            string PathName = "";
            System.Diagnostics.Process[] myProcesses = System.Diagnostics.Process.GetProcessesByName(ProcessName);
            foreach (System.Diagnostics.Process myProcess in myProcesses)
            {
                PathName = "";
                try
                {
                    // An empty WorkPath leaves PathName as "", and "".IndexOf("") is 0, so every
                    // process with that name counts. If reading MainModule throws, PathName stays
                    // "" and a non-empty WorkPath cannot match.
                    if (!string.IsNullOrEmpty(WorkPath))
                    {
                        PathName = myProcess.MainModule.FileName;
                    }
                }
                catch
                {
                }
                // The name test is exact and case-sensitive, while the path test is a
                // case-insensitive substring test. For example, WorkPath "d:\App" matches
                // "D:\app\svc.exe".
                if (myProcess.ProcessName.Equals(ProcessName) && PathName.IndexOf(WorkPath, StringComparison.CurrentCultureIgnoreCase) != -1)
                {
                    PID.Add(myProcess.Id.ToString());
                    key++;
                }
            }
            // Mono 下 "mono ProcessName.exe" 的进程名为 mono-sgen：按 /proc/PID/cmdline 再找运行 ProcessName.exe 的 mono 进程（路径中重复的分隔符不计）
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                foreach (System.Diagnostics.Process myProcess in System.Diagnostics.Process.GetProcesses())
                {
                    try
                    {
                        // cmdline holds the arguments separated by NUL characters, and cmd[0] is
                        // the launcher.
                        string[] cmd = System.IO.File.ReadAllText("/proc/" + myProcess.Id + "/cmdline").Split('\0');
                        // exe is the first non-empty argument that does not start with "-" and
                        // differs from the launcher. For "mono --debug /opt/app/Svc.exe" this is
                        // "/opt/app/Svc.exe".
                        string exe = Array.Find(cmd, s => s.Length > 0 && !s.StartsWith("-") && s != cmd[0]) ?? "";
                        // Processes already named ProcessName were counted in the first loop and
                        // are excluded here. The executable name must equal ProcessName + ".exe"
                        // exactly. Both paths collapse double backslashes, so "/opt//app/Svc.exe"
                        // becomes "\opt\app\Svc.exe" and contains the WorkPath "/opt/app", which
                        // became "\opt\app" earlier. Unreadable or exited processes are skipped by
                        // the catch.
                        if (!myProcess.ProcessName.Equals(ProcessName) && System.IO.Path.GetFileName(cmd[0]).StartsWith("mono") && System.IO.Path.GetFileName(exe).Equals(ProcessName + ".exe") && exe.Replace("/", "\\").Replace("\\\\", "\\").IndexOf(WorkPath.Replace("\\\\", "\\"), StringComparison.CurrentCultureIgnoreCase) != -1)
                        {
                            PID.Add(myProcess.Id.ToString());
                            key++;
                        }
                    }
                    catch
                    {
                    }
                }
            }
            myProcesses = null;
            return key;
        }
        /// <summary>
        /// 查询已启动的进程数
        /// </summary>
        /// <returns>返回正在运行的程序名称集合</returns>
        public static List<string> getRuningProcess()
        {
            // The result holds one name per running process, so duplicates are kept.
            System.Diagnostics.Process[] myProcesses = System.Diagnostics.Process.GetProcesses();
            List<string> PID = new List<string>();
            foreach (System.Diagnostics.Process myProcess in myProcesses)
            {
                PID.Add(myProcess.ProcessName);
            }
            myProcesses = null;
            return PID;
        }

        /// <summary>
        /// key is "run" for an output line, "close" on exit and "error" when starting fails.
        /// </summary>
        public delegate void ReturnEventHandler(string key, string message);
        public event ReturnEventHandler eventHandler;
        /// <summary>
        /// Message is never cleared, so text from earlier RunExe calls on the same instance stays
        /// in it.
        /// </summary>
        public string Message="";//执行过程的消息；
        private System.Diagnostics.Process proc;

        /// <summary>
        /// 运行exe程序
        /// </summary>
        /// <param name="FilePath">程序路径</param>
        /// <param name="FileAction">执行参数</param>
        public void RunExe(string FilePath, string FileAction)
        {
            // With distance false, the call returns as soon as the process has started.
            RunExe(FilePath, FileAction, false);
        }
        /// <summary>
        /// 获取程序线程，可以用于控制程序进程ID
        /// </summary>
        /// <returns>程序线程</returns>
        public int getProId()
        {
            // Returns 0 until RunExe has been called.
            if (proc != null)
            {
                return proc.Id;
            }
            return 0;
        }
        /// <summary>
        /// 运行exe程序
        /// </summary>
        /// <param name="FilePath">程序路径</param>
        /// <param name="FileAction">执行参数</param>
        /// <param name="distance">等待程序运行后在执行代码</param>
        public string RunExe(string FilePath, string FileAction,bool distance)
        {
            // Mono 下由 mono 运行 .exe（仍在程序所在目录中运行）；参数中 "\" 后的引号会被当作转义，路径改用 "/"
            string WorkingDirectory = System.IO.Path.GetDirectoryName(Dir.ReMoveFileName(FilePath));
            // Here a .exe target is launched as "mono" with its quoted path put before the
            // arguments. Every backslash in the combined string becomes "/", including those in
            // the caller's own arguments. For example, "/opt/app/Svc.exe" with "-p 1" gives
            // Arguments "\"/opt/app/Svc.exe\" -p 1". WorkingDirectory was already taken from the
            // path before this change.
            if (Environment.OSVersion.Platform == PlatformID.Unix && FilePath.EndsWith(".exe", StringComparison.OrdinalIgnoreCase))
            {
                FileAction = ("\"" + FilePath + "\" " + FileAction).Replace('\\', '/');
                FilePath = "mono";
            }
            proc = new System.Diagnostics.Process(); 
           
            if (distance)
            {
                try
                {
                   
                    System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo();
                    psi.WorkingDirectory = WorkingDirectory;
                    psi.FileName = FilePath;
                    psi.ErrorDialog = true;
                    psi.Arguments = FileAction;
                    // UseShellExecute must be false for standard output and standard error to be
                    // redirected.
                    psi.UseShellExecute = false;
                    psi.RedirectStandardInput = false;
                    psi.CreateNoWindow = true;
                    psi.WindowStyle = ProcessWindowStyle.Hidden;
                    psi.RedirectStandardError = true;
                    psi.RedirectStandardOutput = true;

                    proc = new System.Diagnostics.Process();
                    proc.StartInfo = psi;
                    proc.EnableRaisingEvents = true;
                    proc.OutputDataReceived += p_OutputDataReceived;
                    proc.ErrorDataReceived += p_ErrorDataReceived;
                    proc.Exited += new EventHandler(myprocess_Exited);
                    proc.Start();
                    // Asynchronous reading can only begin after Start; it raises the DataReceived
                    // handlers.
                    proc.BeginErrorReadLine();
                    proc.BeginOutputReadLine();
                    // WaitForExit without a timeout also waits for the redirected streams to reach
                    // their end, so Message holds every stderr line by the time the method
                    // returns.
                    proc.WaitForExit();

                }
                catch (Exception ex)
                {
                    try
                    {
                        // Kill throws if the process never started or has already exited, so the
                        // inner catch ignores that.
                        proc.Kill();
                    }
                    catch (Exception)
                    {
                    }
                    Message = ex.Message;
                    if (eventHandler != null)
                    {
                        eventHandler("error", ex.Message);
                    }
                }
                finally
                {
                    // The process is closed and disposed, but proc still refers to the disposed
                    // object.
                    proc.Close();
                    proc.Dispose();
                    GC.Collect();
                }
            }
            else
            {
                // This branch does not wait: only start failures, plus any earlier text, are in
                // Message when the method returns.
                try
                {
                    System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo();
                    psi.WorkingDirectory = WorkingDirectory;
                    psi.FileName = FilePath;
                    psi.ErrorDialog = true;
                    psi.Arguments =FileAction;
                    psi.UseShellExecute = false;
                    psi.RedirectStandardInput = false;
                    psi.CreateNoWindow = true;
                    psi.RedirectStandardError = true; 
                    psi.RedirectStandardOutput = true;
                    proc.StartInfo = psi;
                    proc.EnableRaisingEvents = true;
                    proc.OutputDataReceived += p_OutputDataReceived;
                    proc.ErrorDataReceived += p_ErrorDataReceived;
                    proc.Exited += new EventHandler(myprocess_Exited);
                    proc.Start();
                }
                catch (Exception ex)
                {
                    Message = ex.Message;
                    if (eventHandler != null)
                    {
                        eventHandler("error", ex.Message);
                    }
                }
                finally
                {
                    GC.Collect();
                }
            }
            return Message;
        }
        /// <summary>
        /// Raised because EnableRaisingEvents is true.
        /// </summary>
        private void myprocess_Exited(object sender, EventArgs e)
        {
            if (eventHandler != null)
            {
                eventHandler("close", "");
            }
        }

        private void p_ErrorDataReceived(object sender, DataReceivedEventArgs e)
        {
            // A null Data marks the end of the stream, and empty lines are skipped as well.
            if (!string.IsNullOrEmpty(e.Data))
            {
                if (eventHandler != null)
                {
                    eventHandler("run", e.Data);
                }
                // Only stderr lines are added to Message, each ending in "\r\n".
                Message += e.Data+"\r\n";
            }
        }

        private void p_OutputDataReceived(object sender, DataReceivedEventArgs e)
        {
            // Stdout lines are passed on to eventHandler but are not kept in Message.
            if (!string.IsNullOrEmpty(e.Data))
            {
                if (eventHandler != null)
                {
                    eventHandler("run", e.Data);
                }
            }
        }
    }
}
