using System.Collections.Generic;

namespace Base.Threads
{
    /// <summary>
    /// 线程执行的用户函数:处理一个ID,返回是否成功(失败会重试)
    /// </summary>
    /// <param name="ID">要处理的ID</param>
    /// <param name="OtherMessage">用户自定义参数</param>
    public delegate bool ThreadsFunction(object ID, Dictionary<string, object> OtherMessage);
}
