/*
 * Deletes an index definition by the id after fun.NoCon and alerts success or failure from
 * Model_Sort.Del; an empty id produces no output.
 */
namespace VelbeVio.Admin.Content.Model_Sort
{
    using Base.Fun;
    using VelbeVio.Admin.Content;
    using VelbeVio.Window;
    using System;
    using Web.Language;
    using Web.UI;

    public class Del : Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = fun.NoCon(Fetch.getpost("id"));
            if (!string.IsNullOrEmpty(id))
            {
                if (new Web.UI.Admin.Content.Model_Sort().Del(id))
                {
                    WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("删除成功！"));
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("删除失败！"));
                }
            }
            base.Response.End();
        }
    }
}
