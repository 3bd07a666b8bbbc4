/*
 * Downloads the ReadFile.txt help text for the style named by action, using action as a path
 * segment, and keeps it in Content for the page markup.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Web.Language;
using Base.Fun;


namespace VelbeVio.Admin.Tem.StyleModule
{
    /// <summary>
    /// Lists_Help 的摘要说明
    /// </summary>

    public partial class Lists_Help : Web.UI.Permissions
    {
        protected string Content = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            string action = Fetch.getpost("action");

            Content = Base.Network.Down.DownloadContent("http://styles.example/Library/" + action + "/ReadFile.txt");
        }
    }
}
