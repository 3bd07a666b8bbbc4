/*
 * Keeps one System.Threading.Timer per scheduled task record, keyed by task ID, and does the
 * task's work each time that timer fires. TaskLoad must be called first, because it stores the
 * base path that every later call uses and registers each record that ReadRun returns. The public
 * delete, run, stop, add and modi methods change the dictionary or re-time a timer while holding
 * taskLock. Doing runs on timer threads: it picks the work by the record's Type, writes a log row,
 * clears the run flag and re-arms its own timer. Type 100 runs a plugin class that was loaded from
 * an assembly when the task was added.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Web.Model.Admin.System;
using Base.Fun;
using Base.Time;
using Base.Xml;
using Base.Error;
using System.Reflection;
using Web.Interface;
using Web.BLL.Admin.System;
using Web.Model;



namespace VelbeVio.Task
{
    public class Task
    {
        #region 调度器
        /// <summary>
        /// Maps a task ID to its record, plugin and timer; every read or write happens under
        /// taskLock, because timer callbacks reach it from thread-pool threads.
        /// </summary>
        private Dictionary<String, TaskGather> taskDic = new Dictionary<string, TaskGather>();
        private readonly Object taskLock = new Object();
        /// <summary>
        /// Base directory from TaskLoad, passed to every helper; Doing joins it directly with
        /// "Log/Error/", so it needs a trailing separator.
        /// </summary>
        private String path = "";
        /// <summary>  
        /// 调度器  
        /// </summary>  
        /// <param name="path">地址</param>  
        public void TaskLoad(String path)
        {
            this.path = path;
            AppDomain.CurrentDomain.ReflectionOnlyAssemblyResolve +=
            new ResolveEventHandler(CurrentDomain_ReflectionOnlyAssemblyResolve);
            Web.BLL.Admin.System.AutoTask atask = new Web.BLL.Admin.System.AutoTask();
            List<Web.Model.Admin.System.AutoTask> atList = atask.ReadRun();//获取等待运行的队列

            // A repeated ID in this list makes Dictionary.Add in addTask throw, and the records
            // after it are not loaded.
            foreach (Web.Model.Admin.System.AutoTask at in atList)
            {
                addTask(at);
            }
        }
        

        //添加计划任务
        private void addTask(Web.Model.Admin.System.AutoTask at)
        {
            // Builds a TaskGather for the record and starts its timer. A type 100 record is
            // registered only when its plugin loads and implements Web.Interface.Task; records of
            // any other type are always registered.
            TimerCallback tcb = new TimerCallback(Doing);
            TimeSpan startTime = TimeSpan.FromSeconds(0);
            TimeSpan seTime;

            Boolean isadd = true;
            isadd = false;
            #region 判断是否是自定义插件
            TaskGather taskGather = new TaskGather();
            taskGather.at = at;
            if (at.Type == "100")
            {
                // Content before the first '{' is split on ':' into assembly path and type name,
                // so "lib/P.dll:Ns.Cls{...}" gives ["lib/P.dll", "Ns.Cls"].
                String[] msg = at.Content.Split('{')[0].Split(':');
                #region 加载插件
                try
                {
                // The split must give exactly two parts, so a value with a second colon, such as a
                // drive-letter path, is not loaded.
                if (msg.Length == 2)
                {
                    Assembly ab = Assembly.LoadFrom(msg[0]);
                    Type t = ab.GetType(msg[1]);
                    if (t != null)
                    {
                        object o = Activator.CreateInstance(t);
                        if (o != null)
                        {
                            Web.Interface.Task task = o as Web.Interface.Task;
                            if (task != null)
                            {
                                taskGather.tif = task;
                                isadd = true;
                            }
                        }
                    }
                }
                }
                catch (Exception e)
                {
                    // A load or construction error is logged and leaves isadd false, so the task
                    // is not scheduled and the caller is not told.
                    Error.WriteError(e, path);
                }
                #endregion
            }
            else
            {
                isadd = true;
                taskGather.tif = null;
            }
            #endregion

            if (isadd)
            {
                #region 如果没有提供执行时间按10秒默认
                // The difference of the two converted times is used as seconds: a difference of 25
                // gives a 25 s period, while 3 or a negative value is raised to 10.
                if (fun.IsDate(at.RunTime))
                {
                    int TotalSeconds = Time.ConvertDateTimeInt(DateTime.Parse(at.RunTime)) - Time.ConvertDateTimeInt(DateTime.Now);
                    TotalSeconds = TotalSeconds < 10 ? 10 : TotalSeconds;
                    Console.WriteLine(TotalSeconds);
                    seTime = TimeSpan.FromSeconds(TotalSeconds);
                }
                else
                {

                    seTime = TimeSpan.FromSeconds(10);

                }
                #endregion

                // A due time of 0 makes the first Doing call happen at once; seTime is only the
                // repeat period, and Doing resets it after each run.
                taskGather.myTimer = new Timer(tcb, at.ID, startTime, seTime);

                // add calls this while already holding taskLock; Monitor locks are re-entrant, so
                // this does not deadlock. Add throws if the ID is already present.
                lock (taskLock) taskDic.Add(at.ID, taskGather);
            }
        }



        //删除一个任务
        public void delete(String id)
        {
            lock (taskLock)
            if (taskDic.ContainsKey(id))
            {
                // Disposing stops future callbacks; a Doing call already running finds the entry
                // gone and does not re-arm this timer.
                taskDic[id].myTimer.Dispose();
                taskDic.Remove(id);

            }
        }

        //立刻运行一个任务
        public void run(String id)
        {
            lock (taskLock)
            if (taskDic.ContainsKey(id))
            {
                Web.BLL.Admin.System.AutoTask atask = new Web.BLL.Admin.System.AutoTask();
                // Re-reads the record from storage, so edits made since loading take effect.
                Web.Model.Admin.System.AutoTask at = atask.Read(id);

                // Stores the next run time from SetNextTime before re-timing, so the timer period
                // below is based on that new time.
                at.RunTime = Web.UI.Admin.System.AutoTask.SetNextTime(at, path);
                taskDic[id].at= at;

                #region 如果没有提供执行时间按10秒默认
                // If the new RunTime is not a date, the timer is left as it was, so a stopped task
                // stays stopped.
                if (fun.IsDate(at.RunTime))
                {
                    TimeSpan startTime = TimeSpan.FromSeconds(0);
                    TimeSpan seTime;
                    int TotalSeconds = Time.ConvertDateTimeInt(DateTime.Parse(at.RunTime)) - Time.ConvertDateTimeInt(DateTime.Now);
                    TotalSeconds = TotalSeconds < 10 ? 10 : TotalSeconds;
                    seTime = TimeSpan.FromSeconds(TotalSeconds);

                    // A due time of 0 makes Doing fire right away, which is what makes this an
                    // immediate run.
                    taskDic[id].myTimer.Change(startTime, seTime);
                }
                #endregion

            }
        }

        //停止一个任务
        public void stop(String id)
        {

            lock (taskLock)
            if (taskDic.ContainsKey(id))
            {
                // An infinite due time disables the timer but keeps it, so run or modi can restart
                // it with Change.
                taskDic[id].myTimer.Change(System.Threading.Timeout.Infinite, 0);
            }
        }

        //添加一个任务
        public void add(String id)
        {
            lock (taskLock)
            if (!taskDic.ContainsKey(id))
            {
                Web.BLL.Admin.System.AutoTask atask = new Web.BLL.Admin.System.AutoTask();
                Web.Model.Admin.System.AutoTask at = atask.Read(id);
                // Runs inside this lock; addTask locks taskLock again, which works because the
                // lock is re-entrant.
                addTask(at);
            }
        }
        //修改一个任务
        public void modi(String id)
        {
            lock (taskLock)
            if (taskDic.ContainsKey(id))
            {
                Web.BLL.Admin.System.AutoTask atask = new Web.BLL.Admin.System.AutoTask();
                // Replaces the stored record with the copy from storage but, unlike run, keeps its
                // RunTime as read.
                taskDic[id].at = atask.Read(id);

                #region 如果没有提供执行时间按10秒默认
                if (fun.IsDate(taskDic[id].at.RunTime))
                {
                    TimeSpan startTime = TimeSpan.FromSeconds(0);
                    TimeSpan seTime;
                    int TotalSeconds = Time.ConvertDateTimeInt(DateTime.Parse(taskDic[id].at.RunTime)) - Time.ConvertDateTimeInt(DateTime.Now);
                    TotalSeconds = TotalSeconds < 10 ? 10 : TotalSeconds;
                    seTime = TimeSpan.FromSeconds(TotalSeconds);

                    taskDic[id].myTimer.Change(startTime, seTime);
                }
                #endregion

            }
        }

        //安装插件
        static Assembly CurrentDomain_ReflectionOnlyAssemblyResolve(Object sender, ResolveEventArgs args)
        {
            // Resolves an assembly needed during reflection-only loading by loading it
            // reflection-only by its full name.
            return Assembly.ReflectionOnlyLoad(args.Name);
        }
        #endregion


        #region 执行计划任务业务逻辑
        //执行计划任务
        private void Doing(Object nObject)
        {
            // Starts as success with an empty message, so a case that does not set it, including a
            // Type that matches no case, is logged as successful.
            Web.Model.Task result = new Web.Model.Task();
            result.isOk = true;
            result.message ="";
            if (nObject != null)
            {
                String key = nObject.ToString();
                TaskGather taskdi;
                bool found;
                // Only the lookup is locked; the work below runs outside taskLock, so other tasks
                // and the public methods are not blocked.
                lock (taskLock) found = taskDic.TryGetValue(key, out taskdi);
                if (found)
                {
                    Console.WriteLine(key + "[start]==>" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff"));
                    // The timer fires often; AutoTask.isRun decides whether the task is due, and
                    // when it says no, nothing is logged and the timer keeps its current period.
                    if (Web.UI.Admin.System.AutoTask.isRun(taskdi.at,path))
                    {
                        #region 日志
                        Web.Model.Admin.System.AutoTak_Log atlog = new Web.Model.Admin.System.AutoTak_Log();
                        atlog.AddTime = DateTime.Now;
                        atlog.AtId = taskdi.at.ID;
                        atlog.Content = "";
                        atlog.Type = "0";
                        Web.BLL.Admin.System.AutoTak_Log bll = new Web.BLL.Admin.System.AutoTak_Log();
                        // The insert returns the log row's ID, which the finally block needs to
                        // update the row's Type from "0" to "1" or "2".
                        atlog.Id = bll.insert(atlog);
                        #endregion
                        try
                        {
                            switch (taskdi.at.Type)
                            {

                                case "0":
                                    Web.UI.Admin.System.DataBase.AutoTaskBak(taskdi.at.Content, path); ;
                                    break;
                                case "1":
                                    Web.UI.Admin.NoTable.WebFile.WebBak(taskdi.at.Content, path);
                                    break;
                                case "2":
                                    // The site's IsConsole setting chooses between the console
                                    // generator and CreateArti.Create; both receive the same query
                                    // string.
                                    if (new Web.UI.Admin.System.SiteInfo().GetInfo().IsConsole.Equals("1"))
                                    {
                                        Web.UI.Admin.Arti.CreateConSole("0", "action=class&classid=" + taskdi.at.ClassID, path);
                                    }
                                    else
                                    {
                                        Web.UI.Admin.CreateArti.Create("action=class&classid=" + taskdi.at.ClassID, "", path);
                                    }
                                    break;
                                case "3":
                                    if (new Web.UI.Admin.System.SiteInfo().GetInfo().IsConsole.Equals("1"))
                                    {
                                        // ClassID fills both classid and specialid.
                                        Web.UI.Admin.Arti.CreateConSole("0", "action=special&classid=" + taskdi.at.ClassID + "&specialid=" + taskdi.at.ClassID, path);
                                    }
                                    else
                                    {
                                        Web.UI.Admin.CreateArti.Create("action=special&classid=" + taskdi.at.ClassID + "&specialid=" + taskdi.at.ClassID, "", path);
                                    }
                                    break;
                                case "4":
                                    if (taskdi.at.Content.Length > 0)
                                    {
                                        // Content is parsed as XML, and only its "del" value is
                                        // used.
                                        XmlHelper xh = new XmlHelper("", taskdi.at.Content);
                                        String del = xh.GetValue("del");
                                        xh.Dispose();
                                        // DelLog is called only when del passes pnumeric, so
                                        // int.Parse gets a numeric string.
                                        if (fun.pnumeric(del)) Base.Log.Log.DelLog(int.Parse(del), path);
                                    }
                                    break;
                                case "5":
                                    if (taskdi.at.Content.Length > 0)
                                    {
                                        XmlHelper xh = new XmlHelper("", taskdi.at.Content);
                                        String del = xh.GetValue("del");
                                        xh.Dispose();
                                        if (fun.pnumeric(del))
                                        {
                                            DirectoryInfo d = new DirectoryInfo(path + "Log/Error/");

                                            // Any failure while listing or deleting is swallowed
                                            // here; it ends the loop, but the run is still logged
                                            // as successful.
                                            try
                                            {
                                                FileInfo[] FileInfos = d.GetFiles("*.txt");

                                                foreach (FileInfo info in FileInfos)
                                                {
                                                    // A file is deleted when its age, measured by
                                                    // Time.TimeBad with the 天 unit, exceeds del; with
                                                    // del 30, an age of 31 deletes the file and an age
                                                    // of 30 keeps it.
                                                    if (Time.TimeBad(info.CreationTime.ToString(), DateTime.Now.ToString(), "天") > int.Parse(del)) info.Delete();
                                                }
                                                FileInfos = null;
                                            }
                                            catch (Exception)
                                            {

                                            }
                                            finally
                                            {

                                                d = null;
                                            }
                                        }
                                    }
                                    break;
                                //采集随即任务
                                case "10":
                                    Web.UI.Admin.System.Acquisition.AutoTaskBak(taskdi.at.Content, taskdi.at.ClassID, path);
                                    break;
                                case "99":
                                    Web.UI.Admin.Arti_Pic.DeleteOnTemporaryFile(path);
                                    break;
                                // tif is set in addTask only for type 100 records, and the Task
                                // that the plugin returns replaces result.
                                case "100":
                                    ///反射加载插件
                                    result = taskdi.tif.run(path);
                                    break;


                            }
                        }
                        catch (Exception e)
                        {

                            // The error is recorded in result, so the finally block writes it to
                            // the log row with Type "2".
                            result.isOk = false;
                            result.message = e.Message;
                            Error.WriteError(e, path);

                        }
                        finally
                        {
                            #region 日志
                            // If the insert did not return a numeric ID, the log row is left as
                            // first written.
                            if (fun.pnumeric(atlog.Id))
                            {
                                atlog.Type = result.isOk ? "1" : "2";
                                atlog.Content = result.message;
                                bll.updateType(atlog);
                            }
                            taskdi.at.Run = "0";
                            Web.BLL.Admin.System.AutoTask atask = new Web.BLL.Admin.System.AutoTask();
                            // Clears the run flag both in memory and in storage.
                            atask.SetRun(taskdi.at.ID, 0);
                            #endregion
                            TimeSpan startTime = TimeSpan.FromSeconds(0);
                            TimeSpan seTime;
                            #region 如果没有提供执行时间按1分钟默认
                            if (fun.IsDate(taskdi.at.RunTime))
                            {

                                // With a RunTime 120 seconds ahead, the period is 120 s, but the
                                // due time is 0, so Doing fires again at once and isRun decides
                                // whether it does anything.
                                int TotalSeconds = Time.ConvertDateTimeInt(DateTime.Parse(taskdi.at.RunTime)) - Time.ConvertDateTimeInt(DateTime.Now);
                                // Unlike addTask, the value is clamped to 0, not 10; a zero period
                                // makes the timer fire once at once and then stop repeating, and
                                // the default when there is no date is 60 s.
                                TotalSeconds = TotalSeconds < 0 ? 0 : TotalSeconds;
                                seTime = TimeSpan.FromSeconds(TotalSeconds);

                            }
                            else
                            {
                                seTime = TimeSpan.FromSeconds(60);
                            }
                            #endregion
                            // Re-arms only if the entry is still this same TaskGather; after
                            // delete, or after delete and then add with the same ID, the old timer
                            // is left alone.
                            lock (taskLock) if (taskDic.ContainsKey(key) && taskDic[key] == taskdi) taskdi.myTimer.Change(startTime, seTime);
                        }
                    }
                    Console.WriteLine(key + "[stop]==>" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff"));
                }

            }
        }
        #endregion
    }

    /// <summary>
    /// Holds what the scheduler keeps per task: tif is the plugin for type 100 records and null
    /// otherwise, at is the record read from storage, and myTimer is the timer whose state is the
    /// task ID.
    /// </summary>
    public class TaskGather
    {
        /// <summary>
        /// 任务类
        /// </summary>
        public Web.Interface.Task tif
        {
            get;
            set;
        }
        /// <summary>
        /// 参数
        /// </summary>
        public Web.Model.Admin.System.AutoTask at
        {
            get;
            set;
        }
        /// <summary>
        /// 计时器主体
        /// </summary>
        public System.Threading.Timer myTimer
        {
            get;
            set;
        }

    }

}
