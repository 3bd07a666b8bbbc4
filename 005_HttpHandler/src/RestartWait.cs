/*
 * Holds requests on Mono while the site restarts after a config file change, and makes Mono pages
 * send their charset. One static counter tracks requests in flight across every HttpApplication
 * instance. The DomainUnload handler is registered once; it releases waiting requests, then polls
 * that counter until it reaches zero or the httpRuntime shutdownTimeout passes. On Mono, a request
 * that sees a changed config blocks in ReleaseRequestState until DomainUnload signals, so it frees
 * its session only after the unload has begun.
 */
using System;
using System.IO;
using System.Threading;
using System.Web;
using System.Web.Configuration;

namespace HttpHandler
{
    /// <summary>
    /// 网站重启前等待正在执行的请求结束（最长 httpRuntime 的 shutdownTimeout）。Mono 在 web.config
    /// 被修改后立即卸载程序域并中止其中的请求，写 web.config 的请求因此没有回应；IIS 会等请求结束。
    /// Mono 在触发 DomainUnload 之前先结束进程内会话，与请求释放会话同时进行时释放失败（500）：
    /// 网站中任一 web.config（含子目录的，如域名目录的 Web.Config）改写后，请求在释放会话（本模块在 web.config
    /// 中排在 Session 之前）前等到 DomainUnload。另外在 Mono 下让页面的 Content-Type 带上其编码（charset），如 IIS。
    /// </summary>
    public class RestartWait : IHttpModule
    {
        /// <summary>
        /// Counts requests between BeginRequest and EndRequest. Many request threads touch it, so
        /// it is changed only through Interlocked and read with VolatileRead.
        /// </summary>
        private static int Running = 0;
        private static bool IsInit = false;
        private static readonly object InitLock = new object();
        private static readonly ManualResetEvent Unloading = new ManualResetEvent(false);
        private static DateTime ConfigTime;
        private static FileSystemWatcher ConfigWatcher;
        private static volatile bool ConfigChanged = false;
        private static TimeSpan Timeout;
        private static readonly bool IsMono = Type.GetType("Mono.Runtime") != null;

        public void Init(HttpApplication context)
        {
            // Init runs once per HttpApplication instance. The lock and flag let only the first
            // call read settings and hook DomainUnload.
            lock (InitLock)
            {
                if (!IsInit)
                {
                    IsInit = true;
                    Timeout = ((HttpRuntimeSection)WebConfigurationManager.GetSection("system.web/httpRuntime")).ShutdownTimeout;
                    ConfigTime = File.GetLastWriteTimeUtc(HttpRuntime.AppDomainAppPath + "web.config");
                    // Mono 重启网站所看的文件名（子目录中的也算）
                    ConfigWatcher = new FileSystemWatcher(HttpRuntime.AppDomainAppPath, "?eb.?onfig") { IncludeSubdirectories = true, EnableRaisingEvents = IsMono };
                    ConfigWatcher.Changed += delegate { ConfigChanged = true; };
                    // 卸载程序域时先触发 DomainUnload，之后才中止程序域中的线程
                    AppDomain.CurrentDomain.DomainUnload += delegate
                    {
                        // Set first so that requests blocked in ReleaseRequestState resume and can
                        // reach EndRequest, which lets Running fall.
                        Unloading.Set();
                        ConfigWatcher.Dispose();
                        DateTime end = DateTime.Now + Timeout;
                        // Polls every 50 ms. With a 90 second timeout, the loop gives up after
                        // about 90 seconds even if requests are still counted.
                        while (Thread.VolatileRead(ref Running) > 0 && DateTime.Now < end)
                        {
                            Thread.Sleep(50);
                        }
                    };
                }
            }
            // These handlers are added on every instance, because each instance serves its own
            // requests.
            context.BeginRequest += delegate { Interlocked.Increment(ref Running); };
            context.EndRequest += delegate { Interlocked.Decrement(ref Running); };
            if (IsMono)
            {
                context.ReleaseRequestState += delegate
                {
                    // The watcher flag covers config files in subdirectories, and the timestamp
                    // check catches the root web.config even if no event arrived. The wait ends
                    // when DomainUnload signals or after Timeout.
                    if (ConfigChanged || File.GetLastWriteTimeUtc(HttpRuntime.AppDomainAppPath + "web.config") != ConfigTime) Unloading.WaitOne(Timeout);
                };
                // Mono 只在读过 Response.Charset 后才把页面的编码（ContentEncoding）写进 Content-Type，IIS 总会写
                context.PreSendRequestHeaders += delegate
                {
                    if (context.Context.Handler is System.Web.UI.Page) _ = context.Response.Charset;
                };
            }
        }

        public void Dispose()
        {
        }
    }
}
