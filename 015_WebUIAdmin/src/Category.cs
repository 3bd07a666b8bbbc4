/*
 * Administers the admin site's category tree: it reads single category attributes, adds, copies,
 * edits, deletes, moves, swaps and merges categories, rebinds their domains, and renders option
 * lists, menus and tree rows. Each category carries a global OrderId sequence (SetOrderID assigns
 * it depth-first), a sibling InsideOrderId with the sibling maximum InsideMaxOrderId, a ChildNum,
 * a Depth and a comma ParentPath of ancestors. The mutating methods adjust these through the
 * CategoryBLL field in a fixed order, then re-read rows with ViewOne. Results go back to the page
 * as script text: ViewTreeData builds one row object, CategoryList wraps rows in a
 * CategoryList(...) call and GetParentId picks the anchor row. Most writes end with Dispose, which
 * drops the cached list and option keys.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.Common;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Base.Cache;
using Web.Model.Admin;
using Web.Model.Admin.Manager;
using Web.Model.Admin.ArtiFun;
using System.Text;

/// <summary>
/// Category 的摘要说明
/// </summary>

namespace Web.UI.Admin
{
    public class Category
    {
        /// <summary>
        /// Shared data-access object for the instance methods. The static members cannot reach it,
        /// so each creates its own Web.BLL.Admin.Category.
        /// </summary>
        private Web.BLL.Admin.Category CategoryBLL = new Web.BLL.Admin.Category();

        #region 栏目权限
        /// <summary>
        /// 读取栏目权限
        /// </summary>
        /// <returns></returns>
        public List<CatagroyPermissions> ReadDataUser()
        {
            List<CatagroyPermissions> CpList = new List<CatagroyPermissions>();
            // Permissions come from the current login's role list. When that list is empty or not
            // made of ids and commas, the empty list created above is returned, and ViewTreeData
            // then writes "User":0 for a non-admin caller.
            Web.Model.Admin.Manager.UserLogin UserModel = Manager.Users.GetUserInfo();
            //找不到对应角色跳到对应登录页
            if (UserModel.RoleIDS.Length > 0 && Base.Fun.fun.pnumeric(UserModel.RoleIDS.Replace(",", "")))
            {
                // Reached only when RoleIDS, with its commas removed, passes pnumeric; "3,7" is
                // tested as "37".
                Web.BLL.Admin.Manager.CatagroyPermissions CpBLL = new Web.BLL.Admin.Manager.CatagroyPermissions();
                CpList = CpBLL.ReadList("0", UserModel.RoleIDS);
            }
            return CpList;
        }
        #endregion

        #region 缓存清理
        /// <summary>
        /// 缓存清理
        /// </summary>
        /// <param name="classid">栏目ID</param>
        public void Dispose(string classid)
        {
            // Removes the three cache entries that hold the category list and the two option
            // lists, by key, so the next reader rebuilds them. Add, Modiy, Del, Move, DownMove,
            // UpMove, SetProperty and SetModiyType call this after writing.
            Cache html = new Cache();
            html.clear("Category_List");
            html.clear("Category_Option1");
            html.clear("Category_Option2");
            html.Dispose();
        }
        #endregion

        #region 读取名称、栏目页/列表页文件名
        /// <summary>
        /// 读取栏目内容页文件命名
        /// </summary>
        /// <param name="ClassId">栏目ID</param>
        /// <returns>文件名</returns>
        public static string GetClassFileName(string ClassId)
        {
            // Each static Get reader below creates its own BLL and forwards the site-wide
            // CacheTime with the id. This one returns the raw content-file naming pattern, which
            // GetClassFormatFileName expands with dates, random text and variables.
            Web.BLL.Admin.Category bll = new Web.BLL.Admin.Category();
            return bll.Read_Content_Url(ClassId, Web.UI.Admin.System.SiteInfo.CacheTime);
        }
        /// <summary>
        /// 读取栏目模型ID
        /// </summary>
        /// <param name="ClassId">栏目ID</param>
        /// <returns>模型ID</returns>
        public static string GetModelId(string ClassId)
        {
            Web.BLL.Admin.Category bll = new Web.BLL.Admin.Category();
            return bll.Read_ModelID(ClassId, Web.UI.Admin.System.SiteInfo.CacheTime);
        }
        /// <summary>
        /// 读取栏目非管理员是否有权限
        /// </summary>
        /// <param name="ClassID">栏目ID</param>
        /// <returns>栏目是否有权限开放0开放</returns>
        public static string GetIsPrivileges(string ClassID)
        {
            Web.BLL.Admin.Category bll = new Web.BLL.Admin.Category();
            return bll.Read_IsPrivileges(ClassID, Web.UI.Admin.System.SiteInfo.CacheTime);
        }
        /// <summary>
        ///  读取栏目父ID
        /// </summary>
        /// <param name="ClassID">栏目ID</param>
        /// <returns>栏目父ID</returns>
        public static string GetParentPath(string ClassID)
        {
            Web.BLL.Admin.Category bll = new Web.BLL.Admin.Category();
            // ParentPath holds the ancestor chain and starts with "0". A top-level category 5 has
            // "0", its child 8 has "0,5" and 8's child has "0,5,8" (see Add), so index 1 of the
            // split is the top-level ancestor.
            return bll.Read_ParentPath(ClassID, Web.UI.Admin.System.SiteInfo.CacheTime);
        }
        /// <summary>
        /// 读取栏目类型
        /// </summary>
        /// <param name="ClassID">栏目ID</param>
        /// <returns>栏目类型</returns>
        public static int GetCateType(string ClassID)
        {
            Web.BLL.Admin.Category bll = new Web.BLL.Admin.Category();
            // Returns the site-type number by which Category_List and the option builders
            // partition categories.
            return bll.Read_CateType(ClassID, Web.UI.Admin.System.SiteInfo.CacheTime);
        }
        /// <summary>
        /// 读取栏目深度
        /// </summary>
        /// <param name="ClassID">栏目ID</param>
        /// <returns>栏目深度</returns>
        public static string GetDepth(string ClassID)
        {
            Web.BLL.Admin.Category bll = new Web.BLL.Admin.Category();
            // Depth comes back as a string: "0" for a top-level category, and the parent's depth
            // plus one below it, as Add computes.
            return bll.Read_Depth(ClassID, Web.UI.Admin.System.SiteInfo.CacheTime);
        }
        /// <summary>
        /// 读取栏目工作流
        /// </summary>
        /// <param name="ClassID"></param>
        /// <returns></returns>
        public static string GetWorkFlowID(string ClassID)
        {
            Web.BLL.Admin.Category bll = new Web.BLL.Admin.Category();
            return bll.Read_WorkFlowID(ClassID, Web.UI.Admin.System.SiteInfo.CacheTime);
        }
        /// <summary>
        /// 读取栏目名称
        /// </summary>
        /// <param name="ClassID">栏目ID</param>
        /// <returns>栏目名称</returns>
        public static string GetClassName(string ClassID)
        {
            Web.BLL.Admin.Category bll = new Web.BLL.Admin.Category();
            return bll.Read_ClassName(ClassID, Web.UI.Admin.System.SiteInfo.CacheTime);
        }
        /// <summary>
        /// 读取栏目之间关连
        /// </summary>
        /// <param name="ClassID">栏目ID</param>
        /// <returns>关连栏目</returns>
        public static string GetClass_Model(string ClassID)
        {
            Web.BLL.Admin.Category bll = new Web.BLL.Admin.Category();
            return bll.Read_Class_Model(ClassID, Web.UI.Admin.System.SiteInfo.CacheTime);
        }
        /// <summary>
        /// 读取栏目模板指定Id
        /// </summary>
        /// <param name="ClassId">栏目ID</param>
        /// <param name="Type">【List】列表页Id类型|【Index】栏目页Id类型字符</param>
        /// <returns>标签ID</returns>
        public static string GetClassContent_Tem(string ClassId,string Type)
        {
            Web.BLL.Admin.Category bll = new Web.BLL.Admin.Category();
            string Id = bll.Read_Content_Tem(ClassId, Web.UI.Admin.System.SiteInfo.CacheTime);
            // An empty stored template string is returned as "" without running the regular
            // expression.
            if (Id.Length > 0)
            {
                Id = Base.Fun.Regxp.RegExpValue(Id, Type);
            }
            return Id;
        }
        #endregion

        #region 解析格式化/通配符文件命名
        /// <summary>
        /// 解析格式化/通配符文件命名
        /// </summary>
        /// <param name="FileName"></param>
        /// <returns></returns>
        public static string FormatFileName(string FileName)
        {
            // Get_Date first fills date placeholders from the current time. What remains is
            // scanned for a Random( token.
            FileName = Base.Fun.fun.Get_Date(DateTime.Now, FileName);
            if (FileName.Contains("Random("))
            {
                // Only the text after the first "Random(" is read, up to its first ")". For
                // example, "p_Random(6,[1]).html" gives RandString "6,[1]".
                string[] Rands = global::System.Text.RegularExpressions.Regex.Split(FileName, "Random\\(");
                string RandString = Rands[1].Substring(0, Rands[1].IndexOf(")"));
                if (RandString.Length > 0)
                {
                    string[] RandStr= RandString.Split(',');
                    // The first argument must parse as an int and sets the length passed to
                    // GetGuidRandom. A second argument has its square brackets stripped; with one
                    // argument, "" is sent instead, and either way it passes through IsZero. Every
                    // occurrence of that exact token is replaced by the same generated text.
                    FileName = FileName.Replace("Random(" + RandString.ToString() + ")", Base.Fun.fun.GetGuidRandom(int.Parse(RandStr[0]), Base.Fun.fun.IsZero(RandStr.Length == 2 ? RandStr[1].Replace("[", "").Replace("]", "") : "")));
                }
                else
                {
                    // An empty "Random()" is simply deleted from the name.
                    FileName = FileName.Replace("Random(" + RandString.ToString() + ")", "");
                }
            }
            return FileName;
        }
        /// <summary>
        /// 读取栏目文件命名
        /// </summary>
        /// <param name="ClassId"></param>
        /// <returns></returns>
        public static string GetClassFormatFileName(string ClassId)
        {
            // Expands a category's content-file naming pattern. Bracketed variables such as
            // [ClassID] are shielded from the date and random substitution so that substitution
            // cannot touch the text inside them.
            string StrUrl = "";
            StrUrl = GetClassFileName(ClassId);
           
            //防止随机数参数出现与变量冲突
            Dictionary<string, int> VariableRef = new Dictionary<string, int>();
            if (StrUrl.Contains("[") && StrUrl.Contains("]"))
            {
                // Example: "news/[ClassID]_Random(4).html" splits into "news/" and
                // "ClassID]_Random(4).html". The first piece becomes key "[news/]", which is not
                // in the text, so it changes nothing but takes id 0. The second piece turns the
                // text into "news/[{1}]_Random(4).html".
                string[] SplitStr = StrUrl.Split('[');
               
                foreach (var s in SplitStr)
                {
                    // Text up to the first ']' is the variable name; a piece with no ']' keeps its
                    // whole text.
                    string St = s.Split(']')[0];
                    if (St.Length > 0)
                    {
                        St = "[" + St + "]";
                        //相同参数不做添加防止出现重复连续随机性
                        if (VariableRef.ContainsKey(St))
                        {
                            // The first Replace already swapped every occurrence, so a repeated
                            // name only reuses its number.
                            StrUrl = StrUrl.Replace(St, "[{" + VariableRef[St].ToString() + "}]");
                        }
                        else
                        {
                            int id = VariableRef.Count;
                            StrUrl = StrUrl.Replace(St, "[{" + id.ToString() + "}]");
                            VariableRef.Add(St, id);
                        }
                    }
                }
            }

            // FormatFileName now sees only numbered placeholders where the variables were, so
            // dates and random text are applied around them.
            StrUrl = FormatFileName(StrUrl);
           
            if (VariableRef.Count > 0)
            {
                foreach (string vkey in VariableRef.Keys)
                {
                    // Puts each original bracketed text back. Keys that never matched find nothing
                    // to replace.
                    StrUrl = StrUrl.Replace("[{" + VariableRef[vkey].ToString() + "}]", vkey);
                }
            }
            return StrUrl;
        }
        #endregion

        #region 域名修改
        /// <summary>
        /// 生成HTML链接域名替换,领域名为空判定，为新添加域名,双空，为更改路径
        /// </summary>
        /// <param name="TjSql">查询语句</param>
        /// <param name="OldDoMainID">原域名</param>
        /// <param name="OldWebDomain">原域名空</param>
        /// <param name="OldPath">原域名路径</param>
        /// <param name="NewDoMainID">新域名</param>
        /// <param name="NewWebDomain">新域名域名空</param>
        /// <param name="NewPath">新域名路径</param>
        public static void ModiyDoMain(string TjSql, string OldDoMainID, string OldWebDomain, string OldPath , string NewDoMainID, string NewWebDomain,string NewPath)
        {
            /**更改目录**/
            Web.UI.Admin.NoTable.DelFile.CategoryModiyDoMainDelDir(OldPath, NewPath, OldDoMainID);
            /*****/
            Web.BLL.Admin.Category bll = new Web.BLL.Admin.Category();
            // Rewrites stored URLs after a domain change for each category matched by TjSql and,
            // recursively, for their descendants. The steps are: content rows in the model table,
            // then duplicate-URL registrations, then children, and finally the matched category
            // rows themselves.
            Web.BLL.ModelTable modelTBLL = new BLL.ModelTable();

            // TjSql is a WHERE fragment such as " ParentID=5". Each level recurses with "
            // ParentID=" plus a child id.
            List<Web.Model.Admin.Category> CList = bll.ReadAllBasicList(TjSql);
            // When TjSql matches no rows, nothing is written at all, including the row updates
            // below; this is where the recursion stops.
            if (CList.Count > 0)
            {
                string TableName, UrlField;
                // Per row: content URLs, class-page and list-page registrations, then recursion
                // into the children before the next sibling is handled.
                foreach (var c in CList)
                {
                    //修正HTML页面属性生成URL路径
                    //不使用静态目录或是使用的静态目录并且目录存在
                    if (!Base.Fun.fun.pnumeric(c.ChildNum) && Base.Fun.fun.pnumeric(c.ModelId) && c.Type.Equals("0"))
                    {
                        // Content rows are rewritten only for an internal category (Type "0") that
                        // has a numeric ModelId and, according to ChildNum, no children. Its model
                        // must also have a table and a url field.
                        TableName = Web.UI.Admin.Content.Model.GetModelTableName(c.ModelId);
                        if (TableName.Length > 0)
                        {
                            UrlField = Web.UI.Admin.Content.Model_Field.GetModelName(c.ModelId, "url", "");
                            if (UrlField.Length > 0)
                            {
                                //域名不空判定新增域名
                                if (NewWebDomain.Length > 0)
                                {
                                    //域名不空判定修改域名
                                    if (OldWebDomain.Length > 0)
                                    {
                                        // A non-empty new domain always leads to Update_Url with
                                        // both domain values, whether or not an old one exists;
                                        // the old value is passed even when empty.
                                        modelTBLL.Update_Url(TableName, "ClassID", c.ClassId, UrlField, NewWebDomain, OldWebDomain);
                                    }
                                    else
                                    {
                                        //域名空判定新增域名
                                        modelTBLL.Update_Url(TableName, "ClassID", c.ClassId, UrlField, NewWebDomain, OldWebDomain);
                                    }
                                }
                                //移除域名
                                else
                                {
                                    if (OldWebDomain.Length > 0)
                                    {
                                        // With no new domain, the old domain text is stripped from
                                        // the url field. When both are empty, nothing is written.
                                        modelTBLL.Update_UrlReplace(TableName, "ClassID", c.ClassId, UrlField, OldWebDomain);
                                    }
                                }
                            }
                        }
                    }
                    //不使用静态目录并且不使用外部URL路径
                    if (!string.IsNullOrEmpty(c.ClassUrl) && Base.Fun.fun.pnumeric(Base.Fun.Regxp.RegExpValue(c.Index_Tem, "List")))
                    {
                        //删除原有URL重复
                        Repeat_Url.Update(RepeatUrlType.Type.Category, c.ClassId, c.ClassUrl);
                        //生成栏目页面URL重复
                        Repeat_Url.SetTemList(c.Index_Tem, RepeatUrlType.Type.CategoryChildList, c.ClassId, c.ClassId, c.ClassUrl, NewWebDomain);
                    }
                    // The class page above and the list page here are each handled only when a URL
                    // is set and the template yields a numeric List id. The old registration is
                    // updated first, then each sub-page of the template is registered with
                    // NewWebDomain.
                    if (!string.IsNullOrEmpty(c.ListUrl) && Base.Fun.fun.pnumeric(Base.Fun.Regxp.RegExpValue(c.List_Tem, "List")))
                    {
                        //删除原有URL重复
                        Repeat_Url.Update(RepeatUrlType.Type.CategoryList, c.ClassId, c.ListUrl);
                        //生成栏目页面URL重复
                        Repeat_Url.SetTemList(c.List_Tem, RepeatUrlType.Type.CategoryListChildList, c.ClassId, c.ClassId, c.ListUrl, NewWebDomain);
                    }
                    //更改子类
                    ModiyDoMain(" ParentID=" + c.ClassId, OldDoMainID, OldWebDomain, OldPath, NewDoMainID, NewWebDomain, NewPath);
                }
                //域名不空判定新增域名
                if (NewWebDomain.Length > 0)
                {
                    //域名不空判定修改域名
                    if (OldWebDomain.Length > 0)
                    {
                        // After all children are done, the category rows matched by TjSql get the
                        // same three-way treatment: replace old with new, add new where there was
                        // none, or strip old.
                        bll.Update_Url(TjSql, NewWebDomain, OldWebDomain);
                    }
                    else
                    {
                        //域名空判定新增域名
                        bll.Update_Url(TjSql, NewWebDomain);
                    }
                }
                //移除域名
                else
                {
                    if (OldWebDomain.Length > 0)
                    {
                        bll.Update_UrlReplace(TjSql, OldWebDomain);
                    }
                }
            }
        }
        /// <summary>
        /// 更新域名
        /// </summary>
        /// <param name="DoMainID">域名对应ID</param>
        /// <param name="ClassID">栏目ID</param>
        /// <param name="OldDoMainID">原域名对应ID，空则为栏目管理的域名</param>
        void ModiyDomainN(string DoMainID, string ClassID, string OldDoMainID)
        {
            // Moves a category from OldDoMainID to DoMainID. It reads both domains' data and
            // rebinds the category only when the ids differ, then runs ModiyDomain for the
            // children selected by " ParentID =" plus ClassID; the category's own row is not in
            // that WHERE fragment. A non-numeric ClassID does nothing.
            string Path = "";
            string Domain = "";
            string Path2 = "";
            string Domain2 = "";
            string TjSql = "";
            if (Base.Fun.fun.pnumeric(ClassID))
            {
                /***获取原URL，新URL路径***/
                Web.UI.Admin.NoTable.Domain.GetDomain(OldDoMainID, ref Path, ref Domain);
                // GetDomain fills its two ref strings for each id. They are passed on to
                // ModiyDomain positionally as old and new domain data.
                Web.UI.Admin.NoTable.Domain.GetDomain(DoMainID, ref Path2, ref Domain2);


                //原域名不同于新域名
                if (!OldDoMainID.Equals(DoMainID))
                {
                    //栏目更新为新域名
                    CategoryBLL.Update_DoMainIDOnClassID(ClassID, DoMainID);
                }

                TjSql = " ParentID =" + ClassID;
                ModiyDoMain(TjSql, OldDoMainID, Path, Domain, DoMainID, Path2, Domain2);
            }
        }
        /// <summary>
        /// 删除域名，下属栏目即复原为上级域名或是当先站点
        /// </summary>
        /// <param name="DoMainID"></param>
        /// <param name="OldWebDomain"></param>
        /// <param name="OldPath"></param>
        public static void DelDomain(string DoMainID,string OldWebDomain, string OldPath)
        {
            string TjSql = "";
            if (OldWebDomain.Length > 0)
            {
                OldWebDomain = "http://" + OldWebDomain;
            }
            TjSql = " DoMainId=" + DoMainID;
            //更新下属栏目为上级域名或当前站点
            Web.BLL.Admin.Category bll = new Web.BLL.Admin.Category();
            // A DoMainId of "0" means no domain of its own, so DoMain falls through to the parent
            // chain for these categories.
            bll.Update_DoMainIDOnDoMainID(DoMainID, "0");
            //删除目录
            Web.UI.Admin.NoTable.DelFile.CategoryModiyDoMainDelDir(OldPath, "", DoMainID);
            //更改子类
            ModiyDoMain(TjSql, DoMainID, OldWebDomain, OldPath, "", "", "");
        }
        /// <summary>
        /// 栏目域名是否被修改修改栏目域名,域名编号为空，更改域名路径
        /// </summary>
        /// <param name="CategoryModel">原模型</param>
        /// <param name="DoMainID">域名编号</param>
        /// <param name="Index_Tem">栏目模板</param>
        /// <param name="ClassUrl">栏目URL</param>
        /// <param name="List_Tem">列表模板</param>
        /// <param name="ListUrl">列表URL</param>
        public void ModiyDomainUrl(Web.Model.Admin.Category CategoryModel, string DoMainID,
            string Index_Tem, string ClassUrl, string List_Tem, string ListUrl)
        {
            // Decides after an edit whether only files change or a full domain move is needed. If
            // the category had its own domain and keeps it, CategoryModiDelFile compares old and
            // new template and URL for the index and list pages. If the domain id changed,
            // ModiyDomainN moves the subtree.
            string Path = "";
            string Domain = "";
            if (Base.Fun.fun.pnumeric(CategoryModel.DoMainId))
            {
                /***获取原URL，新URL路径***/
                Web.UI.Admin.NoTable.Domain.GetDomain(CategoryModel.DoMainId, ref Domain, ref Path);
                //域名和原本一致
                if (CategoryModel.DoMainId.Equals(DoMainID))
                {
                    Web.UI.Admin.NoTable.DelFile.CategoryModiDelFile(CategoryModel.Index_Tem, Index_Tem, CategoryModel.ClassUrl, ClassUrl, CategoryModel.DoMainId, Domain, Path);
                    Web.UI.Admin.NoTable.DelFile.CategoryModiDelFile(CategoryModel.List_Tem, List_Tem, CategoryModel.ListUrl, ListUrl, CategoryModel.DoMainId, Domain, Path);
                }
                //和原来域名不一致
                else
                {
                    ModiyDomainN(DoMainID, CategoryModel.ClassId, CategoryModel.DoMainId);
                }
            }
            //原来是静态站点是域名编号为空
            else
            {
                /***获取原URL，新URL路径***/
                string OldWebDomain = "";
                // Without a domain of its own, the overload taking 0 and ParentId reads the domain
                // data inherited through the parent.
                Web.UI.Admin.NoTable.Domain.GetDomain(0, CategoryModel.ParentId, ref OldWebDomain, ref Domain, ref Path);
                //目前模型是外部站点的子目录域名，调整        
                if (Base.Fun.fun.pnumeric(DoMainID))
                {
                    // Gaining a domain is handled as a domain move from the category's previous,
                    // non-numeric domain id.
                    ModiyDomainN(DoMainID, CategoryModel.ClassId, CategoryModel.DoMainId);
                }
                //里里外外都是静态路径
                else
                {
                    // Neither the old nor the new state is bound to a domain, so only the static
                    // files are compared and handled.
                    Web.UI.Admin.NoTable.DelFile.CategoryModiDelFile(CategoryModel.Index_Tem, Index_Tem, CategoryModel.ClassUrl, ClassUrl, OldWebDomain, Domain, Path);
                    Web.UI.Admin.NoTable.DelFile.CategoryModiDelFile(CategoryModel.List_Tem, List_Tem, CategoryModel.ListUrl, ListUrl, OldWebDomain, Domain, Path);
                }
            }
        }
        #endregion

        #region 重复URL判断
        /// <summary>
        /// 重复URL判断
        /// </summary>
        /// <param name="CategoryModel"></param>
        /// <returns></returns>

        public string Isexist(ref Web.Model.Admin.Category CategoryModel)
        {
            // Returns "" when no duplicate is found, otherwise the first non-empty answer from
            // Repeat_Url.IsExist. The model is passed by ref, so Content_Url, ListUrl and ClassUrl
            // leave this method prefixed with the domain path and made absolute. ChildAdd relies
            // on that rewriting and ignores the result.
            string Isexist = "";
            string Path = "";
            if (Base.Fun.fun.pnumeric(CategoryModel.DoMainId))
            {
                // Path is the domain path of the category's own domain, or of the one inherited
                // through its parent.
                Web.UI.Admin.NoTable.Domain.GetDomain(CategoryModel.DoMainId, ref Path);
            }
            else
            {
                Web.UI.Admin.NoTable.Domain.GetDomain(0, CategoryModel.ParentId, ref Path);
            }
            
            // The unprefixed URLs are kept so sub-page URLs below can be built as Path plus TemUrl
            // of the original, adding the path exactly once.
            string olistTemUrl = CategoryModel.ListUrl;
            string oclassTemUrl = CategoryModel.ClassUrl;
            if (Path.Length > 0)
            {
                //修正HTML页面属性生成URL路径
                CategoryModel.Content_Url = Web.UI.Admin.NoTable.Domain.AddDomainName(Path, CategoryModel.Content_Url);
                CategoryModel.ListUrl = Web.UI.Admin.NoTable.Domain.AddDomainName(Path, CategoryModel.ListUrl);
                CategoryModel.ClassUrl = Web.UI.Admin.NoTable.Domain.AddDomainName(Path, CategoryModel.ClassUrl);
            }
            // The index page is checked only when it has a URL and Index_Tem is longer than one
            // character. A relative URL, with no "://" and no leading "//", passes through
            // File.WebFilePath first.
            if (CategoryModel.ClassUrl.Length > 0 && CategoryModel.Index_Tem.Length > 1)
            {
                //替换为绝对路径
                if (!CategoryModel.ClassUrl.Contains("://") && !CategoryModel.ClassUrl.StartsWith("//"))
                {
                    CategoryModel.ClassUrl = File.WebFilePath(CategoryModel.ClassUrl);
                }
                //栏目首页是否存在重复URL
                Isexist = Repeat_Url.IsExist(RepeatUrlType.Type.Category, CategoryModel.ClassId, CategoryModel.ClassUrl);
                if(string.IsNullOrEmpty(Isexist)){
                    // After the page itself, each sub-page of the template's List id is checked,
                    // stopping at the first conflict.
                    List<Web.Model.Admin.Tem.List> TemLi = Tem.List.TemList(Base.Fun.Regxp.RegExpValue(CategoryModel.Index_Tem, "List"));
                    foreach (var item in TemLi)
                    {
                        //栏目下存在新增栏目和现有栏目分页存在了相同URL
                        Isexist = Repeat_Url.IsExist(RepeatUrlType.Type.CategoryChildList, CategoryModel.ClassId, Path + Tem.List.TemUrl(oclassTemUrl, item.FileName));
                        //返回判断页面是否存在重复链接
                        if (!string.IsNullOrEmpty(Isexist))
                        {
                            break;
                        }
                    }
                }
            }
            //栏目列表页是否存在重复URL
            if (Isexist.Length == 0 && CategoryModel.ListUrl.Length > 0 && CategoryModel.List_Tem.Length > 1)
            {
                //替换为绝对路径
                if (!CategoryModel.ListUrl.Contains("://") && !CategoryModel.ListUrl.StartsWith("//"))
                {
                    // Normalized as for ClassUrl. The list page is checked only when the index
                    // checks returned "".
                    CategoryModel.ListUrl = File.WebFilePath(CategoryModel.ListUrl);
                }
                //栏目列表页是否存在重复URL
                Isexist = Repeat_Url.IsExist(RepeatUrlType.Type.CategoryList, CategoryModel.ClassId, CategoryModel.ListUrl);
                //栏目列表页是否存在重复URL
                if (string.IsNullOrEmpty(Isexist))
                {
                    // List sub-pages are built from olistTemUrl and stop at the first conflict, as
                    // for the index page.
                    List<Web.Model.Admin.Tem.List> TemLi = Web.UI.Admin.Tem.List.TemList(Base.Fun.Regxp.RegExpValue(CategoryModel.List_Tem, "List"));
                    foreach (var item in TemLi)
                    {
                        //栏目下存在新增栏目和现有栏目分页存在了相同URL
                        Isexist = Repeat_Url.IsExist(RepeatUrlType.Type.CategoryListChildList, CategoryModel.ClassId, Path + Tem.List.TemUrl(olistTemUrl, item.FileName));
                        //返回判断页面是否存在重复链接
                        if (!string.IsNullOrEmpty(Isexist))
                        {
                            break;
                        }
                    }
                }
            }
            //不使用栏目页，使用远程URL
            if (Isexist.Length == 0 && CategoryModel.Content_Url.Length > 0 && CategoryModel.Content_Tem.Length > 1)
            {

                //替换为绝对路径
                if (!CategoryModel.Content_Url.Contains("://") && !CategoryModel.Content_Url.StartsWith("//"))
                {
                    // Content_Url is only made absolute; no duplicate check is made for it.
                    CategoryModel.Content_Url = File.WebFilePath(CategoryModel.Content_Url);
                }
            }
            return Isexist;
        }
        #endregion

        #region 左侧栏目路径附加
        /// <summary>
        /// 左侧栏目路径附加
        /// </summary>
        /// <param name="ParentID">栏目父ID</param>
        /// <param name="CateType">栏目类型</param>
        /// <param name="site">设置数据</param>
        /// <param name="CpList">栏目权限</param>
        /// <param name="SuperAdmin">超级管理员</param>
        /// <param name="IsAdd">添加权限</param>
        /// <param name="IsModi">修改权限</param>
        /// <param name="IsLayout">布局版权限</param>
        /// <param name="IsDel">删除权限</param>
        /// <param name="IsOperate">操作权限</param>
        /// <param name="IsOrder">排序权限</param>
        /// <param name="ArtiIsView">查看文章权限</param>
        /// <param name="ArtiIsAdd">添加文章权限</param>
        /// <param name="ArtiIsDel">删除文章权限</param>
        /// <param name="WebPathUrl">栏目信息及模型变量同级</param>
        /// <param name="cateType">站类型</param>
        /// <returns>左侧栏目路径附加JS</returns>

        public string AddOneParentPath(string ParentID, int CateType
            , Web.Model.Admin.System.SiteInfo site
            , List<Web.Model.Admin.Manager.CatagroyPermissions> CpList, bool SuperAdmin
            , bool IsAdd, bool IsModi, bool IsLayout, bool IsDel, bool IsOperate, bool IsOrder, bool ArtiIsView, bool ArtiIsAdd, bool ArtiIsDel
            , string WebPathUrl, int cateType
            )
        {
            // Returns a TreeGridModi call that redraws the parent's row only when ParentID is
            // numeric and ReadOnParentID_ChildNum reports exactly one child. Any other count, or a
            // parent that cannot be read, gives "".
            string StrReturn = "";
            //父ID合法
            if (Base.Fun.fun.pnumeric(ParentID))
            {
                //判断父ID下是否还有兄弟栏目
                int ChildNum = CategoryBLL.ReadOnParentID_ChildNum(ParentID, CateType);
                //只有1个兄弟栏目，添加路径
                if (ChildNum == 1)
                {
                    //加一级
                    Web.Model.Admin.Category CategoryModel = new Web.Model.Admin.Category();
                    if (ViewOne(ref CategoryModel, ParentID))
                    {
                        // ViewTreeData renders the parent row, and CategoryList wraps it with the
                        // caller's action flags, WebPathUrl and site type.
                        string CateList = CategoryList("[" + ViewTreeData(CategoryModel, SuperAdmin, CpList, site.IsCreateHtml) + "]",null,IsAdd, IsModi, IsLayout, IsDel, IsOperate, IsOrder, ArtiIsView, ArtiIsAdd, ArtiIsDel, WebPathUrl, cateType);
                        // The anchor comes from GetParentId on the parent's OrderId. The target is
                        // the parent's own node id, "#node-" plus Depth and ClassId.
                        StrReturn = "TreeGridModi('.treeTable','" + GetParentId(CategoryModel.OrderId) + "'," + CateList + ",'#node-" + CategoryModel.Depth + "-" + CategoryModel.ClassId + "');";
                    }
                }
            }
            return StrReturn;
        }
        #endregion

        #region 添加
        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="CategoryModel">添加模型</param>
        /// <param name="IsOperate">操作权限，不具备操作权限不展示开放和导航</param>
        /// <returns></returns>
        public bool Add(ref Web.Model.Admin.Category CategoryModel,bool IsOperate)
        {
            // Inserts a category after filling its tree fields. It returns false only when Insert
            // leaves no numeric ClassId, in which case none of the follow-up steps run.
            bool Right = true;
            // IsZero is applied to ParentId before any use; the ordering reads below take it as
            // given.
            CategoryModel.ParentId = Base.Fun.fun.IsZero(CategoryModel.ParentId);
            //设置栏目排序
            CategoryModel.OrderId = CategoryBLL.Read_MaxOrderID(CategoryModel.ParentId,CategoryModel.CateType);
            if (CategoryModel.OrderId.Length == 0)
            {
                CategoryModel.OrderId = "0";
            }
            else
            {
                CategoryModel.OrderId =( int.Parse(CategoryModel.OrderId) + 1).ToString();
            }
            //设置当前栏目树状深度
            if (Base.Fun.fun.pnumeric(CategoryModel.ParentId))
            {
                // Depth is the parent's depth plus one, so parent "2" gives "3". Without a parent,
                // or when the parent's depth reads empty, it is "0".
                CategoryModel.Depth = CategoryBLL.Read_Depth(CategoryModel.ParentId, Web.UI.Admin.System.SiteInfo.CacheTime);
                if (CategoryModel.Depth.Length == 0)
                {
                    CategoryModel.Depth = "0";
                }
                else
                {
                    CategoryModel.Depth = (int.Parse(CategoryModel.Depth) + 1).ToString();
                }
            }
            else
            {
                CategoryModel.Depth = "0";
            }
            //设置当前栏目树状同级排序
            if (Base.Fun.fun.IsNumeric(CategoryModel.ParentId))
            {
                // The new sibling goes last: with siblings 0, 1 and 2 it gets InsideOrderId 3, and
                // InsideMaxOrderId is set to the same 3. This step tests ParentId with IsNumeric
                // rather than the pnumeric check used for Depth.
                CategoryModel.InsideOrderId = CategoryBLL.Read_MaxInsideOrderId(CategoryModel.ParentId, CategoryModel.CateType);
            }
            if (CategoryModel.InsideOrderId.Length == 0)
            {
                CategoryModel.InsideMaxOrderId = CategoryModel.InsideOrderId = "0";
            }
            else
            {
                CategoryModel.InsideMaxOrderId = CategoryModel.InsideOrderId = (int.Parse(CategoryModel.InsideOrderId) + 1).ToString();
            }
            //设置当前栏目父ID
            if(Base.Fun.fun.pnumeric(CategoryModel.ParentId)){
                // ParentPath extends the parent's path by the parent id, so parent 5 with path "0"
                // gives "0,5". An empty result becomes "0".
                CategoryModel.ParentPath = GetParentPath(CategoryModel.ParentId);
            }
            if (CategoryModel.ParentPath.Length == 0)
            {
                CategoryModel.ParentPath = "0";
            }
            else
            {
                CategoryModel.ParentPath += "," + CategoryModel.ParentId;
            }
            string FieldName = "";
            string FieldValue = "";
            //导航只有超级管理员及版主可以设置，设置此项防止普通管理员利用抓包修改提交值空。
            CategoryModel.IsNavi = IsOperate?CategoryModel.IsNavi:"0";
            List<DbParameter> listP = new List<DbParameter>();
            List<string> PicUrl = new List<string>();
            List<string> VideoUrl = new List<string>();
            List<Web.Model.Admin.Arti_Openmodel> openmodellist = new List<Arti_Openmodel>();
            // CategorySpecialAddSql builds the extra column names, values and parameters for the
            // model's custom fields. It also collects picture, video and open-model entries into
            // the lists passed by ref, and its return lists the file fields handled after the
            // insert.
            List<Arti_FieldValue> chkUrlList = Web.UI.Admin.Content.Model_Field.CategorySpecialAddSql(ref FieldName, ref FieldValue
                , ref listP,"0", Base.Fun.fun.IsZero(CategoryModel.ClassId), CategoryModel.ParentId, IsOperate, ref PicUrl, ref VideoUrl,ref openmodellist,CategoryModel.ClassId);


            // Insert receives the model by ref and sets ClassId; the success test below reads it.
            CategoryBLL.Insert(ref CategoryModel, listP, FieldName, FieldValue);
            if (Base.Fun.fun.pnumeric(CategoryModel.ClassId))
            {
                // Pictures from PicUrl, ClassPic, Content and Summary join those collected from
                // custom fields before a single UpdatePic call. Add passes mode 0, Modiy passes 1
                // and Del passes 2.
                if (CategoryModel.PicUrl.Length > 0)
                {
                    PicUrl.Add(CategoryModel.PicUrl);
                }
                if (CategoryModel.ClassPic.Length > 0)
                {
                    PicUrl.Add(CategoryModel.ClassPic);
                }
                //内容|摘要
                Arti_Pic.ValueFile(CategoryModel.Content, ref PicUrl);
                Arti_Pic.ValueFile(CategoryModel.Summary, ref PicUrl);
                if (PicUrl.Count > 0)
                {
                    Arti_Pic.UpdatePic("Category", "0", CategoryModel.ClassId, PicUrl, 0);
                }
                //更改视屏
                if (VideoUrl.Count > 0)
                {
                    Arti.VideoFileToFlv(VideoUrl, "", "0", Web.UI.Admin.Content.Model.GetTableName("Category"), "1", CategoryModel.ClassId);
                }
                //更新文件
                Web.UI.Admin.ArtiFun.File.UpdateFile(chkUrlList, "0", CategoryModel.ClassId, "ClassID", CategoryModel.ClassId, "Category");
                
                //添加URL
                if (CategoryModel.Index_Tem.Length > 0 && CategoryModel.ClassUrl.Length > 0)
                {
                    // Registers the class-page URL and its template sub-pages in the duplicate-URL
                    // store that Isexist consults.
                    Repeat_Url.Update(RepeatUrlType.Type.Category, CategoryModel.ClassId, CategoryModel.ClassUrl);
                    //选用栏目页
                    Repeat_Url.SetTemList(CategoryModel.Index_Tem, RepeatUrlType.Type.CategoryChildList, CategoryModel.ClassId, CategoryModel.ParentId, CategoryModel.ClassUrl, CategoryModel.DoMainId);
                }
                if (CategoryModel.List_Tem.Length > 0 && CategoryModel.ListUrl.Length > 0)
                {
                    Repeat_Url.Update(RepeatUrlType.Type.CategoryList, CategoryModel.ClassId, CategoryModel.ListUrl);
                    //列表页
                    Repeat_Url.SetTemList(CategoryModel.List_Tem, RepeatUrlType.Type.CategoryListChildList, CategoryModel.ClassId, CategoryModel.ParentId, CategoryModel.ListUrl, CategoryModel.DoMainId);
                }
                //刷新排序
                CategoryBLL.Update_AllOrderIDAddOne(CategoryModel.OrderId, CategoryModel.ClassId);
                //刷新父级同级排序
                CategoryBLL.Update_AllInsideOrderIdAddOne(CategoryModel.OrderId, CategoryModel.ClassId, CategoryModel.ParentId, CategoryModel.CateType);

                //刷新当前栏目最大同级树状排序
                CategoryBLL.Update_AllInsideMaxOrderId(CategoryModel.InsideMaxOrderId, CategoryModel.ParentId,CategoryModel.CateType);
                //更新自定义模型文章栏目选中状态
                Web.UI.Admin.Content.Model_Field.UpdateContentArti(openmodellist, "0", CategoryModel.ClassId,  "","Category");
                //更新下级栏目
                if (Base.Fun.fun.pnumeric(CategoryModel.ParentId))
                {
                    // The parent's ChildNum is set to InsideMaxOrderId plus one, so a fourth child
                    // with InsideMaxOrderId 3 makes it "4".
                    int child = (int.Parse(CategoryModel.InsideMaxOrderId) + 1);
                    CategoryBLL.Update_ChildNum(child.ToString(), CategoryModel.ParentId);
                }
                //写入日志
                Base.Log.Log.Add(Base.Log.LogType.Add, "Category");
                // Clears the cached lists so the option menus include the new category.
                Dispose("");
            }
            else
            {
                Right = false;
            }
            return Right;
        }
        #endregion

        #region 复制添加
        /// <summary>
        /// 复制添加
        /// </summary>
        /// <param name="SaveClassID">后台获取的源栏目</param>
        /// <param name="NewClassID">新栏目父ID</param>
        /// <param name="site">站点参数</param>
        /// <param name="UserAdmin">超级用户</param>
        /// <param name="IsAdd">添加权限</param>
        /// <param name="IsModi">修改权限</param>
        /// <param name="IsLayout">布局权限</param>
        /// <param name="IsDel">删除权限</param>
        /// <param name="IsOperate">操作权限</param>
        /// <param name="IsOrder">排序权限</param>
        /// <param name="ArtiIsView">查看文章权限</param>
        /// <param name="ArtiIsAdd">添加文章权限</param>
        /// <param name="ArtiIsDel">删除文章权限</param>
        /// <returns></returns>
        public string ChildAdd(string SaveClassID, string NewClassID
            , Web.Model.Admin.System.SiteInfo site
            , bool UserAdmin
            , bool IsAdd, bool IsModi, bool IsLayout, bool IsDel, bool IsOperate, bool IsOrder, bool ArtiIsView, bool ArtiIsAdd, bool ArtiIsDel)
        {
            // Copies each child of SaveClassID, together with its subtree, under NewClassID and
            // returns the concatenated client script. Each level reads children by " ParentID="
            // and recurses.
            StringBuilder sb = new StringBuilder();
            // A non-numeric SaveClassID gives an empty list, so nothing is copied and "" is
            // returned.
            List<Web.Model.Admin.Category> cModel = Base.Fun.fun.pnumeric(SaveClassID)
                ? CategoryBLL.ReadAllBasicList(" ParentID=" + SaveClassID)
                : new List<Web.Model.Admin.Category>();
            Web.Model.Admin.Category systemModiyModel = new Web.Model.Admin.Category();
            if (cModel.Count > 0)
            {
                string DoMainOn;
                string GrandFatherDoMainOn;
                string DomainName;
                List<CatagroyPermissions> CpList;
                foreach (var c in cModel)
                {
                    // systemModiyModel is reloaded from the database for every child; ViewOne
                    // replaces the whole object.
                    if (ViewOne(ref systemModiyModel, c.ClassId))
                    {
                        DoMainOn = systemModiyModel.DoMainId;
                        //如果当前栏目是使用父栏目域名，获取父栏目绑定的域名复制给编辑
                        if (!Base.Fun.fun.pnumeric(DoMainOn) && Base.Fun.fun.pnumeric(systemModiyModel.ParentId))
                        {
                            // A child without its own domain takes the one DoMain finds in its
                            // parent chain. URL rewriting below then uses the domain the source
                            // pages were under.
                            GrandFatherDoMainOn = DoMain(systemModiyModel.ParentId);
                            if (Base.Fun.fun.pnumeric(GrandFatherDoMainOn))
                            {
                                DoMainOn = GrandFatherDoMainOn;
                            }
                        }
                        // From here the copy belongs under NewClassID, and Add reads this ParentId
                        // for depth, order and ParentPath. Further down, DoMainId is set to "0",
                        // so a copy never keeps a bound domain. Isexist is then called only for
                        // its URL rewriting, before Add.
                        systemModiyModel.ParentId = NewClassID;
                        DomainName = "";

                        Web.UI.Admin.NoTable.Domain.GetDomain(DoMainOn, ref DomainName);
                        //根据ID获取域名 内容页，URL处置
                        if (DomainName.Length > 0)
                        {
                            // When a domain name is known, the three URLs pass through UrlDoMain
                            // with that name.
                            systemModiyModel.Content_Url = Web.UI.Admin.Arti.UrlDoMain(systemModiyModel.Content_Url, DomainName);
                            systemModiyModel.ClassUrl = Web.UI.Admin.Arti.UrlDoMain(systemModiyModel.ClassUrl, DomainName);
                            systemModiyModel.ListUrl = Web.UI.Admin.Arti.UrlDoMain(systemModiyModel.ListUrl, DomainName);
                        }
                        //查询TemList替换
                        GrandFatherDoMainOn = DoMain(NewClassID);
                        //这里栏目有URL不是使用远程URL 内容页有模板不是绑定域名
                        if (systemModiyModel.Index_Tem.Length > 0 && systemModiyModel.ClassUrl.Length > 0
                            && !systemModiyModel.ClassUrl.Contains("://") && !systemModiyModel.ClassUrl.StartsWith("//")
                            && !Base.Fun.fun.pnumeric(GrandFatherDoMainOn)
                            )
                        {
                            //修正类目名称
                            if (systemModiyModel.ClassUrl.Contains("."))
                            {
                                // Local URLs are made distinct only when the new parent chain has
                                // no domain. Every '.' gets the same "_Copy" suffix built with
                                // GetGuidRandom(4, "1"): "/news/index.html" becomes
                                // "/news/index_Copy" plus random plus ".html". "/news/" becomes
                                // "/news_Copy" plus random plus "/". A URL with neither gets the
                                // suffix and a trailing "/".
                                systemModiyModel.ClassUrl = systemModiyModel.ClassUrl.Replace(".", "_Copy" + Base.Fun.fun.GetGuidRandom(4, "1") + ".");
                            }
                            else if (systemModiyModel.ClassUrl.EndsWith("/"))
                            {
                                systemModiyModel.ClassUrl = systemModiyModel.ClassUrl.Substring(0, systemModiyModel.ClassUrl.Length - 1) + "_Copy" + Base.Fun.fun.GetGuidRandom(4, "1") + "/";
                            }
                            else
                            {
                                systemModiyModel.ClassUrl += "_Copy" + Base.Fun.fun.GetGuidRandom(4, "1") + "/";
                            }
                            if (!systemModiyModel.ClassUrl.StartsWith("/"))
                            {
                                // A missing leading "/" is added, so a renamed "news_Copy..." URL
                                // becomes root-relative.
                                systemModiyModel.ClassUrl = "/" + systemModiyModel.ClassUrl;
                            }
                        }
                        //这里栏目列表页有URL不是使用远程URL 内容页有模板不是绑定域名
                        if (systemModiyModel.List_Tem.Length > 0 && systemModiyModel.ListUrl.Length > 0
                            && !systemModiyModel.ListUrl.Contains("://") && !systemModiyModel.ListUrl.StartsWith("//")
                            && !Base.Fun.fun.pnumeric(GrandFatherDoMainOn)
                            )
                        {
                            //修正列表名称
                            if (systemModiyModel.ListUrl.Contains("."))
                            {
                                // ListUrl gets the same renaming as ClassUrl, with a separate
                                // GetGuidRandom call.
                                systemModiyModel.ListUrl = systemModiyModel.ListUrl.Replace(".", "_Copy" + Base.Fun.fun.GetGuidRandom(4, "1") + ".");
                            }
                            else if (systemModiyModel.ListUrl.EndsWith("/"))
                            {
                                systemModiyModel.ListUrl = systemModiyModel.ListUrl.Substring(0, systemModiyModel.ListUrl.Length - 1) + "_Copy" + Base.Fun.fun.GetGuidRandom(4, "1") + "/";
                            }
                            else
                            {
                                systemModiyModel.ListUrl += "_Copy" + Base.Fun.fun.GetGuidRandom(4, "1") + "/";
                            }
                            if (!systemModiyModel.ListUrl.StartsWith("/"))
                            {
                                systemModiyModel.ListUrl = "/" + systemModiyModel.ListUrl;
                            }
                        }
                        //域名
                        systemModiyModel.DoMainId = "0";
                        //生成URL
                        //存在重复URL，由于复制为新栏目所以不需要判断Error;
                        Isexist(ref systemModiyModel);
                        //添加数据
                        if (Add(ref systemModiyModel,IsOperate))
                        {
                            
                            //任务添加
                            Web.UI.Admin.System.AutoTask.CopyCategorySpecialAutoTask(0, c.ClassId, systemModiyModel.ClassId);
                            //管理权限添加
                            Web.UI.Admin.Manager.CatagroyPermissions.CopyAdd(c.ClassId, systemModiyModel.ClassId, "0");
                            //工作流关联添加
                            Web.UI.Admin.Content.Model_Name.Copy(c.ClassId, systemModiyModel.ClassId, "0");
                            //布局关联添加
                            Web.UI.Admin.Content.Model_Layout.CopyLayout(systemModiyModel.ModelId, c.ClassId, systemModiyModel.ClassId, "0");
                            //生成策略关联
                            Web.UI.Admin.Config.CopyAdd(c.ClassId, systemModiyModel.ClassId, "0");
                            //取新栏目父ID
                            string ParentId = GetParentId(systemModiyModel.OrderId);

                            //取栏目权限
                            CpList = new List<CatagroyPermissions>();
                            //不具有管理权限限定只能看到指定栏目
                            if (!UserAdmin)
                            {
                                // Non-admins get their role permissions so the new row's buttons
                                // match their rights; admins pass an empty list.
                                CpList = ReadDataUser();
                            }

                            //当前树状是否具有兄弟栏目值决定树状显示，为新添加栏目路径
                            if (Base.Fun.fun.pnumeric(systemModiyModel.ParentId))
                            {
                                // A child row names its parent's node "#node-(Depth-1)-ParentId"
                                // so the client can attach it under that row. A top-level copy
                                // names only its own node.
                                sb.Append("TreeGridAdd('.treeTable', '" + ParentId + "',"
                                + CategoryList("[" + ViewTreeData(systemModiyModel, UserAdmin, CpList, site.IsCreateHtml) + "]",null,IsAdd,IsModi,IsLayout,IsDel,IsOperate,IsOrder,ArtiIsView, ArtiIsAdd, ArtiIsDel,""
                                , systemModiyModel.CateType)
                                + ",'#node-" + systemModiyModel.Depth + "-" + systemModiyModel.ClassId + "','#node-" + (int.Parse(systemModiyModel.Depth) - 1).ToString() + "-" + systemModiyModel.ParentId + "');");
                            }
                            else
                            {
                                sb.Append("TreeGridAdd('.treeTable', '" + ParentId + "', " + CategoryList("[" + ViewTreeData(systemModiyModel, UserAdmin, CpList, site.IsCreateHtml)  + "]", null, IsAdd, IsModi, IsLayout, IsDel, IsOperate, IsOrder, ArtiIsView, ArtiIsAdd, ArtiIsDel, ""
                                , systemModiyModel.CateType)
                                + ",'#node-0-" + systemModiyModel.ClassId + "');");
                            }

                            if (site.IsCreateHtml.Equals(1))
                            {
                                // Queues static generation when the site builds HTML. With
                                // IsAutoCreate "1", the copy's ParentPath follows its id in the
                                // classid list.
                                sb.Append("CreateHtml({action:'class',classid:'" + systemModiyModel.ClassId + (site.IsAutoCreate.Equals("1") ? "," + systemModiyModel.ParentPath : "") + "'},1);");
                            }
                            //存在下级栏目循环操作
                            if (int.Parse(Base.Fun.fun.IsZero(c.ChildNum)) > 0)
                            {
                                // Recurses into the source child's own children, placing them
                                // under the new copy, and appends their scripts.
                                sb.Append(ChildAdd(c.ClassId, systemModiyModel.ClassId, site, UserAdmin, IsAdd, IsModi, IsLayout, IsDel, IsOperate, IsOrder, ArtiIsView, ArtiIsAdd, ArtiIsDel));
                            }
                        }
                    }
                }
            }
            return sb.ToString();
        }
        #endregion

        #region 修改
        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="CategoryModel">修改模型</param>
        /// <param name="IsOperate">操作权限，不具备操作权限不展示开放和导航</param>
        /// <returns></returns>
        public bool Modiy(Web.Model.Admin.Category CategoryModel, bool IsOperate)
        {
            // Saves an edited category. After a successful Update it refreshes pictures, files,
            // custom-model data, URL registrations, the log, video conversion and the cache. When
            // Update fails it returns false and runs none of those steps.
            bool Right = true;
            string FieldName = "";
            string Path = "";
            // Path is the domain path of the category's own or inherited domain;
            // CategorySpecialModiSql receives it along with the custom field values.
            if (Base.Fun.fun.pnumeric(CategoryModel.DoMainId))
            {
                Web.UI.Admin.NoTable.Domain.GetDomain(CategoryModel.DoMainId, ref Path);
            }
            else
            {
                Web.UI.Admin.NoTable.Domain.GetDomain(0, CategoryModel.ParentId, ref Path);
            }
            //和附属表有关的信息
            List<string> PicUrl = new List<string>();
            //视屏文件转Flv转换
            List<string> VideoUrl = new List<string>();
            //操作字段
            List<DbParameter> listP = new List<DbParameter>();
            //操作字段
            List<Web.Model.Admin.Arti_Openmodel> openmodellist = new List<Arti_Openmodel>();
            //操作选用类型
            string chkUrl_classId = Web.UI.Admin.Content.Model_Field.CategorySpecialModiSql(ref FieldName, ref listP,"0"
                ,CategoryModel.ClassId, Path, IsOperate ,ref PicUrl,ref VideoUrl,ref openmodellist);

            //修改主ID其它为附属ID方法
            if (CategoryBLL.Update(CategoryModel, listP, FieldName,IsOperate))
            {
                if (CategoryModel.PicUrl.Length > 0)
                {
                    PicUrl.Add(CategoryModel.PicUrl);
                }
                if (CategoryModel.ClassPic.Length > 0)
                {
                    PicUrl.Add(CategoryModel.ClassPic);
                }
                //内容|摘要
                Arti_Pic.ValueFile(CategoryModel.Content, ref PicUrl);
                Arti_Pic.ValueFile(CategoryModel.Summary, ref PicUrl);
                // UpdatePic runs even with an empty list, in mode 1, the mode Modiy uses.
                Arti_Pic.UpdatePic("Category", "0", CategoryModel.ClassId, PicUrl, 1);
               

                //更新文件
                Web.UI.Admin.ArtiFun.File.UpdateFile(chkUrl_classId, CategoryModel.ClassId
                    , CategoryModel.ClassId, CategoryModel.Type);
                //更新自定义模型
                Web.UI.Admin.Content.Model_Field.ModiUpdate("Category", "0", CategoryModel.ClassId, ""
                    , openmodellist);


                //删除URL
                Repeat_Url.Update(RepeatUrlType.Type.Category, CategoryModel.ClassId);
                // Together with the Category call above, all four registration types for this
                // class are cleared. This way a removed template or URL leaves no stale entry
                // before the current ones are registered again.
                Repeat_Url.Update(RepeatUrlType.Type.CategoryList, CategoryModel.ClassId);
                Repeat_Url.Update(RepeatUrlType.Type.CategoryChildList, CategoryModel.ClassId);
                Repeat_Url.Update(RepeatUrlType.Type.CategoryListChildList, CategoryModel.ClassId);

                //添加URL
                if (CategoryModel.Index_Tem.Length > 0 && CategoryModel.ClassUrl.Length > 0)
                {
                    // Re-registration mirrors Add: a page and its template sub-pages are
                    // registered only when both the template and the URL are set.
                    Repeat_Url.Update(RepeatUrlType.Type.Category, CategoryModel.ClassId, CategoryModel.ClassUrl);
                    //是否选取使用栏目页，子栏目列表
                    Repeat_Url.SetTemList(CategoryModel.Index_Tem, RepeatUrlType.Type.CategoryChildList, CategoryModel.ClassId, CategoryModel.ParentId, CategoryModel.ClassUrl, CategoryModel.DoMainId);
                }
                if (CategoryModel.List_Tem.Length > 0 && CategoryModel.ListUrl.Length > 0)
                {
                    Repeat_Url.Update(RepeatUrlType.Type.CategoryList, CategoryModel.ClassId, CategoryModel.ListUrl);
                    //列表页
                    Repeat_Url.SetTemList(CategoryModel.List_Tem, RepeatUrlType.Type.CategoryListChildList, CategoryModel.ClassId, CategoryModel.ParentId, CategoryModel.ListUrl, CategoryModel.DoMainId);
                }

                Base.Log.Log.Add(Base.Log.LogType.Modi, "Category");

                //视屏文件转Flv转换
                if (VideoUrl.Count > 0)
                {
                    // Conversion is requested only after the row is saved and the URLs are
                    // registered.
                    Web.UI.Admin.Arti.VideoFileToFlv(VideoUrl, "", "0", Web.UI.Admin.Content.Model.GetTableName("Category"), "0", CategoryModel.ClassId);
                }
                Dispose(CategoryModel.ClassId);
            }
            else
            {
                Right = false;
            }
            return Right;
        }
        #endregion

        #region 删除
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="ClassID">栏目ID</param>
        /// <param name="IsAdd">添加权限</param>
        /// <param name="IsModi">修改权限</param>
        /// <param name="IsLayout">布局版权限</param>
        /// <param name="IsDel">删除权限</param>
        /// <param name="IsOperate">操作权限</param>
        /// <param name="IsOrder">排序权限</param>
        /// <returns>栏目字符串</returns>
        public string Del(string ClassID, bool IsAdd, bool IsModi, bool IsLayout, bool IsDel, bool IsOperate, bool IsOrder)
        {
            // Deletes a category with its whole subtree and returns a script block for the tree.
            // It returns "" when the id is invalid, nothing matches, Delete_All removes no rows,
            // or an exception occurs before the script is built.
            string ReturnStr = "";
            // Any exception is logged by the catch below, and whatever text was built so far is
            // returned.
            try
            {
                Web.Model.Admin.Category systemModiyModel = new Web.Model.Admin.Category();
                // ViewOne loads the category itself. Its ParentId, CateType, Depth and ParentPath
                // drive the counter updates and the script after deletion.
                if (Base.Fun.fun.pnumeric(ClassID) && ViewOne(ref systemModiyModel, ClassID))
                {
                    //删除栏目下所有栏目详细信息
                    List<Web.Model.Admin.Category> cModel = CategoryBLL.ReadAllBasicList(
                        "','+parentpath+',' like '%," + ClassID + ",%' or classid=" + ClassID
                        );
                    // The subtree is every row whose ","+parentpath+"," contains ",ClassID,", plus
                    // the row itself. Deleting 5 matches paths "0,5" and "0,5,8".
                    if (cModel.Count > 0)
                    {
                        //同级排序字段重置用
                        int ClassCount = int.Parse(cModel[0].OrderId);
                        string Path = "";
                        string DomainName = "";
                        string DoMainOn = "";
                        string GrandFatherDoMainOn = "";
                        string GrandFatherIndex = "";
                        // DoMainOn here receives the list of file-holding custom fields from
                        // CategorySpecialDelSql. When that list is empty, the per-row file removal
                        // is skipped.
                        DoMainOn = Web.UI.Admin.Content.Model_Field.CategorySpecialDelSql("0", ClassID, false);
                        foreach (var c in cModel)
                        {
                            //删除栏目所属同层下的最有ID
                            if (int.Parse(c.OrderId) > ClassCount)
                            {
                                // ClassCount ends as the largest OrderId in the subtree, the last
                                // position the subtree occupies.
                                ClassCount = int.Parse(c.OrderId);
                            }
                            //删除自定义模型规则
                            CategorySpecial_ViewScheme.Del("0", c.ClassId);
                            //删除任务规则
                            Web.UI.Admin.System.AutoTask.DelCategorySpecialAutoTask(0, c.ClassId);
                            //删除静态生成规则
                            CategorySpecial_AssociateCreate.Del(c.ClassId, "0");
                            //删除相关布局关联
                            Web.UI.Admin.Content.Model_Layout.Del_Class("0", c.ClassId);
                            //删除相关图片
                            Arti_Pic.UpdatePic("Category", "0", c.ClassId, "", 2);
                            //删除文章自定义路径
                            Web.UI.Admin.Content.Model_View.ClassDel("0", "0", c.ClassId);
                            // Only runs when custom file fields exist; ReadOtherField returns
                            // their values for this category.
                            if (DoMainOn.Length > 0)
                            {
                                //读取删除文件档
                                DataTable oldTable = CategoryBLL.ReadOtherField(DoMainOn, c.ClassId);
                                //删除三级菜单上传附件
                                for (int sNum = 0; sNum < oldTable.Rows.Count; sNum++)
                                {
                                    for (int iNum = 0; iNum < oldTable.Columns.Count; iNum++)
                                    {
                                        // Every cell of every row is treated as a file path and
                                        // passed to File.Del.
                                        Web.UI.Admin.ArtiFun.File.Del(oldTable.Rows[sNum][iNum].ToString());
                                    }
                                }
                                oldTable.Dispose();
                            }
                            //获取当前域名
                            GrandFatherDoMainOn = c.DoMainId;
                            //如果当前栏目是使用父栏目域名，获取父栏目绑定的域名获取内容DoMain
                            if (!Base.Fun.fun.pnumeric(GrandFatherDoMainOn) && Base.Fun.fun.pnumeric(c.ParentId))
                            {
                                // The generated files sit under the domain the category used: its
                                // own, or the nearest ancestor's from DoMain.
                                GrandFatherIndex = DoMain(c.ParentId);
                                if (Base.Fun.fun.pnumeric(GrandFatherIndex))
                                {
                                    GrandFatherDoMainOn = GrandFatherIndex;
                                }
                            }
                            //读取要源文件地址，删除文件
                            Web.UI.Admin.NoTable.Domain.GetDomain(GrandFatherDoMainOn, ref Path, ref DomainName);
                            switch (c.Type)
                            {
                                case "0"://内部栏目
                                    // Type "0" removes the index and list files and the articles
                                    // through Arti.Del. Type "1" removes only the index file. Type
                                    // "2" and any other value remove no files.
                                    Web.UI.Admin.NoTable.DelFile.CategoryDelFile(c.Index_Tem, c.ClassUrl, GrandFatherDoMainOn, Path
                                        , DomainName);
                                    Web.UI.Admin.NoTable.DelFile.CategoryDelFile(c.List_Tem, c.ListUrl, GrandFatherDoMainOn, Path
                                        , DomainName);
                                    Web.UI.Admin.Arti.Del(c.ClassId, c.ModelId, "0", "", "", false);
                                    break;
                                case "1"://封面栏目
                                    Web.UI.Admin.NoTable.DelFile.CategoryDelFile(c.Index_Tem, c.ClassUrl, GrandFatherDoMainOn
                                        , Path, DomainName);
                                    break;
                                case "2"://外部栏目
                                    break;
                                default:
                                    break;
                            }

                        }
                        //删除相关连接
                        Web.UI.Admin.ArtiFun.Info.Link_Class("0", ClassID);
                        // Delete_All removes the rows. Every counter update and the whole script
                        // depend on it reporting at least one row.
                        int rowNumber = CategoryBLL.Delete_All(ClassID);
                        //删除相关栏目
                        if (rowNumber > 0)
                        {
                            //删除URL
                            foreach (var c in cModel)
                            {
                                // Clears all four registration types for each removed row.
                                Repeat_Url.Update(RepeatUrlType.Type.Category, c.ClassId);
                                Repeat_Url.Update(RepeatUrlType.Type.CategoryList, c.ClassId);
                                Repeat_Url.Update(RepeatUrlType.Type.CategoryChildList, c.ClassId);
                                Repeat_Url.Update(RepeatUrlType.Type.CategoryListChildList, c.ClassId);
                            }
                            //刷新父数量
                            CategoryBLL.Update_ChildNumJianOne(systemModiyModel.ParentId);
                            //刷新父最大同级数量
                            CategoryBLL.Update_InsideMaxOrderIdJianOne(systemModiyModel.ParentId, systemModiyModel.CateType);
                            //刷新比原父ID大的同级减去一并减去删除数量
                            CategoryBLL.Update_InsideOrderidJianOne(systemModiyModel.ParentId, ClassCount.ToString(), systemModiyModel.CateType);
                            //刷新比原父ID大的排序减去一并减去删除数量
                            CategoryBLL.Update_OrderIDJian(cModel.Count, ClassCount.ToString());
                            // The counter calls above receive the subtree size and ClassCount.
                            // Removing OrderIds 10 to 12 passes 3 and "12".
                            ReturnStr += "<script type=\"text/javascript\">";
                            //删除前台(左侧)树状图DIV编号
                            ReturnStr += "TreeGridDel('.treeTable', '#node-" + systemModiyModel.Depth + "-" + ClassID + "');";

                            //删除后最近同级栏目
                            string LeftIndexClassID = CategoryBLL.Read_PaveClassID(ClassCount.ToString(), systemModiyModel.ParentId, systemModiyModel.CateType);
                            // The siblings before and after the vacated position are read so their
                            // rows can be redrawn with their new arrows.
                            string RightIndexClassID = CategoryBLL.Read_NextClassID(ClassCount.ToString(), systemModiyModel.ParentId, systemModiyModel.CateType);
                            // Rights for the redrawn rows are read again here, because the flags
                            // passed in cover only category actions.
                            bool isAdmin = Web.UI.Admin.Manager.Roles.GetRolePer();
                            List<CatagroyPermissions> CpList = new List<CatagroyPermissions>();
                            //不具有管理权限限定只能看到指定栏目
                            if (!isAdmin)
                            {
                                CpList = ReadDataUser();
                            }
                            Web.Model.Admin.System.SiteInfo sysInfo = new Web.UI.Admin.System.SiteInfo().GetInfo();
                            //管理员操作
                            //浏览栏目权限
                            bool ArtiIsView = Web.UI.Admin.Manager.Users.CheckPermission(Base.Fun.Management.GetDirectory() + "Arti/Lists.aspx", Web.Model.AdminFileType.Browse);
                            //添加文章权限
                            bool ArtiIsAdd = Web.UI.Admin.Manager.Users.CheckPermission(Base.Fun.Management.GetDirectory() + "Arti/Add.aspx", Web.Model.AdminFileType.Add);
                            //删除文章权限
                            bool ArtiIsDel = Web.UI.Admin.Manager.Users.CheckPermission(Base.Fun.Management.GetDirectory() + "Arti/Del.aspx", Web.Model.AdminFileType.Del);

                            //更新前面栏目去除上箭头
                            if (Base.Fun.fun.pnumeric(LeftIndexClassID))
                            {
                                // From here systemModiyModel holds the sibling just read. A
                                // sibling shares ParentId, ParentPath and CateType, so the parent
                                // checks below still refer to the deleted category's parent.
                                ViewOne(ref systemModiyModel, LeftIndexClassID);
                                ReturnStr += "TreeGridModi('.treeTable','" + GetParentId(systemModiyModel.OrderId) + "'," + CategoryList("[" + ViewTreeData(systemModiyModel, isAdmin, CpList, sysInfo.IsCreateHtml) + "]",null, IsAdd, IsModi, IsLayout, IsDel, IsOperate, IsOrder, ArtiIsView, ArtiIsAdd, ArtiIsDel,"",systemModiyModel.CateType)
                                    + ",'#node-" + systemModiyModel.Depth + "-" + systemModiyModel.ClassId + "');";
                            }
                            //更新后面栏目去除下箭头
                            if (Base.Fun.fun.pnumeric(RightIndexClassID))
                            {
                                ViewOne(ref systemModiyModel, RightIndexClassID);
                                ReturnStr += "TreeGridModi('.treeTable','" + GetParentId(systemModiyModel.OrderId) + "'," + CategoryList("[" + ViewTreeData(systemModiyModel, isAdmin, CpList, sysInfo.IsCreateHtml) + "]",null, IsAdd, IsModi, IsLayout, IsDel, IsOperate, IsOrder, ArtiIsView, ArtiIsAdd, ArtiIsDel,"",systemModiyModel.CateType)
                                    + ",'#node-" + systemModiyModel.Depth + "-" + systemModiyModel.ClassId + "');";
                            }

                            //如果还有父栏目规则，去除父栏目栏目修改权限
                            if (!systemModiyModel.ParentPath.Equals("0"))
                            {

                                // When the site builds HTML with auto creation, the ancestors
                                // listed in ParentPath are queued for regeneration.
                                if (sysInfo.IsCreateHtml.Equals(1) && sysInfo.IsAutoCreate.Equals("1"))
                                {
                                    ReturnStr += "CreateHtml({action:'class',classid:'" + systemModiyModel.ParentPath + "'},1);";
                                }
                            }

                            //不存在父栏目ID，重新开启父栏目修改权限
                            if (Base.Fun.fun.pnumeric(systemModiyModel.ParentId))
                            {
                                // A parent left with no children under this site type is redrawn
                                // as a childless row.
                                int sumChild = CategoryBLL.ReadOnParentID_ChildNum(systemModiyModel.ParentId, systemModiyModel.CateType);
                                if (sumChild == 0)
                                {
                                    ViewOne(ref systemModiyModel, systemModiyModel.ParentId);
                                    ReturnStr += "TreeGridModi('.treeTable','" + GetParentId(systemModiyModel.OrderId) + "'," + CategoryList("[" + ViewTreeData(systemModiyModel, isAdmin, CpList, sysInfo.IsCreateHtml) + "]",null, IsAdd, IsModi, IsLayout, IsDel, IsOperate, IsOrder, ArtiIsView, ArtiIsAdd, ArtiIsDel,"",systemModiyModel.CateType)
                                    + ",'#node-" + systemModiyModel.Depth + "-" + systemModiyModel.ClassId + "');";
                                }
                            }
                            ReturnStr += "</script>";
                            //添加操作会写入文件档中
                            Base.Log.Log.Add(Base.Log.LogType.Del, "Category", ClassID);
                            //缓存清理
                            Dispose(systemModiyModel.ClassId);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Base.Error.Error.WriteError(e);
            }
            return ReturnStr;
        }
        #endregion

        #region 读取域名
        /// <summary>
        /// 读取域名
        /// </summary>
        /// <param name="Classid">栏目编号</param>
        /// <returns></returns>
        public static string DoMain(string Classid)
        {
            // Returns the nearest bound domain id found walking up the parent chain. Category 8
            // without a domain, under 5 bound to 3, yields "3". A chain with no numeric DoMainId
            // yields "".
            string DoMainID = "";
            Web.BLL.Admin.Category bll = new Web.BLL.Admin.Category();
            // A null read ends the walk with "".
            Web.Model.Admin.Category CategoryCModel = bll.ReadAllBasic(Classid);
            if (CategoryCModel != null)
            {
                //找到对应的域名
                if (Base.Fun.fun.pnumeric(CategoryCModel.DoMainId))
                {
                    DoMainID = CategoryCModel.DoMainId;
                }
                //父节点是否域名,递归处理
                else if (Base.Fun.fun.pnumeric(CategoryCModel.ParentId))
                {
                    DoMainID = DoMain(CategoryCModel.ParentId);
                }
            }
            return DoMainID;
        }
        #endregion

        #region　重定义栏目排序
        /// <summary>
        /// 重定义栏目排序
        /// </summary>
        public void SetOrderID()
        {
            // Renumbers the whole tree from the top level, with o as the running OrderId.
            int o = 0;
            ChldClass("0", ref o);
        }
        /// <summary>
        /// 当为改变树状排序时，重定义栏目排序处理方法
        /// </summary>
        /// <param name="ParentID"></param>
        /// <param name="i"></param>
        void ChldClass(string ParentID, ref int i)
        {
            Web.BLL.Admin.Category bll = new Web.BLL.Admin.Category();
            // Children are read in the BLL's order, and that order becomes their sibling order.
            List<Web.Model.Admin.Category> cModel = bll.ReadAllBasicList("[ParentID]=" + ParentID);
            int OIID = 0;
            int MaxOID = cModel.Count;
            foreach (var c in cModel)
            {
                // Each row gets the running counter i, its index among its siblings and the last
                // sibling index. With top-level A and B and C under A: A gets 0, C gets 1, B gets
                // 2. A and B have indexes 0 and 1 with maximum 1, and C has 0 with maximum 0.
                bll.Update_CateOrderMess(i.ToString(), OIID.ToString(), (MaxOID - 1).ToString(), c.ClassId);
                i = i + 1;
                OIID++;
                // Recursing before the next sibling makes i a depth-first pre-order sequence, so
                // each subtree occupies one contiguous run of OrderIds.
                ChldClass(c.ClassId, ref i);
            }
            cModel = null;
        }
        #endregion

        #region　移动栏目
        /// <summary>
        /// 移动栏目
        /// </summary>
        /// <param name="ClassID">栏目ID</param>
        /// <param name="MoveId">移入兄弟栏目ID,</param>
        /// <param name="IsAdd">添加权限</param>
        /// <param name="IsModi">修改权限</param>
        /// <param name="IsLayout">布局版权限</param>
        /// <param name="IsDel">删除权限</param>
        /// <param name="IsOperate">操作权限</param>
        /// <param name="IsOrder">排序权限</param>
        /// <returns>移动后脚本处理</returns>
        public string Move(string ClassID,string MoveId, bool IsAdd, bool IsModi, bool IsLayout, bool IsDel, bool IsOperate, bool IsOrder)
        {
            //此方法与移动类似
            //修改父为父(MoveId1)树状排序路径-移动栏目，注意父ID不能相同
            //修改最大同级树状排序1
            //前台D重新排列
            StringBuilder sb = new StringBuilder();
            // Reparents ClassID under MoveId and returns a script block. It returns "" without
            // changes when the id is invalid, the category cannot be read, or MoveId already is
            // its parent.
            if (Base.Fun.fun.pnumeric(ClassID))
            {
                Web.Model.Admin.Category CategoryModel = new Web.Model.Admin.Category();
                if (ViewOne(ref CategoryModel, ClassID))
                {
                    if (!CategoryModel.ParentId.Equals(MoveId))
                    {
                        //移动前原深度
                        string Oldparentid = CategoryModel.Depth;
                        // Oldparentid holds the depth before the move and OldInsideOrderId the
                        // category's global OrderId. Both are read before any update.
                        string OldInsideOrderId = CategoryModel.OrderId;
                        string ParentId = CategoryModel.ParentId;
                        // Read_MaxOrderID and Read_ChildNum for the moving category give the end
                        // and the size of the block that leaves its old place.
                        string NewInsideMaxOrderId = CategoryBLL.Read_MaxOrderID(CategoryModel.ClassId, CategoryModel.CateType);
                        int AllChildNum = CategoryBLL.Read_ChildNum(CategoryModel.ClassId);
                        //移动前原上下栏目集合
                        string LeftIndexClassID = CategoryBLL.Read_PaveClassID(CategoryModel.OrderId, CategoryModel.ParentId, CategoryModel.CateType);
                        // The siblings around the old position are captured before the numbering
                        // changes.
                        string RightIndexClassID = CategoryBLL.Read_NextClassID(CategoryModel.OrderId, CategoryModel.ParentId, CategoryModel.CateType);
                        //去除移动前的同级排序
                        CategoryBLL.Update_InsideOrderidJianOne(CategoryModel.ParentId, CategoryModel.OrderId, CategoryModel.CateType);
                        CategoryBLL.Update_InsideMaxOrderIdJianOne(CategoryModel.ParentId, CategoryModel.CateType);
                        // Closes the gap in order: the old siblings' order and maximum, then the
                        // global OrderId after the block by AllChildNum, then the old parent's
                        // ChildNum. All of this happens before the new place is read.
                        CategoryBLL.Update_OrderIDJian(AllChildNum, NewInsideMaxOrderId);
                        //移动前同级兄弟数量-1
                        CategoryBLL.Update_ChildNumJianOne(CategoryModel.ParentId);
                        //移动到父ID下的最大排序ID
                        string OldOrderId = CategoryBLL.Read_MaxOrderID(MoveId, CategoryModel.CateType);
                        //移动到父ID下的最大同级排序ID
                        string NewMaxOrderId = CategoryBLL.Read_MaxInsideOrderId(MoveId, CategoryModel.CateType);
                        // OldOrderId is the largest OrderId under the new parent, read after the
                        // gap was closed. The category becomes the new parent's last child: its
                        // sibling index is the current maximum plus one, or 0 when the parent has
                        // no children.
                        if (NewMaxOrderId.Length > 0)
                        {
                            NewMaxOrderId = (int.Parse(NewMaxOrderId) + 1).ToString();
                        }
                        else
                        {
                            NewMaxOrderId = "0";
                        }
                        //新父所有父
                        string TempParentPath = GetParentPath(MoveId);
                        // TempParentPath is the new parent's path followed by a comma, so
                        // appending MoveId gives the moved path: new parent 8 with path "0,5"
                        // gives "0,5,8".
                        if (!string.IsNullOrEmpty(TempParentPath))
                        {
                            TempParentPath += ",";
                        }

                        //获取父层，用于判定当前栏目树状深度
                        string OldDepth = Base.Fun.fun.IsZero(CategoryBLL.Read_Depth(MoveId, Web.UI.Admin.System.SiteInfo.CacheTime));
                        // OldDepth holds the new parent's depth. deplusOne is then applied to all
                        // descendants: a depth-2 category moved under a depth-0 parent gets 0 - 2
                        // + 1 = -1.
                        int deplusOne = 0;
                        //如果父ID不存在则不能添加，栏目的父级只有为-1，表示为客栈顶端栏目
                        if (MoveId.Equals("0"))
                        {
                            // Moving to the top uses -1, so the moved category lands at depth 0:
                            // -1 - 2 + 1 = -2 from depth 2. Next, the subtree gets room after
                            // OldOrderId. Its OrderIds then shift by the signed difference between
                            // OldOrderId + 1 and the old OrderId: old 4 with OldOrderId 9 gives
                            // "+6", and old 12 with OldOrderId 3 gives "-8".
                            OldDepth = "-1";
                        }
                        //计算当前栏目与父ID栏目的差
                        deplusOne = int.Parse(OldDepth) - int.Parse(Oldparentid) + 1;
                        //增加当前栏目下的所有ID等于添加到移动到的父ID下
                        CategoryBLL.Update_OrderIDAdd(AllChildNum, int.Parse(OldOrderId), CategoryModel.ClassId);

                        //替换成父栏目集合路径
                        CategoryBLL.Update_ReplaceParentPathAndOrderID(CategoryModel.ClassId, CategoryModel.ParentPath, MoveId, TempParentPath, (int.Parse(OldInsideOrderId) <= int.Parse(OldOrderId) + 1) ? "+" + (int.Parse(OldOrderId) + 1 - int.Parse(OldInsideOrderId)).ToString() : "-" + (int.Parse(OldInsideOrderId) - (int.Parse(OldOrderId) + 1)).ToString());
                        //更改当前栏目所属新父ID，新插入父ID下排序ID，父集合路径
                        CategoryBLL.Update_MoveMessage((int.Parse(OldDepth) + 1).ToString(), MoveId, NewMaxOrderId, TempParentPath + MoveId, CategoryModel.ClassId);
                        //增加父下所有子栏目深度差，新父次栏目到头父栏目在增加。
                        CategoryBLL.Update_ChildDepth(deplusOne, CategoryModel.ClassId);
                        //增加新栏目最大同级ID
                        CategoryBLL.Update_AllInsideMaxOrderId(NewMaxOrderId, MoveId, CategoryModel.CateType);

                        //新父增加下级栏目数量栏目数
                        CategoryBLL.Update_ChildNumAddOne(MoveId);

                        //更新当前移动栏目
                        ViewOne(ref CategoryModel, ClassID);
                        // The category was re-read after all updates, so OrderId, Depth and
                        // ParentId from here on are the new values.
                        sb.Append("<script type=\"text/javascript\">");

                        // dbOrderid keeps the new OrderId because CategoryModel is overwritten by
                        // later reads. TreeGridDel uses the depth from before the move to find the
                        // old node.
                        string dbOrderid = CategoryModel.OrderId;
                        //删除前台(左侧)树状图DIV编号
                        sb.Append("TreeGridDel('.treeTable','#node-" + Oldparentid + "-" + CategoryModel.ClassId + "');");

                        // Rights for the rendered rows are read for the current user, as in Del.
                        bool isAdmin = Web.UI.Admin.Manager.Roles.GetRolePer();
                        List<CatagroyPermissions> CpList = new List<CatagroyPermissions>();
                        //不具有管理权限限定只能看到指定栏目
                        if (!isAdmin)
                        {
                            CpList = ReadDataUser();
                        }
                        Web.Model.Admin.System.SiteInfo sysInfo = new Web.UI.Admin.System.SiteInfo().GetInfo();
                        //管理员操作
                        //浏览栏目权限
                        bool ArtiIsView = Web.UI.Admin.Manager.Users.CheckPermission(Base.Fun.Management.GetDirectory() + "Arti/Lists.aspx", Web.Model.AdminFileType.Browse);
                        //添加文章权限
                        bool ArtiIsAdd = Web.UI.Admin.Manager.Users.CheckPermission(Base.Fun.Management.GetDirectory() + "Arti/Add.aspx", Web.Model.AdminFileType.Add);
                        //删除文章权限
                        bool ArtiIsDel = Web.UI.Admin.Manager.Users.CheckPermission(Base.Fun.Management.GetDirectory() + "Arti/Del.aspx", Web.Model.AdminFileType.Del);



                        //添加移动树状样式
                        sb.Append("TreeGridAdd('.treeTable','" + GetParentId(CategoryModel.OrderId) + "'," + CategoryList("[" + ViewTreeData(CategoryModel, isAdmin, CpList, sysInfo.IsCreateHtml) + "]",null, IsAdd, IsModi, IsLayout, IsDel, IsOperate, IsOrder, ArtiIsView, ArtiIsAdd, ArtiIsDel,""
                            , CategoryModel.CateType) + ",'#node-" + CategoryModel.Depth + "-" + CategoryModel.ClassId + "'" + (CategoryModel.Depth.Equals("0") ? "" : ",'#node-" + (int.Parse(CategoryModel.Depth) - 1).ToString() + "-" + CategoryModel.ParentId + "'") + ");");
                        //缓存清理
                        Dispose("");

                        //判定是否栏目,重新确认我的兄弟们现在动向
                        if (!CategoryModel.ChildNum.Equals("0"))
                        {
                            //读取!所有!栏目
                            List<Web.Model.Admin.Category> CList1 = Category_List(CategoryModel.CateType);
                            // Descendants keep their ids but their depth changed. Every row whose
                            // ParentId is ClassID, or whose path contains it, is added again with
                            // its new node id.
                            List<Web.Model.Admin.Category> CList2 = CList1.FindAll(delegate(Web.Model.Admin.Category c)
                            {
                                return ((c.ParentId == ClassID) || ((c.ParentPath + ",").Contains("," + ClassID + ",")));
                            });
                            foreach (var c in CList2)
                            {
                                sb.Append("TreeGridAdd('.treeTable', '" + GetParentId(c.OrderId) + "'," + CategoryList("[" + ViewTreeData(c, isAdmin, CpList, sysInfo.IsCreateHtml) + "]",null, IsAdd, IsModi, IsLayout, IsDel, IsOperate, IsOrder, ArtiIsView, ArtiIsAdd, ArtiIsDel,""
                                                            , CategoryModel.CateType) + ",'#node-" + c.Depth + "-" + c.ClassId + "','#node-" + (int.Parse(c.Depth) - 1).ToString() + "-" + c.ParentId + "');");
                            }
                            CList2 = null;
                            CList1 = null;
                        }

                        // ParentId was captured before the move. This block redraws the old parent
                        // when it has no children left, and redraws the old neighbours.
                        if (Base.Fun.fun.pnumeric(ParentId))
                        {
                            //更新前面栏目去除上箭头
                            ViewOne(ref CategoryModel, ParentId);
                            if (CategoryModel.ChildNum.Equals("0"))
                            {
                                sb.Append("TreeGridModi('.treeTable','" + GetParentId(CategoryModel.OrderId) + "'," + CategoryList("[" + ViewTreeData(CategoryModel, isAdmin, CpList, sysInfo.IsCreateHtml) + "]",null, IsAdd, IsModi, IsLayout, IsDel, IsOperate, IsOrder, ArtiIsView, ArtiIsAdd, ArtiIsDel,"",CategoryModel.CateType)
                                            + ",'#node-" + CategoryModel.Depth + "-" + CategoryModel.ClassId + "');");
                            }
                            if (Base.Fun.fun.pnumeric(LeftIndexClassID))
                            {
                                ViewOne(ref CategoryModel, LeftIndexClassID);
                                sb.Append("TreeGridModi('.treeTable','" + GetParentId(CategoryModel.OrderId) + "'," + CategoryList("[" + ViewTreeData(CategoryModel, isAdmin, CpList, sysInfo.IsCreateHtml) + "]",null, IsAdd, IsModi, IsLayout, IsDel, IsOperate, IsOrder, ArtiIsView, ArtiIsAdd, ArtiIsDel,"",CategoryModel.CateType)
                                            + ",'#node-" + CategoryModel.Depth + "-" + CategoryModel.ClassId + "');");
                            }
                            if (Base.Fun.fun.pnumeric(RightIndexClassID))
                            {
                                ViewOne(ref CategoryModel, RightIndexClassID);
                                sb.Append("TreeGridModi('.treeTable','" + GetParentId(CategoryModel.OrderId) + "'," + CategoryList("[" + ViewTreeData(CategoryModel, isAdmin, CpList, sysInfo.IsCreateHtml) + "]",null, IsAdd, IsModi, IsLayout, IsDel, IsOperate, IsOrder, ArtiIsView, ArtiIsAdd, ArtiIsDel,"",CategoryModel.CateType)
                                            + ",'#node-" + CategoryModel.Depth + "-" + CategoryModel.ClassId + "');");
                            }
                        }
                        //更新新栏目上下去除,如果没有亲兄兄弟不加上下路径
                        LeftIndexClassID = CategoryBLL.Read_PaveClassID(dbOrderid, MoveId, CategoryModel.CateType);
                        // The neighbours at the new place, found from dbOrderid under MoveId, are
                        // redrawn as well.
                        RightIndexClassID = CategoryBLL.Read_NextClassID(dbOrderid, MoveId, CategoryModel.CateType);
                        if (Base.Fun.fun.pnumeric(LeftIndexClassID))
                        {
                            ViewOne(ref CategoryModel, LeftIndexClassID);
                            sb.Append("TreeGridModi('.treeTable','" + GetParentId(CategoryModel.OrderId) + "'," + CategoryList("[" + ViewTreeData(CategoryModel, isAdmin, CpList, sysInfo.IsCreateHtml) + "]",null, IsAdd, IsModi, IsLayout, IsDel, IsOperate, IsOrder, ArtiIsView, ArtiIsAdd, ArtiIsDel,"",CategoryModel.CateType)
                                        + ",'#node-" + CategoryModel.Depth + "-" + CategoryModel.ClassId + "');");
                        }
                        if (Base.Fun.fun.pnumeric(RightIndexClassID))
                        {
                            ViewOne(ref CategoryModel, RightIndexClassID);
                            sb.Append("TreeGridModi('.treeTable','" + GetParentId(CategoryModel.OrderId) + "'," + CategoryList("[" + ViewTreeData(CategoryModel, isAdmin, CpList, sysInfo.IsCreateHtml) + "]",null, IsAdd, IsModi, IsLayout, IsDel, IsOperate, IsOrder, ArtiIsView, ArtiIsAdd, ArtiIsDel,"",CategoryModel.CateType)
                                        + ",'#node-" + CategoryModel.Depth + "-" + CategoryModel.ClassId + "');");
                        }
                        //添加操作会写入文件档中
                        Base.Log.Log.Add(Base.Log.LogType.Move, "Category");
                        sb.Append("</script>");
                    }
                }
            }
            return sb.ToString();
        }
        #endregion

        #region　合并栏目
        /// <summary>
        /// 合并栏目
        /// </summary>
        /// <param name="Yid">源栏目ID</param>
        /// <param name="Mid">目标栏目ID</param>
        /// <param name="IsAdd">添加权限</param>
        /// <param name="IsModi">修改权限</param>
        /// <param name="IsLayout">布局版权限</param>
        /// <param name="IsDel">删除权限</param>
        /// <param name="IsOperate">操作权限</param>
        /// <param name="IsOrder">排序权限</param>
        /// <returns></returns>
        public string Merge(string Yid, string Mid, bool IsAdd, bool IsModi, bool IsLayout, bool IsDel, bool IsOperate, bool IsOrder)
        {
            // Merges Yid into Mid by moving the articles and then deleting Yid. It returns a
            // WindowsReturnStr message, followed by the tree script on success.
            string ReturnStr = "";
            if (Yid.Equals(Mid))
            {
                ReturnStr = VelbeVio.Window.WindowsReturn.WindowsReturnStr(Language.Language.getKeyValue("错误：源栏目与目标栏目为同一栏目。"));
            }
            else
            {
                //合并条件
                //原ID不能有子栏目
                Web.Model.Admin.Category CategoryModel = new Web.Model.Admin.Category();
                // Both categories must be internal (Type "0"), have ChildNum "0" and use the same
                // ModelId. Each failed rule returns its own error message.
                ViewOne(ref CategoryModel, Yid);
                if (CategoryModel.Type.Equals("0"))
                {
                    if (CategoryModel.ChildNum.Equals("0"))
                    {
                        //移入ID使用的模型与原ID一致
                        //移入ID没有子栏目
                        //移入ID是内部栏目
                        string ModelID = CategoryModel.ModelId;
                        // CategoryModel is reused: ModelID kept the source's model before the
                        // object is overwritten with the target.
                        ViewOne(ref CategoryModel, Mid);
                        if (CategoryModel.Type.Equals("0"))
                        {
                            if (CategoryModel.ChildNum.Equals("0"))
                            {
                                if (ModelID.Equals(CategoryModel.ModelId))
                                {
                                    //改变文章
                                    if (Arti.MoveClassid(Yid, Mid, CategoryModel.ModelId, "0"))
                                    {
                                        // Del's script is non-empty only when rows were deleted,
                                        // so an empty result is reported as a failed merge.
                                        ReturnStr = Del(Yid,IsAdd, IsModi, IsLayout, IsDel, IsOperate, IsOrder);
                                        if (ReturnStr.Length > 0)
                                        {
                                            //添加操作会写入文件档中
                                            Base.Log.Log.Add(Base.Log.LogType.Merge, "Category");
                                            // The target is re-read and redrawn, and the success
                                            // message is placed in front of the collected script.
                                            ViewOne(ref CategoryModel, Mid);
                                            //树状父ID更新
                                            ReturnStr += "<script type=\"text/javascript\">";
                                            bool isAdmin = Web.UI.Admin.Manager.Roles.GetRolePer();
                                            //管理员操作
                                            //浏览栏目权限
                                            bool ArtiIsView = Web.UI.Admin.Manager.Users.CheckPermission(Base.Fun.Management.GetDirectory() + "Arti/Lists.aspx", Web.Model.AdminFileType.Browse);
                                            //添加文章权限
                                            bool ArtiIsAdd = Web.UI.Admin.Manager.Users.CheckPermission(Base.Fun.Management.GetDirectory() + "Arti/Add.aspx", Web.Model.AdminFileType.Add);
                                            //删除文章权限
                                            bool ArtiIsDel = Web.UI.Admin.Manager.Users.CheckPermission(Base.Fun.Management.GetDirectory() + "Arti/Del.aspx", Web.Model.AdminFileType.Del);
                                            Web.Model.Admin.System.SiteInfo sysInfo = new Web.UI.Admin.System.SiteInfo().GetInfo();
                                            ReturnStr += "TreeGridModi('.treeTable','" + CategoryModel.ParentId + "'," + CategoryList("[" + ViewTreeData(CategoryModel, isAdmin, ReadDataUser(), sysInfo.IsCreateHtml) + "]",null, IsAdd, IsModi, IsLayout, IsDel, IsOperate, IsOrder, ArtiIsView, ArtiIsAdd, ArtiIsDel,"",CategoryModel.CateType)
                                            + ",'#node-" + CategoryModel.Depth + "-" + CategoryModel.ClassId + "');";
                                            ReturnStr += "</script>";
                                            ReturnStr = VelbeVio.Window.WindowsReturn.WindowsReturnStr(true, Language.Language.getKeyValue("栏目合并成功。")) + ReturnStr;
                                        }
                                        else
                                        {
                                            ReturnStr = VelbeVio.Window.WindowsReturn.WindowsReturnStr(Language.Language.getKeyValue("错误：合并失败。"));
                                        }
                                    }
                                    else
                                    {
                                        ReturnStr = VelbeVio.Window.WindowsReturn.WindowsReturnStr(Language.Language.getKeyValue("错误：合并失败。"));
                                    }
                                }
                                else
                                {
                                    ReturnStr = VelbeVio.Window.WindowsReturn.WindowsReturnStr(Language.Language.getKeyValue("错误：源栏目与目标栏目使用了不同模型。"));
                                }
                            }
                            else
                            {
                                ReturnStr = VelbeVio.Window.WindowsReturn.WindowsReturnStr(Language.Language.getKeyValue("错误：目标栏目下有子栏目。"));
                            }
                        }
                        else
                        {
                            ReturnStr = VelbeVio.Window.WindowsReturn.WindowsReturnStr(Language.Language.getKeyValue("错误：目标栏目不是内部栏目不能合并。"));
                        }
                    }
                    else
                    {
                        ReturnStr = VelbeVio.Window.WindowsReturn.WindowsReturnStr(Language.Language.getKeyValue("错误：源栏目下有子栏目。"));
                    }
                }
                else
                {
                    ReturnStr = VelbeVio.Window.WindowsReturn.WindowsReturnStr(Language.Language.getKeyValue("错误：源栏目不是内部栏目不能合并。"));
                }
            }
            return ReturnStr;
        }
        #endregion

        #region 栏目下拉菜单
        /// <summary>
        /// 栏目下拉菜单
        /// </summary>
        /// <param name="cateType">类型</param>
        /// <param name="ClassID">选用值</param>
        /// <param name="Type">栏目类型</param>
        /// <returns>栏目下拉菜单</returns>
        public string ViewOption1(int cateType, string ClassID, string Type)
        {
            // Builds <option> elements from Category_Option1; a non-empty Type keeps only internal
            // categories.
            StringBuilder sb = new StringBuilder();
            List<Web.Model.Admin.Category> c = Category_Option1(cateType, Type);
            if (c.Count > 0)
            {
                //限定查询权限
                if (Base.Fun.fun.pnumeric(ClassID))
                {
                    // The list is narrowed to the subtree of the top-level ancestor. For ClassID 8
                    // with path "0,5", ClassID becomes "5", which is also the id compared for
                    // selection. A top-level category, whose path "0" has no comma, keeps its own
                    // id.
                    string ParentPath = GetParentPath(ClassID);
                    if (ParentPath.Contains(",") && Base.Fun.fun.pnumeric(ParentPath.Replace(",", "")))
                    {
                        ClassID = ParentPath.Split(',')[1];
                    }
                    //删除权限栏目
                    c = c.FindAll(delegate(Web.Model.Admin.Category ca)
                    {
                        return ((ca.ClassId == ClassID) || ((ca.ParentPath + ",").Contains("," + ClassID + ",")));
                    });
                }
                bool isAdmin = Web.UI.Admin.Manager.Roles.GetRolePer();
                List<CatagroyPermissions> CpList = new List<CatagroyPermissions>();
                //不具有管理权限添加下拉菜单限定只能选用指定栏目(修改不选用当前栏目)
                if (!isAdmin)
                {
                    CpList = ReadDataUser();
                }


                foreach (var ca in c)
                {
                    sb.Append("<option value=\"" + ca.ClassId + "\"");
                    //是否管理员，具有权限
                    if (!isAdmin)
                    {
                        // For non-admins, a category missing from their permissions is rendered
                        // disabled and cannot be chosen.
                        if (CpList.Find(delegate(CatagroyPermissions p) { return p.ClassID == ca.ClassId; }) == null)
                        {
                            sb.Append(" disabled=\"disabled\" class=\"disabled\"");
                        }
                        else
                        {
                            sb.Append(ClassID.Equals(ca.ClassId) ? "selected" : "");
                        }
                    }
                    else
                    {
                        sb.Append(ClassID.Equals(ca.ClassId) ? "selected" : "");
                    }

                    sb.Append(">");
                    // Indentation repeats the bar once per depth level. The last sibling, whose
                    // InsideOrderId equals InsideMaxOrderId, gets └ and the others get ├.
                    sb.Append(Base.Fun.fun.RepeatString("│&nbsp;&nbsp;&nbsp;", int.Parse(ca.Depth)));
                    if (ca.InsideOrderId.Equals(ca.InsideMaxOrderId))
                    {
                        sb.Append("└");
                    }
                    else
                    {
                        sb.Append("├");
                    }
                    sb.Append(ca.ClassName + "</option>");
                }
            }
            return sb.ToString();
        }
        /// <summary>
        /// 根据模型ID栏目下拉菜单
        /// </summary>
        /// <param name="cateType"></param>
        /// <param name="ClassID">选用值</param>
        /// <param name="ModelID">模型ID</param>
        /// <returns>字符串</returns>
        public static string ViewOptionOnModelID(int cateType,string ClassID,string ModelID)
        {
            // Static variant listing only internal categories, through a fresh instance because
            // Category_Option1 is an instance method. Categories with children or another model
            // are disabled, so only leaves of ModelID can be picked.
            StringBuilder sb = new StringBuilder();
            Category c = new Category();
            List<Web.Model.Admin.Category> ca = c.Category_Option1(cateType, "0");
            if (ca.Count > 0)
            {
                foreach (var ch in ca)
                {
                    sb.Append("<option value=\"" + ch.ClassId + "\"" + (ClassID.Equals(ch.ClassId) ? " selected" : "")
                        + (!ch.ChildNum.Equals("0") || !ModelID.Equals(ch.ModelId) ? " disabled=\"disabled\"" : "") + ">");
                    sb.Append(Base.Fun.fun.RepeatString("│&nbsp;&nbsp;&nbsp;", int.Parse(ch.Depth)));
                    if (ch.InsideOrderId.Equals(ch.InsideMaxOrderId))
                    {
                        sb.Append("└");
                    }
                    else
                    {
                        sb.Append("├");
                    }
                    sb.Append(ch.ClassName + "</option>");
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// 读取下拉菜单
        /// </summary>
        /// <param name="ClassID">栏目ID</param>
        /// <returns>树状解构下来菜单</returns>
        public string ViewOption(string ClassID,int cateType)
        {
            StringBuilder sb = new StringBuilder();
            //非管理员查询时候存在ClassID表示待修改，去除ClassID栏目
            List<Web.Model.Admin.Category> cModel = Category_List(cateType);
            foreach (var c in cModel)
            {
                // Lists every category of the site type, with non-internal ones disabled. Unlike
                // the two builders above, └ here also requires no children.
                sb.Append("<option value=\"" + c.ClassId + "\" " + (ClassID.Equals(c.ClassId) ? "selected" : "") + (c.Type.Equals("0") ? "" : " disabled='true'") + ">");
                sb.Append(Base.Fun.fun.RepeatString("│&nbsp;&nbsp;&nbsp;", int.Parse(c.Depth)));
                if (c.InsideOrderId.Equals(c.InsideMaxOrderId) && c.ChildNum == "0")
                {
                    sb.Append("└");
                }
                else
                {
                    sb.Append("├");
                }
                sb.Append(c.ClassName + "</option>");
            }
            return sb.ToString();
        }
        #endregion

        #region 主函数处理
        /// <summary>
        /// 向下移动
        /// </summary>
        /// <param name="ClassID">栏目ID</param>
        /// <param name="IsAdd">添加权限</param>
        /// <param name="IsModi">修改权限</param>
        /// <param name="IsLayout">布局版权限</param>
        /// <param name="IsDel">删除权限</param>
        /// <param name="IsOperate">操作权限</param>
        /// <param name="IsOrder">排序权限</param>
        /// <returns>向下移动后前台处理脚本</returns>
        public string DownMove(string ClassID, bool IsAdd, bool IsModi, bool IsLayout, bool IsDel, bool IsOperate, bool IsOrder)
        {
            //修改子栏目的父深度,修改原栏目兄弟栏目树状子栏目深度，
            //子栏目前台树状隐藏权限Modi，重设原栏目所有父的兄弟栏目深度，根据原兄弟栏目子栏目重新设定深度
            //到了这里表示当前栏目子栏目树状结构深度上下移动都没有了子结构
            //前台D重新排列
            string ReturnStr = "";
            // Swaps the category with its next sibling. It returns "" without changes when the
            // category is already last (InsideOrderId not below InsideMaxOrderId) or no next
            // sibling is found.
            if (Base.Fun.fun.pnumeric(ClassID))
            {
                //获取本身的树状深度
                Web.Model.Admin.Category CategoryModel = new Web.Model.Admin.Category();
                if (ViewOne(ref CategoryModel, ClassID))
                {
                    //获取最前一个同级路径
                    //可以向下移动
                    if (int.Parse(CategoryModel.InsideOrderId) < int.Parse(CategoryModel.InsideMaxOrderId))
                    {
                        // Read_Move_NextClassID looks up the following sibling under the same
                        // parent and site type; a non-numeric answer ends the method.
                        string ChangeClassid = CategoryBLL.Read_Move_NextClassID(CategoryModel.ParentId, CategoryModel.InsideOrderId, CategoryModel.CateType);
                        if (Base.Fun.fun.pnumeric(ChangeClassid))
                        {
                            // The two subtrees trade places in the OrderId sequence. The
                            // category's block moves by the sibling's count and the sibling's
                            // block by the category's count: with counts 3 and 2, the category
                            // goes 2 positions later and the sibling 3 earlier.
                            int UpCount = CategoryBLL.Read_ChildNum(CategoryModel.ClassId);
                            int DowmCount = CategoryBLL.Read_ChildNum(ChangeClassid);
                            CategoryBLL.Update_OrderIDAdd(DowmCount, CategoryModel.ClassId);
                            CategoryBLL.Update_OrderIDJianOnClassID(UpCount, ChangeClassid);

                            // The sibling indexes are swapped by one step each.
                            CategoryBLL.Update_InsideOrderidAddOne(CategoryModel.ClassId);
                            CategoryBLL.Update_InsideOrderidJianOne(ChangeClassid);

                            // Both rows are re-read after the updates and redrawn in their new
                            // order.
                            ViewOne(ref CategoryModel, CategoryModel.ClassId);
                            bool isAdmin = Web.UI.Admin.Manager.Roles.GetRolePer();
                            List<CatagroyPermissions> CpList = new List<CatagroyPermissions>();
                            //不具有管理权限限定只能看到指定栏目
                            if (!isAdmin)
                            {
                                CpList = ReadDataUser();
                            }
                            Web.Model.Admin.System.SiteInfo sysInfo = new Web.UI.Admin.System.SiteInfo().GetInfo();
                            //管理员操作
                            //浏览栏目权限
                            bool ArtiIsView = Web.UI.Admin.Manager.Users.CheckPermission(Base.Fun.Management.GetDirectory() + "Arti/Lists.aspx", Web.Model.AdminFileType.Browse);
                            //添加文章权限
                            bool ArtiIsAdd = Web.UI.Admin.Manager.Users.CheckPermission(Base.Fun.Management.GetDirectory() + "Arti/Add.aspx", Web.Model.AdminFileType.Add);
                            //删除文章权限
                            bool ArtiIsDel = Web.UI.Admin.Manager.Users.CheckPermission(Base.Fun.Management.GetDirectory() + "Arti/Del.aspx", Web.Model.AdminFileType.Del);
                            ReturnStr = "<script type=\"text/javascript\">";
                            ReturnStr += "TreeGridModi('.treeTable','" + GetParentId(CategoryModel.OrderId) + "'," + CategoryList("[" + ViewTreeData(CategoryModel, isAdmin, CpList, sysInfo.IsCreateHtml) + "]",null, IsAdd, IsModi, IsLayout, IsDel, IsOperate, IsOrder, ArtiIsView, ArtiIsAdd, ArtiIsDel,"",CategoryModel.CateType)
                                + ",'#node-" + CategoryModel.Depth + "-" + CategoryModel.ClassId + "');";

                            ViewOne(ref CategoryModel, ChangeClassid);
                            ReturnStr += "TreeGridModi('.treeTable','" + GetParentId(CategoryModel.OrderId) + "'," + CategoryList("[" + ViewTreeData(CategoryModel, isAdmin, CpList, sysInfo.IsCreateHtml) + "]",null, IsAdd, IsModi, IsLayout, IsDel, IsOperate, IsOrder, ArtiIsView, ArtiIsAdd, ArtiIsDel,"",CategoryModel.CateType)
                                + ",'#node-" + CategoryModel.Depth + "-" + CategoryModel.ClassId + "');";
                            ReturnStr += "</script>";
                            //添加操作会写入文件档中
                            Base.Log.Log.Add(Base.Log.LogType.Move, "Category");
                            //缓存清理
                            Dispose("");
                        }
                    }
                }
            }
            return ReturnStr;
        }
        /// <summary>
        /// 向上移动
        /// </summary>
        /// <param name="ClassID">栏目ID</param>
        /// <param name="IsAdd">添加权限</param>
        /// <param name="IsModi">修改权限</param>
        /// <param name="IsLayout">布局版权限</param>
        /// <param name="IsDel">删除权限</param>
        /// <param name="IsOperate">操作权限</param>
        /// <param name="IsOrder">排序权限</param>
        /// <returns>向上移动后前台处理脚本</returns>
        public string UpMove(string ClassID, bool IsAdd, bool IsModi, bool IsLayout, bool IsDel, bool IsOperate, bool IsOrder)
        {
            string ReturnStr = "";
            //修改子栏目的父深度,修改原栏目兄弟栏目树状子栏目深度，
            //子栏目前台树状隐藏权限Modi，重设原栏目所有父的兄弟栏目深度，根据原兄弟栏目子栏目重新设定深度
            //到了这里表示当前栏目子栏目树状结构深度上下移动都没有了子结构
            //前台D重新排列
            if (Base.Fun.fun.pnumeric(ClassID))
            {
                //获取本身的树状深度
                Web.Model.Admin.Category CategoryModel = new Web.Model.Admin.Category();
                if (ViewOne(ref CategoryModel, ClassID))
                {
                    // Mirrors DownMove: allowed only when InsideOrderId is above 0, with the swap
                    // in the other direction.
                    if (int.Parse(CategoryModel.InsideOrderId) > 0)
                    {
                        // Read_Move_PaveClassID looks up the preceding sibling; a non-numeric
                        // answer ends the method.
                        string ChangeClassid = CategoryBLL.Read_Move_PaveClassID(CategoryModel.ParentId, CategoryModel.InsideOrderId, CategoryModel.CateType);
                        if (Base.Fun.fun.pnumeric(ChangeClassid))
                        {
                            int UpCount = CategoryBLL.Read_ChildNum(CategoryModel.ClassId);
                            int DowmCount = CategoryBLL.Read_ChildNum(ChangeClassid);
                            // The category moves earlier by the previous sibling's count, and that
                            // sibling moves later by the category's count.
                            CategoryBLL.Update_OrderIDJianOnClassID(DowmCount, CategoryModel.ClassId);
                            CategoryBLL.Update_OrderIDAdd(UpCount, ChangeClassid);

                            CategoryBLL.Update_InsideOrderidJianOne(CategoryModel.ClassId);
                            CategoryBLL.Update_InsideOrderidAddOne(ChangeClassid);

                            ViewOne(ref CategoryModel, CategoryModel.ClassId);
                           
                            bool isAdmin = Web.UI.Admin.Manager.Roles.GetRolePer();
                            List<CatagroyPermissions> CpList = new List<CatagroyPermissions>();
                            //不具有管理权限限定只能看到指定栏目
                            if (!isAdmin)
                            {
                                CpList = ReadDataUser();
                            }
                            //管理员操作
                            //浏览栏目权限
                            bool ArtiIsView = Web.UI.Admin.Manager.Users.CheckPermission(Base.Fun.Management.GetDirectory() + "Arti/Lists.aspx", Web.Model.AdminFileType.Browse);
                            //添加文章权限
                            bool ArtiIsAdd = Web.UI.Admin.Manager.Users.CheckPermission(Base.Fun.Management.GetDirectory() + "Arti/Add.aspx", Web.Model.AdminFileType.Add);
                            //删除文章权限
                            bool ArtiIsDel = Web.UI.Admin.Manager.Users.CheckPermission(Base.Fun.Management.GetDirectory() + "Arti/Del.aspx", Web.Model.AdminFileType.Del);
                            Web.Model.Admin.System.SiteInfo sysInfo = new Web.UI.Admin.System.SiteInfo().GetInfo();
                            ReturnStr = "<script type=\"text/javascript\">";
                            ReturnStr += "TreeGridModi('.treeTable','" + GetParentId(CategoryModel.OrderId) + "'," + CategoryList("[" + ViewTreeData(CategoryModel, isAdmin, CpList, sysInfo.IsCreateHtml) + "]",null, IsAdd, IsModi, IsLayout, IsDel, IsOperate, IsOrder, ArtiIsView, ArtiIsAdd, ArtiIsDel,"",CategoryModel.CateType)
                                + ",'#node-" + CategoryModel.Depth + "-" + CategoryModel.ClassId + "');";

                            ViewOne(ref CategoryModel, ChangeClassid);
                            ReturnStr += "TreeGridModi('.treeTable','" + GetParentId(CategoryModel.OrderId) + "'," + CategoryList("[" + ViewTreeData(CategoryModel, isAdmin, CpList, sysInfo.IsCreateHtml) + "]",null, IsAdd, IsModi, IsLayout, IsDel, IsOperate, IsOrder, ArtiIsView, ArtiIsAdd, ArtiIsDel,"",CategoryModel.CateType)
                                + ",'#node-" + CategoryModel.Depth + "-" + CategoryModel.ClassId + "');";
                            ReturnStr += "</script>";
                            //添加操作会写入文件档中
                            Base.Log.Log.Add(Base.Log.LogType.Move, "Category");
                            //缓存清理
                            Dispose("");
                        }
                    }
                }
            }
            return ReturnStr;
        }
        #endregion

        #region 以树状排序输出适用类
        /// <summary>
        /// 根据栏目类型获取树状栏目列表
        /// </summary>
        /// <param name="Type">栏目类型</param>
        /// <returns></returns>
        public List<Web.Model.Admin.Category> Category_Option1(int cateType, string Type)
        {
            // Admins filter the cached full list; others get role-filtered lists from the BLL.
            // Type is tested only for length: non-empty keeps internal categories, and empty drops
            // external ones (Type "2").
            List<Web.Model.Admin.Category> TReturn = new List<Web.Model.Admin.Category>();
            if (Manager.Roles.GetRolePer())
            {
                TReturn = CategoryBLL.Category_List(Web.UI.Admin.System.SiteInfo.CacheTime);
                if (Type.Length > 0)
                {
                    TReturn = TReturn.FindAll(delegate(Web.Model.Admin.Category c) { return c.CateType.Equals(cateType) && c.Type == "0"; });
                }
                else
                {
                    TReturn = TReturn.FindAll(delegate(Web.Model.Admin.Category c) { return c.CateType.Equals(cateType) && c.Type != "2"; });
                }
            }
            else
            {
                // Non-admin lists are queried only when RoleIDS passes pnumericArray; otherwise
                // the empty list is returned.
                Web.Model.Admin.Manager.UserLogin Model = Manager.Users.GetUserInfo();
                if (Base.Fun.fun.pnumericArray(Model.RoleIDS))
                {
                    if (Type.Length > 0)
                    {
                        TReturn = CategoryBLL.Category_ListOnTypeZero(cateType, Model.RoleIDS);
                    }
                    else
                    {
                        TReturn = CategoryBLL.Category_ListOnTypeNo2(cateType, Model.RoleIDS);
                    }
                }
            }
            return TReturn;
        }
        /// <summary>
        /// 读取所有栏目信息
        /// </summary>
        /// <param name="cateType"></param>
        /// <returns></returns>
        public static List<Web.Model.Admin.Category> Category_List(int cateType)
        {
            Web.BLL.Admin.Category bll = new BLL.Admin.Category();
            // Reads the cached full list and keeps only the given site type, in list order.
            List<Web.Model.Admin.Category> TReturn = bll.Category_List(Web.UI.Admin.System.SiteInfo.CacheTime);
            TReturn = TReturn.FindAll(
                delegate(Web.Model.Admin.Category c) { return c.CateType.Equals(cateType); });
            return TReturn;
        }
        #endregion

        #region 读取栏目
        /// <summary>
        /// 读取栏目信息
        /// </summary>
        /// <param name="CategoryModel">栏目信息模型赋值</param>
        /// <param name="ClassID">栏目ID</param>
        /// <returns>成功Ture，失败False</returns>
        public bool ViewOne(ref Web.Model.Admin.Category CategoryModel, string ClassID)
        {
            bool Right = false;
            // The ref variable is overwritten with whatever Read returns, including null, so the
            // result is the only sign that it holds a category.
            CategoryModel = CategoryBLL.Read(ClassID);
            if (CategoryModel != null)
            {
                Right = true;
            }
            return Right;
        }
        /// <summary>
        /// 生成TreeGrid使用栏目树状结构
        /// </summary>
        /// <param name="ClassId">选中栏目</param>
        /// <returns>栏目信息</returns>
        public string View(int cateType, string NoTreeList, ref string ClassID)
        {
            // Returns a JavaScript array of row objects for the tree grid, or "" when the site
            // type has no categories.
            StringBuilder sb = new StringBuilder();
            List<Web.Model.Admin.Category> CList = Category_List(cateType);
            int Num = CList.Count;
            string RootID = "";
            if (Num > 0)
            {
                //限定栏目同样跟着限定
                if (NoTreeList.Equals("1"))
                {
                    // With NoTreeList "1", the tree is limited to the subtree of ClassID's
                    // top-level ancestor. ClassID is passed by ref, so the caller sees that
                    // ancestor's id. RootID makes ViewTreeData report OrderId and MaxOrderId 0 for
                    // that root.
                    if (Base.Fun.fun.pnumeric(ClassID))
                    {
                        string ParentPath = GetParentPath(ClassID);
                        if (ParentPath.Contains(",") && Base.Fun.fun.pnumeric(ParentPath.Replace(",", "")))
                        {
                            ClassID = ParentPath.Split(',')[1];
                        }
                        RootID = ClassID;
                        //删除无权限栏目
                        CList = CList.FindAll(delegate(Web.Model.Admin.Category c) { return c.ClassId == RootID || (c.ParentPath + ",").Contains("," + RootID + ","); });
                        Num = CList.Count;
                        if (Num == 0)
                        {
                            // An empty subtree returns "" instead of "[]".
                            return "";
                        }
                    }
                }
                Web.Model.Admin.System.SiteInfo site = new Web.UI.Admin.System.SiteInfo().GetInfo();
                sb.Append("[");
                bool isAdmin = Web.UI.Admin.Manager.Roles.GetRolePer();
                List<CatagroyPermissions> CpList = new List<CatagroyPermissions>();
                //不具有管理权限限定只能看到指定栏目
                if (!isAdmin)
                {
                    CpList = ReadDataUser();
                }
                for (int i = 0; i < Num; i++)
                {
                    // Objects are joined with commas, with none after the last.
                    sb.Append(ViewTreeData(CList[i], isAdmin, CpList, site.IsCreateHtml, RootID));
                    if (i + 1 != Num)
                    {
                        sb.Append(",");
                    }
                }
                sb.Append("]");
            }
            return sb.ToString();
        }
        /// <summary>
        /// 输出栏目菜单栏目
        /// </summary>
        /// <returns></returns>
        public string MenuView(int cateType)
        {
            // Renders the top-level menu as <li> items.
            StringBuilder sb = new StringBuilder();
            //进行权限获取
            List<Web.Model.Admin.Category> CList = Category_List(cateType);
            List<Web.Model.Admin.Category> ListtM = new List<Web.Model.Admin.Category>();
            bool isAdmin = Web.UI.Admin.Manager.Users.UserSuperAdmin();
            //超级管理员显示所有顶级栏目
            if (isAdmin)
            {
                // Super admins see every top-level category.
                ListtM = CList.FindAll(delegate(Web.Model.Admin.Category c) { return !Base.Fun.fun.pnumeric(c.ParentId); });
            }
            else
            {
                //读取栏目权限
                List<UserPermissionsCatagroy> UPList = Manager.CatagroyPermissions.UserCateSpeClassID("0");

                //创建父栏目分类
                Dictionary<string, string> catelist = new Dictionary<string, string>();
                // Other users see each top-level category that holds at least one permitted
                // category. A permitted top-level id is used directly; a deeper one contributes
                // index 1 of its ParentPath, so "0,5,8" gives "5".
                string ParentPath = "";
                //循环所有父栏目
                foreach (var c in CList)
                {
                    //查询下权限栏目是否存在权限对应父栏目
                    if (UPList.Find(delegate(UserPermissionsCatagroy u) { return u.ClassID == c.ClassId; }) != null)
                    {
                        //不存在父ID用自己ID
                        if (!Base.Fun.fun.pnumeric(c.ParentId))
                        {
                            catelist.Add(c.ClassId, "");
                        }
                        //存在ID用父栏目
                        else
                        {
                            ParentPath = c.ParentPath.Split(',')[1];
                            if (!catelist.ContainsKey(ParentPath))
                            {
                                catelist.Add(ParentPath, "");
                            }
                        }
                    }
                }
                if (catelist.Count > 0)
                {
                    // Only top-level rows present in catelist are kept. Without any permitted
                    // category, the menu stays empty.
                    ListtM = CList.FindAll(delegate(Web.Model.Admin.Category c) { return !Base.Fun.fun.pnumeric(c.ParentId) && catelist.ContainsKey(c.ClassId); });
                }
            }

            if (ListtM.Count > 0)
            {
                foreach (var c in ListtM)
                {
                    // Class names: " arti" for an internal category whose ChildNum fails pnumeric,
                    // otherwise " d" plus Type, and " world" when a domain is bound.
                    sb.Append("<li class=\"three" + (c.Type.Equals("0") && !Base.Fun.fun.pnumeric(c.ChildNum) ? " arti" : " d" + c.Type)
                        + (Base.Fun.fun.pnumeric(c.DoMainId) ?" world" : "")
                        + "\">");
                    // The url attribute sets the click action. An internal leaf opens its article
                    // list. An internal category with children loads its limited tree through
                    // AjaxFun with NoTreeList=1. Other types open CategoryModi.
                    sb.Append("<a href=\"(\" url=\"" + (c.Type.Equals("0") ? (c.ChildNum.Equals("0") ? "ArtiViewList(" + c.ClassId + ")" : "AjaxFun('Category/Lists.aspx', 'action=view&classid="
                        + c.ClassId + "&NoTreeList=1', ' ', '.Rnr')") : "CategoryModi(" + c.ClassId + "," + c.Type + ")") + "\">" + c.ClassName + "</a></li>");
                }
            }
            return sb.ToString();
        }
        /// <summary>
        /// 输出权限选择栏目
        /// </summary>
        /// <param name="ClassID">选用值</param>
        /// <param name="ModelID">模型ID</param>
        /// <returns></returns>
        public string PassCheckBoxView(int cateType,string ClassID,string ModelID, bool IsChecked)
        {
            // Renders one selection row per category of the site type through TreeListData.
            StringBuilder sb = new StringBuilder();
            List<UserPermissionsCatagroy> UPList = new List<UserPermissionsCatagroy>();
            List<Web.Model.Admin.Category> CList = Category_List(cateType);

            bool isAdmin = Manager.Roles.GetRolePer();
            //读取栏目权限
            if (!isAdmin)
            {
                UPList = Manager.CatagroyPermissions.UserCateSpeClassID("0");
            }

            bool IsTarget = true;
            int chidnum;
            foreach (var c in CList)
            {
                //查询下权限栏目是否存在添加权限：1
                IsTarget = true;
                chidnum = int.Parse(c.ChildNum);
                // For non-admins, an internal leaf missing from their permissions gets IsTarget
                // false, and so does every internal leaf when they have no permissions; such rows
                // get no input.
                if (!isAdmin && c.Type.Equals("0") && chidnum == 0)
                {
                    if (UPList.Count > 0)
                    {
                        if (UPList.Find(delegate(UserPermissionsCatagroy upc) { return upc.ClassID == c.ClassId; }) == null)
                        {
                            IsTarget = false;
                        }
                    }
                    else
                    {
                        IsTarget = false;
                    }
                }
                sb.Append(TreeListData(c, ClassID, ModelID, IsChecked,IsTarget));
            }
            return sb.ToString();
        }
        /// <summary>
        /// 树状标签
        /// </summary>
        /// <param name="CategoryModel">栏目信息</param>
        /// <param name="admin">管理员登录</param>
        /// <returns>标签字符串</returns>
        public string ViewTreeData(Web.Model.Admin.Category CategoryModel,bool admin,List<CatagroyPermissions>CpList, int IsCreateHtml)
        {
            // Same as the five-argument form with no root, so every row reports its real sibling
            // order.
            return ViewTreeData(CategoryModel, admin, CpList, IsCreateHtml, "");
        }
        /// <summary>
        /// 树状标签
        /// </summary>
        /// <param name="CategoryModel">栏目信息</param>
        /// <param name="admin">管理员登录</param>
        /// <param name="RootID">初始树状选用ID</param>
        /// <returns>标签字符串</returns>
        public string ViewTreeData(Web.Model.Admin.Category CategoryModel,bool admin, List<CatagroyPermissions> CpList, int IsCreateHtml,string RootID)
        {
            StringBuilder SB = new StringBuilder();
            // Builds one JavaScript object. The first keys are quoted, while later keys such as
            // IsAdd or IsTem are not, so the text is meant for script code rather than a strict
            // JSON parser. ClassName is escaped by htmltojavascriptNoD, and Type indexes TypeList,
            // so it must be a valid index.
            SB.Append("{\"Classid\": " + CategoryModel.ClassId 
                + ",\"ClassName\":\"" + Base.Fun.JScript.htmltojavascriptNoD(CategoryModel.ClassName) 
                + "\",\"Parentid\":" + CategoryModel.ParentId + ",\"Depth\":" + CategoryModel.Depth
                 + ",\"Type\":" + CategoryModel.Type + ",\"TypeName\":\"" + Web.Model.Admin.Category.TypeList[int.Parse(CategoryModel.Type)] + "\",\"ChildNum\":" + CategoryModel.ChildNum + ",\"IsNavi\":" + CategoryModel.IsNavi
                 + ",\"ModelName\":\"" + (Base.Fun.fun.pnumeric(CategoryModel.ModelId) ? Web.UI.Admin.Content.Model.GetModelName(
                 CategoryModel.ModelId) : "")+"\"");
            //标记为根元素，序号标记为根0
            if (!CategoryModel.ClassId.Equals(RootID))
            {
                SB.Append(",\"OrderId\":" + CategoryModel.InsideOrderId + ",\"MaxOrderId\":" + CategoryModel.InsideMaxOrderId);
            }
            else
            {
                SB.Append(",\"OrderId\":0,\"MaxOrderId\":0");
            }
            // Hits passes through IsZero before being written as a number.
            SB.Append(",\"Hits\":" + Base.Fun.fun.IsZero(CategoryModel.Hits));
            //管理员添加权限判断，非管理员需要从数据集合权限
            if (admin)
            {
                SB.Append(",\"Admin\":1");
            }
            else
            {
                //栏目非管理员权限
                SB.Append(",\"Admin\":0");

                //不具有管理权限限定只能看到指定栏目
                if (CpList != null && CpList.Count > 0)
                {
                    CatagroyPermissions cp = CpList.Find(delegate(CatagroyPermissions p) { return p.ClassID == CategoryModel.ClassId; });
                    if (cp != null)
                    {

                        // A non-numeric Pvalue sets every category action flag to 1. Otherwise
                        // Pvalue is a bit mask, and a flag is 0 when all bits of that action's
                        // value are set. With an action value of 2, Pvalue 6 gives 6 & 2 == 2 and
                        // flag 0, while Pvalue 5 gives flag 1.
                        if (!Base.Fun.fun.pnumeric(cp.Pvalue))
                        {
                            SB.Append(",\"User\":1,IsAdd:1,IsModi:1,IsDel:1,IsOperate:1,IsOrder:1,IsLayout:1");
                        }
                        else
                        {
                            int FileOpenValue = 0;
                            int.TryParse(cp.Pvalue, out FileOpenValue);
                            //非管理员授权权限栏目vlaue默认为的value
                            int IsAdd = (int)Manager.Users.GetPermissionsValue("add");
                            int IsModi = (int)Manager.Users.GetPermissionsValue("modi");
                            int IsDel = (int)Manager.Users.GetPermissionsValue("del");
                            int IsOperate = (int)Manager.Users.GetPermissionsValue("operate");
                            int IsOrder = (int)Manager.Users.GetPermissionsValue("order");
                            int IsLayout = (int)Manager.Users.GetPermissionsValue("layout");
                            SB.Append(",\"User\":1,IsAdd:" + (((FileOpenValue & IsAdd) == IsAdd) ? "0" : "1")
                                    + ",IsModi:" + (((FileOpenValue & IsModi) == IsModi) ? "0" : "1")
                                    + ",IsDel:" + (((FileOpenValue & IsDel) == IsDel) ? "0" : "1")
                                    + ",IsOperate:" + (((FileOpenValue & IsOperate) == IsOperate) ? "0" : "1")
                                    + ",IsOrder:" + (((FileOpenValue & IsOrder) == IsOrder) ? "0" : "1")
                                    + ",IsLayout:" + (((FileOpenValue & IsLayout) == IsLayout) ? "0" : "1")
                                    );
                        }

                        //添加文章权限
                        if (!Base.Fun.fun.pnumeric(cp.PArtiValue))
                        {
                            // Article rights follow the same rule on PArtiValue, and IsArtiList is
                            // 1 whenever a permission entry exists.
                            SB.Append(",\"IsArtiList\":1,IsArtiAdd:1,IsArtiDel:1");
                        }
                        else
                        {
                            int FileOpenValue = 0;
                            int.TryParse(cp.PArtiValue, out FileOpenValue);
                            //非管理员授权权限栏目vlaue默认为的value
                            int IsAdd = (int)Manager.Users.GetPermissionsValue("add");
                            int IsDel = (int)Manager.Users.GetPermissionsValue("del");
                            SB.Append(",\"IsArtiList\":1,IsArtiAdd:" + (((FileOpenValue & IsAdd) == IsAdd) ? "0" : "1")
                                     + ",IsArtiDel:" + (((FileOpenValue & IsDel) == IsDel) ? "0" : "1")
                                     );
                        }


                    }
                    else
                    {
                        // A non-admin with no entry for this category, or with no permissions at
                        // all, gets "User":0.
                        SB.Append(",\"User\":0");
                    }
                }
                else
                {
                    SB.Append(",\"User\":0");
                }
            }

            //静态站点未开启判定
            if (IsCreateHtml == 1)
            {
                // Template and URL markers are reported only when the site builds HTML; otherwise
                // both are 0. IsUrl is 1 when either page URL is set, provided at least one
                // template is.
                if (CategoryModel.Index_Tem.Length > 0 || CategoryModel.List_Tem.Length > 0)
                {
                    if (CategoryModel.ClassUrl.Length > 0 || CategoryModel.ListUrl.Length > 0)
                    {
                        SB.Append(",IsTem:1,IsUrl:1");
                    }
                    else
                    {
                        SB.Append(",IsTem:1,IsUrl:0");
                    }
                }
                else
                {
                    SB.Append(",IsTem:0,IsUrl:0");
                }
            }
            else
            {
                SB.Append(",IsTem:0,IsUrl:0");
            }

            // DoMainID is 1 only for a numeric domain id stored on the category itself, not an
            // inherited one.
            if (Base.Fun.fun.pnumeric(CategoryModel.DoMainId))
            {
                SB.Append(",DoMainID:1");
            }
            else
            {
                SB.Append(",DoMainID:0");
            }
            SB.Append("}");
            return SB.ToString();
        }
        /// <summary>
        /// 输出批量修改树状选用清单
        /// </summary>
        /// <param name="CModel">原模型</param>
        /// <param name="ClassID">类ID</param>
        /// <param name="isChecked">不是开启关闭无权限操作</param>
        /// <returns>字符串</returns>
        public string TreeListData(Web.Model.Admin.Category CModel, string ClassID, string ModelID, bool IsChecked,bool isChecked)
        {
            // Builds one table row for the treeTable markup. The id is "node-Depth-ClassId", and a
            // child also gets the class "child-of-node-(Depth-1)-ParentId", which ties it to its
            // parent's row.
            StringBuilder SB2 = new StringBuilder();
            if (Base.Fun.fun.pnumeric(CModel.ParentId))
            {
                SB2.Append("<tr align=\"center\" id=\"node-" + CModel.Depth + "-" + CModel.ClassId + "\" Depth=\"" + CModel.Depth + "\" class=\"child-of-node-" + (int.Parse(CModel.Depth) - 1).ToString() + "-" + CModel.ParentId + "\">");
            }
            else
            {
                SB2.Append("<tr align=\"center\" id=\"node-" + CModel.Depth + "-" + CModel.ClassId + "\" Depth=\"" + CModel.Depth + "\">");
            }
            SB2.Append("<td align=\"left\"><span class=\"" + (CModel.Type.Equals("0") ? "folder" : "file") + "\">");
            // isChecked (lower case) decides whether an input may appear, and IsChecked chooses
            // checkbox over radio. An input is added only for internal leaves whose model equals
            // ModelID, or for any internal leaf when ModelID is "0".
            if (isChecked)
            {
                if (CModel.Type.Equals("0"))
                {
                    if (CModel.ChildNum.Equals("0"))
                    {
                        if (CModel.ModelId.Equals(ModelID) || ModelID.Equals("0"))
                        {
                            // The input is pre-checked when ClassID, a comma list, contains this
                            // id. The surrounding commas stop "1" from matching "12".
                            SB2.Append("<input type=\"" + (IsChecked ? "checkbox" : "radio") + "\" id=\"AddClassId_" + CModel.ClassId + "\" Name=\"AddClassId\" " + (("," + ClassID + ",").Contains("," + CModel.ClassId + ",") ? "Checked" : "") + " value=" + CModel.ClassId + " >");
                        }
                    }
                }
            }
            SB2.Append("<label for=\"AddClassId_" + CModel.ClassId + "\">" + CModel.ClassName + "</label></span></td>");
            SB2.Append("</tr>");
            return SB2.ToString();
        }
        /// <summary>
        /// 读取任意栏目父ID
        /// </summary>
        /// <param name="OrderID">排序ID</param>
        /// <returns>树状父ID</returns>
        public string GetParentId(string OrderID)
        {
            // Looks up the category holding the given OrderId and returns its node selector. When
            // none is found, " tbody" is returned as the anchor.
            string ParentID = "";
            Web.Model.Admin.Category CategoryModel = CategoryBLL.Read_OnOrderID(OrderID);
            if (CategoryModel != null)
                ParentID = "#node-" + CategoryModel.Depth + "-" + CategoryModel.ClassId;
            else
                ParentID = " tbody";
            return ParentID;
        }

       
        #endregion

        #region 生成栏目
        //栏目生成
        public void CreateClass(CmsHtml.Html html, string classid, string ResponseFileName)
        {
            // Generates static pages for the categories whose ids appear in classid, a comma list.
            // Progress goes to the response or to ResponseFileName.
            Web.BLL.Admin.Category bll = new Web.BLL.Admin.Category();
            //排除封面栏目和外部栏目不生成
            List<Web.Model.Admin.Category> List = bll.Category_List(Web.UI.Admin.System.SiteInfo.CacheTime);
            List = List.FindAll(delegate(Web.Model.Admin.Category c)
            {
                // Keeps listed categories that have an index template and URL, or a list template
                // and URL. Commas on both sides make each id match whole.
                return (("," + classid + ",").Contains("," + c.ClassId + ",")) && ((c.Index_Tem != "" && c.ClassUrl != "") || (c.List_Tem != "" && c.ListUrl != ""));
            });
            if (List.Count > 0)
            {
                int NumId = 0;
                int Count = List.Count;
                string GrandFatherIndex = "", WebPath = "", DomainName = "";
                foreach (Web.Model.Admin.Category c in List)
                {
                    // Each category runs in its own try, so one failure is logged and the rest
                    // continue. The finally block still reports progress.
                    try
                    {
                        //获取当前域名
                        GrandFatherIndex = c.DoMainId;
                        //如果当前栏目是使用父栏目域名，获取父栏目绑定的域名
                        if (!Base.Fun.fun.pnumeric(GrandFatherIndex) && Base.Fun.fun.pnumeric(c.ParentId))
                        {
                            string ParentDoMain = DoMain(c.ParentId);
                            if (Base.Fun.fun.pnumeric(ParentDoMain))
                            {
                                GrandFatherIndex = ParentDoMain;
                            }
                        }
                        WebPath = "";
                        DomainName = "";
                        Web.UI.Admin.NoTable.Domain.GetDomain(GrandFatherIndex, ref WebPath, ref DomainName);
                        //判定技术不开启两级域名对应
                        if (WebPath.Length > 0)
                        {
                            // IsTwoWebpath is set per category from whether its domain has a web
                            // path.
                            html.IsTwoWebpath = true;
                        }
                        else
                        {
                            html.IsTwoWebpath = false;
                        }
                        //创建栏目
                        string IndexFileName = c.ClassUrl;
                        // RegExpValue with "List" extracts the template id, which must be numeric
                        // for the page to be generated.
                        string IndexId = Base.Fun.Regxp.RegExpValue(c.Index_Tem, "List");
                        //Id合法
                        string SiteUrl = "";
                        if (IndexFileName.Length > 0 && Base.Fun.fun.pnumeric(IndexId))
                        {
                            // DelDomainName strips the domain from the URL and returns the site
                            // folder in SiteUrl. A URL that is still absolute afterwards is
                            // skipped.
                            IndexFileName = Web.UI.Admin.NoTable.Domain.DelDomainName(IndexFileName, WebPath, DomainName, ref SiteUrl);
                            //修正绝对地址
                            if (!IndexFileName.Contains("://") && !IndexFileName.StartsWith("//"))
                            {
                                if (!IndexFileName.StartsWith("/"))
                                {
                                    IndexFileName = "/" + IndexFileName;
                                }
                                //静态化文件名
                                IndexFileName = Arti.UrlFileName(IndexFileName);
                                //使用生成栏目HTML
                                try
                                {
                                    // The page is rendered with the class id as its query string
                                    // and the template id. CreateConSole then receives the render
                                    // depth, the domain id and the list of created files.
                                    html.SetQuerystring = "?Classid=" + c.ClassId;
                                    html.TemId = IndexId;
                                    html.FilePath = SiteUrl;
                                    html.FileName = IndexFileName;
                                    html.CreateHtml();
                                    Web.UI.Admin.WebIIS.DoMain.CreateConSole(html.YQTemDepth, GrandFatherIndex, html.CreateFileList);


                                    // Each sub-page of the template is rendered with a file name
                                    // from TemUrl on the index file name, reusing the query string
                                    // set above.
                                    List<Web.Model.Admin.Tem.List> TList = Tem.List.TemList(IndexId);
                                    if (TList.Count > 0)
                                    {
                                        foreach (var t in TList)
                                        {
                                            html.TemId = t.Id;
                                            html.FilePath = SiteUrl;
                                            html.FileName = Web.UI.Admin.Tem.List.TemUrl(IndexFileName, t.FileName);
                                            html.CreateHtml();
                                            Web.UI.Admin.WebIIS.DoMain.CreateConSole(html.YQTemDepth, GrandFatherIndex, html.CreateFileList);
                                        }
                                    }
                                }
                                catch (Exception e)
                                {
                                    // Errors are logged only in interactive mode, when
                                    // ResponseFileName is empty.
                                    if (ResponseFileName.Length == 0)
                                    {
                                        Base.Error.Error.WriteError(e);
                                    }
                                }
                            }
                        }

                        //创建列表页

                        SiteUrl = "";//重复程序复原

                        // SiteUrl was reset first so the index page's folder cannot carry over.
                        // The list page then follows the same steps with ListUrl and List_Tem.
                        IndexFileName = c.ListUrl;
                        IndexId = Base.Fun.Regxp.RegExpValue(c.List_Tem, "List");
                        //Id合法
                        if (IndexFileName.Length > 0 && Base.Fun.fun.pnumeric(IndexId))
                        {
                            IndexFileName = Web.UI.Admin.NoTable.Domain.DelDomainName(IndexFileName, WebPath, DomainName, ref SiteUrl);
                            //修正绝对地址
                            if (!IndexFileName.Contains("://") && !IndexFileName.StartsWith("//"))
                            {
                                if (!IndexFileName.StartsWith("/"))
                                {
                                    IndexFileName = "/" + IndexFileName;
                                }
                                //静态化文件名
                                IndexFileName = Arti.UrlFileName(IndexFileName);
                                //使用生成栏目HTML
                                try
                                {
                                    html.SetQuerystring = "?Classid=" + c.ClassId;
                                    html.TemId = IndexId;
                                    html.FilePath = SiteUrl;
                                    html.FileName = IndexFileName;
                                    html.CreateHtml();
                                    Web.UI.Admin.WebIIS.DoMain.CreateConSole(html.YQTemDepth, GrandFatherIndex, html.CreateFileList);
                                    List<Web.Model.Admin.Tem.List> TList = Tem.List.TemList(IndexId);
                                    if (TList.Count > 0)
                                    {
                                        foreach (var t in TList)
                                        {
                                            html.TemId = t.Id;
                                            html.FilePath = SiteUrl;
                                            html.FileName = Web.UI.Admin.Tem.List.TemUrl(IndexFileName, t.FileName);
                                            html.CreateHtml();
                                            Web.UI.Admin.WebIIS.DoMain.CreateConSole(html.YQTemDepth, GrandFatherIndex, html.CreateFileList);
                                        }
                                    }
                                }
                                catch (Exception e)
                                {
                                    if (ResponseFileName.Length == 0)
                                    {
                                        Base.Error.Error.WriteError(e);
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        if (ResponseFileName.Length == 0)
                        {
                            Base.Error.Error.WriteError(e);
                        }
                    }
                    finally
                    {
                        if (ResponseFileName.Length == 0)
                        {
                            // Interactive runs call parent.CreateHtmlTree with the 1-based
                            // position and the total, then flush. Background runs append a
                            // progress line to ResponseFileName for every category except the
                            // last.
                            HttpContext.Current.Response.Write("<script type=\"text/javascript\">parent.CreateHtmlTree(" + (NumId + 1).ToString() + "," + Count.ToString() + ");</script>");
                            HttpContext.Current.Response.Flush();
                        }
                        else
                        {
                            if (NumId + 1 < Count)
                            {
                                Base.IO.File.addFileCon("进度：当前：" + (NumId + 1).ToString() + "，总：" + Count.ToString(), ResponseFileName);
                            }
                        }
                    }
                    NumId++;
                }
            }
        }

        /// <summary>
        /// Generates content pages for the listed categories that have a numeric ModelId and a
        /// content template. Each one is handed to Arti.CreateContent with its 1-based position and
        /// the total.
        /// </summary>
        public void ModelClass(CmsHtml.Html html, string classid, string ResponseFileName, string Type, string[] Str)
        {
            Web.BLL.Admin.Category bll = new Web.BLL.Admin.Category();
            //排除封面栏目和外部栏目不生成
            List<Web.Model.Admin.Category> List = bll.Category_List(Web.UI.Admin.System.SiteInfo.CacheTime);
            List = List.FindAll(delegate(Web.Model.Admin.Category c)
            {
                return (("," + classid + ",").Contains("," + c.ClassId + ",")) && Base.Fun.fun.pnumeric(c.ModelId) && c.Content_Tem != "";
            });
            int NumId = 0;
            int Count = List.Count;
            string GrandFatherIndex = "", WebPath = "", DomainName = "";
            foreach (Web.Model.Admin.Category c in List)
            {
                //获取当前域名
                GrandFatherIndex = DoMain(c.ClassId);
                //如果当前栏目是使用父栏目域名，获取父栏目绑定的域名
                Web.UI.Admin.NoTable.Domain.GetDomain(GrandFatherIndex, ref WebPath, ref DomainName);

                // GrandFatherIndex came from DoMain starting at the category itself, so its own
                // domain wins over an ancestor's. GetDomain filled WebPath and DomainName for it.
                Arti.CreateContent(html, ResponseFileName, c.ClassId, GrandFatherIndex, WebPath, DomainName, c.ModelId, Type, Str, "0", NumId + 1, Count);
                NumId++;
            }
        }

        /// <summary>
        /// 读取栏目BannerClassID
        /// </summary>
        /// <param name="classID"></param>
        /// <returns></returns>
        public static string GetClassBanner(string classID)
        {
            // Builds a breadcrumb "ancestor >> ... >> name" from the cached list; an unknown id
            // gives "".
            Web.BLL.Admin.Category bll = new BLL.Admin.Category();
            List<Web.Model.Admin.Category> List = bll.Category_List(Web.UI.Admin.System.SiteInfo.CacheTime);
            Web.Model.Admin.Category c = List.Find(delegate(Web.Model.Admin.Category m) { return m.ClassId == classID; });
            string ReturnNav = "";
            if (c != null)
            {
                ReturnNav = c.ClassName;
                //读取所有父栏目
                List = List.FindAll(delegate(Web.Model.Admin.Category d) { return (c.ParentPath + ",").Contains("," + d.ClassId + ","); });
                for (int ie = List.Count - 1; ie >= 0; ie--)
                {
                    ReturnNav = List[ie].ClassName + " >> " + ReturnNav;
                }
            }
            return ReturnNav;
        }
        /// <summary>
        /// 载入菜单
        /// </summary>
        /// <param name="ClassID"></param>
        /// <returns></returns>
        public static string CategoryMenu(string ClassID)
        {
            // Returns the ancestors as comma-joined {ClassID, ClassName, Depth} objects in reverse
            // list order, with names HTML-encoded. Nothing is returned unless ParentPath passes
            // pnumericArray.
            StringBuilder NStr = new StringBuilder();
            string ParentPath = GetParentPath(ClassID);
            int cateType = GetCateType(ClassID);
            if (Base.Fun.fun.pnumericArray(ParentPath))
            {
                List<Web.Model.Admin.Category> List = Category_List(cateType);
                List = List.FindAll(delegate(Web.Model.Admin.Category c) { return (ParentPath + ",").Contains("," + c.ClassId + ","); });
                int CN = List.Count;
                if (CN > 0)
                {
                    for (int ie = CN - 1; ie >= 0; ie--)
                    {
                        NStr.Append("{ClassID:" + List[ie].ClassId + ",ClassName:'" + global::System.Web.HttpContext.Current.Server.HtmlEncode(List[ie].ClassName.Trim()) + "',Depth:" + List[ie].Depth + "},");
                    }
                }
            }
            return NStr.ToString().TrimEnd(',');
        }
        /// <summary>
        /// 读取同级栏目
        /// </summary>
        /// <param name="ClassID"></param>
        /// <returns></returns>
        public static string CategorySameGrade(string ClassID)
        {
            // Returns the category between its earlier (BList) and later (SList) siblings as
            // comma-joined objects. Only internal leaves with the same parent are counted as
            // siblings, split by OrderId.
            StringBuilder NStr = new StringBuilder();
            Web.BLL.Admin.Category bll = new BLL.Admin.Category();
            List<Web.Model.Admin.Category> List = bll.Category_List(Web.UI.Admin.System.SiteInfo.CacheTime);
            Web.Model.Admin.Category c = List.Find(delegate(Web.Model.Admin.Category m) { return m.ClassId == ClassID; });
            if (c != null)
            {
                string ParentID = c.ParentId;
                int OrderID = int.Parse(c.OrderId);
                string TClassName = c.ClassName;
                List<Web.Model.Admin.Category> BList = new List<Web.Model.Admin.Category>();
                List<Web.Model.Admin.Category> SList = new List<Web.Model.Admin.Category>();
                if (Manager.Roles.GetRolePer())
                {
                    BList = List.FindAll(
                        delegate(Web.Model.Admin.Category m) { return m.ParentId == ParentID && m.Type == "0" && !Base.Fun.fun.pnumeric(m.ChildNum) && int.Parse(m.OrderId) < OrderID; });
                    // Earlier siblings are sorted nearest first, so the cap below keeps the
                    // closest ones.
                    BList.Sort(delegate(Web.Model.Admin.Category c1, Web.Model.Admin.Category c2)
                    {
                        return int.Parse(c2.OrderId).CompareTo(int.Parse(c1.OrderId));
                    });
                    SList = List.FindAll(
                        delegate(Web.Model.Admin.Category m) { return m.ParentId == ParentID && m.Type == "0" && !Base.Fun.fun.pnumeric(m.ChildNum) && int.Parse(m.OrderId) > OrderID; });
                }
                else
                {
                    Web.Model.Admin.Manager.UserLogin UserModel = Manager.Users.GetUserInfo();
                    if (Base.Fun.fun.pnumeric(UserModel.RoleIDS.Replace(",", "")))
                    {
                        // Non-admins get both lists from role-filtered BLL reads, and only when
                        // RoleIDS is made of digits once its commas are removed.
                        BList =bll.Read_OnParentIDonRoleIDSDesc(ParentID, OrderID.ToString(), UserModel.RoleIDS, c.CateType);
                        SList = bll.Read_OnParentIDonRoleIDSAsc(ParentID, OrderID.ToString(), UserModel.RoleIDS, c.CateType);
                    }
                }
                int BCount = BList.Count;
                //计算包含下一个数
                int AphId = 6;
                // AphId caps each side. With 8 earlier and 3 later, the earlier cap is 10 - 3 = 7,
                // giving 7, and the later cap is 6, giving 3. With 2 earlier and 20 later, the
                // earlier cap stays 6, giving 2, and the later cap is 10 - 2 = 8. Without earlier
                // siblings the later cap is 10.
                if (BCount > 0)
                {
                    //如果SList小于6说明距离没办法平分所以剩余的数目加到BList上部
                    if (SList.Count < 6)
                    {
                        AphId = 10 - SList.Count;
                    }
                    for (int ie = 0; ie < BCount && ie < AphId; ie++)
                    {
                        // Inserting each entry at the front turns the nearest-first order back
                        // into page order.
                        NStr.Insert(0, "{ClassID:" + BList[ie].ClassId + ",ClassName:'"
                            + Base.Fun.fun.NoCon(Base.Fun.fun.FNoSql(BList[ie].ClassName.Trim()))
                            + "'},");
                    }
                    if (BCount > 5)
                    {
                        AphId = 6;
                    }
                    else
                    {
                        AphId = 10 - BCount;
                    }
                }
                else
                {
                    AphId = 10;
                }
                // The category itself sits between the two groups; all names pass through FNoSql
                // and NoCon.
                NStr.Append("{ClassID:" + ClassID + ",ClassName:'"
                            + Base.Fun.fun.NoCon(Base.Fun.fun.FNoSql(TClassName.Trim()))
                            + "'},");

                int SCount = SList.Count;
                for (int ie = 0; ie < SCount && ie < AphId; ie++)
                {
                    NStr.Append("{ClassID:" + SList[ie].ClassId + ",ClassName:'"
                            + Base.Fun.fun.NoCon(Base.Fun.fun.FNoSql(SList[ie].ClassName.Trim()))
                            + "'},");
                }
            }
            return NStr.ToString().TrimEnd(',');
        }
        #endregion

        #region 获取栏目兄弟栏目路径
        /// <summary>
        /// 获取栏目兄弟栏目路径
        /// </summary>
        /// <param name="cateType">栏目站类型</param>
        /// <param name="ClassID">栏目编号</param>
        /// <returns>字符串</returns>
        public static string GetParentPathArray(int cateType,string ClassID)
        {
            // Returns [[ClassId, Depth, InsideOrderId], ...] for the category and its ancestors in
            // list order, or "" when none is found.
            StringBuilder sb = new StringBuilder();
            Web.BLL.Admin.Category bll = new BLL.Admin.Category();
            string ParentPath = GetParentPath(ClassID);
            // When the parent path holds ids, the category is appended, so "0,5" with 8 gives
            // "0,5,8"; otherwise only the id itself is used.
            if (Base.Fun.fun.pnumeric(ParentPath.Replace(",", "")))
            {
                ParentPath = ParentPath + "," + ClassID;
            }
            else
            {
                ParentPath = ClassID;
            }
            //判断是否具有权限不需要
            List<Web.Model.Admin.Category> List = Category_List(cateType);
            // ParentPath is wrapped in commas so each id is compared whole.
            List = List.FindAll(delegate(Web.Model.Admin.Category c) { return ("," + ParentPath + ",").Contains("," + c.ClassId + ",") ; });
            int Count = List.Count;
            if (Count > 0)
            {
                sb.Append("[");
                for (int i = 0; i < Count; i++)
                {
                    sb.Append("[" + List[i].ClassId + "," + List[i].Depth + "," + List[i].InsideOrderId + "]" + (i + 1 != Count ? "," : ""));
                }
                sb.Append("]");
            }
            return sb.ToString();
        }
        #endregion

        #region 属性设置
        /// <summary>
        /// 属性设置
        /// </summary>
        /// <param name="Id">栏目ID</param>
        /// <param name="wordtype">1：屏蔽栏目|2：评论|3：搜索</param>
        /// <returns></returns>
        public static string SetProperty(string Id, string wordtype)
        {
            // Toggles one flag field chosen by wordtype: a stored "1" becomes "0" and anything
            // else becomes "1". On a successful write it returns an icon, logs and clears the
            // cache; otherwise it returns "".
            string ReL = "";
            Web.BLL.Admin.Category bll = new BLL.Admin.Category();
            string FieldValue = bll.Read_FieldValue(Id, wordtype);
            if (FieldValue.Equals("1"))
            {
                FieldValue = "0";
            }
            else
            {
                FieldValue = "1";
            }
            if (bll.Update_FieldValue(Id, wordtype, FieldValue))
            {
                // The icon shows the value just written: "1" gives true.png and "0" gives
                // false.png.
                ReL = "<img src=images/icon/" + (FieldValue == "1" ? "true" : "false") + ".png width=16 height=16/>";
                //添加操作会写入文件档中
                Base.Log.Log.Add(Base.Log.LogType.Attribute, "Category");
                //缓存清理
                Category ca = new Category();
                ca.Dispose(Id);
            }
            return ReL;
        }
        #endregion

        #region 副表栏排序
        /// <summary>
        /// 副表栏排序
        /// </summary>
        /// <param name="OrderID">排序</param>
        /// <param name="ClassID">栏目</param>
        /// <param name="FieldID">字段</param>
        /// <returns></returns>
        public static string SetOrderID(string OrderID, string ClassID, string FieldID)
        {
            // Applies a batch of order values to rows of a model's table and returns the ids it
            // touched.
            StringBuilder NStr = new StringBuilder();
            string ModelID = "";
            if (Base.Fun.fun.pnumeric(FieldID))
            {
                // The model comes from the field id when that is numeric, otherwise from the
                // category.
                ModelID = Web.UI.Admin.Content.Model_Field.GetFieldIDModelID(FieldID);
            }
            else if (Base.Fun.fun.pnumeric(ClassID))
            {
                ModelID = GetModelId(ClassID);
            }
            if (Base.Fun.fun.pnumeric(ModelID))
            {
                // FieldName here receives the model's table name and TableName the order field's
                // name; they go to Update_FieldValue in that order.
                string FieldName = Web.UI.Admin.Content.Model.GetModelTableName(ModelID);
                string TableName = Web.UI.Admin.Content.Model_Field.GetModelName(ModelID, "order", "");
                if (FieldName.Length > 0 && TableName.Length > 0 && !string.IsNullOrEmpty(OrderID))
                {
                    Web.BLL.ModelTable bllModelTable = new Web.BLL.ModelTable();
                    // OrderID holds value,id pairs: "3,101,4,102" gives 101 the value 3 and 102
                    // the value 4, and returns "101,102". The pair loop needs an even number of
                    // items.
                    string[] OrderArr = OrderID.Split(',');
                    for (int i = 0; i < OrderArr.Length; i = i + 2)
                    {
                        NStr.Append(OrderArr[i + 1] + ",");
                        //执行排序
                        bllModelTable.Update_FieldValue(FieldName, TableName, Base.Fun.fun.IsZero(OrderArr[i]), OrderArr[i + 1]);
                    }
                }
            }
            return NStr.ToString().TrimEnd(',');
        }
        #endregion

        #region 生成栏目
        public static string CreateClass(string ClassID)
        {
            // Returns a CreateHtml call for the category and all its ancestors. Path "0,5" with id
            // 8 gives classid '0,5,8'; with an empty path, only the id is used.
            string ReL = "";
            //生成
            ReL = GetParentPath(ClassID);//已生成父栏目
            if (ReL.Length > 0)
            {
                ReL = ReL + "," + ClassID;
            }
            else
            {
                ReL = ClassID;
            }
            ReL = "CreateHtml({action:'class',classid:'" + ReL + "'},1);";
            return ReL;
        }
        #endregion

        #region 子表模板、URL生成
        /// <summary>
        /// 子表模板、URL生成
        /// </summary>
        /// <param name="ClassID">栏目ID</param>
        /// <param name="Content_Tem">子表模板</param>
        /// <param name="Content_Url">子表URL</param>
        public static void ModiyModelChild(string ClassID, string Content_Tem, string Content_Url)
        {
            // Writes the content template and URL only for a numeric ClassID.
            if (Base.Fun.fun.pnumeric(ClassID))
            {
                Web.BLL.Admin.Category bll = new BLL.Admin.Category();
                bll.Update_Content_Tem(Content_Tem, Content_Url, ClassID);
            }
        }
        #endregion

        #region　栏目输出项
        /// <summary>
        /// 栏目输出项1.普通2.推荐信息下拉菜单
        /// </summary>
        /// <param name="ClassID"></param>
        /// <param name="FieldType"></param>
        /// <returns></returns>
        public static string Info_SetupOption(string ClassID, string FieldType)
        {
            // Lists the category and its ancestors from Read_Info_Setup as options whose value
            // packs ClassID, IsAlone and IsExpand separated by '|'.
            StringBuilder NStr = new StringBuilder();
            Web.BLL.Admin.Category bll = new BLL.Admin.Category();
            //获取本身以及parentPath为可选择部分
            string ParentPath = GetParentPath(ClassID) + "," + ClassID;
            // TrimStart removes the leading comma left by an empty parent path: "" plus ",8"
            // becomes "8".
            ParentPath = ParentPath.TrimStart(',');

            List<InfoSetupCategory> c = bll.Read_Info_Setup(ParentPath, FieldType);

            foreach (InfoSetupCategory ca in c)
            {
                NStr.Append("<option value=\"" + ca.ClassID + "|" + ca.IsAlone + "|" + ca.IsExpand + "\"" + (ClassID.Equals(ca.ClassID) ? " selected=\"selected\"" : "") + ">");
                NStr.Append(Base.Fun.fun.RepeatString("│&nbsp;&nbsp;&nbsp;", int.Parse(ca.Depth)));
                // A non-empty IsAlone adds the localized rule marker after the name.
                NStr.Append("└" + ca.ClassName + (ca.IsAlone.Length > 0 ? "&nbsp;&nbsp;[" + Language.Language.getKeyValue("有规则") + "]" : ""));
                NStr.Append("</option>");
            }
            return NStr.ToString();
        }

        /// <summary>
        /// 栏目输出项更改1.普通2.推荐信息下拉菜单
        /// </summary>
        /// <param name="ClassID"></param>
        /// <param name="FieldType"></param>
        /// <returns></returns>
        public static string Info_SetupOptionUpdate(string ClassID, string FieldType)
        {
            StringBuilder NStr = new StringBuilder();
            Web.BLL.Admin.Category bll = new BLL.Admin.Category();
            //获取本身以及parentPath为可选择部分
            string ParentPath = GetParentPath(ClassID) + "," + ClassID;
            ParentPath = ParentPath.TrimStart(',');

            List<InfoSetupCategory> c = bll.Read_Info_Setup(ParentPath, FieldType);

            foreach (InfoSetupCategory ca in c)
            {
                // For editing, only entries with both IsAlone and IsExpand set are enabled. The
                // current category is selected only if it is one of them.
                NStr.Append("<option value=\"" + ca.ClassID + "\"" + (ca.IsAlone.Length > 0 && ca.IsExpand.Length > 0 ? "" : " disabled=\"true\"") + (ClassID.Equals(ca.ClassID) && ca.IsAlone.Length > 0 && ca.IsExpand.Length > 0 ? " selected=\"selected\"" : "") + ">");
                NStr.Append(Base.Fun.fun.RepeatString("│&nbsp;&nbsp;&nbsp;", int.Parse(ca.Depth)));
                NStr.Append("└" + ca.ClassName + (ca.IsAlone.Length > 0 ? "&nbsp;&nbsp;[" + Language.Language.getKeyValue("有规则") + "]" : ""));
                NStr.Append("</option>");
            }
            return NStr.ToString();
        }
        #endregion

        #region 修改类型
        /// <summary>
        /// 修改类型
        /// </summary>
        /// <param name="Type">原类型</param>
        /// <param name="ClassID">栏目编号</param>
        /// <param name="CateType">栏目站类型</param>
        /// <param name="ModelID">栏目模型Id</param>
        /// <returns></returns>
        public string ReadModiyType(string Type, string ClassID, int CateType, string ModelID)
        {
            // Returns "" when the type change may go ahead, otherwise an error message. Checks run
            // only when the old Type is "0": any child category blocks the change. Otherwise, when
            // the model has a table and a catid field, any content row in this category blocks it.
            string ReL = "";
            //转换返回为空
            if (Type == "0")
            {
                if (CategoryBLL.ReadOnParentID_ChildNum(ClassID, CateType) > 0)
                {
                    ReL = Language.Language.getKeyValue("错误：存在下级栏目。");
                }
                else if (Base.Fun.fun.pnumeric(ModelID))
                {
                    //判定栏目下是否存在文章信息
                    string TName = Web.UI.Admin.Content.Model.GetModelTableName(ModelID);
                    if (!string.IsNullOrEmpty(TName))
                    {
                        string ModelField = Web.UI.Admin.Content.Model_Field.GetModelName(ModelID, "catid", "");
                        if (!string.IsNullOrEmpty(ModelField))
                        {
                            Web.BLL.ModelTable bllMoTBLL = new BLL.ModelTable();
                            // Counts rows in the model table whose catid field equals ClassID.
                            if (bllMoTBLL.Read_FieldWhereCount("ID", TName, "[" + ModelField + "]=" + ClassID) > 0)
                            {
                                ReL = Language.Language.getKeyValue("错误：栏目下存在内容。");
                            }
                        }
                    }
                }
            }
            return ReL;
        }
        /// <summary>
        /// 设置修改栏目类型
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="ClassID"></param>
        /// <param name="NewType"></param>
        /// <returns></returns>
        public bool SetModiyType(string Type, string ClassID, string NewType, string NewModelID)
        {
            // Applies the new type with the BLL update matching NewType ("1", "2", or the
            // internal-type update for anything else) and always returns true.
            bool Right = true;
            //如果是封面或是外部栏目将模型ID置为空值
            if (NewType.Equals("1"))
            {
                CategoryBLL.Update_ModiTypeType1(NewType, NewModelID, ClassID);
            }
            else if (NewType.Equals("2"))
            {
                CategoryBLL.Update_ModiTypeType2(NewType, NewModelID, ClassID);
            }
            else
            {
                CategoryBLL.Update_ModiTypeType0(NewType, NewModelID, ClassID);
            }
            //清理内部栏目栏目自定义路径模式
            if (Type.Equals("0"))
            {
                // When the old type was internal, the category's custom article path rules are
                // removed.
                Web.UI.Admin.Content.Model_View.ClassDel("0", "0", ClassID);
            }
            //清除缓存
            Dispose(ClassID);
            return Right;
        }
        #endregion

        #region 栏目图片上传集合
        /// <summary>
        /// 栏目图片上传集合
        /// </summary>
        /// <param name="inputName">输入框名称</param>
        /// <param name="inputId">输入框ID</param>
        /// <param name="inputValue">输入框值</param>
        /// <param name="viewName">预览名称</param>
        /// <returns></returns>
        public static string inputPicUp(string inputName, string inputId, string inputValue, string viewName)
        {
            // Returns the picture input for a form field: the upload widget when isH5 is on,
            // otherwise a text box with upload and choose buttons.
            string htmlReStr = "";
            if (Web.UI.Admin.System.SiteInfo.isH5())
            {
                Web.Model.Admin.System.SiteInfo site = new Web.UI.Admin.System.SiteInfo().GetInfo();
                // The widget gets the site's upload size and extension limits, plus a preview
                // container whose id is the input id followed by "_view".
                htmlReStr = string.Format(@"<div id=""{0}""></div>", inputId + "_view") +
                VelbeVio.Window.UpFile.upFileView(inputId + "_view", inputName, inputId, inputValue
                    , site.UpFileSize, site.UpFileExt, "", true, "","0","0",false,true, viewName, "pic");
            }

            else
            {
                // Placeholders: {0} is the value, {1} the input id and {2} the input name.
                // Double-clicking the box calls CutPicFun with its current value.
                htmlReStr = string.Format(@"<div style=""float:left;padding:1px 5px 0px 0px;""><input type=""text"" class=""jTip"" value=""{0}"" size=""50"" title=""" + Language.Language.getKeyValue("双击修剪图片[本地]") + @""" ondblclick=""CutPicFun('{1}', this.value);"" name=""{2}"" id=""{1}"" maxlength=""200"" /></div>
        <div style=""float:left;""><input type=""button"" value=""" + Language.Language.getKeyValue("上传图片") + @""" onclick=""UploadFile('{1}','PIC');"" icon=""icon-picture_add"" /></div>
        <div style=""float:left;padding-left:3px;""><input type=""button"" value=""" + Language.Language.getKeyValue("选择图片") + @""" onclick=""DirImgWin($id('{1}'),0);"" icon=""icon-pictures"" /></div>", inputValue, inputId, inputName);
            }
            return htmlReStr;
        }
        #endregion

        #region　静态解析-当前栏目操作
        /// <summary>
        /// 静态解析-当前栏目操作
        /// </summary>
        /// <param name="strHtml"></param>
        /// <param name="NoTreeList"></param>
        /// <param name="IsAdd"></param>
        /// <param name="IsModi"></param>
        /// <param name="IsLayout"></param>
        /// <param name="IsDel"></param>
        /// <param name="IsOperate"></param>
        /// <param name="IsOrder"></param>
        /// <returns></returns>
        public static string CategoryList(string strHtml, string NoTreeList
            , bool IsAdd, bool IsModi, bool IsLayout, bool IsDel, bool IsOperate, bool IsOrder
            , bool ArtiIsView, bool ArtiIsAdd, bool ArtiIsDel
            , string WebPathUrl
            , int cateType
            )
        {
            // Looks up the site type to get its IsArti flag, then delegates to the full form.
            Web.Model.Admin.Category_Type cateTypeModel = CategoryType.getCateType(cateType.ToString(), 0);
            return CategoryList(strHtml, NoTreeList, IsAdd, IsModi, IsLayout, IsDel, IsOperate, IsOrder, ArtiIsView
                , ArtiIsAdd, ArtiIsDel, WebPathUrl, cateType, cateTypeModel.IsArti);
        }
        /// <summary>
        /// 静态解析-当前栏目操作
        /// </summary>
        /// <param name="strHtml">栏目列表</param>
        /// <param name="NoTreeList">限定树状值1</param>
        /// <param name="IsAdd">添加权限</param>
        /// <param name="IsModi">修改权限</param>
        /// <param name="IsLayout">布局权限</param>
        /// <param name="IsDel">删除权限</param>
        /// <param name="IsOperate">操作权限</param>
        /// <param name="IsOrder">排序权限</param>
        /// <param name="cateType">栏目站类型</param>
        /// <returns></returns>

        public static string CategoryList(string strHtml, string NoTreeList
            , bool IsAdd, bool IsModi, bool IsLayout, bool IsDel, bool IsOperate, bool IsOrder
            , bool ArtiIsView, bool ArtiIsAdd, bool ArtiIsDel
            , string WebPathUrl
            , int cateType, int isArti
            )
        {
            // An empty WebPathUrl defaults to the content view page. It is prefixed with the
            // site's WebUrl when the admin directory is "/", and is root-relative otherwise.
            if (string.IsNullOrEmpty(WebPathUrl))
            {
                Web.Model.Admin.System.SiteInfo siteModel = new Web.UI.Admin.System.SiteInfo().GetInfo();
                if (Base.Fun.Management.GetDirectory().Equals("/"))
                {
                    WebPathUrl = siteModel.WebUrl + "TemResolve/ViewContent.aspx?action=cate";
                }
                else
                {
                    WebPathUrl = "/TemResolve/ViewContent.aspx?action=cate";
                }
            }
            StringBuilder sb = new StringBuilder();
            // Emits CategoryList(rows, "NoTreeList", flags as 1 or 0, 'WebPathUrl', cateType,
            // isArti). An empty strHtml becomes null, and a null NoTreeList becomes "" inside its
            // quotes.
            sb.Append("CategoryList(");
            sb.Append(string.IsNullOrEmpty(strHtml)?"null" : strHtml);
            //是否限定树状排序类
            sb.Append(",");
            sb.Append("\"" + NoTreeList + "\"");
            //添加栏目权限
            sb.Append(",");
            sb.Append(IsAdd ? "1" : "0");
            //修改权限
            sb.Append(",");
            sb.Append(IsModi ? "1" : "0");
            //布局按钮权限
            sb.Append(",");
            sb.Append(IsLayout ? "1" : "0");
            //删除权限
            sb.Append(",");
            sb.Append(IsDel ? "1" : "0");
            //操作权限
            sb.Append(",");
            sb.Append(IsOperate ? "1" : "0");
            //栏目顺序修改权限
            sb.Append(",");
            sb.Append(IsOrder ? "1" : "0");
            //管理员可以查看文章列表
            sb.Append(",");
            sb.Append(ArtiIsView ? "1" : "0");
            //文章添加权限
            sb.Append(",");
            sb.Append(ArtiIsAdd ? "1" : "0");
            //文章删除权限
            sb.Append(",");
            sb.Append(ArtiIsDel ? "1" : "0");
            //页面绝对路径
            sb.Append(",");
            sb.Append("'" + WebPathUrl + "'");
            //栏目类型
            sb.Append(",");
            sb.Append(cateType);
            //内容类型
            sb.Append(",");
            sb.Append(isArti);
            sb.Append(")");
            return sb.ToString();
        }
        #endregion
    }
}
