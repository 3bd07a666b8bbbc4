/*
 * Deletes one field of a content model, given by id and ModelID, and reports the outcome as an
 * alert.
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
using Web.UI.Admin.Content;
using Web.UI.Admin.Manager;

namespace VelbeVio.Admin.Content.Model_Field
{
    public partial class Del : Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string ID = Fetch.getpost("id");
            string modelID = Fetch.getpost("ModelID");

            // Both values must pass fun.pnumeric as posted; unlike the model delete page, commas
            // are not stripped from the id first.
            if (fun.pnumeric(ID) && fun.pnumeric(modelID))
            {
                bool flag = Web.UI.Admin.Content.Model_Field.Del(modelID, ID);
                if (flag)
                {
                    WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("删除成功！"));
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("删除失败！"));
                }
            }
            // Runs on every path, so failed checks return an empty response.
            Response.End();
        }
    }
}
