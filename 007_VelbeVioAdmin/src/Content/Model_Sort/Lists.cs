/*
 * Prepares the index list page for a model. With a valid modelID it refuses the feature when
 * DataBase.GetVersion returns 8, and otherwise loads the model type, name and action. An invalid
 * modelID gets an error alert and ends the response.
 */
namespace VelbeVio.Admin.Content.Model_Sort
{
    using Base.DataBase;
    using Base.Fun;
    using VelbeVio.Admin.Content;
    using VelbeVio.Window;
    using System;
    using Web.Language;
    using Web.Model.Admin.Content;
    using Web.UI;

    public class Lists : Permissions
    {
        protected string action = "";
        protected string modelID = "";
        protected string modelName = "";
        protected Web.Model.Admin.Content.Model.TypeEnum Type;

        protected void Page_Load(object sender, EventArgs e)
        {
            this.modelID = Fetch.getpost("modelID");
            if (fun.pnumeric(this.modelID))
            {
                // The version is compared as the string 8, which the alert text ties to SQL Server
                // 2000; every other version continues.
                if (new DataBase().GetVersion().Equals("8"))
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：此功能不支持Sql2000版本。"));
                    base.Response.End();
                }
                else
                {
                    this.Type = Web.UI.Admin.Content.Model.GetModelTableType(this.modelID);
                    this.modelName = Web.UI.Admin.Content.Model.GetModelName(this.modelID);
                    this.action = Fetch.getpost("action");
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                base.Response.End();
            }
        }
    }
}
