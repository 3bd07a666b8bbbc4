/*
 * Scans the validationEngine folder for jquery.validationEngine-* files and writes one <option>
 * per file. Each option holds the locale part of the file name. Output is produced only for
 * self-referred, logged-in requests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Base.Fun;
using Web.UI.Admin.Manager;
using Base.IO;


namespace VelbeVio.Admin.AdminFun
{
    public partial class FromSubmitLanguage : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (fun.IsSelfRefer() && Users.CheckLogin())
            {
                StringBuilder SacnString = new StringBuilder();
                List<string> list_file = Dir.ReadDirFile(Management.RealDirectory("/js/Form/validationEngine/"));
                foreach (string Sacn in list_file)
                {
                    if (Sacn.Contains("jquery.validationEngine-"))
                    {
                        // The text between the first '-' and the next '.' is used; for example,
                        // "jquery.validationEngine-en.js" gives "en".
                        SacnString.Append("<option>" + Sacn.Split('-')[1].Split('.')[0] + "</option>");
                    }
                }
                Response.Write(SacnString.ToString());
            }
        }
    }
}
