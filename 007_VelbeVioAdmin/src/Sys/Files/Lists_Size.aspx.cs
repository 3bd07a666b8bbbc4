/*
 * Alerts the size of the whole site directory and of the upload directory from site info, each
 * formatted by fun.ByteSize. The upload path is shown with its leading and trailing slashes
 * trimmed.
 */
using System;
using Base.Fun;
using Base.IO;
using Web.Language;
using Web.UI.Admin.System;

namespace VelbeVio.Admin.Sys.Files
{
    public class Lists_Size : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Both sizes come from walking whole directory trees, which can take long, hence the
            // long timeout.
            Server.ScriptTimeout = 9000000;
            var Sinfo = new Web.UI.Admin.System.SiteInfo().GetInfo();
            VelbeVio.Window.WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("网站总占用大小为") + "：<font color=red><b>" + fun.ByteSize(Dir.getDirectorySize(Management.RealDirectory()).ToString()) + "</b></font>；<br>" + Language.getKeyValue("上传目录") + "[" + Sinfo.UpFilePath.TrimEnd('/').TrimStart('/') + "]" + Language.getKeyValue("占用") + "：<font color=red><b>" + fun.ByteSize(Dir.getDirectorySize(Management.RealDirectory(Sinfo.UpFilePath)).ToString()) + "</b></font>", true);
            Response.End();
        }
    }
}
