/*
 * Sends a file as a download for self-referred, logged-in requests. A remote-looking URL (one
 * containing "://" or starting with "//") is first mapped through Web.UI.File.FilePath. The file
 * is sent only if the result no longer looks remote and its physical path lies under the site
 * root. The download is named after the text after the last '/'. The response is ended in every
 * case, whether or not a file was sent.
 */
using System;
using System.Linq;
using Base.Fun;
using VelbeVio.Window;
using Web.Language;
using Web.UI.Admin.Manager;
using VelbeVio.Admin.AdminFun;
using Web.UI.Admin.Content;
using Base.IO;
using Web.UI.Admin.Tem;
using Web.Model.Admin.Tem;
using Web.UI;


namespace VelbeVio.Admin.AdminFun.File
{
    public partial class Lists_Url : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (fun.IsSelfRefer() && Users.CheckLogin())
            {
                string Url = Fetch.getpost("Url");
                if (Url.Length > 0)
                {
                    //http远程地址
                    if (Url.Contains("://") || Url.StartsWith("//"))
                    {
                        Url = Web.UI.File.FilePath(Url);
                    }
                    // This is a separate check, not an else branch, so a remote URL that FilePath
                    // could not turn into a local path is silently skipped.
                    if (!Url.Contains("://") && !Url.StartsWith("//"))
                    {
                        string[] af = Url.Split('/');
                        string RealPath = Management.RealDirectory(Url);
                        if (IsInsideSiteDirectory(RealPath))
                        {
                            Base.IO.File.DownFile(RealPath, af[af.Length - 1], false);
                        }
                    }
                }   
            }
            Response.End();
        }

        private static bool IsInsideSiteDirectory(string RealPath)
        {
            try
            {
                // A separator is appended so that a root such as C:\site does not also accept
                // C:\site2\a.txt by plain prefix matching.
                string BasePath = System.IO.Path.GetFullPath(Management.RealDirectory());
                if (!BasePath.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                {
                    BasePath += System.IO.Path.DirectorySeparatorChar;
                }
                // Both paths are made absolute first, so ".." segments are resolved before the
                // comparison; the comparison ignores case.
                return System.IO.Path.GetFullPath(RealPath).StartsWith(BasePath, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                // Any failure while resolving either path, such as GetFullPath throwing, counts as
                // outside the site, so no file is sent.
                return false;
            }
        }
    }
}
