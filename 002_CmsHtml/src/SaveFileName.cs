/*
 * Saves HTML to disk through Base.IO.File.createfile, which takes the content first, then the file
 * name and the encoding.
 */
using System.IO;
using Base;
using System.Web;

namespace CmsHtml
{
    class SaveFileName
    {

        public static void SaveFile(string fileName, string fileContent, string fileEnCode)
        {

            Base.IO.File.createfile(fileContent, fileName, fileEnCode);
        }
    }
}
