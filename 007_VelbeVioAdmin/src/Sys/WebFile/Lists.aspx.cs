/*
 * Reads the AutoTimePlay app setting into AutoTaskPlay for the list page. action is left empty.
 */
using Base;
using Web.Model;
using Web.UI;
using Base.Fun;

namespace VelbeVio.Admin.Sys.WebFile
{
    public partial class Lists : Permissions
    {
        protected string AutoTaskPlay = "",action="";
        protected void Page_Load(object sender, System.EventArgs e)
        {
            AutoTaskPlay = fun.getapp("AutoTimePlay");
        }
    }
}
