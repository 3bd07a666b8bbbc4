/*
 * Clears cached data across the site. It empties the in-memory cache, then deletes and recreates
 * the FileCache folder at the web root and under each domain path returned by
 * DoMain.ViewDataTable. It finishes with an alert and ends the response.
 */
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
            Base.IO.Dir.DelDir(Management.RealDirectory("/FileCache/"));
            Base.IO.Dir.CheckDir(Management.RealDirectory("/FileCache/"));

            List<DoMain> domainList = Web.UI.Admin.WebIIS.DoMain.ViewDataTable();
            foreach (DoMain domail in domainList)
            {
                // Each domain's cache folder is built from its Path, so a domain with Path "a"
                // uses /a/FileCache/ under the real directory.
                Base.IO.Dir.DelDir(Management.RealDirectory("/" + domail.Path + "/FileCache/"));
                Base.IO.Dir.CheckDir(Management.RealDirectory("/" + domail.Path + "/FileCache/"));
            }

            WindowsReturn.WindowsReturnAlert(Language.getKeyValue("缓存清除成功。"));
            Response.End();
        }
    }
}
