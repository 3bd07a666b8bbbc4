/*
 * Deletes one or more records from a custom form model. The model id comes from modelID or is
 * resolved from the current URL, and the id value must pass pnumericArray before Arti.Del is
 * called. On success the model's flex grid reloads and a success alert follows; otherwise an error
 * alert is written.
 */
using System;
using Base.Fun;
using Web.Language;
using VelbeVio.Window;
using VelbeVio.Task;
using Web.UI.Admin.Content;
using VelbeVio.Window.List.Grid;
using Web.UI;

namespace VelbeVio.Admin.Sys.UniversalFrom.FormControl
{
    public partial class Del : Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string ArtiID = Fetch.getpost("id");
            string modelID = Fetch.getpost("modelID");
            if (!modelID.pnumeric())
            {
                modelID = Model.GetFormModelID(System.Web.HttpUtility.UrlDecode(Fetch.CurrentUrl));
            }

            if (modelID.pnumeric())
            {
                if (ArtiID.pnumericArray())
                {
                    string flag = "";
                    // The flag string is passed by reference for Arti.Del to fill, but only the
                    // boolean result decides which alert is sent.
                    bool delflag = Web.UI.Admin.Arti.Del(modelID, ArtiID, "", ref flag, true, false);
                    if (delflag)
                    {
                        Response.Write(GridReload.flexReload("flex_" + modelID, true));

                        WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("删除成功！"));
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("删除失败！"));
                    }
                }
                else
                {
                    // A bad record id and an unresolvable model id both produce the same parameter
                    // error alert.
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
            }
            Response.End();
        }
    }
}
