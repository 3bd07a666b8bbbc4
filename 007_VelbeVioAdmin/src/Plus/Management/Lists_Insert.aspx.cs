/*
 * Writes the string that Plus.Management.ReadJavascript produces for the plugin directory in Path,
 * passing the namelist and namepass values. Nothing is written unless both namelist and Path are
 * non-empty, while namepass may be empty. Response.End makes that string the whole response.
 */
using System;
using Web.UI;
using Web.UI.Admin.Plus;
using Web.UI.Admin.Manager;
using Base.Fun;
using Web.Model.Admin.Plus;
using Web.BLL.Admin.Plus;
using Web.Language;
using Base.IO;
using Web.BLL.Admin.Content;
using Web.UI.Admin.Content;
using Web.BLL.Admin.System;
using Web.Model.Admin.System;
using VelbeVio.Window;

namespace VelbeVio.Admin.Plus.Management
{
    public partial class Lists_Insert : Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {            
            string UserName = Fetch.getpost("namelist");
            string UserPass = Fetch.getpost("namepass");
            string Directory = Fetch.getpost("Path");
            //判断操作
            if (UserName.Length > 0 && Directory.Length>0)
            {
                Response.Write(Web.UI.Admin.Plus.Management.ReadJavascript(Directory, UserName, UserPass));
            }
            Response.End();
        }//end Page_Load

    }//end calss
}
