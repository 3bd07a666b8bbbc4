/*
 * Deletes the layout whose id passes fun.pnumeric, then shows the alert and reloads the whole
 * flexLayout grid; an invalid id just ends the response.
 */
namespace VelbeVio.Admin.Content.Model_Layout
{
    using Base.Fun;
    using VelbeVio.Admin.Content;
    using VelbeVio.Window;
    using VelbeVio.Window.List.Grid;
    using System;
    using Web.Language;
    using Web.UI;

    public class Del : Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Fetch.getpost("id");
            if (fun.pnumeric(id))
            {
                Web.UI.Admin.Content.Model_Layout.LayoutDel(id);
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("删除成功！"));
                base.Response.Write(GridReload.flexReload("flexLayout", true));
            }
            base.Response.End();
        }
    }
}
