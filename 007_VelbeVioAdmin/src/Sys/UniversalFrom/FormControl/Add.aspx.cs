/*
 * Adds a record to a custom form model's list. The model id comes from the modelID parameter or,
 * failing that, from the current URL through GetFormModelID. A "save" action calls Arti.Add with
 * the List layout, then writes either the error text it returns or a grid reload and success
 * alert. Any other action writes the add form built by GetAddStrModel.
 */
using System;
using System.Collections.Generic;
using Web.UI;
using Web.UI.Admin.Content;
using Web.UI.Admin.Manager;
using Web.UI.Admin.Tem;
using Web.UI.Admin;
using Base.Fun;
using VelbeVio.Window;
using Base.IO;
using Web.Language;
using Web.Model.Admin.Content;
using VelbeVio.Window.List.Grid;

namespace VelbeVio.Admin.Sys.UniversalFrom.FormControl
{
    public partial class Add : Permissions
    {
        protected string action = "";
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
                action = Fetch.getpost("action");
                if (action.Equals("save"))
                {
                    string sResult = "";
                    // Arti.Add reports problems through sResult, and an empty string means the
                    // record was added.
                    Web.UI.Admin.Arti.Add(modelID, Web.Model.Admin.Content.Model_Layout.TypeLayout.List, ref sResult);

                    if (sResult.Length > 0)
                    {
                        Response.Write(sResult);
                        // Returning early skips the grid reload and the success alert, so the
                        // error text is the whole answer.
                        return;
                    }
                    // The grid name joins flex_ and the model id, so model 7 reloads flex_7.
                    Response.Write(GridReload.flexReload("flex_" + modelID, this.ID, true));
                    WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("添加成功！"));
                }
                else
                {                    
                    Response.Write(Web.UI.Admin.Arti.GetAddStrModel(modelID, Web.Model.Admin.Content.Model_Layout.TypeLayout.List, this.ID, IsOperate, "0"));
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                // Only this error path ends the response; the other paths return normally.
                Response.End();
            }            
        }
    }
}
