using System;
using System.Collections.Generic;
using System.IO;

using Base;
using Base.Cache;
using Base.IO;
using Base.Fun;

using Web.UI;
using Web.Install;
using Web.UI.Admin;
using Web.Model.Admin.WebIIS;

using Web.Language;

using VelbeVio.Window;

namespace VelbeVio.Admin.Sys.SiteInfo
{
    public partial class Modi_Clear : Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            Base.Cache.Cache.RemoveAllCache();
            Dir.DelDir(Management.RealDirectory("/FileCache/"));
            Dir.CheckDir(Management.RealDirectory("/FileCache/"));

            List<DoMain> domainList = Web.UI.Admin.WebIIS.DoMain.ViewDataTable();
            foreach (DoMain domail in domainList)
            {
                Dir.DelDir(Management.RealDirectory("/" + domail.Path + "/FileCache/"));
                Dir.CheckDir(Management.RealDirectory("/" + domail.Path + "/FileCache/"));
            }

            WindowsReturn.WindowsReturnAlert(Language.getKeyValue("缓存清除成功。"));
            Response.End();
        }
    }
}
