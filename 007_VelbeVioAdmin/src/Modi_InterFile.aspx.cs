/*
 * Handles a post that fetches the script, image and stylesheet files referenced by a web page and
 * stores them under a template's folder, answering with a JSON array of where each one was saved.
 * The request carries ListId, fileNum and webUrl, plus one group of fields per file index
 * (downFileUrl_i, downDir_i, fileType_i, downType_i). Each URL is resolved against the page
 * address, then handled by its type: "js" goes to Js, "img" to Images or the site upload folder,
 * and "css" to Css. A stylesheet's own url() references are downloaded into Images and rewritten
 * to relative paths. IsInFolder checks every write into the template folder so the target stays
 * inside its subfolder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Text;
using System.Text.RegularExpressions;
using VelbeVio.Window;
using Web.UI;
using Web.Model.Admin.System;
using Base.Network;

public partial class Admin_Tem_List_Modi_InterFile : Web.UI.Permissions
{
    #region 页面加载
    protected void Page_Load(object sender, EventArgs e)
    {
        // A ListId that is not numeric stops everything with an alert, so no JSON is written.
        string id = Base.Fun.Fetch.getpost("ListId");
        if (Base.Fun.fun.pnumeric(id))
        {
            // fileNum is the number of indexed field groups, and the loop reads indexes 0 to
            // fileNum-1.
            string filenum = Base.Fun.Fetch.getpost("fileNum");
            if (Base.Fun.fun.pnumeric(filenum))
            {
                string weburl = Base.Fun.Fetch.getpost("webUrl");
                // The page address must contain "://" because it is the base for resolving every
                // relative file URL.
                if(weburl.Contains("://")){
                string _scriptUrl = "",_scriptFile ="",_scriptType ="",_scriptView="";
                int _filenum=int.Parse(filenum);
                    Web.UI.Admin.Tem.Class ClassBll = new Web.UI.Admin.Tem.Class();
                    Web.Model.Admin.Tem.Class ClassModel = ClassBll.View(id);
                    string _temPath="";
                    if (ClassModel != null)
                    {
                        _temPath = ClassModel.Path;
                    }
                    // If no template is found or its Path is empty, nothing is written at all, not
                    // even "[]", and the response just ends empty.
                    if (_temPath.Length > 0)
                    {
                        // Physical template root; the "Js/", "Images/" and "Css/" subfolders are
                        // appended to it below.
                        string _rootPath = Base.Fun.Management.RealDirectory("/Template/" + _temPath + "/");
                        SiteInfo siteinfoModel = new Web.UI.Admin.System.SiteInfo().GetInfo();
                        // Physical upload root, used only by images posted with downType "0".
                        string _upFilePath = Base.Fun.Management.RealDirectory(siteinfoModel.UpFilePath);
                        // These variables are shared across loop passes, so every branch sets
                        // _fileName and _fileDir again before using them.
                        string _fileName="",_fileDir = "", _saveFileType = "", _fileContent = "", _fileType = "";
                        StringBuilder _result = new StringBuilder();
                        // The address list is built once from the page URL and reused to resolve
                        // every entry.
                        List<string> WebUrlList = Base.Fun.Url.GetUrlArray(weburl);
                        for (int i = 0; i < _filenum; ++i)
                        {                            
                            // Field names carry the index; for i = 2 the code reads downFileUrl_2,
                            // downDir_2, fileType_2 and downType_2.
                            _scriptUrl = Base.Fun.Fetch.getpost("downFileUrl_" + i.ToString());
                            _scriptFile = Base.Fun.Fetch.getpost("downDir_" + i.ToString());
                            _scriptType = Base.Fun.Fetch.getpost("fileType_" + i.ToString());
                            _scriptView = Base.Fun.Fetch.getpost("downType_" + i.ToString());
                            // Entries with an empty URL are skipped and add no result, so the
                            // indexes in the output can have gaps.
                            if (!string.IsNullOrEmpty(_scriptUrl))
                            {
                                // _fileContent holds the resolved address, not file data; it is
                                // passed as the source to Download and DownloadContent.
                                _fileContent = Base.Fun.Url.ReadRegexUrl(_scriptUrl, WebUrlList);
                                // Any fileType other than js, img or css matches no case and adds
                                // no result.
                                switch (_scriptType) { 
                                    case "js":
                                        // If downDir's last part has no dot it is treated as a
                                        // folder, and the name comes from the URL; otherwise
                                        // downDir gives both folder and name.
                                        if (!string.IsNullOrEmpty(_scriptFile))
                                        {
                                            _fileName = Base.IO.File.GetFileName(_scriptFile);
                                            if (_fileName.IndexOf(".") == -1)
                                            {
                                                // The query string is cut off before the name is
                                                // taken, so "…/app.js?v=3" is named from "…/app.js".
                                                _fileName = Base.IO.File.GetFileName(_scriptUrl.Split('?')[0]);
                                                _fileDir = _scriptFile;
                                            }
                                            else {
                                                _fileDir = Base.IO.Dir.ReMoveFileName(_scriptFile);
                                            }
                                        }
                                        else
                                        {
                                            _fileDir = "";
                                            _fileName = Base.IO.File.GetFileName(_scriptUrl.Split('?')[0]);
                                        }
                                        _saveFileType = Base.IO.File.FileExt(_fileName);
                                        // The file is saved only if its extension is js (any case)
                                        // and the target resolves inside Js; a downDir that climbs
                                        // out with "../" fails the check and is skipped without
                                        // any message.
                                        if (_saveFileType.ToLower().Equals("js") && IsInFolder(_rootPath + "Js/", _fileDir.TrimStart('/') + _fileName))
                                        {
                                            if (Base.Network.Down.Download(_fileContent, _rootPath + "Js/" + _fileDir.TrimStart('/'), _fileName).Length > 0)
                                            {
                                                // The reported path uses the [$Path$] placeholder
                                                // instead of the physical folder, and the folder's
                                                // leading slash is removed.
                                                _result.Append("{\"index\":" + i + ",\"file\":\"[$Path$]/Js/" + _fileDir.TrimStart('/') + _fileName + "\"},");
                                            }
                                        }
                                        break;
                                    case "img":
                                        // An image's extension is taken from the URL, not from
                                        // downDir. Wrapping both sides in pipes makes only whole
                                        // entries match, so "jp" does not match in "|jpg|png|".
                                        // This comparison is case-sensitive.
                                        _saveFileType = Base.IO.File.FileExt(_scriptUrl.Split('?')[0]);
                                        if (("|" + siteinfoModel.UpFileExt + "|").IndexOf("|" + _saveFileType + "|") != -1)
                                        {
                                            // A downType other than "0" saves into the template's
                                            // Images folder with the same naming rule; "0" saves
                                            // under the upload folder with a generated name.
                                            if (!_scriptView.Equals("0"))
                                            {
                                                if (!string.IsNullOrEmpty(_scriptFile))
                                                {
                                                    _fileName = Base.IO.File.GetFileName(_scriptFile);
                                                    if (_fileName.IndexOf(".") == -1)
                                                    {
                                                        _fileName = Base.IO.File.GetFileName(_scriptUrl.Split('?')[0]);
                                                        _fileDir = _scriptFile;
                                                    }
                                                    else
                                                    {
                                                        _fileDir = Base.IO.Dir.ReMoveFileName(_scriptFile);
                                                    }
                                                }
                                                else
                                                {
                                                    _fileDir = "";
                                                    _fileName = Base.IO.File.GetFileName(_scriptUrl.Split('?')[0]);
                                                }
                                                // Because && stops at the first false, a path
                                                // outside Images is never downloaded.
                                                if (IsInFolder(_rootPath + "Images/", _fileDir.TrimStart('/') + _fileName) && Base.Network.Down.Download(_fileContent, _rootPath + "Images/" + _fileDir.TrimStart('/'), _fileName).Length > 0)
                                                {
                                                    _result.Append("{\"index\":" + i + ",\"file\":\"[$Path$]/Images/" + _fileDir.TrimStart('/') + _fileName + "\"},");
                                                }
                                            }
                                            else
                                            {
                                                // The generated upload path is split into its folder
                                                // and file name so Download can write it below the
                                                // physical upload root.
                                                _scriptFile = Base.UpFiles.UpFiles.FileUploadPath("", _saveFileType);
                                                _fileName = Base.IO.File.GetFileName(_scriptFile);
                                                _fileDir = Base.IO.Dir.ReMoveFileName(_scriptFile);
                                                if (Base.Network.Down.Download(_fileContent, _upFilePath + _fileDir.TrimStart('/'), _fileName).Length > 0)
                                                {
                                                    // The reported path uses the configured UpFilePath
                                                    // setting rather than the physical _upFilePath.
                                                    _result.Append("{\"index\":" + i + ",\"file\":\"" + siteinfoModel.UpFilePath + _fileDir.TrimStart('/') + _fileName + "\"},");
                                                }
                                            }
                                        }
                                        break;
                                    case "css":
                                        // The stylesheet is fetched as text first so its url()
                                        // references can be rewritten before the file is saved.
                                        string filecontent = Base.Network.Down.DownloadContent(_fileContent);
                                        if (!string.IsNullOrEmpty(_scriptFile))
                                        {
                                            _fileName = Base.IO.File.GetFileName(_scriptFile);
                                            if (_fileName.IndexOf(".") == -1)
                                            {
                                                _fileName = Base.IO.File.GetFileName(_scriptUrl.Split('?')[0]);
                                                _fileDir = _scriptFile;
                                            }
                                            else
                                            {
                                                _fileDir = Base.IO.Dir.ReMoveFileName(_scriptFile);
                                            }
                                        }
                                        else
                                        {
                                            _fileDir = "";
                                            _fileName = Base.IO.File.GetFileName(_scriptUrl.Split('?')[0]);
                                        }
                                        _saveFileType = Base.IO.File.FileExt(_fileName);
                                        // The stylesheet is written only with a css extension,
                                        // non-empty content and a target inside Css; otherwise
                                        // this index adds no result.
                                        if (_saveFileType.ToLower().Equals("css") && !string.IsNullOrEmpty(filecontent) && IsInFolder(_rootPath + "Css/", _fileDir.TrimStart('/') + _fileName))
                                        {
                                            // References inside the stylesheet resolve against the
                                            // stylesheet's own folder, not the page address.
                                            List<string> urlList = Base.Fun.Url.GetUrlArray(Base.IO.Dir.ReMoveFileName(_fileContent));
                                            // The lazy match stops at the first ")" after "url(".
                                            Regex reg = new Regex(@"url\(([\S\s]*?)\)", RegexOptions.IgnoreCase);
                                            MatchCollection regarray = reg.Matches(filecontent);
                                            Dictionary<string, string> csshash = new Dictionary<string, string>();
                                            if (regarray != null && regarray.Count > 0)
                                            {
                                                string filestr = "", urlstr = "", filename = "", filetype = "";
                                                for (int j = 0; j < regarray.Count; ++j)
                                                {
                                                    // Spaces, "url(", the ")" and then quotes are
                                                    // removed; url( "../img/a.png" ) becomes
                                                    // ../img/a.png.
                                                    filestr = regarray[j].Value.Replace(" ","");
                                                    filestr = Base.Fun.fun.Replace(filestr, "url(", "").Trim(')');
                                                    filestr = filestr.Trim('"');
                                                    filestr = filestr.Trim('\'');
                                                    urlstr = filestr;
                                                    // Replace rewrites every occurrence at once, so
                                                    // csshash keeps a reference from being handled
                                                    // twice. Only successful references are recorded, so
                                                    // one that failed is checked again when it repeats.
                                                    if (!csshash.ContainsKey(filestr))
                                                    {
                                                        // Absolute references are downloaded as written;
                                                        // only relative ones are resolved.
                                                        if (!urlstr.Contains("://")) urlstr = Base.Fun.Url.ReadRegexUrl(urlstr, urlList);
                                                        filename = Base.IO.File.GetFileName(urlstr);
                                                        filetype = Base.IO.File.FileExt(filename);
                                                        // Allowed types are the upload extensions plus css
                                                        // and font or svg types, compared in any case. All
                                                        // of them go to Images.
                                                        if (("|" + siteinfoModel.UpFileExt + "|css|otf|ttf|svg|woff|woff2|eot|").ToLower().Contains("|" + filetype.ToLower() + "|") && IsInFolder(_rootPath + "Images/", _fileDir.TrimStart('/') + filename))
                                                        {
                                                            // An existing file is not downloaded again. The
                                                            // download result is not checked, and the reference
                                                            // is rewritten either way.
                                                            if (!Base.IO.File.isexist(_rootPath + "Images/" + _fileDir.TrimStart('/') + filename))
                                                            {
                                                                Base.Network.Down.Download(urlstr, _rootPath + "Images/" + _fileDir.TrimStart('/'), filename);
                                                            }
                                                            // One "../" is added per folder part of _fileDir,
                                                            // then "../Images/". For _fileDir "skin/blue/" the
                                                            // result is "../../../Images/skin/blue/a.png", which
                                                            // climbs from Css/skin/blue/ back to the template
                                                            // root.
                                                            filecontent = filecontent.Replace(filestr, Base.Fun.fun.String("../", _fileDir.TrimStart('/').Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Length) + "../Images/" + _fileDir.TrimStart('/') + filename);
                                                            csshash.Add(filestr, "");
                                                        }
                                                    }
                                                }
                                            }
                                            regarray = null;
                                            reg = null;
                                            // The stylesheet is saved even if no reference was
                                            // rewritten.
                                            Base.IO.File.createfile(filecontent, _rootPath + "Css/" + _fileDir.TrimStart('/') + _fileName);
                                            _result.Append("{\"index\":" + i + ",\"file\":\"[$Path$]/Css/" + _fileDir.TrimStart('/') + _fileName + "\"},");
                                        }
                                        break;
                                }
                            }
                        }
                        // The trailing comma is trimmed off; with no saved files the output is
                        // "[]".
                        Response.Write("[" + _result.ToString().Trim(',') + "]");
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("所属网页地址必须填写");
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert("没有要下载的文件");
            }
        }
        else
        {
            WindowsReturn.WindowsReturnAlert("参数传递错误");
        }
        // Every path ends the response here, including after an alert, so no page markup follows.
        Response.End();
    }
    #endregion

    /// <summary>
    /// GetFullPath folds "." and ".." in both paths before the prefix test. For example, base
    /// ".../Js/" with "../Css/a.js" gives ".../Css/a.js", which fails. The trailing separator stops
    /// a sibling folder like "Jsx" from matching "Js". Any exception, such as invalid path
    /// characters, returns false, so the entry is skipped.
    /// </summary>
    private static bool IsInFolder(string baseDir, string relativePath)
    {
        try
        {
            string root = System.IO.Path.GetFullPath(baseDir);
            if (!root.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
            {
                root += System.IO.Path.DirectorySeparatorChar;
            }
            string full = System.IO.Path.GetFullPath(baseDir + relativePath);
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
        catch (Exception)
        {
            return false;
        }
    }
}
