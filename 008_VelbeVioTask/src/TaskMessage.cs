/*
 * Builds a message holding an action name and a task ID, serializes it to JSON and sends it over a
 * named pipe called SYCMSwebtask. The five message types are named like the scheduler's stop, run,
 * delete, add and modify operations. A send error is logged and swallowed, so the caller is not
 * told whether the message arrived.
 */
using System;
using Base.Signal;

namespace VelbeVio.Task
{
    public class TaskMessage
    {

        public TaskMessage(TaskMessageType type, String id)
        {
            // Stores the enum's name, so TaskMessageType.run is sent as "run".
            this.type = type.ToString();
            this.id = id;
        }

        /// <summary>
        /// 消息类型
        /// </summary>
        public String type
        {
            get;
            set;
        }

        /// <summary>
        /// 计划任务ID
        /// </summary>
        public String id
        {
            get;
            set;
        }
    }

    public enum TaskMessageType
    {
        stop,
        run,
        del,
        add,
        modi
    }
    public class WebTask
    {
        /// <summary>
        /// 发送消息到计划任务主体
        /// </summary>
        /// <param name="tmModel"></param>
        public static void sendMessage(TaskMessage tmModel)
        {
            try
            {
                String server = Base.Fun.fun.getapp("TaskServerName");
                // An empty TaskServerName setting falls back to ".", which in Windows pipe naming
                // means the local machine.
                if (server.Length == 0) server = ".";
                Base.Signal.NamedPipe np = new Base.Signal.NamedPipe("SYCMSwebtask", server);
                np.Send(Base.Fun.JsonHelper.GetJson<TaskMessage>(tmModel));
            }
            catch (Exception e)
            {
                Base.Error.Error.WriteError(e);
            }
        }
    }
}
