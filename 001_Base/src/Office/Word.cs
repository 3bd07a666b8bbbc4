/*
 * Converts a Word document into HTML text. Aspose.Words saves the document as a temporary .html
 * file under the upload path, and the text is read back and cleaned. Image src values are then
 * rooted at the upload folder. Images that are not JPEG or GIF are re-saved as .jpg, and their
 * references are rewritten. The temporary HTML file is deleted before the text is returned.
 */
using System;
using System.Web;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO.Compression;
using System.Xml.XPath;
using System.Xml.Xsl;
using Base.EditorCode;
using System.Web.Security;
using System.Drawing;
using Base.Fun;
using Base.Xml;
using Base.Error;
using Base.IO;

namespace Base.Office
{
    public class Word
    {
        //选择文件名
        public string fileName = "";
        /// <summary>
        /// Passed to FileUploadPath to decide where the HTML file is written.
        /// </summary>
        public string UploadFilePath = "";
        /// <summary>
        /// Holds the message of the last conversion error; WordToHtml never clears it.
        /// </summary>
        public string ErrorString = "";
        public Word()
        {
        }

        /// <summary>
        /// Returns an empty string when fileName fails isexist() or when the conversion throws.
        /// </summary>
        public string WordToHtml()
        {
            string content = ""; ;
            if (fileName.isexist())
            {
                string ScriptPath = Management.RealDirectory();
                string sOnlyPath = Base.UpFiles.UpFiles.FileUploadPath(UploadFilePath, "");
                string sPath = ScriptPath + sOnlyPath + ".html";
                Base.IO.Dir.CheckDir(Base.IO.Dir.ReMoveFileName(sPath));
                // Keeps the path up to and including the last slash, so /a/b/name gives /a/b/.
                string directoryName = sOnlyPath.Substring(0, sOnlyPath.LastIndexOf("/") + 1);

                try
                {
                    //调用aspose.word实例
                    Aspose.Words.Document doc = new Aspose.Words.Document(fileName);
                    doc.Save(sPath, Aspose.Words.SaveFormat.Html);
                    content = Base.IO.File.ReadFile(sPath);

                    doc = null;
                }
                catch (Exception ex)
                {
                    ErrorString = ex.Message;
                    Base.Error.Error.WriteError(ex);
                }

                // Skipped when the conversion failed. The delete below still runs, and File.Delete
                // does not throw for a file that is not there.
                if (content.Length > 0)
                {
                    content = content.CleanWordHtml();
                    // Prefixes every src value with the folder, so src="x.png" becomes
                    // src="/a/b/x.png" when sOnlyPath is /a/b/name.
                    content = content.Replace("src=\"", "src=\"" + directoryName);
                    var urlArr = EditorCode.EditorCode.GetImgUrl(content, "IMG");
                    var scriptPath = Management.RealDirectory();
                    foreach (var url in urlArr)
                    {
                        //转换文件为jpg
                        if (!url.ToLower().EndsWith(".jpg") && !url.ToLower().EndsWith(".gif"))
                        {
                            // Swaps the extension for .jpg: /a/b/x.png becomes /a/b/x.jpg.
                            var rightName = url.Substring(0, url.LastIndexOf(".")) + ".jpg";
                            if (System.IO.File.Exists(scriptPath + url))
                            {
                                try
                                {
                                    var image = System.Drawing.Image.FromFile(scriptPath + url);
                                    image.Save(scriptPath + rightName, System.Drawing.Imaging.ImageFormat.Jpeg);
                                    image.Dispose();
                                    // Replace rewrites every occurrence of the old URL in the
                                    // text.
                                    content = content.Replace(url, rightName);
                                }
                                catch (Exception)
                                {

                                }
                            }
                        }
                    }

                }
                // The HTML file is only temporary; its text is already held in content.
                System.IO.File.Delete(sPath.ToString());
            }

            return content;
        }
    }
}
