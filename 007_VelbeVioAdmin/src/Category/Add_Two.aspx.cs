/*
 * Handles the add-category page in two modes chosen by the "action" parameter. With "view", it
 * reads site settings and the parent category, then fills the protected fields that the page
 * markup uses as defaults. With "save", it validates the posted form, builds a
 * Web.Model.Admin.Category and passes it to Category.Add. It then copies permissions,
 * configuration and model settings onto the new class id, and writes back a script that inserts
 * the new row into the category tree. Every failure path in save writes an alert and stops the
 * request with Response.End.
 */
namespace VelbeVio.Admin.Category
{
    using Base.Fun;
    using Web.Language;
    using Web.Model;
    using Web.Model.Admin;
    using Web.Model.Admin.System;
    using Web.Model.BasicEnum;
    using Web.UI;
    using Web.UI.Admin;
    using Web.UI.Admin.Content;
    using Web.UI.Admin.Manager;
    using Web.UI.Admin.Tem;
    using Web.UI.Admin.WebIIS;
    using VelbeVio.Window;
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Web;
    using Category = Web.UI.Admin.Category;
    using Config = Web.UI.Admin.Config;
    using CategorySpecial_ViewScheme = Web.UI.Admin.CategorySpecial_ViewScheme;
    using CategorySpecial_AssociateCreate = Web.UI.Admin.CategorySpecial_AssociateCreate;

    /// <summary>
    /// Category add page; the permission flags it reads (SuperAdmin, IsAdd, IsModi, IsLayout,
    /// IsDel, IsOrder) come from the Permissions base class.
    /// </summary>
    public class Add_Two : Permissions
    {
        protected Class clist = new Class();
        protected List list = new List();
        /// <summary>
        /// ParentId, CateType, Type, Modelid and SchemeClassID are read on both view and save, so
        /// the save branch sees the same values the form was rendered with.
        /// </summary>
        protected string ParentId = "";
        protected string Type = "";
        protected string Modelid = "";
        protected string action = "";
        protected string CreateFileExt = "html";
        protected int IsCreateHtml = 1;
        protected string Content_Tem_Classid = "";
        protected string Content_Tem_Listid = "";
        protected string Content_Url = "";
        protected string Class_Model = "";
        protected string PageKeyWord = "";
        protected string PageDescription = "";
        /// <summary>
        /// Attribute text for the domain selector; view mode clears it to empty when the parent
        /// category has a numeric domain id.
        /// </summary>
        protected string domainstring = " id=\"DoMainId\" name=\"DoMainId\"";
        protected string WorkFlowID = "";
        protected string IsCreateString = "";
        /// <summary>
        /// Defaults to "1" until a Type "0" parent supplies its own value, or save reads the posted
        /// one.
        /// </summary>
        protected string IsPrivileges = "1";
        protected string domainid = "";
        protected string UploadWebUrl = "";
        protected string UploadUrl = "";
        /// <summary>
        /// Copied from the site settings on every request.
        /// </summary>
        protected string IsOpenWord = "0";
        protected string SchemeClassID = "";
        protected string CateType = "";
        /// <summary>
        /// Category type settings looked up from CateType; IsArti and title are read from it on
        /// save.
        /// </summary>
        protected Category_Type ctModel = new Category_Type();

        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            ParentId = fun.IsZero(Fetch.getpost("parentid"));
            //栏目类型
            CateType = fun.IsZero(Fetch.getpost("CateType"));
            // Resolved before the action branch because both view and save depend on the type
            // settings.
            ctModel = CategoryType.getCateType(CateType, 0);
            Type = fun.IsZero(Fetch.getpost("Type"));
            Modelid = fun.IsZero(Fetch.getpost("Modelid"));
            SchemeClassID = fun.IsZero(Fetch.getpost("SchemeClassID"));


            SiteInfo model = new Web.UI.Admin.System.SiteInfo().GetInfo();
            IsOpenWord = model.IsOpenWord;
            int num = model.IsOpenSecondDomain;
            // Upload paths are exposed to the page only when the site's second-domain flag equals
            // 1; otherwise both stay empty.
            if (num.Equals(1))//判断是否启用静态二级域名
            {
                UploadUrl = model.UpFilePath;
                UploadWebUrl = model.PicDomainUrl;
            }

            if (this.action.Equals("view"))
            {
                // All parent-derived defaults are skipped when ParentId does not pass
                // fun.pnumeric, for example when a top-level category is being added.
                if (fun.pnumeric(this.ParentId))
                {
                    domainid = Category.DoMain(this.ParentId);
                    // Only Type "0" inherits the parent's templates, file name, field model,
                    // privileges and workflow.
                    if (Type.Equals("0"))
                    {
                        Content_Tem_Classid = Category.GetClassContent_Tem(this.ParentId, "Class");
                        Content_Tem_Listid = Category.GetClassContent_Tem(this.ParentId, "List");
                        Content_Url = Category.GetClassFileName(this.ParentId);
                        Class_Model = Category.GetClass_Model(this.ParentId);
                        IsPrivileges = Category.GetIsPrivileges(this.ParentId);
                        WorkFlowID = Category.GetWorkFlowID(this.ParentId);
                    }
                    // Type "2" does not take the parent's keyword and description; every other
                    // type does when ViewOne finds the parent.
                    if (!Type.Equals("2"))
                    {
                        Category category = new Category();
                        Web.Model.Admin.Category categoryModel = new Web.Model.Admin.Category();
                        if (category.ViewOne(ref categoryModel, this.ParentId))
                        {
                            PageKeyWord = categoryModel.PageKeyWord;
                            PageDescription = categoryModel.PageDescription;
                        }
                    }
                    if (fun.pnumeric(domainid))
                    {
                        string webPathNoHttp = Web.UI.Admin.WebIIS.DoMain.getDoMainWebPathNoHttp(domainid);
                        if ((webPathNoHttp.Length > 0) && (Content_Url.Length > webPathNoHttp.Length))
                        {
                            int startIndex = Content_Url.IndexOf(webPathNoHttp);
                            if (startIndex != -1)
                            {
                                Content_Url = Content_Url.Substring(startIndex + webPathNoHttp.Length);
                            }
                        }
                        // A domain id taken from the parent empties the domain selector's
                        // attribute text.
                        domainstring = "";
                    }
                }
                IsCreateHtml = model.IsCreateHtml;
                // With static generation off, the create controls get a disabled attribute, and
                // the early return leaves CreateFileExt at its "html" default.
                if (IsCreateHtml.Equals(0))
                {
                    IsCreateString = " disabled=\"disabled\" style=\"color:#ACA899\"";
                    return;
                }
                CreateFileExt = model.HtmlExt;
            }
            else if (this.action.Equals("save"))
            {
                // Save branch: values are read from the posted form; Content and Summary use field
                // names suffixed with Type, such as "Content0".
                string ClassName = fun.NoCon(Fetch.post("ClassName"));
                string DoMainId = fun.IsZero(Fetch.post("DoMainId"));
                string Property_Color = fun.NoCon((Fetch.post("Property_Color")));
                string Property_Bold = fun.NoCon((Fetch.post("Property_Bold")));
                string ClassUrl = fun.NoCon((Fetch.post("ClassUrl")));
                string ListUrl = fun.NoCon((Fetch.post("ListUrl")));
                string Content = fun.NoCon((Server.UrlDecode(Fetch.post("Content" + Type))));
                string Summary = fun.NoCon((Server.UrlDecode(Fetch.post("Summary" + Type))));
                string IsNavi = fun.IsZero(Fetch.post("IsNavi"));
                string PageTitle = fun.NoCon(HttpContext.Current.Server.UrlDecode(Fetch.post("PageTitle")));
                PageKeyWord = fun.NoCon(HttpContext.Current.Server.UrlDecode(Fetch.post("PageKeyWord")));
                PageDescription = fun.NoCon(HttpContext.Current.Server.UrlDecode(Fetch.post("PageDescription")));
                string Index_Tem_Classid = fun.IsZero(Fetch.post("Index_Tem_Classid"));
                string Index_Tem_Listid = fun.IsZero(Fetch.post("Index_Tem_Listid"));
                // Each template is stored as "Class:{classid};List:{listid};" and only when the
                // list id is numeric. For example, class 3 and list 7 give "Class:3;List:7;".
                // Otherwise the template string stays empty.
                string Index_Tem = "";
                if (fun.pnumeric(Index_Tem_Listid))
                {
                    Index_Tem = "Class:" + Index_Tem_Classid + ";List:" + Index_Tem_Listid + ";";
                }
                string List_Tem_Classid = fun.IsZero(Fetch.post("List_Tem_Classid"));
                string List_Tem_Listid = fun.IsZero(Fetch.post("List_Tem_Listid"));
                string List_Tem = "";
                if (fun.pnumeric(List_Tem_Listid))
                {
                    List_Tem = "Class:" + List_Tem_Classid + ";List:" + List_Tem_Listid + ";";
                }
                Content_Tem_Classid = fun.IsZero(Fetch.post("Content_Tem_Classid"));
                Content_Tem_Listid = fun.IsZero(Fetch.post("Content_Tem_Listid"));
                string Content_Tem = "";
                if (fun.pnumeric(Content_Tem_Listid))
                {
                    Content_Tem = "Class:" + Content_Tem_Classid + ";List:" + Content_Tem_Listid + ";";
                }
                Content_Url = fun.NoCon(Fetch.post("Content_Url"));
                Class_Model = fun.NoCon(Fetch.post("FieldID"));
                IsPrivileges = fun.IsZero(Fetch.post("IsPrivileges"));
                WorkFlowID = fun.IsZero(Fetch.post("WorkFlowID"));
                //验证是否选择模型
                if (ctModel.IsArti == 1 && Type.Equals("0") && !Base.Fun.fun.pnumeric(Modelid))
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：模型必须选择。"));
                    Response.End();
                }
                // Builds an inline style string from the optional colour and weight. For example,
                // "#f00" and "bold" give "Color:#f00;font-weight:bold;".
                string Property = "";
                if (Property_Color.Length > 0)
                {
                    Property += "Color:" + Property_Color + ";";
                }
                if (Property_Bold.Length > 0)
                {
                    Property += "font-weight:" + Property_Bold + ";";
                }
                // The field labels in these alerts come from Config.ViewConfigName for this
                // category type, Type and scheme. The second argument names the form field the
                // alert refers to.
                if (ClassName.Length == 0)
                {
                    WindowsReturn.WindowsReturnAlert(string.Format(Language.getKeyValue("错误：必须填写！"), Config.ViewConfigName(ctModel, Int32.Parse(this.Type), "0", SchemeClassID, ConfigField.HtmlName)), "ClassName");
                    Response.End();
                }
                // A link URL is required only for Type "2".
                if (Type.Equals("2") && (ClassUrl.Length == 0))
                {
                    WindowsReturn.WindowsReturnAlert(string.Format(Language.getKeyValue("错误：必须填写！"), Config.ViewConfigName(ctModel, Int32.Parse(this.Type), "0", SchemeClassID, ConfigField.Link)), "ClassUrl");
                    Response.End();
                }
                // The field model is a comma-separated id list; commas are stripped before the
                // numeric test, so "1,2,3" is tested as "123".
                if ((Class_Model.Length > 0) && !fun.pnumeric(Class_Model.Replace(",", "")))
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：{模型参数}相关参数不正确。"));
                    Response.End();
                }
                // URLs are normalised only when the matching template is set. Backslashes become
                // slashes, and a leading "/" is added unless the URL already has a scheme ("://")
                // or starts with "/" or "//". For example, "a\b.html" becomes "/a/b.html".
                if ((Index_Tem.Length > 0) && (ClassUrl.Length > 0))
                {
                    ClassUrl = ClassUrl.Replace(@"\", "/");
                    if ((!ClassUrl.Contains("://") && !ClassUrl.StartsWith("//")) && !ClassUrl.StartsWith("/"))
                    {
                        ClassUrl = "/" + ClassUrl;
                    }
                }
                if ((List_Tem.Length > 0) && (ListUrl.Length > 0))
                {
                    ListUrl = ListUrl.Replace(@"\", "/");
                    if ((!ListUrl.Contains("://") && !ListUrl.StartsWith("//")) && !ListUrl.StartsWith("/"))
                    {
                        ListUrl = "/" + ListUrl;
                    }
                }
                if ((Content_Tem.Length > 0) && (Content_Url.Length > 0))
                {
                    Content_Url = Content_Url.Replace(@"\", "/");
                    // When the site setting is 2, the content URL must contain the
                    // "[SystemCreateID]" placeholder. Replacing it with nothing and getting back
                    // an unchanged string means the placeholder is absent.
                    if (model.IsCreateHtml.Equals(2) && fun.Replace(Content_Url, "[SystemCreateID]", "").Equals(Content_Url))
                    {
                        WindowsReturn.WindowsReturnAlert(string.Format(Language.getKeyValue("错误：中必须存在“[SystemCreateID]”。"), Config.ViewConfigName(ctModel, Int32.Parse(this.Type), "0", SchemeClassID, ConfigField.HtmlUrl)), "Content_Url");
                        Response.End();
                    }
                    if ((!Content_Url.Contains("://") && !Content_Url.StartsWith("//")) && !Content_Url.StartsWith("/"))
                    {
                        Content_Url = "/" + Content_Url;
                    }
                }
                // "child" and the posted ClassID describe an existing category whose domain,
                // permissions and children the new one may take over.
                string temp_str = fun.IsZero(Fetch.getpost("child"));
                string temp_int = fun.IsZero(Fetch.post("ClassID"));

                Category category2 = new Category();
                Web.Model.Admin.Category category3 = new Web.Model.Admin.Category();
                category3.CateType = Int32.Parse(CateType);
                category3.Type = Type;
                category3.ModelId = Modelid;
                category3.ParentId = ParentId;
                category3.ClassName = ClassName;
                category3.Property = Property;
                category3.ClassUrl = ClassUrl;
                category3.Content_Url = Content_Url;
                category3.ListUrl = ListUrl;
                category3.Content = Content;
                category3.Summary = Summary;
                category3.IsNavi = IsNavi;
                category3.PageTitle = PageTitle;
                category3.PageKeyWord = PageKeyWord;
                category3.PageDescription = PageDescription;
                category3.Index_Tem = Index_Tem;
                category3.List_Tem = List_Tem;
                category3.Content_Tem = Content_Tem;
                category3.Class_Model = Class_Model;
                category3.DoMainId = DoMainId;
                category3.IsPrivileges = IsPrivileges;
                category3.WorkFlowID = WorkFlowID;
                // Isexist receives the filled model by ref and returns a string. An empty string
                // lets the add go ahead; any other text is written to the response as the error.
                string json = category2.Isexist(ref category3);

                if (json.Length == 0)
                {
                    // When the referenced existing category has the same domain id as the posted
                    // one, the new category is stored with DoMainId "0".
                    if (fun.pnumeric(temp_int))
                    {
                        Web.Model.Admin.Category category4 = new Web.Model.Admin.Category();
                        if (category2.ViewOne(ref category4, temp_int) && category4.DoMainId.Equals(DoMainId))
                        {
                            category3.DoMainId = "0";
                        }
                    }

                    // On an H5 host, both images are uploaded with the site's path, extension and
                    // size limits, and any upError text stops the request. Otherwise the image
                    // paths are taken as posted text.
                    if (Web.UI.Admin.System.SiteInfo.isH5())
                    {//H5主机
                        string upError = "";
                        //栏目图片
                        category3.PicUrl = Web.UI.Admin.UpFile.upFile("PicUrl", model.UpFilePath, model.UpFileExt, Int32.Parse(model.UpFileSize), false, "", "", "", ref upError);
                        if (upError.Length > 0)
                        {
                            WindowsReturn.WindowsReturnAlert(string.Format(Language.getKeyValue("错误：:"), Config.ViewConfigName(ctModel, Int32.Parse(this.Type), "0", SchemeClassID, ConfigField.PicUrl), upError));
                            Response.End();
                        }
                        category3.ClassPic = Web.UI.Admin.UpFile.upFile("ClassPic", model.UpFilePath, model.UpFileExt, Int32.Parse(model.UpFileSize), false, "", "", "", ref upError); //上传栏目大图
                        if (upError.Length > 0)
                        {
                            WindowsReturn.WindowsReturnAlert(string.Format(Language.getKeyValue("错误：:"), Config.ViewConfigName(ctModel, Int32.Parse(this.Type), "0", SchemeClassID, ConfigField.ClassPic), upError));
                            Response.End();
                        }
                    }
                    else
                    {
                         //栏目图片
                        category3.PicUrl = fun.NoCon(Fetch.post("PicUrl"));
                        category3.ClassPic = fun.NoCon(Fetch.post("ClassPic")); //上传栏目大图
                    }
                    // Whether the user holds the audit right on the current URL; it is passed to
                    // Add and becomes the audit flag in the tree row.
                    bool isCheck = Users.CheckPermission(Server.UrlDecode(Fetch.CurrentUrl), AdminFileType.Audit);
                    if (category2.Add(ref category3, isCheck))
                    {
                        StringBuilder jsstr = new StringBuilder();
                        // A non-super admin copies permissions from the referenced category before
                        // the new class gets its own permission entry.
                        if (!SuperAdmin && fun.pnumeric(temp_int))
                        {
                            CatagroyPermissions.CopyAdd(temp_int, category3.ClassId, "0");
                        }
                        CatagroyPermissions.Add(category3.ClassId, "0");
                        string argClassId = category3.ClassId;
                        // Only a super admin creates the type configuration and view scheme for
                        // the new class.
                        if (this.SuperAdmin)
                        {
                            Config.Add(ctModel, Int32.Parse(category3.Type), "0", argClassId);
                            CategorySpecial_ViewScheme.Update("0", argClassId);
                        }
                        Web.UI.Admin.System.AutoTask.CategorySpecialAutoTask(0, argClassId);
                        CategorySpecial_AssociateCreate.Save(argClassId, "0");
                        Model_Name.Upadate(argClassId, "0");
                        Model_Setup.setSetup(new Web.Model.Admin.Content.Model_Setup("0", argClassId, Fetch.post("WinWidth"), Fetch.post("WinHeight"), Fetch.post("WinMove")));


                        // The parent id is looked up by the new category's OrderId; it places the
                        // inserted row in the tree.
                        string parentId = category2.GetParentId(category3.OrderId);
                        List<Web.Model.Admin.Manager.CatagroyPermissions> list2 = new List<Web.Model.Admin.Manager.CatagroyPermissions>();
                        // Super admins pass an empty permission list; other users pass their own
                        // category permissions so that the tree data reflects them.
                        if (!this.SuperAdmin)
                        {
                            list2 = category2.ReadDataUser();
                        }
                        WindowsReturn.WindowsReturnAlert(true, string.Format(Language.getKeyValue("{0}添加成功！"), ctModel.title));
                        jsstr.Append("<script type=\"text/javascript\">");

                        //管理目录
                        string Directory = Base.Fun.Management.GetDirectory();
                        //目录
                        bool IsView = Users.CheckPermission(Directory + "Arti/Lists.aspx", AdminFileType.View);
                        // Content-page rights, passed with the category rights into CategoryList
                        // to decide which actions the row shows.
                        bool IsAdd2 = Users.CheckPermission(Directory + "Arti/Add.aspx", AdminFileType.Add);
                        bool IsDel2 = Users.CheckPermission(Directory + "Arti/Del.aspx", AdminFileType.Del);

                        // When the management directory is "/", the preview link is prefixed with
                        // the site's WebUrl.
                        string WebPathUrl = "/TemResolve/ViewContent.aspx?action=cate";//栏目编辑页
                        if (Directory.Equals("/"))
                            WebPathUrl = model.WebUrl + "TemResolve/ViewContent.aspx?action=cate";

                        if (fun.pnumeric(ParentId))//栏目有父级
                        {
                            // The row's node id is "#node-{Depth}-{ClassId}" under
                            // "#node-{Depth-1}-{ParentId}". For example, depth 2, class 15 and
                            // parent 4 give "#node-2-15" under "#node-1-4". AddOneParentPath adds
                            // the script that updates the parent chain.
                            jsstr.Append("TreeGridAdd('.treeTable', '" + parentId + "', CategoryList([" + category2.ViewTreeData(category3, this.SuperAdmin, list2, model.IsCreateHtml) + "],null," + (IsAdd ? "1" : "0") + "," + (IsModi ? "1" : "0") + "," + (IsLayout ? "1" : "0")+ "," + (IsDel ? "1" : "0") + "," + (isCheck ? "1" : "0") + "," + (IsOrder ? "1" : "0") + "," + (IsView ? "1" : "0") + "," + (IsAdd2 ? "1" : "0") + "," + (IsDel2 ? "1" : "0") + ",'" + WebPathUrl + "'," + CateType + "," + ctModel.IsArti + "),'#node-" + category3.Depth + "-" + category3.ClassId + "','#node-" + (Int32.Parse(category3.Depth) - 1) + "-" + ParentId + "');");
                            jsstr.Append(category2.AddOneParentPath(category3.ParentId, category3.CateType, model, list2, this.SuperAdmin, IsAdd, IsModi, IsLayout, IsDel, isCheck, IsOrder, IsView, IsAdd2, IsDel2, WebPathUrl, category3.CateType));
                        }
                        else {//栏目无父级（顶级栏目）
                            // A top-level category gets node id "#node-0-{ClassId}" and no parent
                            // node argument.
                            jsstr.Append("TreeGridAdd('.treeTable', '" + parentId + "', CategoryList([" + category2.ViewTreeData(category3, this.SuperAdmin, list2, model.IsCreateHtml) + "],null," + (IsAdd ? "1" : "0") + "," + (IsModi ? "1" : "0") + "," + (IsLayout ? "1" : "0") + "," + (IsDel ? "1" : "0") + "," + (isCheck ? "1" : "0") + "," + (IsOrder ? "1" : "0") + "," + (IsView ? "1" : "0") + "," + (IsAdd2 ? "1" : "0") + "," + (IsDel2 ? "1" : "0") + ",'" + WebPathUrl + "'," + CateType + "," + ctModel.IsArti + "),'#node-0-" + argClassId + "');");
                        }
                        jsstr.Append(CategorySpecial_AssociateCreate.CreateClass(category3.ClassId, "0", "0"));
                        // When "child" is "1" and the referenced class id is numeric, the ChildAdd
                        // script for it is appended. A numeric ClassCompetence posting also adds
                        // parent permissions to the new class.
                        if (temp_str.Equals("1") && fun.pnumeric(temp_int))//新添加栏目存在子栏目
                        {
                            jsstr.Append(category2.ChildAdd(temp_int, argClassId, model, this.SuperAdmin, IsAdd, IsModi, IsLayout, IsDel, isCheck, IsOrder, IsView, IsAdd2, IsDel2));
                            string argID = fun.IsZero(Fetch.post("ClassCompetence"));
                            if (fun.pnumeric(argID))
                            {
                                CatagroyPermissions.ParentAdd(argClassId, "0", argID, IsPrivileges);
                            }
                        }
                        jsstr.Append("</script>");
                        Arti_Pic.DelDarbage(Fetch.getpost("ImgListInput"), true);
                        // The output from Model.RunFileName goes before the collected script.
                        Response.Write(Model.RunFileName("Category", "0", "add", argClassId, "", "", "", "", ""));
                        Response.Write(jsstr.ToString());//返回添加所有格式信息(javascript)
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("添加失败！"));//返回执行结果
                    }
                }
                else
                {
                    Response.Write(json); //返回错误信息
                }
                // Ends every save request, including the failure branches that do not end it
                // themselves.
                Response.End();
            }
        }
    }
}
