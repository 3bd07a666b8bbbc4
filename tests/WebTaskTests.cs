/*
 * Three xUnit tests drive the Web.Task scheduler against the shared database and throwaway folders
 * under the temp path: one invokes its Main on a background thread and talks to it over the pipe,
 * one launches the copied exe twice under mono and inspects the process list, and one calls
 * TaskLoad in the test process. Every site folder ends in "/" because paths below are built by
 * plain string concatenation. Each test's finally block removes the task rows, log rows, files and
 * folder it created, so a failed assertion still leaves the database as it found it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Web;
using Xunit;

namespace Tests
{
    // Web.Task started through its own Main loads the waiting tasks and listens on the named pipe
    // SYCMSwebtask; a run message sent the way the admin's task pages send it reschedules a
    // log-cleanup task (type 4), which then deletes the operation logs older than its "del" days.
    public class WebTaskTests
    {
        /// <summary>
        /// Inserts an operation-log row dated addTime and writes a text file named by the new ID
        /// under site/Log/Operating, so the cleanup task has both a row and a file to delete or
        /// keep.
        /// </summary>
        static string Log(Base.Conn.Database db, string site, DateTime addTime)
        {
            string id = db.GetNewID("INSERT INTO [Manager_Log] ([Name],[AddTime],[TypeID]) VALUES (@Name,@AddTime,0)",
                db.CreateParameter("@Name", "webtask test", DbType.String),
                db.CreateParameter("@AddTime", addTime, DbType.DateTime)).ToString();
            // The ID names the file and is later passed as an Int32 parameter, so it must be a
            // positive integer.
            Assert.Matches("^[1-9][0-9]*$", id);
            File.WriteAllText(site + "Log/Operating/" + id + ".txt", "log " + id);
            return id;
        }

        static int Count(Base.Conn.Database db, string sql, params System.Data.Common.DbParameter[] ps)
        {
            // Reads the first column of the first row, so it expects a scalar query such as SELECT
            // COUNT(*); a result with no rows would throw here.
            return Convert.ToInt32(db.GetData(sql, ps).Rows[0][0]);
        }

        [Fact]
        public void RunMessageRunsLogCleanupTaskAndLogsIt()
        {
            string site = Path.Combine(Path.GetTempPath(), "webtask_" + Guid.NewGuid().ToString("N").Substring(0, 8)) + "/";
            Directory.CreateDirectory(site + "Log/Operating");
            Base.Conn.Database db = new Base.Conn.Database();
            Web.BLL.Admin.System.AutoTask bll = new Web.BLL.Admin.System.AutoTask();
            string taskId = "";
            try
            {
                // Thirty days and one day old straddle the task's del of 7 days: the first log
                // must go with its file, the second must stay.
                string oldLog = Log(db, site, DateTime.Now.AddDays(-30));
                string newLog = Log(db, site, DateTime.Now.AddDays(-1));

                // Every day at the next whole minute; it waits until tomorrow, so loading it runs
                // nothing.
                // The task's slot is the next minute: it must not pass before the run message is sent.
                while (DateTime.Now.Second > 40) Thread.Sleep(1000);
                // The wait above leaves at least 20 seconds before the slot, e.g. at 10:15:35 the
                // slot is "10:16".
                string slot = DateTime.Now.AddMinutes(1).ToString("HH:mm");
                Web.Model.Admin.System.AutoTask at = new Web.Model.Admin.System.AutoTask();
                at.Type = "4";
                at.ClassID = "0";
                at.Content = "<velbevio><del>7</del></velbevio>";
                // The schedule is stored URL-encoded: every weekday (1 to 7) at the fixed time in
                // minutecontent.
                at.AutoTime = HttpUtility.UrlEncode("<velbevio name=\"week\" daycontent=\"1234567\" minute=\"time\" minutecontent=\"" + slot + "\" />");
                taskId = bll.Insert(at);
                Assert.Matches("^[1-9][0-9]*$", taskId);
                // Run 0 with a run time a day ahead makes the loaded task wait, so the first check
                // after startup finds no log row for it.
                bll.SetRun(taskId, 0, DateTime.Now.AddDays(1).ToString("yyyy-MM-dd HH:mm:ss"));

                // Main returns once it has started listening when there is no console to wait on.
                MethodInfo main = Assembly.Load("Web.Task").GetType("Web.Task.Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
                // Main runs on a background thread so the test thread goes on and the thread
                // cannot keep the test process alive; the site folder is its only argument.
                Thread program = new Thread(() => main.Invoke(null, new object[] { new string[] { site } }));
                program.IsBackground = true;
                program.Start();
                // Three seconds for Main to load the tasks and open the pipe; the check below
                // depends on this delay.
                Thread.Sleep(3000);
                Assert.Equal(0, Count(db, "SELECT COUNT(*) FROM [System_AutoTak_Log] WHERE [AtId]=@Id", db.CreateParameter("@Id", taskId, DbType.Int32)));

                // Only the run message should make the task run now, since its stored run time is
                // a day away.
                VelbeVio.Task.WebTask.sendMessage(new VelbeVio.Task.TaskMessage(VelbeVio.Task.TaskMessageType.run, taskId));

                DataTable logs = null;
                // Polls once a second for up to 150 seconds; a log row whose Type is still "0" is
                // not taken as finished.
                for (DateTime end = DateTime.Now.AddSeconds(150); DateTime.Now < end; Thread.Sleep(1000))
                {
                    logs = db.GetData("SELECT [Type] FROM [System_AutoTak_Log] WHERE [AtId]=@Id", db.CreateParameter("@Id", taskId, DbType.Int32));
                    if (logs.Rows.Count > 0 && logs.Rows[0]["Type"].ToString() != "0") break;
                }
                // If the loop timed out with no row, the test fails here.
                Assert.Single(logs.Rows);
                Assert.Equal("1", logs.Rows[0]["Type"].ToString());

                Assert.Equal(0, Count(db, "SELECT COUNT(*) FROM [Manager_Log] WHERE [LogID]=@Id", db.CreateParameter("@Id", oldLog, DbType.Int32)));
                Assert.False(File.Exists(site + "Log/Operating/" + oldLog + ".txt"));
                Assert.Equal(1, Count(db, "SELECT COUNT(*) FROM [Manager_Log] WHERE [LogID]=@Id", db.CreateParameter("@Id", newLog, DbType.Int32)));
                Assert.True(File.Exists(site + "Log/Operating/" + newLog + ".txt"));

                // After the run the task waits for its next time again.
                Web.Model.Admin.System.AutoTask after = bll.Read(taskId);
                Assert.Equal("0", after.Run);
                Assert.True(DateTime.Parse(after.RunTime) > DateTime.Now);
            }
            finally
            {
                if (taskId.Length > 0)
                {
                    // The del message makes the running Web.Task drop the task before its row is
                    // removed; the one-second sleep gives the pipe time to deliver it.
                    VelbeVio.Task.WebTask.sendMessage(new VelbeVio.Task.TaskMessage(VelbeVio.Task.TaskMessageType.del, taskId));
                    Thread.Sleep(1000);
                    bll.Delete(taskId);
                    db.RunSql("DELETE FROM [System_AutoTak_Log] WHERE [AtId]=@Id", db.CreateParameter("@Id", taskId, DbType.Int32));
                }
                // Log rows are removed by their shared name, not by ID, so rows left by an earlier
                // failed run go as well.
                db.RunSql("DELETE FROM [Manager_Log] WHERE [Name]=@Name", db.CreateParameter("@Name", "webtask test", DbType.String));
                db.Dispose();
                Directory.Delete(site, true);
            }
        }

        // Under Mono "mono Web.Task.exe" is named after mono: the copy is found by its command line
        // under the folder given (and not under another), and a second copy refuses to start.
        [Fact]
        public void MonoCopyIsCountedAndASecondCopyRefused()
        {
            // here is the test's own folder, holding Web.Task.exe; bin is a fresh folder, so a
            // match under bin can only be the copy started below.
            string here = AppDomain.CurrentDomain.BaseDirectory, bin = Path.Combine(Path.GetTempPath(), "webtask_" + Guid.NewGuid().ToString("N").Substring(0, 8)) + "/";
            Directory.CreateDirectory(bin);
            File.Copy(Path.Combine(here, "Web.Task.exe"), bin + "Web.Task.exe");
            // The test's configuration file becomes Web.Task.exe.config, giving the copy the same
            // settings as the tests.
            File.Copy(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile, bin + "Web.Task.exe.config");
            Func<Process> start = () =>
            {
                // bin is passed both as the exe's path and as its argument; MONO_PATH points at
                // here so mono finds the assemblies that were not copied.
                ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + bin + "Web.Task.exe\" \"" + bin + "\"") { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, WorkingDirectory = bin };
                psi.EnvironmentVariables["MONO_PATH"] = here;
                return Process.Start(psi);
            };
            Process first = start();
            try
            {
                List<string> pid = new List<string>();
                // Polls every 500 ms for up to 30 seconds until a copy running from bin is
                // counted; pid receives the IDs found.
                for (DateTime end = DateTime.Now.AddSeconds(30); Base.Process.ProcessFun.getRuningProcess("Web.Task", bin, ref pid) == 0 && DateTime.Now < end; Thread.Sleep(500)) ;
                Assert.Equal(new List<string> { first.Id.ToString() }, pid);
                // The same program name under here counts zero, so the copy is told apart by the
                // folder in its command line.
                Assert.Equal(0, Base.Process.ProcessFun.getRuningProcess("Web.Task", here));

                Process second = start();
                // The second copy must end by itself within 30 seconds with exit code 0 while the
                // first keeps running.
                Assert.True(second.WaitForExit(30000));
                Assert.Equal(0, second.ExitCode);
                Assert.False(first.HasExited);
            }
            finally
            {
                // The first copy is killed and waited for, so the folder is deleted only after the
                // process is gone.
                first.Kill();
                first.WaitForExit();
                Directory.Delete(bin, true);
            }
        }

        // Task 99 run by Web.Task deletes the expired temporary uploads under the site it was given,
        // not under the program's own folder, and keeps the fresh ones.
        [Fact]
        public void TemporaryUploadCleanupDeletesUnderTheSite()
        {
            string site = Path.Combine(Path.GetTempPath(), "webtask_" + Guid.NewGuid().ToString("N").Substring(0, 8)) + "/";
            string old = "/UpLoadFile/" + TestNames.Unique("old_") + ".jpg", fresh = "/UpLoadFile/" + TestNames.Unique("new_") + ".jpg";
            Directory.CreateDirectory(site + "UpLoadFile");
            File.WriteAllText(site + old, "old");
            File.WriteAllText(site + fresh, "new");
            Web.BLL.Admin.Arti_Related_File files = new Web.BLL.Admin.Arti_Related_File();
            // The old upload expired ten minutes ago and the fresh one expires an hour from now;
            // only the old one may be deleted.
            string oldID = files.Insert(old, 1, DateTime.Now.AddMinutes(-10)), freshID = files.Insert(fresh, 1, DateTime.Now.AddHours(1));
            Web.BLL.Admin.System.AutoTask bll = new Web.BLL.Admin.System.AutoTask();
            Web.Model.Admin.System.AutoTask at = new Web.Model.Admin.System.AutoTask();
            at.Type = "99";
            at.ClassID = "0";
            at.Content = "";
            at.AutoTime = HttpUtility.UrlEncode("<velbevio name=\"week\" daycontent=\"1234567\" minute=\"time\" minutecontent=\"03:00\" />");
            // A plug-in task loaded first whose assembly is missing is dropped without stopping the load.
            Web.Model.Admin.System.AutoTask plugin = new Web.Model.Admin.System.AutoTask();
            plugin.Type = "100";
            plugin.ClassID = "0";
            // Content names an assembly and a type separated by a colon; neither exists, which is
            // what the load must survive.
            plugin.Content = "Missing.Plugin.dll:Missing.Plugin.Task";
            plugin.AutoTime = at.AutoTime;
            // The plug-in is inserted before the type-99 task so it is loaded first.
            string pluginId = bll.Insert(plugin);
            string taskId = bll.Insert(at);
            VelbeVio.Task.Task task = new VelbeVio.Task.Task();
            Base.Conn.Database db = new Base.Conn.Database();
            try
            {
                // Without a run time the task runs as soon as it is loaded.
                task.TaskLoad(site);
                DataTable logs = null;
                // Polls every 500 ms for up to 60 seconds; a log Type of "0" is not taken as
                // finished.
                for (DateTime end = DateTime.Now.AddSeconds(60); DateTime.Now < end; Thread.Sleep(500))
                {
                    logs = db.GetData("SELECT [Type] FROM [System_AutoTak_Log] WHERE [AtId]=@Id", db.CreateParameter("@Id", taskId, DbType.Int32));
                    if (logs.Rows.Count > 0 && logs.Rows[0]["Type"].ToString() != "0") break;
                }
                // With no log row after the timeout, Rows[0] throws and the test fails.
                Assert.Equal("1", logs.Rows[0]["Type"].ToString());
                Assert.False(File.Exists(site + old));
                Assert.True(File.Exists(site + fresh));
            }
            finally
            {
                // delete drops the task from the in-process scheduler before its row is removed;
                // the plug-in row is only deleted.
                task.delete(taskId);
                bll.Delete(taskId);
                bll.Delete(pluginId);
                db.RunSql("DELETE FROM [System_AutoTak_Log] WHERE [AtId]=@Id", db.CreateParameter("@Id", taskId, DbType.Int32));
                db.Dispose();
                // Del takes the IDs joined by a comma.
                files.Del(oldID + "," + freshID);
                Directory.Delete(site, true);
            }
        }
    }
}
