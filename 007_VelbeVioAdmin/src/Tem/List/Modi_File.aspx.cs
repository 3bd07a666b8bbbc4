/*
 * Lets the template manager view, save or fetch files belonging to one template list entry, driven
 * by the posted FileName, action and ListID. The list's parent folder is resolved and swapped into
 * the "[$Path$]" placeholder. "save" writes posted text to disk and "down" downloads a remote
 * image, script or stylesheet into the list folder; both end the response there. Otherwise
 * FileContent is filled with HTML for the page markup. IsInTemplateFolder guards both reading and
 * saving local text files.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Base.Fun;
using Base.IO;
using Base.Log;
using VelbeVio.Window;
using Web.Language;
using Web.UI.Admin.Tem;

namespace VelbeVio.Admin.Tem.List
{
    /// <summary>
    /// 文件管理
    /// </summary>
    public partial class Modi_File : Web.UI.Permissions
    {

        /// <summary>
        /// 文本内容
        /// </summary>
        protected string FileContent = "";

        /// <summary>
        /// 页面加载事件
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">参数</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            //文件地址
            string FileName = Fetch.getpost("FileName");
            //操作
            string action = Fetch.getpost("action");
            string ListID = Fetch.getpost("ListID");

            // A missing file name or a non-numeric ListID skips all work and answers with an error
            // alert.
            if (!string.IsNullOrEmpty(FileName) && fun.pnumeric(ListID))
            {
                //物理路径
                string FileRealPath = Management.RealDirectory();

                Web.UI.Admin.Tem.List ilist = new Web.UI.Admin.Tem.List();
                string ParentPath = ilist.ReadParentPath(ListID);
                // An empty parent path leaves FileContent empty, so the page renders with nothing
                // to show.
                if (ParentPath.Length > 0)
                {


                    ParentPath = "/Template/" + ParentPath + "";

                    // Example: ParentPath "blue" becomes "/Template/blue", so
                    // "[$Path$]/index.html" resolves to "/Template/blue/index.html", relative to
                    // the physical site root.
                    string TrueFileName = FileName.Replace("[$Path$]", ParentPath);

                    //文件后缀
                    string filext = File.FileExt(TrueFileName);

                    //执行是保存
                    if (action.Equals("save"))
                    {
                        //进入页面
                        if (".txt.js.xml.css.html.htm".Contains(filext) && IsInTemplateFolder(FileRealPath, TrueFileName))
                        {
                            //返回文件内容
                            FileContent = Fetch.post("FileContent");

                            File.createfile(FileContent, FileRealPath + TrueFileName);
                            
                            Log.Add(LogType.Edit, Language.getKeyValue("文件内容修改"));

                            WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("成功：修改文件内容成功。"));
                        }
                        // Ends the response whether or not the extension and folder checks passed,
                        // so a save request never falls through to the preview code below.
                        Response.End();

                    }
                    if (action.Equals("down"))
                    {
                        //开始拷贝图片

                        if (FileName.Contains("://") || FileName.StartsWith("//"))
                        {
                            if (".jpg.bmp.png.jpeg.gif".Contains(filext))
                            {
                                string ImgName = File.GetFileName(FileName);

                                // The file lands in the list's own Images folder under the same
                                // name it has in the URL.
                                Base.Network.Down.Download(FileName, FileRealPath + ParentPath + "/Images/", ImgName);

                                // Answers with the placeholder form of the new path rather than
                                // the physical path, so the caller can store a template-relative
                                // reference.
                                Response.Write("[$Path$]/Images/" + ImgName);
                            }
                            else if (".js.css".Contains(filext))
                            {
                                string ImgName = File.GetFileName(FileName);

                                Base.Network.Down.Download(FileName, FileRealPath + ParentPath + "/Js/", ImgName);

                                Response.Write("[$Path$]/Js/" + ImgName);
                            }
                        }
                        // Any other remote file type, or a non-remote name, gets an empty
                        // response.
                        Response.End();

                    }


                    //进入页面
                    if (".txt.js.xml.css.html.htm".Contains(filext))
                    {
                        // Only text files that resolve inside the Template folder are read; the
                        // content is HTML-encoded so markup in the file shows as text inside the
                        // textarea.
                        if (IsInTemplateFolder(FileRealPath, TrueFileName))
                        {
                            //返回文件内容
                            FileContent = "<textarea name=\"FileContent\" style=\"width:0px;height:0px;resize:none;font-size:14px\" id=\"FileContent\">" +
                                          System.Web.HttpUtility.HtmlEncode(File.ReadFile(FileRealPath + TrueFileName)) +
                                          "</textarea><script type=\"text/javascript\">var w = (Ww - 36);var h = (Wh - 72);$id('FileContent').style.width = w + 'px';$id('FileContent').style.height = h + 'px';</script>";
                        }
                    }
                    else if (".jpg.bmp.png.jpeg.gif".Contains(filext))
                    {
                        // Images are previewed only when the name is a remote or protocol-relative
                        // URL; a local image name leaves FileContent empty.
                        if ((FileName.Contains("://") || FileName.StartsWith("//")))
                        {
                            FileContent = "<div style=\"width:500px;height:400px;overflow:auto;\" id=\"FileContent\"><img src=\"" +
                                          System.Web.HttpUtility.HtmlAttributeEncode(FileName) + "\"/></div>";
                        }
                    }
                    else if (".js.css".Contains(filext))
                    {
                        if ((FileName.Contains("://") || FileName.StartsWith("//")))
                        {
                            FileContent = "<div style=\"width:500px;height:400px;overflow:auto;\" id=\"FileContent\"><pre>" +
                       Base.Web.WebContent.Read(FileName) + "<pre></div>";
                        }
                    }
                    else
                    {
                        // Extensions outside the handled lists get an error naming the extension
                        // without its leading dot.
                        WindowsReturn.WindowsReturnAlert(false,
                                                         Language.getKeyValue("错误：暂不支持此文件格式") + "{" + filext.TrimStart('.') +
                                                         "}。", true);
                        Response.End();
                    }
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                Response.End();
            }
        }

        /// <summary>
        /// 判断文件是否位于模板目录内
        /// </summary>
        private static bool IsInTemplateFolder(string realPath, string fileName)
        {
            try
            {
                // The trailing separator keeps a sibling such as "TemplateOld" from passing the
                // prefix test against "Template".
                string root = System.IO.Path.GetFullPath(realPath + "Template").TrimEnd('\\', '/') +
                              System.IO.Path.DirectorySeparatorChar;
                // GetFullPath collapses ".." segments first, so a name that climbs out of the
                // Template folder resolves outside root and fails the check.
                string full = System.IO.Path.GetFullPath(realPath + fileName);
                return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                // Paths GetFullPath cannot resolve, such as ones with invalid characters, are
                // treated as outside the folder.
                return false;
            }
        }

    }
}
