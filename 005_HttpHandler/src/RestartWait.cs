using System;
using System.Threading;
using System.Web;
using System.Web.Configuration;

namespace HttpHandler
{
    /// <summary>
    /// 网站重启前等待正在执行的请求结束（最长 httpRuntime 的 shutdownTimeout）。Mono 在 web.config
    /// 被修改后立即卸载程序域并中止其中的请求，写 web.config 的请求因此没有回应；IIS 会等请求结束。
    /// </summary>
    public class RestartWait : IHttpModule
    {
        private static int Running = 0;
        private static bool IsInit = false;
        private static readonly object InitLock = new object();

        public void Init(HttpApplication context)
        {
            lock (InitLock)
            {
                if (!IsInit)
                {
                    IsInit = true;
                    TimeSpan timeout = ((HttpRuntimeSection)WebConfigurationManager.GetSection("system.web/httpRuntime")).ShutdownTimeout;
                    // 卸载程序域时先触发 DomainUnload，之后才中止程序域中的线程
                    AppDomain.CurrentDomain.DomainUnload += delegate
                    {
                        DateTime end = DateTime.Now + timeout;
                        while (Thread.VolatileRead(ref Running) > 0 && DateTime.Now < end)
                        {
                            Thread.Sleep(50);
                        }
                    };
                }
            }
            context.BeginRequest += delegate { Interlocked.Increment(ref Running); };
            context.EndRequest += delegate { Interlocked.Decrement(ref Running); };
        }

        public void Dispose()
        {
        }
    }
}
