/*
 * Makes a named stylesheet the default for a template class: its name is written to default.yq,
 * and its content goes to CreateClassCss for the class path. The name must be non-empty without
 * '/', '\' or ':', ClassID must be numeric, and the class must exist; in every case the response
 * ends with no body.
 */
using System;
using Base.Fun;
using Web.UI;
using Base.IO;
using Web.BLL;
using Web.UI.Admin.Manager;
using Web.UI.Admin.Tem;

namespace VelbeVio.Admin.Tem.Class
{
    /// <summary>
    /// Operate_Css
    /// </summary>
    public class Operate_Css : Permissions
    {
        /// <summary>
        /// Page_Load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            string FileName = Fetch.getpost("FileName");
            string ClassID = Fetch.getpost("ClassID");
            if (!string.IsNullOrEmpty(FileName)&&FileName.IndexOfAny(new[] { '/', '\\', ':' }) < 0&&fun.pnumeric(ClassID))
            {
                //查看类别
                var BllClass = new Web.UI.Admin.Tem.Class();
                var Class =BllClass.View(ClassID);
                if (Class!=null)
                {
                    string Path = Class.Path;
                    string realpath = Management.RealDirectory("/Template/" + Path + "/");
                    // The file content is read before default.yq is overwritten.
                    string Css= Base.IO.File.ReadFile(realpath + FileName + ".css");
                    Base.IO.File.createfile(FileName, realpath + "default.yq");
                    Web.UI.Admin.Tem.Class.CreateClassCss(Css, Path);
                }
            }
            Response.End();
        }
    }
}
