/*
 * Checks and saves one uploaded file per call, and builds upload paths for an editor. UploadFile
 * checks the posted name, extension and size. It places the file under strUpPath plus a
 * category/year/month/day folder from GetFileExt, creating that folder through FilesManage. Images
 * (UpFileType 0) are re-encoded as JPEG, and other types are saved byte for byte. Results come
 * back as state: ExceptionID (0 success, 1 empty, 2 bad extension, 3 too large, 4 save failed)
 * with its Message text, plus FileName, UpFilePath, Width and Height. Setting UpFileType or
 * AllowExt replaces the allowed-extension list, so whichever is set last wins.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.IO;
using System.Web.UI.HtmlControls;
using System.Drawing;
using System.Drawing.Imaging;
using Base;
using Base.Fun;
namespace Base.UpFiles
{
    /// <summary>
    /// 上传操作类，文件按类型和日期保存在上传目录下
    /// </summary>
    public partial class UpFiles
    {
        /// <summary>
        /// Leaves the allowed list unset. UpFileType or AllowExt must be set before uploading,
        /// because CheckExtFile walks that list.
        /// </summary>
        public UpFiles()
        {
            objFiles = new FilesManage();
        }
        public UpFiles(int intFileType)
        {
            objFiles = new FilesManage();
            UpFileType = intFileType;
            _UpFilePath = "";
        }
        /// <summary>
        /// bolUpThumbImage only changes the name marker and leaves UpFilePath empty; this class
        /// does not resize images.
        /// </summary>
        public UpFiles(int intFileType, bool bolUpThumbImage)
        {
            objFiles = new FilesManage();
            UpFileType = intFileType;
            _UpThumbImage = bolUpThumbImage;
            _UpFilePath = "";
        }

        #region 检查扩展名
        /// <summary>
        /// The blocked list is checked first, so an extension in NoAllowExt is rejected even if
        /// AllowExt lists it; AllowExt "exe|zip" still rejects .exe. Only a lowercased comparison
        /// is made, so allowed entries must be lowercase with a leading dot to match.
        /// </summary>
        private bool CheckExtFile(string strFileExt)
        {

            bool flag = true;
            foreach (string s in NoAllowExt)
            {
                if (strFileExt.ToLower() == s)
                {
                    flag = false;
                    break;
                }
            }
            if (flag)
            {
                //如果是允许文件类型时返回TRUE 不允许返回FALSE
                flag = false;
                foreach (string s in _AllowExt)
                {
                    if (strFileExt.ToLower() == s)
                    {
                        flag = true;
                        break;
                    }
                    flag = false;
                }

            }
            return flag;
        }
        #endregion

        #region 属性
        public int PathDepth
        {
            get { return objFiles.PathDepth; }
            set { objFiles.PathDepth = value; }
        }

        #endregion

        #region 上传文件
        /// <summary>
        /// Takes the posted file out of the HTML input control and uploads it with the same paths.
        /// </summary>
        public void UploadFile(HtmlInputFile uFile, string strUpPath, string strOldUpPath)
        {
            HttpPostedFile hpf = uFile.PostedFile;
            UploadFile(hpf,strUpPath,strOldUpPath);
        }
         public void UploadFile(HttpPostedFile uFile, string strUpPath, string strOldUpPath)
        {
            _UpFilePath = "";
            // A file name with one character or none counts as no file and sets ExceptionID to 1.
            if (uFile.FileName.Length > 1)
            {
                HttpPostedFile hpf = uFile;
                _yFileName = hpf.FileName;
                // Path.GetExtension keeps the leading dot, so "Photo.JPG" gives ".jpg", which
                // matches the dotted entries in both extension lists.
                string strFileExt = Path.GetExtension(hpf.FileName).ToString().ToLower();
                if (hpf == null)
                {
                    ExceptionID = 1;
                    return;
                }
                if (!CheckExtFile(strFileExt))
                {
                    ExceptionID = 2;
                    return;
                }
                // MaxFileSize returns kilobytes times 1024, compared with ContentLength in bytes.
                // Setting 200 rejects files over 204800 bytes, and 0 means no limit.
                if (hpf.ContentLength > MaxFileSize && MaxFileSize != 0)
                {
                    ExceptionID = 3;
                    return;
                }
                // The relative folder is category/year/month/day with month and day unpadded, so
                // the ninth day gives "9", not "09". The category comes from GetFileExt, which
                // expects the extension without its dot.
                string strDatePath = GetFileExt(strFileExt.Trim('.')) + "/" + DateTime.Now.Year.ToString() + "/" + DateTime.Now.Month.ToString() + "/" + DateTime.Now.Day.ToString();
                objFiles.FolderName = strUpPath + strDatePath;
                // The dated folder is created before the file is written, even when strOldUpPath
                // later sends the file elsewhere.
                if (!objFiles.IsExistsFolder)
                {
                    objFiles.BuildFolder();
                }
                // The name is the long time text with colons removed plus fun.GetGuidRandom(10,
                // "0"). ToLongTimeString follows the current culture, so the exact characters vary
                // between machines.
                string strRandFileName = DateTime.Now.ToLongTimeString().Replace(":", "") + fun.GetGuidRandom(10, "0");

                // The marker is placed between the random name and the extension. UpFilePath is
                // only set on the non-thumbnail path; with UpThumbImage it keeps the empty value
                // set at the start of this method.
                if (UpThumbImage)
                {
                    strRandFileName = strRandFileName + UpThumbImageExt + strFileExt;
                }
                else
                {
                    strRandFileName = strRandFileName + UpImageExt + strFileExt;
                    UpFilePath = strDatePath + "/" + strRandFileName;
                }
                Image image;
                try
                {
                    
                    // Images are decoded and saved again as JPEG whatever their extension, which
                    // also provides Width and Height. All other types are saved byte for byte.
                    if (UpFileType == 0)
                    {
                        image = Image.FromStream(hpf.InputStream);
                        _Height = image.Height.ToString();
                        _Width = image.Width.ToString();
                        // A non-empty strOldUpPath overwrites that path instead of creating a new
                        // dated file, and FileName reports it.
                        if (strOldUpPath != "")
                        {
                            _FileName = strOldUpPath;
                            image.Save(strOldUpPath, ImageFormat.Jpeg);
                        }
                        else
                        {
                            _FileName = strUpPath + strDatePath + "/" + strRandFileName;
                            image.Save(objFiles.FolderName + "/" + strRandFileName, ImageFormat.Jpeg);
                        }
                        image.Dispose();
                    }
                    else
                    {
                        if (strOldUpPath != "")
                        {
                            _FileName = strOldUpPath;
                            hpf.SaveAs(strOldUpPath);
                        }
                        else
                        {
                            _FileName = strUpPath + strDatePath + "/" + strRandFileName;
                            hpf.SaveAs(objFiles.FolderName + "/" + strRandFileName);
                        }
                    }
                    ExceptionID = 0;
                }
                catch
                {
                    ExceptionID = 4;
                }
            }
            else
            {
                ExceptionID = 1;
            }
        }

        
        #endregion

        #region 设置允许的扩展名
        /// <summary>
        /// 设置允许的扩展名
        /// </summary>
        public string AllowExt
        {
            // Splits on "|" and gives each entry exactly one leading dot, so "jpg|.png||" yields
            // .jpg and .png with empty pieces skipped. It sets the type field to 1 directly,
            // bypassing the UpFileType setter, so the custom list is kept.
            set
            {
                _AllowExt = new List<string>();
                _AllowExt.Clear();
                string[] strAllowExt = value.ToString().Split('|');
                _UpFileType = 1;
                for (int i = 0; i < strAllowExt.Length; i++)
                {
                    if (strAllowExt[i].Length > 0)
                    {
                        _AllowExt.Add("." + strAllowExt[i].TrimStart('.'));
                    }
                }
            }
        }
        #endregion

        #region 处理异常结果
        public int ExceptionID
        {
            get { return _ExceptionID; }
            set { _ExceptionID = value; }
        }

        public string FileName
        {
            get { return _FileName; }
        }

        public string Height
        {
            get { return _Height; }
        }

        public int MaxFileSize
        {
            // Stored in kilobytes and read back in bytes, so setting 5 reads back as 5120.
            get { return _MaxFileSize * 1024; }
            set { _MaxFileSize = value; }
        }

        public string Message
        {
            get
            {
                // Any code outside 0 to 4 returns the previous message, which starts as null.
                switch (ExceptionID)
                {
                    case 0: //成功
                        _Message = "上传文件成功！";
                        break;
                    case 1:
                        _Message = "上传文件不能为空！";
                        break;
                    case 2:
                        _Message = "上传文件格式不合法";
                        break;
                    case 3:
                        _Message = "上传文件大小超过最大限制！";
                        break;
                    case 4:
                        _Message = "上传文件失败！";
                        break;
                }
                return _Message;
            }
        }
        #endregion

        #region 不允许的扩展名
        private List<string> NoAllowExt
        {
            get
            {
                // Rebuilt on every read. These extensions are rejected under every UpFileType and
                // every custom AllowExt.
                _NoAllowExt = new List<string>();
                _NoAllowExt.Add(".tif");       //彩色编码
                _NoAllowExt.Add(".dll");
                _NoAllowExt.Add(".exe");
                _NoAllowExt.Add(".asp");        //asp脚本
                _NoAllowExt.Add(".aspx");      //aspx脚本
                _NoAllowExt.Add(".asc");
                _NoAllowExt.Add(".asx");
                _NoAllowExt.Add(".ascx");
                _NoAllowExt.Add(".vbs");
                _NoAllowExt.Add(".cs");
                _NoAllowExt.Add(".vb");
                _NoAllowExt.Add(".php");     //php脚本
                _NoAllowExt.Add(".cgi");
                _NoAllowExt.Add(".jsp");     //jsp脚本
                _NoAllowExt.Add(".class");
                return _NoAllowExt;
            }
        }
        #endregion

        #region  上传文件名，用于多个文件上传后录入数据库，取出返回值用
        /// <summary>
        /// 上传文件名，用于多个文件上传后录入数据库，取出返回值用
        /// </summary>
        public string UpFilePath
        {
            get { return _UpFilePath; }
            set { _UpFilePath = value; }
        }
        #endregion

        #region 上传文件类型 0图片，1视频，2其它
        public int UpFileType
        {
            get { return _UpFileType; }
            set
            {
                // Each set discards any list given through AllowExt. Types other than 0 to 2 leave
                // the list empty, so every upload then fails with code 2.
                _UpFileType = value;
                _AllowExt = new List<string>();
                _AllowExt.Clear();
                if (_UpFileType == 0) //图片
                {
                    _AllowExt.Add(".jpg");
                    _AllowExt.Add(".gif");
                    _AllowExt.Add(".bmp");
                }
                else if (_UpFileType == 1) //视频
                {
                    _AllowExt.Add(".wmv");
                    _AllowExt.Add(".mpeg");
                    _AllowExt.Add(".mpg");
                    _AllowExt.Add(".asf");
                    _AllowExt.Add(".rm");
                    _AllowExt.Add(".wmv");
                    _AllowExt.Add(".wma");
                    _AllowExt.Add(".swf");
                }
                else if (_UpFileType == 2) //其它
                {
                    _AllowExt.Add(".rar");
                    _AllowExt.Add(".zip");
                    _AllowExt.Add(".7z");
                }
            }
        }
        #endregion

        #region 上传图片标记
        public string UpImageExt
        {
            get { return _UpImageExt; }
            set { _UpImageExt = value; }
        }
        #endregion

        #region 上传图片缩略图
        public bool UpThumbImage
        {
            get { return _UpThumbImage; }
            set { _UpThumbImage = value; }
        }
        #endregion

        #region 上传图片缩略图标记，如_t
        public string UpThumbImageExt
        {
            get { return _UpThumbImageExt; }
            set { _UpThumbImageExt = value; }
        }
        #endregion

        #region 上传文件的宽度
        public string Width
        {
            get { return _Width; }
        }
        #endregion

        #region 上传文件原始名称
        public string yFileName
        {
            get { return _yFileName; }
        }
        #endregion

        /// <summary>
        /// 获取编辑器参数文件地址
        /// </summary>
        public static string FileUploadPath(string strUpPath, string FileExt)
        {
            // Type 1 is the full form: category folder, dated or patterned folder, then file name.
            return FileUploadPath(strUpPath, FileExt, 1);
        }
         /// <summary>
        /// 获取编辑器参数文件地址
        /// </summary>
        public static string FileUploadPath(string strUpPath,string FileExt,int Type)
        {


            // Paths containing ":" (a drive or a URL) are used unchanged. Others get a trailing
            // "/", and a leading "/" unless they start with "~", so "upload" becomes "/upload/".
            // An empty path stays empty.
            if (strUpPath.Length > 0 && strUpPath.IndexOf(":") == -1)
            {
                if (!strUpPath.EndsWith("/")) strUpPath += "/";
                if (!strUpPath.StartsWith("/") && !strUpPath.StartsWith("~")) strUpPath = "/" + strUpPath;
            }
                
            DateTime _DateTime = DateTime.Now;
            string NewPath = "";

            // Type 1 adds the GetFileExt category and then either a year/month/day folder or the
            // FCKeditor:FolderPattern setting. Any other Type only appends "/".
            if (Type.Equals(1))
            {
                NewPath = strUpPath + GetFileExt(FileExt) + "/";
                if (string.IsNullOrEmpty(fun.getapp("FCKeditor:FolderPattern")))
                {
                    NewPath = NewPath + _DateTime.Year.ToString() + "/" + _DateTime.Month.ToString() + "/" + _DateTime.Day.ToString() + "/";
                }
                else
                {
                    NewPath = NewPath + fun.getapp("FCKeditor:FolderPattern");
                    // Each placeholder is replaced by the unpadded current value, and %random by
                    // fun.GetGuidRandom(10, "0"). All values come from the single _DateTime read
                    // above, so they agree with each other.
                    NewPath = NewPath.Replace("%yy", _DateTime.Year.ToString());
                    NewPath = NewPath.Replace("%mm", _DateTime.Month.ToString());
                    NewPath = NewPath.Replace("%dd", _DateTime.Day.ToString());
                    NewPath = NewPath.Replace("%hh", _DateTime.Hour.ToString());
                    NewPath = NewPath.Replace("%mi", _DateTime.Minute.ToString());
                    NewPath = NewPath.Replace("%ss", _DateTime.Second.ToString());
                    NewPath = NewPath.Replace("%ms", _DateTime.Millisecond.ToString());
                    NewPath = NewPath.Replace("%random", Fun.fun.GetGuidRandom(10, "0"));
                }
            }
            else
            {
                NewPath = strUpPath + "/";
            }

            // Without FCKeditor:FilePattern, the name is the colon-free long time text plus a
            // random part, the same as in UploadFile.
            if (string.IsNullOrEmpty(fun.getapp("FCKeditor:FilePattern")))
            {
                if (Type.Equals(1))
                {
                    NewPath = NewPath + _DateTime.ToLongTimeString().Replace(":", "") + fun.GetGuidRandom(10, "0");
                }
                else
                {
                    NewPath = NewPath + _DateTime.ToLongTimeString().Replace(":", "") + fun.GetGuidRandom(10, "0");
                }
            }
            else
            {
                NewPath = NewPath + fun.getapp("FCKeditor:FilePattern");
                NewPath = NewPath.Replace("%yy", _DateTime.Year.ToString());
                NewPath = NewPath.Replace("%mm", _DateTime.Month.ToString());
                NewPath = NewPath.Replace("%dd", _DateTime.Day.ToString());
                NewPath = NewPath.Replace("%hh", _DateTime.Hour.ToString());
                NewPath = NewPath.Replace("%mi", _DateTime.Minute.ToString());
                NewPath = NewPath.Replace("%ss", _DateTime.Second.ToString());
                NewPath = NewPath.Replace("%ms", _DateTime.Millisecond.ToString());
                NewPath = NewPath.Replace("%random", Fun.fun.GetGuidRandom(10, "0"));
            }

           

            // FileExt is given without a dot and the dot is added here, so an empty FileExt
            // produces a path with no extension.
            if (FileExt.Length > 0)
            {
                NewPath = NewPath + "." + FileExt;
            }

            return NewPath;

        }

        /// <summary>
        /// 获取这种格式的文件属于结合哪种类型（Files，Images，Flashs，Medias）
        /// </summary>
        /// <param name="FileExt">扩展名（不带.）</param>
        /// <returns></returns>
        public static string GetFileExt(string FileExt)
        {
            // Lowercases first, so "JPG" maps to Images. Each list is searched for "|ext|", so
            // "mp" does not match "mp4". A VideoFileExt setting replaces the built-in video list
            // entirely and needs the same "|a|b|" form with outer bars. Images are checked first,
            // then Flash, then video, and anything else is "Files".
            FileExt = FileExt.ToLower();
            string Type = "Files";
            string ImageExt = "|bmp|gif|jpeg|jpg|png|";
            string FlashExt = "|swf|fla|";
            string VideoExt = fun.getapp("VideoFileExt");
            if (VideoExt.Length.Equals(0))
            {
                VideoExt= "|wmv|avi|dat|asf|mpg|mpeg|mpegts|ts|mp1|mp2|mp4|m2ts|mm|m4v|mpeg4|rm|rmvb|flv|f4v|3gp|3gpp|3g2|qt|mov|dv|divx|dvix|mkv|vob|ram|cpk|fli|flc|mod|webm|vp8|tta|hd|";
            }
            if (ImageExt.Contains("|" + FileExt + "|"))
            {
                Type = "Images";
            }
            else if (FlashExt.Contains("|" + FileExt + "|"))
            {
                Type = "Flashs";
            }
            else  if (VideoExt.Contains("|" + FileExt + "|"))
            {
                Type = "Medias";
            }
            return Type;
        }
        #region 变量
        private List<string> _AllowExt;
        private int _ExceptionID;
        private string _FileName;
        private string _Height = "0";
        /// <summary>
        /// In kilobytes; the default 0 means no size limit.
        /// </summary>
        private int _MaxFileSize;
        private string _Message;
        private List<string> _NoAllowExt;
        private string _UpFilePath = "";
        private int _UpFileType;
        private string _UpImageExt;
        private bool _UpThumbImage;
        private string _UpThumbImageExt;
        private string _Width = "0";
        private string _yFileName;
        /// <summary>
        /// Holds the target folder from the FolderName assignment in UploadFile until the existence
        /// check and BuildFolder.
        /// </summary>
        private FilesManage objFiles;
        #endregion
    }
}
