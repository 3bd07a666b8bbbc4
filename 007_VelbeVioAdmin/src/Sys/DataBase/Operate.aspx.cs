/*
 * Sends the backup file named by FileName through DataBase.Down. The page derives from Page rather
 * than Permissions, so its only gate is Users.CheckLogin. The response ends whether or not
 * anything was sent.
 */
using System;
using System.Web.UI;
using Base.Fun;
using Base.IO;
using Web.UI.Admin.Manager;
using Web.UI.Admin.System;

namespace VelbeVio.Admin.Sys.DataBase
{
    public class Operate : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Users.CheckLogin())
            {
                string FileName = Fetch.getpost("FileName");
                if (FileName.Length > 0)
                {
                    Web.UI.Admin.System.DataBase.Down(FileName);
                }
            }
            Response.End();
        }
    }
}
