using System;

namespace Web.Interface
{
    /// <summary>
    /// 计划任务插件：类型为 100 的计划任务按 "程序集路径:类型名" 反射加载实现此接口的类
    /// </summary>
    public interface Task
    {
        /// <summary>
        /// 执行任务
        /// </summary>
        /// <param name="path">网站目录</param>
        /// <returns>执行结果</returns>
        Web.Model.Task run(String path);
    }
}
