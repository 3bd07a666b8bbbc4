using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.SessionState;

namespace Tests
{
    // Base of the test classes whose code runs inside a request (HttpContext.Current).
    public abstract class WebTest : IDisposable
    {
        private readonly object appVPath = AppDomain.CurrentDomain.GetData(".appVPath");

        // Under Mono, System.Web reads its configuration (cookies, cache) for the current request's path,
        // which needs an application virtual path; outside a hosted site there is none, so "/" is set
        // while a test runs and the old value is put back after it.
        protected WebTest()
        {
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
        }

        public void Dispose()
        {
            HttpContext.Current = null;
            AppDomain.CurrentDomain.SetData(".appVPath", appVPath);
        }

        // Installs as HttpContext.Current a request for url?query with a fresh session of the given id,
        // the given posted form values and cookie; returns the writer the response writes to.
        public static StringWriter NewContext(string url, string query = "", string sessionId = null,
            IDictionary<string, string> form = null, HttpCookie cookie = null)
        {
            HttpRequest request = new HttpRequest("", url, query);
            // Md5.MD5 reads Request.ContentEncoding, which Mono has only from a worker request unless it is set.
            request.ContentEncoding = Encoding.UTF8;
            if (form != null)
            {
                NameValueCollection posted = request.Form;
                typeof(NameObjectCollectionBase).GetProperty("IsReadOnly", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(posted, false, null);
                foreach (KeyValuePair<string, string> kv in form) posted[kv.Key] = kv.Value;
            }
            if (cookie != null) request.Cookies.Add(cookie);
            StringWriter output = new StringWriter();
            HttpContext context = new HttpContext(request, new HttpResponse(output));
            SessionStateUtility.AddHttpSessionStateToContext(context, new HttpSessionStateContainer(sessionId ?? Guid.NewGuid().ToString("N"), new SessionStateItemCollection(),
                new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            HttpContext.Current = context;
            return output;
        }
    }

    static class TestNames
    {
        // A name no earlier run has used, so tests need not clean up before they start.
        internal static string Unique(string head)
        {
            return head + Guid.NewGuid().ToString("N").Substring(0, 8);
        }
    }
}
