/*
 * Serves a form for adding a special under a parent, in two modes picked by the "action"
 * parameter. "view" reads template ids, the content file path, keywords and domain settings from
 * the parent special into the protected fields. "save" reads the posted form, validates it,
 * normalises URLs, builds a Special model and adds it. After a successful add it runs a fixed
 * chain of follow-up calls: auto task, associated creation, permissions, model name, window setup,
 * and grid reload script. Every failed check writes an alert and calls Response.End, so later
 * steps run only when all earlier checks passed.
 */
using System;
using Base.Fun;
using Base.IO;
using VelbeVio.Window;
using Web.Language;
using Web.Model;
using Web.Model.Admin.Content;
using Web.Model.Admin.System;
using Web.Model.BasicEnum;
using Web.UI.Admin.Content;
using Web.UI.Admin.Manager;
using Web.UI.Admin.Plus;
using Web.UI.Admin.System;
using Web.UI.Admin.Tem;
using Web.UI.Admin.WebIIS;

namespace VelbeVio.Admin.Special
{
    public partial class Add_Two : Web.UI.Permissions
    {
        /// <summary>
        /// Set once per request from the edit-permission check on the current URL, then passed to
        /// both Add and ChildAdd.
        /// </summary>
        protected bool IsOpreate;
        //获取参数
        protected string ParentId = "";
        /// <summary>
        /// Type steers both branches: "0" loads templates in view and requires a model on save, and
        /// "2" skips keyword loading and requires a special URL. It also suffixes the posted
        /// Content and Summary field names, and it is parsed as an int when config labels are
        /// looked up.
        /// </summary>
        protected string Type = "";
        protected string Modelid = "";
        protected string action = "";
        //接口初始化 
        protected Web.UI.Admin.Tem.Class clist = new Web.UI.Admin.Tem.Class();
        protected List list = new List();
        protected string Content_Tem_Classid = "";
        protected string Content_Tem_Listid = "";
        protected string Content_Url = "";
        protected string Class_Model = "";
        protected string PageKeyWord = "";
        protected string PageDescription = "";
        /// <summary>
        /// Default attributes for the domain selector; view clears the string when the parent
        /// special has a numeric domain id.
        /// </summary>
        protected string domainstring = " id=\"DoMainId\" name=\"DoMainId\"";
        /// <summary>
        /// Stays empty unless site static generation is off (IsCreateHtml 0), in which case it
        /// carries the disabled attribute and grey style.
        /// </summary>
        protected string IsCreateString = "";
        /// <summary>
        /// Defaults to "1" and is replaced from the parent only in view with Type "0".
        /// </summary>
        protected string IsPrivileges = "1";
        protected string WorkFlowID = "";
        protected string domainid = "";
        /// <summary>
        /// Starts at 1 and is overwritten from site info only in the view branch.
        /// </summary>
        protected int IsCreateHtml = 1;
        protected string UploadWebUrl = "";
        protected string UploadUrl = "";
        protected string IsOpenWord = "";
        protected string CreateFileExt = "";
        protected string SchemeClassID = "";
        protected string CateType = "";
        /// <summary>
        /// Category type record for CateType; save uses it only to look up field labels for error
        /// messages.
        /// </summary>
        protected Web.Model.Admin.Category_Type ctModel = new Web.Model.Admin.Category_Type();

        protected void Page_Load(object sender, EventArgs e)
        {
            //获取参数
            action = Fetch.getpost("action");
            ParentId = fun.IsZero(Fetch.getpost("parentid"));
            Type = fun.IsZero(Fetch.getpost("Type"));
            CateType = fun.IsZero(Fetch.getpost("CateType"));
            // Loaded before either branch, because every save error message builds its field label
            // from ctModel.
            ctModel = Web.UI.Admin.CategoryType.getCateType(CateType, 1);
            Modelid = fun.IsZero(Fetch.getpost("Modelid"));
            //获取参数
            SchemeClassID = fun.IsZero(Fetch.getpost("SchemeClassID"));

            //生成HTML特征
            var sinfo = new Web.UI.Admin.System.SiteInfo().GetInfo();
            IsOpenWord = sinfo.IsOpenWord;
            CreateFileExt = sinfo.HtmlExt;
            //结束 

            //绑定域名路径
            if (sinfo.IsOpenSecondDomain.Equals(1))
            {
                UploadUrl = sinfo.UpFilePath;
                UploadWebUrl = sinfo.PicDomainUrl;
            }
            //绑定域名路径

            //配置相关 
            Web.UI.Admin.Config config = new Web.UI.Admin.Config();



            //判断是否可以编辑栏目
            IsOpreate = Web.UI.Admin.Manager.Users.CheckPermission(Server.UrlDecode(Fetch.CurrentUrl), AdminFileType.编辑权限);

            #region 获取数据 
            if (action.Equals("view"))
            {
                // Parent data loads only for a numeric ParentId; otherwise view only sets the
                // static generation flags further down.
                if (fun.pnumeric(ParentId))
                {
                    //二级域名判断(先处理)
                    domainid = Web.UI.Admin.Special.DoMain(ParentId);
                    if (Type.Equals("0"))
                    {
                        Content_Tem_Classid = Web.UI.Admin.Special.GetSpecialContent_Tem(ParentId, "Class");
                        Content_Tem_Listid = Web.UI.Admin.Special.GetSpecialContent_Tem(ParentId, "List");
                        Content_Url = Web.UI.Admin.Special.GetSpecialFileName(ParentId);
                        Class_Model = Web.UI.Admin.Special.GetSpecial_Model(ParentId);
                        IsPrivileges = Web.UI.Admin.Special.GetIsPrivileges(ParentId);
                        WorkFlowID = Web.UI.Admin.Special.GetWorkFlowID(ParentId);
                    }

                    // Keywords and description load for every Type except "2".
                    if (!Type.Equals("2"))
                    {
                        Web.Model.Admin.Special spemodel = new Web.Model.Admin.Special();
                        Web.UI.Admin.Special sp = new Web.UI.Admin.Special();
                        if (sp.ViewOne(ref spemodel, ParentId))
                        {
                            PageKeyWord = spemodel.PageKeyWord;
                            PageDescription = spemodel.PageDescription;
                        }
                    }

                    //域名对应目录池
                    if (fun.pnumeric(domainid))
                    {
                        // For a parent bound to a domain, the domain's web path is cut from the
                        // front of Content_Url, and domainstring is emptied. For example, with
                        // directory "site/" and Content_Url "/site/news/a.html", IndexOf returns 1
                        // and Substring(6) leaves "news/a.html". Any text before the match is
                        // dropped as well, and the length test skips URLs that are no longer than
                        // the directory.
                        string DomainDirectory = DoMain.getDoMainWebPathNoHttp(domainid);
                        if (DomainDirectory.Length > 0 && Content_Url.Length > DomainDirectory.Length)
                        {
                            int domainstatus = Content_Url.IndexOf(DomainDirectory);
                            if (domainstatus != -1)
                            {
                                Content_Url = Content_Url.Substring(domainstatus + DomainDirectory.Length);
                            }
                        }
                        //添加二级域名
                        domainstring = "";
                    }
                }
                //静态生成
                IsCreateHtml = sinfo.IsCreateHtml;
                // Exact match on 0 only; values 1 and 2 leave the field enabled.
                if (sinfo.IsCreateHtml.Equals(0))
                {
                    IsCreateString = " disabled=\"disabled\" style=\"color:#ACA899\"";
                }
            }
            #endregion

            #region 保存数据 
            if (action.Equals("save"))
            {
                string ClassName = fun.NoCon(Fetch.post("ClassName"));
                // domainid here, like IsPrivileges and WorkFlowID below, is a local that hides the
                // field of the same name, so the posted value is the one written to the model.
                string domainid = fun.IsZero(Fetch.post("domainid"));
                string Property_Color = fun.NoCon(Fetch.post("Property_Color"));
                string Property_Bold = fun.NoCon(Fetch.post("Property_Bold"));
                string SpecialUrl = fun.NoCon(Fetch.post("ClassUrl"));
                string ListUrl = fun.NoCon(Fetch.post("ListUrl"));
                // The field name takes the Type as a suffix, so Type "2" reads "Content2". The
                // value is URL-decoded before NoCon.
                string Content = fun.NoCon(Server.UrlDecode(Fetch.post("Content" + Type)));
                string Summary = fun.NoCon(Server.UrlDecode(Fetch.post("Summary" + Type)));
                string IsNavi = fun.IsZero(Fetch.post("IsNavi"));
                string PageTitle = fun.NoCon(Fetch.post("PageTitle"));
                PageKeyWord = fun.NoCon(Fetch.post("PageKeyWord"));
                PageDescription = fun.NoCon(Fetch.post("PageDescription"));
                string Index_Tem_Classid = fun.IsZero(Fetch.post("Index_Tem_Classid"));
                string Index_Tem_Listid = fun.IsZero(Fetch.post("Index_Tem_Listid"));
                string Index_Tem = "";
                // A template string is built only when the list id is numeric. For example, class
                // 3 and list 7 give "Class:3;List:7;". If it stays empty, the matching URL below
                // is not normalised.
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
                string IsPrivileges = fun.IsZero(Fetch.post("IsPrivileges"));
                string WorkFlowID = fun.IsZero(Fetch.post("WorkFlowID"));

                string Property = "";

                // A Type "0" special must name a numeric model; Response.End stops the request
                // before anything is saved.
                if (Type.Equals("0") && !fun.pnumeric(Modelid))
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：模型必须选择。"));
                    Response.End();
                }

                // Color comes first, then bold, so "red" and "bold" give
                // "Color:red;font-weight:bold;". Either part is left out when its field is empty.
                if (Property_Color.Length > 0)
                {
                    Property = "Color:" + Property_Color + ";";
                }
                if (Property_Bold.Length > 0)
                {
                    Property += "font-weight:" + Property_Bold + ";";
                }

                if (ClassName.Length == 0)
                {
                    // The message label comes from config for this category type, Type and scheme.
                    // The second argument names the form field tied to the alert.
                    WindowsReturn.WindowsReturnAlert(string.Format(Language.getKeyValue("错误：必须填写！"), Web.UI.Admin.Config.ViewConfigName(ctModel, int.Parse(Type), "1", SchemeClassID, Web.Model.Admin.ConfigField.专题名称)), "ClassName");
                    Response.End();
                }

                if (Type.Equals("2") && SpecialUrl.Length == 0)
                {
                    WindowsReturn.WindowsReturnAlert(string.Format(Language.getKeyValue("错误：必须填写！"), Web.UI.Admin.Config.ViewConfigName(ctModel, int.Parse(Type), "1", SchemeClassID, Web.Model.Admin.ConfigField.专题URL)), "ClassUrl");
                    Response.End();
                }

                // The model list is comma separated; commas are removed and the rest must be
                // numeric. For example, "3,12" is checked as "312".
                if (Class_Model.Length > 0 && !fun.pnumeric(Class_Model.Replace(",", "")))
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：{模型参数}相关参数不正确。"));
                    Response.End();
                }

                // Backslashes become slashes, and a leading "/" is added unless the URL already
                // has a scheme or starts with "/" or "//". For example, "special\a.html" becomes
                // "/special/a.html".
                if (Index_Tem.Length > 0 && SpecialUrl.Length > 0)
                {
                    SpecialUrl = SpecialUrl.Replace("\\", "/");
                    if (!SpecialUrl.Contains("://") && !SpecialUrl.StartsWith("//") && !SpecialUrl.StartsWith("/"))
                    {
                        SpecialUrl = "/" + SpecialUrl;
                    }
                }

                if (List_Tem.Length > 0 && ListUrl.Length > 0)
                {
                    ListUrl = ListUrl.Replace("\\", "/");
                    if (!ListUrl.Contains("://") && !ListUrl.StartsWith("//") && !ListUrl.StartsWith("/"))
                    {
                        ListUrl = "/" + ListUrl;
                    }
                }

                if (Content_Tem.Length > 0 && Content_Url.Length > 0)
                {
                    Content_Url = Content_Url.Replace("\\", "/");
                    // When site generation mode is 2, the content path must contain
                    // "[SystemCreateID]". The test removes the token and checks whether the string
                    // changed.
                    if (sinfo.IsCreateHtml.Equals(2))
                    {
                        if (fun.Replace(Content_Url, "[SystemCreateID]", "").Equals(Content_Url))
                        {
                            WindowsReturn.WindowsReturnAlert(string.Format(Language.getKeyValue("错误：中必须存在“[SystemCreateID]”。"), Web.UI.Admin.Config.ViewConfigName(ctModel, int.Parse(Type), "1", SchemeClassID, Web.Model.Admin.ConfigField.模型生成文件)), "Content_Url");
                            Response.End();
                        }
                    }

                    if (!Content_Url.Contains("://") && !Content_Url.StartsWith("//") && !Content_Url.StartsWith("/"))
                    {
                        Content_Url = "/" + Content_Url;
                    }
                }



                // child is read from query or post, while SpecialId is read only from post.
                // SpecialId is the existing special used below for permission copying and child
                // creation.
                string child = fun.IsZero(Fetch.getpost("child"));
                string SpecialId = fun.IsZero(Fetch.post("SpecialId"));
                Web.UI.Admin.Special spe = new Web.UI.Admin.Special();
                Web.Model.Admin.Special model = new Web.Model.Admin.Special();
                model.DoMainId = domainid;
                model.Type = Type;
                model.ModelId = Modelid;
                model.ParentId = ParentId;
                model.SpecialName = ClassName;
                model.Property = Property;
                model.SpecialUrl = SpecialUrl;
                model.ListUrl = ListUrl;
                model.Content = Content;
                model.Summary = Summary;
                model.IsNavi = IsNavi;
                model.PageTitle = PageTitle;
                model.PageKeyWord = PageKeyWord;
                model.PageDescription = PageDescription;
                model.Index_Tem = Index_Tem;
                model.List_Tem = List_Tem;
                model.Content_Tem = Content_Tem;
                model.Special_Model = Class_Model;
                model.Content_Url = Content_Url;
                model.IsPrivileges = IsPrivileges;
                model.WorkFlowID = WorkFlowID;

                // Isexist returns an empty string when the model may be added; any other text is
                // written back unchanged as the response.
                string isexist = spe.Isexist(ref model);
                if (isexist.Length == 0)
                {
                    // In H5 mode both images are uploaded from the request; otherwise the posted
                    // path strings are stored. A non-empty result after an upload is an error
                    // text. The first error ends the response, so result is still empty when the
                    // second upload starts.
                    if (Web.UI.Admin.System.SiteInfo.isH5())
                    {
                        string result = "";
                        model.PicUrl = Web.UI.Admin.UpFile.upFile("PicUrl", sinfo.UpFilePath, sinfo.UpFileExt, int.Parse(sinfo.UpFileSize), false, "", "", "", ref result);
                        if (result.Length > 0)
                        {
                            WindowsReturn.WindowsReturnAlert(string.Format(Language.getKeyValue("错误：:"), Web.UI.Admin.Config.ViewConfigName(ctModel, int.Parse(Type), "1", SchemeClassID, Web.Model.Admin.ConfigField.封面图片), result));
                            Response.End();
                        }

                        model.SpecialPic = Web.UI.Admin.UpFile.upFile("ClassPic", sinfo.UpFilePath, sinfo.UpFileExt, int.Parse(sinfo.UpFileSize), false, "", "", "", ref result);
                        if (result.Length > 0)
                        {
                            WindowsReturn.WindowsReturnAlert(string.Format(Language.getKeyValue("错误：:"), Web.UI.Admin.Config.ViewConfigName(ctModel, int.Parse(Type), "1", SchemeClassID, Web.Model.Admin.ConfigField.频道封面), result));
                            Response.End();
                        }
                    }
                    else
                    {
                        model.PicUrl = fun.NoCon(Fetch.post("PicUrl"));
                        model.SpecialPic = fun.NoCon(Fetch.post("ClassPic"));
                    }

                    // Add takes the model by ref, and from here model.SpecialId is read as the new
                    // special's id for every follow-up call.
                    if (spe.Add(ref model, IsOpreate))
                    {
                        Web.UI.Admin.System.AutoTask.CategorySpecialAutoTask(1, model.SpecialId);
                        Web.UI.Admin.CategorySpecial_AssociateCreate.Save(model.SpecialId, "1");

                        //非超级管理复制上级栏目权限
                        if (!SuperAdmin)
                        {
                            // Non-super admins inherit the permissions of the posted SpecialId,
                            // but only when it is numeric. Permissions for the new id are then
                            // added for everyone.
                            if (fun.pnumeric(SpecialId))
                            {
                                CatagroyPermissions.CopyAdd(SpecialId, model.SpecialId, "1");
                            }
                        }
                        Web.UI.Admin.Manager.CatagroyPermissions.Add(model.SpecialId, "1");
                        Web.UI.Admin.Content.Model_Name.Upadate(model.SpecialId, "1");
                        Web.UI.Admin.Content.Model_Setup.setSetup(new Web.Model.Admin.Content.Model_Setup("1", model.SpecialId, Fetch.post("WinWidth"), Fetch.post("WinHeight"), Fetch.post("WinMove")));
                        WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("添加成功！"));
                        // Opens a script block that stays open through the child step and is
                        // closed after it. Every Write in between must emit script text.
                        Response.Write("<script type=\"text/javascript\">" + VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", model.SpecialId, false));
                        Response.Write(Web.UI.Admin.CategorySpecial_AssociateCreate.CreateClass(model.SpecialId, "1", "0", ""));
                        // Only super admins then get default config rows for the new special's
                        // Type and have the default view scheme updated for it.
                        string specialid = model.SpecialId;

                        //添加默认配置信息
                        if (SuperAdmin)
                        {
                            //添加默认配置信息
                            Web.UI.Admin.Config.Add(null, int.Parse(model.Type), "1", specialid);

                            //修改默认方案
                            Web.UI.Admin.CategorySpecial_ViewScheme.Update("1", specialid);
                        }

                        // Child copying runs only for child "1" with a numeric source SpecialId.
                        // Category permissions are added only when ClassCompetence is numeric.
                        if (child.Equals("1") && fun.pnumeric(SpecialId))
                        {
                            Response.Write(spe.ChildAdd(SpecialId, specialid, sinfo, IsOpreate));
                            string ClassCompetence = fun.IsZero(Fetch.post("ClassCompetence"));
                            //分类权限
                            if (fun.pnumeric(ClassCompetence))
                            {
                                CatagroyPermissions.ParentAdd(specialid, "1", ClassCompetence, IsPrivileges);
                            }
                        }
                        // Closes the script block. Associated file generation output and temporary
                        // image cleanup follow, and both run only after a successful add.
                        Response.Write("</script>");

                        //生成关联文件
                        Response.Write(Web.UI.Admin.Content.Model.RunFileName("Special", "1", "add", specialid, "", "", "", "", ""));

                        //临时图片
                        Web.UI.Admin.Arti_Pic.DelDarbage(Fetch.getpost("ImgListInput"), true);

                    }

                    else
                    {
                        // A failed Add writes only this alert; no follow-up step runs.
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("添加失败！"));
                    }
                    // Ends the response on both the success and failure paths after the existence
                    // check passed.
                    Response.End();
                }
                else
                {
                    // The existence message is the whole response, and no model is added.
                    Response.Write(isexist);
                    Response.End();
                }
            }
            #endregion
        }
    }
}
