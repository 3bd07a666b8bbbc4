using System;
using System.Web.UI;
using Base.Fun;
using Base.IO;
using Web.UI.Admin.System;

namespace VelbeVio.Admin.Sys.SiteInfo
{
    public class Link : Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string servername = Fetch.GetDoMain();
            servername = servername.TrimEnd('/');
            bool iswww;
            if (!fun.IsIP(servername.Split(':')[0]))
            {
                iswww = false;
                if (servername.Contains("com.") || servername.Contains("net.") || servername.Contains("org.") || servername.Contains("gov."))
                {
                    if (servername.Split('.').Length == 3)
                    {
                        iswww = true;
                    }
                }
                else if (servername.Split('.').Length == 2)
                {
                    iswww = true;
                }

                if (iswww)
                {
                    servername = "www." + servername;
                }
            }
     
            servername = servername + Management.GetDirectory();

            // Both URLs start with "//" and carry no scheme.
            string nr = "[InternetShortcut]\r\nURL=//" + servername + "\r\nIDList=\r\nIconFile=//" + servername + "images/favicon.ico\r\nIconIndex=1\r\n[{000214A0-0000-0000-C000-000000000046}]\r\nProp3=19,2";
            var sinfo = new Web.UI.Admin.System.SiteInfo().GetInfo();
            File.DownFile(sinfo.WebName + ".url", nr, "");

            Response.End();
        }
    }
}
