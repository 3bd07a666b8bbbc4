/*
 * Prepares the template class list page. It exposes the page number, the template group id and,
 * for the view action, the selected class and whether its list may be viewed. A non-numeric posted
 * page becomes "1", and a missing or zero MdbId falls back to Mdb.ViewListOne. When a numeric
 * classid comes with the view action, GetPage replaces the page number with one computed from the
 * group filter and that class id.
 */
using System;
using Base.Fun;
using Web.UI;
using VelbeVio.Window.List.Grid;
using Web.BLL;
using System.Collections.Generic;
using Web.UI.Admin.Manager;
using Web.UI.Admin.Tem;

namespace VelbeVio.Admin.Tem.Class
{
    /// <summary>
    /// View
    /// </summary>
    public class Lists : Permissions
    {
        protected string page = "";
        protected string action = "";
        protected string MdbId = "";
        protected string classid = "";
        protected bool ListIsView = false; 
        /// <summary>
        /// Page_Load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            page = Fetch.post("page");
            if (!fun.pnumeric(page))
            {
                page = "1";
            }
            MdbId = Fetch.getpost("MdbId");
            if (!fun.NumericNoZero(MdbId))
            {
                MdbId = Web.UI.Admin.Tem.Mdb.ViewListOne();
            }
            if (action.Equals("view"))
            {
                // True when the current user has View permission on Tem/List/Lists.aspx under the
                // admin directory; it is checked only for the view action.
                ListIsView = Users.CheckPermission(Management.GetDirectory()+"Tem/List/Lists.aspx",Web.Model.AdminFileType.View);
                classid = Fetch.getpost("classid");
                if (fun.pnumeric(classid))
                {
                    page = Web.UI.Admin.Tem.Class.GetPage("Mdbid=" + MdbId, classid);
                }
            }
        }
    }
}
