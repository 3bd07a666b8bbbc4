/*
 * Sends a site file to a logged-in user of this site, optionally deleting it afterward. Every
 * other request ends with an empty response.
 */
using System;
using Base.Fun;
using Web.UI.Admin.Manager;

namespace VelbeVio.Admin.AdminFun
{
    /// <summary>
    /// 下载 VelbeVio.Window.DownFile 指向的服务器文件(只限网站目录中的文件)，isDelFile 为 del 时下载后删除
    /// </summary>
    public partial class DownFile : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (fun.IsSelfRefer() && Users.CheckLogin())
            {
                string FileName = Fetch.getpost("FileName");
                // The name must be non-empty, contain no Base.IO.File.Separator and lie under the
                // site root before the file is sent.
                if (FileName.Length > 0 && !FileName.Contains(Base.IO.File.Separator) && Base.IO.Dir.UnderSiteRoot(FileName))
                {
                    Base.IO.File.DownFile(FileName, Fetch.getpost("SaveFileName"), Fetch.getpost("isDelFile").Equals("del"));
                }
            }
            Response.End();
        }
    }
}
