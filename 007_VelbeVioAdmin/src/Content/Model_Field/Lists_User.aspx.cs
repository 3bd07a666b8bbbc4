/*
 * Serves a field's view settings for a model. Action "class" writes the Config.SearchFieldView
 * output, and action "save" writes a success alert followed by the Config.SaveFieldView output.
 * Both modelID and ID must pass fun.pnumeric, or a parameter error ends the request.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Base.Fun;
using Web.UI;
using Web.UI.Admin;
using Web.UI.Admin.Content;
using Web.UI.Admin.Plus;
using VelbeVio.Window;
using Web.Language;

namespace VelbeVio.Admin.Content.Model_Field
{
    public partial class Lists_User : Permissions
    {
        protected string modelID = "";
        protected string FieldID = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            String action = Fetch.getpost("action");
            modelID = Fetch.getpost("modelID");
            FieldID = Fetch.getpost("ID");
            if (fun.pnumeric(modelID) && fun.pnumeric(FieldID))
            {
                // Other actions match no case, and the page renders normally.
                switch (action)
                {
                    case "class":
                        Response.Write(Config.SearchFieldView(modelID, FieldID));
                        Response.End();
                        break;
                    case "save":
                        // The success alert is written before SaveFieldView runs, so it doesn't
                        // depend on that call's result.
                        WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("更新成功！"));
                        Response.Write(Config.SaveFieldView(modelID, FieldID));
                        Response.End();
                        break;
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                Response.End();
            }
        }
    }
}
