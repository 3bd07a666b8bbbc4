/*
 * Reads action and the page number for the workflow list, using page "1" when the value fails
 * fun.pnumeric.
 */
using System;
using System.Web;
using Base;
using Web.UI;
using Base.Fun;
using Web.Language;

namespace VelbeVio.Admin.Sys.WorkFlow
{
    public partial class Lists:Permissions
    {
        protected string action = "";
        protected string page = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            action=Fetch.getpost("action");
            page = Fetch.getpost("page");
            if (!fun.pnumeric(page)) {
                page = "1";
            }
        }

    }
}
