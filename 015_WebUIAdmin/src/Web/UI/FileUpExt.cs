/*
 * Prepares upload rules and post-upload images for fields. FileExtString turns a field's file-type
 * setting into a "|ext|ext|" list and fills in a missing size from the site settings, changing
 * both arguments in place. SysCutPic asks picfun to build a cut copy of an uploaded image, and
 * when that works it rewrites the physical and web paths to point at the new file.
 */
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
            // The site settings are read on every call, even when both arguments are already
            // complete.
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
                // "File" and empty use the site list. Any other value that is not a named type is
                // kept as a literal extension list.
                case "":
                    ExtName = site.UpFileExt ?? "";
                    break;
            }
            // Example: "rar,.zip" becomes "rar|.zip", then "rar|zip", and finally "|rar|zip|". The
            // outer pipes allow a match on "|ext|" without partial hits.
            ExtName = "|" + ExtName.Replace(",", "|").Replace(".", "").Trim('|') + "|";
            // The site size is used when ExtSize fails fun.pnumeric or when fun.IsZero returns "0"
            // for it.
            if (!fun.pnumeric(ExtSize) || fun.IsZero(ExtSize).Equals("0"))
            {
                ExtSize = fun.IsZero(site.UpFileSize);
            }
        }

        /// <summary>
        /// 按切图方式（cut、cen、hwc、h、w）把已上传的图片切成新图，RealPath 与 WebPath 换成新图的路径；
        /// Logo 为 "1" 时加水印，IsDelOld 时删除原图。没有切图方式或宽高时不切，返回 false
        /// </summary>
        public static bool SysCutPic(string CutType, string Logo, string Width, string Height, ref string RealPath, ref string WebPath, bool IsDelOld)
        {
            // An empty or "user" cut type, or neither width nor height passing fun.pnumeric,
            // leaves both paths untouched.
            if (CutType.Length == 0 || CutType.Equals("user") || !(fun.pnumeric(Width) || fun.pnumeric(Height)))
            {
                return false;
            }
            int r = System.Math.Max(RealPath.LastIndexOf('/'), RealPath.LastIndexOf('\\')) + 1;
            int w = System.Math.Max(WebPath.LastIndexOf('/'), WebPath.LastIndexOf('\\')) + 1;
            string Dir = RealPath.Substring(0, r), OldName = RealPath.Substring(r);
            string NewName = picfun.GetSrc.HtmlSrcUrl(Dir, OldName, fun.IsZero(Width), fun.IsZero(Height), CutType, Logo.Equals("1"));
            // The paths change only when picfun gives a different name and that file exists in the
            // same folder.
            if (NewName.Length == 0 || NewName.Equals(OldName) || !System.IO.File.Exists(Dir + NewName))
            {
                return false;
            }
            if (IsDelOld)
            {
                Base.IO.File.DelFileNoDir(RealPath);
                // Also removes the "<name>_Log.config" file next to the image; for example,
                // "a.jpg" gives "a_Log.config".
                Base.IO.File.DelFileNoDir(Dir + OldName.Substring(0, OldName.LastIndexOf('.') < 0 ? OldName.Length : OldName.LastIndexOf('.')) + "_Log.config");
            }
            RealPath = Dir + NewName;
            // The web path keeps its own folder and takes only the new file name.
            WebPath = WebPath.Substring(0, w) + NewName;
            return true;
        }
    }
}
