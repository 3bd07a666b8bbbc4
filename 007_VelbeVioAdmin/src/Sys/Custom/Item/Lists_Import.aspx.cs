/*
 * Imports a file into a custom item group when the posted action is "save" and GroupID is numeric,
 * then writes a success alert and a reload script for the "flex1" grid. A non-numeric GroupID ends
 * the response with a parameter-error alert.
 */
using System;
using Web.UI;
using Base.Fun;
using Web.UI.Admin.System;
using VelbeVio.Window;
using Base.IO;
using System.Collections.Generic;
using Web.Model.Admin.System;

namespace VelbeVio.Admin.Sys.Custom.Item
{
    public partial class Lists_Import : Web.UI.Permissions
    {
        #region [ Page Load]

        protected void Page_Load(object sender, EventArgs e)
        {
            string action = Fetch.getpost("action");
            string groupid = Fetch.getpost("GroupID");
            // A numeric GroupID with any action other than "save" skips all branches and lets the
            // page render normally.
            if (fun.pnumeric(groupid))
            {
                if (action.Equals("save"))
                {
                    string FileUrl = Fetch.getpost("FileUrl");
                    // Only the exact value "1" sets IsCover; a missing or other value gives false.
                    bool IsCover = Fetch.getpost("IsCover").Equals("1");
                    if (FileUrl.Length > 0)
                    {
                        string FileData = Base.IO.File.ReadFile(Management.RealDirectory(FileUrl));
                        // The file contents are read only to check that the file is non-empty;
                        // Import receives the URL, not these contents.
                        if (FileData.Length > 0)
                        {
                            Web.UI.Admin.System.Custom_Item.Import(groupid, FileUrl, IsCover);
                            WindowsReturn.WindowsReturnAlert(true, Web.Language.Language.getKeyValue("导入成功！"));
                            Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", true));
                        }
                    }
                    // Ends every save request, even when the URL or file was empty and nothing was
                    // imported.
                    Response.End();
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("错误：参数传递错误。"));
                Response.End();
            }
        }
        #endregion
    }
}
