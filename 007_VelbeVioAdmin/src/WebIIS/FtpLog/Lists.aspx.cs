/*
 * Reads the request's action, URL-decoded FileUrl and page into protected fields for the list
 * markup; a page value that fun.pnumeric rejects becomes "1".
 */
using System;
using Base.Fun;
using VelbeVio.Window;

namespace VelbeVio.Admin.WebIIS.FtpLog
{
    public partial class Lists : Web.UI.Permissions
    {
        protected string page = "";
        protected string action = "";
        protected string FileUrl = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");//获取操作
            FileUrl = Server.UrlDecode(Fetch.getpost("FileUrl"));//获取文件名
            page = Fetch.post("page");
            if (!fun.pnumeric(page))
            {
                page = "1";
            }
        }
    }
}
