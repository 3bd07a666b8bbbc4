/*
 * Deletes log data in one of four ways, chosen by the request. Action "del" calls Log.DelLog(),
 * action "all" calls Log.DelAllLog(), and a comma-separated numeric id calls Log.DelLog(id).
 * Otherwise, a non-empty FileName deletes that file from the Log/Error/ folder under
 * Management.RealDirectory(). The file case first passes through IsInFolder, which resolves the
 * full path and requires it to lie inside that folder. Every path ends the response; the file case
 * writes no alert.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Web.UI.Admin.Manager;
using Web.Language;
using Base.Fun;
using VelbeVio.Window;
using Base.Log;
using Base.Cache;
namespace VelbeVio.Admin.Manager.Log
{
    public partial class Del : Web.UI.Permissions
    {
        protected string id;
        protected void Page_Load(object sender, System.EventArgs e)
        {
            string action = Fetch.getpost("action");
            if (action.Equals("del"))
            {
                if (Base.Log.Log.DelLog() == true)
                {
                    WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("删除成功！"));
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("删除失败！"));
                }
            }
            else if (action.Equals("all"))
            {
                if (Base.Log.Log.DelAllLog() == true)
                {
                    WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("删除成功！"));
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("删除失败！"));
                }
            }
            else
            {
                id = Fetch.getpost("id");
                string FileName = Fetch.getpost("FileName");
                // id takes priority over FileName when both are given; "3,8" is checked as "38".
                if (fun.pnumeric(id.Replace(",", "")))
                {
                    bool states = Base.Log.Log.DelLog(id);
                    if (states == true)
                    {
                        WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("删除成功！"));                        
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("删除失败！"));
                    }
                }
                else if (FileName.Length > 0)
                {
                    string errorDir = Management.RealDirectory() + "Log/Error/";
                    if (IsInFolder(errorDir, FileName))
                    {
                        Base.IO.File.DelFileNoDir(errorDir + FileName);
                    }
                }
            }
            Response.End();
            return;
        }

        /// <summary>
        /// Resolves both paths with Path.GetFullPath, so ".." segments are collapsed before
        /// comparing. Any exception from bad characters or an invalid path returns false.
        /// </summary>
        private static bool IsInFolder(string folder, string fileName)
        {
            try
            {
                string basePath = System.IO.Path.GetFullPath(folder);
                // The trailing separator makes the prefix test match whole folder names. A base of
                // "...\Error\" rejects "...\ErrorOld\x.log", which a bare "...\Error" prefix would
                // accept.
                if (!basePath.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                {
                    basePath += System.IO.Path.DirectorySeparatorChar;
                }
                string fullPath = System.IO.Path.GetFullPath(System.IO.Path.Combine(basePath, fileName));
                // The length test refuses a name that resolves to the folder itself. The prefix
                // test ignores case, and if fileName is rooted, Path.Combine returns it unchanged,
                // so the prefix test still decides.
                return fullPath.Length > basePath.Length && fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
