/*
 * Runs as a background process that loads tasks for the code passed as its only argument, then
 * listens on a named pipe for JSON commands that stop, run, modify, delete or add a task by id.
 * One static task object is loaded in Main before the pipe starts receiving, and the pipe callback
 * then acts on it.
 */
using System;
using Base.Process;
using Base.Signal;
using Base.Fun;
using VelbeVio.Task;

namespace Web.Task {
    class Program {
        /// <summary>
        /// Shared by Main and the pipe callback.
        /// </summary>
        private static VelbeVio.Task.Task t = new VelbeVio.Task.Task();
        static void Main(string[] args) {

            // The count includes this process, so a value above 1 means another copy is running;
            // it prints a message and exits.
            if(ProcessFun.getRuningProcess("Web.Task","")>1){
                Console.WriteLine("已有运行任务");
                return;
            }
            // With zero or several arguments nothing starts and the process ends at once.
            if (args.Length == 1) {
                String _code = args[0];
                if(!string.IsNullOrEmpty(_code)){
                    t.TaskLoad(_code);
                    NamedPipe np = new NamedPipe("SYCMSwebtask", ".");
                    np._resultCallBackEvent += new NamedPipe.ResultCallBackPoint(np__resultCallBackEvent); 
                    np.Receive();
                    // Blocks the main thread so the process stays alive while the pipe delivers
                    // commands. Started by the site its input is not a console (ReadKey would
                    // return at once), so it then waits for good.
                    if (Console.IsInputRedirected) System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
                    else Console.ReadKey();
                }
            }
        }

        /// <summary>
        /// Messages with a false state, an empty body, JSON that fails to parse (leaving message
        /// null) or an unknown type are dropped without any reply.
        /// </summary>
        private static void np__resultCallBackEvent(bool state,string msg){
            if (state&&!string.IsNullOrEmpty(msg))
            {
                TaskMessage message = null;
                try
                {
                    message = JsonHelper.ParseFormJson<TaskMessage>(msg);
                }
                catch (Exception)
                { }
                if (message != null)
                {
                    switch (message.type)
                    {
                        case "stop": t.stop(message.id); break;
                        case "run": t.run(message.id); break;
                        case "modi": t.modi(message.id); break;
                        case "del": t.delete(message.id); break;
                        case "add": t.add(message.id); break;
                        default: break;
                    }
                }
            }
        }
    }
}
