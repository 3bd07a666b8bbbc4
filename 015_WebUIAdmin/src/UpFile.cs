using System.Web;
using Base.Fun;

namespace Web.UI.Admin
{
    /// <summary>
    /// 表单文件上传（H5 模式下直接提交的图片）
    /// </summary>
    public class UpFile
    {
        /// <summary>
        /// 把表单 inputName 提交的文件存到上传目录（按类型和日期分目录），返回文件的网站路径；
        /// 没有提交文件时返回空，出错时 error 为错误信息
        /// </summary>
        /// <param name="inputName">表单名</param>
        /// <param name="upFilePath">上传目录（网站路径）</param>
        /// <param name="upFileExt">允许的扩展名（jpg|gif）</param>
        /// <param name="upFileSize">最大大小（KB，0 不限）</param>
        /// <param name="upThumbImage">是否存为缩略图（文件名加 upThumbImageExt 标记）</param>
        /// <param name="upImageExt">文件名标记</param>
        /// <param name="upThumbImageExt">缩略图文件名标记，如 _t</param>
        /// <param name="oldFile">覆盖的原文件（网站路径），空为新文件</param>
        /// <param name="error">错误信息</param>
        public static string upFile(string inputName, string upFilePath, string upFileExt, int upFileSize, bool upThumbImage, string upImageExt, string upThumbImageExt, string oldFile, ref string error)
        {
            error = "";
            HttpPostedFile file = HttpContext.Current.Request.Files[inputName];
            if (file == null || file.FileName.Length.Equals(0))
            {
                return "";
            }
            Base.UpFiles.UpFiles up = new Base.UpFiles.UpFiles();
            up.AllowExt = upFileExt ?? "";
            up.MaxFileSize = upFileSize;
            up.UpThumbImage = upThumbImage;
            up.UpImageExt = upImageExt;
            up.UpThumbImageExt = upThumbImageExt;
            // FolderName puts the site root before the folder itself: the folder stays the site's path.
            up.UploadFile(file, upFilePath, string.IsNullOrEmpty(oldFile) ? "" : Management.RealDirectory(oldFile));
            if (!up.ExceptionID.Equals(0))
            {
                error = up.Message;
                return "";
            }
            string root = Management.RealDirectory();
            string url = up.FileName.StartsWith(root) ? up.FileName.Substring(root.Length) : up.FileName;
            return "/" + url.Replace("\\", "/").TrimStart('/');
        }
    }
}
