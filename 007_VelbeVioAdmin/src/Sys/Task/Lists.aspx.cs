/*
 * Prepares the task list page by reading action, the URL-decoded ClassName and the page number
 * into fields for the markup, with the page defaulting to "1" when it is not numeric. For the
 * "view" action it also checks whether a Web.Task process is running for this site's directory.
 */
using System;
using Web.UI;
using Web.Model.Admin.System;
using Web.UI.Admin.System;

using Base.Fun;
using Base.Error;

using Web.Language;

namespace VelbeVio.Admin.Sys.Task
{
    public partial class Lists : Permissions
    {
        protected string page = "1";
        protected string action = "";
        protected string ClassName = "";
        protected bool isAutoTask = false;
        protected void Page_Load(object sender, EventArgs e)
        {
            //方法
            action = Fetch.getpost("action");
            //---类型名称
            ClassName = Server.UrlDecode(Fetch.getpost("ClassName"));
            //---当前页
            page = Fetch.post("page");
            //---Action 方法
            if (!page.pnumeric())
            {
                page = "1";
            }
            if (action.Equals("view"))
            {
                string webdir = Base.Fun.Management.RealDirectory();
                // isAutoTask becomes true only when getRuningProcess returns a count above zero.
                // It stays false for every action other than "view".
                if (Base.Process.ProcessFun.getRuningProcess("Web.Task", webdir) > 0)
                {
                    isAutoTask = true;
                }
            }

        }
    }
}
