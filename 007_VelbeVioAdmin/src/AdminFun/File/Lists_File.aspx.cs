/*
 * Serves the admin file browser for one request. It first works out a base upload folder: the
 * template folder of a class or article, the template root in style mode, or the site's upload
 * folder. It then appends the relative Path and Dir to it. After that it either creates or deletes
 * a subdirectory, writes an HTML directory tree, or writes a bracketed array of file entries.
 * UploadPath holds the server-side ~/ path and ViewPath the matching public or placeholder prefix,
 * and each later step extends both together. WriteDirHtml builds the tree recursively and reads
 * the page's Dir field, while FileNameCutType hides derived image and log files from the file
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using Base.Fun;
using VelbeVio.Window;
using Web.UI;
using Web.UI.Admin.Manager;
using Web.Model.Admin.System;
using Web.UI.Admin.System;
using Web.Language;
using Web.Model.Admin.Manager;
using Web.Model.Admin.Content;
using Base.IO;
using Web.UI.Admin.Tem;
using Web.Model.Admin.Tem;


namespace VelbeVio.Admin.AdminFun.File
{
    public partial class Lists_File : Web.UI.Permissions
    {
        protected string ObjName = "";
        protected string Listid = "";
        /// <summary>
        /// Public-facing prefix for listed files: a placeholder such as [$Path$]/ or [$TemPath$]/
        /// in template modes, otherwise UploadPath without its leading ~, optionally prefixed with
        /// {app}.
        /// </summary>
        protected string ViewPath = "";
        /// <summary>
        /// App-relative path of the folder being browsed, starting with ~/ except when a template
        /// lookup yields an empty path; it is built up across Page_Load and ends with / from the
        /// trailing-slash step onward.
        /// </summary>
        protected string UploadPath = "";
        protected string PageListString = "";
        protected string Dir = "";
        protected string DirName = "";
        /// <summary>
        /// Relative path below the base folder as sent by the client; later extended with Dir and
        /// emitted in rel attributes of the tree.
        /// </summary>
        protected string Path = "";
        protected string Action = "";
        protected string IsFullPath = "";
        protected string IsType = "";
        protected string IsStyle = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            Server.ScriptTimeout = 9000000;
            DirName = Server.UrlDecode(Fetch.post("DirName"));
            Dir = Server.UrlDecode(Fetch.getpost("Dir"));
            Path = Server.UrlDecode(Fetch.getpost("Path"));
            Listid = Fetch.getpost("Listid");
            IsFullPath = Fetch.getpost("IsFullPath");
            IsType = Fetch.getpost("IsType");
            IsStyle = Fetch.getpost("IsStyle");
            UploadPath = Server.UrlDecode(Fetch.getpost("UploadPath"));
            // Any .. in the four path inputs stops the request with the parameter-error alert
            // before any path is built.
            if (UploadPath.Contains("..") || Path.Contains("..") || Dir.Contains("..") || DirName.Contains(".."))
            {
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                Response.End();
            }
            Web.Model.Admin.System.SiteInfo SiteMessage = new Web.UI.Admin.System.SiteInfo().GetInfo();
            List<Web.Model.Admin.Tem.List> TemList = new List<Web.Model.Admin.Tem.List>();
            // Template mode is chosen when Listid is numeric (class or article templates) or
            // IsStyle is 1 (the template root); otherwise the upload folder is used.
            if (fun.pnumeric(Listid) || IsStyle.Equals("1"))
            {
                if (fun.pnumeric(Listid))
                {
                    string ListType = Fetch.getpost("ListType");
                    // ListType 1 looks up a class by Listid and uses its own Path; any other value
                    // treats Listid as an article and takes its parent's path. TemList is filled
                    // with the templates of the class so WriteDirHtml can label matching folders.
                    if (ListType.Equals("1"))
                    {
                        //栏目
                        Web.UI.Admin.Tem.Class ClassModel = new Web.UI.Admin.Tem.Class();
                        var ClassMode_c = ClassModel.View(Listid);
                        if (ClassMode_c != null)
                        {
                            UploadPath = ClassMode_c.Path;
                            TemList = Web.UI.Admin.Tem.List.Html_TemList(ClassMode_c.Id);
                        }
                        else
                        {
                            // An unknown class id ends the response with no output.
                            Response.End();
                        }
                    }
                    else
                    {
                        //文章
                        Web.UI.Admin.Tem.List ListModel = new Web.UI.Admin.Tem.List();
                        UploadPath = ListModel.ReadParentPath(Listid);
                        var ListModel_c = ListModel.View(Listid);
                        // If the article is not found, TemList stays empty but the path from
                        // ReadParentPath is still used.
                        if (ListModel_c != null)
                        {
                            TemList = Web.UI.Admin.Tem.List.Html_TemList(ListModel_c.Classid);
                        }
                    }
                    // An empty path leaves both UploadPath and ViewPath empty rather than pointing
                    // at the template root. Example: class Path news gives ~/Template/news with
                    // ViewPath [$Path$]/.
                    if (UploadPath.Length > 0)
                    {
                        UploadPath = "~/Template/" + UploadPath;
                        ViewPath = "[$Path$]/";
                    }
                }
                else
                {
                    
                    // IsStyle 1 without a numeric Listid browses the whole template folder.
                    UploadPath = "~/Template/";
                    ViewPath = "[$TemPath$]/";
                }
            }
            else
            {
                // A client-supplied UploadPath is kept. Otherwise the site's UpFilePath is used,
                // and UpLoadFile when that is also empty or SiteMessage is null.
                if (string.IsNullOrEmpty(UploadPath))
                {
                    if (SiteMessage != null && SiteMessage.UpFilePath.Length > 0)
                    {
                        UploadPath = SiteMessage.UpFilePath;
                    }
                    if (UploadPath.Length == 0)
                    {
                        UploadPath = "UpLoadFile";
                    }
                }
                // Backslashes become slashes and leading slashes are dropped before ~/ is added,
                // so \Up\Files and /Up/Files both become ~/Up/Files, and ViewPath drops the ~ to
                // give /Up/Files.
                UploadPath = UploadPath.Replace("\\", "/");
                UploadPath = "~/" + UploadPath.TrimStart('/');
                ViewPath = UploadPath.Substring(1);
            }
            if (Path.Length > 0)
            {
                // Path must be relative: ., a leading / or a leading ~ ends the request, since
                // Path is appended to the base folder chosen above.
                if (Path.Equals(".") || Path.StartsWith("/") || Path.StartsWith("~"))
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                    Response.End();
                }
                // A slash is inserted only when UploadPath lacks one. Example: ~/UpLoadFile with
                // Path img gives ~/UpLoadFile/img and ViewPath /UpLoadFile/img; ~/Template/ with
                // Path css gives ~/Template/css.
                if (!UploadPath.EndsWith("/"))
                {
                    UploadPath = UploadPath + "/" + Path;
                    ViewPath = ViewPath + "/" + Path;
                }
                else
                {
                    ViewPath = ViewPath + Path;
                    UploadPath  = UploadPath + Path;
                }
            }
            // {app} is prefixed only when IsFullPath is 1 and the view path is not the class or
            // article placeholder; [$TemPath$] paths do get it.
            if (ViewPath.IndexOf("[$Path$]") == -1)
            {
                if (IsFullPath.Equals("1"))
                {
                    ViewPath = "{app}" + ViewPath;
                }
            }
            ViewPath = ViewPath.Replace("\\", "/");
            // Dir, the folder being opened, is appended to both paths, and doubled slashes from
            // joining are collapsed. Example: ~/UpLoadFile/img plus Dir thumbs gives
            // ~/UpLoadFile/img/thumbs.
            if (Dir.Length > 0)
            {
                if (!UploadPath.EndsWith("/"))
                {
                    UploadPath = UploadPath + "/";
                }
                UploadPath = UploadPath + Dir;
                ViewPath = ViewPath + Dir;
                UploadPath = UploadPath.Replace("//", "/");
                ViewPath = ViewPath.Replace("//", "/");
            }
            // Path becomes the full relative path of the opened folder: img and thumbs give
            // img/thumbs, or thumbs alone when Path was empty. This value is the rel prefix used
            // in the tree.
            Path = Path.Length > 0 ? Path+"/" + Dir :Path+ Dir;
            Path = Path.Replace("//", "/");
            // From here UploadPath always ends with /, which the DirName and listing steps rely on
            // when they append names.
            if (!UploadPath.EndsWith("/"))
            {
                UploadPath += "/";
            }
            // A non-empty DirName, read from the posted form only, switches the request to
            // creating or deleting that subdirectory of UploadPath instead of listing.
            if (DirName.Length > 0)
            {
                //创建目录
                string PathName = UploadPath+DirName;
                // Removing ~ leaves a rooted path such as /UpLoadFile/img/new.
                // Management.RealDirectory maps it for the existence check, while the Web.UI.Dir
                // calls take the unmapped form.
                PathName = PathName.TrimStart('~');
                string Path_DirName = Management.RealDirectory(PathName);
                Action = Fetch.getpost("Action");
                if (Action.Equals("del"))
                {
                    // A non-super-admin may delete only a directory listed in that user's
                    // User_CreateDir records with DirPath equal to UploadPath plus DirName; any
                    // other request gets the parameter-error alert and ends.
                    if (!SuperAdmin && Web.UI.Admin.System.User_CreateDir.ReadList(UserID, UploadPath).Find(m => m.DirPath == UploadPath + DirName) == null)
                    {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                        Response.End();
                    }
                    Web.UI.Dir.DelDir(PathName);
                    // The record is removed for the current user, or with an empty user id when a
                    // super admin deletes.
                    Web.UI.Admin.System.User_CreateDir.UserDeleteDir(UploadPath + DirName, SuperAdmin ? "" : UserID);
                    WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("成功：目录删除成功。"));
                }
                else
                {
                    // An existing directory is reported, not recreated. Otherwise the directory is
                    // created and recorded under the current user, and that record is what the
                    // delete check above looks for.
                    if (Base.IO.Dir.IsDir(Path_DirName))
                    {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：目录已经存在。"));
                    }
                    else
                    {
                        Web.UI.Dir.CheckDir(PathName);
                        Web.UI.Admin.System.User_CreateDir.UserCreateDir(UploadPath + DirName, UserID);
                        WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("成功：添加目录成功。"));
                    }
                }
                // Unlike the other branches, this path leaves Page_Load without calling
                // Response.End.
                return;
            }
            else
            {
                string DirPath = "";
                // Only a root request (empty Dir) asks Users.ReadDirMessage for a stored path. It
                // returns DirBaseStr and sets DirPath by reference, and an empty result skips the
                // branches that use them.
                string DirBaseStr = string.IsNullOrEmpty(Dir) ? Web.UI.Admin.Manager.Users.ReadDirMessage(UserID,UploadPath, ref DirPath) : "";
                // IsType 0 asks for the directory tree as nested HTML lists; any other value asks
                // for the file list of the current folder.
                if (IsType.Equals("0"))
                {
                    if (DirBaseStr.Length > 0)
                    {
                        // With a stored path, the tree starts from ~/ plus DirPath and opens each
                        // folder along DirBaseStr, and #FullPathView on the client is set to that
                        // path.
                        Response.Write("<script type=\"text/javascript\">$('#FullPathView').html('/" + DirBaseStr + "/');</script>");
                        Response.Write("<ul class=\"jqueryFileTree\">");
                        Response.Write("<li class=\"directory expanded\"><a href=\"#\" rel=\"" + Server.HtmlEncode(Path) + "/\" relname=\"\\\" cTime=\"\" wTime=\"\">" + Language.getKeyValue("根目录") + "</a>");
                        Response.Write(WriteDirHtml(Path, "~/" + DirPath, true, DirBaseStr, TemList));
                        Response.Write("</li></ul>");
                    }
                    else
                    {
                        // A root request wraps the tree in a root node. A subfolder request
                        // returns only that folder's child list and records UploadPath through
                        // Users.SetDirMessage.
                        if (string.IsNullOrEmpty(Dir))
                        {
                            Response.Write("<ul class=\"jqueryFileTree\">");
                            Response.Write("<li class=\"directory expanded\"><a href=\"#\" rel=\"" + Server.HtmlEncode(Path) + "/\" relname=\"\\\" cTime=\"\" wTime=\"\">" + Language.getKeyValue("根目录") + "</a>");
                        }
                        else
                        {
                            Web.UI.Admin.Manager.Users.SetDirMessage(UserID, UploadPath);
                        }
                        // Child lists are visible only at root; a subfolder's list is emitted with
                        // display: none.
                        Response.Write(WriteDirHtml(Path, UploadPath, string.IsNullOrEmpty(Dir), "",TemList));
                        if (string.IsNullOrEmpty(Dir))
                        {
                            Response.Write("</li></ul>");
                        }
                    }
                }
                else
                {
                    // The stored path is applied here too, so a root file request lists the folder
                    // under DirBaseStr rather than the base folder.
                    if (DirBaseStr.Length > 0)
                    {
                        UploadPath = Base.IO.Dir.Combine(UploadPath, DirBaseStr).Replace("//", "/");
                        ViewPath = Base.IO.Dir.Combine(ViewPath, DirBaseStr).Replace("//", "/");
                    }
                    UploadPath = UploadPath.TrimEnd('/')+"/";
                    ViewPath = ViewPath.TrimEnd('/') + "/";
                    // The output is a bracketed array. It starts with a one-element array holding
                    // the image prefix and has one seven-string array per file: name, lowercase
                    // extension, ViewPath, URL, created and modified times in the u format, and
                    // the size from fun.ByteSize. A final empty [] keeps the last comma valid.
                    Response.Write("[");
                    string Path_str = Management.RealDirectory(UploadPath);
                    DirectoryInfo di = new DirectoryInfo(Path_str);
                    FileInfo[] af = di.GetFiles("*.*");
                    string str = "";
                    string FileTypeName = "";
                    string Domain = "";
                    // When Management.GetDirectory() returns /, the site's CutPicPath is the
                    // prefix; otherwise the fixed /Pic/?src= is used.
                    if (Management.GetDirectory().Equals("/"))
                    {
                        Domain = SiteMessage.CutPicPath;
                    }
                    else
                    {
                        Domain = "/Pic/?src=";
                    }
                    Response.Write("[\"" + Domain + "\"],");
                    string ResourceUploadpath = "";
                    string ResourceDomain = "";
                    // WebFilePath sets ResourceUploadpath and ResourceDomain by reference for the
                    // current folder. When both are set, the file URL is built by fun.Replace on
                    // the folder path with those two values; otherwise it is the folder path
                    // without ~ plus the file name.
                    Web.UI.File.WebFilePath(UploadPath.Replace("~", ""), ref ResourceUploadpath, ref ResourceDomain);
                    foreach (FileInfo fi in af)
                    {
                        str = fi.Name;
                        // Names that FileNameCutType flags are left out of the list.
                        if (!FileNameCutType(str))
                        {
                            string total = "";
                            if (ResourceUploadpath.Length > 0 && ResourceDomain.Length > 0)
                            {
                                total = fun.Replace(UploadPath.Replace("~", ""), ResourceUploadpath, ResourceDomain, 1) + str;
                            }
                            else
                            {
                                total = UploadPath.Replace("~", "") + str.TrimStart('/');
                            }
                            FileTypeName = Base.IO.File.FileExt(str);
                            Response.Write("[\"" + str +
                            "\",\"" + FileTypeName.ToLower() +
                            "\",\"" + ViewPath +
                            "\",\"" + total +
                            "\",\"" + fi.CreationTime.ToString("u") +
                            "\",\"" + fi.LastWriteTime.ToString("u") +
                            "\",\"" + fun.ByteSize(fi.Length.ToString()) + "\"],");
                        }
                    }
                    af = null;
                    di = null;
                    Response.Write("[]]");
                }
               
            }
            Response.Write("    ");
            Response.End();
        }
        /// <summary>
        /// Returns true for names to hide. These are any name containing _log.config, and any name
        /// whose marker is followed by a segment, up to the next . or _, that fun.pnumeric accepts.
        /// Markers are tried in order (_cut, _cen, _hwc, _w, _h), the first one present wins and
        /// its last occurrence is used, and matching ignores case. Example: photo_w200.jpg yields
        /// 200 and is hidden; my_world.jpg yields orld and stays listed.
        /// </summary>
        protected bool FileNameCutType(string FileName)
        {
            bool re = false;
            string endstr = "";
            FileName = FileName.ToLower();
            if (FileName.Contains("_log.config"))
            {
                re = true;
            }
            else
            {
                // Because _hwc is tried before _w and _h, img_hwc100_50.png takes 100 from after
                // _hwc.
                if (FileName.Contains("_cut"))
                {
                    endstr = FileName.Substring(FileName.LastIndexOf("_cut") + 4);
                }
                else if (FileName.Contains("_cen"))
                {
                    endstr = FileName.Substring(FileName.LastIndexOf("_cen") + 4);
                }
                else if (FileName.Contains("_hwc"))
                {
                    endstr = FileName.Substring(FileName.LastIndexOf("_hwc") + 4);
                }
                else if (FileName.Contains("_w"))
                {
                    endstr = FileName.Substring(FileName.LastIndexOf("_w") + 2);
                }
                else if (FileName.Contains("_h"))
                {
                    endstr = FileName.Substring(FileName.LastIndexOf("_h") + 2);
                }
                if (endstr.Length > 0)
                {
                    // Example: pic_cut3_2.png leaves 3_2.png after the marker, then 3 after both
                    // splits.
                    endstr = endstr.Split('.')[0];
                    endstr = endstr.Split('_')[0];
                    if (fun.pnumeric(endstr))
                    {
                        //是剪切文件
                        re = true;
                    }
                }
            }
            return re;
        }

        /// <summary>
        /// 输出文档树
        /// </summary>

        protected string WriteDirHtml(string Path, string UploadPath, bool IsVisible, string ConDirPath,List<Web.Model.Admin.Tem.List> ListModelList)
        {
            // Builds a ul of the subdirectories of UploadPath, returning an empty string when
            // there are none. Each folder becomes a collapsed li whose link carries rel = Path +
            // name + /, the name and the u-formatted times, and IsVisible false hides the list.
            // ConDirPath is a chain of folder names to open: a child whose name plus / starts it
            // gets its own visible list built recursively with that prefix removed, so a/b/ opens
            // a, then b inside it.
            StringBuilder sb = new StringBuilder();
            DirectoryInfo di = new DirectoryInfo(Management.RealDirectory(UploadPath));
            DirectoryInfo[] af = di.GetDirectories();
            if (af.Length > 0)
            {
                //栏目目录名称
                string DirNameString = "";
                // Created-directory records are read for all users when the current user is a
                // super admin, else only for that user; a folder with a record gets the delete
                // icon.
                List<Web.Model.Admin.System.User_CreateDir> list_ud = Web.UI.Admin.System.User_CreateDir.ReadList(Web.UI.Admin.Manager.Users.UserSuperAdmin() ? "" : UserID, UploadPath);
                sb.Append("<ul class=\"jqueryFileTree\"" + (IsVisible ? "" : " style=\"display: none;\"") + ">");
                foreach (DirectoryInfo dif in af)
                {
                    Web.Model.Admin.System.User_CreateDir ud = list_ud.Find(m=>m.DirPath==UploadPath+dif.Name);
                    DirNameString = dif.Name;
                    // Template titles are added only at the top level (page field Dir empty or /)
                    // and only to folders without a creation record. The match on template Path
                    // ignores case, so folder news becomes news[Title]. The matched entry is
                    // removed from the list shared with the recursive calls, so each template
                    // labels at most one folder.
                    if (string.IsNullOrEmpty(Dir) || Dir.Equals("/"))
                    {
                        if (ud == null && ListModelList != null && ListModelList.Count > 0)
                        {
                            int ListModelList_model = ListModelList.FindIndex(l => string.Compare(l.Path, DirNameString, true) == 0);
                            if (ListModelList_model > -1)
                            {
                                DirNameString = DirNameString + "[" + ListModelList[ListModelList_model].Title + "]";
                                ListModelList.RemoveAt(ListModelList_model);
                            }
                        }
                    }
                    sb.Append("<li class=\"directory collapsed\">" + (ud != null? "<span style=\"float:right;\" relname=\"" + dif.Name + "\" class=\"deldir\" rel=\"" + Path + "\"><img src=\"images/icon/delete.png\"/ title=\"删除\"></span>":"") + "<a href=\"#\" rel=\"" + Path + dif.Name + "/\" relname=\"" + dif.Name + "\" cTime=\"" + dif.CreationTime.ToString("u") + "\" wTime=\"" + dif.LastWriteTime.ToString("u") + "\">" + DirNameString + "</a>");
                    // Matching on the name plus / keeps folder ab from being opened by a chain
                    // that starts with a/.
                    if (ConDirPath.Length > 0 && ConDirPath.StartsWith(dif.Name + "/"))
                    {
                        sb.Append(WriteDirHtml(Path + dif.Name + "/", UploadPath + "/" + dif.Name, true, ConDirPath.Replace(dif.Name + "/", ""),ListModelList));
                    }
                    sb.Append("</li>");
                }
                sb.Append("</ul>");
            }
            af = null;
            di = null;
            return sb.ToString();
        }

    }
}
