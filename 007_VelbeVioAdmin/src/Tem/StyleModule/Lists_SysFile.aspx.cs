/*
 * Maps a style name to its own image or JS folder under /Template. If that folder exists on disk,
 * it writes a script opening DirImgWin on it; otherwise it alerts that the style has no such
 * files. An empty Path writes nothing.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Base.Fun;
using Web.Language;
using VelbeVio.Window;

namespace VelbeVio.Admin.Tem.StyleModule
{
    /// <summary>
    /// Lists_SysFile 的摘要说明
    /// </summary>
    public partial class Lists_SysFile : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string Path = Fetch.getpost("Path");
            string action = Fetch.getpost("action");

            if (!string.IsNullOrEmpty(Path))
            {
                // Action "0" selects the image folder; every other value, including an empty one,
                // selects the JS folder.
                if (action.Equals("0"))
                {
                    Path = "/Template/Images/StyleModule/" + Path + "/";
                }
                else
                {
                    Path = "/Template/Js/StyleModule/" + Path + "/";
                }

                // Management.RealDirectory turns the site-relative folder into the path that
                // Dir.IsDir tests.
                if (Base.IO.Dir.IsDir(Base.Fun.Management.RealDirectory(Path)))
                {

                    // The path is URL-encoded first and then escaped for JavaScript, because it
                    // sits inside a query fragment within a script string literal.
                    Response.Write("<script type=\"text/javascript\">DirImgWin(null,'0','&UploadPath=" + HttpUtility.JavaScriptStringEncode(Server.UrlEncode(Path)) + "');</script>");
                }
                else
                {

                    WindowsReturn.WindowsReturnAlert(action.Equals("0")? Language.getKeyValue("此样式没有自己的图片文件。"):Language.getKeyValue("此样式没有自己的JS文件。"));
                }
            }

            Response.End();

        }

    }
}
