/*
 * Deletes one stylesheet from a template class directory and keeps the class default consistent.
 * The name must be non-empty and free of '/', '\' and ':', ClassID must be numeric, and the class
 * must exist with a non-empty path. If the deleted file was the one named in default.yq, the first
 * remaining .css becomes the default and its content is regenerated as the class CSS. When none
 * remain, default.yq and Style/All.css are removed and the CSS time and list CSS are updated.
 * Nothing is written to the response.
 */
using System;
using Base.Fun;
using Web.UI;
using Base.IO;
using System.Collections.Generic;
using Web.UI.Admin.Tem;

namespace VelbeVio.Admin.Tem.Class
{
    /// <summary>
    /// Del
    /// </summary>
    public class Del_Css : Permissions
    {
        /// <summary>
        /// Page_Load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            string Css = Fetch.getpost("id");
            string ClassID = Fetch.getpost("ClassID");
            if (!string.IsNullOrEmpty(Css)&&Css.IndexOfAny(new[] { '/', '\\', ':' }) < 0&&fun.pnumeric(ClassID))
            {
                //查看类别
                var BllClass = new Web.UI.Admin.Tem.Class();
                var Class = BllClass.View(ClassID);
                if (Class != null)
                {
                    string Path = Class.Path;
                    if (Path.Length > 0)
                    {
                        string realpath = Management.RealDirectory("/Template/" + Path + "/");
                        // default.yq is read before the delete, so the comparison below still sees
                        // the old default name.
                        string str = Base.IO.File.ReadFile(realpath + "default.yq");
                        Base.IO.File.DelFileNoDir(realpath + Css + ".css");
                        // default.yq holds the bare name without ".css", the same form as the id
                        // parameter, so an exact comparison is used.
                        if (str.Equals(Css))
                        {
                            var dirfile = Base.IO.Dir.ReadDirFile(realpath, "", false, "*.css");
                            if (dirfile.Count>0)
                            {
                                // The text before the first dot becomes the new default name:
                                // "blue.css" gives "blue", and so does "blue.dark.css".
                                str=dirfile[0].ToString().Split('.')[0] ;
                                Base.IO.File.createfile(str, realpath + "default.yq");
                                string Css1=Base.IO.File.ReadFile(realpath +dirfile[0].ToString());
                                Web.UI.Admin.Tem.Class.CreateClassCss(Css1,Path);
                            }
                            else
                            {
                                Base.IO.File.DelFileNoDir(realpath+"default.yq");
                                Base.IO.File.DelFileNoDir(realpath+"Style/All.css");
                                Web.UI.Admin.Tem.Class.ModiCssTime(ClassID);
                                Web.UI.Admin.Tem.List.CreateCss("4", ClassID);
                            }
                        }
                    }
                }

            }
        }
    } 
}
