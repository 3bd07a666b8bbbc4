/*
 * Exports a content model by modelID with Export_Model and writes the DownFile.DownFileName result
 * for the returned file URL.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Base.Fun;
using VelbeVio.Window;
using Web.Language;
using Web.UI;
using Web.UI.Admin;
using Web.UI.Admin.Content;

namespace VelbeVio.Admin.Content.Model
{
    public partial class Lists_Export : Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string modelID = Fetch.getpost("modelID");
            if (fun.pnumeric(modelID))
            {
                string fileurl = Web.UI.Admin.Content.Model_Field.Export_Model(modelID);
                // An empty URL means the export failed.
                if (fileurl.Length > 0)
                {
                   
                    Response.Write(DownFile.DownFileName(fileurl,true));
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：导出失败。"));
                }
            }
            // Always ends the response, so an invalid modelID gets an empty reply.
            Response.End();
        }
    }
}
