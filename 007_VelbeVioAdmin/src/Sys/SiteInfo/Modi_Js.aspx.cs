/*
 * Edits the front-end script file js/FrontJS.js. A "save" action writes the posted JsContent to
 * that file and shows an alert. Any other request reads the current file into Content for the
 * editor markup.
 */
using System;
using System.IO;
using Base;
using Base.Cache;
using Base.IO;
using Web.UI;
using Base.Fun;
using Web.Language;
using VelbeVio.Window;

namespace VelbeVio.Admin.Sys.SiteInfo
{
    public partial class Modi_Js : Permissions
    {
        protected string Content = "";
        protected string action = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            if (action.Equals("save"))
            {
                Content = Fetch.post("JsContent");
                // After a save, Content holds the posted text, so the page shows what was just
                // written.
                Web.UI.File.createfile(Content, "/js/FrontJS.js");                
                WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("修改文件成功。"));
            }
            else
            {
                Content = Base.IO.File.ReadFile(Management.RealDirectory() + "js/FrontJS.js"); 
            }
        }
    }
}
