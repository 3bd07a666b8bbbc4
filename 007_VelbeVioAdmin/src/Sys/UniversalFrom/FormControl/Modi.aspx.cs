/*
 * Edits one record of a custom form model after resolving the model id from modelID or the current
 * URL and checking the record id. A "save" action runs Arti.ModiModel with the Modi layout and the
 * user's roles, and any other action writes the edit form from GetAddStrModel. A non-empty
 * ModiModel result is written as the error answer, while an empty one reloads the model's grid and
 * alerts success. Every path ends the response.
 */
using System;
using Web.UI.Admin.Tem;
using Web.UI;
using Web.Model.Admin.Tem;
using Web.UI.Admin;
using Base.Fun;
using Web.Language;
using Web.BLL.Admin.Content;
using Web.UI.Admin.Content;

using Web.Model.Admin.Content;
using System.Web.UI;
using VelbeVio.Window;
using VelbeVio.Window.List.Grid;


namespace VelbeVio.Admin.Sys.UniversalFrom.FormControl
{
    public partial class Modi : Permissions
    {
        protected string action = "";
        protected string ID = "";
        protected string modelID = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            modelID = Fetch.getpost("modelID");
            if (!modelID.pnumeric())
            {
                modelID = Web.UI.Admin.Content.Model.GetFormModelID(System.Web.HttpUtility.UrlDecode(Fetch.CurrentUrl));
            }
            if (modelID.pnumeric())
            {
                ID = Fetch.getpost("id");
                action = Fetch.getpost("action");
                if (ID.pnumeric())
                {
                    if (action.Equals("save"))
                    {
                        // ModiModel returns text only when something went wrong, and an empty
                        // string means success.
                        string rtn = Web.UI.Admin.Arti.ModiModel(modelID, ID, IsOperate, Web.Model.Admin.Content.Model_Layout.TypeLayout.Modi, UserRoles);
                        if (rtn.Length > 0)
                        {
                            Response.Write(rtn);
                        }
                        else
                        {
                            // Both the grid name and the record id are passed, so saving record 3
                            // of model 7 sends flex_7 and 3.
                            Response.Write(GridReload.flexReload("flex_" + modelID, ID, true));
                            WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("修改成功！"));
                        }
                    }
                    else
                    {
                        Response.Write(Web.UI.Admin.Arti.GetAddStrModel(modelID, Web.Model.Admin.Content.Model_Layout.TypeLayout.Modi, ID, IsOperate, "0"));
                    }
                }
                else
                {
                    // A bad record id gives the same parameter error as a missing model id.
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                }
                Response.End();
            }
            else
            {
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                Response.End();
            }
        }
    }
}
