/*
 * Reads the action, the Id (passed through IsZero) and the page number into fields for the markup.
 * The page number is read only from the posted form and falls back to "1" when it is not numeric.
 */
using System;
using Web.UI.Admin.Tem;
using Web.UI;
using Web.Model.Admin.Tem;
using Web.UI.Admin;
using Base.Fun;

using Web.Language;
using Web.UI.Admin.System;

public partial class Admin_System_Task_Lists_View : Permissions
{
    protected string page = "1";
    protected string action = "";
    protected string AtId = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        //方法
        action = Fetch.getpost("action");
        //---标签ID
        AtId = Fetch.getpost("Id").IsZero();
        //---当前页
        page = Fetch.post("page");
        //---Action 方法
        if (!page.pnumeric())
        {
            page = "1";
        }
    }
}
