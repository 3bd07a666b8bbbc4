/*
 * Writes a plugin's Help/JsFile.htm fragment for the plugin folder given in Path, after filling
 * two placeholders. [CSS] becomes a set of option elements, one per folder under the plugin's Css
 * directory, each labelled by that folder's Name.txt or else by the folder name. [CSSBUTTON]
 * becomes a button that opens Modi.aspx for the folder chosen in the CssStyle select. Nothing is
 * written when Path is empty or the help file is missing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Web.UI;
using Web.UI.Admin.Plus;
using Web.UI.Admin.Manager;
using Base.Fun;
using Web.Model.Admin.Plus;
using Web.BLL.Admin.Plus;
using Base.IO;
using Web.Language;
using VelbeVio.Window;

namespace VelbeVio.Admin.Plus.Management
{
    public partial class Lists_Read :Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {            
            //路径
            string Path = Fetch.getpost("Path");
            //判断操作
            if (Path.Length > 0)
            {
                // The help file is looked up under GetDirectory, while the Css folders and their
                // Name.txt files are read under RealDirectory.
                string PublicDirectory = Base.Fun.Management.GetDirectory();
                string RealDirectory = Base.Fun.Management.RealDirectory();
                if (Base.IO.File.isexist(PublicDirectory + "Plus/" + Path + "/Help/JsFile.htm"))
                {
                    string resultString = Base.IO.File.ReadFile(PublicDirectory + "Plus/" + Path + "/Help/JsFile.htm");
                    StringBuilder StrSb = new StringBuilder();
                    // The Css folder is read only when the placeholder is present, and every
                    // occurrence gets the same option list. For example, folders Blue and Red,
                    // where only Blue has a Name.txt containing "Blue style", give <option
                    // value="Blue">Blue style</option><option value="Red">Red</option>.
                    if (resultString.Contains("[CSS]"))
                    {
                        List<string> StyleDir = Base.IO.Dir.ReadDir(RealDirectory + "Plus/" + Path + "/Css");
                        //读取要替换的内容，不让代码多次调用文件
                        foreach (string sd in StyleDir)
                        {
                            if (Base.IO.File.isexist(RealDirectory + "Plus/" + Path + "/Css/" + sd + "/Name.txt"))
                            {
                                StrSb.Append("<option value=\"" + sd + "\">" + Base.IO.File.ReadFile(RealDirectory + "Plus/" + Path + "/Css/" + sd + "/Name.txt") + "</option>");
                            }
                            else
                            {
                                StrSb.Append("<option value=\"" + sd + "\">" + sd + "</option>");
                            }
                        }
                        resultString = resultString.Replace("[CSS]", StrSb.ToString());
                    }
                    if (resultString.Contains("[CSSBUTTON]"))
                    {
                        // Path is URL-encoded into the Modi.aspx link, but Dir is appended in the
                        // browser at click time from the select named CssStyle.
                        resultString = resultString.Replace("[CSSBUTTON]", "<span style=\"float:right;\"><input type=\"button\" icon=\"icon-edit\" onclick=\"CreateWindow('Plus/Management/Modi.aspx?Path=" + Server.UrlEncode(Path) + "&Dir='+$('select[name=CssStyle]').val(), '" + Language.getKeyValue("修改样式内容") + "', 'Plus/Management/Modi.aspx?action=save', '600', '400', 'FileContentModi');\" value=\"" + Language.getKeyValue("修改") + "\" /></span>");
                    }
                    Response.Write(resultString);
                }
            }
            Response.End();
        }//end Page_Load
    }//end class
}
