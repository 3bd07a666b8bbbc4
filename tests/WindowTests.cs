/*
 * Installs an HttpContext whose response writes to a StringWriter, so the script that
 * WindowsReturn.WindowsReturnAlert emits can be read back as text.
 */
using System.IO;
using System.Web;
using VelbeVio.Window;
using Xunit;

namespace Tests
{
    public class WindowTests
    {
        [Fact]
        public void WindowsReturnAlertWritesTheDialogArrayToTheResponse()
        {
            StringWriter writer = new StringWriter();
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://127.0.0.1/", ""), new HttpResponse(writer));
            try
            {
                WindowsReturn.WindowsReturnAlert(true, "保存[成功]");
                WindowsReturn.WindowsReturnAlert("标题必须填写", "Title");
                WindowsReturn.WindowsReturnAlert(false, "失败", true);
                HttpContext.Current.Response.Flush();
                // Each call appends one array: the square brackets in the message are dropped, and
                // the third call's extra flag adds two more items.
                Assert.Equal("['1','保存成功']['0','标题必须填写','Title']['0','失败','','0']", writer.ToString());
            }
            finally
            {
                // Clears the shared static context so other tests do not write into this writer.
                HttpContext.Current = null;
            }
        }
    }
}
