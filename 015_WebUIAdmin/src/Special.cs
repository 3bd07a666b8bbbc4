/*
 * Manages a tree of special columns (专题). It covers reading their settings, adding, editing,
 * copying, moving, merging and deleting nodes, changing the domain they are bound to, and writing
 * their static HTML pages. Each node keeps ParentId, a comma-separated ParentPath of ancestor ids
 * that starts with "0", and a string Depth. Add derives both from the parent, Move rewrites them
 * for a whole subtree, and Del and ModelSpecial pick a subtree by finding the id inside
 * ParentPath. Instance methods share one business-layer object in SpecialBLL and clear the per-id
 * cache keys through the private Dispose after writing, while static helpers create a fresh
 * business object per call and read with SiteInfo.CacheTime. Index and list URLs are registered
 * with Repeat_Url after every add, edit, copy or domain change, which lets Isexist detect URL
 * clashes later.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using Base.Cache;
using Base.Error;
using Base.Fun;
using Base.Log;
using Web.Model.Admin;
using Web.UI.Admin.Content;
using Web.UI.Admin.Manager;
using Web.UI.Admin.NoTable;
using Web.UI.Admin.System;
using Web.UI.Admin.WebIIS;

namespace Web.UI.Admin
{
    /// <summary>
    /// Instance members work through the shared SpecialBLL field and keep the cache in step through
    /// Dispose. Static members need no instance and can be called from pages and other helpers,
    /// such as DoMain from ChildAdd and Del, or GetParentPath from Move.
    /// </summary>
    public class Special
    {
        /// <summary>
        /// Business-layer object reused by every instance method (Add, Modiy, Del, Move, Merge and
        /// the list views). It is created together with the instance, so each new Special gets its
        /// own, unlike the static helpers that build one per call.
        /// </summary>
        private Web.BLL.Admin.Special SpecialBLL = new Web.BLL.Admin.Special();

        #region 删除Cache
        /// <summary>
        /// 删除Cache
        /// </summary>
        /// <param name="specialid">专题ID</param>
        private void Dispose(string specialid)
        {
            // This Dispose is an ordinary private method that takes an id; it does not release the
            // class. It removes the nine per-id cache entries named prefix plus id (for id 12,
            // "Spe_Depth_12"), so cached reads for that id must go back to the database. Add,
            // Modiy and Del call it after writing.
            Cache cache = new Cache();
            cache.clear("Spe_Content_Url_" + specialid);
            cache.clear("Spe_Content_Tem_" + specialid);
            cache.clear("Spe_ModleID_" + specialid);
            cache.clear("Spe_ParentPath_" + specialid);
            cache.clear("Spe_Special_Model_" + specialid);
            cache.clear("Spe_SpecialName_" + specialid);
            cache.clear("Spe_Depth_" + specialid);
            cache.clear("Spe_WorkFlowID_" + specialid);
            cache.clear("Spe_IsPrivileges_" + specialid);
            // The Cache helper is created for this one call and released here once every key is
            // cleared.
            cache.Dispose();
        }
        #endregion

        #region 专题-静态方法
        /// <summary>
        /// Reads the stored file-name rule for the special and expands it with FormatFileName.
        /// Because date tokens use DateTime.Now and Random(...) draws a new value, two calls can
        /// return different names for the same id.
        /// </summary>
        public static string GetSpecialFormatFileName(string SpecialId)
        {
            // Starts empty and is overwritten straight away. The result is exactly what
            // FormatFileName returns for the stored rule.
            string FileName = "";
            FileName = GetSpecialFileName(SpecialId);
            FileName = FormatFileName(FileName);//格式化文件名规则
            return FileName;
        }
        /// <summary>
        /// 读取专题栏目的文件名生成规则(文件名称、Url)
        /// </summary>
        /// <param name="SpecialId">专题栏目ID</param>
        /// <returns></returns>
        public static string GetSpecialFileName(string SpecialId)
        {
            // Reads through a new business object with SiteInfo.CacheTime, so the value may come
            // from cache. Instance writes clear the per-id keys through Dispose.
            Web.BLL.Admin.Special bll = new Web.BLL.Admin.Special();
            return bll.Read_Content_Url(SpecialId, SiteInfo.CacheTime);
        }

        /// <summary>
        /// 读取专题栏目的父栏目path
        /// </summary>
        /// <param name="SpecialId">专题栏目ID</param>
        /// <returns></returns>
        public static string GetParentPath(string SpecialId)
        {
            // The result is a comma list of ancestor ids. A node directly under the root holds
            // "0", and a node under 9, which is itself under 5, holds "0,5,9". Add builds it this
            // way, Move rewrites it, and GetParentid, CreateClass, SpecialMenu and
            // Info_SetupOption split or extend it.
            Web.BLL.Admin.Special bll = new Web.BLL.Admin.Special();
            return bll.Read_ParentPath(SpecialId, SiteInfo.CacheTime);
        }
        /// <summary>
        /// //读取专题栏目的使用模型ID
        /// </summary>
        /// <param name="SpecialId">专题栏目ID</param>
        /// <returns></returns>
        public static string GetModelId(string SpecialId)
        {

            Web.BLL.Admin.Special bll = new Web.BLL.Admin.Special();
            // Returns the model id as text. SetOrderID uses it when no field id is given, to find
            // the model table whose order field it updates.
            return bll.Read_ModelID(SpecialId, SiteInfo.CacheTime);
        }
        /// <summary>
        /// 读取专题栏目的名称
        /// </summary>
        /// <param name="SpecialId">专题栏目ID</param>
        /// <returns></returns>由数据库中读出的栏目名称

        public static string GetSpecialName(string SpecialId)
        {
            // Returns the stored display name. It is read with SiteInfo.CacheTime like the other
            // static getters, so after a rename the cached value holds until Dispose clears it.
            Web.BLL.Admin.Special bll = new Web.BLL.Admin.Special();
            return bll.Read_SpecialName(SpecialId, SiteInfo.CacheTime);
        }

        /// <summary>
        /// 读取专题栏目的深度
        /// </summary>
        /// <param name="SpecialId">专题栏目ID</param>
        /// <returns></returns>

        public static string GetDepth(string SpecialId)
        {
            // Depth is kept as a string: a root node has "0" and each level below adds one, as Add
            // computes. Move passes this value to int.Parse, so the target it reads must exist and
            // hold a numeric depth.
            Web.BLL.Admin.Special bll = new Web.BLL.Admin.Special();
            return bll.Read_Depth(SpecialId, SiteInfo.CacheTime);
        }

        /// <summary>
        /// 读取专题栏目的绑定的工作流程
        /// </summary>
        /// <param name="SpecialId">专题栏目ID</param>
        /// <returns></returns>
        public static string GetWorkFlowID(string SpecialId)
        {
            // Returns the workflow id bound to the special, read from cache or the database in the
            // same way as the other getters.
            Web.BLL.Admin.Special bll = new Web.BLL.Admin.Special();
            return bll.Read_WorkFlowID(SpecialId, SiteInfo.CacheTime);
        }

        /// <summary>
        /// 读取专题栏目的是否采用权限
        /// </summary>
        /// <param name="SpecialId">专题栏目ID</param>
        /// <returns></returns>
        public static string GetIsPrivileges(string SpecialId)
        {
            // Returns the stored privileges flag as text; callers compare it as a string rather
            // than a bool.
            Web.BLL.Admin.Special bll = new Web.BLL.Admin.Special();
            return bll.Read_IsPrivileges(SpecialId, SiteInfo.CacheTime);
        }

        /// <summary>
        /// 栏目模板读取
        /// </summary>
        /// <param name="SpecialId">专题栏目ID</param>
        /// <param name="Type">专题栏目读取模板类型</param>
        /// <returns></returns>
        public static string GetSpecialContent_Tem(string SpecialId, string Type)
        {
            // The stored template field is read whole, and Regxp.RegExpValue takes out the part
            // named by Type. ModiyDoMain, Isexist and CreateSpecial pass "List" on their own
            // template fields in the same way.
            Web.BLL.Admin.Special bll = new Web.BLL.Admin.Special();
            string content_Tem = bll.Read_Content_Tem(SpecialId, SiteInfo.CacheTime);
            // Only a non-empty stored value is passed to RegExpValue; an empty one is returned
            // unchanged as "".
            if (content_Tem.Length > 0)
            {
                content_Tem = Regxp.RegExpValue(content_Tem, Type);
            }
            return content_Tem;
        }

        /// <summary>
        /// 批量更新专题栏目排序
        /// </summary>
        /// <param name="OrderID">传入分割的字符串</param>
        public static void SetOrder(string OrderID)
        {
            // OrderID is a flat comma list of pairs. Item i is passed through fun.IsZero as the
            // first argument to bll.SetOrder, and item i+1 is passed as the second. For example,
            // "3,12,1,15" calls SetOrder with (3,"12") and (1,"15"). The list must hold an even
            // number of items, because the loop reads sValued[i + 1] at each step.
            string[] sValued = OrderID.Split(',');//分割提交的信息
            Web.BLL.Admin.Special bll = new Web.BLL.Admin.Special();
            for (int i = 0; i < sValued.Length; i = i + 2)
            {
                bll.SetOrder(fun.IsZero(sValued[i]), sValued[i + 1]);//更新排序
            }
        }
        //格式文件名
        /// <summary>
        /// 专题文件名规则格式化
        /// </summary>
        /// <param name="FileName">文件名称</param>
        /// <returns></returns>
        public static string FormatFileName(string FileName)
        {
            // Date tokens are expanded first, using the current time. After that, the text is
            // scanned for a single Random(...) token.
            FileName = fun.Get_Date(DateTime.Now, FileName);// 格式化日期

            if (FileName.Contains("Random("))//处理随机数
            {
                // Splitting on "Random(" leaves the text after the first occurrence in element 1,
                // and the argument is everything up to the next ")". For example,
                // "sp/Random(6,[1]).html" gives Random_Num "6,[1]". A rule with "Random(" but no
                // later ")" makes IndexOf return -1, and Substring then throws.
                string[] Url_Random = global::System.Text.RegularExpressions.Regex.Split(FileName, "Random\\(");
                //提取url规则中[随机数的参数]
                string Random_Num = Url_Random[1].Substring(0, Url_Random[1].IndexOf(")"));
                if (Random_Num.Length > 0)
                {
                    //提取url规则中[随机数的参数]
                    string[] Num_Str = Random_Num.Split(',');
                    // The first argument is parsed with int.Parse as the length given to
                    // fun.GetGuidRandom. The optional second argument has its square brackets
                    // removed and goes through fun.IsZero, so "6,[1]" calls GetGuidRandom(6,
                    // IsZero("1")) and "6" calls it with IsZero(""). Replace swaps every identical
                    // copy of the token for the same value.
                    FileName = FileName.Replace("Random(" + Random_Num.ToString() + ")", fun.GetGuidRandom(int.Parse(Num_Str[0]), fun.IsZero(Num_Str.Length == 2 ? Num_Str[1].Replace("]", "").Replace("[", "") : "")));//格式化栏目名称
                }
                else
                {
                    // An empty Random() is simply deleted, so "sp_Random().html" becomes
                    // "sp_.html".
                    FileName = FileName.Replace("Random(" + Random_Num.ToString() + ")", "");
                }
            }
            return FileName;
        }
        
        /// <summary>
        ///   修改绑定域名
        /// </summary>
        /// <param name="TjSql"></param>
        /// <param name="OldDoMainID"></param>
        /// <param name="OldWebDomain"></param>
        /// <param name="OldPath"></param>
        /// <param name="NewDoMainID"></param>
        /// <param name="NewWebDomain"></param>
        /// <param name="NewPath"></param>
        public static void ModiyDoMain(string TjSql, string OldDoMainID, string OldWebDomain, string OldPath, string NewDoMainID, string NewWebDomain, string NewPath)
        {
            //修改静态文件物理目录
            NoTable.DelFile.CategoryModiyDoMainDelDir(OldPath, NewPath, OldDoMainID);
            // Starts the domain walk for the specials matched by the TjSql filter. For content
            // specials it rewrites article URLs in the model's special table. It then re-registers
            // the index and list URLs, recurses into children with the filter ParentID=id, and
            // finally rewrites the specials' own URLs for the same filter. Static directories were
            // moved just before this by DelFile, based on the old and new physical paths.
            Web.BLL.Admin.Special specialBLL = new Web.BLL.Admin.Special();
            BLL.ModelTable modelTableBLL = new BLL.ModelTable();
            // TjSql is a raw filter for ReadAllBasicList. Callers pass " ParentID=id" or "
            // DoMainId=id", and the recursion below builds " ParentID=" + child id.
            List<Web.Model.Admin.Special> specialList = specialBLL.ReadAllBasicList(TjSql);
            if (specialList.Count > 0)
            {
                foreach (Web.Model.Admin.Special specialModel in specialList)
                {
                    // Article URLs are rewritten only when this combined test on Depth, ModelId
                    // and Type "0" holds. Specials that fail it still have their index and list
                    // URLs re-registered below.
                    if (!fun.pnumeric(specialModel.Depth) && fun.pnumeric(specialModel.ModelId) && specialModel.Type.Equals("0"))//内容栏目
                    {
                        //找到模型ID对应的模型主表名称
                        string modelTableName = Content.Model.GetModelTableName(specialModel.ModelId);
                        if (modelTableName.Length > 0)
                        {
                            // Articles of specials are stored in the model's main table name plus
                            // "_Special", the same suffix SetOrderID uses. An empty table name
                            // skips the rewrite.
                            modelTableName += "_Special";
                            string Template = Model_Field.GetModelName(specialModel.ModelId, "template", "");//文章页模板
                            string Content_Url = Model_Field.GetModelName(specialModel.ModelId, "url", "");
                            // The model must define both an article template and a URL rule.
                            // Otherwise there is no URL pattern to rewrite.
                            if (Template.Length > 0 && Content_Url.Length > 0)
                            {
                                //有二级域名，无原二级域名
                                if (NewWebDomain.Length > 0)
                                {
                                    //有二级域名，有原二级域名
                                    if (OldWebDomain.Length > 0)
                                    {
                                        // There are three cases. With a new and an old web domain,
                                        // Update_Url gets both; with only a new one, Update_Url
                                        // gets just the new one; with only an old one,
                                        // Update_UrlReplace gets the old one. When both are empty,
                                        // the article URLs are left alone.
                                        modelTableBLL.Update_Url(modelTableName, "SpecialID", specialModel.SpecialId, Content_Url, NewWebDomain, OldWebDomain);
                                    }
                                    else
                                    {
                                        modelTableBLL.Update_Url(modelTableName, "SpecialID", specialModel.SpecialId, Content_Url, NewWebDomain);
                                    }
                                }
                                else
                                {
                                    //无二级域名，有原二级域名
                                    if (OldWebDomain.Length > 0)
                                    {
                                        modelTableBLL.Update_UrlReplace(modelTableName, "SpecialID", specialModel.SpecialId, Content_Url, OldWebDomain);
                                    }
                                }
                            }
                        }
                    }
                    //专题首页
                    if (!string.IsNullOrEmpty(specialModel.SpecialUrl) && fun.pnumeric(Regxp.RegExpValue(specialModel.Index_Tem, "List")))
                    {
                        // Only a page that has a URL and a numeric List id in its template is
                        // re-registered, as the page URL plus its pagination URLs. This keeps
                        // Repeat_Url matched to the new domain for later Isexist checks. Here
                        // SetTemList gets the special id in the parent slot and NewWebDomain as
                        // its last argument.
                        Repeat_Url.Update(RepeatUrlType.Type.Category_Special_IndexUrl, specialModel.SpecialId, specialModel.SpecialUrl);//首页
                        Repeat_Url.SetTemList(specialModel.Index_Tem, RepeatUrlType.Type.Category_Special_IndexTem, specialModel.SpecialId, specialModel.SpecialId, specialModel.SpecialUrl, NewWebDomain);//专题分页
                    }
                    //专题列表
                    if (!string.IsNullOrEmpty(specialModel.ListUrl) && fun.pnumeric(Regxp.RegExpValue(specialModel.List_Tem, "List")))
                    {
                        // The same re-registration for the list page, using ListUrl and List_Tem.
                        Repeat_Url.Update(RepeatUrlType.Type.Category_Special_ListUrl, specialModel.SpecialId, specialModel.ListUrl);//列表
                        Repeat_Url.SetTemList(specialModel.List_Tem, RepeatUrlType.Type.Category_Special_ListTem, specialModel.SpecialId, specialModel.SpecialId, specialModel.ListUrl, NewWebDomain);//专题分页
                    }
                    //递归
                    ModiyDoMain(" ParentID=" + specialModel.SpecialId, OldDoMainID, OldWebDomain, OldPath, NewDoMainID, NewWebDomain, NewPath);
                    //专题
                    //有二级域名，无原二级域名
                    if (NewWebDomain.Length > 0)
                    {
                        //有二级域名，有原二级域名
                        if (OldWebDomain.Length > 0)
                        {
                            // The specials' own URLs are updated with the whole TjSql filter, so
                            // every row it matches is rewritten. The call sits inside the loop and
                            // runs once per matched row, after that row's children have been
                            // handled. The same three domain cases apply as for the article URLs
                            // above.
                            specialBLL.Update_Url(TjSql, NewWebDomain, OldWebDomain);
                        }
                        else
                        {
                            specialBLL.Update_Url(TjSql, NewWebDomain);
                        }
                    }
                    else
                    {
                        //无二级域名，有原二级域名
                        if (OldWebDomain.Length > 0)
                        {
                            specialBLL.Update_UrlReplace(TjSql, OldWebDomain);
                        }
                    }

                }
            }
        }
        /// <summary>
        ///   修改绑定域名
        /// </summary>
        /// <param name="SpecialID"></param>
        /// <param name="OldDoMainID"></param>
        /// <param name="DoMainID"></param>
        /// <param name="?"></param>
        /// <param name="?"></param>
        /// <param name="?"></param>
        /// <param name="?"></param>
        private void ModiyDomainN(string SpecialID, string OldDoMainID, string DoMainID, string Index_Tem, string ClassUrl, string List_Tem, string ListUrl)
        {

            // All four values stay empty unless the matching domain id is numeric and found. With
            // an empty new domain and a set old one, ModiyDoMain takes its strip-only branch.
            string OldWebDomain = "";
            string OldPath = "";
            string NewWebDomain = "";
            string NewPath = "";
            string TjSql = "";
            // Nothing happens for a non-numeric special id; no record or URL is touched.
            if (fun.pnumeric(SpecialID))
            {
                // The DoMain object and the Model variable are reused for both lookups. The second
                // view replaces the first, so the old path must be copied out before the new
                // domain is read.
                DoMain bll = new DoMain();
                Model.Admin.WebIIS.DoMain Model = new Model.Admin.WebIIS.DoMain();
                if (fun.pnumeric(OldDoMainID))
                {
                    Model = bll.view(OldDoMainID);
                    if (Model != null)
                    {
                        // getDoMainWebPath gives the web address that ModiyDoMain uses to rewrite
                        // URLs. Model.Path is the physical directory passed to DelFile for moving
                        // static files.
                        OldWebDomain = WebIIS.DoMain.getDoMainWebPath(OldDoMainID);
                        OldPath = Model.Path;
                    }
                }
                if (fun.pnumeric(DoMainID))
                {
                    Model = bll.view(DoMainID);
                    if (Model != null)
                    {
                        NewWebDomain = WebIIS.DoMain.getDoMainWebPath(DoMainID);
                        NewPath = Model.Path;
                    }
                }
                // The walk starts at the special's children, not the special itself.
                TjSql = " ParentID=" + SpecialID;
                if (OldDoMainID.Equals(DoMainID))
                {
                    SpecialBLL.Update_DoMainID(SpecialID, DoMainID);
                }
                //替换URL
                ModiyDoMain(TjSql, OldDoMainID, OldWebDomain, OldPath, DoMainID, NewWebDomain, NewPath);
            }
        }
        
        /// <summary>
        ///   删除绑定的域名
        /// </summary>
        /// <param name="DoMainID"></param>
        /// <param name="OldWebDomain"></param>
        /// <param name="OldPath"></param>
        public static void DelDoMain(string DoMainID, string OldWebDomain, string OldPath)
        {

            // The filter picks every special bound to DoMainID. The domain binding is then reset
            // to "0" through Update_DoMainIDonDoMainID, the static directory is handled with an
            // empty new path, and ModiyDoMain runs with empty new values.
            string TjSql = "";
            TjSql = " DoMainId=" + DoMainID;
            if (OldWebDomain.Length > 0)
            {
                OldWebDomain = "http://" + OldWebDomain;
            }
            Web.BLL.Admin.Special bll = new Web.BLL.Admin.Special();
            //修改下级
            bll.Update_DoMainIDonDoMainID(DoMainID, "0");
            //修改静态文件物理目录
            NoTable.DelFile.CategoryModiyDoMainDelDir(OldPath, "", DoMainID);
            // With an empty new web domain and a non-empty old one, ModiyDoMain takes its
            // Update_UrlReplace branch for articles and specials.
            ModiyDoMain(TjSql, DoMainID, OldWebDomain, OldPath, "", "", "");
        }

        /// <summary>
        ///   修改URL(本身和递归下级)修改URL同时修改静态文件存放URL目录删除静态文件
        /// </summary>
        /// <param name="SpecialModel">栏目对象</param>
        /// <param name="DoMainID">绑定域名ID</param>
        /// <param name="Index_Tem">绑定模板（首页）</param>
        /// <param name="ClassUrl">栏目url(首页)</param>
        /// <param name="List_Tem">绑定模板（列表）</param>
        /// <param name="ListUrl">栏目url(列表)</param>
        public void ModiyDomainUrl(Web.Model.Admin.Special SpecialModel, string DoMainID, string Index_Tem, string ClassUrl, string List_Tem, string ListUrl)
        {
            // Both values are filled by reference from Domain.GetDomain. They are passed to
            // DelFile so it can find the static files of the old URLs under the right directory
            // and host.
            string NewWebDomain = "";
            string NewPath = "";

            //如果本身栏目绑定了域名，则按本身的域名,否则按上级域名
            if (fun.pnumeric(SpecialModel.DoMainId))
            {
                // When the special has its own domain, the path and web domain come from that
                // domain id. If the id is unchanged, the old index and list files are handled in
                // place through DelFile; if it changed, the work goes to ModiyDomainN.
                Domain.GetDomain(SpecialModel.DoMainId, ref NewPath, ref NewWebDomain);
                if (SpecialModel.DoMainId.Equals(DoMainID))//专题栏目domainid未发生变化
                {
                    //首页
                    NoTable.DelFile.CategoryModiDelFile(SpecialModel.Index_Tem, Index_Tem, SpecialModel.SpecialUrl, ClassUrl, SpecialModel.DoMainId, NewPath, NewWebDomain);
                    //列表
                    NoTable.DelFile.CategoryModiDelFile(SpecialModel.List_Tem, List_Tem, SpecialModel.ListUrl, ListUrl, SpecialModel.DoMainId, NewPath, NewWebDomain);


                }
                else
                {
                    // The stored DoMainId is passed as the old id and the submitted DoMainID as
                    // the new one, so ModiyDomainN resolves both sides.
                    ModiyDomainN(SpecialModel.SpecialId, SpecialModel.DoMainId, DoMainID, Index_Tem, ClassUrl, List_Tem, ListUrl);
                }
            }
            else
            {
                string OldWebDomain = "";
                // When the special has no domain of its own, the domain comes from the parent
                // chain. This overload also fills OldWebDomain, which is the inherited domain then
                // passed to DelFile where the other branch passes the special's own domain id.
                Domain.GetDomain(1, SpecialModel.ParentId, ref OldWebDomain, ref NewPath, ref NewWebDomain);
                if (fun.pnumeric(DoMainID))
                {
                    // Choosing a domain for a special that had none is handled as a domain change,
                    // with an empty old domain.
                    ModiyDomainN(SpecialModel.SpecialId, SpecialModel.DoMainId, DoMainID, Index_Tem, ClassUrl, List_Tem, ListUrl);
                }
                else//按原二级域名
                {
                    //首页 
                    NoTable.DelFile.CategoryModiDelFile(SpecialModel.Index_Tem, Index_Tem, SpecialModel.SpecialUrl, ClassUrl, OldWebDomain, NewPath, NewWebDomain);
                    //列表 
                    NoTable.DelFile.CategoryModiDelFile(SpecialModel.List_Tem, List_Tem, SpecialModel.ListUrl, ListUrl, OldWebDomain, NewPath, NewWebDomain);
                }
            }
        }

        /// <summary>
        ///   专题首页重复名检测
        /// </summary>
        /// <param name="SpecialModel"></param>
        /// <returns></returns>
        public string Isexist(ref Web.Model.Admin.Special SpecialModel)
        {
            // Returns the name of whatever already uses a clashing URL, or "" when none does. As a
            // side effect it adds the domain to Content_Url, ListUrl and SpecialUrl and maps
            // relative URLs through File.WebFilePath. Callers therefore pass the model by ref and
            // save it afterwards, as ChildAdd does right before Add.
            string CName = "";//重复的名称
            string webFilePath = "";
            if (fun.pnumeric(SpecialModel.DoMainId))
            {
                // The web path comes from the special's own domain when DoMainId is numeric.
                // Otherwise it is inherited from the parent through the overload with the leading
                // 1.
                Domain.GetDomain(SpecialModel.DoMainId, ref webFilePath);
            }
            else
            {
                Domain.GetDomain(1, SpecialModel.ParentId, ref webFilePath);
            }
            // The raw list and index URLs are saved before the domain prefix is added. The
            // pagination URLs below are built from these raw values and then given webFilePath in
            // front.
            string listUrl = SpecialModel.ListUrl;
            string specialUrl = SpecialModel.SpecialUrl;
            if (webFilePath.Length > 0)
            {
                SpecialModel.Content_Url = Domain.AddDomainName(webFilePath, SpecialModel.Content_Url);
                SpecialModel.ListUrl = Domain.AddDomainName(webFilePath, SpecialModel.ListUrl);
                SpecialModel.SpecialUrl = Domain.AddDomainName(webFilePath, SpecialModel.SpecialUrl);
            }
            // The checks run in order: index, then list, then content. Each later stage runs only
            // while CName is still empty, so the first clash found is the one returned.
            if (SpecialModel.SpecialUrl.Length > 0 && SpecialModel.Index_Tem.Length > 0)//新定义的内容页链接
            {
                // Full URLs, with "://" or starting with "//", are checked as given; anything else
                // is mapped through File.WebFilePath first.
                if (!SpecialModel.SpecialUrl.Contains("://") && !SpecialModel.SpecialUrl.StartsWith("//"))
                {
                    SpecialModel.SpecialUrl = File.WebFilePath(SpecialModel.SpecialUrl);
                }
                // The page URL itself is checked first. Only when it is free are the template's
                // pagination URLs checked, one by one, stopping at the first clash.
                CName = Repeat_Url.IsExist(RepeatUrlType.Type.Category_Special_IndexUrl, SpecialModel.SpecialId, SpecialModel.SpecialUrl);
                if (string.IsNullOrEmpty(CName))
                {
                    //检验内容页分页URL地址是否跟专题其他专题页相同
                    List<Web.Model.Admin.Tem.List> TemList = Web.UI.Admin.Tem.List.TemList(Regxp.RegExpValue(SpecialModel.Index_Tem, "List"));
                    foreach (Web.Model.Admin.Tem.List Model in TemList)
                    {
                        // Each pagination URL is built by TemUrl from the unprefixed specialUrl
                        // and the pagination file name, then given webFilePath in front. This way
                        // both URLs carry the domain in the same form as the page URL above.
                        CName = Repeat_Url.IsExist(RepeatUrlType.Type.Category_Special_IndexTem, SpecialModel.SpecialId, webFilePath + Web.UI.Admin.Tem.List.TemUrl(specialUrl, Model.FileName));
                        if (!string.IsNullOrEmpty(CName))
                        {
                            break;
                        }
                    }
                }
            }
            if (CName.Length == 0 && SpecialModel.ListUrl.Length > 0 && SpecialModel.List_Tem.Length > 0)//新定义的内容页链接
            {
                if (!SpecialModel.ListUrl.Contains("://") && !SpecialModel.ListUrl.StartsWith("//"))
                {
                    SpecialModel.ListUrl = File.WebFilePath(SpecialModel.ListUrl);
                }
                // The list URL gets the same two-step check under the list record kinds.
                CName = Repeat_Url.IsExist(RepeatUrlType.Type.Category_Special_ListUrl, SpecialModel.SpecialId, SpecialModel.ListUrl);
                if (string.IsNullOrEmpty(CName))
                {
                    //检验内容页分页URL地址是否跟专题其他专题页相同
                    List<Web.Model.Admin.Tem.List> TemList = Web.UI.Admin.Tem.List.TemList(Regxp.RegExpValue(SpecialModel.List_Tem, "List"));
                    foreach (Web.Model.Admin.Tem.List Model in TemList)
                    {
                        CName = Repeat_Url.IsExist(RepeatUrlType.Type.Category_Special_ListTem, SpecialModel.SpecialId, webFilePath + Web.UI.Admin.Tem.List.TemUrl(listUrl, Model.FileName));
                        if (!string.IsNullOrEmpty(CName))
                        {
                            break;
                        }
                    }
                }
            }
            // Content_Url is only normalised here; it is never checked against Repeat_Url. The
            // template must be longer than one character.
            if (CName.Length == 0 && SpecialModel.Content_Url.Length > 0 && SpecialModel.Content_Tem.Length > 1)//内容页链接
            {
                if (!SpecialModel.Content_Url.Contains("://") && !SpecialModel.Content_Url.StartsWith("//"))
                {
                    SpecialModel.Content_Url = File.WebFilePath(SpecialModel.Content_Url);
                }
            }
            return CName;
        }
        /// <summary>
        ///   专题栏目数据添加
        /// </summary>
        /// <param name="SpecialModel"></param>
        /// <param name="IsOperate">是否记录操作日志 true为记录</param>
        /// <returns></returns>
        public bool Add(ref Web.Model.Admin.Special SpecialModel, bool IsOperate)
        {
            // Stays true unless the insert yields no numeric id. Failures in the steps after the
            // insert do not change it.
            bool Msgint = true;
            // The parent id is normalised through fun.IsZero before any tree field is derived from
            // it.
            SpecialModel.ParentId = fun.IsZero(SpecialModel.ParentId);
            if (fun.pnumeric(SpecialModel.ParentId))
            {
                // The parent's Depth is read without a cache time argument, so it comes from the
                // database through the shared SpecialBLL.
                SpecialModel.Depth = SpecialBLL.Read_Depth(SpecialModel.ParentId);
                if (SpecialModel.Depth.Length == 0)
                {
                    SpecialModel.Depth = "0";
                }
                else
                {
                    // The child sits one level below its parent: a parent depth "2" gives "3". An
                    // empty parent depth gives "0" instead.
                    SpecialModel.Depth = (int.Parse(SpecialModel.Depth) + 1).ToString();//则栏目的深度加1
                }
            }
            else
            {
                SpecialModel.Depth = "0";
            }
            if (fun.pnumeric(SpecialModel.ParentId))
            {
                SpecialModel.ParentPath = SpecialBLL.Read_ParentPath(SpecialModel.ParentId);
            }
            // A root node gets "0". A child of a root whose path is "0", with ParentId 5, gets
            // "0,5". If the parent's stored path is empty, the child also gets just "0", without
            // the parent id. Without a numeric parent, whatever ParentPath the caller set is kept
            // and extended with ParentId.
            if (SpecialModel.ParentPath.Length == 0)
            {
                SpecialModel.ParentPath = "0";
            }
            else
            {
                SpecialModel.ParentPath += "," + SpecialModel.ParentId;
            }
            string OField = "";
            string OValue = "";
            List<DbParameter> dParameter = new List<DbParameter>();
            List<string> PicList = new List<string>();
            List<string> VideoList = new List<string>();
            List<Arti_Openmodel> AopenmodelList = new List<Arti_Openmodel>();
            // Model_Field builds the custom-field column list, value list and DbParameters for the
            // insert. It fills the picture, video, open-model and attachment lists, which are used
            // only after the insert has produced an id.
            List<Arti_FieldValue> AFList = Model_Field.CategorySpecialAddSql(ref OField, ref OValue, ref dParameter, "1", "0", SpecialModel.ParentId, IsOperate, ref PicList, ref VideoList, ref AopenmodelList, SpecialModel.SpecialId);

            // Insert returns the stored model. If SpecialId is not numeric afterwards, the add is
            // treated as failed and none of the follow-up steps run.
            SpecialModel = SpecialBLL.Insert(SpecialModel, dParameter, OField, OValue, IsOperate);
            if (!fun.pnumeric(SpecialModel.SpecialId))
            {
                Msgint = false;
            }
            else
            {
                // The picture list gathers PicUrl, SpecialPic and every file ValueFile finds in
                // Content and Summary, on top of those Model_Field collected.
                if (SpecialModel.PicUrl.Length > 0)
                {
                    PicList.Add(SpecialModel.PicUrl);
                }
                if (SpecialModel.SpecialPic.Length > 0)
                {
                    PicList.Add(SpecialModel.SpecialPic);
                }
                Arti_Pic.ValueFile(SpecialModel.Content, ref PicList);
                Arti_Pic.ValueFile(SpecialModel.Summary, ref PicList);
                // Custom open-model values are written only now, because they need the new special
                // id.
                Model_Field.UpdateContentArti(AopenmodelList, "1", SpecialModel.SpecialId, "", "Special");

                if (PicList.Count > 0)
                {
                    // Add passes 0 as the last UpdatePic argument, Modiy passes 1 and Del passes
                    // 2.
                    Arti_Pic.UpdatePic("Special", "0", SpecialModel.SpecialId, PicList, 0);
                }
                if (VideoList.Count > 0)
                {
                    // Collected videos are handed to Arti.VideoFileToFlv along with the special
                    // table name and the new id.
                    Arti.VideoFileToFlv(VideoList, "", "0", Content.Model.GetTableName("Special"), "1", SpecialModel.SpecialId);
                }
                //操作附件信息
                Web.UI.Admin.ArtiFun.File.UpdateFile(AFList, "1", SpecialModel.SpecialId, "SpecialID", SpecialModel.SpecialId, "Special");

                // The index and list URLs, with their pagination URLs, are registered only when
                // both template and URL are set. From then on Isexist sees them as taken by this
                // id.
                if (SpecialModel.Index_Tem.Length > 0 && SpecialModel.SpecialUrl.Length > 0)
                {
                    //专题首页
                    Repeat_Url.Update(RepeatUrlType.Type.Category_Special_IndexUrl, SpecialModel.SpecialId, SpecialModel.SpecialUrl);//首页
                    Repeat_Url.SetTemList(SpecialModel.Index_Tem, RepeatUrlType.Type.Category_Special_IndexTem, SpecialModel.SpecialId, SpecialModel.ParentId, SpecialModel.SpecialUrl, SpecialModel.DoMainId);
                }
                if (SpecialModel.List_Tem.Length > 0 && SpecialModel.ListUrl.Length > 0)
                {
                    //专题列表
                    Repeat_Url.Update(RepeatUrlType.Type.Category_Special_ListUrl, SpecialModel.SpecialId, SpecialModel.ListUrl);//列表
                    Repeat_Url.SetTemList(SpecialModel.List_Tem, RepeatUrlType.Type.Category_Special_ListTem, SpecialModel.SpecialId, SpecialModel.ParentId, SpecialModel.ListUrl, SpecialModel.DoMainId);
                }


                //更新节点子类汇总
                if (fun.pnumeric(SpecialModel.ParentId))
                {
                    // The parent's child count is refreshed. ChildAdd, Merge and the tree views
                    // read it through ChildNum.
                    SpecialBLL.Update_ChildNum(SpecialModel.ParentId);
                }

                //清空cache
                Dispose(SpecialModel.SpecialId);
                // The insert is logged only after all follow-up steps and the cache clear.
                Log.Add(LogType.Insert, "Special");
            }
            return Msgint;
        }


        /// <summary>
        ///    复制下级专题栏目
        /// </summary>
        /// <param name="SaveClassID"></param>
        /// <param name="NewClassID"></param>
        /// <param name="site"></param>
        /// <param name="IsOperate"></param>
        /// <returns></returns>
        public string ChildAdd(string SaveClassID, string NewClassID, Model.Admin.System.SiteInfo site, bool IsOperate)
        {
            // Copies every child of SaveClassID under NewClassID, depth first. For each copy it
            // collects a CreateHtml script call when the site generates static pages, and the
            // recursion appends the calls of deeper copies in order.
            StringBuilder str = new StringBuilder();
            // Only direct children are read here; grandchildren are reached by the recursive call
            // further down.
            List<Web.Model.Admin.Special> ChildList = SpecialBLL.ReadAllBasicList(" ParentID=" + SaveClassID);
            Web.Model.Admin.Special spmodel = new Web.Model.Admin.Special();
            if (ChildList.Count > 0)
            {
                string domainid;
                string webdomain;
                string doid;
                string newdoid;
                foreach (Web.Model.Admin.Special viewModel in ChildList)
                {
                    // ViewOne loads the full record into spmodel, which is then edited and
                    // inserted as a new row. If the load fails, that child and its subtree are
                    // skipped.
                    if (ViewOne(ref spmodel, viewModel.SpecialId))
                    {
                        // The copy's URLs use the child's own domain or, failing that, the nearest
                        // ancestor's domain, found by DoMain.
                        domainid = spmodel.DoMainId;
                        if (!fun.pnumeric(domainid) && fun.pnumeric(spmodel.ParentId))
                        {
                            doid = DoMain(spmodel.ParentId);
                            if (fun.pnumeric(doid))
                            {
                                domainid = doid;
                            }
                        }
                        // ParentId is changed before Add, so Add works out Depth and ParentPath
                        // again under the new parent.
                        spmodel.ParentId = NewClassID;//新的父ParentID分类
                        webdomain = ""; Domain.GetDomain(domainid, ref webdomain);
                        if (webdomain.Length > 0)
                        {//增加写域名.  原后台编辑后就会全部加上域名
                            // The resolved domain is written into the copied URLs through
                            // Arti.UrlDoMain, because the copy does not keep the domain binding.
                            spmodel.Content_Url = Arti.UrlDoMain(spmodel.Content_Url, webdomain);
                            spmodel.SpecialUrl = Arti.UrlDoMain(spmodel.SpecialUrl, webdomain);
                            spmodel.ListUrl = Arti.UrlDoMain(spmodel.ListUrl, webdomain);
                        }
                        // If the new parent chain has no domain, relative URLs get "_Copy" plus a
                        // four-character GetGuidRandom value (RRRR). "sp/a.html" becomes
                        // "sp/a_CopyRRRR.html", "sp/" becomes "sp_CopyRRRR/", and "sp" becomes
                        // "sp_CopyRRRR/". Replace acts on every dot, so a URL with two dots gets
                        // two suffixes, each with its own value.
                        newdoid = DoMain(NewClassID);
                        if (spmodel.Index_Tem.Length > 0 && spmodel.SpecialUrl.Length > 0)
                        {
                            if (!spmodel.SpecialUrl.Contains("://") && !spmodel.SpecialUrl.StartsWith("//") && !fun.pnumeric(newdoid))
                            {
                                if (spmodel.SpecialUrl.Contains("."))
                                {
                                    spmodel.SpecialUrl = spmodel.SpecialUrl.Replace(".", "_Copy" + fun.GetGuidRandom(4, "1") + ".");
                                }
                                else if (spmodel.SpecialUrl.EndsWith("/"))
                                {
                                    spmodel.SpecialUrl = spmodel.SpecialUrl.Substring(0, spmodel.SpecialUrl.Length - 1) + "_Copy" + fun.GetGuidRandom(4, "1") + "/";
                                }
                                else
                                {
                                    spmodel.SpecialUrl += "_Copy" + fun.GetGuidRandom(4, "1") + "/";
                                }
                            }
                        }
                        // The list URL gets the same suffix rules. They apply only when a list
                        // template and URL exist and the new chain has no domain.
                        if (spmodel.List_Tem.Length > 0 && spmodel.ListUrl.Length > 0)
                        {
                            if (!spmodel.ListUrl.Contains("://") && !spmodel.ListUrl.StartsWith("//") && !fun.pnumeric(newdoid))
                            {
                                if (spmodel.ListUrl.Contains("."))
                                {
                                    spmodel.ListUrl = spmodel.ListUrl.Replace(".", "_Copy" + fun.GetGuidRandom(4, "1") + ".");
                                }
                                else if (spmodel.ListUrl.EndsWith("/"))
                                {
                                    spmodel.ListUrl = spmodel.ListUrl.Substring(0, spmodel.ListUrl.Length - 1) + "_Copy" + fun.GetGuidRandom(4, "1") + "/";
                                }
                                else
                                {
                                    spmodel.ListUrl += "_Copy" + fun.GetGuidRandom(4, "1") + "/";
                                }
                            }
                        }
                        // The copy never keeps a domain binding. Isexist is then called for its
                        // changes to spmodel's URLs; its return value is not used here.
                        spmodel.DoMainId = "0";//不继承
                        Isexist(ref spmodel);//URL重复检测 以及处理二级域名
                        if (Add(ref spmodel, IsOperate))
                        {
                            // After a successful Add, permissions, model binding, layout and
                            // column configuration are copied from the source id to the new id.
                            CatagroyPermissions.CopyAdd(viewModel.SpecialId, spmodel.SpecialId, "1");//权限复制
                            Model_Name.Copy(viewModel.SpecialId, spmodel.SpecialId, "1");//模型绑定
                            Model_Layout.CopyLayout(spmodel.ModelId, viewModel.SpecialId, spmodel.SpecialId, "1");//模型绑定布局
                            Config.CopyAdd(viewModel.SpecialId, spmodel.SpecialId, "1");//栏目属性
                            if (site.IsCreateHtml.Equals(1))
                            {
                                // When IsAutoCreate is "1", the new ParentPath is added to the id
                                // list. For example, a new id 40 under path "0,5" gives
                                // specialid:'40,0,5' and the same value for Classid.
                                str.Append("CreateHtml({action:'special',specialid:'" + spmodel.SpecialId + (site.IsAutoCreate.Equals("1") ? "," + spmodel.ParentPath + "" : "") + "',Classid:'" + spmodel.SpecialId + (site.IsAutoCreate.Equals("1") ? "," + spmodel.ParentPath + "" : "") + "'},1);");
                            }
                            // The method recurses only when the source child's ChildNum is above
                            // zero, copying that child's own children under the new copy.
                            if (int.Parse(fun.IsZero(viewModel.ChildNum)) > 0)
                            {
                                str.Append(ChildAdd(viewModel.SpecialId, spmodel.SpecialId, site, IsOperate));//循环调用如果有下级则复制
                            }
                        }
                    }
                }
            }
            return str.ToString();
        }
        #endregion

        #region 专题栏目：添加操作
        /// <summary>
        /// 专题栏目修改
        /// </summary>
        /// <param name="SpecialModel"></param>
        /// <param name="IsOperate">记录操作日志 true为记录</param>
        /// <returns></returns>
        public bool Modiy(Web.Model.Admin.Special SpecialModel, bool IsOperate)
        {
            // The update saves the record. On success it then handles pictures, attachments,
            // custom fields, URL records and videos, and writes the log. The cache is cleared
            // after the branch in both cases.
            bool IsSave = true;
            string FileSql = "";
            string OSql = "";
            string webdomain = "";
            // The domain comes from the special's own domain id or is inherited from the parent.
            // It is passed to Model_Field for the field SQL.
            if (fun.pnumeric(SpecialModel.DoMainId))
            {
                Domain.GetDomain(SpecialModel.DoMainId, ref webdomain);
            }
            else
            {
                Domain.GetDomain(1, SpecialModel.ParentId, ref webdomain);
            }
            List<string> PicList = new List<string>();
            List<string> VideoList = new List<string>();
            List<DbParameter> dParameter = new List<DbParameter>();
            List<Arti_Openmodel> AopenmodelList = new List<Arti_Openmodel>();
            // Model_Field fills OSql and dParameter with the custom-field part of the update and
            // collects pictures, videos and open-model values by ref. The returned text goes to
            // ArtiFun.File.UpdateFile after the save.
            FileSql = Model_Field.CategorySpecialModiSql(ref OSql, ref dParameter, "1", SpecialModel.SpecialId, webdomain, IsOperate, ref PicList, ref VideoList, ref AopenmodelList);

            if (!SpecialBLL.Update(SpecialModel, dParameter, OSql, IsOperate))
            {
                IsSave = false;
            }
            else
            {
                if (SpecialModel.PicUrl.Length > 0)
                {
                    PicList.Add(SpecialModel.PicUrl);
                }
                if (SpecialModel.SpecialPic.Length > 0)
                {
                    PicList.Add(SpecialModel.SpecialPic);
                }
                Arti_Pic.ValueFile(SpecialModel.Content, ref PicList);
                Arti_Pic.ValueFile(SpecialModel.Summary, ref PicList);
                // The edit passes 1 to UpdatePic, even when the picture list is empty; Add calls
                // it only for a non-empty list.
                Arti_Pic.UpdatePic("Special", "0", SpecialModel.SpecialId, PicList, 1);

                Web.UI.Admin.ArtiFun.File.UpdateFile(FileSql, SpecialModel.SpecialId, SpecialModel.SpecialId, "1");

                //主页更新自定义字段
                Model_Field.ModiUpdate("Special", "1", SpecialModel.SpecialId, "", AopenmodelList);

                // All four record kinds are first updated with just the id. The conditional
                // registrations below, using the current URLs, are then the last writes for this
                // id.
                Repeat_Url.Update(RepeatUrlType.Type.Category_Special_IndexUrl, SpecialModel.SpecialId);
                Repeat_Url.Update(RepeatUrlType.Type.Category_Special_ListUrl, SpecialModel.SpecialId);
                Repeat_Url.Update(RepeatUrlType.Type.Category_Special_IndexTem, SpecialModel.SpecialId);
                Repeat_Url.Update(RepeatUrlType.Type.Category_Special_ListTem, SpecialModel.SpecialId);

                //专题首页
                if (SpecialModel.Index_Tem.Length > 0 && SpecialModel.SpecialUrl.Length > 0)
                {
                    Repeat_Url.Update(RepeatUrlType.Type.Category_Special_IndexUrl, SpecialModel.SpecialId, SpecialModel.SpecialUrl);//首页
                    // Pagination URLs are registered again from the current index template and
                    // URL, with the parent id and domain id as Add passes them.
                    Repeat_Url.SetTemList(SpecialModel.Index_Tem, RepeatUrlType.Type.Category_Special_IndexTem, SpecialModel.SpecialId, SpecialModel.ParentId, SpecialModel.SpecialUrl, SpecialModel.DoMainId);
                }
                if (SpecialModel.List_Tem.Length > 0 && SpecialModel.ListUrl.Length > 0)
                {
                    Repeat_Url.Update(RepeatUrlType.Type.Category_Special_ListUrl, SpecialModel.SpecialId, SpecialModel.ListUrl);//列表
                    Repeat_Url.SetTemList(SpecialModel.List_Tem, RepeatUrlType.Type.Category_Special_ListTem, SpecialModel.SpecialId, SpecialModel.ParentId, SpecialModel.ListUrl, SpecialModel.DoMainId);
                }
                //附件
                if (VideoList.Count > 0)
                {
                    // New videos are converted after the save, in the same way as in Add.
                    Arti.VideoFileToFlv(VideoList, "", "0", Content.Model.GetTableName("Special"), "1", SpecialModel.SpecialId);
                }
                
                Log.Add(LogType.Edit, "Special");
            }
            //清空cache
            Dispose(SpecialModel.SpecialId);
            return IsSave;
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="SpecialID">栏目ID</param>
        /// <returns></returns>
        public string Del(string SpecialID)
        {
            // Returns a script string when the delete went through, or "" when the id is not
            // numeric, the record is missing or the delete fails. Merge checks for a non-empty
            // result.
            string RtStr = "";
            Web.Model.Admin.Special SpecialModel = new Web.Model.Admin.Special();
            if (fun.pnumeric(SpecialID) && ViewOne(ref SpecialModel, SpecialID))
            {
                // The subtree is found by wrapping ParentPath in commas and searching for ",id,".
                // For id 5, the path "0,5,9" matches through ",0,5,9,", but "0,15" does not. The
                // "or specialid=" part adds the node itself.
                List<Web.Model.Admin.Special> TagreList = SpecialBLL.ReadAllBasicList("','+parentpath+',' like '%," + SpecialID + ",%' or specialid=" + SpecialID);

                if (TagreList.Count > 0)
                {
                    string DoMainName = "";
                    string WebPath = "";
                    string DoMainID = "";
                    string ParentDoMainID = "";
                    string FieldName = "";
                    // The custom-field column list is built once from the top SpecialID and reused
                    // for every row in the subtree.
                    FieldName = Model_Field.CategorySpecialDelSql("0", SpecialID, false);//自定义字段查询语句
                    foreach (Web.Model.Admin.Special model in TagreList)
                    {
                        // For each row, the view scheme, auto tasks, associated creation, layout,
                        // pictures (mode 2) and player plugins are removed before its files are
                        // deleted.
                        CategorySpecial_ViewScheme.Del("1", model.SpecialId);//删除栏目浏览视图
                        AutoTask.DelCategorySpecialAutoTask(1, model.SpecialId);//自动任务
                        CategorySpecial_AssociateCreate.Del(model.SpecialId, "1");//删除发布时需要生成的关联栏目
                        Web.UI.Admin.Content.Model_Layout.Del_Class("1", model.SpecialId);//删除栏目布局
                        Arti_Pic.UpdatePic("Special", "0", model.SpecialId, "", 2);
                        Web.UI.Admin.Content.Model_View.ClassDel("0", "1", model.SpecialId);//删除栏目播放器插件

                        //查找自定义字段文件，删除
                        if (FieldName.Length > 0)
                        {
                            // Every cell of the returned rows is treated as a file path and passed
                            // to ArtiFun.File.Del, whatever the column.
                            DataTable Oset = SpecialBLL.Read_OtherFieldValue(model.SpecialId, FieldName);
                            for (int i = 0; i < Oset.Rows.Count; i++)
                            {
                                for (int j = 0; j < Oset.Columns.Count; j++)
                                {
                                    Web.UI.Admin.ArtiFun.File.Del(Oset.Rows[i][j].ToString());
                                }
                            }
                            Oset.Dispose();
                        }


                        //删除静态文件
                        DoMainID = model.DoMainId;
                        // Static files live under the special's own domain or, without one, the
                        // nearest ancestor's domain. This is the same fallback ChildAdd uses.
                        if (!fun.pnumeric(DoMainID))
                        {
                            if (fun.pnumeric(model.ParentId))
                            {
                                ParentDoMainID = DoMain(model.ParentId);//如果本身没绑定域名则查找父栏目域名
                                if (fun.pnumeric(ParentDoMainID))
                                {
                                    DoMainID = ParentDoMainID;
                                }
                            }
                        }

                        // GetDomain fills WebPath and DoMainName by ref for the chosen domain id.
                        // If neither the special nor its ancestors have a domain, the id is empty
                        // or non-numeric.
                        Domain.GetDomain(DoMainID, ref WebPath, ref DoMainName);

                        //专题栏目为 0      删除静态文件
                        if (model.Type.Equals("0"))
                        {
                            //删除首页静态文件
                            NoTable.DelFile.CategoryDelFile(model.Index_Tem, model.SpecialUrl, DoMainID, WebPath, DoMainName);
                            //删除分页静态文件
                            NoTable.DelFile.CategoryDelFile(model.List_Tem, model.ListUrl, DoMainID, WebPath, DoMainName);

                            //删除绑定此栏目内容
                            Arti.Del(model.SpecialId, model.ModelId, "1", "", "", false);
                        }
                        //专题栏目为 1      删除静态文件
                        else if (model.Type.Equals("1"))
                        {
                            //删除首页静态文件
                            NoTable.DelFile.CategoryDelFile(model.Index_Tem, model.SpecialUrl, DoMainID, WebPath, DoMainName);
                        }
                    }
                    //清除专题栏目绑定的文章数据
                    ArtiFun.Info.Link_Class("1", SpecialID);

                    // Only the top id is passed to Delete. URL records, the child count, the cache
                    // and the log are updated only if it succeeds. The file and related-data
                    // removal above has already run either way.
                    if (SpecialBLL.Delete(SpecialID))
                    {
                        //URL清空
                        foreach (Web.Model.Admin.Special model in TagreList)
                        {
                            // Each record kind is cleared for every row of the subtree, so those
                            // URLs become free in later Isexist checks.
                            Repeat_Url.Update(RepeatUrlType.Type.Category_Special_IndexUrl, model.SpecialId, "");
                            Repeat_Url.Update(RepeatUrlType.Type.Category_Special_ListUrl, model.SpecialId, "");
                            Repeat_Url.Update(RepeatUrlType.Type.Category_Special_IndexTem, model.SpecialId, "");
                            Repeat_Url.Update(RepeatUrlType.Type.Category_Special_ListTem, model.SpecialId, "");
                        }

                        //子类数量修改
                        SpecialBLL.Update_ChildNum(SpecialModel.ParentId);

                        //清空cache
                        Dispose(SpecialModel.SpecialId);
                        Log.Add(LogType.Delete, "Special");

                        //栏目生成
                        RtStr = "<script type=\"text/javascript\">$('#flex1').flexReload();";
                        if (!SpecialModel.ParentPath.Equals("0"))
                        {
                            Model.Admin.System.SiteInfo siteinfo = new SiteInfo().GetInfo();
                            if (siteinfo.IsCreateHtml.Equals(1) && siteinfo.IsAutoCreate.Equals("1"))
                            {
                                // The deleted node's ParentPath is sent as the id list, for
                                // example "0,5" for a node under 5, so those ancestors' pages are
                                // rebuilt.
                                RtStr += "CreateHtml({action:'special',specialid:'" + SpecialModel.ParentPath + "',classid:'" + SpecialModel.ParentPath + "'},1);";
                            }
                        }
                        RtStr += "</script>";
                    }
                }
            }
            return RtStr;

        }

        /// <summary>
        /// 返回专题所在域名ID
        /// </summary>
        /// <param name="Specialid"></param>
        /// <returns></returns>
        public static string DoMain(string Specialid)
        {
            // Climbs the parent links until a special with a numeric DoMainId is found. It returns
            // "" when no one up the chain has one or a record is missing. For example, node 9 with
            // no domain, under 5 with domain 3, gives "3". Each step is one read and one recursive
            // call, so the cost grows with depth.
            string Doid = "";
            Web.Model.Admin.Special TModel = new Web.Model.Admin.Special();
            Web.BLL.Admin.Special bll = new Web.BLL.Admin.Special();
            TModel = bll.ReadAllBasic(Specialid);
            if (TModel != null)
            {
                if (fun.pnumeric(TModel.DoMainId))
                {
                    Doid = TModel.DoMainId;
                }
                else if (fun.pnumeric(TModel.ParentId))
                {
                    Doid = DoMain(TModel.ParentId);
                }
            }
            return Doid;
        }
        /// <summary>
        /// 将一个分类移动到另一个分类下。
        /// </summary>
        /// <param name="SpecialID"></param>
        /// <param name="MoveId"></param>
        /// <returns></returns>
        public bool Move(string SpecialID, string MoveId)
        {
            // The result is true on every path, including when SpecialID is not numeric or the
            // record is missing.
            bool Msg = true;
            if (fun.pnumeric(SpecialID))
            {
                Web.Model.Admin.Special editSpecialModel = new Web.Model.Admin.Special();
                if (ViewOne(ref editSpecialModel, SpecialID))
                {
                    // The target's path and depth are read through the cached static getters.
                    // int.Parse below needs both the target depth and the node depth to be
                    // numeric.
                    string fathepath = GetParentPath(MoveId);
                    string te_depth = GetDepth(MoveId);
                    // This is the depth change for descendants. With target depth 1 and node depth
                    // 3, the result is 1 - 3 + 1 = -1, so every descendant moves up one level,
                    // matching the node's new depth of 2.
                    int depth = int.Parse(te_depth) - int.Parse(editSpecialModel.Depth) + 1;
                    // In the descendants, the old prefix "path,id" is replaced by
                    // "targetPath,MoveId,id". Node 9 with path "0,5", moved under 7 with path "0",
                    // turns a descendant's "0,5,9,..." into "0,7,9,...". This runs before the
                    // node's own row changes, so the old path is still available from
                    // editSpecialModel.
                    SpecialBLL.Update_AllParentPath(editSpecialModel.SpecialId, editSpecialModel.ParentPath + "," + editSpecialModel.SpecialId, fathepath + "," + MoveId + "," + editSpecialModel.SpecialId);
                    // The node's own depth becomes target depth + 1, its parent becomes MoveId,
                    // and its path becomes targetPath,MoveId.
                    SpecialBLL.Update(editSpecialModel.SpecialId, (int.Parse(te_depth) + 1).ToString(), MoveId, fathepath + "," + MoveId);//不允许跨模型移动
                    SpecialBLL.Update_ChildAllDepth(editSpecialModel.SpecialId, depth);
                    // Both the new and the old parent get their child counts refreshed.
                    // editSpecialModel still holds the old ParentId, because it was loaded before
                    // the update.
                    SpecialBLL.Update_ChildNum(MoveId);
                    SpecialBLL.Update_ChildNum(editSpecialModel.ParentId);
                    Log.Add(LogType.MoveOut, "Special");
                }
            }
            return Msg;
        }

        /// <summary>
        /// 栏目合并
        /// </summary>
        /// <param name="Yid">原专题栏目ID</param>
        /// <param name="Mid">新专题栏目ID</param>
        /// <returns></returns>
        public string Merge(string Yid, string Mid)
        {
            // Returns array text ['1' or '0', message] for the page, with the message localized
            // through Language.getKeyValue. Same source and target are rejected first.
            string RtStr = "";
            if (Yid.Equals(Mid))
            {
                RtStr = "['0','" + Language.Language.getKeyValue("错误：源栏目与目标栏目为同一栏目。") + "']";
            }
            else
            {
                Web.Model.Admin.Special SpecialModel = new Web.Model.Admin.Special();
                if (ViewOne(ref SpecialModel, Yid)) //读取对应分类的信息
                {
                    if (SpecialModel.Type.Equals("0"))
                    {
                        if (SpecialModel.ChildNum.Equals("0"))
                        {
                            // The source model id is saved before ViewOne reuses SpecialModel for
                            // the target.
                            string modelid = SpecialModel.ModelId;

                            if (ViewOne(ref SpecialModel, Mid)) //读取对应分类的信息
                            {
                                if (SpecialModel.Type.Equals("0"))
                                {
                                    if (SpecialModel.ChildNum.Equals("0"))
                                    {
                                        // Both specials must be Type "0", have ChildNum "0" and
                                        // share a model. Only then are the articles moved from Yid
                                        // to Mid and Yid deleted.
                                        if (modelid.Equals(SpecialModel.ModelId))
                                        {
                                            if (Arti.MoveClassid(Yid, Mid, SpecialModel.ModelId, "1"))
                                            {
                                                // Del returns a non-empty script only when the
                                                // delete went through, and that is used as the
                                                // success test here.
                                                if (Del(Yid).Length > 0)
                                                {
                                                    Log.Add(LogType.MoveCombin, "Special");
                                                    RtStr = "['1','" + Language.Language.getKeyValue("栏目合并成功。") + "']" + RtStr;
                                                }
                                                else
                                                {
                                                    RtStr = "['0','" + Language.Language.getKeyValue("错误：移动失败。") + "']";
                                                }
                                            }
                                            else
                                            {
                                                RtStr = "['0','" + Language.Language.getKeyValue("错误：移动失败。") + "']";
                                            }
                                        }
                                        else
                                        {
                                            RtStr = "['0','" + Language.Language.getKeyValue("错误：源栏目与目标栏目使用了不同模型。") + "']";
                                        }
                                    }
                                    else
                                    {
                                        RtStr = "['0','" + Language.Language.getKeyValue("错误：目标栏目下有子栏目。") + "']";
                                    }
                                }
                                else
                                {
                                    RtStr = "['0','" + Language.Language.getKeyValue("错误：目标栏目不是内部栏目不能合并") + "']";
                                }
                            }
                            else
                            {
                                RtStr = "['0','" + Language.Language.getKeyValue("错误：源栏目下有子栏目。") + "']";
                            }
                        }
                    }
                    else
                    {
                        RtStr = "['0','" + Language.Language.getKeyValue("错误：源栏目不是内部栏目不能合并") + "']";
                    }
                }
            }
            return RtStr;
        }
        #endregion

        #region 专题-查询列表

        /// <summary>
        /// 指定栏目下级列表
        /// </summary>
        /// <param name="Type">专题栏目的使用类型：0内部 1外部</param>
        /// <param name="SpecialID"></param>
        /// <param name="ParentID"></param>
        /// <param name="ModelID"></param>
        /// <param name="Action"></param>
        /// <param name="Name"></param>
        /// <param name="PassType"></param>
        /// <returns></returns>
        public string ViewLi(string Type, string SpecialID, string ParentID, string ModelID, string Action, string Name, string PassType)
        {
            // Builds the <li> items of the tree picker for the children of ParentID. A node that
            // fun.pnumeric rejects as having children gets an input and a label. Any other node
            // gets its name and a lazy-load sublist, so in this view parent nodes cannot be
            // selected.
            StringBuilder str = new StringBuilder();
            List<Model.Admin.Manager.UserPermissionsCatagroy> UserCatepermission = new List<Model.Admin.Manager.UserPermissionsCatagroy>();
            string CheckedStr = "";
            List<Web.Model.Admin.Special> SpecialModelList = Special_Option(Type, ParentID);
            if (PassType.Equals("1"))
            {
                // With PassType "1" and a role without full rights, the user's allowed special ids
                // are loaded once for the whole list.
                if (!Roles.GetRolePer())
                {
                    UserCatepermission = CatagroyPermissions.UserCateSpeClassID("1");
                }


            }
            foreach (Web.Model.Admin.Special model in SpecialModelList)
            {

                str.Append("<li id='" + model.SpecialId + "'>");
                // Inputs start disabled and are enabled only for Type "0" specials whose model
                // matches ModelID, or any model when ModelID is empty.
                CheckedStr = " disabled=\"disabled\"";
                if (ModelID.Length == 0 || ModelID == model.ModelId)
                {
                    if (model.Type.Equals("0"))
                    {
                        CheckedStr = "";
                    }
                }
                if (!fun.pnumeric(model.ChildNum))
                {
                    str.Append("<span>");
                    bool IsView = true;
                    // The permission rule: a restricted user sees an input only for ids in the
                    // allowed list, and an empty list hides every input. The label is written
                    // either way.
                    if (PassType.Equals("1"))
                    {
                        if (!Roles.GetRolePer())
                        {
                            if (UserCatepermission.Count > 0)
                            {
                                if (UserCatepermission.Find(upc => upc.ClassID == model.SpecialId) == null)
                                {
                                    IsView = false;
                                }
                            }
                            else
                            {
                                IsView = false;
                            }
                        }

                    }
                    if (IsView)
                    {
                        switch (Action.ToLower())
                        {
                            case "radio":
                                str.Append("<input onclick='event.cancelBubble=true;' type=\"radio\"" + CheckedStr + " Name=\"" + global::System.Web.HttpUtility.HtmlAttributeEncode(Name) + "\" id=\"FSpecialid_" + model.SpecialId + "\" value=\"" + model.SpecialId + "\">");
                                break;
                            case "checkbox":
                                // SpecialID may be a comma list. Wrapping both sides in commas
                                // tests exact membership, so "3,12" ticks 12 but not 2 or 1.
                                str.Append("<input onclick='event.cancelBubble=true;' type=\"checkbox\"" + CheckedStr + " Name=\"" + global::System.Web.HttpUtility.HtmlAttributeEncode(Name) + "\" " + ((("," + SpecialID + ",").Contains("," + model.SpecialId + ",")) ? "Checked" : "") + " id=\"FSpecialid_" + model.SpecialId + "\" value=\"" + model.SpecialId + "\">");
                                break;

                        }
                    }
                    str.Append("<label for=\"FSpecialid_" + model.SpecialId + "\">" + model.SpecialName + "</label></span>");

                }
                else
                {
                    str.Append("<span>" + model.SpecialName + "</span>");
                    str.Append("<ul class=\"ajax\">");
                    str.Append("<li>");
                    // The braces text is read by the tree script as the address that loads this
                    // node's children. Name is URL-encoded; the other values are added as they
                    // are.
                    str.Append("{url:Special/Lists_Tree.aspx?&PassType=" + PassType + "&Type=" + Type + "&ModelId=" + ModelID + "&Specialid=" + SpecialID + "&action=" + Action + "&Name=" + global::System.Web.HttpUtility.UrlEncode(Name) + "&Parentid=" + model.SpecialId + "}");
                    str.Append("</li>");
                    str.Append("</ul>");

                }
                str.Append("</li>");
            }
            return str.ToString();
        }
        /// <summary>
        /// 显示下级类别列表（包括无子类的选项）
        /// </summary>
        /// <param name="Type">专题栏目的使用类型：0内部 1外部</param>
        /// <param name="SpecialID">当前编辑的专题栏目ID</param>
        /// <param name="ParentID">查阅的选中专题栏目节点ID</param>
        /// <param name="ModelID">当前编辑的专题栏目的模型ID</param>
        /// <param name="Action"></param>
        /// <param name="Name"></param>
        /// <param name="PassType"></param>
        /// <returns></returns>
        public string ViewLiAll(string Type, string SpecialID, string ParentID, string ModelID, string Action, string Name, string PassType)
        {
            // Works like ViewLi, except that every node gets an input whether or not it has
            // children. Its sublist URL adds select=all and leaves out PassType.
            StringBuilder str = new StringBuilder();
            List<Model.Admin.Manager.UserPermissionsCatagroy> UserCatepermission = new List<Model.Admin.Manager.UserPermissionsCatagroy>();
            string CheckedStr = "";
            List<Web.Model.Admin.Special> SpecialModelList = Special_Option(Type, ParentID);
            if (PassType.Equals("1"))
            {
                if (!Roles.GetRolePer())
                {
                    UserCatepermission = CatagroyPermissions.UserCateSpeClassID("1");
                }
            }
            foreach (Web.Model.Admin.Special model in SpecialModelList)
            {

                str.Append("<li id='" + model.SpecialId + "'>");
                CheckedStr = " disabled=\"disabled\"";
                if (ModelID.Length == 0 || ModelID == model.ModelId)
                {
                    if (model.Type.Equals("0"))
                    {
                        CheckedStr = "";
                    }
                }
                str.Append("<span>");
                bool IsView = true;
                if (PassType.Equals("1"))
                {
                    if (!Roles.GetRolePer())
                    {
                        if (UserCatepermission.Count > 0)
                        {
                            if (UserCatepermission.Find(upc => upc.ClassID == model.SpecialId) == null)
                            {
                                IsView = false;
                            }
                        }
                        else
                        {
                            IsView = false;
                        }
                    }
                }
                if (IsView)
                {
                    switch (Action.ToLower())
                    {
                        case "radio":
                            str.Append("<input onclick='event.cancelBubble=true;' type=\"radio\"" + CheckedStr + " Name=\"" + global::System.Web.HttpUtility.HtmlAttributeEncode(Name) + "\" id=\"FSpecialid_" + model.SpecialId + "\" value=\"" + model.SpecialId + "\">");
                            break;
                        case "checkbox":
                            str.Append("<input onclick='event.cancelBubble=true;' type=\"checkbox\"" + CheckedStr + " Name=\"" + global::System.Web.HttpUtility.HtmlAttributeEncode(Name) + "\" " + ((("," + SpecialID + ",").Contains("," + model.SpecialId + ",")) ? "Checked" : "") + " id=\"FSpecialid_" + model.SpecialId + "\" value=\"" + model.SpecialId + "\">");
                            break;

                    }
                }
                if (!fun.pnumeric(model.ChildNum))
                {
                    str.Append("<label for=\"FSpecialid_" + model.SpecialId + "\">" + model.SpecialName + "</label></span>");

                }
                else
                {
                    // Parent nodes get the same label as leaves here, followed by the lazy-load
                    // sublist.
                    str.Append("<label for=\"FSpecialid_" + model.SpecialId + "\">" + model.SpecialName + "</label></span>");
                    str.Append("<ul class=\"ajax\">");
                    str.Append("<li>");
                    str.Append("{url:Special/Lists_Tree.aspx?Type=" + Type + "&select=all&ModelId=" + ModelID + "&Specialid=" + SpecialID + "&action=" + Action + "&Name=" + global::System.Web.HttpUtility.UrlEncode(Name) + "&Parentid=" + model.SpecialId + "}");
                    str.Append("</li>");
                    str.Append("</ul>");

                }
                str.Append("</li>");
            }
            return str.ToString();
        }
        /// <summary>
        /// 显示子类
        /// </summary>
        /// <param name="Type">专题栏目的使用类型：0内部 1外部 为空查询所有</param>
        /// <param name="ParentID">节点ID</param>
        /// <returns></returns>
        public List<Web.Model.Admin.Special> Special_Option(string Type, string ParentID)
        {
            // Type and ParentID go through fun.IsZero before they are put into the filter. An
            // empty Type lists children of every type under the parent.
            List<Web.Model.Admin.Special> SpecialModelList = new List<Web.Model.Admin.Special>();
            if (Type.Length > 0)
            {
                SpecialModelList = SpecialBLL.ReadAllBasicList("Type=" + fun.IsZero(Type) + " and ParentId=" + fun.IsZero(ParentID) + "");
            }
            else
            {
                SpecialModelList = SpecialBLL.ReadAllBasicList("ParentId=" + fun.IsZero(ParentID) + "");
            }
            return SpecialModelList;
        }

        /// <summary>
        /// Loads the record into the ref argument and returns false when Read gives null. On
        /// failure the caller's variable is also set to null, so it must not be used afterwards.
        /// </summary>
        public bool ViewOne(ref Web.Model.Admin.Special SpecialModel, string SpecialID)
        {
            bool IsTrue = true;
            SpecialModel = SpecialBLL.Read(SpecialID);
            if (SpecialModel == null)
            {
                IsTrue = false;
            }
            return IsTrue;
        }

        /// <summary>
        /// 后台专题栏目查询
        /// </summary>
        /// <returns></returns>
        public string View(string ParentID, string ParentName)
        {
            // The BLL returns the grid text with a placeholder "M<id>M" for each row and fills dt
            // with the rows. Each placeholder is then replaced with a four-character permission
            // mask.
            bool GetRolePer = Roles.GetRolePer();
            DataTable dt = new DataTable();
            string strReturn = SpecialBLL.ReadList(SiteInfo.GetPageSize(), GetRolePer, Users.GetUserInfo().RoleIDS, ParentID, ParentName, ref dt);

            bool ViewMng = true;
            bool ViewEdit = false;
            bool ViewAdd = true;
            bool ViewDel = true;
            StringBuilder strRoleValue = new StringBuilder();
            foreach (DataRow dr in dt.Rows) //循环数据
            {
                // The builder is emptied for each row, so one row's mask never carries into the
                // next.
                strRoleValue.Remove(0, strRoleValue.Length);
                if (GetRolePer)
                {
                    // A role with full rights gets "1111" for every row.
                    strRoleValue.Append("1111");
                }
                else
                {
                    // The flags are reset for each row. The first AddContent call fills manage,
                    // add and delete; the second, with true, fills edit. The mask order is manage,
                    // add, delete, edit, so only edit being denied gives "1110".
                    ViewMng = true;
                    ViewEdit = false;
                    ViewAdd = true;
                    ViewDel = true;
                    CatagroyPermissions.AddContent(dr["SpecialID"].ToString(), "1", false,ref ViewMng, ref ViewEdit, ref ViewAdd, ref ViewDel);
                    if (ViewMng)
                    {
                        strRoleValue.Append("1");
                    }
                    else
                    {
                        strRoleValue.Append("0");
                    }
                    //添加下级
                    if (ViewAdd)
                    {
                        strRoleValue.Append("1");
                    }
                    else
                    {
                        strRoleValue.Append("0");
                    }
                    //删除权限
                    if (ViewDel)
                    {
                        strRoleValue.Append("1");
                    }
                    else
                    {
                        strRoleValue.Append("0");
                    }
                    ViewEdit = false;
                    CatagroyPermissions.AddContent(dr["SpecialID"].ToString(), "1", true,ref ViewMng, ref ViewEdit, ref ViewAdd, ref ViewDel);
                    if (ViewEdit)
                    {
                        strRoleValue.Append("1");
                    }
                    else
                    {
                        strRoleValue.Append("0");
                    }
                }
                // For example, row 12 turns "M12M" into its mask, such as "1110".
                strReturn = strReturn.Replace("M" + dr["SpecialID"].ToString() + "M", strRoleValue.ToString());
            }
            dt.Dispose();
            return strReturn;
        }
        /// <summary>
        /// 修改时一定要将"Special,ContentUrl.."返回用于,生成
        /// </summary>
        /// <param name="SpecialID"></param>
        /// <returns></returns>
        public string CreateSpecial(string SpecialID)
        {
            // Returns array text of query strings for regeneration, such as
            // "['Type=Special&SpecialId=3','Type=Special&SpecialId=7']", or "" when nothing
            // qualifies.
            string RtStr = "";
            StringBuilder str = new StringBuilder();
            List<Web.Model.Admin.Special> SpecialModelList = new List<Web.Model.Admin.Special>();
            // The id list is used only when it is made of digits and commas alone. Any other input
            // leaves the list empty and returns "".
            if (!string.IsNullOrEmpty(SpecialID) && global::System.Text.RegularExpressions.Regex.IsMatch(SpecialID, "^[0-9,]+$"))
            {
                SpecialModelList = SpecialBLL.ReadAllBasicList(" Specialid in (" + SpecialID + ")");
            }
            if (SpecialModelList.Count > 0)
            {
                foreach (Web.Model.Admin.Special Model in SpecialModelList)
                {
                    //专题首页
                    if (!string.IsNullOrEmpty(Model.Index_Tem) && !string.IsNullOrEmpty(Model.SpecialUrl) || !string.IsNullOrEmpty(Model.List_Tem) && !string.IsNullOrEmpty(Model.ListUrl))
                    {
                        // A special is included when it has an index template with a URL, or a
                        // list template with a URL; && binds before ||.
                        str.Append("'Type=Special&SpecialId=" + Model.SpecialId + "',");
                    }
                }
                if (str.Length > 0)
                {
                    RtStr += "[" + str.ToString().TrimEnd(',') + "]";
                }
            }
            return RtStr;
        }
        #endregion
        /// <summary>
        /// 静态方法，读取专题绑定的模型id
        /// </summary>
        /// <param name="specialid"></param>
        /// <returns></returns>
        public static string GetSpecial_Model(string specialid)
        {
            // Reads the model bound to the special, with SiteInfo.CacheTime like the other static
            // getters.
            Web.BLL.Admin.Special bll = new Web.BLL.Admin.Special();
            return bll.Read_Special_Model(specialid, SiteInfo.CacheTime);
        }
        #region 生成专题内容页
        /// <summary>
        /// 生成专题历下的文章静态
        /// </summary>
        /// <param name="html"></param>
        /// <param name="SpecialID">专题</param>
        /// <param name="ResponseFileName">生成文件名</param>
        /// <param name="ContentType"></param>
        /// <param name="Str"></param>
        public void ModelSpecial(CmsHtml.Html html, string SpecialID, string ResponseFileName, string ContentType)
        {
            // Calls the full overload with an empty extra array.
            ModelSpecial(html, SpecialID, ResponseFileName, ContentType, new string[] { });
        }
        public void ModelSpecial(CmsHtml.Html html, string SpecialID, string ResponseFileName, string ContentType, string[] Str)
        {
            
            // Generates static pages for SpecialID and its whole subtree, using the same
            // comma-wrapped ParentPath match as Del. For each special it resolves the domain,
            // writes the index and list pages, runs HTML auto tasks, reports progress and then
            // writes the content pages.
            List<Web.Model.Admin.Special> SpecialModelList = new List<Web.Model.Admin.Special>();
            if (fun.pnumeric(SpecialID))
            {
                SpecialModelList = SpecialBLL.ReadAllBasicList("(','+ParentPath+',') like '%," + SpecialID + ",%' or specialid=" + SpecialID);
            }
            int CountAll = SpecialModelList.Count;
            if (CountAll > 0)
            {
                string domain_name = "";
                string doid = "";
                string domain_path = "";
                for (int j = 0; j < CountAll; j++)
                {
                    // Each special resolves its own domain through DoMain, so descendants without
                    // a domain use their nearest ancestor's.
                    doid = DoMain(SpecialModelList[j].SpecialId);
                    Domain.GetDomain(doid, ref domain_name, ref domain_path);
                    try
                    {
                        //利用专题生成 x_special.html 信息
                        CreateSpecial(html, SpecialModelList[j].SpecialId, SpecialModelList[j].SpecialUrl, SpecialModelList[j].Index_Tem, SpecialModelList[j].ListUrl, SpecialModelList[j].List_Tem, doid, domain_name, domain_path, ResponseFileName);
                        //执行 专题栏目生成静态[如果栏目包含Html生成规则]
                        AutoTask.HtmlCreateHtml(1, SpecialModelList[j].SpecialId);
                    }
                    catch (Exception ek)
                    {
                        // An error for one special is logged only in interactive mode, when
                        // ResponseFileName is empty. It does not stop the loop, and content
                        // generation below still runs for that special.
                        if (ResponseFileName.Length == 0)
                        {
                            Error.WriteError(Language.Language.getKeyValue("专题") + "：Classid=" + SpecialModelList[j].SpecialId);
                            Error.WriteError(ek);
                        }
                    }
                    finally
                    {
                        if (ResponseFileName.Length == 0)
                        {
                            // In interactive mode, a script that calls parent.CreateHtmlTree with
                            // the zero-based j and the total is written and flushed after each
                            // special, so the page can show progress. CreateContent below gets
                            // j+1.
                            global::System.Web.HttpContext.Current.Response.Write("<script type=\"text/javascript\">parent.CreateHtmlTree(" + j.ToString() + "," + CountAll.ToString() + ");</script>");
                            global::System.Web.HttpContext.Current.Response.Flush();
                        }
                    }
                    //栏目内容生成
                    Arti.CreateContent(html, ResponseFileName, SpecialModelList[j].SpecialId, doid, domain_name, domain_path, SpecialModelList[j].ModelId, ContentType, Str, "1", j+1, CountAll);
                }
            }
        }
        #endregion

        #region 专题数据
        /// <summary>
        /// 返回当前专题横幅
        /// </summary>
        /// <param name="specialID"></param>
        public static string GetSpecialBanner(string specialID)
        {
            // Builds an HTML breadcrumb. Ancestors from ParentPath come first as links that call
            // SpecialList(id), in the order the BLL returns them, followed by the current name as
            // plain text.
            StringBuilder str = new StringBuilder();
            Web.Model.Admin.Special TModel = new Web.Model.Admin.Special();
            Web.BLL.Admin.Special bll = new Web.BLL.Admin.Special();
            TModel = bll.ReadAllBasic(specialID);

            if (TModel != null)
            {
                //有父栏目
                if (fun.pnumeric(TModel.ParentId))
                {
                    // The ancestor list is read only when ParentId is numeric, and ParentPath goes
                    // straight into the in(...) filter.
                    List<Web.Model.Admin.Special> spelist = bll.ReadAllBasicList(" specialID in (" + TModel.ParentPath + ")");
                    foreach (Web.Model.Admin.Special specialModel in spelist)
                    {
                        str.Append("<a href=\"#\" onclick=\"SpecialList(" + specialModel.SpecialId + ");return false;\">" + specialModel.SpecialName + "</a><span>&nbsp;>>&nbsp;</span>");
                    }
                }
                str.Append("<span>" + TModel.SpecialName + "</span>");
                TModel = null;
            }
            return str.ToString();
        }
        /// <summary>
        /// 下载页
        /// </summary>
        /// <param name="specialID"></param>
        /// <returns></returns>
        public static string GetSpecialBannerNoa(string specialID)
        {
            // Plain-text breadcrumb with " >> " between names. Unlike GetSpecialBanner, it runs
            // the ancestor query without checking ParentId.
            StringBuilder str = new StringBuilder();
            Web.Model.Admin.Special TModel = new Web.Model.Admin.Special();
            Web.BLL.Admin.Special bll = new Web.BLL.Admin.Special();
            TModel = bll.ReadAllBasic(specialID);

            if (TModel != null)
            {
                List<Web.Model.Admin.Special> slist = bll.ReadAllBasicList(" specialID in (" + TModel.ParentPath + ")");
                foreach (Web.Model.Admin.Special specialModel in slist)
                {
                    str.Append(specialModel.SpecialName + " >> ");
                }
                str.Append(TModel.SpecialName);
            }
            return str.ToString();
        }
        /// <summary>
        /// 获取父根ID
        /// </summary>
        /// <param name="Parentid"></param>
        /// <returns>返回父节点的id</returns>
        public static string GetParentid(string Parentid)
        {
            // Returns the last id in the special's ParentPath, which is its direct parent: "0,5,9"
            // gives "9". A path without a comma, such as "0" or "", gives "0".
            string RtStr = GetParentPath(Parentid);
            if (RtStr.Contains(","))
            {
                return RtStr.Substring(RtStr.LastIndexOf(",") + 1);
            }
            else
            {
                return "0";
            }
        }
        /// <summary>
        /// 属性设置
        /// </summary>
        /// <param name="id"></param>
        /// <param name="wordtype"></param>
        /// <returns></returns>
        public static string SetProperty(string Id, string wordtype)
        {
            // Flips a 0/1 field named by wordtype: "1" becomes "0", and anything else, including
            // "", becomes "1". Returns an icon tag for the new state, or "" when the update fails.
            string RtStr = "";
            Web.BLL.Admin.Special bll = new Web.BLL.Admin.Special();
            string use = bll.Read_FieldValue(wordtype, Id);
            if (use.Equals("1"))
            {
                use = "0";
            }
            else
            {
                use = "1";
            }
            if (bll.Update_FieldValue(wordtype, use, Id))
            {
                RtStr = "<img src=images/icon/" + ((use == "1") ? "true" : "false") + ".png width=16 height=16 hspace=3 vspace=3 />";
                Log.Add(LogType.Visible, "Special");
            }
            return RtStr;
        }
        /// <summary>
        /// 批量修改排序
        /// </summary>
        /// <param name="Id"></param>
        /// <param name="OrderID"></param>
        /// <returns></returns>
        public static string SetOrderID(string OrderID, string ClassID, string FieldID)
        {
            // The model comes from FieldID when that is numeric, otherwise from the special
            // ClassID. Without a numeric model id nothing is updated and "" is returned.
            StringBuilder str = new StringBuilder();
            string ModelID = "";
            if (fun.pnumeric(FieldID))
            {
                ModelID = Model_Field.GetFieldIDModelID(FieldID);//读取自有字段设置的模型ID
            }
            else if (fun.pnumeric(ClassID))
            {
                ModelID = GetModelId(ClassID);
            }
            if (fun.pnumeric(ModelID))
            {
                string TableName = Content.Model.GetModelTableName(ModelID);//找到模型ID对应的模型主表名称
                string OrderField = Model_Field.GetModelName(ModelID, "order", "");
                if (TableName.Length > 0 && !string.IsNullOrEmpty(OrderID))
                {
                    // Pairs are read two at a time. The first value goes through fun.IsZero, and
                    // the second is added to the result. For example, "2,31,1,40" updates with
                    // (2,"31") and (1,"40") and returns "31,40". The list must hold an even number
                    // of items.
                    string[] vals = OrderID.Split(',');
                    BLL.ModelTable bit = new BLL.ModelTable();
                    for (int i = 0; i < vals.Length; i += 2)
                    {
                        str.Append(vals[i + 1] + ",");
                        // The order field comes from the model settings and lives in the model
                        // table plus "_Special", the same table ModiyDoMain rewrites.
                        bit.Update_FieldValue(TableName + "_Special", OrderField,fun.IsZero(vals[i]), vals[i + 1]);
                    }
                }
            }
            return str.ToString().TrimEnd(',');
        }

        /// <summary>
        ///  生成专题内容页
        /// </summary>
        /// <param name="html"></param>
        /// <param name="ClassId"></param>
        /// <param name="SpecialUrl"></param>
        /// <param name="Index_Tem"></param>
        /// <param name="ListUrl"></param>
        /// <param name="List_Tem"></param>
        /// <param name="Xdomainid"></param>
        /// <param name="domainname"></param>
        /// <param name="DomainPath"></param>
        /// <param name="ResponseFileName"></param>
        public static void CreateSpecial(CmsHtml.Html html, string ClassId, string SpecialUrl, string Index_Tem, string ListUrl, string List_Tem, string Xdomainid, string domainname, string DomainPath, string ResponseFileName)
        {
            //是否有二级域名
            if (domainname.Length > 0)
            {
                // The flag tells the shared html object whether a domain name was resolved for
                // this special, before any page is written.
                html.IsTwoWebpath = true;//有二级域名
            }
            else
            {
                html.IsTwoWebpath = false;//若没有二级域名,全局路径变为异路径
            }
            //获取栏目的内容URL规则[专题列表(index)]
            string delUrl = SpecialUrl;
            string DomainDepthPath = "";
            // The index page is built only when the URL is set and the index template gives a
            // numeric List id.
            string TemindexID = Regxp.RegExpValue(Index_Tem, "List");
            if (delUrl.Length > 0 && fun.pnumeric(TemindexID))
            {
                //URL处理
                delUrl = NoTable.Domain.DelDomainName(delUrl, domainname, DomainPath, ref DomainDepthPath);
                // 全路径形式不效验物理路径存在性
                if (!delUrl.Contains("://") && !delUrl.StartsWith("//"))
                {
                    // DelDomainName removes the domain and sets DomainDepthPath by ref. Full URLs
                    // are then skipped, and relative ones get a leading slash, so "sp/a.html"
                    // becomes "/sp/a.html" before UrlFileName expands the name rule.
                    if (!delUrl.StartsWith("/"))
                    {
                        delUrl = "/" + delUrl;
                    }
                    delUrl = Arti.UrlFileName(delUrl);//格式化文件名规则
                    try
                    {
                        //专题首页生成
                        html.SetQuerystring = "?SpecialID=" + ClassId + "&ClassID=" + ClassId;
                        html.TemId = TemindexID;
                        html.FilePath = DomainDepthPath;
                        html.FileName = delUrl;
                        // After each CreateHtml, the files it produced are passed to CreateConSole
                        // with the template depth and the domain id.
                        html.CreateHtml();
                        //压缩文件
                        WebIIS.DoMain.CreateConSole(html.YQTemDepth, Xdomainid, html.CreateFileList);


                        //专题页分页最大页码生成
                        List<Web.Model.Admin.Tem.List> TemList = Web.UI.Admin.Tem.List.TemList(TemindexID);
                        // Each pagination template gets a file name that TemUrl builds from the
                        // expanded page URL. The same html object is reused, so only TemId,
                        // FilePath and FileName change and SetQuerystring carries over.
                        if (TemList.Count > 0)
                        {
                            foreach (Web.Model.Admin.Tem.List Model in TemList)
                            {
                                html.TemId = Model.Id;
                                html.FilePath = DomainDepthPath;
                                html.FileName = Web.UI.Admin.Tem.List.TemUrl(delUrl, Model.FileName);
                                html.CreateHtml();
                                //压缩文件
                                WebIIS.DoMain.CreateConSole(html.YQTemDepth, Xdomainid, html.CreateFileList);
                            }
                        }
                    }
                    catch (Exception ee)
                    {
                        // An exception stops the rest of the index section only. The list section
                        // below still runs.
                        Error.WriteError(ee);
                    }
                }
            }
            //获取栏目的内容URL规则[专题列表(List)]
            delUrl = ListUrl.Trim();
            // The list section repeats the same steps with the trimmed ListUrl and List_Tem.
            // DomainDepthPath is reset so that the value from the index run is not reused.
            DomainDepthPath = "";
            TemindexID = Regxp.RegExpValue(List_Tem, "List");
            if (delUrl.Length > 0 && fun.pnumeric(TemindexID))
            {
                //URL处理
                delUrl = NoTable.Domain.DelDomainName(delUrl, domainname, DomainPath, ref DomainDepthPath);
                // 全路径形式不效验物理路径存在性
                if (!delUrl.Contains("://") && !delUrl.StartsWith("//"))
                {
                    if (!delUrl.StartsWith("/"))
                    {
                        delUrl = "/" + delUrl;
                    }
                    delUrl = Arti.UrlFileName(delUrl);//格式化文件名规则
                    try
                    {
                        //专题列表生成
                        html.SetQuerystring = "?SpecialID=" + ClassId + "&ClassID=" + ClassId;
                        html.TemId = TemindexID;
                        html.FilePath = DomainDepthPath;
                        html.FileName = delUrl;
                        html.CreateHtml();
                        //压缩文件
                        WebIIS.DoMain.CreateConSole(html.YQTemDepth, Xdomainid, html.CreateFileList);


                        //专题页分页最大页码生成
                        List<Web.Model.Admin.Tem.List> TemList = Web.UI.Admin.Tem.List.TemList(TemindexID);
                        if (TemList.Count > 0)
                        {
                            foreach (Web.Model.Admin.Tem.List Model in TemList)
                            {
                                html.TemId = Model.Id;
                                html.FilePath = DomainDepthPath;
                                html.FileName = Web.UI.Admin.Tem.List.TemUrl(delUrl, Model.FileName);
                                html.CreateHtml();
                                //压缩文件
                                WebIIS.DoMain.CreateConSole(html.YQTemDepth, Xdomainid, html.CreateFileList);
                            }
                        }
                    }
                    catch (Exception ee)
                    {
                        // As in the index section, an error is logged and ends only the list pages
                        // for this special.
                        Error.WriteError(ee);
                    }
                }
            }
        }
        /// <summary>
        ///  查询当前专题在同级中的页码数
        /// </summary>
        /// <param name="SpecialID"></param>
        /// <param name="pagesize"></param>
        /// <returns></returns>
        public static string SpecialPath(string SpecialID, int pagesize)
        {
            // Siblings are the rows with the same parent, as found by GetParentid. ReadPage uses
            // SiteInfo.GetPageSize() and the order "OrderId, Specialid desc" to find which page
            // holds SpecialID.
            string RtStr = "1";
            string te_classid = fun.IsZero(GetParentid(SpecialID));
            RtStr = Web.BLL.Admin.PageMessage.ReadPage(SpecialID, SiteInfo.GetPageSize(), "Special", "SpecialID", " Parentid=" + te_classid, "order by OrderId,Specialid desc");
            return RtStr;
        }
        /// <summary>
        ///  快捷菜单
        /// </summary>
        /// <param name="SpecialID"></param>
        /// <returns></returns>
        public static string SpecialMenu(string SpecialID)
        {
            // Builds JS object literals {ClassID, ClassName, Depth} for each ancestor in
            // ParentPath, with names HTML-encoded.
            StringBuilder str = new StringBuilder();
            string specialpath = GetParentPath(SpecialID);
            if (specialpath.Length > 0)
            {
                // The query runs only when the path, without its commas, passes fun.pnumeric. A
                // path with other characters gives "".
                if (fun.pnumeric(specialpath.Replace(",", "")))
                {
                    Web.BLL.Admin.Special bll = new Web.BLL.Admin.Special();
                    List<Web.Model.Admin.Special> nslist = bll.ReadAllBasicList(" SpecialID in(" + specialpath + ")");
                    foreach (Web.Model.Admin.Special nameModel in nslist)
                    {
                        str.Append("{ClassID:" + nameModel.SpecialId + ",ClassName:'" + global::System.Web.HttpContext.Current.Server.HtmlEncode(nameModel.SpecialName) + "',Depth:" + nameModel.Depth + "},");
                    }
                }
            }
            return str.ToString().TrimEnd(',');
        }
        /// <summary>
        ///  专题同级菜单
        /// </summary>
        /// <param name="SpecialID"></param>
        /// <returns></returns>
        public static string SpecialSameGrade(string SpecialID)
        {
            // Builds up to about ten sibling entries around the current special. Entries from
            // AmList are written in reverse order, then the current special, then BmList in order.
            // WCount sets how many each side may use.
            StringBuilder str = new StringBuilder();
            Web.BLL.Admin.Special bll = new Web.BLL.Admin.Special();
            Web.Model.Admin.Special TModel = bll.ReadAllBasic(SpecialID);
            List<Web.Model.Admin.Special> AmList = new List<Web.Model.Admin.Special>();//大于当前编号的编号
            List<Web.Model.Admin.Special> BmList = new List<Web.Model.Admin.Special>();//小于当前编号的编号
            if (TModel != null)
            {
                string pclassId = TModel.ParentId;
                string ORDERID = TModel.OrderId;
                string CName = TModel.SpecialName;
                //是否超管
                if (Roles.GetRolePer())
                {
                    AmList = bll.ReadList_Top10Desc(pclassId, SpecialID);
                    BmList = bll.ReadList_Top10Asc(pclassId, SpecialID);
                }
                else
                {
                    //获取有权限的角色
                    Model.Admin.Manager.UserLogin umode = Users.GetUserInfo();
                    // A user without full rights gets siblings filtered by role ids, and only when
                    // RoleIDS without commas passes fun.pnumeric. Otherwise both lists stay empty
                    // and only the current special is written.
                    if (fun.pnumeric(umode.RoleIDS.Replace(",", "")))
                    {
                        AmList = bll.ReadList_Top10Desc(pclassId, SpecialID, umode.RoleIDS);
                        BmList = bll.ReadList_Top10Asc(pclassId, SpecialID, umode.RoleIDS);
                    }
                }
                int m_pagenum = AmList.Count; //总行数
                //大编号列表
                int WCount = 6;
                if (m_pagenum > 0)
                {
                    // When there are fewer than six entries on the BmList side, the AmList side
                    // may take the rest up to ten. With 3 entries in BmList, WCount is 7.
                    if (BmList.Count < 6)
                    {
                        WCount = 10 - BmList.Count;
                    }
                    for (int i = 0; i < m_pagenum && i < WCount; i++)
                    {
                        str.Append("{ClassID:" + AmList[m_pagenum - i - 1].SpecialId + ",ClassName:'" + fun.NoCon(fun.FNoSql(AmList[m_pagenum - i - 1].SpecialName)) + "'},");
                    }

                    // The BmList side then gets 6 if AmList has more than five items, otherwise 10
                    // - AmList.Count. For example, 2 items in AmList allow 8.
                    if (AmList.Count > 5)
                    {
                        WCount = 6;
                    }
                    else
                    {
                        WCount = 10 - AmList.Count;
                    }
                }
                else
                {
                    // With no AmList entries, the BmList side may use up to ten.
                    WCount = 10;
                }
                str.Append("{ClassID:" + SpecialID + ",ClassName:'" + fun.NoCon(fun.FNoSql(CName)) + "'},");
                //小编号列表
                m_pagenum = BmList.Count; //总行数
                //小编号列表
                for (int i = 0; i < m_pagenum && i < WCount; i++)
                {
                    str.Append("{ClassID:" + BmList[i].SpecialId + ",ClassName:'" + fun.NoCon(fun.FNoSql(BmList[i].SpecialName)) + "'},");
                }
            }
            return str.ToString().TrimEnd(',');
        }

        /// <summary>
        /// 生成专题
        /// </summary>
        /// <param name="ClassID"></param>
        /// <returns></returns>
        public static string CreateClass(string ClassID)
        {
            // Returns a CreateHtml call that covers the ancestors and the special itself. Path
            // "0,5" with id 9 gives specialid:'0,5,9', and an empty path gives just the id.
            string RtStr = "";
            RtStr = GetParentPath(ClassID);
            //获取父类的列表
            if (RtStr.Length > 0)
            {
                RtStr = RtStr + "," + ClassID;
            }
            else
            {
                RtStr = ClassID;
            }
            RtStr = "CreateHtml({action:'special',specialid:'" + RtStr + "',Classid:'" + RtStr + "'},1);";
            return RtStr;
        }
        /// <summary>
        /// 更新子栏目指定模型的静态首页
        /// </summary>
        /// <param name="ClassID">栏目ID</param>
        /// <param name="Content_Tem">静态首页模板地址</param>
        /// <param name="Content_Url">静态首页uRL地址</param>
        public static void ModiyModelChild(string ClassID, string Content_Tem, string Content_Url)
        {
            // Only a numeric id reaches the BLL update of the content template and URL.
            if (fun.pnumeric(ClassID))
            {
                Web.BLL.Admin.Special bll = new Web.BLL.Admin.Special();
                bll.Update_AllContentTemUrl(Content_Tem, Content_Url, ClassID);
            }
        }
        /// <summary>
        /// 选择规则
        /// </summary>
        /// <param name="ClassID"></param>
        /// <returns></returns>
        public static string Info_SetupOption(string ClassID,string FieldType)
        {
            // The id list is the path plus the id. TrimStart drops the leading comma when the path
            // is empty, so "" + ",9" becomes "9".
            StringBuilder str = new StringBuilder();
            string ClassPath = GetParentPath(ClassID) + "," + ClassID;
            ClassPath = ClassPath.TrimStart(',');
            Web.BLL.Admin.Special bll = new Web.BLL.Admin.Special();
            List<Web.Model.Admin.ArtiFun.InfoSetupCategory> Model = bll.Read_InfoSetupCategory(ClassPath,FieldType);
            foreach (Web.Model.Admin.ArtiFun.InfoSetupCategory fModel in Model)
            {
                // Each option value is ClassID|IsAlone|IsExpand, and the option is selected when
                // it equals ClassID. The casts need every returned item to be an Info_Setup at
                // runtime.
                str.Append("<option value=\"" + ((Web.Model.Admin.ArtiFun.Info_Setup)fModel).ClassID + "|" + ((Web.Model.Admin.ArtiFun.Info_Setup)fModel).IsAlone + "|" + ((Web.Model.Admin.ArtiFun.Info_Setup)fModel).IsExpand + "\"" + (ClassID.Equals(((Web.Model.Admin.ArtiFun.Info_Setup)fModel).ClassID) ? " selected=\"selected\"" : "") + ">");
                // Indentation repeats one "│" group per Depth level, so Depth must parse as an
                // int.
                str.Append(fun.RepeatString("│&nbsp;&nbsp;&nbsp;", int.Parse(fModel.Depth)));
                str.Append("└" + fModel.ClassName);
                str.Append("</option>");
            }
            return str.ToString();
        }
        /// <summary>
        /// 更新选择规则
        /// </summary>
        /// <param name="ClassID"></param>
        /// <param name="FieldType"></param>
        /// <returns></returns>
        public static string Info_SetupOptionUpdate(string ClassID,  string FieldType)
        {
            StringBuilder str = new StringBuilder();
            string ClassPath = GetParentPath(ClassID) + "," + ClassID;
            ClassPath = ClassPath.TrimStart(',');
            Web.BLL.Admin.Special bll = new Web.BLL.Admin.Special();
            List<Web.Model.Admin.ArtiFun.InfoSetupCategory> Model = bll.Read_InfoSetupCategory(ClassPath, FieldType);
            foreach (Web.Model.Admin.ArtiFun.InfoSetupCategory fModel in Model)
            {
                // Options are disabled unless both IsAlone and IsExpand are non-empty, and
                // selection requires the same. Items with IsAlone get a localized marker after the
                // name.
                str.Append("<option value=\"" + ((Web.Model.Admin.ArtiFun.Info_Setup)fModel).ClassID + "\"" + ((((Web.Model.Admin.ArtiFun.Info_Setup)fModel).IsAlone.Length > 0 && ((Web.Model.Admin.ArtiFun.Info_Setup)fModel).IsExpand.Length > 0 ? "" : " disabled=\"true\"")) + (ClassID.Equals(((Web.Model.Admin.ArtiFun.Info_Setup)fModel).ClassID) && ((Web.Model.Admin.ArtiFun.Info_Setup)fModel).IsAlone.Length > 0 && ((Web.Model.Admin.ArtiFun.Info_Setup)fModel).IsExpand.Length > 0 ? " selected=\"selected\"" : "") + ">");
                str.Append(fun.RepeatString("│&nbsp;&nbsp;&nbsp;", int.Parse(fModel.Depth)));
                str.Append("└" + fModel.ClassName + ((((Web.Model.Admin.ArtiFun.Info_Setup)fModel).IsAlone.Length > 0 ? "&nbsp;&nbsp;[" + Language.Language.getKeyValue("有规则") + "]" : "")));
                str.Append("</option>");
            }
            return str.ToString();
        }
        #endregion
    }
}
