using Base.Fun;

namespace Web.UI
{
    /// <summary>
    /// 上传文件的类型与大小限制
    /// </summary>
    public class FileUpExt
    {
        /// <summary>
        /// 把字段设置的文件类型（Pic、Video、Flash、File 或 "rar|zip" 这样的扩展名）换成
        /// "|jpg|gif|" 形式的扩展名列表；大小为 0 或空时取网站设置的上传大小
        /// </summary>
        public static void FileExtString(ref string ExtName, ref string ExtSize)
        {
            Web.Model.Admin.System.SiteInfo site = new Web.UI.Admin.System.SiteInfo().GetInfo();
            switch (ExtName)
            {
                case "Pic":
                    ExtName = "jpg|jpeg|gif|png|bmp|webp";
                    break;
                case "Video":
                    ExtName = "flv|mp4|avi|wmv|mpg|mpeg|mov|rm|rmvb|3gp|mkv|webm";
                    break;
                case "Flash":
                    ExtName = "swf";
                    break;
                case "File":
                case "":
                    ExtName = site.UpFileExt ?? "";
                    break;
            }
            ExtName = "|" + ExtName.Replace(",", "|").Replace(".", "").Trim('|') + "|";
            if (!fun.pnumeric(ExtSize) || fun.IsZero(ExtSize).Equals("0"))
            {
                ExtSize = fun.IsZero(site.UpFileSize);
            }
        }
    }
}
