/*
 * Deletes the records in the comma-separated ID value through Arti_Pic.Del after checking that the
 * value, with commas removed, passes fun.pnumeric. For example, "3,5" is checked as "35".
 */
using System;
using Base.Fun;
using Web.UI.Admin;
using Web.Language;

namespace VelbeVio.Admin.Sys.Files
{
    public class Del : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string ID = Fetch.getpost("ID");
            if (fun.pnumeric(ID.Replace(",", "")))
            {
                Arti_Pic.Del(ID);
                VelbeVio.Window.WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("删除成功！"));
            }
            else
            {
                VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
            }
            Response.End();
        }
    }
}
