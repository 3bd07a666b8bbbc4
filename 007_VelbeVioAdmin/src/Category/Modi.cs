/*
 * Edits one category record for the admin UI. It first checks that ClassId is numeric, then checks
 * the caller's category permissions, then loads the record. With action "save" it reads the posted
 * form and validates it. It then normalizes the URLs, checks the record through Isexist, stores it
 * with Modiy, runs a chain of follow-up updates and writes a script that redraws the edited row in
 * the tree. With any other action it copies the stored record into the protected fields that the
 * page markup reads. On that path it splits the composed template and style strings back into
 * their parts and rewrites URLs for a bound domain. Error branches write an alert through
 * WindowsReturn and end the response.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI;
using Web.Model.Admin;
using Web.Model.Admin.Manager;
using Web.Language;
using Web.UI;
using Base.Fun;
using Web.UI.Admin;
using Web.UI.Admin.Manager;
using VelbeVio.Window;
using Web.UI.Admin.Tem;
using Web.Model.Admin.Content;
using Web.UI.Admin.System;
using Web.Model.BasicEnum;
using Web.UI.Admin.Content;
using Base;

namespace VelbeVio.Admin.Category
{
    /// <summary>
    /// 修改栏目
    /// </summary>
    public class Modi : Web.UI.Permissions
    {
        //栏目编号
        protected string ClassId = "";
        //模型编号
        protected string Modelid = "";
        //父栏目编号
        protected string ParentID = "";
        //列表模板
        protected Web.UI.Admin.Tem.Class clist = new Web.UI.Admin.Tem.Class();
        //内容模板
        protected Web.UI.Admin.Tem.List list = new Web.UI.Admin.Tem.List();
        //栏目名称
        protected string classname = "";
        //绑定域名
        protected string domainid = "0";
        //显示效果
        protected string property = "";
        //栏目类型
        protected string Type = "";
        //栏目Url
        protected string classurl = "";
        //列表Url
        protected string listurl = "";
        //栏目简介
        protected string content = "";
        //导读
        protected string summary = "";
        //栏目图片
        protected string picurl = "";
        //栏目大图
        protected string classpic = "";
        //导航菜单
        protected string isnavi = "";
        //页面标题
        protected string pagetitle = "";
        //页面关键词
        protected string pagekeyword = "";
        //页面简介
        protected string pagedescription = "";
        //栏目首页模板
        protected string index_tem = "";
        //栏目列表模板
        protected string list_tem = "";
        //栏目内容模板
        protected string content_tem = "";
        //内容URL
        protected string content_url = "";
        //绑定模型
        protected string class_model = "";
        //栏目工作流程
        protected string WorkFlowID = "";
        //栏目首页栏目模板
        protected string index_tem_class = "";
        //栏目首页列表模板
        protected string index_tem_list = "";
        //栏目列表栏目模板
        protected string list_tem_class = "";
        //栏目列表列表模板
        protected string list_tem_list = "";
        //栏目内容栏目模板
        protected string content_tem_class = "";
        //栏目内容列表模板
        protected string content_tem_list = "";
        //文字颜色
        protected string property_color = "";
        //文字粗细
        protected string property_bold = "";
        //域名
        protected string domainstring = " id=\"DoMainId\" name=\"DoMainId\"";
        //栏目数目
        protected string childnum = "0";
        //生成栏目页方式
        protected int IsCreateHtml = 1;
        //是否启用独立域名
        protected string IsCreateString = "";
        //权限继承
        protected string IsPrivileges = "";
        //上传 URL
        protected string UploadUrl = "";
        //上传 网址
        protected string UploadWebUrl = "";
        //是否允许加载Word
        protected string IsOpenWord = "";
        //模态窗口大小
        protected string WinWidth = "0";
        /// <summary>
        /// WinHeight and WinMove are filled with WinWidth by Model_Setup.getSetup through ref on
        /// the display path only; on save the posted WinWidth, WinHeight and WinMove values go
        /// straight into Model_Setup.setSetup without passing through these fields.
        /// </summary>
        protected string WinHeight = "0";
        protected string WinMove = "0";
        /// <summary>
        /// Only set from siModel.HtmlExt when the site's IsCreateHtml is not 0; when HTML
        /// generation is off it stays empty.
        /// </summary>
        protected string CreateFileExt = "";
        //栏目类型模型
        protected Category_Type ctModel = new Category_Type();
        protected void Page_Load(object sender, EventArgs e)
        {
            // ClassId passes through fun.IsZero before the pnumeric check; any value that then
            // fails pnumeric skips everything and ends at the parameter error alert at the bottom
            // of the method.
            ClassId = fun.IsZero(Fetch.getpost("ClassId"));
            //接收程序类型
            string action = Fetch.getpost("action");
            //编号必须为数字
            if (fun.pnumeric(ClassId))
            {
                //判断 是否具有添加栏目的权限
                if (Web.UI.Admin.Manager.CatagroyPermissions.AddContent(ClassId, "0", false, ref IsOperate, ref IsAdd, ref IsModi, ref IsDel, ref IsAudit, ref IsOrder))
                {
                    // Site settings decide the Word option, HTML generation mode, upload paths and
                    // size limits, and the content URL rule checked during save.
                    Web.Model.Admin.System.SiteInfo siModel = new SiteInfo().GetInfo();
                    IsOpenWord = siModel.IsOpenWord;
                    IsCreateHtml = siModel.IsCreateHtml;
                    // IsCreateHtml 0 puts disabling attribute text into IsCreateString for the
                    // markup and leaves CreateFileExt empty; any other value takes the file
                    // extension from HtmlExt instead.
                    if (IsCreateHtml.Equals(0))
                    {
                        IsCreateString = " disabled=\"disabled\" style=\"color:#ACA899\"";
                    }
                    else
                    {
                        CreateFileExt = siModel.HtmlExt;
                    }
                    // Upload path and picture domain are exposed to the page only when
                    // IsOpenSecondDomain is 1; otherwise both stay empty strings.
                    if (siModel.IsOpenSecondDomain.Equals(1))
                    {
                        UploadUrl = siModel.UpFilePath;
                        UploadWebUrl = siModel.PicDomainUrl;
                    }
                    // cat does the data work; ca is the model that ViewOne fills by ref and that
                    // the save path later edits in place and hands back to Modiy.
                    Web.UI.Admin.Category cat = new Web.UI.Admin.Category();
                    Web.Model.Admin.Category ca = new Web.Model.Admin.Category();
                    //查找相应的栏目信息
                    if (cat.ViewOne(ref ca, ClassId))
                    {
                        //栏目类型模型
                        ctModel = CategoryType.getCateType(ca.CateType.ToString(),0);
                        // Only the exact string "save" takes the save path; any other action,
                        // including an empty one, falls to the display branch that fills the form
                        // fields.
                        if (action.Equals("save"))
                        {
                            //栏目类型
                            Type = fun.IsZero(Fetch.post("Type").Trim());
                            //绑定域名
                            domainid = fun.IsZero(Fetch.post("domainid"));
                            //栏目名称
                            classname = fun.NoCon(Fetch.post("ClassName"));
                            //字体颜色
                            property_color = fun.NoCon(Fetch.post("Property_Color"));
                            //字体粗细
                            property_bold = fun.NoCon(Fetch.post("Property_Bold"));
                            //栏目工作流
                            WorkFlowID = fun.IsZero(Fetch.post("WorkFlowID"));
                            //栏目Url
                            classurl = fun.NoCon(Fetch.post("ClassUrl"));
                            //列表Url
                            listurl = fun.NoCon(Fetch.post("ListUrl"));
                            //栏目简介
                            content = fun.NoCon(Server.UrlDecode(Fetch.post("Content" + Type)));
                            //导读
                            summary = fun.NoCon(Server.UrlDecode(Fetch.post("Summary" + Type)));
                            //是否导航菜单
                            isnavi = fun.IsZero(Fetch.post("IsNavi"));
                            //页面标题
                            pagetitle = fun.NoCon(HttpContext.Current.Server.UrlDecode(Fetch.post("PageTitle")));
                            //关键词
                            pagekeyword = fun.NoCon(HttpContext.Current.Server.UrlDecode(Fetch.post("PageKeyWord")));
                            //描述
                            pagedescription = fun.NoCon(HttpContext.Current.Server.UrlDecode(Fetch.post("PageDescription")));
                            //栏目首页模板
                            index_tem_class = fun.IsZero(Fetch.post("Index_Tem_Classid"));
                            //栏目首页列表模板
                            index_tem_list = fun.IsZero(Fetch.post("Index_Tem_Listid"));
                            //栏目类型的权限
                            string ClassCompetence = fun.IsZero(Fetch.post("ClassCompetence"));
                            //栏目 继承权限
                            string IsPrivileges = fun.IsZero(Fetch.post("IsPrivileges"));
                            //绑定首页模板
                            if (fun.pnumeric(index_tem_list))
                            {
                                // Composed only when the list template id passes pnumeric, e.g.
                                // class 5 and list 12 give "Class:5;List:12;". Otherwise index_tem
                                // stays empty, which also skips the class URL normalization below.
                                // The display branch reads this string back with RegExpValue using
                                // the keys "Class" and "List".
                                index_tem = "Class:" + index_tem_class + ";" + "List:" + index_tem_list + ";";
                            }
                            //栏目列表模板
                            list_tem_class = fun.IsZero(Fetch.post("List_Tem_Classid"));
                            //栏目列表列表模板
                            list_tem_list = fun.IsZero(Fetch.post("List_Tem_Listid"));
                            //绑定模板
                            if (fun.pnumeric(list_tem_list))
                            {
                                // Same "Class:x;List:y;" form as the index template; stays empty
                                // unless the list id is numeric, and an empty list_tem skips the
                                // list URL normalization.
                                list_tem = "Class:" + list_tem_class + ";" + "List:" + list_tem_list + ";";
                            }
                            //栏目内容模板
                            content_tem_class = fun.IsZero(Fetch.post("Content_Tem_Classid"));
                            //栏目内容列表模板
                            content_tem_list = fun.IsZero(Fetch.post("Content_Tem_Listid"));
                            //绑定内容模板
                            if (fun.pnumeric(content_tem_list))
                            {
                                // Same form again; an empty content_tem skips the content URL
                                // checks, including the [SystemCreateID] rule.
                                content_tem = "Class:" + content_tem_class + ";" + "List:" + content_tem_list + ";";
                            }
                            //内容Url
                            content_url = fun.NoCon(Fetch.post("Content_Url"));
                            //绑定模型
                            class_model = fun.NoCon(Fetch.post("FieldID"));
                            //显示效果
                            if (property_color.Length > 0)
                            {
                                // Style string built in order colour then weight, e.g. "#f00" and
                                // "bold" give "Color:#f00;font-weight:bold;". With only a weight,
                                // property starts at "font-weight:".
                                property = "Color:" + property_color + ";";
                            }
                            if (property_bold.Length > 0)
                            {
                                // Appended with += so it follows any colour part; the display
                                // branch later pulls both parts back out by the keys "Color" and
                                // "font-weight".
                                property += "font-weight:" + property_bold + ";";
                            }
                            //验证栏目名称
                            if (classname.Length == 0)
                            {
                                // The field label comes from Config.ViewConfigName using the
                                // stored ca.Type rather than the posted Type, and is placed into
                                // the localized message format.
                                WindowsReturn.WindowsReturnAlert(string.Format(Language.getKeyValue("错误：必须填写！"), Web.UI.Admin.Config.ViewConfigName(ctModel, int.Parse(ca.Type), "0", ca.ClassId, Web.Model.Admin.ConfigField.ClassName)), "ClassName");
                                Response.End();
                            }
                            //验证栏目类型
                            //验证类别
                            if (Type.Equals("2") && classurl.Length == 0)
                            {
                                // Category type "2" cannot be saved without a ClassUrl; other
                                // types accept an empty one.
                                WindowsReturn.WindowsReturnAlert(string.Format(Language.getKeyValue("错误：必须填写！"), Web.UI.Admin.Config.ViewConfigName(ctModel, int.Parse(ca.Type), "0", ca.ClassId, Web.Model.Admin.ConfigField.ClassUrl)), "ClassUrl");
                                Response.End();
                            }
                            //模型参数
                            if (class_model.Length > 0 && !fun.pnumeric(class_model.Replace(",", "")))
                            {
                                // class_model is a comma-separated id list checked by removing the
                                // commas and testing the rest as a number, e.g. "3,7" becomes "37"
                                // and passes, while "3,a" fails. An empty value is allowed.
                                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：{模型参数}相关参数不正确。"));
                                Response.End();
                            }
                            //验证栏目首页
                            if (index_tem.Length > 0 && classurl.Length > 0)
                            {
                                // Backslashes become forward slashes, and a relative path gets a
                                // leading slash, e.g. "news\index" becomes "/news/index". Values
                                // containing "://" or starting with "//" or "/" keep their start.
                                classurl = classurl.Replace("\\", "/");
                                if (!classurl.Contains("://") && !classurl.StartsWith("//") && !classurl.StartsWith("/")) classurl = "/" + classurl;
                            }
                            //验证栏目列表
                            if (list_tem.Length > 0 && listurl.Length > 0)
                            {
                                // Same normalization as the class URL, applied only when a list
                                // template string was composed.
                                listurl = listurl.Replace("\\", "/");
                                if (!listurl.Contains("://") && !listurl.StartsWith("//") && !listurl.StartsWith("/")) listurl = "/" + listurl;
                            }
                            //验证栏目内容
                            if (content_tem.Length > 0 && content_url.Length > 0)
                            {
                                // Slashes are normalized before the token check and the
                                // leading-slash step, so both see the converted string.
                                content_url = content_url.Replace("\\", "/");
                                //设置及验证================================================内容生成方式（静态地址、动态地址）
                                if (siModel.IsCreateHtml.Equals(2) && fun.Replace(content_url, "[SystemCreateID]", "").Equals(content_url))//需要验证
                                {
                                    // When the site's IsCreateHtml is 2, the content URL must hold
                                    // the literal "[SystemCreateID]". The check removes the token
                                    // with fun.Replace and treats an unchanged string as missing.
                                    WindowsReturn.WindowsReturnAlert(string.Format(Language.getKeyValue("错误：中必须存在“[SystemCreateID]”。"), Web.UI.Admin.Config.ViewConfigName(ctModel, int.Parse(ca.Type), "0", ca.ClassId, Web.Model.Admin.ConfigField.ContentUrl)), "Content_Url");
                                    Response.End();
                                }
                                // Same leading-slash rule as the class and list URLs; it runs
                                // after the token check, so the token can sit anywhere in the
                                // path.
                                if (!content_url.Contains("://") && !content_url.StartsWith("//") && !content_url.StartsWith("/")) content_url = "/" + content_url;
                            }
                            // These flags matter only after a successful Modiy: "1" pushes the
                            // content template to child categories or existing content, and any
                            // other value skips that step.
                            string ModiContentModel = fun.IsZero(Fetch.post("ModiContentModel"));
                            string ModiChildModel = fun.IsZero(Fetch.post("ModiChildModel"));
                            //编辑URL
                            cat.ModiyDomainUrl(ca, domainid, index_tem, classurl, list_tem, listurl);
                            // Posted values overwrite the loaded model here, so Isexist and Modiy
                            // both work on the edited record.
                            ca.ClassName = classname;
                            ca.DoMainId = domainid;
                            ca.Property = property;
                            ca.ClassUrl = classurl;
                            ca.ListUrl = listurl;
                            ca.Content = content;
                            ca.Summary = summary;
                            ca.IsNavi = isnavi;
                            ca.PageTitle = pagetitle;
                            ca.PageKeyWord = pagekeyword;
                            ca.PageDescription = pagedescription;
                            ca.Index_Tem = index_tem;
                            ca.List_Tem = list_tem;
                            ca.Content_Tem = content_tem;
                            ca.Class_Model = class_model;
                            ca.Content_Url = content_url;
                            // Uses the IsPrivileges declared inside the save block from the posted
                            // value; the protected field of the same name is only filled on the
                            // display path.
                            ca.IsPrivileges = IsPrivileges;
                            ca.WorkFlowID= WorkFlowID;
                            // Isexist returns a message string; an empty one lets the save go on,
                            // and anything else is written to the response unchanged further down.
                            string s = cat.Isexist(ref ca);
                            if (s.Length.Equals(0))
                            {
                                // When isH5 is true, both pictures come from file uploads checked
                                // against the site's path, extensions and size. Otherwise the
                                // posted text paths are stored as they are.
                                if (SiteInfo.isH5())
                                {
                                    string error = "";
                                    ca.PicUrl = Web.UI.Admin.UpFile.upFile("PicUrl", siModel.UpFilePath, siModel.UpFileExt, int.Parse(siModel.UpFileSize), false, "", "", "", ref error);
                                    // error is passed by ref and reused for the second upload; a
                                    // non-empty value from the first upload has already ended the
                                    // response before ClassPic is read.
                                    if (error.Length > 0)
                                    {
                                        WindowsReturn.WindowsReturnAlert(string.Format(Language.getKeyValue("错误："), Web.UI.Admin.Config.ViewConfigName(ctModel, int.Parse(ca.Type), "0", ca.ClassId, Web.Model.Admin.ConfigField.CategoryPicture)) + "," + error);
                                        Response.End();
                                    }
                                    ca.ClassPic = Web.UI.Admin.UpFile.upFile("ClassPic", siModel.UpFilePath, siModel.UpFileExt, int.Parse(siModel.UpFileSize), false, "", "", "", ref error);
                                    if (error.Length > 0)
                                    {
                                        WindowsReturn.WindowsReturnAlert(string.Format(Language.getKeyValue("错误："), Web.UI.Admin.Config.ViewConfigName(ctModel, int.Parse(ca.Type), "0", ca.ClassId, Web.Model.Admin.ConfigField.CategoryBigPicture)) + "," + error);
                                        Response.End();
                                    }
                                }
                                else
                                {
                                    ca.PicUrl = fun.NoCon(Fetch.post("PicUrl"));
                                    ca.ClassPic = fun.NoCon(Fetch.post("ClassPic"));
                                }
                                // All follow-up steps below run only when Modiy reports success
                                // with the caller's IsOperate flag.
                                if (cat.Modiy(ca, IsOperate))
                                {
                                    // Permission records are written for the saved category first.
                                    // ParentAdd then runs only when ClassCompetence is numeric,
                                    // passing along the posted inheritance flag.
                                    Web.UI.Admin.Manager.CatagroyPermissions.Add(ClassId, "0");
                                    if (fun.pnumeric(ClassCompetence))
                                    {
                                        Web.UI.Admin.Manager.CatagroyPermissions.ParentAdd(ClassId, "0", ClassCompetence, IsPrivileges);
                                    }
                                    // Child categories receive the saved content template and URL
                                    // only when the form sent ModiChildModel as "1".
                                    if (ModiChildModel.Equals("1"))
                                    {
                                        //修改子栏目
                                        Web.UI.Admin.Category.ModiyModelChild(ClassId, content_tem, content_url);
                                    }
                                    if (ModiContentModel.Equals("1"))
                                    {
                                        //修改内容
                                        Web.UI.Admin.Arti.ModiyModelContent(ClassId, "0", content_tem);
                                    }
                                    // View scheme sync and Config.Add run only for super admins;
                                    // other callers skip both.
                                    if (SuperAdmin)
                                    {
                                        //修改同步字段
                                        Web.UI.Admin.CategorySpecial_ViewScheme.Update("0", ClassId);
                                        Web.UI.Admin.Config.Add(ctModel, int.Parse(ca.Type), "0", ClassId);
                                    }
                                    //根据栏目顺序编号查询同父
                                    string byjs = cat.GetParentId(ca.OrderId);
                                    //修改所有栏目的模型字段
                                    Web.UI.Admin.Content.Model_Name.Upadate(ClassId, "0");
                                    //保存计划任务
                                    AutoTask.SaveCategorySpecialAutoTask(0, ClassId);
                                    //修改生成规则
                                    Web.UI.Admin.CategorySpecial_AssociateCreate.Save(ClassId, "0");
                                    //修改模态窗口大小
                                    Web.UI.Admin.Content.Model_Setup.setSetup(new Web.Model.Admin.Content.Model_Setup("0", ClassId, Fetch.post("WinWidth"), Fetch.post("WinHeight"), Fetch.post("WinMove")));
                                    //获取管理员栏目权限
                                    List<Web.Model.Admin.Manager.CatagroyPermissions> classpow = new List<Web.Model.Admin.Manager.CatagroyPermissions>();
                                    // Non-super admins pass their own category permission list to
                                    // ViewTreeData; super admins pass an empty list.
                                    if (!SuperAdmin)
                                    {
                                        classpow = cat.ReadDataUser();
                                    }
                                    //加载文档同步功能菜单
                                    string root = Base.Fun.Management.GetDirectory();
                                    // These three checks become "1"/"0" flags in the CategoryList
                                    // call, together with the page's own IsAdd, IsModi, IsLayout,
                                    // IsDel, IsOperate and IsOrder flags.
                                    bool IsArtiLists = Web.UI.Admin.Manager.Users.CheckPermission(root + "Arti/Lists.aspx", Web.Model.AdminFileType.OpenDoc);
                                    bool IsArtiAdd = Web.UI.Admin.Manager.Users.CheckPermission(root + "Arti/Add.aspx", Web.Model.AdminFileType.Add);
                                    bool IsArtiDel = Web.UI.Admin.Manager.Users.CheckPermission(root + "Arti/Del.aspx", Web.Model.AdminFileType.Del);
                                    //程序执行完毕
                                    Response.Write(Web.UI.Admin.Content.Model.RunFileName("Category", "0", "modi", ClassId, "", "", "", "", ""));
                                    //操作成功
                                    WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("修改成功！"));
                                    //内容模型绑定 
                                    string ContentModelBindUrl = "";
                                    // With the admin directory at the site root the bind URL is
                                    // absolute on the site's WebUrl; otherwise it is
                                    // root-relative. For example, a root of "/admin/" gives
                                    // "/TemResolve/ViewContent.aspx?action=cate".
                                    if (root.Equals("/"))
                                    {
                                        ContentModelBindUrl = siModel.WebUrl + "TemResolve/ViewContent.aspx?action=cate";
                                    }
                                    else
                                    {
                                        ContentModelBindUrl = "/TemResolve/ViewContent.aspx?action=cate";
                                    }
                                    // Output order is RunFileName's text, the success alert, then
                                    // one script block holding the TreeGridModi call for node
                                    // "#node-{Depth}-{ClassId}" and CreateClass's output. Unused
                                    // pictures are deleted after the block is closed.
                                    Response.Write("<script type=\"text/javascript\">");
                                    //载入树形列表
                                    Response.Write("TreeGridModi('.treeTable','" + byjs + "',CategoryList([" + cat.ViewTreeData(ca, SuperAdmin, classpow, siModel.IsCreateHtml) + "],null," + (IsAdd ? "1" : "0") + "," + (IsModi ? "1" : "0") + "," + (IsLayout ? "1" : "0") + "," + (IsDel ? "1" : "0") + "," + (IsOperate ? "1" : "0") + "," + (IsOrder ? "1" : "0") + "," + (IsArtiLists ? "1" : "0") + "," + (IsArtiAdd ? "1" : "0") + "," + (IsArtiDel ? "1" : "0") + ",'" + ContentModelBindUrl + "'," + ca.CateType + "," + ctModel.IsArti + "),'#node-" + ca.Depth + "-" + ca.ClassId + "');");
                                    //生成栏目
                                    Response.Write(Web.UI.Admin.CategorySpecial_AssociateCreate.CreateClass(ClassId, "0"));
                                    //结束标签
                                    Response.Write("</script>");
                                    //删除无用图片
                                    Arti_Pic.DelDarbage(Fetch.getpost("ImgListInput"), true);
                                }
                                else
                                {
                                    // A failed Modiy only writes this alert; the shared
                                    // Response.End below then stops the page.
                                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("修改失败！"));
                                }
                            }
                            else
                            {
                                // The duplicate-check message goes out unchanged, and no upload or
                                // save has been attempted at this point.
                                Response.Write(s);
                            }
                            // Every save outcome ends here, so the edit form markup is never
                            // rendered after a save attempt.
                            Response.End();
                        }
                        else
                        {
                            //模型编号
                            Modelid = ca.ModelId;
                            //判断当前模型是否已经被删除
                            if ("0".Equals(ca.Type) && string.IsNullOrEmpty(Web.UI.Admin.Content.Model.GetModelName(Modelid)))
                            {
                                // A type "0" category whose ModelId no longer resolves to a model
                                // name cannot be edited until its model is changed.
                                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：模型已经被删除，请更换栏目的模型。"));
                                Response.End();
                            }
                            //父栏目编号
                            ParentID = ca.ParentId;
                            //栏目名称
                            classname = HttpContext.Current.Server.HtmlEncode(fun.FNoCon(ca.ClassName));
                            //效果
                            property = ca.Property;
                            // Reverses the save-time format, e.g. "Color:#f00;font-weight:bold;"
                            // yields "#f00" and "bold".
                            property_color = Regxp.RegExpValue(property, "Color");
                            property_bold = Regxp.RegExpValue(property, "font-weight");
                            //栏目类型
                            Type = ca.Type;
                            //栏目Url
                            classurl = ca.ClassUrl;
                            //列表Url
                            listurl = ca.ListUrl;
                            //栏目简介
                            content = ca.Content;
                            //导读
                            summary = ca.Summary;
                            //栏目图片
                            picurl = ca.PicUrl;
                            //栏目大图
                            classpic = ca.ClassPic;
                            //菜单状态
                            isnavi = ca.IsNavi;
                            //页面标题
                            pagetitle = HttpContext.Current.Server.HtmlEncode(fun.FNoCon(ca.PageTitle));
                            //关键词
                            pagekeyword = HttpContext.Current.Server.HtmlEncode(fun.FNoCon(ca.PageKeyWord));
                            //描述
                            pagedescription = HttpContext.Current.Server.HtmlEncode(fun.FNoCon(ca.PageDescription));
                            //栏目首页模板
                            index_tem = ca.Index_Tem;
                            //栏目列表模板
                            list_tem = ca.List_Tem;
                            //栏目内容模板
                            content_tem = ca.Content_Tem;
                            //栏目首页栏目模板
                            index_tem_class = Regxp.RegExpValue(ca.Index_Tem, "Class");
                            //栏目首页列表模板
                            index_tem_list = Regxp.RegExpValue(ca.Index_Tem, "List");
                            //栏目列表栏目模板
                            list_tem_class = Regxp.RegExpValue(ca.List_Tem, "Class");
                            //栏目列表列表模板
                            list_tem_list = Regxp.RegExpValue(ca.List_Tem, "List");
                            //栏目内容栏目模板
                            content_tem_class = Regxp.RegExpValue(ca.Content_Tem, "Class");
                            //栏目内容列表模板
                            content_tem_list = Regxp.RegExpValue(ca.Content_Tem, "List");
                            //内容URL
                            content_url = ca.Content_Url;
                            //绑定模型
                            class_model = ca.Class_Model;
                            //绑定域名
                            domainid = ca.DoMainId;
                            //栏目数目
                            childnum = ca.ChildNum;
                            //栏目 继承权限
                            IsPrivileges = ca.IsPrivileges;
                            //栏目工作流
                            WorkFlowID = ca.WorkFlowID;
                            //加载绑定域名
                            if (!fun.pnumeric(domainid) && fun.pnumeric(ca.ParentId))
                            {
                                // A category with no numeric domain of its own takes its parent's
                                // domain from Category.DoMain. Clearing domainstring removes the
                                // id and name attribute text that the markup otherwise writes for
                                // the domain control.
                                string byjs_2 = Web.UI.Admin.Category.DoMain(ca.ParentId);
                                if (fun.pnumeric(byjs_2))
                                {
                                    domainid = byjs_2;
                                    domainstring = "";
                                }
                            }
                            //加载绑定域名
                            if (fun.pnumeric(domainid))
                            {
                                // With a non-empty web path for the domain, all three URLs are
                                // passed through UrlDoMain with that path before the form shows
                                // them.
                                string doweburl = Web.UI.Admin.WebIIS.DoMain.getDoMainWebPath(domainid);
                                if (doweburl.Length > 0)
                                {
                                    content_url = Web.UI.Admin.Arti.UrlDoMain(content_url, doweburl);
                                    classurl = Web.UI.Admin.Arti.UrlDoMain(classurl, doweburl);
                                    listurl = Web.UI.Admin.Arti.UrlDoMain(listurl, doweburl);
                                }
                            }
                            //独立栏目文件路径
                            if (classurl.Contains("://") || classurl.StartsWith("//"))
                            {
                                // Absolute class URLs ("://" or leading "//") are turned into a
                                // file path by File.FilePath only when the index list template id
                                // is numeric.
                                if (fun.pnumeric(index_tem_list))
                                {
                                    classurl = Web.UI.File.FilePath(classurl);
                                }
                            }
                            //独立栏目文件路径
                            if (listurl.Contains("://") || listurl.StartsWith("//"))
                            {
                                if (fun.pnumeric(list_tem_list))
                                {
                                    // Same conversion for the list URL, keyed on the list
                                    // template's list id.
                                    listurl = Web.UI.File.FilePath(listurl);
                                }
                            }
                            //独立栏目文件路径
                            if (content_url.Contains("://") || content_url.StartsWith("//"))
                            {
                                if (fun.pnumeric(content_tem_list))
                                {
                                    // Same conversion for the content URL, keyed on the content
                                    // template's list id.
                                    content_url = Web.UI.File.FilePath(content_url);
                                }
                            }
                            //模态窗口
                            Web.UI.Admin.Content.Model_Setup.getSetup("0", ClassId, ref WinWidth, ref WinHeight, ref WinMove);
                        }
                    }
                    else
                    {
                        //未找到相关信息
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("未找到相关信息"));
                        // ViewOne found no record for this numeric ClassId.
                        Response.End();
                    }
                }
                else
                {
                    //权限
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：您没有此操作权限。"));
                    // AddContent refused the caller for this category; the ref flags it filled are
                    // not used on this path.
                    Response.End();
                }
            }
            else
            {
                //参数
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                // Reached when ClassId is not numeric after fun.IsZero.
                Response.End();
            }
        }
    }
}
