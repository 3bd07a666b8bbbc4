/*
 * Toggles one setting of a model field chosen by action: isdisable, baseinfo or list, each passed
 * with ModelID and id to its Model_Field setter. Any other action leaves flag false and reports
 * failure. Ids that fail fun.pnumeric end the handler with no output.
 */
namespace VelbeVio.Admin.Content.Model_Field
{
    using Base.Fun;
    using VelbeVio.Window;
    using System;
    using Web.Language;
    using Web.UI;
    using Web.UI.Admin.Content;

    public class Operate : Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Fetch.getpost("id");
            string modelID = Fetch.getpost("ModelID");
            string action = Fetch.getpost("action");
            // Stays false for a missing or unknown action, so those requests get the failure
            // alert.
            bool flag = false;
            if (fun.pnumeric(id) && fun.pnumeric(modelID))
            {
                if (action != null)
                {
                    switch (action)
                    {
                        case "isdisable":
                            flag = Web.UI.Admin.Content.Model_Field.SetIsDisable(modelID, id);
                            break;
                        case "baseinfo":
                            flag = Web.UI.Admin.Content.Model_Field.SetBaseInfo(modelID, id);
                            break;
                        case "list":
                            flag = Web.UI.Admin.Content.Model_Field.SetIsList(modelID, id);
                            break;
                    }
                }
                if (flag)
                {
                    WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("设置成功！"));
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("设置失败！"));
                }
                base.Response.End();
            }
        }
    }
}
