/*
 * Deletes one or more extended style records named by a comma-separated id list and writes
 * whatever ListSpread.Del returns, passing the action value through as its first argument.
 */
using System;
using System.Web;
using VelbeVio.Window;
using Web.UI.Admin;
using Web.UI.Admin.Manager;
using Web.UI.Admin.Tem;
using Web.Language;
using Web.Model;
using Web.Model.Admin;
using Web.Model.Admin.Tem;
using Base.IO;
using Base.Fun;
using Web.UI;
namespace VelbeVio.Admin.Tem.Spread
{
    public partial class Del : Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string ids = Fetch.getpost("id");
            string backtwin = Fetch.getpost("action");
            // Commas are removed before the numeric check, so "3,15" is tested as "315"; any other
            // non-digit character yields the failure alert.
            if (fun.pnumeric(ids.Replace(",", "")))
            {
                Web.UI.Admin.Tem.ListSpread ls = new Web.UI.Admin.Tem.ListSpread();
                    Response.Write(ls.Del(backtwin, ids));                
            }
            else
            {
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("删除失败！"));
            }
            Response.End();
        }
    }
}
