/*
 * Manages template classes for the admin pages and sits between page code and the business layer
 * held in CBLL. Add inserts a record and then either registers each subfolder of an existing
 * template directory as a list entry, or creates the template folder with its images and Style
 * subfolders. The delete paths remove list entries first, then the class rows, then the folders on
 * disk, and they log each change. Other methods read classes and format them as JavaScript object
 * text, HTML option groups or grid JSON. Static helpers build a merged stylesheet and read or
 * update the stored stylesheet time.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using Web.BLL.Admin.Tem;
using Web.BLL.Admin.System;
using Web.Model.Admin.Tem;
using Web.BLL.Admin;
using Web.BLL;
using Web.UI.Admin.System;
using Web.Language;
using Base.Fun;

namespace Web.UI.Admin.Tem
{
    /// <summary>
    /// 模板类
    /// </summary>
    public class Class
    {
        /// <summary>
        /// Shared by all instance methods; the static methods create their own instance instead.
        /// </summary>
        Web.BLL.Admin.Tem.Class CBLL = new Web.BLL.Admin.Tem.Class();
        /// <summary>
        /// 查看地址是否被使用
        /// </summary>
        /// <param name="CModel">模板对象对象</param>
        /// <returns>是是否被使用</returns>
        public bool AddTrue(Model.Admin.Tem.Class CModel)
        {
            bool IsSuccess = false;
            // An Id that passes fun.pnumeric selects ExistID, otherwise Exist is used; in both
            // cases a count above zero is reported as in use.
            if (fun.pnumeric(CModel.Id))
            {
                IsSuccess = CBLL.ExistID(CModel) > 0;
            }
            else
            {
                IsSuccess = CBLL.Exist(CModel) > 0;
            }
            return IsSuccess;
        }

        /// <summary>
        /// 添加模板
        /// </summary>
        /// <param name="CModel">模板信息</param>
        /// <returns>是否添加成功</returns>
        public bool Add(ref Model.Admin.Tem.Class CModel)
        {
            bool IsSuccess = true;
            // Insert returns the model, and the ref parameter hands it back to the caller, so the
            // Id it carries afterwards decides whether the insert counts as done.
            CModel = CBLL.Insert(CModel);
            if (!fun.pnumeric(CModel.Id))
            {
                IsSuccess = false;
            }
            else
            {
                // Physical path of the Template folder, with the class Path appended to it below.
                string RealPath = Base.Fun.Management.RealDirectory("Template/");
                //如果是目录则读取目录列表
                if (Base.IO.Dir.IsDir(RealPath + CModel.Path))
                {
                    List<string> Item = Base.IO.Dir.ReadDir(RealPath + CModel.Path);
                    string CName = "";
                    List BList = new List();
                    // One BModel is reused for every entry and passed by ref to BList.Add; Classid
                    // stays set from the new class, and only Title and Path change between
                    // iterations.
                    Model.Admin.Tem.List BModel = new Model.Admin.Tem.List();
                    BModel.Classid = CModel.Id;
                    for (int i = 0; i < Item.Count; i++)
                    {
                        //生成模块的时候需要把style和images目录去掉
                        if (!Item[i].ToString().ToLower().Equals("images") &&
                            !Item[i].ToString().ToLower().Equals("style"))
                        {
                            // ReadName.txt inside a subfolder supplies the display title; when it
                            // yields an empty string the folder name is used, so folder "news"
                            // with no title text gets the title "news".
                            CName = Base.IO.File.ReadFile(RealPath + CModel.Path + "/" + Item[i].ToString() + "/ReadName.txt");
                            if (CName.Length == 0) CName = Item[i].ToString();
                            BModel.Title = CName;
                            BModel.Path = Item[i].ToString();
                            BList.Add(ref BModel);
                        }
                    }
                }
                else
                {
                    // When no folder exists, the template folder plus its images and Style
                    // subfolders are created through Dir.CheckDir, which takes a site-relative
                    // path rather than the physical one.
                    Dir.CheckDir("/Template/" + CModel.Path + "/");
                    Dir.CheckDir("/Template/" + CModel.Path + "/images/");
                    Dir.CheckDir("/Template/" + CModel.Path + "/Style/");
                }
                // Logged after every insert that returned a numeric Id, whichever branch ran.
                Base.Log.Log.Add(Base.Log.LogType.Add, "Tem_Tem_Class");
            }
            return IsSuccess;
        }

        /// <summary>
        /// 修改模板
        /// </summary>
        /// <param name="CModel">模板信息</param>
        /// <returns>是否修改成功</returns>
        public bool Modiy(Model.Admin.Tem.Class CModel)
        {
            bool IsSuccess = true;
            // Zero rows affected by Update is treated as failure, and nothing is logged.
            if (CBLL.Update(CModel) == 0)
            {
                IsSuccess = false;
            }
            else
            {
                Base.Log.Log.Add(Base.Log.LogType.Modi, TablePrefix.GetTableName("Tem_Tem_Class"));
            }
            return IsSuccess;
        }

        /// <summary>
        /// 删除库模块
        /// </summary>
        /// <param name="mdbid">库模块ID</param>
        /// <returns></returns>
        public bool MdbDel(string mdbid)
        {
            bool IsSuccess = true;
            // Classes are read before the delete so their Ids and Paths are still available after
            // the rows are gone.
            List<Model.Admin.Tem.Class> CModel = CBLL.ReadMdbID(mdbid);
            if (CModel.Count > 0)
            {
                // After the rows are deleted, each class's list records are removed; a failure
                // there makes the result false, but the loop continues with the other classes and
                // keeps that class's folders.
                if (CBLL.DeleteMdbID(mdbid) == 0)
                {
                    IsSuccess = false;
                }
                else
                {
                    List BBLL;
                    foreach (Model.Admin.Tem.Class item in CModel)
                    {
                        BBLL = new List();
                        if (BBLL.ClassDel(item.Id))
                        {
                            if (!string.IsNullOrEmpty(item.Path))
                            {
                                // The folder is removed both by its physical path and through
                                // Dir.DelDir with the site-relative path.
                                Base.IO.Dir.DelDir(Base.Fun.Management.RealDirectory("/Template/") + item.Path);
                                Dir.DelDir("/Template/" + item.Path);
                            }
                        }
                        else
                        {
                            IsSuccess = false;
                        }
                    }
                }
                // Logged whenever matching classes existed, even if a later step failed.
                Base.Log.Log.Add(Base.Log.LogType.Del, TablePrefix.GetTableName("Tem_Tem_Class"));
            }
            else
            {
                // An mdbid with no classes counts as failure.
                IsSuccess = false;
            }
            return IsSuccess;
        }

        /// <summary>
        /// 根据ID删除模板(action不为del时先检查关联)
        /// </summary>
        /// <param name="action">操作</param>
        /// <param name="id">ID</param>
        /// <returns>删除结果</returns>
        public string Del(string action, string id)
        {
            // The result is text shaped like a JavaScript array: the first element is '1' for
            // success or '0' for failure, and the second is a localized message from
            // Language.getKeyValue.
            string q = "['1','" + Web.Language.Language.getKeyValue("删除成功！") + "']";
            if (!action.Equals("del"))
            {
                // Unless action is "del", Relationship.DelClassView runs first; a null or empty
                // return lets the deletion go ahead, and any other text is returned unchanged with
                // nothing deleted.
                q = Relationship.DelClassView(id);
            }
            if (action.Equals("del") || string.IsNullOrEmpty(q))
            {
                q = "['1','" + Web.Language.Language.getKeyValue("删除成功！") + "']";
                List<Model.Admin.Tem.Class> CModel = CBLL.Read(id);
                if (CModel.Count > 0)
                {
                    List BBLL = new List();
                    // Order is list records, then the class row, then folders; if removing list
                    // records fails, the class row is kept.
                    if (BBLL.ClassDel(id))
                    {
                        if (CBLL.Delete(id) == 0)
                        {
                            q = "['0','" + Web.Language.Language.getKeyValue("删除失败！") + "']";
                        }
                        else
                        {
                            foreach (Model.Admin.Tem.Class item in CModel)
                            {
                                if (!string.IsNullOrEmpty(item.Path))
                                {
                                    // Each folder is removed twice, through UserDeleteLikeRootDir
                                    // with a ~ path and through Dir.DelDir.
                                    Web.UI.Admin.System.User_CreateDir.UserDeleteLikeRootDir("~/Template/" + item.Path + "/");
                                    Dir.DelDir("/Template/" + item.Path);
                                }
                            }
                            Base.Log.Log.Add(Base.Log.LogType.Del, TablePrefix.GetTableName("Tem_Tem_Class"));
                        }
                    }
                    else
                    {
                        q = "['0','" + Web.Language.Language.getKeyValue("删除失败！") + "']";
                    }
                }
                else
                {
                    // An id that matches no class yields the failure result.
                    q = "['0','" + Web.Language.Language.getKeyValue("删除失败！") + "']";
                }
            }
            return q;
        }

        /// <summary>
        /// 更新启用状态
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns>是否更新成功</returns>
        public bool Property(string id)
        {
            bool IsSuccess = true;
            Model.Admin.Tem.Class CModel;
            // Reads through View, so a missing id leaves the result true and makes no update.
            CModel = View(id);
            if (CModel != null)
            {
                string isvie = "1";
                // Toggles the flag: "1" becomes "0", and any other value becomes "1".
                if (CModel.Isyes.Equals("1"))
                {
                    isvie = "0";
                }
                // SetIsys affecting zero rows means failure.
                if (CBLL.SetIsys(id, isvie) == 0)
                {
                    IsSuccess = false;
                }
                else
                {
                    Base.Log.Log.Add(Base.Log.LogType.Prop, TablePrefix.GetTableName("Tem_Tem_Class"));
                }
            }
            return IsSuccess;
        }

        /// <summary>
        /// 读取一条信息
        /// </summary>
        /// <param name="id">模板ID</param>
        /// <returns>一个模板信息</returns>
        public Model.Admin.Tem.Class View(string id)
        {
            // Only the first matching record is returned; null when none match.
            List<Model.Admin.Tem.Class> CList = CBLL.Read(id);
            Model.Admin.Tem.Class CModel = null;
            if (CList.Count > 0)
            {
                CModel = (Model.Admin.Tem.Class)CList[0];
            }
            return CModel;
        }

        /// <summary>
        /// 读取模块列表
        /// </summary>
        /// <param name="Where">条件语句</param>
        /// <param name="ClassId">class标识</param>
        /// <returns>模块列表</returns>
        public static string GetPage(string Where, string ClassId)
        {
            // Paging is handed to PageMessage.ReadPage with the site page size from SiteInfo and
            // the table name "Tem_Tem_Class".
            return PageMessage.ReadPage(ClassId, Web.UI.Admin.System.SiteInfo.GetPageSize(), "Tem_Tem_Class", Where);
        }

        /// <summary>
        /// 读取模块列表
        /// </summary>
        /// <param name="MdbId">库ID</param>
        /// <returns>模块列表</returns>
        public string ViewList(string MdbId)
        {
            return CBLL.View(MdbId, Web.UI.Admin.System.SiteInfo.GetPageSize());
        }

        /// <summary>
        /// 生成单个整理的Javascipt文件
        /// </summary>
        /// <returns>模块JavaSCript</returns>
        public string ViewJavaScript()
        {
            StringBuilder str = new StringBuilder();
            List<Model.Admin.Tem.Class> CList = CBLL.Read();
            // Builds an object literal keyed Class_<Id> with single-quoted titles; ids 3 and 7
            // titled A and B give {Class_3:'A',Class_7:'B'}, and no classes gives an empty string
            // rather than {}.
            int n = CList.Count;
            if (n > 0)
            {
                str.Append("{");
                for (int i = 0; i < n; i++)
                {
                    // Titles go through JavaScriptStringEncode so quotes cannot end the literal; a
                    // comma is added only before entries that are not last.
                    str.Append("Class_" + CList[i].Id + ":'" + HttpUtility.JavaScriptStringEncode(CList[i].Title) + "'" + (((i + 1) < n) ? "," : ""));
                }
                str.Append("}");
            }
            return str.ToString();
        }

        /// <summary>
        /// 模板选择器
        /// </summary>
        /// <returns></returns>
        public static string MdbViewOption()
        {
            StringBuilder str = new StringBuilder();
            string LMdbName = "";
            Web.BLL.Admin.Tem.Class bll = new Web.BLL.Admin.Tem.Class();
            // A new optgroup starts whenever MdbName differs from the previous row, so rows of one
            // library that are not adjacent produce separate groups.
            List<Model.Admin.Tem.ClassAndMdb> BList = bll.ReadMdbList();
            int n = BList.Count;
            if (n > 0)
            {
                int i = 0;
                foreach (var item in BList)
                {
                    if (LMdbName != item.MdbName)
                    {
                        // LMdbName starts empty, so no closing tag is written before the first
                        // group; the last group is closed after the loop.
                        if (LMdbName.Length > 0)
                        {
                            str.Append("</optgroup>");
                        }
                        LMdbName = item.MdbName;

                        str.Append("<optgroup label=\"" + LMdbName + "\">");
                    }
                    // Only the first option overall is marked selected, and its value is the
                    // template Path.
                    str.Append("<option value=\"" + item.Path + "\"" + ((i.Equals(0)) ? " selected" : "") + ">" + item.Title + "</option>");
                    i++;
                }
                str.Append("</optgroup>");
            }
            return str.ToString();
        }

        /// <summary>
        ///  模板选择器
        /// </summary>
        /// <param name="id">class标识</param>
        /// <returns></returns>
        public string ViewOption(string id)
        {
            StringBuilder str = new StringBuilder();
            string LMdbName = "";
            // Same grouping as MdbViewOption, but the option value is the Id and the selected
            // option is the one whose Id equals the id argument.
            List<Model.Admin.Tem.ClassAndMdb> BList = CBLL.ReadMdbListonSys(id);
            int n = BList.Count;
            if (n > 0)
            {
                foreach (var item in BList)
                {
                    if (LMdbName != item.MdbName)
                    {
                        if (LMdbName.Length > 0)
                        {
                            str.Append("</optgroup>");
                        }
                        LMdbName = item.MdbName;
                        str.Append("<optgroup label=\"" + LMdbName + "\">");
                    }
                    str.Append("<option value=\"" + item.Id + "\" " + ((id.Equals(item.Id)) ? "selected" : "") + ">" + item.Title + "</option>");
                }
                str.Append("</optgroup>");
            }
            return str.ToString();
        }

        /// <summary>
        /// 以Grid读取所有CSS
        /// </summary>
        /// <param name="id">模板ID</param>
        /// <returns>CSS列表</returns>
        public string ViewCssList(string id)
        {
            StringBuilder str = new StringBuilder();
            Model.Admin.Tem.Class CModel = View(id);
            if (CModel != null)
            {
                // PPath is the physical template folder; Default.yq in it holds the name of the
                // default stylesheet.
                string PPath = Base.Fun.Management.RealDirectory("/Template/" + CModel.Path);
                string DefCSSFileName = Base.IO.File.ReadFile(PPath + "/Default.yq");

                // Lists the .css files found in the template folder.
                List<string> ListStr = Base.IO.Dir.ReadDirFile(PPath, "", false, "*.css");
                str.Append("{");
                str.Append("\"page\":1,");
                // total is the count of all files and page is always 1; with no files the output
                // is {"page":1,"total":0} with no rows key, and a missing class gives an empty
                // string.
                str.Append("\"total\":" + ListStr.Count.ToString());
                if (ListStr.Count > 0)
                {
                    string FileName = "";
                    if (string.IsNullOrEmpty(DefCSSFileName))
                    {
                        // With no default recorded, the first file's name up to its first dot
                        // becomes the default.
                        DefCSSFileName = ListStr[0].ToString().Split('.')[0];
                    }
                    str.Append(",\"rows\": [");
                    for (int i = 0; i < ListStr.Count; i++)
                    {
                        // FileName drops only the last extension and is compared with the default,
                        // while the shown CSSName is cut at the first dot; "blue.dark.css" gives
                        // FileName "blue.dark" and CSSName "blue".
                        FileName = ListStr[i].ToString().Substring(0, ListStr[i].ToString().LastIndexOf("."));
                        str.Append("{\"id\":\"" + (i + 1).ToString() + "\", \"cell\":[");
                        string CSSName = ListStr[i].ToString().Split('.')[0];
                        str.Append("\"" + (i + 1).ToString() + "\",");
                        str.Append("\"" + Base.Fun.JScript.htmltojavascriptNoD(CSSName) + "\",");

                        // The third cell is "1" for the default stylesheet and "0" otherwise.
                        str.Append("\"" + ((DefCSSFileName.Equals(FileName)) ? "1" : "0") + "\"");
                        str.Append("]}" + (((i + 1) < ListStr.Count) ? "," : ""));
                    }
                    str.Append("]");
                }
                str.Append("}");
            }
            return str.ToString();
        }

        /// <summary>
        /// 生成强制CSS
        /// </summary>
        /// <param name="csscontent">css内容</param>
        /// <param name="path">模块路径</param>
        public static void CreateClassCss(string csscontent, string path)
        {
            // The merged sheet is written to Style/All.css inside the template folder.
            string MPath = "/Template/" + path + "/Style/All.css";
            //生成复合的样式表文件
            csscreate.csscreate createcss = new csscreate.csscreate();
            // Both the brace and bracket forms of each placeholder are replaced with relative
            // paths seen from the Style folder: {$Path$} becomes ".." for the template folder and
            // {$TemPath$} becomes "../.." for the Template root.
            csscontent = csscontent.Replace("{$Path$}", "..").Replace("[$Path$]", "..")
                                    .Replace("{$TemPath$}", "../..").Replace("[$TemPath$]", "../..");
            // The content passes through AllIntegrationStyle before File.createfile writes it to
            // MPath.
            csscontent = createcss.AllIntegrationStyle(csscontent);
            File.createfile(csscontent, MPath);
        }


        /// <summary>
        /// 修改模块样式表时间，以供其重新生成
        /// </summary>
        /// <param name="ClassID">模块标识</param>
        public static void ModiCssTime(string ClassID)
        {
            // Static, so a new business-layer instance is created for each call.
            Web.BLL.Admin.Tem.Class CBLL = new Web.BLL.Admin.Tem.Class();
            CBLL.UpdateCssTime(ClassID);
        }

        /// <summary>
        /// 获取样式表时间，供模块判断是否重新生成
        /// </summary>
        /// <param name="ClassID">模块标识</param>
        /// <returns></returns>
        public static string GetModiCssTime(string ClassID)
        {
            Web.BLL.Admin.Tem.Class CBLL = new Web.BLL.Admin.Tem.Class();
            // Returns the stored time text exactly as the business layer supplies it.
            return CBLL.ReadCssTime(ClassID);
        }
    }
}
