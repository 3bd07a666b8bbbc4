/*
 * For a logged-in user with a non-empty FileName, calls WebFile.Down on that name; otherwise it
 * writes nothing. The response then ends in every case. The class derives from Page directly, so
 * the login check is the only gate here.
 */
using System;
using System.Web;
using Base.Fun;
using Web.UI;
using Web.UI.Admin.Manager;

namespace VelbeVio.Admin.Sys.WebFile
{
    public partial class Operate : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Users.CheckLogin()) {
                string filename = Fetch.getpost("FileName");
                if (filename.Length > 0) {
                    Web.UI.Admin.NoTable.WebFile.Down(filename);
                }
            }
            Response.End();
        }
    }
}
