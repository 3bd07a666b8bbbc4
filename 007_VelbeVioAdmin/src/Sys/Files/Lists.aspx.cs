/*
 * Prepares values for the file list markup. With action "view" it takes the crop path from site
 * info. When IsOpenSecondDomain is 1, it also takes the upload path and the picture domain URL;
 * otherwise those stay empty.
 */
using System;
using Base.Fun;
using Base.IO;
using Web.Language;
using Web.UI.Admin.System;

namespace VelbeVio.Admin.Sys.Files
{
    public class Lists : Web.UI.Permissions
    {
        protected string page = "";
        protected string action = "";
        protected string UploadUrl = "";
        protected string UploadWebUrl = "";
        protected string picCutUrl = "";
        protected string FileUrl = "";
        protected string AutoTaskPlay = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");

            if (action.Equals("view"))
            {
                var sinfo = new Web.UI.Admin.System.SiteInfo().GetInfo();
                picCutUrl = sinfo.CutPicPath;
                if (sinfo.IsOpenSecondDomain.Equals(1))
                {
                    UploadUrl = sinfo.UpFilePath;
                    UploadWebUrl = sinfo.PicDomainUrl;
                }
            }

            // FileUrl is URL-decoded here, so the markup receives the plain path. A non-numeric
            // page falls back to "1", as on the other list pages.
            FileUrl = Server.UrlDecode(Fetch.getpost("FileUrl"));
            page = Fetch.post("page");
            if (!fun.pnumeric(page))
            {
                page = "1";
            }
            AutoTaskPlay = fun.getapp("AutoTimePlay");
        }
    }
}
