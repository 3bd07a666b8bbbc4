/*
 * Edits only the data execution file name of the content model given by the ID request value.
 * Without action=save it loads the stored FileName into filename. With save it normalises and
 * checks the posted name like the other model pages, stores it with ModiFileName and reloads grid
 * "flex1" at the model ID.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Base.Fun;
using Base.IO;
using VelbeVio.Window;
using Web.Language;
using Web.UI;
using Web.UI.Admin.Content;

namespace VelbeVio.Admin.Content.Model
{
    public partial class Modi_System : Permissions
    {
        protected string action = "";
        protected string filename = "";
        protected string modelID;
        protected void Page_Load(object sender, EventArgs e)
        {
            action = fun.NoCon(Request["action"]);
            modelID = fun.IsZero(Request["ID"]);
            if (string.IsNullOrEmpty(action))
            {
                action = "";
            }
            if (action.Equals("save"))
            {
                filename = fun.NoCon(Fetch.post("filename"));
                // Posted names containing ":" are stored as given. Others get forward slashes and
                // one leading slash, so "bin\job.aspx" becomes "/bin/job.aspx", and must exist
                // under the management directory or the request ends here.
                if (filename.Length > 0 && filename.Contains(":") == false)
                {
                    filename = filename.Replace("\\", "/");
                    filename = "/" + filename.TrimStart('/');
                    string ManFile = Management.RealManagementDirectory();
                    if (Base.IO.File.isexist(ManFile + filename) == false)
                    {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("未找到数据执行文件。"));
                        Response.End();
                    }

                }

                // A false return from ModiFileName is the only failure signal.
                bool falg = Web.UI.Admin.Content.Model.ModiFileName(modelID, filename);
                if (falg == false)
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("修改失败！"));
                }
                else
                {

                    WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("修改成功！"));
                    Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", modelID, true));
                }
                Response.End();
            }
            else
            {
                Web.Model.Admin.Content.Model modelinfo = Web.UI.Admin.Content.Model.GetInfo(modelID);
                filename = modelinfo.FileName;
            }
        }
    }
}
