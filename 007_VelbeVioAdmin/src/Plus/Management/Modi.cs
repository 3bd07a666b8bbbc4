/*
 * Shows and saves the Style.css of one plugin CSS theme. The posted Path (plugin folder) and Dir
 * (theme folder) build the file location under the site's Plus directory. The location must
 * resolve inside that directory and the file must already exist. With action=save, the posted
 * content overwrites the file. Otherwise the current content is loaded into FileContent for the
 * page to display.
 */
using System;
using Base.Fun;
using Base.IO;
using VelbeVio.Window;
using Web.Language;

namespace VelbeVio.Admin.Plus.Management
{
    public partial class Modi: Web.UI.Permissions
    {
        /// <summary>
        /// Filled either from the saved post or from the file on disk; the page markup reads it.
        /// </summary>
        protected string FileContent = "";
        protected string Path = "";
        protected string Dir = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            Path = Fetch.getpost("Path");
            Dir = Fetch.getpost("Dir");
            // A missing Path or Dir ends the response with no output.
            if (Path.Length > 0 && Dir.Length > 0)
            {
                string RDir = Base.Fun.Management.RealDirectory();
                // Example: Path "Blog", Dir "Default" gives RDir +
                // "Plus/Blog/Css/Default/Style.css".
                string File = RDir + "Plus/" + Path + "/Css/" + Dir + "/Style.css";

                if (IsUnderDirectory(RDir + "Plus/", File) && Base.IO.File.isexist(File))
                {
                    if (Fetch.getpost("action").Equals("save"))
                    {
                        FileContent = Fetch.getpost("FileContent");
                        // Only existing files reach this point, so a save replaces Style.css
                        // rather than creating a new one.
                        Base.IO.File.createfile(FileContent, File);
                        WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("修改成功！"));
                    }
                    else
                    {
                        FileContent = Base.IO.File.ReadFile(File);
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：文件不存在。"));
                    Response.End();
                }
            }
            else
            {
                Response.End();
            }
        }

        /// <summary>
        /// Returns true when the fully resolved file path begins with the resolved base directory,
        /// compared case-insensitively.
        /// </summary>
        private static bool IsUnderDirectory(string baseDir, string file)
        {
            try
            {
                string basePath = global::System.IO.Path.GetFullPath(baseDir);
                string separator = global::System.IO.Path.DirectorySeparatorChar.ToString();
                // The trailing separator keeps a sibling such as "PlusOld" from matching the
                // "Plus" prefix.
                if (!basePath.EndsWith(separator))
                {
                    basePath += separator;
                }
                return global::System.IO.Path.GetFullPath(file).StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                // A path that GetFullPath cannot resolve counts as outside the directory.
                return false;
            }
        }
    }
}
